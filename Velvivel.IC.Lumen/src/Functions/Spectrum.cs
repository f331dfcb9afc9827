/*
 * Holds one decoded spectrum: its raw integer values plus header data, with the last wavelength
 * derived at construction and scaled values computed on demand. ISpectrum is the read-only view
 * given to callers; only TimeStamp can be set afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velvivel.IC.Lumen.Utility;

namespace Velvivel.IC.Lumen.Functions
{
    public interface ISpectrum
    {
        SpectrumFormat Format { get; }
        SpectrumType Type { get; }
        int FirstWavelength { get; }
        int LastWavelength { get; }

        int BlankIntensity { get;  }
        int IntensityFactor { get; }
        int WavelengthShift { get; }
        int Status { get; }

        bool FlaggedSpectrum { get; }
        bool ShiftedSpectrum { get; }

        double TimeStamp { get; set; }

        List<int> RawValues { get; }

        List<double> ComputedValues { get; }
    }

    internal class Spectrum : ISpectrum
    {
        public SpectrumFormat Format { get; }

        public SpectrumType Type { get; }

        public int FirstWavelength { get; }
        public int LastWavelength { get; }

        public int BlankIntensity { get; }
        public int IntensityFactor { get; }

        public int WavelengthShift { get; }

        public int Status { get; }

        public bool FlaggedSpectrum { get; }

        public bool ShiftedSpectrum { get; }

        public double TimeStamp { get; set; }

        public List<int> RawValues { get; }

        /// <summary>
        /// Builds a new list on every access by dividing each raw value by IntensityFactor in
        /// double arithmetic, so 500 with a factor of 4 gives 125.0. A zero factor gives infinity
        /// or NaN, not an exception.
        /// </summary>
        public List<double> ComputedValues => RawValues.Select(item => ((item / (double)this.IntensityFactor))).ToList();

        internal Spectrum(SpectrumFormat format, SpectrumType type, List<int> rawValues, int firstWavelength, int wavelengthShift, int intensityFactor, int blankIntensity, bool flag, bool shift,
            int status = 0)
        {
            Format = format;
            Type = type;
            FirstWavelength = firstWavelength;
            BlankIntensity = blankIntensity;
            IntensityFactor = intensityFactor;

            // Diode-type spectra get a zero shift whatever argument is passed.
            WavelengthShift = Type != SpectrumType.Diode ? wavelengthShift : 0;

            RawValues = rawValues;
            // Must come after FirstWavelength, IntensityFactor and RawValues are assigned, because
            // calculateLastWavelength reads all three.
            LastWavelength = calculateLastWavelength();
            Status = status;
            FlaggedSpectrum = flag;
            ShiftedSpectrum = shift;
            TimeStamp = 0;
        }

        private int calculateLastWavelength()
        {
            // For example, first 190 and factor 4741 give 190 + 474 = 664. Factors from 0 to 10
            // truncate to an offset of zero, which triggers the fallback below.
            int value = FirstWavelength + (int)((this.IntensityFactor - 1) / 10.0);
            int numValues = RawValues.Count;

            if (value == FirstWavelength)
            {
                Debug.GetInstance().LogError(1, String.Format("Berechnung der lastWavelength in Spektrum.java == FirstWavelength, daher aktueller Wert wird genutzt([({0}-{1})/10.0]+{1}, RawValues.size()={2}", IntensityFactor, FirstWavelength, numValues));
                value = FirstWavelength + numValues;
            }
            return value;
        }
    }
}
