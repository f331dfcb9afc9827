using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UnifiedControlInterfaces;
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.Helper;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// The run jobs through the UnifiedControlIF the host creates, on the Virgo stand-in (USBIO bus): method download,
    /// time program, run control and data acquisition. One instance is opened for all tests (the IC open takes ~25 s).
    /// </summary>
    public sealed class RunJobsFixture : IDisposable
    {
        /// <summary>
        /// Written in hex here; it is converted to decimal for the bus address (0x0001E24F gives
        /// 123471).
        /// </summary>
        private const string Serial = "0001E24F"; // an instrument of its own, not the one DeviceStandInTests opens
        private readonly string devicesFile = Path.GetTempFileName();
        /// <summary>
        /// The earlier variable value and working directory are kept so Dispose can put them back.
        /// </summary>
        private readonly string oldDevices = Environment.GetEnvironmentVariable("USBIOCOMLIB_DEVICES");
        private readonly string oldDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// The Guid gives each fixture a folder no other run uses.
        /// </summary>
        private readonly string directory = Path.Combine(Path.GetTempPath(), "RunJobsTests" + Guid.NewGuid().ToString("N"));

        public RunJobsFixture()
        {
            // the IC connection writes the instrument's configuration dumps to c:\temp\Velvivel\Log (Mono maps it below the working folder)
            Directory.CreateDirectory(Path.Combine(directory, "c:", "temp", "Velvivel", "Log"));
            // The working directory belongs to the whole process, so every test sees this folder
            // until Dispose.
            Environment.CurrentDirectory = directory;
            File.WriteAllText(devicesFile, "57 " + Serial + "\n");
            Environment.SetEnvironmentVariable("USBIOCOMLIB_DEVICES", devicesFile);

            // the configuration as auto-configuration makes it from the instrument on the bus
            var usb = new USBIOCOMLib.USBIOInterfaceClass();
            usb.EnumerateDevices("{1041A00E-934D-47b2-8886-DAFF452BD30C}", out int count);
            // The connection address and serial number take the decimal form of the hex serial.
            string serial = Convert.ToInt32(Serial, 16).ToString();
            var settings = new AutoConfigSettings
            {
                LiveInstrumentConfiguration = new Velvivel.IC.RCNet.Virgo.VirgoDevice(usb).GetLiveInstrumentConfiguration(0, Serial),
                ConnectionInfo = new USBConnectionInfo { Address = serial },
                SerialNumber = serial,
                DeviceFamily = AutoConfigSettings.DeviceFamilyType.IC
            };
            // The chain runs from auto-config XML to ConfigIF to the config XML. ProcessIF then
            // turns that into the default method that Method edits.
            SerializableHelper.GetXml(settings, out string autoConfig);
            var config = new Velvivel.IC.RCNet.Virgo.ConfigIF();
            config.SetAutoConfigSettings(autoConfig);
            config.GetConfigSettings(out string xml);
            var process = new Velvivel.IC.RCNet.Virgo.ProcessIF();
            process.SetConfigSettings(xml);
            process.GetDefaultMethodSettings(out DefaultMethod);

            Control = Answer.UnifiedControl();
            // Each event becomes a string with a fixed prefix, and the tests filter Events by
            // these prefixes.
            Control.LogError += (n, code, m, en) => Add($"LogError {code}");
            Control.SetDeviceRunState += (n, s) => Add("RunState " + s);
            Control.SetDeviceReadyState += (n, s) => Add("ReadyState " + s);
            Control.SetDeviceErrorState += (n, s) => Add("ErrorState " + s);
            // Configuration comes before the connection, and both come before InitializeDevice,
            // which starts the open.
            Control.SetConfigSettings(1, xml);
            config.GetConnectionInfo(out IRCConnectionInfo connection);
            Control.SetConnectionInfo(1, connection);
            Control.SetInstrumentInfo(Path.GetTempPath(), "RunJobsTests");
            Control.InitializeDevice();
            var driver = Answer.Driver<Velvivel.IC.RCNet.Virgo.ControlIF>(Control, 1);
            // The open takes about 25 s, so the driver is polled every 200 ms for up to 90 s.
            for (var wait = Stopwatch.StartNew(); !driver.Initialized && wait.Elapsed.TotalSeconds < 90;) Thread.Sleep(200);
            Assert.True(driver.Initialized, "the Virgo stand-in was not connected");
        }

        public IRCUnifiedControlRun Control { get; }
        public readonly string DefaultMethod;
        public readonly List<string> Events = new List<string>();

        private void Add(string e)
        {
            // The event handlers and the tests that read or clear Events all lock on the list
            // itself.
            lock (Events) Events.Add(e);
        }

        /// <summary>The stand-in's items as it holds them now ("pid.sid.nid.index" -> value).</summary>
        public static Dictionary<string, string> StandInItems()
        {
            Assembly bus = typeof(USBIOCOMLib.USBIOInterfaceClass).Assembly;
            object device = bus.GetType("USBIOCOMLib.UsbBus").GetMethod("Get", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { 0 });
            object model = device.GetType().GetProperty("Model", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(device);
            var items = (IDictionary)model.GetType().GetField("items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(model);
            for (;;)
            {
                try
                {
                    var result = new Dictionary<string, string>();
                    foreach (DictionaryEntry e in items)
                    {
                        string key = string.Join(".", new[] { "P", "S", "N", "I" }.Select(f => e.Key.GetType().GetField(f, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(e.Key)));
                        result[key] = (string)e.Value.GetType().GetProperty("Text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(e.Value);
                    }

                    return result;
                }
                catch (InvalidOperationException)
                {
                    // the stand-in changed an item meanwhile
                }
            }
        }

        public void Dispose()
        {
            Control.TerminateDevice();
            Environment.SetEnvironmentVariable("USBIOCOMLIB_DEVICES", oldDevices);
            File.Delete(devicesFile);
            Environment.CurrentDirectory = oldDirectory;
            // A folder that cannot be deleted is left in the temp path and does not fail the
            // tests.
            try { Directory.Delete(directory, true); }
            catch (IOException) { }
        }
    }

    /// <summary>
    /// Serves as the host's reply to a driver request.
    /// </summary>
    internal sealed class Answer : IRCDriverRequestBoolean
    {
        public string Identifier { get; set; }
        public EDriverRequestReturnValue ReturnValue { get; set; }
        public bool RequestValue { get; set; }

        /// <summary>The UnifiedControlIF as the host creates it, with the host's answers to the drivers' requests:
        /// 1 online, 2 in run (none here), 3 setup allowed, 4, 5, 7, 8 allowed, 6 not.</summary>
        public static IRCUnifiedControlRun UnifiedControl()
        {
            // UnifiedControlIF is internal, and the true flag allows its non-public constructor.
            var control = (IRCUnifiedControlRun)Activator.CreateInstance(
                typeof(DeviceControl).Assembly.GetType("Velvivel.IC.RCNet.UnifiedControlIF", true), true);
            // The handler replaces the request array with one answer per id. Every answer is
            // eSuccess, and the value is true except for ids "2" and "6".
            control.DriverRequest += (string[] ids, ref IRCDriverRequest[] requests) => requests = ids.Select(id =>
                (IRCDriverRequest)new Answer { Identifier = id, RequestValue = id != "2" && id != "6", ReturnValue = EDriverRequestReturnValue.eSuccess }).ToArray();
            return control;
        }

        /// <summary>The driver UnifiedControlIF holds for a device number, as its own lookup finds it.</summary>
        public static T Driver<T>(object control, int deviceNumber) => (T)control.GetType()
            .GetMethod("GetInstrumentControl", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { deviceNumber });
    }

    /// <summary>The run the host hands in: one external injection (or one through the given injector) of vial 1, 10 µL.</summary>
    internal sealed class RunInfo : IRCInitializeDeviceFlags, IRCDownloadInfo, IRCInjectionInfo, IRCInjectorType, IRCInjectionType
    {
        /// <summary>
        /// Only InjectorTypeID follows this value; InjectionLocation stays "EXTERNAL".
        /// </summary>
        private readonly string injector;

        public RunInfo(string injector = "EXTERNAL")
        {
            this.injector = injector;
        }

        public bool BaselineCheck => false;
        public bool Preview => false;
        public bool Shutdown => false;
        public bool DownloadOnly => false;
        public string InjectionLocation => "EXTERNAL";
        public IRCInjectorType[] Injectors => new IRCInjectorType[] { this };
        public string InjectorTypeID => injector;
        public IRCInjectionType Injection => this;
        /// <summary>
        /// With no next injection, a method that moves to the next vial has nothing to move to (see
        /// the refusal test).
        /// </summary>
        public IRCInjectionType NextInjection => null;
        public string InjectionVial => "1";
        public double InjectionVolume => 10;
        public bool VolumeSpecified => true;
        public string SampleID => "Sample 1";
        public string OnSampleIDMismatch => string.Empty;
    }

    public class RunJobsTests : IClassFixture<RunJobsFixture>
    {
        private readonly RunJobsFixture fixture;

        public RunJobsTests(RunJobsFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Time is in minutes: a WaitTime of 0.05 is 3 s.
        /// </summary>
        private static string Entry(string type, double time, string fields) =>
            $"<TimetableEntry xsi:type=\"{type}\"><Time>{time}</Time><Parallel>false</Parallel>{fields}</TimetableEntry>";

        /// <summary>The default method with a timetable (fill, inject, wait 3 s, fill, remote box lines, dose), recording for the given minutes.</summary>
        private string Method(double minutes)
        {
            // The entry times 0, 0.01, 0.06, 0.07 and 0.09 min fall at 0, 0.6, 3.6, 4.2 and 5.4 s
            // into the run.
            string timetable = "<FlexCubeMethod ModuleType=\"G4227A\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Timetable>"
                + Entry("Injector", 0, "<StartPosition>1</StartPosition><Index>1</Index>")
                + Entry("Injector", 0, "<StartPosition>2</StartPosition><Index>1</Index>")
                + Entry("MeasureConductivity", 0, "<Index>1</Index>")
                + Entry("MeasurePressure", 0, "<Index>1</Index>")
                + Entry("Wait", 0.01, "<WaitTime>0.05</WaitTime>")
                + Entry("Injector", 0.06, "<StartPosition>1</StartPosition><Index>1</Index>")
                + Entry("SetLines", 0.07, "<Index>1</Index><OutputSignal>11110000</OutputSignal><PulseLength>0</PulseLength>")
                + Entry("Dose", 0.09, "<Index>1</Index><Port>1</Port><Rate>5</Rate><FillingRate>5</FillingRate><VolumeInput>0</VolumeInput><Volume>0.5</Volume><CylinderVolume>10</CylinderVolume>")
                + "</Timetable></FlexCubeMethod>";
            // Each Replace needs the exact text of the default method: an empty TimeTableMethod, a
            // RecordingTime of 60 and a PumpStartTime of 1. If any of these differ, the default
            // stays as it is. With 0.3 minutes the recording lasts 18 s.
            return fixture.DefaultMethod.Replace("<TimeTableMethod />", "<TimeTableMethod>" + WebUtility.HtmlEncode(timetable) + "</TimeTableMethod>")
                .Replace("<RecordingTime>60</RecordingTime>", $"<RecordingTime>{minutes}</RecordingTime>").Replace("<PumpStartTime>1</", "<PumpStartTime>0</");
        }

        /// <summary>Starts a run of the method; returns the stand-in's item changes (seconds after the start, key, value) while it runs.</summary>
        private List<Tuple<double, string, string>> Run(double minutes, Func<double, bool> poll)
        {
            var info = new RunInfo();
            IRCUnifiedControlRun control = fixture.Control;
            bool initialized = false;
            for (var wait = Stopwatch.StartNew(); !initialized && wait.Elapsed.TotalSeconds < 60;)
            {
                // The init request is sent again every 3 s (6 polls of 500 ms) until it succeeds
                // or 60 s pass.
                control.InitializeDeviceForRun(info);
                for (int i = 0; i < 6 && !(initialized = control.IsDeviceInitializedForRun()); i++) Thread.Sleep(500);
            }

            Assert.True(initialized, "IsDeviceInitializedForRun");
            control.DownloadSettings(1, Method(minutes), info);
            var ready = EDeviceReadyForInjection.eDeviceNotReady;
            for (var wait = Stopwatch.StartNew(); ready != EDeviceReadyForInjection.eDeviceReady && wait.Elapsed.TotalSeconds < 60; Thread.Sleep(500))
                ready = control.IsDeviceReadyForInjection();
            Assert.Equal(EDeviceReadyForInjection.eDeviceReady, ready);
            control.SystemIsReadyForRun();
            // The snapshot is taken before the injection, so every change from the injection
            // onward counts.
            Dictionary<string, string> last = RunJobsFixture.StandInItems();
            var changes = new List<Tuple<double, string, string>>();
            ((IRCUnifiedControlAutosampler)control).PerformInjection(info);
            control.StartRun();
            control.RunHasBeenTriggered();
            // The callback gets the seconds since the start, and polling continues while it
            // returns true. Each pass also sleeps 100 ms, so change times are only as fine as one
            // pass.
            for (var run = Stopwatch.StartNew(); poll(run.Elapsed.TotalSeconds); Thread.Sleep(100))
            {
                Dictionary<string, string> now = RunJobsFixture.StandInItems();
                // New keys and changed values are recorded; keys that disappear are not.
                changes.AddRange(now.Where(i => !last.TryGetValue(i.Key, out string v) || v != i.Value)
                    .Select(i => Tuple.Create(run.Elapsed.TotalSeconds, i.Key, i.Value)));
                last = now;
            }

            return changes;
        }

        /// <summary>
        /// Gives the earliest matching time, or NaN if there is none. Every comparison with NaN is
        /// false, so the asserts that use it fail.
        /// </summary>
        private static double First(List<Tuple<double, string, string>> changes, Func<Tuple<double, string, string>, bool> which) =>
            changes.Where(which).Select(c => c.Item1).DefaultIfEmpty(double.NaN).First();

        [Fact]
        public void TimeProgramSendsItsEntriesToTheInstrumentInTimeOrderAndTracesStreamUntilEndOfData()
        {
            var time = new List<double>();
            var data = new List<double>();
            var pressure = new List<double>();
            bool end = false;
            // Trace 1 carries the conductivity data and trace 4 the pump pressure; polling stops
            // at EndOfData or after 60 s.
            var chrom = (IRCUnifiedControlChromTraces)fixture.Control;
            lock (fixture.Events) fixture.Events.Clear();
            List<Tuple<double, string, string>> changes = Run(0.3, s =>
            {
                chrom.GetChromTraceData(1, 1, out double[] t, out double[] d, out IRCChromTraceDataInfo info);
                time.AddRange(t);
                data.AddRange(d);
                end = info?.EndOfData == true;
                chrom.GetChromTraceData(1, 4, out t, out d, out info);
                pressure.AddRange(d);
                return !end && s < 60;
            });
            fixture.Control.AcquisitionIsComplete();
            for (var wait = Stopwatch.StartNew(); !fixture.Control.IsDeviceRunComplete() && wait.Elapsed.TotalSeconds < 30;) Thread.Sleep(500);

            // injector to inject, after the 3 s wait back to fill, then the remote box lines, then the Dosino
            double inject = First(changes, c => c.Item2 == "1.8.11193.0" && c.Item3 == "1");
            // Only the return to "0" after the injection counts, not an earlier fill.
            double fill = First(changes, c => c.Item2 == "1.8.11193.0" && c.Item3 == "0" && c.Item1 > inject);
            double lines = First(changes, c => c.Item2.StartsWith("0.0.") && c.Item1 > fill);
            // The Dosino is matched by the second key field alone.
            double dose = First(changes, c => c.Item2.Split('.')[1] == "3");
            // The gap is checked against 2.5 s rather than 3, because change times are only as
            // fine as the polling.
            Assert.True(inject < fill && fill - inject >= 2.5 && fill < lines && lines < dose,
                $"inject {inject}, fill {fill}, lines {lines}, dose {dose}: " + string.Join(", ", changes.Select(c => $"{c.Item1:0.0} {c.Item2}={c.Item3}")));

            // the conductivity trace: the stand-in's points (about 10 a second) from the run's start until the recording time
            Assert.True(end, "no EndOfData");
            // The 0.3 min recording is 18 s, and at about 10 points a second that is well over 150
            // points. The times must rise strictly, with no repeats from overlapping reads.
            Assert.True(time.Count > 150 && time.First() < 1 && time.Last() >= 17 && time.Zip(time.Skip(1), (a, b) => b > a).All(x => x),
                $"{time.Count} points, {time.FirstOrDefault()} .. {time.LastOrDefault()}");
            Assert.True(data.All(d => d > 0));

            // the pump's pressure trace: the stand-in's column back pressure (MPa) at the method's flow, from its entry on
            Assert.True(pressure.Count > 100 && pressure.All(p => p > 3 && p < 6), $"{pressure.Count} pressure points: {string.Join(" ", pressure.Take(5))}");

            // the run raised no error state (a method download once aborted the run and turned the pump off)
            lock (fixture.Events) Assert.DoesNotContain(fixture.Events, e => e.StartsWith("ErrorState Error"));
        }

        /// <summary>An 889 sample center's configuration.</summary>
        private static string AliasConfig()
        {
            // DeviceID is fixed, so both devices in the next test get the same configuration.
            var config = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Alias) { DeviceID = "2DABD1D5-BFE6-4227-81A9-27802547EE3E" };
            config.Instrument.FirmwareReplyType = "0889.0010";
            SerializableHelper.GetXml(config, out string xml);
            return xml;
        }

        [Fact]
        public void InjectionWaitsUntilEveryDeviceIsReady()
        {
            // A fresh control is used here, not the fixture's, so the Virgo instrument takes no
            // part.
            IRCUnifiedControlRun control = Answer.UnifiedControl();
            try
            {
                for (int device = 1; device <= 2; device++)
                {
                    control.SetConfigSettings(device, AliasConfig());
                }

                // two sample centers: the first has its settings downloaded, the second not yet
                var first = Answer.Driver<Velvivel.IC.RCNet.Alias.ControlIF>(control, 1);
                ((ManualResetEvent)typeof(Velvivel.IC.RCNet.Alias.ControlIF).GetField("downloadSettingsCompleted", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(first)).Set();
                // Setting the downloadSettingsCompleted event by reflection stands for a finished
                // download, and this device on its own then reports ready.
                Assert.Equal(EDeviceReadyForInjection.eDeviceReady, first.IsDeviceReadyForInjection());

                // Device 2 never had its event set, so the combined answer stays not ready.
                Assert.Equal(EDeviceReadyForInjection.eDeviceNotReady, control.IsDeviceReadyForInjection());
            }
            finally
            {
                (control as IDisposable)?.Dispose();
            }
        }

        [Fact]
        public void InjectionRefusedByTheSampleCenterFailsTheHostsCall()
        {
            IRCUnifiedControlRun control = Answer.UnifiedControl();
            try
            {
                control.SetConfigSettings(1, AliasConfig());

                // the method moves to the sequence's next vial, but the host injects the last sample: there is no next injection
                string timetable = "<FlexCubeMethod ModuleType=\"G4227A\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><Timetable>"
                    + Entry("AliasMove", 0, "<PositionType>5</PositionType><RackPosition>0</RackPosition><Row>A</Row><Column>1</Column><NeedlePosition>0</NeedlePosition><Depth>6</Depth>")
                    + "</Timetable></FlexCubeMethod>";
                // The injector is "889" so the sample center handles the injection.
                var info = new RunInfo("889");
                control.DownloadSettings(1, "<?xml version=\"1.0\" encoding=\"utf-8\"?><MethodDataObject xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"><TimeTableMethod>"
                    + WebUtility.HtmlEncode(timetable) + "</TimeTableMethod></MethodDataObject>", info);

                Assert.ThrowsAny<Exception>(() => ((IRCUnifiedControlAutosampler)control).PerformInjection(info));
            }
            finally
            {
                (control as IDisposable)?.Dispose();
            }
        }

        [Fact]
        public void AbortRunStopsTheTimeProgram()
        {
            // The abort comes after 3 s, before the fill entry at 3.6 s, and polling continues to
            // 10 s to show that the fill never comes.
            bool aborted = false;
            List<Tuple<double, string, string>> changes = Run(0.3, s =>
            {
                if (s > 3 && !aborted)
                {
                    fixture.Control.AbortRun();
                    aborted = true;
                }

                return s < 10;
            });

            // injected before the abort; the fill after the 3 s wait never reaches the instrument
            double inject = First(changes, c => c.Item2 == "1.8.11193.0" && c.Item3 == "1");
            Assert.True(inject < 3, "no injection before the abort");
            // No injector return to "0" may appear after the injection.
            Assert.DoesNotContain(changes, c => c.Item2 == "1.8.11193.0" && c.Item3 == "0" && c.Item1 > inject);
            Assert.True(fixture.Control.IsDeviceRunComplete());
        }

        [Fact]
        public void StartIsRefusedWhileTheWorkersOfAnEarlierStartPoll()
        {
            Assembly rcnet = typeof(DeviceControl).Assembly;
            // The true flag allows the engine's non-public constructor.
            var engine = (IDisposable)Activator.CreateInstance(rcnet.GetType("Velvivel.IC.RCNet.TimeProgramEngine", true), true);
            MethodInfo start = engine.GetType().GetMethod("Start");
            try
            {
                // device 1 waits for an event nobody sets, so its worker keeps polling and sleeps between the polls
                object program = Activator.CreateInstance(rcnet.GetType("Velvivel.IC.RCNet.TimeProgram", true), 1);
                program.GetType().GetMethod("AddTimeProgramEntry").Invoke(program, new object[]
                    { new TimeProgramEntry { Function = TimeProgramEntry.TimeProgramFunction.EventWait, Name = "never", DeviceNum = 1 } });
                ((IDictionary)engine.GetType().GetField("timeProgramCollection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine)).Add(1, program);
                Assert.True((bool)start.Invoke(engine, null));
                // After one second the worker is sure to be in its poll-and-sleep loop.
                Thread.Sleep(1000);

                // a second set of workers would dispatch every entry twice
                Assert.False((bool)start.Invoke(engine, null));
            }
            finally
            {
                engine.Dispose();
            }
        }

        [Theory]
        [InlineData(false)] // StopASAP, as a device's timeout error asks for
        [InlineData(true)]  // device 1's first entry fails while its worker hands it on
        public void EveryDeviceReportsFinishedWhenTheTimeProgramEndsEarly(bool failingEntry)
        {
            Assembly rcnet = typeof(DeviceControl).Assembly;
            var engine = (IDisposable)Activator.CreateInstance(rcnet.GetType("Velvivel.IC.RCNet.TimeProgramEngine", true), true);
            var finished = new List<int>();
            // Any Processing notification makes the handler throw. Finished notifications are
            // collected by device number.
            Action<object, object> notified = (sender, args) =>
            {
                var state = (TimeProgramEngineState)args.GetType().GetProperty("State").GetValue(args);
                if (state == TimeProgramEngineState.Processing) throw new InvalidOperationException("the entry failed");
                if (state == TimeProgramEngineState.Finished) lock (finished) finished.Add((int)args.GetType().GetProperty("DeviceNumber").GetValue(args));
            };
            EventInfo notification = engine.GetType().GetEvent("TimeProgramEngineNotification");
            // The event's delegate type is reached only through reflection, so the lambda is bound
            // to it by its target and method.
            notification.AddEventHandler(engine, Delegate.CreateDelegate(notification.EventHandlerType, notified.Target, notified.Method));
            try
            {
                // devices 1 and 2 wait for an event nobody sets, so their workers keep polling
                var programs = (IDictionary)engine.GetType().GetField("timeProgramCollection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engine);
                for (int device = 1; device <= 2; device++)
                {
                    object program = Activator.CreateInstance(rcnet.GetType("Velvivel.IC.RCNet.TimeProgram", true), device);
                    MethodInfo add = program.GetType().GetMethod("AddTimeProgramEntry");
                    if (failingEntry && device == 1)
                        add.Invoke(program, new object[] { new TimeProgramEntry { Function = TimeProgramEntry.TimeProgramFunction.InjectorFill, DeviceNum = 1 } });
                    add.Invoke(program, new object[] { new TimeProgramEntry { Function = TimeProgramEntry.TimeProgramFunction.EventWait, Name = "never", DeviceNum = device } });
                    programs.Add(device, program);
                }

                Assert.True((bool)engine.GetType().GetMethod("Start").Invoke(engine, null));
                Thread.Sleep(500);
                // Without a failing entry, StopASAP is what ends the program early.
                if (!failingEntry) engine.GetType().GetMethod("StopASAP").Invoke(engine, null);

                for (var wait = Stopwatch.StartNew(); wait.Elapsed.TotalSeconds < 3; Thread.Sleep(100))
                {
                    // Distinct allows for a device that reports Finished more than once; the wait
                    // ends when both have reported or after 3 s.
                    lock (finished) if (finished.Distinct().Count() == 2) break;
                }

                lock (finished) Assert.Equal(new[] { 1, 2 }, finished.Distinct().OrderBy(d => d));
            }
            finally
            {
                engine.Dispose();
            }
        }
    }
}
