using System;
using System.Collections.Generic;
using System.Linq;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Functions
{
    /// <summary>
    /// Utility-Class that hosts Calculations based on two measurements (vor default Intensity and and Intensity with Analyte in waterbased medium)
    /// that are not conern of the Detector
    /// </summary>
    public static class SpectrumCalcUtils
    {
        #region Constants

        /// <summary>
        /// Maximal possible WaveLength count for one Spectrum
        /// </summary>
        public const int NumberOfWavelengths = 474;

        /// <summary>
        /// WaveLength at start of valid Diode-Array-Spectrum in nm
        /// </summary>
        public const int WavelengthStart = 190;

        /// <summary>
        /// WaveLength at end of valid Diode-Array-Spectrum in nm
        /// </summary>
        public const int WavelengthEnd = 950;

        #endregion

        #region Calculations

        /// <summary>
        /// Calculates the Absorbance average of the coverage of the given <see cref="WavelengthBand"/> of the two given spectra.
        /// </summary>
        /// <param name="measIntensityRawSpectrum">Raw absorbance-spectrum.</param>
        /// <param name="zeroIntensityRawSpectrum">Zero absorbance-spectrum.</param>
        /// <param name="channel">Channel to calculate the Absorbance on</param>
        /// <returns>Calculated absorbance for the given WaveLength coverage of the provided channel</returns>
        public static double calculateAbsorbance(ISpectrum measIntensityRawSpectrum, ISpectrum zeroIntensityRawSpectrum, WavelengthBand channel)
        {
            // Both spectra must map the band onto the same indices, otherwise values at one index
            // would compare different wavelengths.
            int firstWaveLengthIndex = getFirstWaveLengthIndex(measIntensityRawSpectrum,
                channel.WavelengthRangeStart);
            int lastWaveLengthIndex = getLastWaveLengthIndex(measIntensityRawSpectrum,
                channel.WavelengthRangeEnd);

            int firstWaveLengthIndexZ = getFirstWaveLengthIndex(zeroIntensityRawSpectrum,
                channel.WavelengthRangeStart);
            int lastWaveLengthIndexZ = getLastWaveLengthIndex(zeroIntensityRawSpectrum,
                channel.WavelengthRangeEnd);

            if (firstWaveLengthIndex != firstWaveLengthIndexZ || lastWaveLengthIndex != lastWaveLengthIndexZ)
            {
                throw new ArgumentException("Die Wellenlängen-Bereiche der übergebenen Spektren sind nicht identisch!");
            }

            double sumIntensity = 0;

            // Inclusive range; the mean divides by the count of indices summed.
            for (int i = firstWaveLengthIndex; i <= lastWaveLengthIndex; i++)
            {
                sumIntensity += calculateAbsorbance(zeroIntensityRawSpectrum.RawValues[i], zeroIntensityRawSpectrum.IntensityFactor, measIntensityRawSpectrum.RawValues[i], measIntensityRawSpectrum.IntensityFactor);
            }

            // If the band lies outside the spectrum, last can be below first and the divisor zero
            // or negative.
            return sumIntensity / (lastWaveLengthIndex - firstWaveLengthIndex + 1);
        }

        /// <summary>
        /// Calculates the absorbance with two <see cref="WavelengthBand"/>s of the two given spectra
        /// </summary>
        /// <param name="measIntensityRawSpectrum">absorbance-spectrum(raw)</param>
        /// <param name="zeroIntensityRawSpectrum">zero absorbance-spectrum(raw)</param>
        /// <param name="measChannel">Channel of measured Analyte</param>
        /// <param name="referenceChannel">Channel of reference during measuring</param>
        /// <returns>The calculated Absorbance, with correction by reference if reference is given</returns>
        public static double calculateAbsorbanceWithReference(ISpectrum measIntensityRawSpectrum,
            ISpectrum zeroIntensityRawSpectrum, WavelengthBand measChannel, WavelengthBand referenceChannel)
        {
            double result;

            // Result is the measuring band's mean minus the reference band's mean, both against
            // the same zero spectrum.
            result = calculateAbsorbance(measIntensityRawSpectrum, zeroIntensityRawSpectrum, measChannel);

            if (referenceChannel != null)
            {
                double referenceTotalAbsorbance = calculateAbsorbance(measIntensityRawSpectrum, zeroIntensityRawSpectrum, referenceChannel);

                result -= referenceTotalAbsorbance;
            }

            return result;
        }

        /// <summary>
        /// Calculates the absorbance in Absorbance-Unit(=AU) with flooring and rounding, uses intermediate calculations
        /// </summary>
        /// <param name="zeroIntensity">intensity of zeroline(with demin-water as medium)</param>
        /// <param name="zeroIntensityFactor">intensityFactor of zeroline(with demin-water as medium)</param>
        /// <param name="measIntensity">intensity with Analyte</param>
        /// <param name="measIntensityFactor">intensityFactor with Analyte</param>
        /// <returns>calculated Absorbance Unit</returns>
        public static double calculateAbsorbance(int zeroIntensity,
            int zeroIntensityFactor,
            int measIntensity,
            int measIntensityFactor)
        {
            // A zero measured intensity would make the log argument infinite, so zero absorbance
            // is returned instead and logged.
            if (measIntensity == 0)
            {
                Debug.GetInstance().LogError(Debug.LogLevel.Info, "measIntensity can't be 0");
                return 0.0;
            }

            if (zeroIntensityFactor == 0 || measIntensityFactor == 0)
            {
                Debug.GetInstance().LogError(Debug.LogLevel.Info, "IntensityFactor can't be 0");
                return 0.0;
            }

            // Absorbance is log10 of normalized zero intensity over normalized measured intensity,
            // e.g. 1000/1 over 100/1 gives 1.0 AU.
            double result =
                Math.Log10(zeroIntensity / (double)zeroIntensityFactor / ((double)measIntensity / measIntensityFactor));

            //limit result
            if (result > MeasTypeEnum.ABSORBANCE_AU_ID.getOverflow())
            {
                result = MeasTypeEnum.ABSORBANCE_AU_ID.getOverflow();
            }
            else if (result < -MeasTypeEnum.ABSORBANCE_AU_ID.getOverflow())
            {
                result = -MeasTypeEnum.ABSORBANCE_AU_ID.getOverflow();
            }

            return result;
        }


        public static int getFirstWaveLengthIndex(ISpectrum spectrum, int startWaveLength)
        {
            // At least two values are needed because the step divides by count minus one.
            if (spectrum.RawValues.Count <= 1)
            {
                throw new ArgumentException("Die Spectrum-Werte-Liste darf nicht kleiner als 2 sein!");
            }

            return getFirstWaveLengthIndex(startWaveLength, spectrum.FirstWavelength, calculateWaveLengthInterval(spectrum));
        }

        /**
        * Calculates the index of the raw spectrum value, that's whithin two consecutive steps after {@code startWaveLength}.
        * 
        * @param startWaveLength The start wave lenth.
        * @param startWaveLengthSpectrum The start wave length of the spectrum.
        * @param step The size of a step.
        *
        * @return The calculated index.
        */
        public static int getFirstWaveLengthIndex(int startWaveLength, double startWaveLengthSpectrum, double step)
        {
            // Rounding to ten places before Ceiling stops floating noise such as 2.0000000001 from
            // moving the index up by one.
            int result = ((int)Math.Ceiling(MFormatter.roundDouble(((startWaveLength - startWaveLengthSpectrum) / step),
                10)));

            // Bands starting before the spectrum are clipped to its first value.
            if (result < 0)
            {
                result = 0;
            }

            return result;
        }

        public static int getLastWaveLengthIndex(ISpectrum spectrum, int endWaveLength)
        {
            int numWavelengths = spectrum.RawValues.Count;
            if (numWavelengths <= 1)
            {
                throw new ArgumentException("Die Absorbance-Werte-Liste darf nicht kleiner als 2 sein!");
            }

            return getLastWaveLengthIndex(endWaveLength, spectrum.FirstWavelength,
                calculateWaveLengthInterval(spectrum), numWavelengths);
        }

        /**
        * Calculates the index of the raw spectrum value, that's whithin two consecutive steps before {@code endWaveLength}.
        * 
        * @param endWaveLength The end wave length.
        * @param startWaveLengthSpectrum The start wave length of the spectrum.
        * @param step The size of a step.
        * @param numWavelengths The number of ...
        *
        * @return The calculated index.
        */
        public static int getLastWaveLengthIndex(int endWaveLength, double startWaveLengthSpectrum, double step, int numWavelengths)
        {
            // Same rounding guard as the first index, but Floor keeps the index inside the band's
            // end.
            int result = ((int)Math.Floor(MFormatter.roundDouble(((endWaveLength - startWaveLengthSpectrum) / step), 10)));
            // Bands ending past the spectrum are clipped to its last value; there is no lower clip
            // here.
            if (result > numWavelengths - 1)
            {
                result = numWavelengths - 1;
            }

            return result;
        }

        /// <summary>
        ///  Calculates the wave length from the specified {@code waveLengthIndex}.
        /// </summary>
        public static double getWaveLengthFromIndex(ISpectrum spectrum, int waveLengthIndex)
        {
            double wavelengthInterval = calculateWaveLengthInterval(spectrum);

            return spectrum.FirstWavelength + (waveLengthIndex * wavelengthInterval);
        }

        /// <summary>
        /// Step in nm between consecutive values, taken from first and last wavelength spread
        /// evenly over the values.
        /// </summary>
        public static double calculateWaveLengthInterval(ISpectrum spectrum)
        {
            return calculateWaveLengthInterval(spectrum.FirstWavelength,
                spectrum.LastWavelength, spectrum.RawValues.Count);
        }

        public static double calculateWaveLengthInterval(int firstWavelength, int lastWavelength, int count)
        {
            // Float arithmetic before widening to double, e.g. 190 to 950 over 381 values gives
            // 2.0 nm per step.
            return (float)(lastWavelength - firstWavelength) / (float)(count - 1);
        }


        #endregion

        #region PublicMethods

        /// <summary>
        /// Creates an XMl-String from the current absorbances
        /// </summary>
        /// <param name="zeroSpectrum">complete zero-spectrum</param>
        /// <param name="spectrum">complete spectrum</param>
        /// <param name="wavelengthBands">Enum-Datamodel of channels with their covered WaveLengths</param>
        /// <returns>XML-String with the calculated Absorbances</returns>
        public static string getAbsorbanceStatusXML(ISpectrum zeroSpectrum, ISpectrum spectrum, List<WavelengthBand> wavelengthBands)
        {
            // One entry per band in the given order, always tagged with unit AU.
            AbsorbanceList absorbanceList = new AbsorbanceList();
            foreach (WavelengthBand wavelengthBand in wavelengthBands)
            {
                // The measured spectrum is passed first and the zero spectrum second, matching the
                // parameter order of calculateAbsorbance.
                double absorbance = calculateAbsorbance(spectrum, zeroSpectrum, wavelengthBand);

                Absorbance actAbsorbance = new Absorbance
                {
                    Value = Convert.ToSingle(absorbance),
                    Wavelength = wavelengthBand.Wavelength,
                    AbsorbanceUnit = "AU"
                };

                absorbanceList.Values.Add(actAbsorbance);
            }

            return absorbanceList.ToXml();
        }

        #endregion
    }
}
