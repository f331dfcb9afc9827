/*
 * Gives names to each module's traced items and state codes, mostly by casting members of ICid and
 * COMMONid, so code can compare a received item number or state value with one constant per
 * module. Item numbers sit in enums or int constants for each module, and state values sit in
 * separate enums. An (int) cast of an enum member gives the number sent or received. A few items
 * have literal numbers, and two state members take their value from the member before them.
 */
namespace Velvivel.IC.Control.Common
{
    // Items and state values that MainThread reads from the traced items of each module. The
    // numbers are those of ICid and COMMONid; the state names are the ones reported in the log and
    // stored as the module's state text.

    internal static class SystemCommon
    {
        internal enum SystemInfoNID
        {
            /// <summary>MainComm reports this item as the top four bits of the state word.</summary>
            SYSTEM_INFO_STATE = (int)COMMONid.COMMON_INFO.INFO_STATUS,
            SYSTEM_INFO_ERROR = (int)COMMONid.COMMON_INFO.INFO_ERROR_CODE
        }

        /// <summary>
        /// READY, GO and HOLD are set without a cast, so the Communication.StateAccess members they
        /// copy are integral constants. NOTAVAILABLE is 0, which is also what an unset field of
        /// this type reads as.
        /// </summary>
        internal enum SystemInfoState
        {
            NOTAVAILABLE = 0,
            READY = Communication.StateAccess.READY,
            GO = Communication.StateAccess.GO,
            HOLD = Communication.StateAccess.HOLD
        }
    }

    internal static class PumpCommon
    {
        /// <summary>
        /// Kept as an int constant outside PumpInfoNID, so it compares with an item number without
        /// a cast.
        /// </summary>
        internal const int PUMP_INFO_STATE_HEAD = (int)ICid.IC_PARAM_ID.PUMP_HEAD_STATE;

        internal enum PumpInfoNID
        {
            PUMP_INFO_STATE = (int)ICid.IC_PARAM_ID.PUMP_INFO_STATE,
            PUMP_INFO_PRESSURE = (int)ICid.IC_PARAM_ID.PUMP_INFO_PRESSURE,
            PUMP_INFO_PRESSURETIME = (int)ICid.IC_PARAM_ID.PUMP_INFO_PRESSURETIME
        }
    }

    internal static class DetectorCommon
    {
        internal enum DetectorInfoNID
        {
            DETECTOR_INFO_STATE1 = (int)ICid.IC_PARAM_ID.DETECTOR_INFO_STATE1,
            DETECTOR_INFO_STATE2 = (int)ICid.IC_PARAM_ID.DETECTOR_INFO_STATE2,
            DETECTOR_INFO_TIME = (int)ICid.IC_PARAM_ID.DETECTOR_INFO_TIME,
            /// <summary>The measured value (CommonDecl: ConductivityDetectorConductivity).</summary>
            DETECTOR_INFO_CONDUCTIVITY = (int)ICid.IC_PARAM_ID.DETECTOR_INFO_RAWMEAS,
            DETECTOR_INFO_ERROR = (int)ICid.IC_PARAM_ID.DETECTOR_ERROR_VALUE,
            /// <summary>No number for this item stands in IC_PARAM_ID; the value is assumed.</summary>
            DETECTOR_INFO_CONDUCTANCE = 11682
        }

        /// <summary>
        /// Values of the item DetectorInfoNID.DETECTOR_INFO_STATE2; the enum and that member share
        /// a name but are told apart by their enclosing type.
        /// </summary>
        internal enum DETECTOR_INFO_STATE2
        {
            NOTAVAILABLE = (int)ICid.IC_DETECTOR_INFO_STATE2.NOTAVAILABLE,
            POWERUP = (int)ICid.IC_DETECTOR_INFO_STATE2.POWERUP,
            READY = (int)ICid.IC_DETECTOR_INFO_STATE2.READY,
            BUSY = (int)ICid.IC_DETECTOR_INFO_STATE2.BUSY,
            DOWNLOAD = (int)ICid.IC_DETECTOR_INFO_STATE2.DOWNLOAD,
            ERROR = (int)ICid.IC_DETECTOR_INFO_STATE2.ERROR,
            /// <summary>
            /// With no initializer its value is ERROR's plus one, so it moves with
            /// ICid.IC_DETECTOR_INFO_STATE2.ERROR; if ERROR were 5 it would be 6.
            /// </summary>
            IGNORE
        }
    }

    internal static class VaDetectorCommon
    {
        /// <summary>
        /// Only time, current and charge items are named here, and no state enum is given for this
        /// detector.
        /// </summary>
        internal enum VaDetectorInfoNID
        {
            VADETECTOR_INFO_TIME = (int)ICid.IC_PARAM_ID.VADETECTOR_INFO_TIME,
            VADETECTOR_INFO_CURRENT = (int)ICid.IC_PARAM_ID.VADETECTOR_INFO_CURRENT,
            VADETECTOR_INFO_CONDUCTIVITY_CHARGE = (int)ICid.IC_PARAM_ID.VADETECTOR_INFO_CHARGE
        }
    }

    internal static class SuppressorCommon
    {
        /// <summary>
        /// This class and the five after it each pair one int item number with an enum of the
        /// values that item reports.
        /// </summary>
        internal const int SUPPRESSOR_INFO_STATE = (int)ICid.IC_PARAM_ID.SUPPRESSOR_INFO_STATE;

        internal enum SUPPRESSOR_STATUS
        {
            READY = (int)ICid.IC_SUPPRESSOR_INFO_STATE.READY,
            BUSY = (int)ICid.IC_SUPPRESSOR_INFO_STATE.BUSY,
            ERROR = (int)ICid.IC_SUPPRESSOR_INFO_STATE.ERROR,
            NOTAVAILABLE = (int)ICid.IC_SUPPRESSOR_INFO_STATE.NOTAVAILABLE
        }
    }

    internal static class CO2SuppressorCommon
    {
        internal const int CO2_INFO_STATE = (int)ICid.IC_PARAM_ID.CO2SUPPRESSOR_INFO_STATE;

        internal enum CO2_STATUS
        {
            READY = (int)ICid.IC_CO2SUPPRESSOR_INFO_STATE.READY,
            BUSY = (int)ICid.IC_CO2SUPPRESSOR_INFO_STATE.BUSY,
            ERROR = (int)ICid.IC_CO2SUPPRESSOR_INFO_STATE.ERROR,
            NOTAVAILABLE = (int)ICid.IC_CO2SUPPRESSOR_INFO_STATE.NOTAVAILABLE
        }
    }

    internal static class DegasserCommon
    {
        internal const int DEGASSER_INFO_STATE = (int)ICid.IC_PARAM_ID.DEGASSER_INFO_STATE;

        internal enum DEGASSER_STATUS
        {
            READY = (int)ICid.IC_DEGASSER_INFO_STATE.READY,
            BUSY = (int)ICid.IC_DEGASSER_INFO_STATE.BUSY,
            ERROR = (int)ICid.IC_DEGASSER_INFO_STATE.ERROR,
            NOTAVAILABLE = (int)ICid.IC_DEGASSER_INFO_STATE.NOTAVAILABLE
        }
    }

    internal static class PeristalticPumpCommon
    {
        internal const int PER_PUMP_INFO_STATE = (int)ICid.IC_PARAM_ID.PERPUMP_INFO_STATE;

        /// <summary>
        /// The peristaltic pump states are STOP and START rather than READY and BUSY.
        /// </summary>
        internal enum PERISTALTICPUMP_STATUS
        {
            STOP = (int)ICid.IC_PERPUMP_INFO_STATE.STOP,
            START = (int)ICid.IC_PERPUMP_INFO_STATE.START,
            ERROR = (int)ICid.IC_PERPUMP_INFO_STATE.ERROR,
            NOTAVAILABLE = (int)ICid.IC_PERPUMP_INFO_STATE.NOTAVAILABLE
        }
    }

    internal static class ColumnHeaterCommon
    {
        internal const int COLUMNHEATER_INFO_STATE = (int)ICid.IC_PARAM_ID.COLUMNHEATER_INFO_STATE;

        /// <summary>
        /// Unlike the suppressor, CO2 suppressor and degasser state enums, this one has no
        /// NOTAVAILABLE member and adds I2CERROR.
        /// </summary>
        internal enum COLUMNHEATER_STATUS
        {
            I2CERROR = (int)ICid.IC_COLUMNHEATER_INFO_STATE.I2CERROR,
            READY = (int)ICid.IC_COLUMNHEATER_INFO_STATE.READY,
            BUSY = (int)ICid.IC_COLUMNHEATER_INFO_STATE.BUSY
        }
    }

    /// <summary>
    /// IC items and states handled beside the burets' own items.
    /// </summary>
    internal static class BuretCommon
    {
        /// <summary>
        /// Mixes items cast from IC_PARAM_ID with the literal numbers 11677 to 11681, which
        /// continue into 11682 of DetectorInfoNID.DETECTOR_INFO_CONDUCTANCE; a repeat of any of the
        /// six would make two names share one number.
        /// </summary>
        internal enum ICNid
        {
            IC_INJECTOR_INFO_STATE = (int)ICid.IC_PARAM_ID.INJECTOR_INFO_STATE,
            IC_LEAKDETECTOR_STATE = (int)ICid.IC_PARAM_ID.LEAKDETECTOR_STATE,
            IC_POWERSUPPLY_INFO_STATE = (int)ICid.IC_PARAM_ID.POWERSUPPLY_INFO_STATE,
            IC_PUMP_HEAD_TYPE = (int)ICid.IC_PARAM_ID.PUMP_HEAD_TYPE,
            // No numbers for these items stand in IC_PARAM_ID; the values are assumed.
            IC_INJECTOR_INFO_STATE_CHECKSUM = 11677,
            IC_INJECTOR_INFO_STATE_DEBUG = 11678,
            IC_INJECTOR_INFO_STATUS1 = 11679,
            IC_LEAKDETECTOR_NOISE = 11680,
            IC_LEAKDETECTOR_OFFSET = 11681
        }

        internal enum ICPumpState
        {
            NOTAVAILABLE = (int)ICid.IC_PUMP_INFO_STATE.NOTAVAILABLE,
            STOP = (int)ICid.IC_PUMP_INFO_STATE.STOP,
            GO = (int)ICid.IC_PUMP_INFO_STATE.GO,
            RAMP = (int)ICid.IC_PUMP_INFO_STATE.RAMP,
            FLOWKORR = (int)ICid.IC_PUMP_INFO_STATE.FLOWKORR,
            SETDELAY = (int)ICid.IC_PUMP_INFO_STATE.SETDELAY
        }

        internal enum ICPumpGradientState
        {
            READY = (int)ICid.IC_PUMP_GRADIENT_INFO_STATE.READY,
            RAMP = (int)ICid.IC_PUMP_GRADIENT_INFO_STATE.RAMP,
            /// <summary>
            /// With no initializer it takes RAMP's value plus one; it differs from READY only while
            /// READY is not that value.
            /// </summary>
            NOTAVAILABLE
        }
    }
}
