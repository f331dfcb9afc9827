/*
 * Holds the unit text appended to reported values. Each unit is a read-only static string
 * property, so callers write ReportUnit.ml instead of repeating the literal. The class has no
 * access modifier, so it is internal to this assembly.
 */
namespace Velvivel.IC.RCNet.Helper
{
    static class ReportUnit
    {        
        public static string cm => "cm";
        public static string mm => "mm";
        public static string um => "µm";
        public static string nm => "nm";
        public static string ml => "ml";
        public static string µL => "µl";
        public static string min => "min";
        /// <summary>
        /// The member is named sec but returns the symbol s, whereas minutes use min and
        /// milliseconds use ms.
        /// </summary>
        public static string sec => "s";
        public static string ms => "ms";
        public static string mlPerMin => "ml/min";
        public static string degree => "°";
        public static string degreeCelcius => "°C";
        public static string perCm => "1/cm";
        public static string bar => "bar";
        public static string percentage => "%";
        public static string percentDegree => "%/°C";
        public static string milliAbsorbanceUnits => "mAU";
        public static string absorbanceUnits => "AU";
        public static string hours => "h";
        public static string volt => "V";
        public static string nanoAmpere => "nA";
        public static string nanoCoulomb => "nC";
        public static string µSPerCm => "µS/cm";
    }
}
