namespace Velvivel.IC.RCNet.Virgo.Constants
{
    /// <summary>
    /// COMMONid Class
    /// </summary>
    public class COMMONid
    {
        #region Constants

        /// <summary>
        /// The root
        /// </summary>
        internal const int ROOT = 0;

        /// <summary>
        /// The multiport_ ident_ servicedata_ memoryprotocol0
        /// </summary>
        internal const int MULTIPORT_IDENT_SERVICEDATA_MEMORYPROTOCOL0 = 0;

        /// <summary>
        /// The syste m_ servic e_ ID
        /// </summary>
        internal const int SYSTEM_SERVICE_ID = 0;

        /// <summary>
        /// The syste m_ PRO c_ ID
        /// </summary>
        internal const int SYSTEM_PROC_ID = 0;

        /// <summary>
        /// The buret_ servic e_ ID
        /// </summary>
        internal const int BURET_SERVICE_ID = 3;

        /// <summary>
        /// The i c_ servic e_ ID
        /// </summary>
        internal const int IC_SERVICE_ID = 8;

        /// <summary>
        /// The i c_ pro c_ ID
        /// </summary>
        internal const int IC_PROC_ID = 1;

        /// <summary>
        /// The v a_ servic e_ ID
        /// </summary>
        internal const int VA_SERVICE_ID = 9;

        /// <summary>
        /// The v a_ pro c_ ID
        /// </summary>
        internal const int VA_PROC_ID = 2;

        /// <summary>
        /// The inde x_1
        /// </summary>
        internal const int INDEX_1 = 49152; //C000 index hex

        /// <summary>
        /// The buret_ typ e_string
        /// </summary>
        internal const string BURET_TYPE = "800";

        /// <summary>
        /// The remotebo x_ serial
        /// </summary>
        internal const string REMOTEBOX_SERIAL = "2148.010";     
        
        /// <summary>
        /// The remotebo x_ typ e_string
        /// </summary>
        internal const string REMOTEBOX_TYPE = "770";                           

        /// <summary>
        /// The memor y_ signature
        /// </summary>
        internal const int MEMORY_SIGNATURE = 45054;

        /// <summary>
        /// The se t_ MEMORY
        /// </summary>
        internal const int SET_MEMORY = 1;

        /// <summary>
        /// The ge t_ MEMORY
        /// </summary>
        internal const int GET_MEMORY = 2;
        #endregion                

        #region Enumerations

        /// <summary>
        /// Offsets used for calling Commands in CommonClass
        /// </summary>
        internal enum ACTION_TYPE
        {
            /// <summary>
            /// The GO
            /// </summary>
            GO = 256,

            /// <summary>
            /// The STOP
            /// </summary>
            STOP = 512, 

            /// <summary>
            /// The HOLD
            /// </summary>
            HOLD = 768,

            /// <summary>
            /// The QUIT
            /// </summary>
            QUIT = 1024
        }

        /// <summary>
        /// Offsets used for calling Commands in CommonClass
        /// </summary>
        internal enum COMMON_CONTROL
        {
            /// <summary>
            /// The CO n_ CONTINUE
            /// </summary>
            CONTROL_CONTINUE = 2000000,

            /// <summary>
            /// The CO n_ HOLD
            /// </summary>
            CONTROL_HOLD,

            /// <summary>
            /// The CO n_ STOP
            /// </summary>
            CONTROL_STOP                                                                            
        }

        /// <summary>
        /// Offsets used for calling methods in CommonClass
        /// </summary>        
        internal enum COMMON_INFO
        {
            /// <summary>
            /// The INF o_ STATUS
            /// </summary>  
            INFO_STATUS = 3145728,                                                      
            /// <summary>
            /// The INF o_ ERROR
            /// </summary>
            INFO_ERROR = 1048576,
            /// <summary>
            /// The INF o_ Er r_ IDX
            /// </summary>
            INFO_ERROR_IDX = 1048577,

            /// <summary>
            /// The INF o_ ERRO r_ CODE
            /// </summary>
            INFO_ERROR_CODE = 1048578,

            /// <summary>
            /// The INF o_ ERROR_ TIME
            /// </summary>
            INFO_ERROR_TIME = 1048579
        }
        
        /// <summary>
        /// Offsets used for calling Commands in CommonClass
        /// </summary>
        internal enum MEANING_TYPE
        {
            /// <summary>
            /// Offsets used for calling Commands in CommonClass
            /// </summary>
            VALUE,

            /// <summary>
            /// The OF f_ Meaning
            /// </summary>
            OFF,

            /// <summary>
            /// The M i n_ Meaning
            /// </summary>
            MIN,

            /// <summary>
            /// The MA x_ Meaning
            /// </summary>
            MAX,

            /// <summary>
            /// The IN v a l_ Meaning
            /// </summary>
            INVALID,

            /// <summary>
            /// The AU t o_ Meaning
            /// </summary>
            AUTO            
        }

        /// <summary>
        /// Offsets used for Query Type in CommonClass
        /// </summary>
        internal enum QUERY_TYPE
        {
            /// <summary>
            /// The QUER y_ STRING
            /// </summary>
            QUERY_STRING = 0,

            /// <summary>
            /// The QUERY
            /// </summary>
            QUERY = 2816,

            /// <summary>
            /// The QUER y_ MEANING
            /// </summary>
            QUERY_MEANING = 7680,

            /// <summary>
            /// The QUER y_ SELEC t_ ANSWER
            /// </summary>
            QUERY_SELECT_ANSWER = 7940,

            /// <summary>
            /// The QUER y_ FLOA t_ ANSWER
            /// </summary>
            QUERY_FLOAT_ANSWER = 8196,

            /// <summary>
            /// The QUER y_ STRIN g_ ANSWER
            /// </summary>
            QUERY_STRING_ANSWER = 8448,

            /// <summary>
            /// The QUER y_ USTRIN g_ ANSWER
            /// </summary>
            QUERY_USTRING_ANSWER = 8704,

            /// <summary>
            /// The QUER y_ BI n_ ANSWER
            /// </summary>
            QUERY_BIN_ANSWER = 9216
        }

        /// <summary>
        /// Offsets used for Set Type in CommonClass
        /// </summary>
        internal enum SET_TYPE
        {
            /// <summary>
            /// The UNKNOWN
            /// </summary>
            UNKNOWN = 0,
            /// <summary>
            /// The SE t_ ACTION
            /// </summary>
            SET_ACTION = 1,
            /// <summary>
            /// The SE t_ MEANING
            /// </summary>
            SET_MEANING = 5120,

            /// <summary>
            /// The SE t_ SELECT
            /// </summary>
            SET_SELECT = 5380,

            /// <summary>
            /// The SE t_ FLOAT
            /// </summary>
            SET_FLOAT = 5636,

            /// <summary>
            /// The SE t_ STRING
            /// </summary>
            SET_STRING = 5888,

            /// <summary>
            /// The SE t_ USTRING
            /// </summary>
            SET_USTRING = 6144,

            /// <summary>
            /// The SE t_ MEMORY
            /// </summary>
            SET_MEMORY = 6400
        }

        /// <summary>
        /// Offsets used for Triggers Type in CommonClass
        /// </summary>
        internal enum TRIGGER_TYPE
        {
            /// <summary>
            /// The TRAC e_ ON
            /// </summary>
            TRACE_ON = 1792,
            /// <summary>
            /// The TRAC e_ OFF
            /// </summary>
            TRACE_OFF = 2048
        }

        #endregion        
    }
}
