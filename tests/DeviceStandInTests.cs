using System;
using System.Collections.Concurrent;
using System.IO;
using Velvivel.IC.Configuration;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Lumen;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Functions;
using Velvivel.IC.Lumen.Status;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// The project's own protocol code against the instruments of the USBIO stand-in bus:
    /// Velvivel.IC.Control opens a Virgo IC, reads its configuration dumps and a value it set;
    /// Velvivel.IC.Lumen opens a Lumen and receives absorbance data, and hears of a command the detector does not know.
    /// </summary>
    public class DeviceStandInTests : IDisposable
    {
        private const string Devices = "USBIOCOMLIB_DEVICES";
        private readonly string file = Path.GetTempFileName();

        /// <summary>Detaches the instruments again: the bus is empty without the settings file.</summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable(Devices, null);
            File.Delete(file);
        }

        [Fact]
        public void ControlOpensVirgoReadsItsConfigurationAndASetValueBack()
        {
            AttachToBus("57 0001E240");
            using (var control = new CMainControl("DeviceStandInTests"))
            {
                // the serial number is passed as a number and sent as 8 hex digits: 123456 = 0001E240
                Assert.True(control.Initialize("123456"));
                Assert.Equal(ReturnState.Ok, control.GetConfiguration(-1, out string system));
                Assert.Equal(ReturnState.Ok, control.GetConfiguration(0, out string ic));
                var instrument = Assert.Single(new MConfiguration().GetConfiguration(new Instruments(), ConnectionType.ICControl, 1, system, ic).Items);
                Assert.Equal("0930.1100", instrument.Type);
                Assert.Contains(instrument.Modules, m => m.Name == "Pump");

                control.IcSetValue((int)ICid.IC_PARAM_ID.PUMP_CONTROL_FLOW, 0, 0.5);
                Assert.Equal(0.5, control.IcGetDouble((int)ICid.IC_PARAM_ID.PUMP_CONTROL_FLOW, 0), 3);
            }
        }

        [Fact]
        public void LumenDetectorReceivesTheAbsorbanceOfItsChannels()
        {
            AttachToBus("0x3C 4A21");
            using (var detector = new UvVisDetector("DeviceStandInTests"))
            {
                var spectra = new BlockingCollection<ISpectrum>();
                detector.SpectrumReceived += (sender, e) => spectra.Add(e.Spectrum);
                Assert.True(detector.Connect("4A21"));

                detector.Measure(StartStopParameter.Start, MeasureMode.ModeAbs, true, true);

                ISpectrum spectrum;
                do Assert.True(spectra.TryTake(out spectrum, 5000)); // idle mode's spectra (format H) come first
                while (spectrum.Format != SpectrumFormat.E);
                // channel 1 (254 nm) lies on the sample's UV band, channel 4 (600 nm) beside its bands
                Assert.Equal(4, spectrum.Values.Count);
                Assert.True(spectrum.Values[0] > 10 * spectrum.Values[3], string.Join(", ", spectrum.Values));
            }
        }

        [Fact]
        public void LumenDetectorReportsACommandItDoesNotKnow()
        {
            AttachToBus("0x3C 4A21");
            using (var detector = new UvVisDetector("DeviceStandInTests"))
            {
                var errors = new BlockingCollection<string>();
                detector.ErrorReceived += (sender, e) => errors.Add(e.Error.Code);
                Assert.True(detector.Connect("4A21"));

                detector.WriteCommandSync("&Setup.Ch9.Lambda$Q\r\n");

                Assert.True(errors.TryTake(out string code, 5000));
                Assert.Equal("E28", code);
            }
        }

        [Fact]
        public void LumenDetectorDoesNotOpenAnotherInstrument()
        {
            AttachToBus("57 4A21");
            using (var detector = new UvVisDetector("DeviceStandInTests"))
            {
                Assert.False(detector.Connect("4A21"));
            }
        }

        /// <summary>Points the stand-in bus at a settings file listing these instruments ("product serial").</summary>
        private void AttachToBus(params string[] devices)
        {
            File.WriteAllLines(file, devices);
            Environment.SetEnvironmentVariable(Devices, file);
        }
    }
}
