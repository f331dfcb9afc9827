/*
 * Holds the library's shared literal values: device type codes, parameter limits, collection
 * sizes, rack path fragments and general numeric values. Nothing is computed here, and every entry
 * except one is a compile-time constant.
 */
using System;

namespace Velvivel.IC.OEMInterface
{
    /// <summary>
    /// this class contains all constants that are used within the dll
    /// </summary>
    class CVelvivelOEMInterfaceConst
    {
        #region Device Type constants
        /// <summary>
        /// Device codes are kept here as strings. The dosino, remote box, stirrer and both
        /// measuring input codes appear again as integers in the device types region, so a change
        /// to one should be mirrored in the other.
        /// </summary>
        public const string DEVICE_REMOTE_BOX = "770";	
        public const string DEVICE_DOSINO = "800";	
        public const string DEVICE_DOSING_INTERFACE = "846";	
        public const string DEVICE_PH_MODULE = "867";	
        public const string DEVICE_COND_MODULE = "856";	
        public const string DEVICE_722 = "722";	
        public const string DEVICE_801 = "801";
        public const string DEVICE_802 = "802";
        public const string DEVICE_803 = "803";
        public const string DEVICE_804 = "804";
        public const string DEVICE_814 = "814";
        public const string DEVICE_815 = "815";
        public const string DEVICE_858 = "858";
        public const string DEVICE_MEASINPUT_ANINP = "11"; 
        public const string DEVICE_MEASINPUT_COND = "13";
        #endregion

        #region  some constant values for checking parameters
        /// <summary>
        /// Unlike the rest, this value is static rather than const, so it is read at run time and
        /// can be reassigned. Its value lies one above OFF_VAL_F.
        /// </summary>
        public static float OFF_VAL_F_CHECK = -999998.0f;
        /// <summary>
        /// The float and integer off values are both -999999.
        /// </summary>
        public const float OFF_VAL_F = -999999.0f;
        public const int OFF_VAL_L = -999999;
        /// <summary>
        /// The MIN_ and MAX_ values below come in pairs per quantity, except the MIN_MAX_ entries,
        /// which are single values.
        /// </summary>
        public const float MIN_RATE = 0.01f;
        public const float MAX_RATE = 166.0f;
        public const int MIN_POSITION = 0;
        public const int MAX_POSITION = 10000;
        public const float MIN_STEPVOLUME = 0;
        public const float MAX_STEPVOLUME = 99999.99f;
        public const float MIN_TUBEVOLUME = 0f;
        public const float MAX_TUBEVOLUME = 20000f;
        public const float TUBE_DIAMETER = 2f;
        public const int MIN_STIRRERSPEED = -15;
        public const int MAX_STIRRERSPEED = 15;
        public const int MAX_LIFT_POSITION = 325;
        public const float MIN_LIFT_RATE = 3;
        public const float MAX_LIFT_RATE = 25;
        public const int MAX_MOVE_POSITION = 1000;
        public const float MIN_SWING_RATE = 10;
        public const float MAX_SWING_RATE = 55;
        public const float MIN_SHIFT_RATE = 3;
        public const float MAX_SHIFT_RATE = 20;
        public const float MIN_SWING_ANGLE_RATE = -45; 
        public const float MAX_SWING_ANGLE_RATE = 270;
        public const float MIN_SWING_SHIFT_RATE = 10;
        public const float MAX_SWING_SHIFT_RATE = 55;
        public const float MIN_DRIFT = 0.1f;
        public const float MAX_DRIFT = 999.0f;
        public const int MIN_TIME = 0;
        public const int MAX_TIME = 999999;
        public const float MIN_MAX_STOP_MEAS = 10000f;
        public const float MIN_TEMP = -20f;
        public const float MAX_TEMP = 150f;
        public const float MIN_MAX_PHAS = 20f;
        public const float MIN_MAX_SLOPE = 9.999f;
        public const int MIN_MAX_IPOL = 125;
        public const int MIN_MAX_UPOL = 1250;
        public const float MIN_CELLCONST = 0.001f;
        public const float MAX_CELLCONST = 500.0f;
        public const float MIN_ALPHATC = 0.0f;
        public const float MAX_ALPHATC = 9.99f;
        #endregion

        #region constants for variable initialization size
        /// <summary>
        /// These are fixed collection sizes: four each for the dosinos, stirrers and remote boxes
        /// named for the 846 type, and two measuring inputs.
        /// </summary>
        public const int MAX_846_DOSINOS = 4;
        public const int MAX_846_STIRERS = 4;
        public const int MAX_846_REMOTEBOXES = 4;
        public const int MAX_MEASINPUTS = 2;
        #endregion

        #region device types
        public const int DOSINO_TYPE_800 = 800;
        public const int REMOTE_BOX  = 770;
        public const int STIRRER_722 = 722;
        public const int STIRRER_801 = 801;
        public const int STIRRER_802 = 802;
        public const int STIRRER_803 = 803;
        public const int STIRRER_804 = 804;
        public const int MEASINPUT_ANINP = 11; 
        public const int MEASINPUT_COND = 13;
        #endregion

        #region rack positions
        /// <summary>
        /// Each rack fragment ends in a dot, so appending one fragment to another yields a dotted
        /// path.
        /// </summary>
        public const string RACKBASICSTRING = "&co.ra.re.";
        public const string RACKPOSTAB = "po.";
        public const string RACKSPECBEAKER = "spezb.";
        #endregion

        #region General Constants
        /// <summary>
        /// The literal has more digits than a double can hold; it rounds to the same value as
        /// Math.PI.
        /// </summary>
        public const double PI = 3.14159265358979323846;
        public const int NPOS = -1;
        /// <summary>
        /// These are 1 and 0, the reverse of the COM HRESULT constants with the same names, so they
        /// should not be compared with HRESULT values.
        /// </summary>
        public const int S_OK = 1;
        public const int S_FALSE = 0;
        #endregion
    }
}
