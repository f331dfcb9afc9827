using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Velvivel.IC.Lumen.Functions;
using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Data
{
    /// <summary>
    /// Data container for the spectrum and its parameters. (XML serializable)
    /// </summary>
    [Serializable()]
    public class Spectrum : ISpectrum
    {
        /// <summary>
        /// Empty constructor added because of the XML serializability.
        /// </summary>
        public Spectrum()
        { }

        /// <summary>
        /// Full constructor; the lists are stored as given, not copied, so the new spectrum shares
        /// them with the caller.
        /// </summary>
        internal Spectrum(SpectrumFormat spectrumFormat, SpectrumType spectrumType, List<Int32> values, List<Double> compensatedValues, Int32 timestamp,
            Int32 firstWavelength, Int32 lastWavelength, Int32 intensityFactor, bool startInput, bool zeroInput)
            : this()
        {
            Format = spectrumFormat;
            SpectrumType = spectrumType;
            RawValues = values;
            Values = compensatedValues;
            Timestamp = timestamp;
            FirstWavelength = firstWavelength;
            LastWavelength = lastWavelength;
            IntensityFactor = intensityFactor;
            stateStartInput = startInput;
            stateZeroInput = zeroInput;
        }
        /// <summary>
        /// Seeds the processed values with the raw counts, so Values has the same length as
        /// RawValues before any absorbance calculation.
        /// </summary>
        internal Spectrum(SpectrumFormat spectrumFormat, SpectrumType spectrumType, List<Int32> values, Int32 timestamp,
            Int32 firstWavelength, Int32 lastWavelength, Int32 intensityFactor, bool startInput, bool zeroInput)
            : this(spectrumFormat, spectrumType, values, new List<Double>(), timestamp, firstWavelength, lastWavelength, intensityFactor, startInput, zeroInput)
        {
            // Each integer count is widened to a double; until CalculateAbsorbance runs, Values
            // mirrors RawValues.
            foreach (var i in values)
            {
                Values.Add(i);
            }
        }

        /// <summary>
        /// Indicates whether the absorbance values have been calculated.
        /// </summary>
        public Boolean IsCalculated { get; set; }

        /// <summary>
        /// Format gives information about the data file.
        /// </summary>
        public SpectrumFormat Format { get; set; }

        /// <summary>
        /// The type of the Spectrum (Baseline, Absorbance, Intensity)
        /// </summary>
        public SpectrumType SpectrumType { get; set; }

        /// <summary>
        /// The list containing the unprocessed data.
        /// </summary>
        public List<Int32> RawValues { get; set; }

        /// <summary>
        /// The list containing the processed data.
        /// </summary>
        public List<Double> Values { get; set; }

        /// <summary>
        /// The first wave length showed on the diagram.
        /// </summary>
        public Int32 FirstWavelength { get; set; }

        /// <summary>
        /// The intensity factor.
        /// </summary>
        public Int32 IntensityFactor { get; set; }

        /// <summary>
        /// The last wave length showed on the diagram.
        /// </summary>
        public Int32 LastWavelength { get; set; }

        /// <summary>
        /// Timestamp of the acquision.
        /// </summary>
        public Int32 Timestamp { get; set; }

        /// <summary>
        /// State of the start input
        /// </summary>
        public bool stateStartInput { get; set; }

        /// <summary>
        /// State of the zero input
        /// </summary>
        public bool stateZeroInput { get; set; }

        /// <summary>
        /// Calculates the absorbance values for a specific Intensity Spectrum from
        /// the given baseline spectrum
        /// </summary>
        /// <param name="zeroIntensityRawSpectrum">RAw-Data (Intensity) of a spectrum</param>
        /// <exception cref="System.ArgumentException"></exception>
        public void CalculateAbsorbance(ISpectrum zeroIntensityRawSpectrum)
        {
            // A null baseline is reported as an ArgumentException rather than an
            // ArgumentNullException.
            if (zeroIntensityRawSpectrum == null)
            {
                throw new ArgumentException("Baseline spectrum is empty");
            }

            // Baseline and sample must cover the same wavelength range so that each index refers
            // to the same wavelength in both.
            if (FirstWavelength != zeroIntensityRawSpectrum.FirstWavelength || LastWavelength != zeroIntensityRawSpectrum.LastWavelength)
            {
                throw new ArgumentException("The wavelength-range of the 2 spectra do not match!");
            }

            Debug.GetInstance().Log(Debug.LogLevel.Info, String.Format("CompensatedValues.Count={0}, Values.Count={1}", Values.Count, RawValues.Count));
            // Overwrites Values in place by index, so Values and the baseline's RawValues must be
            // at least as long as RawValues.
            for (Int32 index = 0; index < RawValues.Count; index++)
            {
                Values[index] = SpectrumCalcUtils.calculateAbsorbance(zeroIntensityRawSpectrum.RawValues[index],
                    zeroIntensityRawSpectrum.IntensityFactor, RawValues[index], IntensityFactor);
            }

            // Set only after every point has been converted; an exception part way leaves Values
            // partly converted and the flag unchanged.
            IsCalculated = true;
        }

        /// <summary>
        /// Returns a copy of the spectrum narrowed to the given first and last wavelength.
        /// </summary>
        public ISpectrum GetNarrowedSpectrum(Int32 firstWavelength, Int32 lastWavelength)
        {
            // Built with the original lists first; they are replaced below by the narrowed copies,
            // so the source spectrum is never modified.
            var narrowedSpectrum = new Spectrum(Format, SpectrumType, RawValues, Values, Timestamp, firstWavelength, lastWavelength, IntensityFactor, stateStartInput, stateZeroInput);
            // Both indexes are looked up against this spectrum's own range, not the requested one.
            var firstWaveLengthIndex = SpectrumCalcUtils.getFirstWaveLengthIndex(this, firstWavelength);
            var lastWaveLengthIndex = SpectrumCalcUtils.getLastWaveLengthIndex(this, lastWavelength);
            var newValuesList = new List<Double>();
            var rawValueList = new List<Int32>();

            // The range is inclusive at both ends; for indexes 3 and 7 the result holds five
            // points.
            for (var index = firstWaveLengthIndex; index <= lastWaveLengthIndex; index++)
            {
                newValuesList.Add(Values[index]);
                rawValueList.Add(RawValues[index]);
            }

            narrowedSpectrum.Values = newValuesList;
            narrowedSpectrum.RawValues = rawValueList;
            return narrowedSpectrum;
        }

        /// <summary>
        /// Converts the spectrum settings and data into XML format.
        /// </summary>
        /// <returns></returns>
        public string ToXML()
        {
            // Serializes the runtime type, so a derived class keeps its extra public members in
            // the XML.
            return Serializer.ToXml(this, GetType());
        }

        /// <summary>
        /// Read spectrum from a XML.
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static Spectrum FromXML(string xml)
        {
            return (Spectrum)Serializer.FromXml(xml, typeof(Spectrum));
        }
    }
}
