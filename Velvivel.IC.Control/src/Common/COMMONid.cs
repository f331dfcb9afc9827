using System;
namespace Velvivel.IC.Control.Common
{
    /// <summary>
    /// Shared protocol constants. The numbers are sent to devices as they are, so changing any
    /// value changes the wire format.
    /// </summary>
    public class COMMONid
    {
        //////////////////////////////////////
        // Processes and services
        // Prozesse und Dienste
        //////////////////////////////////////

        // Generic processes and services
#region // Allgemeine Prozesse und Dienste
        public const int SYSTEM_PROC_ID = 0;
        public const int SYSTEM_SERVICE_ID = 0;
        public const int IC_PROC_ID = 1;
        public const int VA_PROC_ID = 2;
#endregion

        // TWA specific services
#region // TWA spezifische Dienste
        internal const int DIS_SERVICE_ID = 2;
        internal const int BURET_SERVICE_ID = 3;

        public const int IC_SERVICE_ID = 8;
        public const int VA_SERVICE_ID = 9;
#endregion

        // Service handling memory
#region // Dienst zur Speicherverwaltung
        internal const int GET_MEMORY = 2;
        /// <summary>
        /// Same value as ServiceItem.INDEX_1 (0xC000). Both must stay in step.
        /// </summary>
        internal const int INDEX_1 = 49152;
        internal const int MEMORY_SIGNATURE = 45054;
        internal const int SET_MEMORY = 1;
#endregion

        internal const int MULTIPORT_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;
        internal const string REMOTEBOX_SERIAL = "2148.010";
        internal const string REMOTEBOX_TYPE = "770";
        internal const int ROOT = 0;

        internal const string BURET_TYPE = "800";

        /// <summary>
        /// Marker of an idle state in a device's State text (DeviceState IDLE, DOS_STAT_IDLE).
        /// </summary>
        internal const string STATE_IDLE = "IDLE";

        // Action values written to the dosing profile action item.
        internal const int EXE_CONTINUE_W = (int)ACTION_TYPE.GO;
        internal const int EXE_HOLD_W = (int)ACTION_TYPE.HOLD;
        internal const int EXE_STOP_W = (int)ACTION_TYPE.STOP;

        /// <summary>
        /// Detector mode item that GeneralDevice.Continue writes.
        /// </summary>
        internal const int C_DETECTOR_MODE = (int)ICid.IC_PARAM_ID.DETECTOR_PARAMETER_MODE;

        // No numbers for the following items stand in the repo; the values are assumed. The remote
        // switch follows the control items (0x1E8480..0x1E8482), and the dosing profile items sit
        // in the free numbers of the buret's gradient range (0x200001..0x200007).
        internal const int GENERAL_REMOTE = 0x1E8483;
        internal const int INIT_ACTION_LOCAL = (int)ACTION_TYPE.QUIT;
        internal const int C_D_PROFILE_ACT = 0x200004;
        internal const int C_D_PROFILE_CURRENT = 0x200005;

        //////////////////////////////////////
        // Combined information items
        // Zusammengesetzte Informationspunkte
        //////////////////////////////////////

        internal enum MEANING_TYPE
        {
            VALUE = 0,
            OFF,
            MIN,
            MAX,
            INVALID,
            AUTO
        }

        //////////////////////////////////////
        // Control items
        // Steuerungspunkte
        //////////////////////////////////////

        // Control information items
#region // Steuerungsinformationspunkte
        public enum COMMON_INFO
        {
            INFO_STATUS = 0x300000,
            INFO_ERROR = 0x100000,

            INFO_ERROR_IDX = 0x100001,
            INFO_ERROR_CODE = 0x100002,
            INFO_ERROR_TIME = 0x100003
        }
#endregion

        //////////////////////////////////////
        // Protocol handling constants
        // Protokollbehandlungs-Konstanten
        //////////////////////////////////////

        //*** Control ***
#region Control
        internal enum COMMON_CONTROL
        {
            CONTROL_CONTINUE = 0x1E8480,
            CONTROL_HOLD = 0x1E8481,
            CONTROL_STOP = 0x1E8482
        }
#endregion

        //*** Action Types ***
#region Action Types (Aktivitaetstypen)
        internal enum ACTION_TYPE
        {
            GO = 0x100,
            STOP = 0x200,
            HOLD = 0x300,
            QUIT = 0x400
        } ;
#endregion

        //*** Item Types ***
#region Item Types (Punkttypen)
        internal enum QUERY_TYPE
        {
            /// <summary>
            /// Equals 0, so it collides with SET_TYPE.UNKNOWN when the two are mixed as plain ints
            /// in one switch.
            /// </summary>
            QUERY_STRING = /* [ F */ 0 /* ] */,
            // ASCII - item type
            QUERY = /* [ F */ 0xB00 /* ] */,
            // ASCII - item type
            QUERY_MEANING = 0x1E00,
            QUERY_SELECT_ANSWER = 0x1F04,
            QUERY_FLOAT_ANSWER = 0x2004,
            QUERY_STRING_ANSWER = 0x2100,
            QUERY_USTRING_ANSWER = 0x2200,
            QUERY_BIN_ANSWER = 0x2400,

            /// <summary>Query of a numeric item value (the plain query type).</summary>
            NUMERIC_VALUE = QUERY,
            /// <summary>Query of an item value answered as text.</summary>
            STRING_VALUE = QUERY_STRING_ANSWER
        }

        internal enum SET_TYPE
        {
            UNKNOWN = 0,
            /// <summary>
            /// An action command sends its action value in the type field. The ACTION_TYPE values
            /// 0x100..0x400 do not collide with the SET and QUERY numbers.
            /// </summary>
            SET_ACTION = 1,	// execute action
            /// <summary>
            /// Each SET and QUERY value must stay unique across both enums, because
            /// Command.GetServiceItem switches on them as plain ints. A meaning is added to this
            /// base value, so meanings must stay below 0x104 to avoid reaching SET_SELECT.
            /// </summary>
            SET_MEANING = 0x1400,
            SET_SELECT = 0x1504,
            SET_FLOAT = 0x1604,
            SET_STRING = 0x1700,
            SET_USTRING = 0x1800,
            SET_MEMORY = 0x1900
        }

         internal enum TRIGGER_TYPE
        {
            TRACE_ON = 0x700,
            TRACE_OFF = 0x800
        }
#endregion
    }
}
