using System;
using System.Collections.Generic;
using Velvivel.IC.Lumen.Functions;


namespace Velvivel.IC.Lumen.Data
{
    /// <summary>
    /// Spectrum state access parameters.
    /// </summary>
    public interface ISpectrum
    {
        /// <summary>
        /// Format gives information about the data file.
        /// </summary>
        SpectrumFormat Format { get; set; }
        /// <summary>
        /// The type of the Spectrum (Baseline, Absorbance, Intensity)
        /// </summary>
        SpectrumType SpectrumType { get; set; }
        /// <summary>
        /// The list containing the unprocessed data.
        /// </summary>
        List<Int32> RawValues { get; set; }
        /// <summary>
        /// The list containing the processed data.
        /// </summary>
        List<Double> Values { get; set; }
        /// <summary>
        /// Timestamp of the acquision.
        /// </summary>
        Int32 Timestamp { get; set; }
        /// <summary>
        /// The first wave length showed on the diagram.
        /// </summary>
        Int32 FirstWavelength { get; set; }
        /// <summary>
        /// The last wave length showed on the diagram.
        /// </summary>
        Int32 LastWavelength { get; set; }
        /// <summary>
        /// The intensity factor.
        /// </summary>
        Int32 IntensityFactor { get; set; }
        /// <summary>
        /// State of the start input
        /// </summary>
        bool stateStartInput { get; set; }
        /// <summary>
        /// State of the zero input
        /// </summary>
        bool stateZeroInput { get; set; }
        /// <summary>
        /// Indicates whether the absorbance values have been calculated.
        /// </summary>
        Boolean IsCalculated { get; set; }
        /// <summary>
        /// Calculates the absorbance values for a specific Intensity Spectrum from
        /// the given baseline spectrum
        /// </summary>
        /// <param name="zeroIntensityRawSpectrum">RAw-Data (Intensity) of a spectrum</param>
        /// <exception cref="System.ArgumentException"></exception>
        void CalculateAbsorbance(ISpectrum zeroIntensityRawSpectrum);
        /// <summary>
        /// Returns a copy of the spectrum narrowed to the given first and last wavelength.
        /// </summary>
        ISpectrum GetNarrowedSpectrum(Int32 firstWavelength, Int32 lastWavelength);
        /// <summary>
        /// Converts the spectrum settings and data into XML format.
        /// </summary>
        /// <returns></returns>
        string ToXML();
    }
}
