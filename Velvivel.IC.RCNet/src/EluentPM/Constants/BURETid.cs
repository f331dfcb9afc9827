/*
 * Groups numeric codes for buret operations as nested internal enums inside BURETid. There is one
 * set of command codes, one set of parameter and info identifiers, and one set of end-position
 * choices. The enums only carry values, and nothing here reads or combines them.
 */
namespace Velvivel.IC.RCNet.EluentPM.Constants
{
    class BURETid
    {
        /// <summary>
        /// Command codes leave gaps between values, such as 0x00 then 0x0A, so any new member needs
        /// its own explicit value rather than relying on auto-increment.
        /// </summary>
        internal enum BURET_SET
        {
            BURET_CONTROL = 0x00,
            BURET_FILL = 0x0A,
            BURET_EXCHANGE = 0x0C,
            BURET_GOPOS = 0x0D,
            BURET_INITPOS = 0x0F,
            BURET_TOEND = 0x10,
            BURET_COCK = 0x12,
            BURET_ADJUST = 0x16,
            BURET_MAKESTEP = 0x1A,
            BURET_EMPTY = 0x21,
            BURET_PREP = 0x22
        }

        /// <summary>
        /// Members are not in numeric order: the DU end-position entry 0x2F sits before 0x2A, and
        /// the empty group jumps back to 0x1C. Check the whole list for clashes before adding a
        /// value.
        /// </summary>
        internal enum BURET_PARAM_ID
        {
            BURET_DOS_UNIT = 0x1,
            BURET_INTERVAL = 0x2,
            BURET_PARAMETERS_FORWARD = 0x04,
            BURET_PARAMETERS_REVERSE = 0x05,
            BURET_PARAMETERS_DIRECTION = 0x09,
            BURET_PREP_DU_OUTLET = 0x24,
            BURET_PREP_DU_RATE1 = 0x25,
            BURET_PREP_DU_RATE2 = 0x26,
            BURET_PREP_DU_RATE3 = 0x27,
            BURET_PREP_DU_RATE4 = 0x28,
            BURET_PREP_DU_ENDPOS = 0x2F,
            BURET_PREP_EU_FORWARD = 0x2A,
            BURET_PREP_EU_REVERSE = 0x2B,
            BURET_PREP_EU_VOLUME = 0x2C,
            BURET_PREP_EU_CYCLES = 0x2D,
            BURET_EMPTY_OUTLET = 0x1C,
            BURET_EMPTY_RATE1 = 0x1D,
            BURET_EMPTY_RATE2 = 0x1E,
            BURET_EMPTY_RATE3 = 0x1F,
            BURET_EMPTY_RATE4 = 0x20,
            BURET_EMPTY_ENDPOS = 0x38,
            BURET_GOPOS_POS = 0x0E,
            BURET_TOEND_WAIT = 0x11,
            BURET_COCK_POS = 0x13,
            BURET_MAKESTEP_VOLUME = 0x1B,
            BURET_INFO_MEASVAL_VOLUME = 0x41E8482,
            BURET_INFO_MEASVAL_ACTVOL = 0x31,
            BURET_INFO_MEASVAL_PISTONPOS = 0x33,
            BURET_INFO_MEASVAL_COCKPOS = 0x34,
            BURET_INFO_VAR_TIME = 0x36,
            BURET_INFO_VAR_FINALVOLUME = 0x037
        }
        /// <summary>
        /// Numbering starts at 1, so default(BURET_ENDPOS), which is 0, matches no named member.
        /// </summary>
        internal enum BURET_ENDPOS
        {
            BURET_ENDPOS_STANDARD = 0x1, //"STANDARD";
            BURET_ENDPOS_ZYLVOL = 0x2  //"ZYLVOL";
        }
    }
}
