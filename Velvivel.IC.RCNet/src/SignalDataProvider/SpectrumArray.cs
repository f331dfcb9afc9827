/*
 * Extends Spectrum with a flag that marks the spectrum recorded at injection. The copy constructor
 * takes the values, raw values, wavelength range, intensity factor, format, type, timestamp and
 * two state members from an ISpectrum. StartInjection is not among them, so it starts false.
 */
namespace Velvivel.IC.RCNet.SignalDataProvider
{
    using Velvivel.IC.Lumen.Data;

    public class SpectrumArray : Spectrum
    {
        /// <summary>
        /// Volatile, so the flag is visible across threads without a lock.
        /// </summary>
        private volatile bool startInjection;

        public SpectrumArray()
        {
        }

        public SpectrumArray(ISpectrum spectrum)
        {
            this.IsCalculated = spectrum.IsCalculated;
            this.Format = spectrum.Format;
            this.SpectrumType = spectrum.SpectrumType;
            this.RawValues = spectrum.RawValues;
            this.Values = spectrum.Values;
            this.FirstWavelength = spectrum.FirstWavelength;
            this.IntensityFactor = spectrum.IntensityFactor;
            this.LastWavelength = spectrum.LastWavelength;
            this.Timestamp = spectrum.Timestamp;
            this.stateStartInput = spectrum.stateStartInput;
            this.stateZeroInput = spectrum.stateZeroInput;
        }

        public bool StartInjection
        {
            get { return this.startInjection; }
            set { this.startInjection = value; }
        }
    }
}
