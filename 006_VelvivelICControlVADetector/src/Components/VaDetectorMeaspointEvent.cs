using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class VaDetectorMeaspointEvent : DevEventIF
    {
        public class Info
        {
            /// <summary>
            /// These are static settable markers with no initial value, so each stays null until
            /// something assigns it and they compare equal until then.
            /// </summary>
            public static Object VALID { get; set; }
            public static Object VALID_INTERPOLATED { get; set; }
            public static Object VALUE_IS_INTERPOLATED { get; set; }
            public static Object INVALID_RANGE_INDEX { get; set; }
            public static Object INVALID_VALUE_RANGE_CHANGED { get; set; }
            public static Object INVALID_VALUE_OVERFLOW { get; set; }
            public Info() { }
        }
    }
}
