namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Service-level constants of the VA detector: its service type, index and action codes and
    /// the values written to or read from its nodes (NodeConstantIF).
    /// </summary>
    public static class ServiceConstantsIF
    {
        /// <summary>Service of the VA detector (COMMONid.VA_SERVICE_ID); also the log level of its messages.</summary>
        public const int TYPE_VADETECTOR = 9;

        /// <summary>Index of items that belong to no single detector (DevAdapterBase.NO_INDEX).</summary>
        public const int INDEX_NA = -1;

        // Actions as COMMONid.ACTION_TYPE GO and STOP.
        public const int STR_ACTION_GO = 0x100;
        public const int STR_ACTION_STOP = 0x200;

        // Sequence command modes as VAid PARAM_MEAS_SEQ_TYPE_FG and _POT.
        public const int STR_VAL_VA_SCMD_MODE_FG = 2;
        public const int STR_VAL_VA_SCMD_MODE_POT = 4;

        // No numbers for the following values stand in the repo; they are assumed. Result codes
        // and modes are small numbers, flags are single bits of their word.
        public const int STR_ACTION_OK = 0;
        public const int STR_VAL_VA_SCMD_MODE_RAMP = 5;
        public const int STR_VAL_VA_SEQUENCE_MAX = 32;
        public const int STR_VAL_VA_SEQUENCE_INFO_START = 1;
        public const int STR_VAL_VA_SEQUENCE_INFO_END = 2;
        public const int STR_VAL_VA_FREQ_PLAIN_DATA = 0;
        public const int STR_VAL_VA_USB_MODE_ON = 1;
        public const int STR_VAL_VA_CLOCK_100MHZ = 0;

        // sequence command flags
        public const int STR_VAL_VA_RESET_KEEP_PARAM = 0x0100;
        public const int STR_VAL_VA_RESET_EC = 0x0200;
        public const int STR_VAL_VA_SET_0V = 0x0400;

        // status bits a sequence command reports
        public const int STR_VAL_VA_STAT_MEAS_READY = 0x0001;
        public const int STR_VAL_VA_STAT_OVFLW_HW = 0x0002;
        public const int STR_VAL_VA_STAT_OVFLW_SW = 0x0004;
        public const int STR_VAL_VA_STAT_PARAM_CHANGED = 0x0008;
        public const int STR_VAL_VA_STAT_INVALID_STEP = 0x0010;
        public const int STR_VAL_VA_STAT_STEP_OUT_OF_RANGE = 0x0020;

        // error bits of the detector
        public const int STR_VAL_VA_FGA_PWR_ERROR = 0x0001;
        public const int STR_VAL_VA_FIFO_FULL = 0x0002;
        public const int STR_VAL_VA_LEAK_ERROR = 0x0004;

        // analog switch word
        public const int STR_VAL_VA_SET_AN_EXT_CELL = 0x0001;
        public const int STR_VAL_VA_SET_AN_POT = 0x0002;
        public const int STR_VAL_VA_RESET_AN = 0x0000;
    }
}
