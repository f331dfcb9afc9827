/*
 * Holds the numeric ids for the buret service as three nested enums: end-position choices,
 * parameter ids and action ids. The types carry no state or logic, and each member is only a named
 * number.
 */
namespace Velvivel.IC.RCNet.Virgo.Constants
{
    #region BuretId

    /// <summary>
    /// BURETid Class
    /// </summary>
    internal class BURETid
    {
        /// <summary>
        /// Offsets used for calling methods in BURET service.
        /// </summary>    
        internal enum BURET_ENDPOS
        {
            /// <summary>
            /// BURET_ENDPOS starts at 1, so the enum's default value 0 has no name here.
            /// </summary>
            BURET_ENDPOS_STANDARD = 1,
            BURET_ENDPOS_ZYLVOL = 2
        }

        /// <summary>
        /// Offsets used for calling methods in BURET service.
        /// </summary>        
        internal enum BURET_PARAM_ID
        {
            BURET_DOS_UNIT = 1,
            BURET_INTERVAL = 2,
            BURET_PARAMETERS_FORWARD = 4,
            BURET_PARAMETERS_REVERSE = 5,
            BURET_PARAMETERS_DIRECTION = 9,

            /// <summary>
            /// Members are grouped by name, not by number: BURET_PREP_DU_ENDPOS = 47 follows 40,
            /// and the EMPTY group (28–32 and 56) sits after PREP. C# accepts duplicate enum values
            /// silently, so check the whole list before adding a number.
            /// </summary>
            BURET_PREP_DU_OUTLET = 36,
            BURET_PREP_DU_RATE1 = 37,
            BURET_PREP_DU_RATE2 = 38,
            BURET_PREP_DU_RATE3 = 39,
            BURET_PREP_DU_RATE4 = 40,
            BURET_PREP_DU_ENDPOS = 47,

            BURET_PREP_EU_FORWARD = 42,
            BURET_PREP_EU_REVERSE = 43, 
            BURET_PREP_EU_VOLUME = 44,
            BURET_PREP_EU_CYCLES = 45,

            BURET_EMPTY_OUTLET = 28,
            BURET_EMPTY_RATE1 = 29,
            BURET_EMPTY_RATE2 = 30,
            BURET_EMPTY_RATE3 = 31,
            BURET_EMPTY_RATE4 = 32,
            BURET_EMPTY_ENDPOS = 56,

            BURET_GOPOS_POS = 14,
            BURET_TOEND_WAIT = 17,
            BURET_COCK_POS = 19,
            BURET_MAKESTEP_VOLUME = 27,

            /// <summary>
            /// This value lies far above the small numbers of every other member, but it still fits
            /// the enum's default int underlying type.
            /// </summary>
            BURET_INFO_MEASVAL_VOLUME = 69108866,
            BURET_INFO_MEASVAL_ACTVOL = 49,
            BURET_INFO_MEASVAL_PISTONPOS = 51,
            BURET_INFO_MEASVAL_COCKPOS = 52,
            BURET_INFO_VAR_TIME = 54,
            BURET_INFO_VAR_FINALVOLUME = 55
        }

        /// <summary>
        /// Offsets used for calling methods in BURET service.
        /// </summary>        
        internal enum BURET_SET
        {
            /// <summary>
            /// BURET_CONTROL is 0, so it is the value of any BURET_SET field or variable that was
            /// never assigned.
            /// </summary>
            BURET_CONTROL = 0,
            BURET_FILL = 10,
            BURET_EXCHANGE = 12,
            BURET_GOPOS = 13,
            BURET_INITPOS = 15,
            BURET_TOEND = 16,
            BURET_COCK = 18,
            BURET_ADJUST = 22,
            BURET_MAKESTEP = 26,
            BURET_EMPTY = 33,
            BURET_PREP = 34
        }
    }
   
    #endregion    
}
