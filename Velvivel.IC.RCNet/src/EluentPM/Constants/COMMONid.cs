/*
 * Collects shared protocol identifiers as internal constants and nested enums of COMMONid. These
 * cover processor and service ids, multiport and memory values, control actions, info ids, and the
 * type codes for queries, settings and triggers. The values are plain numbers with no behaviour.
 * Several ids reuse the same number in different groups, so a value only has meaning together with
 * the group it is read from.
 */
using System;

namespace Velvivel.IC.RCNet.EluentPM.Constants
{
    /// <summary>
    /// Class contains general definitions for all CCD.
    /// </summary>
    public class COMMONid
    {
        #region root id

        /// <summary>
        /// ROOT, SYSTEM_PROC_ID and SYSTEM_SERVICE_ID are all 0, so code cannot tell them apart by
        /// value alone.
        /// </summary>
        internal const int ROOT = 0x0000;

        #endregion

        #region Standard processor / services ids

        // system proc
        internal const int SYSTEM_PROC_ID = 0x0000;
        internal const int SYSTEM_SERVICE_ID = 0x0000;
        // IC-Proc
        internal const int IC_PROC_ID = 0x0001;
        internal const int IC_SERVICE_ID = 0x0008;
        // VA-Proc
        internal const int VA_PROC_ID = 0x0002;
        internal const int VA_SERVICE_ID = 0x0009;
        internal const int BURET_SERVICE_ID = 0x0003;

        // Multiport identification
        internal const int GET_MEMORY = 0x0002;
        /// <summary>
        /// GET_MEMORY equals VA_PROC_ID (both 2), which is another reason to read these ids by
        /// their group.
        /// </summary>
        internal const int SET_MEMORY = 0x0001;
        internal const int MULTIPORT_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0x0;
        /// <summary>
        /// Type and serial identifiers are strings, not numbers, so any comparison against them is
        /// a text comparison.
        /// </summary>
        internal const string BURET_TYPE = "800";
        internal const string REMOTEBOX_TYPE = "770";
        internal const string REMOTEBOX_SERIAL = "2148.010";

        /// <summary>
        /// Both hex values fit below int.MaxValue, so the unchecked casts leave them unchanged as
        /// int constants.
        /// </summary>
        internal const int MEMORY_SIGNATURE = unchecked((int)0xAFFE);
        internal const int INDEX_1 = unchecked((int)0xC000);

        #endregion

        #region contorl

        /// <summary>
        /// Actions step by 0x100, leaving the low byte of every member zero.
        /// </summary>
        internal enum ACTION_TYPE
        {
            GO      = 0x100,
            STOP    = 0x200,
            HOLD    = 0x300,
            QUIT    = 0x400
        }

        internal enum COMMON_CONTROL
        {
            /// <summary>
            /// The three control codes are consecutive, from 0x1E8480 through 0x1E8482.
            /// </summary>
            CONTROL_CONTINUE = 0x1E8480,
            CONTROL_HOLD = 0x1E8481,
            CONTROL_STOP = 0x1E8482
        }

        #endregion

        #region Info

        /// <summary>
        /// INFO_STATUS is 0x00300000, while the error entries start at the flag 0x00100000 and
        /// count up by one from it.
        /// </summary>
        internal enum COMMON_INFO
        {
            /// <summary>
            /// Error independent information
            /// </summary>
            INFO_STATUS   = 0x00300000,
            /// <summary>
            /// Error flag
            /// </summary>
            INFO_ERROR    = 0x00100000,
            /// <summary>
            /// Error Index of the actual error
            /// </summary>
            INFO_ERROR_IDX = 0x00100001,
            /// <summary>
            /// Error code of the actual error
            /// </summary>
            INFO_ERROR_CODE = 0x00100002,
            /// <summary>
            /// Error time
            /// </summary>
            INFO_ERROR_TIME = 0x00100003
        }
 
        #endregion

        #region query

        /// <summary>
        /// In both query and set types, the select and float codes end in 0x04, while the string,
        /// meaning and binary codes end in 0x00. For example, QUERY_FLOAT_ANSWER is 0x2004 and
        /// SET_FLOAT is 0x1604.
        /// </summary>
        internal enum QUERY_TYPE
        {
            QUERY_STRING        = 0x0000,
            QUERY               = 0x00000B00,
            QUERY_MEANING       = 0x00001E00, // 0 : means value, 1: means OFF, 2: means MIN, 3: means MAX, 4: means INVALID
            QUERY_SELECT_ANSWER = 0x00001F04,
            QUERY_FLOAT_ANSWER  = 0x00002004,
            QUERY_STRING_ANSWER = 0x00002100,
            QUERY_USTRING_ANSWER= 0x00002200,
            QUERY_BIN_ANSWER    = 0x00002400
        }

        /// <summary>
        /// These repeat the 0 to 4 meanings listed beside QUERY_MEANING and add AUTO as 5, which
        /// that comment does not list.
        /// </summary>
        internal enum MEANING_TYPE
        {
            VALUE   = 0x0,
            OFF     = 0x1,
            MIN     = 0x2,
            MAX     = 0x3,
            INVALID = 0x4,
            AUTO    = 0x5
        }

        #endregion

        #region set

        internal enum SET_TYPE
        {
            /// <summary>
            /// UNKNOWN is 0, so an unassigned SET_TYPE field defaults to it.
            /// </summary>
            UNKNOWN             = 0x0,
            SET_ACTION          = 0x0001,
            SET_MEANING         = 0x00001400,
            SET_SELECT          = 0x00001504,
            SET_FLOAT           = 0x00001604,
            SET_STRING          = 0x00001700,
            SET_USTRING         = 0x00001800,
            SET_MEMORY          = 0x00001900
        }

        #endregion

        #region Trigger

        /// <summary>
        /// The two trigger codes differ only in their second byte, 0x07 for on and 0x08 for off.
        /// </summary>
        internal enum TRIGGER_TYPE
        {
            TRACE_ON      = 0x00000700,
            TRACE_OFF    = 0x00000800
        }

        #endregion

    }
}
