namespace Velvivel.IC.Control.Common
{
    /// <summary>
    /// bureth (dosage unit) definitions
    /// </summary>
    internal class BURETid
    {
        //	---------------------------------------------------------------------------
        //
        //	Symbolische Konstanten
        //      ATTENTION: 
        //      Changes in this header file have to be adopted in corresponding header
        //      files of sample processor too!!!
        //
        //	---------------------------------------------------------------------------

        // ------------------------------
        // Konstanten: Kodierung der Daten
        // ------------------------------

        // Verfuegbare Bueretts etc.
        internal enum BURET_SET
        {
            // Verfahrbare Bueretts
            /// <summary>standard control</summary>
            BURET_CONTROL = 0,
            /// <summary>fill dud</summary>
            BURET_FILL = 10,
            /// <summary>exchange du/eu</summary>
            BURET_EXCHANGE = 12,
            /// <summary>go to position</summary>
            BURET_GOPOS = 13,
            /// <summary>go to initial position</summary>
            BURET_INITPOS = 15,
            /// <summary>
            /// BURET_TOEND is 16, and the TOEND wait parameter is 17.
            /// </summary>
            BURET_TOEND = 16,

            /// <summary>cock operation</summary>
            BURET_COCK = 18,

            /// <summary>du adjust operation</summary>
            BURET_ADJUST = 22,

            /// <summary>make small step operation</summary>
            BURET_MAKESTEP = 26,

            /// <summary>du/eu empty operation</summary>
            BURET_EMPTY = 33,

            /// <summary>prep du operation</summary>
            BURET_PREP = 34,
        }

        /// <summary>
        /// Selects where the piston goes once an operation ends.
        /// </summary>
        internal enum BURET_ENDPOS
        {
            BURET_ENDPOS_STANDARD = 1,
            /// <summary>goto zylvol after operation</summary>
            BURET_ENDPOS_ZYLVOL = 2,
        }

        internal enum BURET_PARAM_ID
        {
            BURET_DOS_UNIT = 1,
            /// <summary>wait time between small steps</summary>
            BURET_INTERVAL = 2,
            BURET_PARAMETERS_FORWARD = 4,
            BURET_PARAMETERS_REVERSE = 5,
            BURET_PARAMETERS_DIRECTION = 9,

            /// <summary>Flush volume for outflow-end position</summary>
            BURET_PREP_DU_OUTLET = 36,
            /// <summary>1. DU preparing rate</summary>
            BURET_PREP_DU_RATE1 = 37,
            /// <summary>2. DU preparing rate</summary>
            BURET_PREP_DU_RATE2 = 38,
            /// <summary>3. DU preparing rate</summary>
            BURET_PREP_DU_RATE3 = 39,
            /// <summary>4. DU preparing rate</summary>
            BURET_PREP_DU_RATE4 = 40,
            /// <summary>End position after preparing</summary>
            BURET_PREP_DU_ENDPOS = 47,

            /// <summary>1. EU preparing rate</summary>
            BURET_PREP_EU_FORWARD = 42,
            /// <summary>2. EU preparing rate</summary>
            BURET_PREP_EU_REVERSE = 43,
            /// <summary>Forwarding volume per cycle</summary>
            BURET_PREP_EU_VOLUME = 44,
            /// <summary>EU preparing number of cycles</summary>
            BURET_PREP_EU_CYCLES = 45,

            /// <summary>Outflow stroke for emptying</summary>
            BURET_EMPTY_OUTLET = 28,
            /// <summary>Emptying rate</summary>
            BURET_EMPTY_RATE1 = 29,
            /// <summary>Filling rate</summary>
            BURET_EMPTY_RATE2 = 30,
            /// <summary>Flushing rate 1</summary>
            BURET_EMPTY_RATE3 = 31,
            /// <summary>Flushing rate 2</summary>
            BURET_EMPTY_RATE4 = 32,
            /// <summary>Piston end position after emptying</summary>
            BURET_EMPTY_ENDPOS = 56,

            /// <summary>dosing position</summary>
            BURET_GOPOS_POS = 14,
            BURET_TOEND_WAIT = 17,
            /// <summary>cock position</summary>
            BURET_COCK_POS = 19,
            /// <summary>minimum dosing increment</summary>
            BURET_MAKESTEP_VOLUME = 27,

            /// <summary>
            /// The volume measure breaks the small-number pattern of this enum. Keep it exact,
            /// because it is a device item identifier, not an ordinal.
            /// </summary>
            BURET_INFO_MEASVAL_VOLUME = 0x41E8482,
            /// <summary>actual dosed volume</summary>
            BURET_INFO_MEASVAL_ACTVOL = 49,

            BURET_INFO_MEASVAL_PISTONPOS = 51,
            BURET_INFO_MEASVAL_COCKPOS = 52,

            BURET_INFO_VAR_TIME = 54,
            BURET_INFO_VAR_FINALVOLUME = 55,
            
            /// <summary>
            /// The gradient init values share BURET_PARAM_ID but use a separate 0x200000 range.
            /// DOS_GRADIENT_DU_INIT is 0, so it is also the enum's default value.
            /// </summary>
            DOS_GRADIENT_DU_INIT = 0x0,
            DOS_GRADIENT_INIT1 = 0x200003,
            DOS_GRADIENT_INIT2 = 0x200001,
            DOS_GRADIENT_INIT3 = 0x200002,
            DOS_GRADIENT_INIT4 = 0x200007,

            /// <summary>
            /// Set type of a parameter-table (memory) read: the reply that follows is a memory
            /// dump.
            /// </summary>
            ParameterTable = (int)COMMONid.QUERY_TYPE.QUERY_BIN_ANSWER
        }

        /// <summary>
        /// Set types of buret commands that MainComm sends in their own way.
        /// </summary>
        internal enum BURET_COMMAND
        {
            /// <summary>Parameter-table write: memory protocol, header 0xAFFE0001.</summary>
            PARAMETER_TABLE = (int)COMMONid.SET_TYPE.SET_MEMORY
        }

        // Items of a dosing unit slot in the system service (Info.Assembly.DosUnits.n).
        internal const int Address = (int)SYSTEMid.SYSTEM_PARAM_ID.INFO_ASSEMBLY_DOSUNITS_ADDRESS;
        internal const int SERVICE_DATA = (int)SYSTEMid.SYSTEM_PARAM_ID.INFO_ASSEMBLY_DOSUNITS_SERVICEDATA;
   }
}
