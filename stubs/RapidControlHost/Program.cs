// Stands in for the chromatography data system that loads the Velvivel IC drivers (the host of the RapidControl
// API). Like the host's driver registration it creates the driver classes by name from Velvivel.IC.RCNet.dll
// (UnifiedControlIF, AutoConfigIF, <Device>.ConfigIF/ProcessIF/ConfigUI/MethodUI, StatusPlugInProvider), talks
// to them only through the host API (Agilent.RapidControl.*), answers their driver requests, prints every event
// they raise and everything they return, and drives them in the host's order from typed commands: one command
// per argument, or one per line on standard input when there are no arguments ("help" lists them). Its files are
// config and method XML; the instruments are those of the device stand-ins' lists (e.g. USBIOCOMLIB_DEVICES).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ConfigInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueIdentificationInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ProcessInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.AutoConfigInterfaces;
using Agilent.RapidControl.UI.ConfigInterfaces;
using Agilent.RapidControl.UI.MethodInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.RapidControl.UI.StatusInterfaces;
using Agilent.RapidControl.UnifiedControlInterfaces;

namespace RapidControlHost
{
    internal static class Program
    {
        private const string Help = @"commands:
  samplecenter                       plug in the Alias sample center stand-in (stubs/alias_sc): its port into VELVIVEL_SC_PORT
  autoconfig [close after s] [<control>=<value>...]   find the instruments (AutoConfigUI + AutoConfigIF), number them 1..n;
                                     with s the PostAutoConfigUI picks them (e.g. click=buttonSelectAll, or
                                     listBoxDiscoveredInstruments=<serial> click=buttonSelect): only those are configured
  config <devnum> <file|default:<Virgo|Flamingo|Alias|Lumen|EluentPM>>   a device's configuration XML
  init                               SetConfigSettings, SetConnectionInfo, SetInstrumentInfo, InitializeDevice
  wait <seconds>                     let the drivers work and print their events
  status                             GetDeviceStatus and the basic states of every device
  direct <devnum> <xml|file|Command [device=n] [index=n] [<param id>=<value>...]>   DoDirectControl
  request <devnum> <xml|file|Command [device=n] [index=n] ...>   DoRequestResponse
  statusui <devnum> [close after s]  show the device's StatusPanelUI, fed with GetDeviceStatus every second
  resource <devnum> <key> [id...]    GetResourceInterface and the values of the named resource properties
  containers <devnum>                upload the sample container device and a container, SetSampleContainer, download
  extension <devnum> [id=value...]   the sample extensions the configuration offers; validate and set the values
  analytical <devnum>                GetAnalyticalResultData of result 1
  download <devnum> <file|default>   the method XML the next run downloads
  method <devnum>                    ProcessIF: resolve, report (FormatMethodSettingsXML), audit trail default -> method
  pretreat <devnum> <file|default>   ProcessIF pretreat settings, DownloadPretreatSettings, UploadPretreatSettings,
                                     PerformPretreatInjection
  upload [devnum]                    UploadSettings: the method the device (or each device) runs
  sequence <pre|post>                Initialize, IsDeviceInitialized, Perform, Is...Complete of the pre- or post-sequence phase
  run [seconds] [vial] [volume] [injector devnum]   one run; seconds default to the methods' run time, injection
                                     through the named device's injector (default: the first device's with one);
                                     vial as that injector names it (a rack number, an Alias plate position like LA1);
                                     download a method (default will do) to every device, else its run does not end;
                                     abort=<s> aborts it s seconds after the start, extend=<devnum>:<s> extends the device's run
  configui <devnum> [close after s] [<class>] [<control>=<value>...]   show the ConfigUI, type the values into the named
                                     controls, take its settings on close (audit trail and report when valid);
                                     click=<button> clicks it, the values after it go into the dialog it opens
  methodui <devnum> [close after s] [<control>=<value>...]   show the MethodUI, type and click as configui does, take
                                     its settings on close; a grid picks the item shown as the value in its current row's
                                     drop-down cell (click=ultraButtonAdd timeTableUltraGrid=Wait adds a timetable row)
  terminate                          TerminateDevice
  quit";

        /// <summary>The driver registration: device type, device ID, method UI class (in Velvivel.IC.RCNet).</summary>
        private static readonly string[][] Drivers =
        {
            new[] { "Virgo", "0456BB76-84CE-4C24-A33A-A8CE99F9595F", "Virgo.Method.MethodUI" },
            new[] { "Flamingo", "27C61BC6-86DC-4800-A796-E0DD5B603F7B", "Flamingo.MethodUI" },
            new[] { "Alias", "2DABD1D5-BFE6-4227-81A9-27802547EE3E", "Alias.MethodUI" },
            new[] { "Lumen", "1FB9AF1F-1689-4C13-9C86-86CD486E59AB", "Lumen.MethodUI" },
            new[] { "EluentPM", "7FF04027-0A02-428A-90F9-945FCCC460E5", "EluentPM.MethodUI" },
        };

        private const int PollSeconds = 120;
        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        private static readonly SortedDictionary<int, Device> Devices = new SortedDictionary<int, Device>();
        private static Assembly drivers;
        private static IRCUnifiedControlRun control;
        private static IRCStatusDashboardPlugInProviderBase statusProvider;
        private static bool online, inRun;
        private static StandIns.AliasSampleCenterStandIn sampleCenter;
        private static string autoConfigInfo;
        private static string[] autoConfigIds, autoConfigSettings; // the last autoconfig's result

        private sealed class Device
        {
            public int Num;
            public string Type, Config, Method;
            public IRCConfigIFBase ConfigIF;
            public IRCProcessIFBase ProcessIF;
        }

        [STAThread]
        private static int Main(string[] args)
        {
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Say("unhandled: " + e.ExceptionObject);
            TaskScheduler.UnobservedTaskException += (s, e) => { Say("unobserved task: " + Describe(e.Exception) + Environment.NewLine + e.Exception.GetBaseException().StackTrace); e.SetObserved(); };
            // The drivers keep copies of instrument configurations in c:\temp\Velvivel\Log (Velvivel.IC.RCNet's InstrumentControl);
            // as Windows has that drive, the host's working folder has it here (under MONO_IOMAP Mono looks for it as c:/temp/...).
            Directory.CreateDirectory("c:/temp/Velvivel/Log");
            IEnumerable<string> lines = args.Length > 0 ? args : ReadLines();
            foreach (string line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                Say("> " + line);
                string[] words = Regex.Split(line, @"\s+");
                try
                {
                    if (words[0] == "quit") break;
                    Execute(words, Regex.Match(line, @"^\S+\s+\S+\s+(.*)$").Groups[1].Value);
                }
                catch (Exception ex)
                {
                    Say("error: " + Describe(ex));
                }
            }
            try { if (control != null) Terminate(); }
            catch (Exception ex) { Say("error: " + Describe(ex)); }
            sampleCenter?.Dispose();
            return 0;
        }

        private static IEnumerable<string> ReadLines()
        {
            string line;
            while ((line = Console.ReadLine()) != null) yield return line;
        }

        private static void Execute(string[] words, string rest)
        {
            if (control == null && new[] { "status", "direct", "run", "terminate", "pretreat", "upload", "sequence", "request", "statusui", "resource", "containers", "extension", "analytical" }.Contains(words[0]))
                throw new InvalidOperationException("no drivers initialized: init first");
            switch (words[0])
            {
                case "samplecenter": SampleCenter(); break;
                case "autoconfig": AutoConfig(words.Length > 1 ? int.Parse(words[1]) : -1, words.Skip(2)); break;
                case "config": Configure(int.Parse(words[1]), words[2]); break;
                case "init": Init(); break;
                case "wait": Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture))); break;
                case "status": Status(); break;
                case "direct": Direct(int.Parse(words[1]), rest); break;
                case "request": RequestResponse(int.Parse(words[1]), rest.StartsWith("<") ? rest : File.Exists(rest) ? File.ReadAllText(rest) : DirectCommand(rest)); break;
                case "statusui": StatusUi(Dev(words[1]), words.Length > 2 ? int.Parse(words[2]) : 0); break;
                case "resource": Resource(int.Parse(words[1]), words[2], words.Skip(3)); break;
                case "containers": Containers(int.Parse(words[1])); break;
                case "extension": Extension(Dev(words[1]), words.Skip(2)); break;
                case "analytical": Analytical(int.Parse(words[1])); break;
                case "download": Download(Dev(words[1]), words[2]); break;
                case "method": Method(Dev(words[1])); break;
                case "pretreat": Pretreat(Dev(words[1]), words[2]); break;
                case "upload":
                    foreach (Device d in words.Length > 1 ? new[] { Dev(words[1]) } : Devices.Values.ToArray())
                    {
                        ((IRCUnifiedControlMethodUpload)control).UploadSettings(d.Num, out string uploaded);
                        Say($"UploadSettings device {d.Num}: {uploaded ?? "null"}");
                    }
                    break;
                case "sequence": Sequence(words[1] == "pre"); break;
                case "run":
                    string[] positional = words.Where(x => !x.Contains("=")).ToArray(); // options (abort=, extend=) apart
                    Dictionary<string, string> options = words.Where(x => x.Contains("=")).Select(x => x.Split('=')).ToDictionary(x => x[0], x => x[1]);
                    Run(positional.Length > 1 ? double.Parse(positional[1], CultureInfo.InvariantCulture) : 0, positional.Length > 2 ? positional[2] : "1",
                        positional.Length > 3 ? double.Parse(positional[3], CultureInfo.InvariantCulture) : 10, positional.Length > 4 ? Dev(positional[4]) : null,
                        options.TryGetValue("abort", out string abort) ? double.Parse(abort, CultureInfo.InvariantCulture) : 0, options.TryGetValue("extend", out string extend) ? extend : null);
                    break;
                case "configui": ConfigUi(Dev(words[1]), words.Length > 2 ? int.Parse(words[2]) : 0, words.Skip(3)); break;
                case "methodui": MethodUi(Dev(words[1]), words.Length > 2 ? int.Parse(words[2]) : 0, words.Skip(3)); break;
                case "terminate": Terminate(); break;
                default: Console.WriteLine(Help); break;
            }
        }

        // ---- configuration ----

        private static void SampleCenter()
        {
            sampleCenter = sampleCenter ?? StandIns.AliasSampleCenterStandIn.Start();
            Environment.SetEnvironmentVariable("VELVIVEL_SC_PORT", sampleCenter.Port);
            Say("Alias sample center stand-in on " + sampleCenter.Port);
        }

        private static void AutoConfig(int closeAfter, IEnumerable<string> edits)
        {
            var ui = Create<IRCUIAutoConfig>("AutoConfigUI");
            ui.GetAutoConfigInfo(out string info);
            ui.GetConnectionInfo(out IRCConnectionInfo connection);
            ((Control)ui).Dispose();
            var autoConfig = Create<IRCSilentAutoConfig>("AutoConfigIF");
            autoConfig.driverRequest += Answer;
            autoConfig.SetAutoConfigInfo(info);
            autoConfig.SetConnectionInfo(connection);
            autoConfig.GetDeviceInformation(out string[] ids, out string[] settings);
            Say($"GetDeviceInformation: {ids.Length} device(s)");
            if (closeAfter >= 0)
            {
                // the user picks the instruments to configure from the discovered ones
                var post = Create<IRCUIPostAutoConfig>("PostAutoConfigUI");
                post.SetDeviceInformation(ids, settings);
                Show((Control)post, "PostAutoConfigUI", closeAfter, () => post.GetDeviceInformation(out ids, out settings), () => Type((Control)post, edits));
                Say($"PostAutoConfigUI GetDeviceInformation: {ids.Count(i => i.Length > 0)} device(s)");
            }
            autoConfigInfo = info; autoConfigIds = ids; autoConfigSettings = settings;
            Devices.Clear();
            for (int i = 0; i < ids.Length; i++)
            {
                string type = TypeOf(ids[i]);
                Say($"device ID {ids[i]} ({type ?? "no driver"}): {settings[i]}");
                if (type == null) continue;
                var config = Create<IRCConfigIFBase>(type + ".ConfigIF");
                ((IRCConfigIFAutoCFGBase)config).SetAutoConfigSettings(settings[i]);
                ((IRCConfigIFAutoCFGBase)config).GetConfigSettings(out string xml);
                AddDevice(Devices.Count + 1, type, xml, config);
            }
        }

        private static void Configure(int num, string source)
        {
            string type, xml;
            IRCConfigIFBase config;
            if (source.StartsWith("default:"))
            {
                type = source.Substring(8);
                string id = Drivers.First(d => d[0] == type)[1];
                config = Create<IRCConfigIFBase>(type + ".ConfigIF");
                config.GetDefaultConfigSettings(out xml);
                // The default names no device ID; the host fills in the one the driver is registered under.
                XDocument doc = XDocument.Parse(xml);
                doc.Root.Elements("DeviceID").Remove();
                doc.Root.AddFirst(new XElement("DeviceID", id));
                // The default names no instrument; the host picks the catalogue's first of the driver, as a user does in the ConfigUI.
                XElement instrument = XDocument.Parse(new System.Resources.ResourceManager("Velvivel.IC.RCNet.XmlResources", drivers).GetString("StaticInstrumentConfigurations"))
                    .Root.Elements("Instrument").First(i => (string)i.Attribute("AutoConfigId") == "{" + id + "}");
                doc.Root.Element("Instrument")?.SetAttributeValue("FirmwareReplyType", (string)instrument.Attribute("FirmwareReplyType"));
                xml = doc.ToString(SaveOptions.DisableFormatting);
            }
            else
            {
                xml = File.ReadAllText(source);
                type = TypeOf((string)XDocument.Parse(xml).Root.Element("DeviceID"))
                    ?? throw new InvalidDataException(source + ": its DeviceID names no driver");
                config = Create<IRCConfigIFBase>(type + ".ConfigIF");
            }
            config.SetConfigSettings(xml);
            AddDevice(num, type, xml, config);
        }

        private static void AddDevice(int num, string type, string xml, IRCConfigIFBase config)
        {
            config.DriverRequest += Answer;
            config.LogEntry += (m, en) => Say($"event LogEntry (ConfigIF {num}): {m}");
            var process = Create<IRCProcessIFBase>(type + ".ProcessIF");
            process.DriverRequest += Answer;
            process.LogEntry += (m, en) => Say($"event LogEntry (ProcessIF {num}): {m}");
            process.SetConfigSettings(xml);
            Devices[num] = new Device { Num = num, Type = type, Config = xml, ConfigIF = config, ProcessIF = process };
            Say($"device {num}: {type}, config {xml}");
            foreach (Trace t in TracesOf(Devices[num])) Say($"device {num} {t.Kind} trace {t.Number}: {t.Name}");
            if (config is IRCConfigIFModuleDescription described && described.ModuleDescription is IRCConfigModuleDescription module)
                Say($"device {num} module: {module.ModuleDisplayName} ({module.ModuleID}), {module.Vendor}, serial {module.SerialNumber}, firmware {module.FirmwareRevision}"
                    + string.Concat((described.SubModuleDescriptions ?? new IRCConfigModuleDescription[0]).Select(sub => $"; {sub.ModuleDisplayName} serial {sub.SerialNumber}")));
        }

        // ---- control ----

        private static void Init()
        {
            if (control != null) Terminate();
            control = Create<IRCUnifiedControlRun>("UnifiedControlIF");
            Subscribe(control);
            foreach (Device d in Devices.Values)
            {
                control.SetConfigSettings(d.Num, d.Config);
                d.ConfigIF.GetConnectionInfo(out IRCConnectionInfo connection);
                control.SetConnectionInfo(d.Num, connection);
            }
            control.SetInstrumentInfo(Path.GetTempPath(), "RapidControlHost");
            if (autoConfigIds != null) PostAutoConfig();
            try { StartStatusProvider(); }
            catch (Exception ex) { Say("status provider: " + Describe(ex)); }
            control.InitializeDevice();
            online = true;
        }

        /// <summary>After an auto-configuration the host asks the control driver whether the result needs resolving, and
        /// hands it the auto-configuration info; the driver passes both on to its devices.</summary>
        private static void PostAutoConfig()
        {
            Say("IsAutoConfigResolutionNeeded: " + ((IRCPostAutoConfigIF)control).IsAutoConfigResolutionNeeded(autoConfigIds, autoConfigSettings));
            var auto = (IRCAutoConfigControlIF)control;
            auto.SetAutoConfigInfo(autoConfigInfo);
            auto.GetDeviceInformation(out string[] deviceIds, out string[] deviceSettings);
            Say($"control GetDeviceInformation: {deviceIds.Length} device(s)" + string.Concat(deviceIds.Zip(deviceSettings, (i, x) => $"; {i}: {x}")));
        }

        private static void Subscribe(IRCUnifiedControlRun c)
        {
            c.LogError += (n, code, m, en) => Say($"event LogError device {n}: {code} {m}");
            c.DeviceNotification += (n, id, xml) => Say($"event DeviceNotification device {n}: {id} {xml}");
            c.DriverRequest += Answer;
            c.SetDeviceConnectionState += (n, s) => Say($"event SetDeviceConnectionState device {n}: {s}");
            c.SetDeviceErrorState += (n, s) => Say($"event SetDeviceErrorState device {n}: {s}");
            c.SetDeviceReadyState += (n, s) => Say($"event SetDeviceReadyState device {n}: {s}");
            c.SetDeviceRunState += (n, s) => Say($"event SetDeviceRunState device {n}: {s}");
            if (c is IRCUnifiedControlBasicStateInfoEvents infos)
                infos.StateInfoChanged += (n, i) => Say($"event StateInfoChanged device {n}: {Infos(i)}");
            if (c is IRCUnifiedControlFullSequenceDownloadEvents sequence)
                sequence.sequenceLock += (n, l) => Say($"event sequenceLock device {n}: line {l}");
            if (c is IRCUnifiedDirectDeviceCommunication direct)
                direct.Callback += (n, data) => Say($"event Callback device {n}: {data}");
            if (c is IRCUnifiedControlSampleContainerDeviceEvents containers)
                containers.SampleContainerDeviceChanged += (s, n, e) => Say($"event SampleContainerDeviceChanged device {n}");
        }

        private static void StartStatusProvider()
        {
            var provider = Create<IRCStatusDashboardPlugInProviderBase>("PlugInProvider.StatusPlugInProvider");
            provider.DriverRequest += Answer;
            provider.LogEntry += (m, en) => Say("event LogEntry (status provider): " + m);
            if (provider is IRCStatusDashboardPlugInProviderEvents events)
            {
                events.UnifiedDirectControl += (n, xml) => { Say($"event UnifiedDirectControl device {n}: {xml}"); Direct(n, xml); };
                events.UnifiedRequestResponse += (n, xml) => Say($"event UnifiedRequestResponse device {n}: {xml}");
            }
            if (provider is IRCStatusDashboardPlugInsRuntimeChanged runtime)
                runtime.RuntimeChangedEvent += (s, e) => Say($"event RuntimeChanged: {e.RuntimeState} {e.ElapsedRuntime:0}/{e.Runtime:0} s {e.Tooltip}");
            provider.BeginConfiguration();
            foreach (Device d in Devices.Values)
            {
                try { provider.SetConfigSettings(d.Num, d.Config); }
                catch (Exception ex) { Say($"status provider, device {d.Num}: {Describe(ex)}"); }
            }
            provider.EndConfiguration();
            if (provider is IRCStatusDashboardPlugInProviderPlugInAccess access) Say($"status plug-ins: {access.GetPlugIns().Length}");
            statusProvider = provider;
        }

        private static void Status()
        {
            foreach (Device d in Devices.Values)
            {
                ((IRCUnifiedControlDeviceStatus)control).GetDeviceStatus(d.Num, out string xml);
                Say($"device {d.Num} status: {xml}");
                IRCBasicStates states = ((IRCUnifiedControlBasicStates)control).GetBasicStates(d.Num);
                if (states != null) Say($"device {d.Num} states: {states.ConnectionState} {states.ErrorState} {states.ReadyState} {states.RunState}");
                Say($"device {d.Num} state infos: {Infos(((IRCUnifiedControlBasicStates)control).GetBasicStateInfos(d.Num))}");
                try { statusProvider?.SetDeviceStatus(d.Num, xml); }
                catch (Exception ex) { Say($"status provider, device {d.Num}: {Describe(ex)}"); }
                foreach (var plugIn in (statusProvider as IRCStatusDashboardPlugInProviderPlugInAccess)?.GetPlugIns().Where(plugIn => plugIn.DeviceNumber == d.Num)
                    ?? Enumerable.Empty<Agilent.RapidControl.UI.DashboardPlugInInterfaces.IRCStatusDashboardPlugIn>())
                {
                    IRCBasicStates plugInStates = plugIn.StatusBarInformation.DeviceStates;
                    Say($"device {d.Num} status plug-in {plugIn.DeviceHeaderInformation.ModuleDescription?.ModuleDisplayName}: {plugInStates.ConnectionState} {plugInStates.ErrorState} {plugInStates.ReadyState} {plugInStates.RunState} {plugIn.StatusBarInformation.AdditionalText}");
                }
            }
        }

        private static void Direct(int num, string command)
        {
            string xml = command.StartsWith("<") ? command : File.Exists(command) ? File.ReadAllText(command) : DirectCommand(command);
            Say($"DoDirectControl device {num}: {xml}");
            ((IRCUnifiedControlDeviceControl)control).DoDirectControl(num, xml);
        }

        /// <summary>The direct command as the status panels send it: Command, DeviceID, Index and typed Params.</summary>
        private static string DirectCommand(string command)
        {
            XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance", xsd = "http://www.w3.org/2001/XMLSchema";
            string[] words = Regex.Split(command.Trim(), @"\s+");
            Dictionary<string, string> named = words.Skip(1).Select(p => p.Split('=')).ToDictionary(p => p[0], p => p[1]);
            var parameters = new XElement("Params");
            foreach (var p in named.Where(p => int.TryParse(p.Key, out _)))
            {
                bool isInt = int.TryParse(p.Value, out _);
                bool isFloat = double.TryParse(p.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
                parameters.Add(new XElement("CommandParam", new XElement("ID", p.Key),
                    new XElement("Value", new XAttribute(xsi + "type", isInt ? "xsd:int" : isFloat ? "xsd:double" : "xsd:string"), p.Value),
                    new XElement("ValueType", isInt ? "Integer" : isFloat ? "Float" : "String")));
            }
            return new XElement("DirectCommand", new XAttribute(XNamespace.Xmlns + "xsi", xsi), new XAttribute(XNamespace.Xmlns + "xsd", xsd),
                new XElement("Command", words[0]), new XElement("CommandId", Guid.NewGuid()),
                new XElement("DeviceID", named.TryGetValue("device", out string dev) ? dev : "0"),
                new XElement("Index", named.TryGetValue("index", out string index) ? index : "0"), parameters).ToString(SaveOptions.DisableFormatting);
        }

        private static void Download(Device d, string source)
        {
            var method = (IRCProcessIFMethod)d.ProcessIF;
            string xml;
            if (source == "default") method.GetDefaultMethodSettings(out xml);
            else xml = File.ReadAllText(source);
            method.SetMethodSettings(xml);
            Say($"device {d.Num} method: valid {method.ValidateEntireMethod()}, {method.IsConsistentMethod(xml, out string inconsistencies)} {inconsistencies}");
            d.Method = xml;
            Say($"device {d.Num} method: {xml}");
        }

        private static void Method(Device d)
        {
            var method = (IRCProcessIFMethod)d.ProcessIF;
            method.GetDefaultMethodSettings(out string defaults);
            ((IRCProcessIFMethodResolution)d.ProcessIF).AutomaticallyResolveMethod(d.Method ?? defaults, out string resolved);
            method.SetMethodSettings(resolved);
            Say($"device {d.Num} resolved method: {resolved}");
            Say($"device {d.Num} FormatMethodSettingsXML: {((IRCProcessIFFormatMethodSettingsXML)d.ProcessIF).FormatMethodSettingsXML()}");
            Say($"device {d.Num} method audit trail: {((IRCProcessIFMethodSettingsAuditTrailXML)d.ProcessIF).GetMethodSettingsAuditTrailXML(defaults, resolved)}");
        }

        private static void Pretreat(Device d, string source)
        {
            var pretreat = (IRCProcessIFPretreat)d.ProcessIF;
            string xml;
            if (source == "default") pretreat.GetDefaultPretreatSettings(out xml);
            else xml = File.ReadAllText(source);
            pretreat.SetPretreatSettings(xml);
            Say($"device {d.Num} pretreat: {pretreat.IsConsistentPretreat(xml, out string inconsistencies)} {inconsistencies}, "
                + ((IRCProcessIFFormatPretreatSettingsXML)d.ProcessIF).FormatPretreatSettingsXML());
            ((IRCUnifiedControlAutosampler)control).DownloadPretreatSettings(d.Num, xml);
            ((IRCUnifiedControlPretreatUpload)control).UploadPretreatSettings(d.Num, out string uploaded);
            Say($"device {d.Num} UploadPretreatSettings: {uploaded ?? "null"}");
            Say("PerformPretreatInjection");
            ((IRCUnifiedControlAutosampler)control).PerformPretreatInjection(new RunInfo("1", 10, new[] { d.ConfigIF }.OfType<IRCConfigIFInjector>()));
        }

        /// <summary>The four calls of the pre- or post-sequence phase in their order, each answer printed.</summary>
        private static void Sequence(bool before)
        {
            var pre = (IRCUnifiedControlPreSequencePhase)control;
            var post = (IRCUnifiedControlPostSequencePhase)control;
            string phase = before ? "PreSequencePhase" : "PostSequencePhase";
            if (before) pre.InitializeDeviceForPreSequencePhase(); else post.InitializeDeviceForPostSequencePhase();
            Say($"InitializeDeviceFor{phase}: done");
            Say($"IsDeviceInitializedFor{phase}: " + (before ? pre.IsDeviceInitializedForPreSequencePhase() : post.IsDeviceInitializedForPostSequencePhase()));
            if (before) pre.PerformPreSequencePhase(); else post.PerformPostSequencePhase();
            Say($"Perform{phase}: done");
            Say($"Is{phase}Complete: " + (before ? pre.IsPreSequencePhaseComplete() : post.IsPostSequencePhaseComplete()));
        }

        private static void Terminate()
        {
            online = false;
            control.TerminateDevice();
            try { (control as IDisposable)?.Dispose(); }
            catch (Exception ex) { Say("Dispose: " + Describe(ex)); }
            control = null;
            statusProvider = null;
        }

        // ---- run ----

        private sealed class Trace
        {
            public int Device, Number, Points;
            public string Kind, Name;
            public bool Ended;
            public bool Monitor => Kind.EndsWith("monitor"); // monitor traces have no end of data: polled while the run lasts
        }

        private static void Run(double seconds, string vial, double volume, Device injector, double abortAfter, string extend)
        {
            inRun = true;
            try
            {
                // the injection source the user picks (a device's injector), else the first device's that offers one
                var info = new RunInfo(vial, volume, (injector != null ? new[] { injector } : Devices.Values.ToArray()).Select(d => d.ConfigIF).OfType<IRCConfigIFInjector>());
                control.InitializeDeviceForRun(info);
                if (!Poll("IsDeviceInitializedForRun", () => control.IsDeviceInitializedForRun())) return;
                double runtime = 0;
                // a device without a downloaded method gets none, and its driver then never ends its run (no time program ends)
                foreach (Device d in Devices.Values.Where(d => d.Method != null))
                {
                    ((IRCProcessIFMethod)d.ProcessIF).SetMethodSettings(d.Method);
                    control.DownloadSettings(d.Num, d.Method, info);
                    if (d.ProcessIF is IRCProcessDeviceGroupRuntime group)
                    {
                        group.GetDeviceRuntime(out double deviceRuntime, out string groupId);
                        Say($"device {d.Num} run time {deviceRuntime} s (group {groupId})");
                        runtime = Math.Max(runtime, deviceRuntime);
                    }
                }
                if (seconds > 0) runtime = seconds;
                // the group's run time (the longest a device reports, only the Virgo's method gives one; or the user's) to every
                // device; with none, each keeps its own (the Lumen its method's RecordingTime); 0 would mean no end
                foreach (Device d in Devices.Values.Where(d => runtime > 0 && d.ProcessIF is IRCProcessDeviceGroupRuntime))
                    ((IRCUnifiedControlDeviceGroupRuntime)control).SetDeviceRuntime(d.Num, runtime);
                List<Trace> traces = Devices.Values.SelectMany(TracesOf).ToList();
                foreach (Trace t in traces.Where(t => t.Kind == "aux"))
                    ((IRCUnifiedControlAuxTraces)control).SetCollectAuxTraceInfo(t.Device, t.Number, runtime / 60);
                EDeviceReadyForInjection ready = EDeviceReadyForInjection.eNotInitialized;
                if (!Poll("IsDeviceReadyForInjection", () => (ready = control.IsDeviceReadyForInjection()) == EDeviceReadyForInjection.eDeviceReady
                    || ready == EDeviceReadyForInjection.eDeviceNotReadyButInjectable || ready == EDeviceReadyForInjection.DEVICE_READY_FOR_INJECTION
                    || ready == EDeviceReadyForInjection.EDeviceDEVICENOTSPECIFICALLYREADYFORINJECTION || ready == EDeviceReadyForInjection.eReady
                    || ready == EDeviceReadyForInjection.Ready)) return;
                Say("IsDeviceReadyForInjection: " + ready);
                control.SystemIsReadyForRun();
                Say($"PerformInjection: {info.InjectionLocation} ({string.Join(", ", info.Injectors.Select(i => i.InjectorTypeID))}), vial {vial}, {volume} uL");
                ((IRCUnifiedControlAutosampler)control).PerformInjection(info);
                control.StartRun();
                control.RunHasBeenTriggered();
                Say($"run started, {runtime} s");
                if (extend != null)
                {
                    string[] deviceAndSeconds = extend.Split(':');
                    double more = double.Parse(deviceAndSeconds[1], CultureInfo.InvariantCulture);
                    ((IRCUnifiedControlExtendRun)control).ExtendRun(int.Parse(deviceAndSeconds[0]), more);
                    Say($"ExtendRun device {deviceAndSeconds[0]}: {more} s");
                    runtime += more;
                }
                var start = Stopwatch.StartNew();
                while (start.Elapsed.TotalSeconds < runtime + PollSeconds && !traces.All(t => t.Ended))
                {
                    PollTraces(traces);
                    if (abortAfter <= 0 || start.Elapsed.TotalSeconds < abortAfter) continue;
                    Say("AbortRun");
                    control.AbortRun();
                    abortAfter = 0;
                }
                control.AcquisitionIsComplete();
                Say("AcquisitionIsComplete");
                bool complete = false;
                for (var wait = Stopwatch.StartNew(); wait.Elapsed.TotalSeconds < PollSeconds && !(complete && traces.All(t => t.Ended));)
                {
                    PollTraces(traces);
                    complete = control.IsDeviceRunComplete();
                }
                Say($"IsDeviceRunComplete: {complete}; " + string.Join(", ", traces.Select(t =>
                    $"device {t.Device} {t.Kind} {t.Number}: {t.Points} points{(t.Ended ? "" : ", no end of data")}")));
            }
            catch
            {
                Say("AbortRun");
                control.AbortRun();
                throw;
            }
            finally
            {
                inRun = false;
            }
        }

        private static bool Poll(string what, Func<bool> done)
        {
            for (var wait = Stopwatch.StartNew(); wait.Elapsed.TotalSeconds < PollSeconds; Thread.Sleep(500))
            {
                if (done()) return true;
            }
            Say($"{what}: not after {PollSeconds} s, AbortRun");
            control.AbortRun();
            return false;
        }

        private static IEnumerable<Trace> TracesOf(Device d)
        {
            if (d.ConfigIF is IRCConfigIFChromTrace chrom)
                for (int i = 1; i <= chrom.GetTotalNumberOfChromTraces(); i++)
                {
                    chrom.GetChromTraceInfo(i, out IRCChromTraceInfo info);
                    yield return new Trace { Device = d.Num, Number = i, Kind = "chrom", Name = info?.TraceName };
                }
            if (d.ConfigIF is IRCConfigIFAuxTrace aux)
                for (int i = 1; i <= aux.GetTotalNumberOfAuxTraces(); i++)
                {
                    aux.GetAuxTraceInfo(i, out IRCAuxTraceInfo info);
                    yield return new Trace { Device = d.Num, Number = i, Kind = "aux", Name = info?.TraceName };
                }
            if (d.ConfigIF is IRCConfigIFUVSpectrumTrace uv)
                for (int i = 1; i <= uv.GetTotalNumberOfUVSpectrumTraces(); i++)
                {
                    uv.GetUVSpectrumTraceInfo(i, out IRCUVSpectrumTraceInfo info);
                    yield return new Trace { Device = d.Num, Number = i, Kind = "UV spectrum", Name = (info as IRCTraceInfoBase)?.TraceName };
                }
            if (d.ConfigIF is IRCConfigIFMonitorTrace monitor)
                for (int i = 1; i <= monitor.GetTotalNumberOfMonitorTraces(); i++)
                {
                    monitor.GetMonitorTraceInfo(i, out IRCMonitorTraceInfo info);
                    yield return new Trace { Device = d.Num, Number = i, Kind = "monitor", Name = info?.TraceName, Ended = true };
                }
            if (d.ConfigIF is IRCConfigIFSpectraMonitorTrace spectra)
                for (int i = 1; i <= spectra.GetTotalNumberOfSpectraMonitorTraces(); i++)
                {
                    spectra.GetSpectraMonitorTraceInfo(i, out IRCTraceInfoBase info);
                    yield return new Trace { Device = d.Num, Number = i, Kind = "spectra monitor", Name = info?.TraceName, Ended = true };
                }
        }

        private static void PollTraces(List<Trace> traces)
        {
            Thread.Sleep(1000);
            foreach (Trace t in traces.Where(t => !t.Ended || t.Monitor))
            {
                double[] time, data;
                if (t.Kind == "UV spectrum")
                {
                    ((IRCUnifiedControlUVSpectrumTraces)control).GetUVSpectrumRunTraceData(t.Device, t.Number, out IRCUVSpectra[] spectra, out IRCUVSpectrumTraceDataInfo info);
                    t.Ended = info?.EndOfData == true;
                    time = (spectra ?? new IRCUVSpectra[0]).Select(s => s.MillisecondsSinceStartOfRun / 1000).ToArray();
                    data = time; // the spectra's times: the host counts them
                }
                else if (t.Kind == "monitor")
                    ((IRCUnifiedControlMonitorTrace)control).GetMonitorTraceData(t.Device, t.Number, out IRCMonitorTraceDataInfo info, out time, out data);
                else if (t.Kind == "spectra monitor")
                {
                    ((IRCUnifiedControlSpectraMonitorTrace)control).GetSpectraMonitorTraceData(t.Device, t.Number, out IRCMonitorTraceDataInfo info, out IRCMonitoringSpectra[] spectra);
                    time = (spectra ?? new IRCMonitoringSpectra[0]).Select(s => 0.0).ToArray();
                    data = time;
                }
                else if (t.Kind == "aux")
                {
                    ((IRCUnifiedControlAuxTraces)control).GetAuxTraceData(t.Device, t.Number, out time, out data, out IRCAuxTraceDataInfo info);
                    t.Ended = info?.EndOfData == true;
                }
                else
                {
                    ((IRCUnifiedControlChromTraces)control).GetChromTraceData(t.Device, t.Number, out time, out data, out IRCChromTraceDataInfo info);
                    t.Ended = info?.EndOfData == true;
                }
                time = time ?? new double[0]; // a monitor trace without new points gives none
                data = data ?? new double[0];
                t.Points += time.Length;
                if (time.Length > 0 || t.Ended && !t.Monitor)
                    Say($"device {t.Device} {t.Kind} {t.Number} {t.Name}: {time.Length} points"
                        + (time.Length > 0 ? $" ({time[0]:0.###}, {data[0]:G6}) .. ({time[time.Length - 1]:0.###}, {data[data.Length - 1]:G6})" : "")
                        + (t.Ended && !t.Monitor ? ", end of data" : ""));
            }
        }

        /// <summary>Initialize flags, download and injection information of one run (one injection, no next injection).</summary>
        private sealed class RunInfo : IRCInitializeDeviceFlags, IRCDownloadInfo, IRCInjectionInfo
        {
            public RunInfo(string vial, double volume, IEnumerable<IRCConfigIFInjector> injectors)
            {
                IRCInjectLocationType location = null;
                foreach (IRCConfigIFInjector i in injectors)
                {
                    i.GetInjectorInfo(out IRCInjectorInfo info);
                    location = location ?? info?.InjectLocation?.FirstOrDefault();
                }
                InjectionLocation = location?.LocationID ?? "EXTERNAL";
                Injectors = (location?.InjectorDescriptions?.Select(d => d.ID) ?? new[] { "EXTERNAL" })
                    .Select(id => (IRCInjectorType)new Injector { InjectorTypeID = id, InjectionVial = vial, InjectionVolume = volume }).ToArray();
            }

            public bool BaselineCheck => false;
            public bool Preview => false;
            public bool Shutdown => false;
            public bool DownloadOnly => false;
            public string InjectionLocation { get; }
            public IRCInjectorType[] Injectors { get; }
        }

        private sealed class Injector : IRCInjectorType, IRCInjectionType
        {
            public string InjectorTypeID { get; set; }
            public IRCInjectionType Injection => this;
            /// <summary>
            /// Only one injection is ever described here. There is never a next injection, the
            /// sample ID is always "Sample 1", and no action is named for a sample ID mismatch,
            /// whatever sample the run is for.
            /// </summary>
            public IRCInjectionType NextInjection => null;
            public string InjectionVial { get; set; }
            public double InjectionVolume { get; set; }
            public bool VolumeSpecified => true;
            public string SampleID => "Sample 1";
            public string OnSampleIDMismatch => string.Empty;
        }

        // ---- user interfaces ----

        private static void ConfigUi(Device d, int closeAfter, IEnumerable<string> edits)
        {
            // An argument without '=' names another configuration class of the driver (Flamingo's SoftConfigUI).
            var ui = Create<IRCUIConfigBase>(d.Type + "." + (edits.FirstOrDefault(e => !e.Contains("=")) ?? "ConfigUI"));
            ui.DriverRequest += Answer;
            ui.LogEntry += (m, en) => Say($"event LogEntry (ConfigUI {d.Num}): {m}");
            if (ui is IRCUIConfigControl c)
            {
                c.DirectControl += xml => Direct(d.Num, xml);
                c.RequestResponse += xml => c.ReturnedRequestResponse(RequestResponse(d.Num, xml));
            }
            if (ui is IRCUIConfigModifyState dirty) dirty.DirtyEvent += () => Say($"event DirtyEvent (ConfigUI {d.Num})");
            ui.SetConfigSettings(d.Config);
            d.ConfigIF.GetConnectionInfo(out IRCConnectionInfo connection);
            ui.SetConnectionInfo(connection);
            Show((Control)ui, $"ConfigUI device {d.Num}", closeAfter, () =>
            {
                bool valid = ui.ValidateConfigSettings();
                ui.GetConfigSettings(out string xml);
                Say($"ConfigUI device {d.Num}: valid {valid}, config {xml}");
                if (!valid) return;
                if (d.ConfigIF is IRCConfigIFConfigAuditTrailXML audit)
                    Say($"device {d.Num} config audit trail: {audit.GetConfigAuditTrailXML(d.Config, xml)}");
                d.ConfigIF.SetConfigSettings(xml);
                d.ProcessIF.SetConfigSettings(xml);
                d.Config = xml;
                if (d.ConfigIF is IRCConfigIFFormatConfigSettingsXML report)
                    Say($"device {d.Num} FormatConfigSettingsXML: {report.FormatConfigSettingsXML()}");
            }, () => Type((Control)ui, edits));
        }

        /// <summary>What the user types: the text of each named control (a check box takes true or false, a list box selects the item whose text holds the value);
        /// click=&lt;button&gt; clicks it, and the values after it go into the dialog the click opens (Dosino settings).</summary>
        private static void Type(Control ui, IEnumerable<string> edits)
        {
            List<string[]> pairs = edits.Where(e => e.Contains("=")).Select(e => e.Split(new[] { '=' }, 2)).ToList();
            for (int i = 0; i < pairs.Count; i++)
            {
                string[] pair = pairs[i];
                if (pair[0] == "click")
                {
                    var button = ui.Controls.Find(pair[1], true).FirstOrDefault() as IButtonControl;
                    Say(button == null ? "no button " + pair[1] : "click " + pair[1]);
                    if (button == null) continue;
                    List<string> rest = pairs.Skip(i + 1).Select(r => r[0] + "=" + r[1]).ToList();
                    int forms = Application.OpenForms.Count;
                    bool opened = false;
                    var poll = new System.Windows.Forms.Timer { Interval = 100 };
                    poll.Tick += (s, a) =>
                    {
                        if (opened || Application.OpenForms.Count <= forms) return;
                        opened = true;
                        poll.Stop();
                        Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
                        Say($"dialog {dialog.Name} \"{dialog.Text}\" opened");
                        Type(dialog, rest);
                    };
                    poll.Start();
                    button.PerformClick();
                    poll.Dispose();
                    if (opened) return;
                    continue;
                }
                Control c = ui.Controls.Find(pair[0], true).FirstOrDefault();
                if (c == null) Say("no control " + pair[0]);
                else if (c is CheckBox box) box.Checked = bool.Parse(pair[1]);
                else if (c is ListBox items) items.SelectedItem = items.Items.Cast<object>().FirstOrDefault(o => items.GetItemText(o).Contains(pair[1]));
                else if (c.Controls.OfType<DataGridView>().FirstOrDefault() is DataGridView grid) Pick(grid, pair[1]);
                else c.Text = pair[1];
                if (c != null) Say($"typed {pair[0]}: {pair[1]}");
            }
        }

        /// <summary>What the user picks in a grid: in the current row, the drop-down cell whose list shows the text gets that item, and the edit ends.</summary>
        private static void Pick(DataGridView grid, string text)
        {
            foreach (DataGridViewComboBoxCell cell in grid.CurrentRow?.Cells.OfType<DataGridViewComboBoxCell>().ToList() ?? new List<DataGridViewComboBoxCell>())
            {
                grid.CurrentCell = cell;
                if (grid.BeginEdit(false) && grid.EditingControl is ComboBox list && list.FindStringExact(text) >= 0)
                {
                    list.SelectedIndex = list.FindStringExact(text);
                    grid.EndEdit();
                    return;
                }
                grid.CancelEdit();
            }
            Say("no list item " + text);
        }

        private static void MethodUi(Device d, int closeAfter, IEnumerable<string> edits)
        {
            var ui = Create<IRCUIMethodBase>(Drivers.First(r => r[0] == d.Type)[2]);
            ui.DriverRequest += Answer;
            ui.LogEntry += (m, en) => Say($"event LogEntry (MethodUI {d.Num}): {m}");
            ui.UpdateExpectedTrace += (n, t, y) => Say($"event UpdateExpectedTrace (MethodUI {d.Num}): trace {n}, {t.Length} points");
            if (ui is IRCUIMethodControl c)
            {
                c.DirectControl += xml => Direct(d.Num, xml);
                c.RequestResponse += xml => c.ReturnedRequestResponse(RequestResponse(d.Num, xml));
            }
            if (ui is IRCUIMethodModifyState dirty) dirty.DirtyEvent += () => Say($"event DirtyEvent (MethodUI {d.Num})");
            string method = d.Method;
            if (method == null) ((IRCProcessIFMethod)d.ProcessIF).GetDefaultMethodSettings(out method);
            ui.SetConfigSettings(d.Config);
            ui.SetMethodSettings(method);
            Show((Control)ui, $"MethodUI device {d.Num}", closeAfter, () =>
            {
                bool valid = ui.ValidateMethodSettings();
                ui.GetMethodSettings(out string xml);
                Say($"MethodUI device {d.Num}: valid {valid}, method {xml}");
                if (valid) d.Method = xml;
            }, () => Type((Control)ui, edits));
        }

        private static void StatusUi(Device d, int closeAfter)
        {
            var ui = Create<IRCUIStatusControl>(d.Type + ".StatusPanelUI");
            ui.DriverRequest += Answer;
            ui.LogEntry += (m, en) => Say($"event LogEntry (StatusPanelUI {d.Num}): {m}");
            ui.DirectControl += xml => Direct(d.Num, xml);
            ui.RequestResponse += xml => ui.ReturnedRequestResponse(RequestResponse(d.Num, xml));
            ui.SetConfigSettings(d.Config);
            using (var poll = new System.Windows.Forms.Timer { Interval = 1000 })
            {
                poll.Tick += (s, e) =>
                {
                    ((IRCUnifiedControlDeviceStatus)control).GetDeviceStatus(d.Num, out string xml);
                    ui.SetDeviceStatus(xml);
                };
                poll.Start();
                Show((Control)ui, $"StatusPanelUI device {d.Num}", closeAfter, () => Say($"StatusPanelUI device {d.Num} closed"));
            }
        }

        // ---- resources, sample containers, sample extensions, analytical results ----

        private static void Resource(int num, string key, IEnumerable<string> ids)
        {
            ((IRCUnifiedControlResourcesProvider)control).GetResourceInterface(num, key, out IRCResources resources);
            Say($"GetResourceInterface device {num} \"{key}\": {(resources == null ? "rejected (null)" : resources.GetType().Name)}");
            foreach (string id in resources == null ? new string[0] : ids)
            {
                IRCResourceResult result = resources.GetResourceProperty(id, out IRCKeyValue value);
                Say($"  {id}: {result.ResourceResult} {KeyValueText(value)}");
            }
        }

        private static void Containers(int num)
        {
            var containers = (IRCUnifiedControlSampleContainerDevice)control;
            Say($"UploadSampleContainerDevice device {num}: {containers.UploadSampleContainerDevice(num)}");
            string container = containers.UploadSampleContainer(num, "1");
            Say($"UploadSampleContainer device {num} \"1\": {container}");
            containers.SetSampleContainer(num, "1/0", new ContainerDescription { ContainerID = "1" });
            containers.DownloadSampleContainers(num, new[] { container });
            Say($"SetSampleContainer device {num} \"1/0\", DownloadSampleContainers device {num}: done");
        }

        private sealed class ContainerDescription : IRCSampleContainerDesciption
        {
            public string ContainerID { get; set; }
        }

        private static void Extension(Device d, IEnumerable<string> values)
        {
            foreach (IRCKeyIdentification k in (d.ConfigIF as IRCConfigIFSampleExtension)?.GetSampleExtensions() ?? new IRCKeyIdentification[0])
                Say($"device {d.Num} sample extension: {k.ID} \"{k.Name}\"");
            IRCKeyValue[] set = values.Select(v => v.Split('=')).Select(v => (IRCKeyValue)new DoubleValue
                { ID = v[0], Value = double.Parse(v[1], CultureInfo.InvariantCulture) }).ToArray();
            if (set.Length == 0) return;
            (d.ProcessIF as IRCProcessIFSampleExtension)?.ValidateSampleExtensionValues(set, out IRCSampleExtensionValidationResult[] results);
            ((IRCUnifiedControlIFSampleExtension)control).SetSampleExtensionValues(d.Num, set);
            Say($"SetSampleExtensionValues device {d.Num}: " + string.Join(", ", set.Select(KeyValueText)));
        }

        private sealed class DoubleValue : IRCKeyValueDouble
        {
            public string ID { get; set; }
            public double Value { get; set; }
            public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
        }

        private static void Analytical(int num)
        {
            ((IRCUnifiedControlAnalyticalResults)control).GetAnalyticalResultData(num, 1, out IRCAnalyticalResultData[] data, out IRCAnalyticalResultDataInfo info);
            Say($"GetAnalyticalResultData device {num}: end of data {info?.EndOfData}; "
                + string.Join("; ", (data ?? new IRCAnalyticalResultData[0]).SelectMany(r => r.Values).Where(v => v != null).Select(KeyValueText)));
        }

        private static string KeyValueText(IRCKeyValue v) => v == null ? "null" : v.ID + "=" + ((v as IRCKeyValueString)?.Value
            ?? (v as IRCKeyValueDouble)?.Value.ToString(CultureInfo.InvariantCulture) ?? (v as IRCKeyValueInt)?.Value.ToString() ?? (v as IRCKeyValueBool)?.Value.ToString());

        private static string RequestResponse(int num, string xml)
        {
            ((IRCUnifiedControlDeviceControl)control).DoRequestResponse(num, xml, out string response);
            Say($"DoRequestResponse device {num}: {xml} -> {response}");
            return response;
        }

        private static void Show(Control ui, string title, int closeAfter, Action closed, Action shown = null)
        {
            using (var form = new Form { Text = title, Width = 1024, Height = 768 })
            using (var timer = new System.Windows.Forms.Timer { Interval = Math.Max(1, closeAfter) * 1000 })
            {
                ui.Dock = DockStyle.Fill;
                form.Controls.Add(ui);
                timer.Tick += (s, e) => { timer.Stop(); form.Close(); };
                if (closeAfter > 0) form.Shown += (s, e) => timer.Start();
                if (shown != null) form.Shown += (s, e) => shown();
                form.ShowDialog();
                closed();
            }
        }

        // ---- host services ----

        /// <summary>The host's answers to driver requests, by the host API's request identifiers.</summary>
        private static void Answer(string[] identifiers, ref IRCDriverRequest[] requests)
        {
            requests = identifiers.Select(id =>
            {
                int.TryParse(id, out int n);
                // 1 instrument online, 2 in run, 3 setup allowed, 4 method calibration allowed, 5 direct control
                // allowed outside a run, 6 at any time, 7 system administrator, 8 instrument administrator.
                bool? value = n == 1 ? online : n == 2 ? inRun : n == 3 ? !inRun : n == 4 || n == 5 || n == 7 || n == 8 ? true
                    : n == 6 ? false : (bool?)null;
                return (IRCDriverRequest)new DriverRequest { Identifier = id, RequestValue = value == true,
                    ReturnValue = value.HasValue ? EDriverRequestReturnValue.eSuccess : EDriverRequestReturnValue.eNotSupported };
            }).ToArray();
            Say("event DriverRequest: " + string.Join(", ", requests.Cast<DriverRequest>().Select(r =>
                r.Identifier + "=" + (r.ReturnValue == EDriverRequestReturnValue.eSuccess ? r.RequestValue.ToString() : r.ReturnValue.ToString()))));
        }

        private sealed class DriverRequest : IRCDriverRequestBoolean
        {
            public string Identifier { get; set; }
            public EDriverRequestReturnValue ReturnValue { get; set; }
            public bool RequestValue { get; set; }
        }

        private static T Create<T>(string className)
        {
            drivers = drivers ?? Assembly.Load("Velvivel.IC.RCNet");
            return (T)Activator.CreateInstance(drivers.GetType("Velvivel.IC.RCNet." + className, true), true);
        }

        private static string TypeOf(string deviceId) =>
            Guid.TryParse(deviceId, out Guid id) ? Drivers.FirstOrDefault(d => new Guid(d[1]) == id)?[0] : null;

        private static Device Dev(string num) =>
            Devices.TryGetValue(int.Parse(num), out Device d) ? d : throw new ArgumentException("no device " + num);

        private static string Infos(IRCBasicStateInfos i) => i == null ? "none"
            : $"error [{string.Join("; ", i.ErrorInfo ?? new string[0])}] not ready [{string.Join("; ", i.NotReadyInfo ?? new string[0])}]"
              + $" offline [{string.Join("; ", i.OfflineInfo ?? new string[0])}]";

        private static string Describe(Exception ex)
        {
            var parts = new List<string>();
            for (; ex != null; ex = ex.InnerException)
                if (!(ex is TargetInvocationException) && !(ex is AggregateException && ex.InnerException != null))
                    parts.Add($"{ex.GetType().Name}: {ex.Message}");
            return string.Join(" <- ", parts);
        }

        private static void Say(string text) => Console.WriteLine("{0,7:0.0}s {1}", Clock.Elapsed.TotalSeconds, text);
    }
}
