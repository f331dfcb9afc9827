using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UnifiedControlInterfaces;
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.Helper;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>A run of the non-Virgo devices through the UnifiedControlIF the host creates: the Lumen on the USBIO bus stand-in.</summary>
    public class RunJobsDevicesTests
    {
        private const string Serial = "4A22"; // a Lumen of its own, not the 4A21 DeviceStandInTests and ConfigJobsTests open

        private static string Entry(string type, double time, string fields) =>
            $"<TimetableEntry xsi:type=\"{type}\"><Time>{time}</Time><Parallel>false</Parallel>{fields}</TimetableEntry>";

        [Fact]
        public void LumenTimeProgramRunsInOrderAndItsTraceStreamsUntilEndOfData()
        {
            string devicesFile = Path.GetTempFileName();
            string oldDevices = Environment.GetEnvironmentVariable("USBIOCOMLIB_DEVICES");
            File.WriteAllText(devicesFile, "0x3C " + Serial + "\n");
            Environment.SetEnvironmentVariable("USBIOCOMLIB_DEVICES", devicesFile);
            IRCUnifiedControlRun control = null;
            try
            {
                // the configuration as auto-configuration makes it from the Lumen on the bus
                IRCSilentAutoConfig autoConfig = new AutoConfigIF();
                SerializableHelper.GetXml(new AutoConfigSettings(), out string info);
                autoConfig.SetAutoConfigInfo(info);
                autoConfig.GetDeviceInformation(out string[] ids, out string[] settings);
                var config = new Velvivel.IC.RCNet.Lumen.ConfigIF();
                config.SetAutoConfigSettings(settings.Single());
                config.GetConfigSettings(out string xml);

                var events = new List<string>();
                control = Answer.UnifiedControl();
                control.LogError += (n, code, m, en) => { lock (events) events.Add(en); };
                control.SetConfigSettings(1, xml);
                config.GetConnectionInfo(out IRCConnectionInfo connection);
                control.SetConnectionInfo(1, connection);
                control.InitializeDevice();
                var driver = Answer.Driver<Velvivel.IC.RCNet.Lumen.ControlIF>(control, 1);
                for (var wait = Stopwatch.StartNew(); !driver.Initialized && wait.Elapsed.TotalSeconds < 30;) Thread.Sleep(200);
                Assert.True(driver.Initialized, "the Lumen stand-in was not connected");

                // UV lamp on, channel 1 measured from the start, after a 3 s wait the spectrum; recording 0.15 min
                string timetable = "<FlexCubeMethod ModuleType=\"G4227A\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Timetable>"
                    + Entry("MeasureAbsorbance", 0, "<Channel>1</Channel>") + Entry("Wait", 0, "<WaitTime>0.05</WaitTime>") + Entry("MeasureSpectrum", 0.05, "")
                    + "</Timetable></FlexCubeMethod>";
                string method = "<?xml version=\"1.0\" encoding=\"utf-8\"?><MethodDataObject xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
                    + "<UVLamp><UVLampOn>true</UVLampOn></UVLamp><AbsorbanceDetector><Channels><ChannelDataObject><Active>true</Active><ChannelNumber>1</ChannelNumber><Wavelength>254</Wavelength><Bandwidth>5</Bandwidth></ChannelDataObject></Channels>"
                    + "<UseReferenceChannel>false</UseReferenceChannel><ReferenceChannelWavelength>254</ReferenceChannelWavelength><ReferenceChannelBandwidth>5</ReferenceChannelBandwidth><MeasuringDuration>300</MeasuringDuration></AbsorbanceDetector>"
                    + "<RecordingTime>0.15</RecordingTime><PostTime>0</PostTime><TimeTableMethod>" + WebUtility.HtmlEncode(timetable) + "</TimeTableMethod><UsePostTime>false</UsePostTime><VersionNumber>1</VersionNumber></MethodDataObject>";

                // run 1, extended by 5 s at its start: both entries in time order, the trace until 9 + 5 s
                var time = new List<double>();
                var values = new List<double>();
                bool end = Run(control, method, 5, 0, time, values);
                List<string> entries;
                lock (events) entries = events.Where(e => e.StartsWith("Time program")).ToList();
                Assert.True(entries.Count == 3 && entries[0].StartsWith("Time program absorbance detector") && entries[2].StartsWith("Time program measure spectrum"),
                    string.Join(" | ", entries));
                // the stand-in's spectra (one each 0.2 s; the channel takes one a 0.3 s) from the run's start until the extended recording time
                Assert.True(end, "no EndOfData or not complete");
                Assert.True(time.Count > 30 && time.First() < 1 && time.Last() >= 13 && time.Zip(time.Skip(1), (a, b) => b > a).All(x => x),
                    $"{time.Count} points, {time.FirstOrDefault()} .. {time.LastOrDefault()}");
                // the stand-in's sample at 254 nm against the init zero spectrum: 0.1 to 0.5 AU, in mAU (NaN without the spectra's wavelength range, 2000 with the lamp dark)
                Assert.True(values.All(v => v > 90 && v < 500), $"{values.Min()} .. {values.Max()} mAU");

                // run 2, aborted after 1 s: the spectrum entry after the wait is never carried out, and the run is complete
                lock (events) events.Clear();
                Run(control, method, 0, 1, new List<double>());
                lock (events) entries = events.Where(e => e.StartsWith("Time program")).ToList();
                Assert.True(entries.Count == 2 && entries[0].StartsWith("Time program absorbance detector"), string.Join(" | ", entries));
                Assert.True(control.IsDeviceRunComplete(), "not complete after the abort: " + driver.GetBasicStates().RunState);
            }
            finally
            {
                control?.TerminateDevice();
                Environment.SetEnvironmentVariable("USBIOCOMLIB_DEVICES", oldDevices);
                File.Delete(devicesFile);
            }
        }

        /// <summary>One run of the method; extends it by the given seconds at its start, or aborts it after the given seconds; returns whether chrom trace 1 reached EndOfData and the run completed.</summary>
        private static bool Run(IRCUnifiedControlRun control, string method, double extend, double abortAfter, List<double> time, List<double> values = null)
        {
            var run = new RunInfo();
            control.InitializeDeviceForRun(run);
            for (var wait = Stopwatch.StartNew(); !control.IsDeviceInitializedForRun() && wait.Elapsed.TotalSeconds < 30;) Thread.Sleep(200);
            control.DownloadSettings(1, method, run);
            var readyStates = new[] { EDeviceReadyForInjection.eDeviceReady, EDeviceReadyForInjection.DEVICE_READY_FOR_INJECTION, EDeviceReadyForInjection.eReady, EDeviceReadyForInjection.Ready };
            var ready = EDeviceReadyForInjection.eDeviceNotReady;
            for (var wait = Stopwatch.StartNew(); !readyStates.Contains(ready) && wait.Elapsed.TotalSeconds < 30; Thread.Sleep(200))
                ready = control.IsDeviceReadyForInjection();
            Assert.Contains(ready, readyStates);
            control.SystemIsReadyForRun();
            ((IRCUnifiedControlAutosampler)control).PerformInjection(run);
            control.StartRun();
            control.RunHasBeenTriggered();
            if (extend > 0) ((IRCUnifiedControlExtendRun)control).ExtendRun(1, extend);
            bool end = false;
            for (var wait = Stopwatch.StartNew(); !end && wait.Elapsed.TotalSeconds < 40; Thread.Sleep(500))
            {
                if (abortAfter > 0 && wait.Elapsed.TotalSeconds > abortAfter)
                {
                    control.AbortRun();
                    Thread.Sleep(4000);
                    return false;
                }

                ((IRCUnifiedControlChromTraces)control).GetChromTraceData(1, 1, out double[] t, out double[] d, out IRCChromTraceDataInfo traceInfo);
                time.AddRange(t);
                values?.AddRange(d);
                end = traceInfo?.EndOfData == true;
            }

            control.AcquisitionIsComplete();
            bool complete = false;
            for (var wait = Stopwatch.StartNew(); !complete && wait.Elapsed.TotalSeconds < 10; Thread.Sleep(200)) complete = control.IsDeviceRunComplete();
            return end && complete;
        }
    }
}
