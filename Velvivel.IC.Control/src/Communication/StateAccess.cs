namespace Velvivel.IC.Control.Communication
{
    /// <summary>
    /// Access to the states by name and vise versa
    /// </summary>
    internal static class StateAccess
    {
        #region constants

        /// <summary>
        /// Mask for the top four bits of a state code, which carry the global state, 0x0 to 0xf. It
        /// is a long because 0xf0000000 does not fit in an int.
        /// </summary>
        internal const long GLOBAL_MASK         = 0xf0000000;
        /// <summary>
        /// Shift for the four sequence bits under the global nibble. For example (0x03000009 &amp;
        /// SEQUENCE_MASK) &gt;&gt; 24 gives 3, the same value as MAIN.
        /// </summary>
        internal const int  SEQUENCE_SHIFT      = 24;
        /// <summary>
        /// Selects bits 24 to 27, the sequence part of a state code. START (2) and MAIN (3) codes
        /// carry their sequence here.
        /// </summary>
        internal const int  SEQUENCE_MASK       = 0x0f000000;
        /// <summary>
        /// Shift that brings the global nibble down to bits 0 to 3, so (code &amp; GLOBAL_MASK)
        /// &gt;&gt; 28 can be compared with GENERAL, READY, GO and HOLD.
        /// </summary>
        internal const int  GLOBAL_SHIFT        = 28;
        /// <summary>
        /// Masks off the global nibble and keeps the sequence and sub-state bits. Codes whose top
        /// nibble is zero, such as 0x03000009, pass through unchanged.
        /// </summary>
        internal const int  DETAIL_MASK         = 0x0fffffff;

        #region Global States

        /// <summary>general state, consisting of certain sequences</summary>
        internal const int GENERAL              = 0x4;
        /// <summary>special device state, not refilling after fill procedure</summary>
        internal const int GENERAL_FILL         = 0x04000000;
        /// <summary>special device state, refilling after fill procedure</summary>
        internal const int GENERAL_REFILL       = 0x04000001;
        /// <summary>device not initialized</summary>
        internal const int INAC                 = 0x1;
        /// <summary>device not active, but loaded and initialized successfully</summary>
        internal const int READY                = 0x1;
        /// <summary>device active, can be put e.g. into hold or stop</summary>
        internal const int GO                   = 0x2;
        /// <summary>device on hold, can be put e.g. into stop</summary>
        internal const int HOLD                 = 0x3;
        /// <summary>start of measurement</summary>
        internal const int START                = 0x2;
        /// <summary>main part, e.g doing measurement</summary>
        internal const int MAIN                 = 0x3;
        /// <summary>device not initialized</summary>
        internal const int READY_INAC           = 0x01000000;
        /// <summary>device not initialized</summary>
        internal const int GO_INAC              = 0x03000001;
        /// <summary>device not active, but loaded and initialized successfully</summary>
        internal const int GO_RUN               = 0x03000000;
        /// <summary>device on hold, but not initialized</summary>
        internal const int HOLD_INAC            = 0x30000000;
        /// <summary>device in init state</summary>
        internal const int INIT                 = 0x03000002;
        #endregion Global States

        #region SubStates 
        /// <summary>starting with height adjustment</summary>
        internal const int START_VOL                   = 0x02000000;
        /// <summary>starting with vol adjustment</summary>
        internal const int START_SLOPE                 = 0x02000002;
        /// <summary>starting without vol/height adjustment</summary>
        internal const int START_MEAS                  = 0x02000001;
        /// <summary>pause between fill start and measurement start</summary>
        internal const int START_PAUSE                 = 0x02000005;
        /// <summary>pause between exchange start and measurement start</summary>
        internal const int START_PAUSE1                = 0x02000003;
        /// <summary>pause between doing initial sequence, e.g init, chk position</summary>
        internal const int START_PAUSE2                = 0x0200001E;
        /// <summary>initial sequence of the whole system</summary>
        internal const int START_INIT                  = 0x02000008;

        /// <summary>filling remainings out of fill port into cylinder</summary>
        internal const int MAIN_FILL                   = 0x03000009;
        /// <summary>exchange ort to fill port, or simply exchange sol</summary>
        internal const int MAIN_EXCHANGE               = 0x0300000A;
        /// <summary>go tro position, e.g. refill position</summary>
        internal const int MAIN_GOPOS                  = 0x0300000B;
        /// <summary>adjust to zero; zero adjust position</summary>
        internal const int MAIN_ZEROADJUST             = 0x0300000C;
        /// <summary>adjust to volume, height/pos adjust position</summary>
        internal const int MAIN_ADJUST                 = 0x0300000D;
        /// <summary>position of injection cock</summary>
        internal const int MAIN_COCK                   = 0x0300000F;
        /// <summary>level adjustement for 796 devices</summary>
        internal const int MAIN_LEVEL                  = 0x0300000E;
        /// <summary>init of motors after power on</summary>
        internal const int MAIN_INITPOS                = 0x03000010;
        /// <summary>go to end position of dosing</summary>
        internal const int MAIN_TOEND                  = 0x03000011;
        /// <summary>measuring with syringe</summary>
        internal const int MAIN_MEAS                   = 0x03000006;
        /// <summary>preparation of a make step</summary>
        internal const int MAIN_PREP                   = 0x03000013;
        /// <summary>make one single step</summary>
        internal const int MAIN_MAKESTEP               = 0x03000012;
        /// <summary>device empty, only remainings of solution in the line</summary>
        internal const int MAIN_EMPTY                  = 0x03000014;
        /// <summary>device ot done no problems</summary>
        internal const int MAIN_DONE                   = 0x0300001A;
        /// <summary>doing the real liquid routing -> piston movement</summary>
        internal const int MAIN_DOSING                 = 0x03000017;
        /// <summary>device handling the extr time, syringe does not move</summary>
        internal const int MAIN_EXTRTIME               = 0x03000018;
        /// <summary>titration for 834 Ti-Stand</summary>
        internal const int MAIN_TITRATE                = 0x03000019;
        /// <summary>sequence between titration and done</summary>
        internal const int MAIN_FILLWAIT               = 0x03000025;
        /// <summary>conductivity is not ok</summary>
        internal const int MAIN_CONDNOTOK              = 0x03000016;
        /// <summary>conductivity is ok and we wait for ending of DRIFTTIME</summary>
        internal const int MAIN_CONDOK                 = 0x03000015;
        /// <summary>conductivity is ok and device did an automatic start</summary>
        internal const int MAIN_COND_AUTOSTARTED       = 0x03000022;
        /// <summary>conductivity an over titrated condition was detected</summary>
        internal const int MAIN_CONDOVERTITRATED       = 0x03000024;
        #endregion SubStates 
        #endregion constants
    }
}
