namespace Velvivel.IC.Method
{
    /// <summary>
    /// List of the report units
    /// </summary>
    public static class ReportUnit
    {
        /// <summary>
        /// Gets the cm.
        /// </summary>
        /// <value>
        /// The cm.
        /// </value>
        public static string cm { get; } = "cm";

        /// <summary>
        /// Gets the mm.
        /// </summary>
        /// <value>
        /// The mm.
        /// </value>
        public static string mm { get; } = "mm";

        /// <summary>
        /// Gets the µm.
        /// </summary>
        /// <value>
        /// The µm.
        /// </value>
        public static string um { get; } = "µm";

        /// <summary>
        /// Gets the nm.
        /// </summary>
        /// <value>
        /// The nm.
        /// </value>
        public static string nm { get; } = "nm";

        /// <summary>
        /// Gets the ml.
        /// </summary>
        /// <value>
        /// The ml.
        /// </value>
        public static string ml { get; } = "mL";

        /// <summary>
        /// Gets the µl.
        /// </summary>
        /// <value>
        /// The µl.
        /// </value>
        public static string µL { get; } = "µL";

        /// <summary>
        /// Gets the min.
        /// </summary>
        /// <value>
        /// The min.
        /// </value>
        public static string min { get; } = "min";

        /// <summary>
        /// Gets the sec.
        /// </summary>
        /// <value>
        /// The sec.
        /// </value>
        public static string sec { get; } = "s";

        /// <summary>
        /// Gets the ms.
        /// </summary>
        /// <value>
        /// The ms.
        /// </value>
        public static string ms { get; } = "ms";

        /// <summary>
        /// Gets the mL/min.
        /// </summary>
        /// <value>
        /// The mL/min.
        /// </value>
        public static string mlPerMin { get; } = "mL/min";
    
        /// <summary>
        /// Gets the degree character.
        /// </summary>
        /// <value>
        /// The degree.
        /// </value>
        public static string degree { get; } = "°";

        /// <summary>
        /// Gets the degree celcius.
        /// </summary>
        /// <value>
        /// The degree celcius.
        /// </value>
        public static string degreeCelcius { get; } = "°C";

        /// <summary>
        /// Gets the per cm.
        /// </summary>
        /// <value>
        /// The per cm.
        /// </value>
        public static string perCm { get; } = "1/cm";

        /// <summary>
        /// Gets the bar.
        /// </summary>
        /// <value>
        /// The bar.
        /// </value>
        public static string bar { get; } = "bar";

        /// <summary>
        /// Gets the percentage.
        /// </summary>
        /// <value>
        /// The percentage.
        /// </value>
        public static string percentage { get; } = "%";

        /// <summary>
        /// Gets the percent degree.
        /// </summary>
        /// <value>
        /// The percent degree.
        /// </value>
        public static string percentDegree { get; } = "%/°C";

        /// <summary>
        /// Gets the milli absorbance units.
        /// </summary>
        /// <value>
        /// The milli absorbance units.
        /// </value>
        public static string milliAbsorbanceUnits { get; } = "mAU";

        /// <summary>
        /// Gets the absorbance units.
        /// </summary>
        /// <value>
        /// The absorbance units.
        /// </value>
        public static string absorbanceUnits { get; } = "AU";

        /// <summary>
        /// Gets the hours.
        /// </summary>
        /// <value>
        /// The hours.
        /// </value>
        public static string hours { get; } = "h";

        /// <summary>
        /// Gets the volt.
        /// </summary>
        /// <value>
        /// The volt.
        /// </value>
        public static string volt { get; } = "V";

        /// <summary>
        /// Gets the nano ampere.
        /// </summary>
        /// <value>
        /// The nano ampere.
        /// </value>
        public static string nanoAmpere { get; } = "nA";

        /// <summary>
        /// Gets the nano coulomb.
        /// </summary>
        /// <value>
        /// The nano coulomb.
        /// </value>
        public static string nanoCoulomb { get; } = "nC";

        /// <summary>
        /// Gets the µS/cm.
        /// </summary>
        /// <value>
        /// The µS/cm.
        /// </value>
        public static string µSPerCm { get; } = "µS/cm";
    }
}
