using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UnifiedControlInterfaces;
using StandIns;
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.Helper;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// A Flamingo move and an Alias injection as the host sends them: the configurations come from auto-configuration
    /// (AutoConfigIF + each ConfigIF), UnifiedControlIF initializes both drivers on the stand-ins (metr_770, alias_sc),
    /// takes the direct commands, and the stand-ins' new state comes back in the drivers' status (GetDeviceStatus).
    /// </summary>
    public class SampleProcessorDriverStatusTests
    {
        private static readonly string[] Variables = { "USBIOCOMLIB_DEVICES", "METR770_DEVICES", "FTD2XX_DEVICES", "VELVIVEL_SC_PORT" };

        [Fact]
        public void FlamingoMoveAndAliasInjectionComeBackAsTheDriversStatus()
        {
            OnInstruments((control, flamingo, alias) =>
            {
                // before: the tower on rack position 1, the injector on fill (the sampler's valve as it reported it)
                Assert.Equal("1", (string)WaitForStatus(control, flamingo, s => true).Descendants("RackPosition").First());
                Assert.Equal("Fill", (string)WaitForStatus(control, alias, s => (string)s.Descendants("InjectorPosition").Single() != string.Empty)
                    .Descendants("InjectorPosition").Single());

                var direct = (IRCUnifiedControlDeviceControl)control;
                direct.DoDirectControl(flamingo, Command("Move", "<CommandParam><ID>500</ID><Value xsi:type=\"xsd:int\">0</Value><ValueType>Integer</ValueType></CommandParam>"
                    + "<CommandParam><ID>502</ID><Value xsi:type=\"xsd:int\">1</Value><ValueType>Integer</ValueType></CommandParam>"
                    + "<CommandParam><ID>504</ID><Value xsi:type=\"xsd:int\">5</Value><ValueType>Integer</ValueType></CommandParam>"));
                direct.DoDirectControl(alias, Command("SetInjectorInject", string.Empty));

                // the tower moved to rack position 5, lift to the work position; the injector is on inject
                XElement tower = WaitForStatus(control, flamingo, s => (string)s.Descendants("LiftPosition").First() == "125")
                    .Descendants("FlamingoModuleStatusObject").First();
                Assert.Equal("5", (string)tower.Element("RackPosition"));
                XElement sampler = WaitForStatus(control, alias, s => (string)s.Descendants("InjectorPosition").Single() == "Inject")
                    .Descendants("AliasModuleStatusObject").Single();
                Assert.Equal("Inject", (string)sampler.Element("InjectorPosition"));
                // the racks the sampler reported when the driver read its modules after init; the needle after a move
                Assert.Equal("48 Vials", (string)sampler.Element("RackLeftType"));
                direct.DoDirectControl(alias, Command("Home", string.Empty));
                Assert.Equal("Home", (string)WaitForStatus(control, alias, s => (string)s.Descendants("NeedlePosition").Single() == "Home")
                    .Descendants("NeedlePosition").Single());
            });
        }

        [Fact]
        public void FlamingoRemoteBoxSetLinesSetsTheBoxOutputs()
        {
            OnInstruments((control, flamingo, alias) =>
            {
                // before: the box's outputs as the driver read them for its first status report
                Assert.Equal("0", (string)WaitForStatus(control, flamingo, s => true).Descendants("FlamingoMSBStatusList").Elements().ElementAt(2).Element("OutputSignal"));
                var done = new ManualResetEventSlim();
                control.LogError += (n, code, message, english) => { if (n == flamingo && english.StartsWith("Remote box set lines")) done.Set(); };
                // "Set lines" of the MSB status view on the RemoteBox at MSB 3 (index 2): lines 1010, no pulse
                ((IRCUnifiedControlDeviceControl)control).DoDirectControl(flamingo, Command("RemoteBoxSetLines",
                    "<CommandParam><ID>800</ID><Value xsi:type=\"xsd:string\">1010</Value><ValueType>String</ValueType></CommandParam>"
                    + "<CommandParam><ID>801</ID><Value xsi:type=\"xsd:int\">0</Value><ValueType>Integer</ValueType></CommandParam>", 2));
                Assert.True(done.Wait(20000), "RemoteBoxSetLines logged");

                // the driver reads the box's outputs once the lines are set: 1010 is 10
                XElement box = WaitForStatus(control, flamingo, s => (string)s.Descendants("FlamingoMSBStatusList").Elements().ElementAt(2).Element("OutputSignal") == "10")
                    .Descendants("FlamingoMSBStatusList").Elements().ElementAt(2);
                Assert.Equal("10", (string)box.Element("OutputSignal"));
            });
        }

        [Fact]
        public void FlamingoScanLinesWaitsForTheAutoconfiguredRemoteBoxInputs()
        {
            OnInstruments((control, flamingo, alias) =>
            {
                var logged = new List<string>();
                control.LogError += (n, code, message, english) => { if (n == flamingo) lock (logged) logged.Add(english); };
                // the scan-lines entry as TimeProgramEngine passes it for the RemoteBox at MSB 3 (index 2), 0.05 min (3 s) timeout; the box's inputs read 0
                Func<string, TimeProgramEntry> scanLines = signal => new TimeProgramEntry
                {
                    Function = TimeProgramEntry.TimeProgramFunction.RemoteBoxScanLines, Index = 2,
                    Parameters = new List<TimeProgramEntryParameter>
                    {
                        new TimeProgramEntryParameter { Name = "InputSignal", Value = signal },
                        new TimeProgramEntryParameter { Name = "UseTimeOut", Value = "true" },
                        new TimeProgramEntryParameter { Name = "TimeOut", Value = "0.05" }
                    }
                };
                var driver = Answer.Driver<Velvivel.IC.RCNet.Flamingo.ControlIF>(control, flamingo);
                MethodInfo scan = driver.GetType().GetMethod("RemoteBoxScanLines", BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new[] { typeof(TimeProgramEntry), typeof(CancellationToken) }, null);

                scan.Invoke(driver, new object[] { scanLines("00000000"), CancellationToken.None });
                lock (logged) Assert.Contains(logged, e => e.StartsWith("Time program remote box scan lines (time program) succeeded"));
                var wait = Stopwatch.StartNew();
                scan.Invoke(driver, new object[] { scanLines("1*******"), CancellationToken.None });
                Assert.InRange(wait.Elapsed.TotalSeconds, 2.5, 10);
                lock (logged) Assert.Contains(logged, e => e.StartsWith("Remote box timeout (time program) failed") && e.Contains("Timeout 3 s, No. 3"));
            });
        }

        /// <summary>The Flamingo (858 with a Dosino, a stirrer and a RemoteBox on its MSB) and the Alias on their stand-ins, initialized for the job.</summary>
        private static void OnInstruments(Action<IRCUnifiedControlRun, int, int> job, string sampleProcessor = "0x13 858001 800 801 770 0 rack=1\n")
        {
            string[] old = Variables.Select(Environment.GetEnvironmentVariable).ToArray();
            IRCUnifiedControlRun control = null;
            InWorkingFolder(directory =>
            {
                using (var sampleCenter = AliasSampleCenterStandIn.Start())
                {
                    try
                    {
                        // the 858 on the USB bus and on metr_770, the 889 behind its FTDI converter and serial port
                        string[] files = { "0x13 000D1791\n", sampleProcessor, "SC889001 IC SAMPLE CENTER\n" };
                        for (int i = 0; i < files.Length; i++)
                        {
                            File.WriteAllText(Path.Combine(directory, Variables[i]), files[i]);
                            Environment.SetEnvironmentVariable(Variables[i], Path.Combine(directory, Variables[i]));
                        }

                        Environment.SetEnvironmentVariable(Variables[3], sampleCenter.Port);
                        control = Initialize(out int flamingo, out int alias);
                        job(control, flamingo, alias);
                    }
                    finally
                    {
                        control?.TerminateDevice();
                        for (int i = 0; i < Variables.Length; i++)
                        {
                            Environment.SetEnvironmentVariable(Variables[i], old[i]);
                        }
                    }
                }
            });
        }

        /// <summary>The Flamingo driver's SampleProcessor beside the given instruments on the metr_770 stand-in, disconnected and disposed after the job.</summary>
        private static void OnSampleProcessor(string instruments, Action<Velvivel.IC.RCNet.Flamingo.SampleProcessor> job)
        {
            string oldDevices = Environment.GetEnvironmentVariable(Variables[1]);
            InWorkingFolder(directory =>
            {
                File.WriteAllText(Path.Combine(directory, Variables[1]), instruments);
                Environment.SetEnvironmentVariable(Variables[1], Path.Combine(directory, Variables[1]));
                var sampleProcessor = new Velvivel.IC.RCNet.Flamingo.SampleProcessor();
                try
                {
                    job(sampleProcessor);
                }
                finally
                {
                    sampleProcessor.Disconnect();
                    sampleProcessor.Dispose();
                    Environment.SetEnvironmentVariable(Variables[1], oldDevices);
                }
            });
        }

        /// <summary>Runs the job in a new working folder, deleted afterwards.</summary>
        private static void InWorkingFolder(Action<string> job)
        {
            string oldDirectory = Environment.CurrentDirectory;
            string directory = Path.Combine(Path.GetTempPath(), "SampleProcessorDriverStatusTests" + Guid.NewGuid().ToString("N"));
            // the drivers keep the instruments' configuration dumps in c:\temp\Velvivel\Log (below the working folder on Mono)
            Directory.CreateDirectory(Path.Combine(directory, "c:", "temp", "Velvivel", "Log"));
            Environment.CurrentDirectory = directory;
            try
            {
                job(directory);
            }
            finally
            {
                Environment.CurrentDirectory = oldDirectory;
                try { Directory.Delete(directory, true); }
                catch (IOException) { }
            }
        }

        /// <summary>Auto-configuration finds the two instruments; UnifiedControlIF initializes their drivers until both are idle.</summary>
        private static IRCUnifiedControlRun Initialize(out int flamingo, out int alias)
        {
            IRCSilentAutoConfig autoConfig = new AutoConfigIF();
            SerializableHelper.GetXml(new AutoConfigSettings(), out string info);
            autoConfig.SetAutoConfigInfo(info);
            autoConfig.GetDeviceInformation(out string[] ids, out string[] settings);
            var control = Answer.UnifiedControl();
            flamingo = Array.IndexOf(ids, "{27C61BC6-86DC-4800-A796-E0DD5B603F7B}") + 1;
            alias = Array.IndexOf(ids, "{2DABD1D5-BFE6-4227-81A9-27802547EE3E}") + 1;
            Assert.True(flamingo > 0 && alias > 0, "found " + string.Join(", ", ids));
            foreach (var device in new[] { Tuple.Create(flamingo, "Flamingo"), Tuple.Create(alias, "Alias") })
            {
                var config = (IRCConfigIFAutoCFGBase)Activator.CreateInstance(typeof(DeviceControl).Assembly.GetType($"Velvivel.IC.RCNet.{device.Item2}.ConfigIF", true));
                config.SetAutoConfigSettings(settings[device.Item1 - 1]);
                config.GetConfigSettings(out string xml);
                control.SetConfigSettings(device.Item1, xml);
                ((IRCConfigIFBase)config).GetConnectionInfo(out IRCConnectionInfo connection);
                control.SetConnectionInfo(device.Item1, connection);
            }

            control.SetInstrumentInfo(Path.GetTempPath(), "SampleProcessorDriverStatusTests");
            control.InitializeDevice();
            var states = (IRCUnifiedControlBasicStates)control;
            foreach (int device in new[] { flamingo, alias })
            {
                for (var wait = Stopwatch.StartNew(); states.GetBasicStates(device)?.RunState != EDeviceRunStates.eRIdle && wait.Elapsed.TotalSeconds < 60;) Thread.Sleep(200);
                Assert.Equal(EDeviceRunStates.eRIdle, states.GetBasicStates(device).RunState);
            }

            return control;
        }

        private static string Command(string command, string parameters, int index = 0) =>
            "<DirectCommand xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">"
            + $"<Command>{command}</Command><CommandId>{Guid.NewGuid()}</CommandId><DeviceID>0</DeviceID><Index>{index}</Index><Params>{parameters}</Params></DirectCommand>";

        /// <summary>The driver's status once it shows what is wanted (or after 20 s).</summary>
        private static XDocument WaitForStatus(IRCUnifiedControlRun control, int device, Func<XDocument, bool> wanted)
        {
            XDocument status = null;
            for (var wait = Stopwatch.StartNew(); (status == null || !wanted(status)) && wait.Elapsed.TotalSeconds < 20; Thread.Sleep(200))
            {
                ((IRCUnifiedControlDeviceStatus)control).GetDeviceStatus(device, out string xml);
                status = XDocument.Parse(xml);
            }

            return status;
        }

        [Fact]
        public void FlamingoReportingItsRackHasNoError()
        {
            OnInstruments((control, flamingo, alias) =>
            {
                // the first status report reads the rack type the 858 reports
                WaitForStatus(control, flamingo, s => true);
                Assert.Equal(EDeviceErrorStates.NoError, ((IRCUnifiedControlBasicStates)control).GetBasicStates(flamingo).ErrorState);
            });
        }

        [Fact]
        public void FlamingoWithAStirrerOnMsb1IsConfiguredWithTheStirrer()
        {
            // the stirrer (801) on MSB 1, the slot whose stirrer type the driver reads when it connects
            OnInstruments((control, flamingo, alias) =>
                Assert.True(Answer.Driver<Velvivel.IC.RCNet.Flamingo.ControlIF>(control, flamingo).HasStirrer()),
                "0x13 858001 801 800 770 0 rack=1\n");
        }

        [Fact]
        public void FlamingoSwingComesBackAsTheArmPosition()
        {
            OnInstruments((control, flamingo, alias) =>
            {
                ((IRCUnifiedControlDeviceControl)control).DoDirectControl(flamingo, Command("Swing",
                    "<CommandParam><ID>505</ID><Value xsi:type=\"xsd:double\">30</Value><ValueType>Float</ValueType></CommandParam>"));
                // the arm's angle as the 858 reports it while the swing runs: no longer the 0 it started at
                Assert.NotEqual("0", (string)WaitForStatus(control, flamingo, s => (string)s.Descendants("ArmPosition").First() != "0")
                    .Descendants("ArmPosition").First());
            });
        }

        [Fact]
        public void FlamingoAbortedBeforeTheSwingKeepsItsArm()
        {
            OnInstruments((control, flamingo, alias) =>
            {
                var driver = Answer.Driver<Velvivel.IC.RCNet.Flamingo.ControlIF>(control, flamingo);
                object device = driver.GetType().GetField("flamingoDevice", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(driver);
                // the swing waits a second, then for the tower to be idle, before it swings; the run is aborted meanwhile
                var swing = new Thread(() => device.GetType().GetMethod("TowerSwing").Invoke(device, new object[] { 30.0 }));
                swing.Start();
                Thread.Sleep(400);
                driver.AbortRun();
                swing.Join();
                Assert.Equal("0", (string)WaitForStatus(control, flamingo, s => true).Descendants("ArmPosition").First());
            });
        }

        [Fact]
        public void FlamingoPostRunEndIsLoggedAsSucceeded()
        {
            OnInstruments((control, flamingo, alias) =>
            {
                var logged = new List<string>();
                control.LogError += (n, code, message, english) => { if (n == flamingo) lock (logged) logged.Add(english); };
                var driver = Answer.Driver<Velvivel.IC.RCNet.Flamingo.ControlIF>(control, flamingo);
                // the end of a post run that was not aborted
                driver.GetType().GetMethod("EndPostRun", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(driver, null);
                lock (logged) Assert.Contains(logged, e => e.StartsWith("Post run complete (run) succeeded"));
            });
        }

        [Fact]
        public void FlamingoSwingRefusedByTheSampleProcessorEndsIdle()
        {
            OnInstruments((control, flamingo, alias) =>
            {
                var driver = Answer.Driver<Velvivel.IC.RCNet.Flamingo.ControlIF>(control, flamingo);
                object device = driver.GetType().GetField("flamingoDevice", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(driver);
                var states = new List<string>();
                driver.StatusChangedEvent += (sender, e) => { if (e.SPProperty == Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs.SPProperty.Status) lock (states) states.Add(((Velvivel.IC.OEMInterface.DeviceState)e.Value).ToString()); };
                // 300° is beyond the swing head's range: the swing is refused after the monitor started
                Assert.NotEqual(Velvivel.IC.OEMInterface.ReturnState.Ok, device.GetType().GetMethod("TowerSwing").Invoke(device, new object[] { 300.0 }));
                lock (states) Assert.Equal(new[] { "ChgStatBusy", "ChgStatIdle" }, states);
            });
        }

        [Theory]
        [InlineData(false)] // the driver disconnects
        [InlineData(true)] // the instrument is unplugged: the status poll finds it gone and disconnects
        public void FlamingoDisconnectedIsNoLongerConnected(bool unplugged)
        {
            OnSampleProcessor("0x13 858075 0 0 0 0 rack=1\n", sampleProcessor =>
            {
                var disconnected = new ManualResetEventSlim();
                sampleProcessor.ConnectionChanged += (sender, e) => { if (e.ConnectionState == Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs.ConnectionState.Disconnected) disconnected.Set(); };
                sampleProcessor.Init(858075);
                Assert.True(sampleProcessor.WaitForConnect(60));
                Assert.True(sampleProcessor.IsConnected());

                if (unplugged)
                {
                    // the bus is scanned again without the instrument
                    File.WriteAllText(Environment.GetEnvironmentVariable(Variables[1]), string.Empty);
                    new Velvivel.IC.OEMInterface.CVelvivelOEMApplication(string.Empty).InitVelvivelOEMInterface();
                }
                else
                {
                    sampleProcessor.Disconnect();
                }

                Assert.True(disconnected.Wait(20000), "Disconnected announced");
                Assert.False(sampleProcessor.IsConnected());
            });
        }

        [Fact]
        public void FlamingoListedAfterTwoOtherSampleProcessorsConnects()
        {
            // the driver disconnects the two other 858s on the bus; its own, the third, is then the first
            OnSampleProcessor("0x13 858081 0 0 0 0 rack=1\n0x13 858082 0 0 0 0 rack=1\n0x13 858083 0 0 0 0 rack=1\n", sampleProcessor =>
            {
                sampleProcessor.Init(858083);
                Assert.True(sampleProcessor.WaitForConnect(60));
            });
        }

        [Fact]
        public void FlamingoListedAfterAnotherChangerScansItsOwnRemoteBox()
        {
            // an 815 sample changer comes first on the bus; the 858 has a RemoteBox on MSB 3 (index 2), whose inputs read 0
            OnSampleProcessor("0x07 815091 0 0 0 0\n0x13 858091 0 0 770 0 rack=1\n", sampleProcessor =>
            {
                sampleProcessor.Init(858091);
                Assert.True(sampleProcessor.WaitForConnect(60));
                Assert.True(sampleProcessor.RemoteBoxScanLines(CancellationToken.None, 2, "00000000", 3));
            });
        }

        [Fact]
        public void FlamingoScanLinesIgnoresTheLinesMarkedWithAWildcard()
        {
            OnSampleProcessor("0x13 858092 0 0 770 0 rack=1\n", sampleProcessor =>
            {
                sampleProcessor.Init(858092);
                Assert.True(sampleProcessor.WaitForConnect(60));
                // the box on MSB 3 (index 2) reads the lines 110: line 2 is high where the pattern has a wildcard
                string reply = string.Empty;
                sampleProcessor.NativeMethods.Query(0, "0.SYS.Info.Assembly.RemBox.2.Inputs=6", ref reply);
                Assert.True(sampleProcessor.RemoteBoxScanLines(CancellationToken.None, 2, "*****1*0", 3));
                Assert.False(sampleProcessor.RemoteBoxScanLines(CancellationToken.None, 2, "*****0*0", 1));
            });
        }

        [Fact]
        public void FlamingoSetsTheLinesOfARemoteBoxThatIsItsOnlyMsbDevice()
        {
            OnSampleProcessor("0x13 858093 0 0 770 0 rack=1\n", sampleProcessor =>
            {
                sampleProcessor.Init(858093);
                Assert.True(sampleProcessor.WaitForConnect(60));
                sampleProcessor.RemoteBoxSetLines(2, 15, 10, 0);
                string outputs = string.Empty;
                sampleProcessor.NativeMethods.GetDigitalOutputs(0, 2, ref outputs);
                Assert.Equal(10, Convert.ToInt32(outputs, 2));
            });
        }
    }
}
