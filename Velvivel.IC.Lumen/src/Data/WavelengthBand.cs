namespace Velvivel.IC.Lumen.Data
{
    /// <summary>
    /// Data-Model holding Wavelength of Detector-Channel
    /// </summary>
    public class WavelengthBand
    {
        #region Members
        /// <summary>
        /// Center Wavelength in nm
        /// </summary>
        public int Wavelength { get; set; }

        /// <summary>
        /// Detection-Bandwidth in nm
        /// </summary>
        public int Bandwidth { get; set; }

        /// <summary>
        /// First Wavelength covered by channel
        /// </summary>
        public int WavelengthRangeStart => Wavelength - Bandwidth;

        /// <summary>
        /// Last Wavelength covered by channel
        /// </summary>
        public int WavelengthRangeEnd => Wavelength + Bandwidth;
        #endregion

        #region Methods
        /// <summary>
        /// Factory with no validation; zero or negative bandwidth is accepted as given.
        /// </summary>
        public static WavelengthBand CreateNew(int wavelength, int bandwidth)
        {
            return new WavelengthBand(){ Wavelength = wavelength, Bandwidth = bandwidth};
        }
        #endregion
    }
}
