/*
 * Defines fixed integer codes and nothing else: nine int constants, one large enumeration
 * (IC_PARAM_ID) whose members all carry explicit numbers, and many small enumerations whose
 * members take the implicit values 0, 1, 2 and so on in declaration order. There are no methods,
 * no fields that change and no instances, so there is no call order to keep and no shared state
 * beyond compile-time constants. The small enumerations reuse IC_PARAM_ID member names with an IC_
 * prefix, as IC_PUMP_INFO_STATE does with PUMP_INFO_STATE, but no code here ties the two together.
 * Their integer values are what matter when they are cast to or from int.
 */
namespace Velvivel.IC.RCNet.EluentPM.Constants
{
    /// <summary>
    /// Const fields and enum members are compile-time constants, so their values are copied into
    /// the code that uses them at build time. Changing a value here changes every such use only
    /// after that code is rebuilt. Being internal and static, the class has no instances, and only
    /// this assembly, or one it grants access to, can use it.
    /// </summary>
    internal static class ICid
    {
        /// <summary>
        /// This is the first of nine constants ending in _SERVICEDATA_MEMORYPROTOCOL0, and all nine
        /// hold 0. Each shares its leading name with an IC_PARAM_ID member; this one matches
        /// ANALOGOUT_IDENT_SERVICEDATA (11481). They are separate constants, not one shared value,
        /// so any one can be changed without affecting the others.
        /// </summary>
        internal const int ANALOGOUT_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        /// <summary>
        /// CLEAR (3) and MEMORIZE (4) are the only non-zero plain constants, and their values
        /// differ by one. Swapping or renumbering them changes which number the calling code
        /// passes.
        /// </summary>
        internal const int CLEAR = 3;

        /// <summary>
        /// Matches IC_PARAM_ID.CO2SUPPRESSOR_IDENT_SERVICEDATA (11376) by name, and holds 0 like
        /// its siblings.
        /// </summary>
        internal const int CO2SUPPRESSOR_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int DEGASSER_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        /// <summary>
        /// Matches IC_PARAM_ID.DETECTOR_IDENT_SERVICEDATA (11238) by name.
        /// </summary>
        internal const int DETECTOR_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int INJECTOR_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int MEMORIZE = 4;

        internal const int PERPUMP_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        /// <summary>
        /// Unlike its siblings, this name has no IDENT part, matching
        /// IC_PARAM_ID.PUMP_HEAD_SERVICEDATA (11046) rather than an IDENT member.
        /// </summary>
        internal const int PUMP_HEAD_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        /// <summary>
        /// Matches IC_PARAM_ID.PUMP_IDENT_SERVICEDATA (11014) by name. The PUMP_HEAD constant above
        /// is a separate value even though both are 0.
        /// </summary>
        internal const int PUMP_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        internal const int SUPPRESSOR_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        /// <summary>
        /// This is the only enumeration here with PascalCase names. No member has an initializer,
        /// so the 27 members run from MeasurementStop = 0 to WriteHeatingToFlash = 26. Inserting or
        /// reordering a member shifts the value of every member after it.
        /// </summary>
        internal enum DetectorParameterMode
        {

            /// <summary>
            /// Because this is 0, it is also what default(DetectorParameterMode) or a zeroed field
            /// reads as.
            /// </summary>
            MeasurementStop,

            MeasurementStart,

            MainProgramStart,

            BootLoaderStart,

            WriteAdjustDataToFlash,

            TestAnalogMeasurementCircuit,

            InitDefaultData,

            MeasureInternalResistor_1M,

            /// <summary>
            /// MeasureInternalResistor_1M is 7 and this member is 8, so the two resistor checks sit
            /// next to each other between InitDefaultData (6) and MeasureOpenContact (9).
            /// </summary>
            MeasureInternalResistor20_5K,

            MeasureOpenContact,

            MeasureExternalResistor,

            /// <summary>
            /// The six GetSavedCurve members take 11 to 16, so GetSavedCurveN is 10 + N; for
            /// example, GetSavedCurve4 is 14.
            /// </summary>
            GetSavedCurve1,

            GetSavedCurve2,

            GetSavedCurve3,

            GetSavedCurve4,

            GetSavedCurve5,

            GetSavedCurve6,

            SaveCurve1,

            /// <summary>
            /// The SaveCurve members take 17 to 22, so SaveCurveN is 16 + N. The save and get
            /// members for the same curve always differ by 6, for example SaveCurve3 (19) and
            /// GetSavedCurve3 (13).
            /// </summary>
            SaveCurve2,

            SaveCurve3,

            SaveCurve4,

            SaveCurve5,

            SaveCurve6,

            /// <summary>
            /// The final four flash-write members take 23 to 26, after the curve members.
            /// </summary>
            WriteSerialNumberToFlash,

            WriteServiceDataToFlash,

            WriteCellConstantToFlash,

            WriteHeatingToFlash,
        }

        /// <summary>
        /// The nine channel members run from OFF = 0 to PCRTEMP = 8, and COLUMNTEMP, for example,
        /// is 7. IC_ANALOGOUT_MAINOUTPUT_CHANNEL lists the same names in the same order, so an int
        /// cast from one to the other keeps the member name. That holds only while both stay in
        /// step.
        /// </summary>
        internal enum IC_ANALOGOUT_AUXOUTPUT_CHANNEL
        {

            OFF,

            COND,

            PRESSURE,

            FLOW,

            GRADIENTFLOW,

            ELUENTHIGH,

            ELUENTLOW,

            COLUMNTEMP,

            PCRTEMP,
        }

        /// <summary>
        /// POS = 0 and NEG = 1, the same as IC_ANALOGOUT_MAINOUTPUT_POLARITY.
        /// </summary>
        internal enum IC_ANALOGOUT_AUXOUTPUT_POLARITY
        {

            POS,

            NEG,
        }

        /// <summary>
        /// READ = 0 and WRITE = 1. Every *_IDENT_MODE enumeration here and IC_PUMP_HEAD_MODE use
        /// this same pair and order.
        /// </summary>
        internal enum IC_ANALOGOUT_IDENT_MODE
        {

            READ,

            WRITE,
        }

        /// <summary>
        /// ERROR is 0, OK is 1 and BUSY is 2, so an unset or zeroed value reads as ERROR. The other
        /// *_IDENT_STATE enumerations, IC_PUMP_HEAD_STATE and IC_PUMP_ADJUSTMENT_STATE share this
        /// order, despite this one's different name ending.
        /// </summary>
        internal enum IC_ANALOGOUT_IDENT_STATE_ERROR
        {

            ERROR,

            OK,

            BUSY,
        }

        /// <summary>
        /// READY = 0, BUSY = 1, ERROR = 2 and NOTAVAILABLE = 3. The CO2 suppressor, degasser,
        /// injector, multiport and suppressor info states use the same order. The detector state2
        /// and pump info state instead put NOTAVAILABLE at 0, so NOTAVAILABLE does not have the
        /// same number in every enumeration.
        /// </summary>
        internal enum IC_ANALOGOUT_INFO_STATE
        {

            READY,

            BUSY,

            ERROR,

            NOTAVAILABLE,
        }

        /// <summary>
        /// These members are identical to the aux channel list, for example FLOW = 3 and PCRTEMP =
        /// 8 in both.
        /// </summary>
        internal enum IC_ANALOGOUT_MAINOUTPUT_CHANNEL
        {

            OFF,

            COND,

            PRESSURE,

            FLOW,

            GRADIENTFLOW,

            ELUENTHIGH,

            ELUENTLOW,

            COLUMNTEMP,

            PCRTEMP,
        }

        /// <summary>
        /// POS = 0 and NEG = 1, the same as the aux polarity.
        /// </summary>
        internal enum IC_ANALOGOUT_MAINOUTPUT_POLARITY
        {

            POS,

            NEG,
        }

        /// <summary>
        /// OFF = 0 and ON = 1. The PCCW, PCSLOW and USTEP controls for the CO2 suppressor, degasser
        /// and peristaltic pump all use this order.
        /// </summary>
        internal enum IC_CO2SUPPRESSOR_CONTROL_PCCW
        {

            OFF,

            ON,
        }

        internal enum IC_CO2SUPPRESSOR_CONTROL_PCSLOW
        {

            OFF,

            ON,
        }

        internal enum IC_CO2SUPPRESSOR_CONTROL_USTEP
        {

            OFF,

            ON,
        }

        internal enum IC_CO2SUPPRESSOR_IDENT_MODE
        {

            READ,

            WRITE,
        }

        /// <summary>
        /// ERROR = 0, OK = 1, BUSY = 2, the same order as the other ident states.
        /// </summary>
        internal enum IC_CO2SUPPRESSOR_IDENT_STATE
        {

            ERROR,

            OK,

            BUSY,
        }

        /// <summary>
        /// The order is reversed here: ON = 0 and OFF = 1. IC_PUMP_INFO_MONITOR uses OFF = 0 and ON
        /// = 1, so the int 1 means OFF here but ON there. A value must be converted by name, not by
        /// number, when moving between the two.
        /// </summary>
        internal enum IC_CO2SUPPRESSOR_INFO_MONITOR
        {

            ON,

            OFF,
        }

        /// <summary>
        /// READY = 0 through NOTAVAILABLE = 3, the same order as the analog-out info state.
        /// </summary>
        internal enum IC_CO2SUPPRESSOR_INFO_STATE
        {

            READY,

            BUSY,

            ERROR,

            NOTAVAILABLE,
        }

        /// <summary>
        /// The three column-heater controls (actuator, controller and ventilator) each use OFF = 0
        /// and ON = 1.
        /// </summary>
        internal enum IC_COLUMNHEATER_CONTROL_ACTUATOR
        {

            OFF,

            ON,
        }

        internal enum IC_COLUMNHEATER_CONTROL_CONTROLLER
        {

            OFF,

            ON,
        }

        internal enum IC_COLUMNHEATER_CONTROL_VENTILATOR
        {

            OFF,

            ON,
        }

        /// <summary>
        /// OK = 0 and ERROR = 1. This is the opposite of the ident-state enumerations, where ERROR
        /// is 0, so an int 0 cannot be read as the same outcome in both.
        /// </summary>
        internal enum IC_COLUMNHEATER_INFO_ERRORCONTROLBITS
        {

            OK,

            ERROR,
        }

        /// <summary>
        /// OK = 0 and ERROR = 1, as for the other column-heater error flags.
        /// </summary>
        internal enum IC_COLUMNHEATER_INFO_ERRORINPUT
        {

            OK,

            ERROR,
        }

        internal enum IC_COLUMNHEATER_INFO_ERROROUTPUT
        {

            OK,

            ERROR,
        }

        /// <summary>
        /// OK = 0 and ERROR = 1, matching the other column-heater info flags.
        /// </summary>
        internal enum IC_COLUMNHEATER_INFO_FUSE
        {

            OK,

            ERROR,
        }

        /// <summary>
        /// I2CERROR = 0, READY = 1 and BUSY = 2. IC_PCRHEATER_INFO_STATE has the same order, and
        /// IC_POWERSUPPLY_INFO_STATE has only the first two members with the same values.
        /// </summary>
        internal enum IC_COLUMNHEATER_INFO_STATE
        {

            I2CERROR,

            READY,

            BUSY,
        }

        /// <summary>
        /// INSTABLE = 0 and STABLE = 1. IC_PCRHEATER_INFO_TOLERANCE matches.
        /// </summary>
        internal enum IC_COLUMNHEATER_INFO_TOLERANCE
        {

            INSTABLE,

            STABLE,
        }

        /// <summary>
        /// DOC = 0, SHOW = 1 and STOP = 2. IC_COLUMNID_MONITORING_ACTION and
        /// IC_PUMP_HEAD_USERSERVICE_ACTION use the same three names and values.
        /// </summary>
        internal enum IC_COLUMNID_GLP_ACTION
        {

            DOC,

            SHOW,

            STOP,
        }

        /// <summary>
        /// OFF = 0 and ON = 1. IC_PUMP_HEAD_USERSERVICE_BEEP uses NO and YES with the same numbers.
        /// </summary>
        internal enum IC_COLUMNID_GLP_BEEP
        {

            OFF,

            ON,
        }

        internal enum IC_COLUMNID_GLP_MONITORING
        {

            OFF,

            ON,
        }

        /// <summary>
        /// OFF = 0 and ON = 1.
        /// </summary>
        internal enum IC_COLUMNID_INFO_STATE
        {

            OFF,

            ON,
        }

        /// <summary>
        /// DOC = 0, SHOW = 1, STOP = 2, matching the GLP action.
        /// </summary>
        internal enum IC_COLUMNID_MONITORING_ACTION
        {

            DOC,

            SHOW,

            STOP,
        }

        internal enum IC_COLUMNID_MONITORING_BEEP
        {

            OFF,

            ON,
        }

        /// <summary>
        /// The monitoring inject and time switches both use OFF = 0 and ON = 1, as do the precolumn
        /// inject and time switches below.
        /// </summary>
        internal enum IC_COLUMNID_MONITORING_INJECT
        {

            OFF,

            ON,
        }

        internal enum IC_COLUMNID_MONITORING_TIME
        {

            OFF,

            ON,
        }

        internal enum IC_COLUMNID_PRECOLUMN_INJECT
        {

            OFF,

            ON,
        }

        internal enum IC_COLUMNID_PRECOLUMN_TIME
        {

            OFF,

            ON,
        }

        /// <summary>
        /// NO = 0 and YES = 1.
        /// </summary>
        internal enum IC_COLUMNID_PRECOLUMN_USAGE
        {

            NO,

            YES,
        }

        /// <summary>
        /// The degasser controls repeat the CO2 suppressor controls, with OFF = 0 and ON = 1.
        /// </summary>
        internal enum IC_DEGASSER_CONTROL_PCCW
        {

            OFF,

            ON,
        }

        internal enum IC_DEGASSER_CONTROL_PCSLOW
        {

            OFF,

            ON,
        }

        internal enum IC_DEGASSER_CONTROL_USTEP
        {

            OFF,

            ON,
        }

        internal enum IC_DEGASSER_IDENT_MODE
        {

            READ,

            WRITE,
        }

        /// <summary>
        /// ERROR = 0, OK = 1, BUSY = 2.
        /// </summary>
        internal enum IC_DEGASSER_IDENT_STATE
        {

            ERROR,

            OK,

            BUSY,
        }

        /// <summary>
        /// ON = 0 and OFF = 1, reversed like the CO2 suppressor monitor and unlike the pump
        /// monitor.
        /// </summary>
        internal enum IC_DEGASSER_INFO_MONITOR
        {

            ON,

            OFF,
        }

        /// <summary>
        /// READY = 0 through NOTAVAILABLE = 3.
        /// </summary>
        internal enum IC_DEGASSER_INFO_STATE
        {

            READY,

            BUSY,

            ERROR,

            NOTAVAILABLE,
        }

        /// <summary>
        /// A member's value is its position, not the number in its name: LEN_1 = 0, LEN_2 = 1,
        /// LEN_4 = 2 and LEN_10 = 3. Taking the digits from the name would give 10, which is not a
        /// member value here.
        /// </summary>
        internal enum IC_DETECTOR_ASSEMBLY_LEN
        {

            LEN_1,

            LEN_2,

            LEN_4,

            LEN_10,
        }

        /// <summary>
        /// DOWNLOAD = 0, START = 1 and STOP = 2. DetectorParameterMode.MeasurementStop is 0, so the
        /// two enumerations use different numbers for stopping.
        /// </summary>
        internal enum IC_DETECTOR_CONTROL_ACTION
        {

            DOWNLOAD,

            START,

            STOP,
        }

        /// <summary>
        /// This enumeration has six members, from NOTAVAILABLE = 0 to ERROR = 5; READY is 2 here,
        /// where most other info states put READY at 0.
        /// </summary>
        internal enum IC_DETECTOR_INFO_STATE2
        {

            NOTAVAILABLE,

            POWERUP,

            READY,

            BUSY,

            DOWNLOAD,

            ERROR,
        }

        /// <summary>
        /// BLINK = 0, ON = 1 and OFF = 2, so OFF is 2 here, not 0 as in the two-valued OFF/ON
        /// enumerations.
        /// </summary>
        internal enum IC_IDENT_LED
        {

            BLINK,

            ON,

            OFF,
        }

        /// <summary>
        /// BUSY = 0, READY = 1 and ERROR = 2. A zeroed value therefore reads as BUSY.
        /// </summary>
        internal enum IC_INFO_INIT
        {

            BUSY,

            READY,

            ERROR,
        }

        /// <summary>
        /// OFF = 0 and ON = 1.
        /// </summary>
        internal enum IC_INJECTOR_CONTROL_DAUERTEST
        {

            OFF,

            ON,
        }

        /// <summary>
        /// FILL = 0 and INJECT = 1. IC_INJECTOR_INFO_POSITION has the same members, so casting
        /// through int between the two keeps the name.
        /// </summary>
        internal enum IC_INJECTOR_CONTROL_POSITION
        {

            FILL,

            INJECT,
        }

        internal enum IC_INJECTOR_IDENT_MODE
        {

            READ,

            WRITE,
        }

        internal enum IC_INJECTOR_IDENT_STATE
        {

            ERROR,

            OK,

            BUSY,
        }

        internal enum IC_INJECTOR_INFO_POSITION
        {

            FILL,

            INJECT,
        }

        /// <summary>
        /// NO = 0 and YES = 1, as in the suppressor version. IC_MULTIPORT_INFO_POSVALID reverses
        /// this, with YES = 0.
        /// </summary>
        internal enum IC_INJECTOR_INFO_POSVALID
        {

            NO,

            YES,
        }

        /// <summary>
        /// READY = 0 through NOTAVAILABLE = 3.
        /// </summary>
        internal enum IC_INJECTOR_INFO_STATE
        {

            READY,

            BUSY,

            ERROR,

            NOTAVAILABLE,
        }

        /// <summary>
        /// YES = 0 and NO = 1, so a zeroed value reads as YES.
        /// </summary>
        internal enum IC_LEAKDETECTOR_AVAILABLE_
        {

            YES,

            NO,
        }

        /// <summary>
        /// OFF = 0 and ON = 1.
        /// </summary>
        internal enum IC_LEAKDETECTOR_MONITOR
        {

            OFF,

            ON,
        }

        /// <summary>
        /// LEAK = 0 and OK = 1, so a zeroed or default value reads as LEAK, not OK.
        /// </summary>
        internal enum IC_LEAKDETECTOR_STATE
        {

            LEAK,

            OK,
        }

        /// <summary>
        /// The nine members run from NOTHING = 0 to MULTIPORT = 8; for example, INJECTOR is 3 and
        /// DEGASSER is 7. Inserting a member shifts every one after it.
        /// </summary>
        internal enum IC_MSB_TYPE
        {

            NOTHING,

            UNKNOWN,

            HIGHPUMP,

            INJECTOR,

            SUPPRESSOR,

            PERPUMP,

            CO2SUPPRESSOR,

            DEGASSER,

            MULTIPORT,
        }

        /// <summary>
        /// FORWARD = 0, BACKWARD = 1 and AUTO = 2. IC_MULTIPORT_INFO_DIRECTION has only FORWARD and
        /// BACKWARD with the same numbers, so casting 2 to that type gives a value with no member
        /// name, which C# allows.
        /// </summary>
        internal enum IC_MULTIPORT_CONTROL_DIRECTION
        {

            FORWARD,

            BACKWARD,

            AUTO,
        }

        /// <summary>
        /// CCW = 0 and CW = 1.
        /// </summary>
        internal enum IC_MULTIPORT_IDENT_FORWARD
        {

            CCW,

            CW,
        }

        internal enum IC_MULTIPORT_IDENT_MODE
        {

            READ,

            WRITE,
        }

        /// <summary>
        /// ERROR = 0, OK = 1, BUSY = 2.
        /// </summary>
        internal enum IC_MULTIPORT_IDENT_STATE
        {

            ERROR,

            OK,

            BUSY,
        }

        /// <summary>
        /// FORWARD = 0 and BACKWARD = 1. IC_PERPUMP_INFO_DIRECTION reverses these.
        /// </summary>
        internal enum IC_MULTIPORT_INFO_DIRECTION
        {

            FORWARD,

            BACKWARD,
        }

        /// <summary>
        /// YES = 0 and NO = 1.
        /// </summary>
        internal enum IC_MULTIPORT_INFO_POSITION0
        {

            YES,

            NO,
        }

        /// <summary>
        /// YES = 0 and NO = 1, the reverse of the injector and suppressor POSVALID enumerations.
        /// </summary>
        internal enum IC_MULTIPORT_INFO_POSVALID
        {

            YES,

            NO,
        }

        /// <summary>
        /// READY = 0 through NOTAVAILABLE = 3.
        /// </summary>
        internal enum IC_MULTIPORT_INFO_STATE
        {

            READY,

            BUSY,

            ERROR,

            NOTAVAILABLE,
        }

        /// <summary>
        /// Every member has an explicit initializer, so source order does not set any value. A
        /// member added without one would take the previous member's value plus one and could land
        /// on a number already in use. For example, a new member placed right after INFO = 14 would
        /// become 15. Each group member is numbered just before its children; for example,
        /// PUMP_HEAD is 11025 and its children follow at 11026 to 11056.
        /// </summary>
        internal enum IC_PARAM_ID
        {

            /// <summary>
            /// IDENT at 11000 is the lowest value in the 11000 range; its three children take 11001
            /// to 11003.
            /// </summary>
            IDENT = 11000,

            IDENT_CLEARFLASHDATA = 11001,

            IDENT_VERSION = 11002,

            IDENT_LED = 11003,

            /// <summary>
            /// PUMP (11004) and PUMP_IDX (11005) come before the PUMP_IDENT group, which runs from
            /// 11006 to 11024 and includes the MSB, extension-module and valve sub-groups.
            /// </summary>
            PUMP = 11004,

            PUMP_IDX = 11005,

            PUMP_IDENT = 11006,

            PUMP_IDENT_TYPE = 11007,

            PUMP_IDENT_SERIAL = 11008,

            PUMP_IDENT_PCBSERIAL = 11009,

            PUMP_IDENT_BAUGRUPPENNR = 11010,

            PUMP_IDENT_OPERATIONTIME = 11011,

            PUMP_IDENT_STATE = 11012,

            PUMP_IDENT_VERSION = 11013,

            PUMP_IDENT_SERVICEDATA = 11014,

            PUMP_IDENT_MSB = 11015,

            PUMP_IDENT_MSB_PORT = 11016,

            PUMP_IDENT_MSB_POS = 11017,

            PUMP_IDENT_EXTENSIONMODUL = 11018,

            PUMP_IDENT_EXTENSIONMODUL_SERIAL = 11019,

            PUMP_IDENT_EXTENSIONMODUL_DEVICETYPE = 11020,

            /// <summary>
            /// The sub-group member at 11021 is followed by its three valve children at 11022 to
            /// 11024.
            /// </summary>
            PUMP_IDENT_SCHALTZYKLEN = 11021,

            PUMP_IDENT_SCHALTZYKLEN_VALVEA = 11022,

            PUMP_IDENT_SCHALTZYKLEN_VALVEB = 11023,

            PUMP_IDENT_SCHALTZYKLEN_VALVEC = 11024,

            /// <summary>
            /// PUMP_HEAD takes 11025 to 11056. Its USERSERVICE sub-group is 11047, with nine
            /// children at 11048 to 11056.
            /// </summary>
            PUMP_HEAD = 11025,

            PUMP_HEAD_MODE = 11026,

            PUMP_HEAD_STATE = 11027,

            PUMP_HEAD_SERIAL = 11028,

            PUMP_HEAD_TYPE = 11029,

            PUMP_HEAD_MAXPRESSURE = 11030,

            PUMP_HEAD_CORRECTIONFACTOR = 11031,

            PUMP_HEAD_OPERATIONTIME = 11032,

            PUMP_HEAD_ARTNUMBER = 11033,

            PUMP_HEAD_FLOWFACTOR = 11034,

            PUMP_HEAD_DELAYC0 = 11035,

            PUMP_HEAD_DELAYC1 = 11036,

            PUMP_HEAD_DELAYC2 = 11037,

            PUMP_HEAD_DELAYC3 = 11038,

            PUMP_HEAD_FLOWKORRC0 = 11039,

            PUMP_HEAD_FLOWKORRC1 = 11040,

            PUMP_HEAD_FLOWKORRC2 = 11041,

            PUMP_HEAD_FLOWKORRC3 = 11042,

            PUMP_HEAD_FLOWMIN = 11043,

            PUMP_HEAD_FLOWMAX = 11044,

            PUMP_HEAD_VERSION = 11045,

            PUMP_HEAD_SERVICEDATA = 11046,

            PUMP_HEAD_USERSERVICE = 11047,

            PUMP_HEAD_USERSERVICE_MATERIAL = 11048,

            PUMP_HEAD_USERSERVICE_LASTDATE = 11049,

            PUMP_HEAD_USERSERVICE_LASTOPTIME = 11050,

            PUMP_HEAD_USERSERVICE_INTERVALLDAYS = 11051,

            PUMP_HEAD_USERSERVICE_INTERVALLOPTIME = 11052,

            PUMP_HEAD_USERSERVICE_DATE = 11053,

            PUMP_HEAD_USERSERVICE_OPTIME = 11054,

            PUMP_HEAD_USERSERVICE_BEEP = 11055,

            PUMP_HEAD_USERSERVICE_ACTION = 11056,

            /// <summary>
            /// PUMP_ADJUSTMENT and its children take 11057 to 11064.
            /// </summary>
            PUMP_ADJUSTMENT = 11057,

            PUMP_ADJUSTMENT_USER = 11058,

            PUMP_ADJUSTMENT_LASTADJUSTMENT = 11059,

            PUMP_ADJUSTMENT_STAMPCODE = 11060,

            PUMP_ADJUSTMENT_STATE = 11061,

            PUMP_ADJUSTMENT_PRESSURE = 11062,

            PUMP_ADJUSTMENT_PRESSUREOFFSET = 11063,

            PUMP_ADJUSTMENT_SLOPE = 11064,

            /// <summary>
            /// PUMP_CONTROL takes 11065 to 11076. The PRESSLOW sub-group is 11068, with children at
            /// 11069 to 11071, and PRESSUP is 11072 with one child at 11073.
            /// </summary>
            PUMP_CONTROL = 11065,

            PUMP_CONTROL_FLOW = 11066,

            PUMP_CONTROL_PRESSURELIMITS = 11067,

            PUMP_CONTROL_PRESSLOW = 11068,

            PUMP_CONTROL_PRESSLOW_MONITOR = 11069,

            PUMP_CONTROL_PRESSLOW_VALUE = 11070,

            PUMP_CONTROL_PRESSLOW_DELAY = 11071,

            PUMP_CONTROL_PRESSUP = 11072,

            PUMP_CONTROL_PRESSUP_VALUE = 11073,

            PUMP_CONTROL_MIXGRADIENT = 11074,

            PUMP_CONTROL_MIXGRADIENT_TON = 11075,

            PUMP_CONTROL_MIXGRADIENT_TOFF = 11076,

            /// <summary>
            /// PUMP_GRADIENTHIGH takes 11077 to 11084.
            /// </summary>
            PUMP_GRADIENTHIGH = 11077,

            PUMP_GRADIENTHIGH_TYPE = 11078,

            PUMP_GRADIENTHIGH_VT = 11079,

            PUMP_GRADIENTHIGH_REALVT = 11080,

            PUMP_GRADIENTHIGH_FLOWPERCENT = 11081,

            PUMP_GRADIENTHIGH_TIME = 11082,

            PUMP_GRADIENTHIGH_K = 11083,

            PUMP_GRADIENTHIGH_FLOWKORR = 11084,

            /// <summary>
            /// PUMP_GRADIENTLOW takes 11085 to 11100. Each of its START, END and INFO sub-groups is
            /// followed by VAO, VBO and VCO; for example, END is 11092 and its children are 11093
            /// to 11095.
            /// </summary>
            PUMP_GRADIENTLOW = 11085,

            PUMP_GRADIENTLOW_TYPE = 11086,

            PUMP_GRADIENTLOW_K = 11087,

            PUMP_GRADIENTLOW_START = 11088,

            PUMP_GRADIENTLOW_START_VAO = 11089,

            PUMP_GRADIENTLOW_START_VBO = 11090,

            PUMP_GRADIENTLOW_START_VCO = 11091,

            PUMP_GRADIENTLOW_END = 11092,

            PUMP_GRADIENTLOW_END_VAO = 11093,

            PUMP_GRADIENTLOW_END_VBO = 11094,

            PUMP_GRADIENTLOW_END_VCO = 11095,

            PUMP_GRADIENTLOW_INFO = 11096,

            PUMP_GRADIENTLOW_INFO_VAO = 11097,

            PUMP_GRADIENTLOW_INFO_VBO = 11098,

            PUMP_GRADIENTLOW_INFO_VCO = 11099,

            PUMP_GRADIENTLOW_INFO_TIME = 11100,

            /// <summary>
            /// PUMP_INFO and its fifteen children take 11101 to 11116.
            /// </summary>
            PUMP_INFO = 11101,

            PUMP_INFO_MONITOR = 11102,

            PUMP_INFO_FLOW = 11103,

            PUMP_INFO_REALFLOW = 11104,

            PUMP_INFO_FLOWTIME = 11105,

            PUMP_INFO_STATE = 11106,

            PUMP_INFO_PRESSURE = 11107,

            PUMP_INFO_CONTPRESSURE = 11108,

            PUMP_INFO_PRESSURETIME = 11109,

            PUMP_INFO_LASTPRESSURE = 11110,

            PUMP_INFO_BUSY = 11111,

            PUMP_INFO_OVERPRESSURE = 11112,

            PUMP_INFO_UNDERPRESSURE = 11113,

            PUMP_INFO_PULSLOSS = 11114,

            PUMP_INFO_HEAD = 11115,

            PUMP_INFO_VALVE = 11116,

            /// <summary>
            /// PUMP_ASSEMBLY takes 11117 to 11136, with three-member sub-groups STARTINCR (11126),
            /// PRESSDELAY (11129) and FLOWKORR (11133).
            /// </summary>
            PUMP_ASSEMBLY = 11117,

            PUMP_ASSEMBLY_MICROSTEP = 11118,

            PUMP_ASSEMBLY_DELAY = 11119,

            PUMP_ASSEMBLY_MARKER = 11120,

            PUMP_ASSEMBLY_SC_VREF = 11121,

            PUMP_ASSEMBLY_PC_VOLT = 11122,

            PUMP_ASSEMBLY_STEPS = 11123,

            PUMP_ASSEMBLY_CLEARERROR = 11124,

            PUMP_ASSEMBLY_NRES = 11125,

            PUMP_ASSEMBLY_STARTINCR = 11126,

            PUMP_ASSEMBLY_STARTINCR_TIME = 11127,

            PUMP_ASSEMBLY_STARTINCR_FLOW = 11128,

            PUMP_ASSEMBLY_PRESSDELAY = 11129,

            PUMP_ASSEMBLY_PRESSDELAY_PERCENT = 11130,

            PUMP_ASSEMBLY_PRESSDELAY_ABSOLUTE = 11131,

            PUMP_ASSEMBLY_PRESSDELAY_FIFOLEN = 11132,

            PUMP_ASSEMBLY_FLOWKORR = 11133,

            PUMP_ASSEMBLY_FLOWKORR_PERCENT = 11134,

            PUMP_ASSEMBLY_FLOWKORR_ABSOLUTE = 11135,

            PUMP_ASSEMBLY_FLOWKORR_FIFOLEN = 11136,

            /// <summary>
            /// PUMP_GRADIENT takes 11137 to 11150, which ends the pump members.
            /// </summary>
            PUMP_GRADIENT = 11137,

            PUMP_GRADIENT_DIFF1 = 11138,

            PUMP_GRADIENT_DIFF2 = 11139,

            PUMP_GRADIENT_TIMEINCRMIN = 11140,

            PUMP_GRADIENT_IDX = 11141,

            PUMP_GRADIENT_CONTROL = 11142,

            PUMP_GRADIENT_CONTROL_TT = 11143,

            PUMP_GRADIENT_CONTROL_TIMEINCR = 11144,

            PUMP_GRADIENT_CONTROL_PUMPLIST = 11145,

            PUMP_GRADIENT_INFO = 11146,

            PUMP_GRADIENT_INFO_STATE = 11147,

            PUMP_GRADIENT_INFO_FLOW = 11148,

            PUMP_GRADIENT_INFO_FLOWTIME = 11149,

            PUMP_GRADIENT_INFO_BUSY = 11150,

            /// <summary>
            /// SUPPRESSOR starts at 11151. Most of its members run consecutively to 11174, but four
            /// later ones sit in the 11533 to 11535 range.
            /// </summary>
            SUPPRESSOR = 11151,

            SUPPRESSOR_IDX = 11152,

            SUPPRESSOR_IDENT = 11153,

            SUPPRESSOR_IDENT_MODE = 11154,

            SUPPRESSOR_IDENT_STATE = 11155,

            SUPPRESSOR_IDENT_SERIAL = 11156,

            SUPPRESSOR_IDENT_PCBSERIAL = 11157,

            SUPPRESSOR_IDENT_BAUGRUPPENNR = 11158,

            SUPPRESSOR_IDENT_SCHALTZYKLEN = 11159,

            SUPPRESSOR_IDENT_VERSION = 11160,

            SUPPRESSOR_IDENT_SERVICEDATA = 11161,

            SUPPRESSOR_IDENT_MSB = 11162,

            SUPPRESSOR_IDENT_MSB_PORT = 11163,

            SUPPRESSOR_IDENT_MSB_POS = 11164,

            SUPPRESSOR_IDENT_EXTENSIONMODUL = 11165,

            SUPPRESSOR_IDENT_EXTENSIONMODUL_SERIAL = 11166,

            SUPPRESSOR_IDENT_EXTENSIONMODUL_DEVICETYPE = 11167,

            SUPPRESSOR_CONTROL = 11168,

            SUPPRESSOR_CONTROL_SWITCH = 11169,

            SUPPRESSOR_CONTROL_TIMESTAMP = 11170,

            /// <summary>
            /// These two members are placed between 11170 and 11171 in the source but hold 11533
            /// and 11534. Their values must be read from the initializer, not guessed from their
            /// neighbours.
            /// </summary>
            SUPPRESSOR_CONTROL_AUTOSTEP = 11533,

            SUPPRESSOR_CONTROL_STEPTIME = 11534,

            SUPPRESSOR_INFO = 11171,

            SUPPRESSOR_INFO_STATE = 11172,

            SUPPRESSOR_INFO_POSITION = 11173,

            SUPPRESSOR_INFO_POSVALID = 11174,

            /// <summary>
            /// This member holds 11535 and completes the run begun by AUTOSTEP and STEPTIME.
            /// </summary>
            SUPPRESSOR_INFO_LASTSTEP = 11535,

            /// <summary>
            /// INJECTOR takes 11175 to 11200 with no gaps or out-of-order members.
            /// </summary>
            INJECTOR = 11175,

            INJECTOR_IDX = 11176,

            INJECTOR_IDENT = 11177,

            INJECTOR_IDENT_MODE = 11178,

            INJECTOR_IDENT_STATE = 11179,

            INJECTOR_IDENT_SERIAL = 11180,

            INJECTOR_IDENT_PCBSERIAL = 11181,

            INJECTOR_IDENT_BAUGRUPPENNR = 11182,

            INJECTOR_IDENT_SCHALTZYKLEN = 11183,

            INJECTOR_IDENT_VERSION = 11184,

            INJECTOR_IDENT_SERVICEDATA = 11185,

            INJECTOR_IDENT_MSB = 11186,

            INJECTOR_IDENT_MSB_PORT = 11187,

            INJECTOR_IDENT_MSB_POS = 11188,

            INJECTOR_IDENT_EXTENSIONMODUL = 11189,

            INJECTOR_IDENT_EXTENSIONMODUL_SERIAL = 11190,

            INJECTOR_IDENT_EXTENSIONMODUL_DEVICETYPE = 11191,

            INJECTOR_CONTROL = 11192,

            INJECTOR_CONTROL_POSITION = 11193,

            INJECTOR_CONTROL_INIT = 11194,

            INJECTOR_CONTROL_RESET = 11195,

            INJECTOR_CONTROL_DAUERTEST = 11196,

            INJECTOR_INFO = 11197,

            INJECTOR_INFO_STATE = 11198,

            INJECTOR_INFO_POSITION = 11199,

            INJECTOR_INFO_POSVALID = 11200,

            /// <summary>
            /// MULTIPORT appears before PERPUMP in the source but is numbered from 11501, above
            /// PERPUMP's 11201.
            /// </summary>
            MULTIPORT = 11501,

            MULTIPORT_IDX = 11502,

            MULTIPORT_IDENT = 11503,

            MULTIPORT_IDENT_MODE = 11504,

            MULTIPORT_IDENT_STATE = 11505,

            MULTIPORT_IDENT_SERIAL = 11506,

            MULTIPORT_IDENT_PCBSERIAL = 11507,

            MULTIPORT_IDENT_BAUGRUPPENNR = 11508,

            MULTIPORT_IDENT_SCHALTZYKLEN = 11509,

            /// <summary>
            /// These four members hold 11529 to 11532 but are placed between SCHALTZYKLEN (11509)
            /// and VERSION (11510).
            /// </summary>
            MULTIPORT_IDENT_MAXPOSITIONS = 11529,

            MULTIPORT_IDENT_INITPOSITION = 11530,

            MULTIPORT_IDENT_STEPSPERSWITCH = 11531,

            MULTIPORT_IDENT_FORWARD = 11532,

            MULTIPORT_IDENT_VERSION = 11510,

            MULTIPORT_IDENT_SERVICEDATA = 11511,

            MULTIPORT_IDENT_MSB = 11512,

            MULTIPORT_IDENT_MSB_PORT = 11513,

            MULTIPORT_IDENT_MSB_POS = 11514,

            MULTIPORT_IDENT_EXTENSIONMODUL = 11515,

            MULTIPORT_IDENT_EXTENSIONMODUL_SERIAL = 11516,

            MULTIPORT_IDENT_EXTENSIONMODUL_DEVICETYPE = 11517,

            MULTIPORT_CONTROL = 11518,

            MULTIPORT_CONTROL_INIT = 11519,

            MULTIPORT_CONTROL_POSITION = 11520,

            MULTIPORT_CONTROL_BLOCKEDPOSITIONS = 11521,

            MULTIPORT_CONTROL_DIRECTION = 11522,

            MULTIPORT_INFO = 11523,

            MULTIPORT_INFO_STATE = 11524,

            MULTIPORT_INFO_POSITION = 11525,

            /// <summary>
            /// This member is 11528 and is placed between 11525 and 11526, so the info members are
            /// not in numeric order.
            /// </summary>
            MULTIPORT_INFO_POSITION0 = 11528,

            MULTIPORT_INFO_POSVALID = 11526,

            MULTIPORT_INFO_DIRECTION = 11527,

            /// <summary>
            /// PERPUMP resumes the 11201 sequence right after INJECTOR_INFO_POSVALID (11200) and
            /// runs consecutively to 11231.
            /// </summary>
            PERPUMP = 11201,

            PERPUMP_IDX = 11202,

            PERPUMP_IDENT = 11203,

            PERPUMP_IDENT_MODE = 11204,

            PERPUMP_IDENT_STATE = 11205,

            PERPUMP_IDENT_SERIAL = 11206,

            PERPUMP_IDENT_PCBSERIAL = 11207,

            PERPUMP_IDENT_BAUGRUPPENNR = 11208,

            PERPUMP_IDENT_OPERATIONTIME = 11209,

            PERPUMP_IDENT_VERSION = 11210,

            PERPUMP_IDENT_SERVICEDATA = 11211,

            PERPUMP_IDENT_MSB = 11212,

            PERPUMP_IDENT_MSB_PORT = 11213,

            PERPUMP_IDENT_MSB_POS = 11214,

            PERPUMP_IDENT_EXTENSIONMODUL = 11215,

            PERPUMP_IDENT_EXTENSIONMODUL_SERIAL = 11216,

            PERPUMP_IDENT_EXTENSIONMODUL_DEVICETYPE = 11217,

            PERPUMP_CONTROL = 11218,

            PERPUMP_CONTROL_SWITCH = 11219,

            PERPUMP_CONTROL_USTEP = 11220,

            PERPUMP_CONTROL_PCSLOW = 11221,

            PERPUMP_CONTROL_PCCW = 11222,

            PERPUMP_CONTROL_DC = 11223,

            PERPUMP_CONTROL_SCVREF = 11224,

            PERPUMP_PARAMETER = 11225,

            PERPUMP_PARAMETER_DIRECTION = 11226,

            PERPUMP_PARAMETER_RATE = 11227,

            PERPUMP_INFO = 11228,

            PERPUMP_INFO_STATE = 11229,

            PERPUMP_INFO_DIRECTION = 11230,

            PERPUMP_INFO_RATE = 11231,

            /// <summary>
            /// DETECTOR takes 11232 to 11268, except for the three members noted below.
            /// </summary>
            DETECTOR = 11232,

            DETECTOR_VERSION = 11233,

            DETECTOR_IDX = 11234,

            DETECTOR_IDENT = 11235,

            DETECTOR_IDENT_TYPE = 11236,

            DETECTOR_IDENT_SERIAL = 11237,

            /// <summary>
            /// PCBSERIAL (11536) and BAUGRUPPENNR (11537) are placed between 11237 and 11238.
            /// </summary>
            DETECTOR_IDENT_PCBSERIAL = 11536,

            DETECTOR_IDENT_BAUGRUPPENNR = 11537,

            DETECTOR_IDENT_SERVICEDATA = 11238,

            DETECTOR_PARAMETER = 11239,

            DETECTOR_PARAMETER_MODE = 11240,

            DETECTOR_PARAMETER_VOLTAGE = 11241,

            DETECTOR_PARAMETER_FREQUENCY = 11242,

            DETECTOR_PARAMETER_INTERVAL = 11243,

            DETECTOR_PARAMETER_TKCOMP = 11244,

            DETECTOR_PARAMETER_HEATER = 11245,

            DETECTOR_PARAMETER_CELLCONST = 11246,

            /// <summary>
            /// RANGE is 11500, outside the 11239 to 11246 run of the other parameter members.
            /// </summary>
            DETECTOR_PARAMETER_RANGE = 11500,

            DETECTOR_CONTROL = 11247,

            DETECTOR_CONTROL_ACTION = 11248,

            DETECTOR_ERROR = 11249,

            DETECTOR_ERROR_VALUE = 11250,

            DETECTOR_INFO = 11251,

            DETECTOR_INFO_PROGNR = 11252,

            DETECTOR_INFO_STATE1 = 11253,

            DETECTOR_INFO_STATE2 = 11254,

            DETECTOR_INFO_RAWMEAS = 11255,

            DETECTOR_INFO_TEMP = 11256,

            DETECTOR_INFO_TIME = 11257,

            DETECTOR_ASSEMBLY = 11258,

            DETECTOR_ASSEMBLY_RESET = 11259,

            DETECTOR_ASSEMBLY_BOOT = 11260,

            DETECTOR_ASSEMBLY_READDATA = 11261,

            DETECTOR_ASSEMBLY_WRITEDATA = 11262,

            DETECTOR_ASSEMBLY_REGNR = 11263,

            DETECTOR_ASSEMBLY_LEN = 11264,

            DETECTOR_ASSEMBLY_DATA = 11265,

            DETECTOR_ASSEMBLY_STRING = 11266,

            DETECTOR_ASSEMBLY_REG60 = 11267,

            DETECTOR_ASSEMBLY_BLOCKNR = 11268,

            /// <summary>
            /// LEAKDETECTOR takes 11269 to 11272.
            /// </summary>
            LEAKDETECTOR = 11269,

            LEAKDETECTOR_MONITOR = 11270,

            LEAKDETECTOR_AVAILABLE = 11271,

            LEAKDETECTOR_STATE = 11272,

            /// <summary>
            /// COLUMNID takes 11273 to 11336, apart from LASTSAVEDATE (11538) and STARTUPTIME
            /// (11606).
            /// </summary>
            COLUMNID = 11273,

            COLUMNID_BYTES = 11274,

            COLUMNID_IDX = 11275,

            COLUMNID_VERSION = 11276,

            COLUMNID_VERSION_CHIP = 11277,

            COLUMNID_VERSION_SOFTWARE = 11278,

            COLUMNID_IDENT = 11279,

            COLUMNID_IDENT_NAME = 11280,

            COLUMNID_IDENT_TYPE = 11281,

            COLUMNID_IDENT_CATNO = 11282,

            COLUMNID_IDENT_SERIAL = 11283,

            COLUMNID_IDENT_BATCHNO = 11284,

            COLUMNID_IDENT_INITDATE = 11285,

            COLUMNID_IDENT_TESTDATE = 11286,

            COLUMNID_IDENT_COMMENT = 11287,

            /// <summary>
            /// This member holds 11538, although it sits after COMMENT (11287).
            /// </summary>
            COLUMNID_IDENT_LASTSAVEDATE = 11538,

            COLUMNID_MAXIMUM = 11288,

            COLUMNID_MAXIMUM_FLOW = 11289,

            COLUMNID_MAXIMUM_PRESSURE = 11290,

            COLUMNID_STANDARD = 11291,

            COLUMNID_STANDARD_FLOW = 11292,

            COLUMNID_STANDARD_INJECTVOL = 11293,

            COLUMNID_STANDARD_ELUENT = 11294,

            COLUMNID_STANDARD_TEMPERATURE = 11295,

            /// <summary>
            /// This member holds 11606 and is placed after TEMPERATURE (11295).
            /// </summary>
            COLUMNID_STANDARD_STARTUPTIME = 11606,

            COLUMNID_TECHDATA = 11296,

            COLUMNID_TECHDATA_INNENDM = 11297,

            COLUMNID_TECHDATA_LENGTH = 11298,

            COLUMNID_TECHDATA_PARTICEL = 11299,

            COLUMNID_TECHDATA_PHLOW = 11300,

            COLUMNID_TECHDATA_PHHIGH = 11301,

            COLUMNID_MONITORING = 11302,

            COLUMNID_MONITORING_INJECT = 11303,

            COLUMNID_MONITORING_INJECTCOUNT = 11304,

            COLUMNID_MONITORING_MAXINJECTCOUNT = 11305,

            COLUMNID_MONITORING_TIME = 11306,

            COLUMNID_MONITORING_OPERATIONTIME = 11307,

            COLUMNID_MONITORING_MAXOPERATIONTIME = 11308,

            COLUMNID_MONITORING_BEEP = 11309,

            COLUMNID_MONITORING_ACTION = 11310,

            COLUMNID_GLP = 11311,

            COLUMNID_GLP_MONITORING = 11312,

            COLUMNID_GLP_BEEP = 11313,

            COLUMNID_GLP_ACTION = 11314,

            COLUMNID_GLP_LASTTEST = 11315,

            COLUMNID_GLP_NEXTTEST = 11316,

            COLUMNID_GLP_INTERVALL = 11317,

            COLUMNID_INFO = 11318,

            COLUMNID_INFO_STATE = 11319,

            COLUMNID_INFO_MAXFLOW = 11320,

            COLUMNID_INFO_MAXPRESSURE = 11321,

            COLUMNID_PRECOLUMN = 11322,

            COLUMNID_PRECOLUMN_TYPE = 11323,

            COLUMNID_PRECOLUMN_CATNO = 11324,

            COLUMNID_PRECOLUMN_SERIAL = 11325,

            COLUMNID_PRECOLUMN_BATCHNO = 11326,

            COLUMNID_PRECOLUMN_INITDATE = 11327,

            COLUMNID_PRECOLUMN_INNENDM = 11328,

            COLUMNID_PRECOLUMN_LENGTH = 11329,

            COLUMNID_PRECOLUMN_INJECT = 11330,

            COLUMNID_PRECOLUMN_INJECTCOUNT = 11331,

            COLUMNID_PRECOLUMN_MAXINJECTCOUNT = 11332,

            COLUMNID_PRECOLUMN_TIME = 11333,

            COLUMNID_PRECOLUMN_OPERATIONTIME = 11334,

            COLUMNID_PRECOLUMN_MAXOPERATIONTIME = 11335,

            COLUMNID_PRECOLUMN_USAGE = 11336,

            /// <summary>
            /// COLUMNHEATER takes 11337 to 11358 with no gaps.
            /// </summary>
            COLUMNHEATER = 11337,

            COLUMNHEATER_PARAMETER = 11338,

            COLUMNHEATER_PARAMETER_KR = 11339,

            COLUMNHEATER_PARAMETER_TN = 11340,

            COLUMNHEATER_PARAMETER_TV = 11341,

            COLUMNHEATER_PARAMETER_LIMIT = 11342,

            COLUMNHEATER_CONTROL = 11343,

            COLUMNHEATER_CONTROL_CONTROLLER = 11344,

            COLUMNHEATER_CONTROL_ACTUATOR = 11345,

            COLUMNHEATER_CONTROL_VENTILATOR = 11346,

            COLUMNHEATER_CONTROL_DIGIT = 11347,

            COLUMNHEATER_CONTROL_TEMP = 11348,

            COLUMNHEATER_CONTROL_TEMPIST = 11349,

            COLUMNHEATER_INFO = 11350,

            COLUMNHEATER_INFO_STATE = 11351,

            COLUMNHEATER_INFO_ERRORINPUT = 11352,

            COLUMNHEATER_INFO_ERROROUTPUT = 11353,

            COLUMNHEATER_INFO_ERRORCONTROLBITS = 11354,

            COLUMNHEATER_INFO_TEMP = 11355,

            COLUMNHEATER_INFO_FUSE = 11356,

            COLUMNHEATER_INFO_TOLERANCE = 11357,

            COLUMNHEATER_INFO_TIME = 11358,

            /// <summary>
            /// PCRREACTORPLATE is 11469 and BYTES is 11499. The rest of this group runs from 11583
            /// to 11599, so the group is not one contiguous range.
            /// </summary>
            PCRREACTORPLATE = 11469,

            PCRREACTORPLATE_BYTES = 11499,

            PCRREACTORPLATE_PLATE = 11583,

            PCRREACTORPLATE_PLATE_NAME = 11584,

            PCRREACTORPLATE_PLATE_INITDATE = 11585,

            PCRREACTORPLATE_PLATE_LASTSAVEDATE = 11586,

            PCRREACTORPLATE_PLATE_COMMENT = 11587,

            PCRREACTORPLATE_IDX = 11588,

            PCRREACTORPLATE_REACTOR = 11589,

            PCRREACTORPLATE_REACTOR_ASSEMBLED = 11590,

            PCRREACTORPLATE_REACTOR_PARTNO = 11591,

            PCRREACTORPLATE_REACTOR_MATERIAL = 11592,

            PCRREACTORPLATE_REACTOR_LENGTH = 11593,

            PCRREACTORPLATE_REACTOR_INNERDIAM = 11594,

            PCRREACTORPLATE_REACTOR_COMMENT = 11595,

            PCRREACTORPLATE_INFO = 11596,

            PCRREACTORPLATE_INFO_STATE = 11597,

            PCRREACTORPLATE_CHIPAPPLICATION = 11598,

            PCRREACTORPLATE_CHIPAPPLICATION_TYPE = 11599,

            /// <summary>
            /// PCRHEATER takes 11448 to 11472, but three values inside that range are skipped:
            /// 11459, 11464 and 11469. 11469 is used by PCRREACTORPLATE, so filling that gap would
            /// create a duplicate.
            /// </summary>
            PCRHEATER = 11448,

            PCRHEATER_IDENT = 11449,

            PCRHEATER_IDENT_MODE = 11450,

            PCRHEATER_IDENT_STATE = 11451,

            PCRHEATER_IDENT_SERIAL = 11452,

            PCRHEATER_IDENT_PCBSERIAL = 11453,

            PCRHEATER_IDENT_BAUGRUPPENNR = 11454,

            PCRHEATER_PARAMETER = 11455,

            PCRHEATER_PARAMETER_KR = 11456,

            PCRHEATER_PARAMETER_TN = 11457,

            PCRHEATER_PARAMETER_TV = 11458,

            PCRHEATER_CONTROL = 11460,

            PCRHEATER_CONTROL_CONTROLLER = 11461,

            PCRHEATER_CONTROL_DIGIT = 11462,

            PCRHEATER_CONTROL_TEMP = 11463,

            PCRHEATER_INFO = 11465,

            PCRHEATER_INFO_STATE = 11466,

            PCRHEATER_INFO_ERRORINPUT = 11467,

            PCRHEATER_INFO_ERROROUTPUT = 11468,

            PCRHEATER_INFO_TEMP = 11470,

            PCRHEATER_INFO_TOLERANCE = 11471,

            PCRHEATER_INFO_TIME = 11472,

            /// <summary>
            /// ANALOGOUT takes 11473 to 11498. Later additions use 11563, 11564 and 11577 to 11582.
            /// </summary>
            ANALOGOUT = 11473,

            ANALOGOUT_IDENT = 11474,

            ANALOGOUT_IDENT_MODE = 11475,

            ANALOGOUT_IDENT_STATE = 11476,

            ANALOGOUT_IDENT_SERIAL = 11477,

            ANALOGOUT_IDENT_PCBSERIAL = 11478,

            ANALOGOUT_IDENT_BAUGRUPPENNR = 11479,

            ANALOGOUT_IDENT_VERSION = 11480,

            ANALOGOUT_IDENT_SERVICEDATA = 11481,

            ANALOGOUT_MAINOUTPUT = 11482,

            ANALOGOUT_MAINOUTPUT_IDX = 11483,

            ANALOGOUT_MAINOUTPUT_CHANNEL = 11484,

            ANALOGOUT_MAINOUTPUT_INDEX = 11485,

            ANALOGOUT_MAINOUTPUT_FULLSCALE = 11486,

            ANALOGOUT_MAINOUTPUT_POLARITY = 11487,

            ANALOGOUT_MAINOUTPUT_OFFSET = 11488,

            /// <summary>
            /// MAINOUTPUT_UOFFSET (11563) and AUXOUTPUT_UOFFSET (11564) fall outside their groups'
            /// 11482 to 11495 range.
            /// </summary>
            ANALOGOUT_MAINOUTPUT_UOFFSET = 11563,

            ANALOGOUT_AUXOUTPUT = 11489,

            ANALOGOUT_AUXOUTPUT_IDX = 11490,

            ANALOGOUT_AUXOUTPUT_CHANNEL = 11491,

            ANALOGOUT_AUXOUTPUT_INDEX = 11492,

            ANALOGOUT_AUXOUTPUT_FULLSCALE = 11493,

            ANALOGOUT_AUXOUTPUT_POLARITY = 11494,

            ANALOGOUT_AUXOUTPUT_OFFSET = 11495,

            ANALOGOUT_AUXOUTPUT_UOFFSET = 11564,

            ANALOGOUT_INFO = 11496,

            ANALOGOUT_INFO_STATE = 11497,

            ANALOGOUT_INFO_ERRORNR = 11498,

            /// <summary>
            /// The two info output sub-groups hold 11577 to 11582, each with an IDX member and a
            /// VALUE member.
            /// </summary>
            ANALOGOUT_INFO_MAINOUTPUT = 11577,

            ANALOGOUT_INFO_MAINOUTPUT_IDX = 11578,

            ANALOGOUT_INFO_MAINOUTPUT_VALUE = 11579,

            ANALOGOUT_INFO_AUXOUTPUT = 11580,

            ANALOGOUT_INFO_AUXOUTPUT_IDX = 11581,

            ANALOGOUT_INFO_AUXOUTPUT_VALUE = 11582,

            /// <summary>
            /// POWERSUPPLY (11359 to 11365) is placed after ANALOGOUT even though its numbers are
            /// lower.
            /// </summary>
            POWERSUPPLY = 11359,

            POWERSUPPLY_CONTROL = 11360,

            POWERSUPPLY_CONTROL_TEMPFANON = 11361,

            POWERSUPPLY_CONTROL_TEMPFANOFF = 11362,

            POWERSUPPLY_INFO = 11363,

            POWERSUPPLY_INFO_STATE = 11364,

            POWERSUPPLY_INFO_TEMP = 11365,

            /// <summary>
            /// CO2SUPPRESSOR takes 11366 to 11396 as a consecutive run of 31 values.
            /// </summary>
            CO2SUPPRESSOR = 11366,

            CO2SUPPRESSOR_IDX = 11367,

            CO2SUPPRESSOR_IDENT = 11368,

            CO2SUPPRESSOR_IDENT_MODE = 11369,

            CO2SUPPRESSOR_IDENT_STATE = 11370,

            CO2SUPPRESSOR_IDENT_SERIAL = 11371,

            CO2SUPPRESSOR_IDENT_PCBSERIAL = 11372,

            CO2SUPPRESSOR_IDENT_BAUGRUPPENNR = 11373,

            CO2SUPPRESSOR_IDENT_OPERATIONTIME = 11374,

            CO2SUPPRESSOR_IDENT_VERSION = 11375,

            CO2SUPPRESSOR_IDENT_SERVICEDATA = 11376,

            CO2SUPPRESSOR_IDENT_MSB = 11377,

            CO2SUPPRESSOR_IDENT_MSB_PORT = 11378,

            CO2SUPPRESSOR_IDENT_MSB_POS = 11379,

            CO2SUPPRESSOR_IDENT_EXTENSIONMODUL = 11380,

            CO2SUPPRESSOR_IDENT_EXTENSIONMODUL_SERIAL = 11381,

            CO2SUPPRESSOR_IDENT_EXTENSIONMODUL_DEVICETYPE = 11382,

            CO2SUPPRESSOR_CONTROL = 11383,

            CO2SUPPRESSOR_CONTROL_SWITCH = 11384,

            CO2SUPPRESSOR_CONTROL_USTEP = 11385,

            CO2SUPPRESSOR_CONTROL_PCSLOW = 11386,

            CO2SUPPRESSOR_CONTROL_PCCW = 11387,

            CO2SUPPRESSOR_CONTROL_DC = 11388,

            CO2SUPPRESSOR_CONTROL_SCVREF = 11389,

            CO2SUPPRESSOR_PARAMETER = 11390,

            CO2SUPPRESSOR_PARAMETER_RATE = 11391,

            CO2SUPPRESSOR_INFO = 11392,

            CO2SUPPRESSOR_INFO_MONITOR = 11393,

            CO2SUPPRESSOR_INFO_STATE = 11394,

            CO2SUPPRESSOR_INFO_VAKKUUM = 11395,

            CO2SUPPRESSOR_INFO_RATE = 11396,

            /// <summary>
            /// DEGASSER lists the same suffixes in the same order as CO2SUPPRESSOR, each 31 higher.
            /// For example, CO2SUPPRESSOR_INFO_VAKKUUM is 11395 and DEGASSER_INFO_VAKKUUM is 11426.
            /// </summary>
            DEGASSER = 11397,

            DEGASSER_IDX = 11398,

            DEGASSER_IDENT = 11399,

            DEGASSER_IDENT_MODE = 11400,

            DEGASSER_IDENT_STATE = 11401,

            DEGASSER_IDENT_SERIAL = 11402,

            DEGASSER_IDENT_PCBSERIAL = 11403,

            DEGASSER_IDENT_BAUGRUPPENNR = 11404,

            DEGASSER_IDENT_OPERATIONTIME = 11405,

            DEGASSER_IDENT_VERSION = 11406,

            DEGASSER_IDENT_SERVICEDATA = 11407,

            DEGASSER_IDENT_MSB = 11408,

            DEGASSER_IDENT_MSB_PORT = 11409,

            DEGASSER_IDENT_MSB_POS = 11410,

            DEGASSER_IDENT_EXTENSIONMODUL = 11411,

            DEGASSER_IDENT_EXTENSIONMODUL_SERIAL = 11412,

            DEGASSER_IDENT_EXTENSIONMODUL_DEVICETYPE = 11413,

            DEGASSER_CONTROL = 11414,

            DEGASSER_CONTROL_SWITCH = 11415,

            DEGASSER_CONTROL_USTEP = 11416,

            DEGASSER_CONTROL_PCSLOW = 11417,

            DEGASSER_CONTROL_PCCW = 11418,

            DEGASSER_CONTROL_DC = 11419,

            DEGASSER_CONTROL_SCVREF = 11420,

            DEGASSER_PARAMETER = 11421,

            DEGASSER_PARAMETER_RATE = 11422,

            DEGASSER_INFO = 11423,

            DEGASSER_INFO_MONITOR = 11424,

            DEGASSER_INFO_STATE = 11425,

            DEGASSER_INFO_VAKKUUM = 11426,

            DEGASSER_INFO_RATE = 11427,

            /// <summary>
            /// DEBUG takes 11428 to 11439.
            /// </summary>
            DEBUG = 11428,

            DEBUG_XMLDATE = 11429,

            DEBUG_FACTOR = 11430,

            DEBUG_OFFSET = 11431,

            DEBUG_FPGA = 11432,

            DEBUG_FPGA_PORT = 11433,

            DEBUG_FPGA_POS = 11434,

            DEBUG_FPGA_CMD = 11435,

            DEBUG_FPGA_CMD10 = 11436,

            DEBUG_FPGA_REGS = 11437,

            DEBUG_FPGA_REGS_INDEX = 11438,

            DEBUG_FPGA_REGS_VALUE = 11439,

            /// <summary>
            /// INFO is 14, while every other member here is 11000 or above. Its children INFO_INIT
            /// to INFO_XMLDATE are 11440 to 11442.
            /// </summary>
            INFO = 14,

            INFO_INIT = 11440,

            INFO_TASKSTACKS = 11441,

            INFO_XMLDATE = 11442,

            /// <summary>
            /// MSB takes 11443 to 11447, directly below PCRHEATER at 11448.
            /// </summary>
            MSB = 11443,

            MSB_IDX = 11444,

            MSB_TYPE = 11445,

            MSB_PORT = 11446,

            MSB_POS = 11447,

            /// <summary>
            /// These members all start with VADETECTOR but there is no bare VADETECTOR member.
            /// Their values range from 11540 upward in no set order; for example, INTERVALTIME
            /// (11666) sits between NUM (11550) and INTERPOLDEFORMATION (11620).
            /// </summary>
            VADETECTOR_IDX = 11540,

            VADETECTOR_IDENT_TYPE = 11542,

            VADETECTOR_IDENT_SERIAL = 11543,

            VADETECTOR_IDENT_PCBSERIAL = 11544,

            VADETECTOR_IDENT_BAUGRUPPENNR = 11545,

            VADETECTOR_IDENT_SERVICEDATA = 11546,

            VADETECTOR_PARAMETER_TEMP = 11548,

            VADETECTOR_PARAMETER_TYPE = 11549,

            VADETECTOR_PARAMETER_NUM = 11550,

            VADETECTOR_PARAMETER_INTERVALTIME = 11666,

            VADETECTOR_PARAMETER_INTERPOLDEFORMATION = 11620,

            VADETECTOR_PARAMETER_INTERPOLRANGECHANGE = 11621,

            /// <summary>
            /// ADJUSTDATA_TIME is 11675, far above its ADJUSTDATA neighbours at 11624 to 11628.
            /// </summary>
            VADETECTOR_ADJUSTDATA_TIME = 11675,

            VADETECTOR_ADJUSTDATA_STATE = 11624,

            VADETECTOR_ADJUSTDATA_VREF_5V0 = 11625,

            VADETECTOR_ADJUSTDATA_OPUPOTOFFS = 11626,

            VADETECTOR_ADJUSTDATA_POTGROBSLOPE = 11628,

            /// <summary>
            /// ERROR_VALUE is 11553, listed before the INFO members starting at 11555.
            /// </summary>
            VADETECTOR_ERROR_VALUE = 11553,

            VADETECTOR_INFO_RAW = 11555,

            VADETECTOR_INFO_STATE = 11557,

            VADETECTOR_INFO_SEQSTATE = 11619,

            VADETECTOR_INFO_ERROR = 11558,

            VADETECTOR_INFO_PROGNR = 11559,

            VADETECTOR_INFO_TEMP = 11560,

            VADETECTOR_INFO_TIME = 11561,

            VADETECTOR_INFO_POTENTIAL = 11629,

            VADETECTOR_INFO_CURRENT = 11667,

            VADETECTOR_INFO_CHARGE = 11668,

            VADETECTOR_INFO_TESTPOTENTIAL = 11669,

            /// <summary>
            /// The CELLID ident, electrode and spacer members run from 11612 to 11650 in
            /// sub-groups, but NAME (11612) is numbered well below TYPE (11630).
            /// </summary>
            VADETECTOR_CELLID_IDENT_NAME = 11612,

            VADETECTOR_CELLID_IDENT_TYPE = 11630,

            VADETECTOR_CELLID_IDENT_CATNO = 11631,

            VADETECTOR_CELLID_IDENT_SERIAL = 11632,

            VADETECTOR_CELLID_IDENT_INITDATE = 11633,

            VADETECTOR_CELLID_IDENT_COMMENT = 11634,

            VADETECTOR_CELLID_IDENT_LASTSAVEDATE = 11635,

            VADETECTOR_CELLID_WORKINGELECTRODE_TYPE = 11637,

            VADETECTOR_CELLID_WORKINGELECTRODE_CATNO = 11638,

            VADETECTOR_CELLID_WORKINGELECTRODE_SERIAL = 11639,

            VADETECTOR_CELLID_WORKINGELECTRODE_INITDATE = 11640,

            VADETECTOR_CELLID_WORKINGELECTRODE_COMMENT = 11641,

            VADETECTOR_CELLID_REFERENCEELECTRODE_TYPE = 11643,

            VADETECTOR_CELLID_REFERENCEELECTRODE_CATNO = 11644,

            VADETECTOR_CELLID_REFERENCEELECTRODE_SERIAL = 11645,

            VADETECTOR_CELLID_REFERENCEELECTRODE_INITDATE = 11646,

            VADETECTOR_CELLID_REFERENCEELECTRODE_COMMENT = 11647,

            VADETECTOR_CELLID_SPACER_TYPE = 11649,

            VADETECTOR_CELLID_SPACER_CATNO = 11650,

            /// <summary>
            /// TIMEWE (11671) and TIMERE (11673) are far from the operation-time members they sit
            /// beside (11653 to 11656).
            /// </summary>
            VADETECTOR_CELLID_MONITORING_TIMEWE = 11671,

            VADETECTOR_CELLID_MONITORING_OPERATIONTIMEWE = 11653,

            VADETECTOR_CELLID_MONITORING_MAXOPERATIONTIMEWE = 11654,

            VADETECTOR_CELLID_MONITORING_TIMERE = 11673,

            VADETECTOR_CELLID_MONITORING_OPERATIONTIMERE = 11655,

            VADETECTOR_CELLID_MONITORING_MAXOPERATIONTIMERE = 11656,

            VADETECTOR_CELLID_MONITORING_BEEP = 11657,

            VADETECTOR_CELLID_MONITORING_ACTION = 11658,

            VADETECTOR_CELLID_GLP_MONITORING = 11660,

            VADETECTOR_CELLID_GLP_BEEP = 11661,

            VADETECTOR_CELLID_GLP_ACTION = 11662,

            VADETECTOR_CELLID_GLP_LASTTEST = 11663,

            VADETECTOR_CELLID_GLP_NEXTTEST = 11664,

            VADETECTOR_CELLID_GLP_INTERVALL = 11665,

            VADETECTOR_CELLID_INFO_STATE = 11614,

            /// <summary>
            /// KR is 11604 while TN and TV are 11565 and 11566; ACTUATOR is 11605, between
            /// CONTROLLER (11569) and DIGIT (11570).
            /// </summary>
            VADETECTOR_HEATER_PARAMETER_KR = 11604,

            VADETECTOR_HEATER_PARAMETER_TN = 11565,

            VADETECTOR_HEATER_PARAMETER_TV = 11566,

            VADETECTOR_HEATER_CONTROL_CONTROLLER = 11569,

            VADETECTOR_HEATER_CONTROL_ACTUATOR = 11605,

            VADETECTOR_HEATER_CONTROL_DIGIT = 11570,

            VADETECTOR_HEATER_INFO_STATE = 11572,

            VADETECTOR_HEATER_INFO_ERRORINPUT = 11622,

            VADETECTOR_HEATER_INFO_TOLERANCE = 11573,
        }

        /// <summary>
        /// OFF = 0 and ON = 1.
        /// </summary>
        internal enum IC_PCRHEATER_CONTROL_CONTROLLER
        {

            OFF,

            ON,
        }

        internal enum IC_PCRHEATER_IDENT_MODE
        {

            READ,

            WRITE,
        }

        /// <summary>
        /// ERROR = 0, OK = 1, BUSY = 2.
        /// </summary>
        internal enum IC_PCRHEATER_IDENT_STATE
        {

            ERROR,

            OK,

            BUSY,
        }

        /// <summary>
        /// The PCR heater input and output error flags both use OK = 0 and ERROR = 1.
        /// </summary>
        internal enum IC_PCRHEATER_INFO_ERRORINPUT
        {

            OK,

            ERROR,
        }

        internal enum IC_PCRHEATER_INFO_ERROROUTPUT
        {

            OK,

            ERROR,
        }

        /// <summary>
        /// I2CERROR = 0, READY = 1, BUSY = 2, the same as the column-heater state.
        /// </summary>
        internal enum IC_PCRHEATER_INFO_STATE
        {

            I2CERROR,

            READY,

            BUSY,
        }

        internal enum IC_PCRHEATER_INFO_TOLERANCE
        {

            INSTABLE,

            STABLE,
        }

        /// <summary>
        /// COLUMN = 0 and REACTOR = 1.
        /// </summary>
        internal enum IC_PCRREACTORPLATE_CHIPAPPLICATION_TYPE
        {

            COLUMN,

            REACTOR,
        }

        /// <summary>
        /// OFF = 0 and ON = 1.
        /// </summary>
        internal enum IC_PCRREACTORPLATE_INFO_STATE
        {

            OFF,

            ON,
        }

        /// <summary>
        /// NO = 0 and YES = 1.
        /// </summary>
        internal enum IC_PCRREACTORPLATE_REACTOR_ASSEMBLED
        {

            NO,

            YES,
        }

        /// <summary>
        /// The peristaltic pump's PCCW, PCSLOW and USTEP controls use OFF = 0 and ON = 1.
        /// </summary>
        internal enum IC_PERPUMP_CONTROL_PCCW
        {

            OFF,

            ON,
        }

        internal enum IC_PERPUMP_CONTROL_PCSLOW
        {

            OFF,

            ON,
        }

        internal enum IC_PERPUMP_CONTROL_USTEP
        {

            OFF,

            ON,
        }

        internal enum IC_PERPUMP_IDENT_MODE
        {

            READ,

            WRITE,
        }

        /// <summary>
        /// ERROR = 0, OK = 1, BUSY = 2.
        /// </summary>
        internal enum IC_PERPUMP_IDENT_STATE
        {

            ERROR,

            OK,

            BUSY,
        }

        /// <summary>
        /// BACKWARD = 0 and FORWARD = 1, the reverse of the multiport direction enumerations, where
        /// FORWARD is 0.
        /// </summary>
        internal enum IC_PERPUMP_INFO_DIRECTION
        {

            BACKWARD,

            FORWARD,
        }

        /// <summary>
        /// STOP = 0, START = 1, ERROR = 2 and NOTAVAILABLE = 3. The first two slots are not READY
        /// and BUSY as in the other four-member info states.
        /// </summary>
        internal enum IC_PERPUMP_INFO_STATE
        {

            STOP,

            START,

            ERROR,

            NOTAVAILABLE,
        }

        /// <summary>
        /// BACKWARD = 0 and FORWARD = 1, matching IC_PERPUMP_INFO_DIRECTION so the two agree when
        /// cast through int.
        /// </summary>
        internal enum IC_PERPUMP_PARAMETER_DIRECTION
        {

            BACKWARD,

            FORWARD,
        }

        /// <summary>
        /// I2CERROR = 0 and READY = 1.
        /// </summary>
        internal enum IC_POWERSUPPLY_INFO_STATE
        {

            I2CERROR,

            READY,
        }

        /// <summary>
        /// ERROR = 0, OK = 1, BUSY = 2.
        /// </summary>
        internal enum IC_PUMP_ADJUSTMENT_STATE
        {

            ERROR,

            OK,

            BUSY,
        }

        /// <summary>
        /// OFF = 0 and ON = 1.
        /// </summary>
        internal enum IC_PUMP_ASSEMBLY_CLEARERROR
        {

            OFF,

            ON,
        }

        internal enum IC_PUMP_CONTROL_PRESSLOW_MONITOR
        {

            OFF,

            ON,
        }

        /// <summary>
        /// OFF = 0 and ON = 1, as for the pressure-low monitor above.
        /// </summary>
        internal enum IC_PUMP_CONTROL_PRESSURELIMITS
        {

            OFF,

            ON,
        }

        /// <summary>
        /// ON = 0 and OFF = 1, the reverse of most OFF/ON enumerations here, so a zeroed value
        /// reads as ON.
        /// </summary>
        internal enum IC_PUMP_GRADIENTHIGH_FLOWKORR
        {

            ON,

            OFF,
        }

        /// <summary>
        /// OFF = 0, KONVEX = 1 and KONKAV = 2. IC_PUMP_GRADIENTLOW_TYPE uses the same names and
        /// values.
        /// </summary>
        internal enum IC_PUMP_GRADIENTHIGH_TYPE
        {

            OFF,

            KONVEX,

            KONKAV,
        }

        internal enum IC_PUMP_GRADIENTLOW_TYPE
        {

            OFF,

            KONVEX,

            KONKAV,
        }

        /// <summary>
        /// NO = 0 and YES = 1. IC_PARAM_ID.PUMP_GRADIENT_INFO (11146) is a separate value and does
        /// not depend on this type.
        /// </summary>
        internal enum IC_PUMP_GRADIENT_INFO
        {

            NO,

            YES,
        }

        /// <summary>
        /// READY = 0 and RAMP = 1. In IC_PUMP_INFO_STATE, RAMP is 3, so the same name has different
        /// numbers in the two types.
        /// </summary>
        internal enum IC_PUMP_GRADIENT_INFO_STATE
        {

            READY,

            RAMP,
        }

        /// <summary>
        /// READ = 0 and WRITE = 1, like the *_IDENT_MODE enumerations.
        /// </summary>
        internal enum IC_PUMP_HEAD_MODE
        {

            READ,

            WRITE,
        }

        /// <summary>
        /// ERROR = 0, OK = 1, BUSY = 2.
        /// </summary>
        internal enum IC_PUMP_HEAD_STATE
        {

            ERROR,

            OK,

            BUSY,
        }

        /// <summary>
        /// DOC = 0, SHOW = 1, STOP = 2, matching the column-ID actions.
        /// </summary>
        internal enum IC_PUMP_HEAD_USERSERVICE_ACTION
        {

            DOC,

            SHOW,

            STOP,
        }

        /// <summary>
        /// NO = 0 and YES = 1. The next two enumerations use the same pair.
        /// </summary>
        internal enum IC_PUMP_HEAD_USERSERVICE_BEEP
        {

            NO,

            YES,
        }

        internal enum IC_PUMP_HEAD_USERSERVICE_DATE
        {

            NO,

            YES,
        }

        internal enum IC_PUMP_HEAD_USERSERVICE_OPTIME
        {

            NO,

            YES,
        }

        /// <summary>
        /// ERROR = 0, OK = 1, BUSY = 2.
        /// </summary>
        internal enum IC_PUMP_IDENT_STATE
        {

            ERROR,

            OK,

            BUSY,
        }

        /// <summary>
        /// The pump info flags (INFO, HEAD, OVERPRESSURE, PULSLOSS, UNDERPRESSURE and VALVE) all
        /// use NO = 0 and YES = 1.
        /// </summary>
        internal enum IC_PUMP_INFO
        {

            NO,

            YES,
        }

        internal enum IC_PUMP_INFO_HEAD
        {

            NO,

            YES,
        }

        /// <summary>
        /// OFF = 0 and ON = 1. The CO2 suppressor and degasser monitors reverse this.
        /// </summary>
        internal enum IC_PUMP_INFO_MONITOR
        {

            OFF,

            ON,
        }

        internal enum IC_PUMP_INFO_OVERPRESSURE
        {

            NO,

            YES,
        }

        internal enum IC_PUMP_INFO_PULSLOSS
        {

            NO,

            YES,
        }

        /// <summary>
        /// The six members run from NOTAVAILABLE = 0 to SETDELAY = 5, with STOP = 1 and GO = 2. A
        /// zeroed value reads as NOTAVAILABLE here, unlike the info states that start with READY.
        /// </summary>
        internal enum IC_PUMP_INFO_STATE
        {

            NOTAVAILABLE,

            STOP,

            GO,

            RAMP,

            FLOWKORR,

            SETDELAY,
        }

        internal enum IC_PUMP_INFO_UNDERPRESSURE
        {

            NO,

            YES,
        }

        internal enum IC_PUMP_INFO_VALVE
        {

            NO,

            YES,
        }

        /// <summary>
        /// OFF = 0 and ON = 1.
        /// </summary>
        internal enum IC_SUPPRESSOR_CONTROL_AUTOSTEP
        {

            OFF,

            ON,
        }

        internal enum IC_SUPPRESSOR_IDENT_MODE
        {

            READ,

            WRITE,
        }

        /// <summary>
        /// ERROR = 0, OK = 1, BUSY = 2.
        /// </summary>
        internal enum IC_SUPPRESSOR_IDENT_STATE
        {

            ERROR,

            OK,

            BUSY,
        }

        /// <summary>
        /// Each value is one less than the number in its name, so POSITION_1 = 0 and POSITION_3 =
        /// 2.
        /// </summary>
        internal enum IC_SUPPRESSOR_INFO_POSITION
        {

            POSITION_1,

            POSITION_2,

            POSITION_3,
        }

        /// <summary>
        /// NO = 0 and YES = 1, matching the injector and not the multiport version.
        /// </summary>
        internal enum IC_SUPPRESSOR_INFO_POSVALID
        {

            NO,

            YES,
        }

        /// <summary>
        /// READY = 0, BUSY = 1, ERROR = 2 and NOTAVAILABLE = 3, the same order as the other
        /// four-member info states that begin with READY.
        /// </summary>
        internal enum IC_SUPPRESSOR_INFO_STATE
        {

            READY,

            BUSY,

            ERROR,

            NOTAVAILABLE,
        }
    }
}
