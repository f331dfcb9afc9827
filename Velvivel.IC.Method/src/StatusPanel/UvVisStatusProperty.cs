namespace Velvivel.IC.Method.StatusPanel
{
    /// <summary>
    /// Properties shown on the UV/VIS detector status panel. The values are implicit, from Unknown
    /// = 0 to Spectrum = 9. Add new members only at the end so that existing numbers keep their
    /// meaning.
    /// </summary>
    public enum UvVisStatusProperty
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown,
        /// <summary>
        /// Represents the UV lamp state.
        /// </summary>
        UVLampState,
        /// <summary>
        /// Represents the VIS lamp state.
        /// </summary>
        VISLampState,
        /// <summary>
        /// Represents the Measuring mode.
        /// </summary>
        MeasuringMode,
        /// <summary>
        /// Represents the Absorbance.
        /// </summary>
        Absorbance,
        /// <summary>
        /// Represents the UV lamp life.
        /// </summary>
        UVLampLife,
        /// <summary>
        /// Represents the VIS lamp life.
        /// </summary>
        VISLampLife,
        /// <summary>
        /// Represents the Integration duration.
        /// </summary>
        IntegrationDuration,
        /// <summary>
        /// Represents the Intensity level.
        /// </summary>
        IntensityLevel,
        /// <summary>
        /// Represents the Spectrum.
        /// </summary>
        Spectrum
    }
}
