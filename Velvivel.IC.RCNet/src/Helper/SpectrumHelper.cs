/*
 * Turns one spectrum into an absorbance data point. The constructor stores the spectrum, the zero
 * spectrum and the reference-channel choice, and builds the reference band from wavelength and
 * bandwidth (default 254 and 5). GetDatapoint sets the measuring band, computes absorbance with
 * SpectrumCalcUtils, and stamps the point with the spectrum's timestamp.
 */
using System;
using Velvivel.IC.Control.Devices;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Method;
using SpectrumCalcUtils = Velvivel.IC.Lumen.Functions.SpectrumCalcUtils;

namespace Velvivel.IC.RCNet.Helper
{
    public class SpectrumHelper
    {
        private ISpectrum Spectrum { get; set; }

        private bool UseReferenceChannel { get; set; }

        private WavelengthBand MeasuringWavelengthBand { get; set; }

        private WavelengthBand ReferenceWavelengthBand { get; }

        private ISpectrum ZeroSpectrum { get; }



        public SpectrumHelper(ISpectrum spectrum, ISpectrum zeroSpectrum, bool useReferenceChannel, int wavelength = 254, int bandwidth = 5)
        {
            Debug.Log(1, string.Empty);
            Spectrum = spectrum;
            ZeroSpectrum = zeroSpectrum;
            UseReferenceChannel = useReferenceChannel;
            ReferenceWavelengthBand = WavelengthBand.CreateNew(wavelength, bandwidth);
        }



        /// <summary>
        /// The measuring band is kept as instance state and replaced on every call.
        /// </summary>
        public Velvivel.IC.Method.ChannelData.IDataPoint GetDatapoint(int wavelength, int bandwidth)
        {
            MeasuringWavelengthBand = WavelengthBand.CreateNew(wavelength, bandwidth);
            return CalculateAbsorbance();
        }

        private Velvivel.IC.Method.ChannelData.IDataPoint CalculateAbsorbance()
        {
            // Both values are computed on every call, and UseReferenceChannel picks which one goes
            // into the point.
            float absorbanceWithR = Convert.ToSingle(SpectrumCalcUtils.calculateAbsorbanceWithReference(Spectrum, ZeroSpectrum, MeasuringWavelengthBand, ReferenceWavelengthBand));
            float absorbance = Convert.ToSingle(SpectrumCalcUtils.calculateAbsorbance(Spectrum, ZeroSpectrum, MeasuringWavelengthBand));

            return DataPoint.CreateNew(MeasurementType.Absorbance, Spectrum.Timestamp, UseReferenceChannel ? absorbanceWithR : absorbance);
        }
    }
}
