/*
 * Gathers the integer node ids of the VA detector as public constants in three groups: ids of the
 * IC service, numbered ids of the detector's own service, and the hex-numbered STR_VA_* ids. The
 * STR_VAL_* entries at the end are values, not ids. Because they are const, each number is copied
 * into every assembly that uses it at compile time, so a changed number takes effect elsewhere
 * only after those assemblies are rebuilt.
 */
namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Node ids of the VA detector: STR_IC_* are nodes of the IC service (ICid numbers),
    /// STR_VA_* nodes of the detector's own service (VAid numbers), STR_VAL_* values read from them.
    /// </summary>
    public static class NodeConstantIF
    {
        /// <summary>
        /// The IC ids are not in numeric order: 11666 for the measuring interval sits between 11550
        /// and 11620, so no numeric range over this block matches its listing.
        /// </summary>
        public const int STR_IC_TGT_TEMP_AUX = 11548; // ICid.VADETECTOR_PARAMETER_TEMP
        public const int STR_IC_MEAS_TYPE = 11549; // ICid.VADETECTOR_PARAMETER_TYPE
        public const int STR_IC_MEAS_COUNT = 11550; // ICid.VADETECTOR_PARAMETER_NUM
        public const int STR_IC_MEAS_TIME = 11666; // ICid.VADETECTOR_PARAMETER_INTERVALTIME
        public const int STR_IC_INTERP_DEFORM = 11620; // ICid.VADETECTOR_PARAMETER_INTERPOLDEFORMATION
        public const int STR_IC_INTERP_RANGE = 11621; // ICid.VADETECTOR_PARAMETER_INTERPOLRANGECHANGE
        public const int STR_IC_ADJ_POT_UPOT_OFFSET = 11626; // ICid.VADETECTOR_ADJUSTDATA_OPUPOTOFFS
        public const int STR_IC_ADJ_POT_GROB_SLOPE = 11628; // ICid.VADETECTOR_ADJUSTDATA_POTGROBSLOPE
        /// <summary>
        /// STR_IC_FGA (11558) is an IC-service id; STR_VA_FGA_ERROR further down is a separate id,
        /// 0x1F000D, on the detector's service.
        /// </summary>
        public const int STR_IC_FGA = 11558; // ICid.VADETECTOR_INFO_ERROR
        public const int STR_IC_TEMP_KR = 11604; // ICid.VADETECTOR_HEATER_PARAMETER_KR
        public const int STR_IC_TEMP_TN = 11565; // ICid.VADETECTOR_HEATER_PARAMETER_TN
        public const int STR_IC_TEMP_TV = 11566; // ICid.VADETECTOR_HEATER_PARAMETER_TV
        public const int STR_IC_TEMP_CONTROL_SETTING = 11569; // ICid.VADETECTOR_HEATER_CONTROL_CONTROLLER
        public const int STR_IC_TEMP_CONTROL_MANUAL = 11605; // ICid.VADETECTOR_HEATER_CONTROL_ACTUATOR
        /// <summary>
        /// These two are adjacent IC ids, 11572 and 11573. Their namesakes
        /// STR_VA_TEMP_CONTROL_CONDITION and STR_VA_TEMP_TOLERANCE_STABLE are separate ids in the
        /// hex block.
        /// </summary>
        public const int STR_IC_TEMP_CONTROL_CONDITION = 11572; // ICid.VADETECTOR_HEATER_INFO_STATE
        public const int STR_IC_TEMP_TOLERANCE_STABLE = 11573; // ICid.VADETECTOR_HEATER_INFO_TOLERANCE

        /// <summary>
        /// The detector-service ids sit above 100000, well clear of the 11xxx IC ids. 100029 is not
        /// used here, so CURIDX (100028) and SCMD_MODE (100030) are not neighbours.
        /// </summary>
        public const int STR_VA_PAR_CURIDX = 100028; // VAid.PARAM_MEAS_IDX
        public const int STR_VA_PAR_SCMD_MODE = 100030; // VAid.PARAM_MEAS_SEQ_TYPE
        public const int STR_VA_SCAN_NUMBER = 100031; // VAid.PARAM_MEAS_SEQ_REPEAT
        /// <summary>
        /// The three sweep-control ramp ids are consecutive, 100250 to 100252, one per ramp.
        /// </summary>
        public const int STR_VA_SWCTRL_RAMP1 = 100250; // VAid.PARAM_MEAS_SWEEPCONTROL_RAMP1
        public const int STR_VA_SWCTRL_RAMP2 = 100251; // VAid.PARAM_MEAS_SWEEPCONTROL_RAMP2
        public const int STR_VA_SWCTRL_RAMP3 = 100252; // VAid.PARAM_MEAS_SWEEPCONTROL_RAMP3

        // No numbers for the following nodes stand in the repo; the values are assumed: unique,
        // counted up from 0x1F0000, clear of the ICid and VAid ranges.
        public const int STR_VA_ACT_ADJ_PARAM = 0x1F0000;
        /// <summary>
        /// The hex block runs without gaps up to 0x1F0044, which makes 69 ids, numbered in ordinal
        /// alphabetical order of their names. 0x1F0000 is 2031616 in decimal, far above every
        /// numbered IC and VA id above.
        /// </summary>
        public const int STR_VA_ACT_ARRAY_APPLY = 0x1F0001;
        public const int STR_VA_ACT_BUILD_ARRAY = 0x1F0002;
        public const int STR_VA_ACT_BUILD_CTRL = 0x1F0003;
        public const int STR_VA_ACT_BUILD_RANGES = 0x1F0004;
        public const int STR_VA_ACT_DET_CLR_SEQ = 0x1F0005;
        public const int STR_VA_ACT_DET_PARAMSTOP = 0x1F0006;
        public const int STR_VA_ACT_DET_START_SEQ = 0x1F0007;
        public const int STR_VA_ACT_DET_STATUS = 0x1F0008;
        public const int STR_VA_ACT_LED_BLINK = 0x1F0009;
        public const int STR_VA_ACT_RANGEF_APPLY = 0x1F000A;
        public const int STR_VA_CHARGEVALUE = 0x1F000B;
        public const int STR_VA_DETECTOR_STATUS = 0x1F000C;
        public const int STR_VA_FGA_ERROR = 0x1F000D;
        public const int STR_VA_HEATING_ERROR = 0x1F000E;
        public const int STR_VA_MEASVALUE = 0x1F000F;
        public const int STR_VA_PAR_ARRAY_CLOCKS_PER_POINT = 0x1F0010;
        public const int STR_VA_PAR_ARRAY_CONFIG = 0x1F0011;
        public const int STR_VA_PAR_ARRAY_FREQ = 0x1F0012;
        public const int STR_VA_PAR_ARRAY_FUNCTION = 0x1F0013;
        public const int STR_VA_PAR_ARRAY_NUM_CYCLES = 0x1F0014;
        public const int STR_VA_PAR_ARRAY_NUM_STEPS = 0x1F0015;
        public const int STR_VA_PAR_ARRAY_STRETCH = 0x1F0016;
        public const int STR_VA_PAR_ARRAY_VOFFSET = 0x1F0017;
        public const int STR_VA_PAR_ARRAY_VPP_WINDOW = 0x1F0018;
        public const int STR_VA_PAR_ARRAY_WAVE_MODE = 0x1F0019;
        public const int STR_VA_PAR_RANGE_PARAM = 0x1F001A;
        public const int STR_VA_PAR_RANGE_UFI_PAR = 0x1F001B;
        public const int STR_VA_PAR_RANGE_WAIT = 0x1F001C;
        public const int STR_VA_PAR_RFIND_FINAL_RANGE = 0x1F001D;
        public const int STR_VA_PAR_RFIND_HIGH_LIM = 0x1F001E;
        public const int STR_VA_PAR_RFIND_LOW_LIM = 0x1F001F;
        public const int STR_VA_PAR_RFIND_MUX_RE_A = 0x1F0020;
        public const int STR_VA_PAR_RFIND_MUX_RE_B = 0x1F0021;
        public const int STR_VA_PAR_RFIND_MUX_RE_C = 0x1F0022;
        public const int STR_VA_PAR_RFIND_MUX_RE_D = 0x1F0023;
        public const int STR_VA_PAR_RFIND_MUX_UFI_A = 0x1F0024;
        public const int STR_VA_PAR_RFIND_MUX_UFI_B = 0x1F0025;
        public const int STR_VA_PAR_RFIND_MUX_UFI_C = 0x1F0026;
        public const int STR_VA_PAR_RFIND_MUX_UFI_D = 0x1F0027;
        public const int STR_VA_PAR_RFIND_USE_RIGHT = 0x1F0028;
        public const int STR_VA_PAR_RFIND_WAIT = 0x1F0029;
        /// <summary>
        /// The SCMD data, flags and the four mode parameters are hex ids, separate from
        /// STR_VA_PAR_SCMD_MODE (100030) in the numbered block.
        /// </summary>
        public const int STR_VA_PAR_SCMD_DATA = 0x1F002A;
        public const int STR_VA_PAR_SCMD_FLAGS = 0x1F002B;
        public const int STR_VA_PAR_SCMD_MODE_PARAM1 = 0x1F002C;
        public const int STR_VA_PAR_SCMD_MODE_PARAM2 = 0x1F002D;
        public const int STR_VA_PAR_SCMD_MODE_PARAM3 = 0x1F002E;
        public const int STR_VA_PAR_SCMD_MODE_PARAM4 = 0x1F002F;
        public const int STR_VA_PAR_SWCTRL_REPEAT = 0x1F0030;
        public const int STR_VA_PAR_SW_SET_AN = 0x1F0031;
        public const int STR_VA_PAR_SW_SET_CELL = 0x1F0032;
        public const int STR_VA_PAR_SW_SET_IO = 0x1F0033;
        public const int STR_VA_PAR_USB_ENABLE = 0x1F0034;
        public const int STR_VA_PAR_USB_INFO = 0x1F0035;
        public const int STR_VA_POINT_TIME = 0x1F0036;
        public const int STR_VA_POT_ADC = 0x1F0037;
        public const int STR_VA_RAW_DATA_MEAS_POINT = 0x1F0038;
        public const int STR_VA_RESULT_ADJ_PARAM = 0x1F0039;
        public const int STR_VA_SC_DET_STATUS = 0x1F003A;
        public const int STR_VA_SET_LED_BLINK = 0x1F003B;
        /// <summary>
        /// The SWCTRL flags and three mode parameters here are hex ids, while the three ramps with
        /// the same prefix are the numbered 100250..100252.
        /// </summary>
        public const int STR_VA_SWCTRL_FLAGS = 0x1F003C;
        public const int STR_VA_SWCTRL_MODE_PARAM1 = 0x1F003D;
        public const int STR_VA_SWCTRL_MODE_PARAM2 = 0x1F003E;
        public const int STR_VA_SWCTRL_MODE_PARAM3 = 0x1F003F;
        public const int STR_VA_TEMP_CONTROL_CONDITION = 0x1F0040;
        public const int STR_VA_TEMP_TOLERANCE_STABLE = 0x1F0041;
        public const int STR_VA_TEMP_VALUE = 0x1F0042;
        public const int STR_VA_TESTVALUE = 0x1F0043;
        public const int STR_VA_TGT_TEMP_SEMI = 0x1F0044;

        // Values: stable as the heater tolerance of the other IC heaters (ICid COLUMNHEATER_INFO_TOLERANCE_STABLE),
        // the measuring heater error as the first error code (assumed).
        public const int STR_VAL_VA_TEMP_TOLERANCE_STABLE = 1;
        /// <summary>
        /// Both STR_VAL constants are 1. As values that a node holds rather than node ids, they
        /// stand apart from the id numbers above.
        /// </summary>
        public const int STR_VAL_VA_MEASURING_HEATER_ERROR = 1;
    }
}
