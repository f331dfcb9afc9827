namespace Velvivel.IC.Control.Common
{
    // Items MainComm reads while it opens a device. The numbers are the system service's
    // (SYSTEMid.SYSTEM_PARAM_ID) and the common status item (COMMONid.COMMON_INFO).

    /// <summary>
    /// Configuration items of the system service.
    /// </summary>
    internal static class CONFIGid
    {
        /// <summary>
        /// Type and lock of the dosing unit in slot n (Info.Assembly.DosUnits.n).
        /// </summary>
        internal enum CONFIG_OPERATION
        {
            TYPE = (int)SYSTEMid.SYSTEM_PARAM_ID.INFO_ASSEMBLY_DOSUNITS_TYPE,
            LOCK = (int)SYSTEMid.SYSTEM_PARAM_ID.INFO_ASSEMBLY_DOSUNITS_LOCK
        }

        /// <summary>
        /// State word of a process (Info.Status); its top four bits are the global state
        /// (StateAccess.READY, GO, HOLD).
        /// </summary>
        internal enum CONFIG_INFO_CONFIG_DEFAULT
        {
            STATE = (int)COMMONid.COMMON_INFO.INFO_STATUS
        }

        /// <summary>
        /// Type of the remote box in slot n (Info.Assembly.RemBox.n.Type); "770" is a remote box.
        /// </summary>
        internal enum CONFIG_PERIPHERALS_REMOTE_ON
        {
            TYPE = (int)SYSTEMid.SYSTEM_PARAM_ID.INFO_ASSEMBLY_REMBOX_TYPE
        }
    }

    /// <summary>
    /// Cylinder (exchange unit volume) and serial number of the dosing unit in slot n.
    /// </summary>
    internal enum PERIPHERALid
    {
        PUMP_CYLINDER = (int)SYSTEMid.SYSTEM_PARAM_ID.INFO_ASSEMBLY_DOSUNITS_EXV,
        PUMP_SERIALNO = (int)SYSTEMid.SYSTEM_PARAM_ID.INFO_ASSEMBLY_DOSUNITS_SERIAL
    }

    /// <summary>
    /// Items answered by the dosing units.
    /// </summary>
    internal static class TRACEid
    {
        internal enum TRACE_RESPONSE
        {
            LED = (int)SYSTEMid.SYSTEM_PARAM_ID.INFO_ASSEMBLY_DOSUNITS_LED
        }
    }

    /// <summary>
    /// Device information items of the system service, and the limits MainComm opens a device
    /// with.
    /// </summary>
    internal enum Conf
    {
        /// <summary>Info.Assembly.DeviceType</summary>
        CFG_DEV_TYPE = (int)SYSTEMid.SYSTEM_PARAM_ID.INFO_ASSEMBLY_DEVICETYPE,
        /// <summary>Setup.Aux.DeviceId.Value</summary>
        CFG_DEV_SERIAL_NUMBER = (int)SYSTEMid.SYSTEM_PARAM_ID.SETUP_AUX_DEVICEID_VALUE,
        /// <summary>Info.Assembly.Prog, the program number such as 28500110</summary>
        CFG_DEV_PRODUCT_NAME = (int)SYSTEMid.SYSTEM_PARAM_ID.INFO_ASSEMBLY_PROG,

        /// <summary>The pipe 2 read buffer size ReadWrite falls back to.</summary>
        CFG_PIPE2_BUFFER_SIZE = 512,
        /// <summary>The number of pipe 2 read buffers ReadWrite falls back to.</summary>
        CFG_PIPE2_N_BUFFERS = 2,
        /// <summary>
        /// Polls (one a second) while waiting for the system and the IC to get ready after a
        /// reset: 2 minutes.
        /// </summary>
        CFG_TIMEOUT_SYSTEM_OPEN_LOOP = 120,
        /// <summary>
        /// A reply at least one pipe 2 buffer long counts as received even when its end mark did
        /// not come before the timeout.
        /// </summary>
        RESPONSE_LENGTH_MAX = CFG_PIPE2_BUFFER_SIZE
    }

    /// <summary>
    /// Actions MainComm writes to the process control items to run, hold or stop them.
    /// </summary>
    internal enum ModeSwitchFlag
    {
        Run = (int)COMMONid.ACTION_TYPE.GO,
        STOP = (int)COMMONid.ACTION_TYPE.STOP,
        Hold = (int)COMMONid.ACTION_TYPE.HOLD
    }

    /// <summary>
    /// Items of the gradient program.
    /// </summary>
    internal static class BUILDid
    {
        internal const int ID_GRADIENT_ACTION = (int)ICid.IC_PARAM_ID.PUMP_GRADIENT_CONTROL;
    }
}
