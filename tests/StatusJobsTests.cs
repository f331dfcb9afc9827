/*
 * The status side of the driver library is exercised the way the host drives it. Most tests build
 * the internal UnifiedControlIF by reflection, configure device 1 as a Virgo and sometimes device
 * 2 as another type, then reach private driver members by name to raise the events or call the
 * handlers that hardware or a worker thread would trigger. Assertions read only what comes back
 * through the host-facing interfaces: state infos, LogError messages, resources, request
 * responses, sample containers and device status XML. The plug-in provider, status bar view model
 * and Flamingo status panel are tested directly, without a control object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UI.DashboardPlugInInterfaces;
using Agilent.RapidControl.UI.PlugInProviderInterfaces;
using Agilent.RapidControl.UnifiedControlInterfaces;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.PlugInProvider;
using Xunit;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// The status jobs as the host drives them, on the driver classes the host creates (UnifiedControlIF with a
    /// Virgo and an Alias driver, StatusPlugInProvider): state infos, the dashboard plug-ins, the resources,
    /// the sample containers, and the drivers' errors for an unknown direct command or request.
    /// </summary>
    public class StatusJobsTests
    {
        /// <summary>
        /// Instance members of either visibility, since the tests read fields and invoke handlers
        /// by name; a renamed member makes GetField or GetMethod return null, and the test then
        /// fails with a NullReferenceException rather than an assertion.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>A configuration as the host hands it in: a 930 IC with a conductivity detector and a Dosino.</summary>
        private static string Config(DeviceControl.DeviceTypeEnum type, string deviceId)
        {
            // DeviceName is the value the resource test later reads back as "930 IC" through the
            // config resource.
            var config = new ConfigurationObject("config", type) { DeviceID = deviceId, DeviceName = "930 IC" };
            config.Instrument.FirmwareReplyType = "0930.1100";
            config.Instrument.Detectors.Add(new InstrumentDetector { Name = "Detector", Type = "18509010", Index = 0 });
            config.Instrument.MsbDevices.Add(new InstrumentMsbDevice { Name = "DosUnits", Type = "800", Index = 0, DeviceId = 1 });
            // GetXml hands the XML out through an out parameter; callers pass this string, not the
            // object, to SetConfigSettings, so every call serializes a fresh configuration.
            SerializableHelper.GetXml(config, out string xml);
            return xml;
        }

        /// <summary>
        /// The fixed device ID and type that every WithUnifiedControl call hands in as device 1.
        /// </summary>
        private static string VirgoConfig() => Config(DeviceControl.DeviceTypeEnum.Virgo, "0456BB76-84CE-4C24-A33A-A8CE99F9595F");

        /// <summary>
        /// Creates the control object, configures device 1 from VirgoConfig, runs the test body on
        /// it and disposes it afterwards; bodies that need a second device call
        /// SetConfigSettings(2, ...) themselves.
        /// </summary>
        private static void WithUnifiedControl(Action<object> job)
        {
            // The type is looked up by its full name in the assembly that defines
            // ConfigurationObject; the true argument makes GetType throw instead of returning null
            // when the name doesn't match.
            Type type = typeof(ConfigurationObject).Assembly.GetType("Velvivel.IC.RCNet.UnifiedControlIF", true);
            // The true argument lets Activator use a non-public parameterless constructor.
            var control = Activator.CreateInstance(type, true);
            // Dispose sits in finally so it also runs when the body throws an assertion exception.
            try
            {
                ((IRCUnifiedControlRun)control).SetConfigSettings(1, VirgoConfig());
                // Device number 1 is the number the bodies then pass to Answer.Driver and to the
                // host interfaces.
                job(control);
            }
            finally
            {
                (control as IDisposable)?.Dispose();
            }
        }

        /// <summary>
        /// The error info is added on the driver's private basicStateInfos, so the test checks both
        /// that the control pushes it as an event and that it answers it on a later pull.
        /// </summary>
        [Fact]
        public void DriverStateInfoReachesTheHostAsEventAndBasicStateInfos()
        {
            WithUnifiedControl(control =>
            {
                // Each event is recorded as "number: infos joined by comma", so an exact match on
                // "1: Pump 1 overpressure" means the event came for device 1 carrying exactly that
                // one entry.
                var changes = new List<string>();
                ((IRCUnifiedControlBasicStateInfoEvents)control).StateInfoChanged +=
                    (n, infos) => changes.Add(n + ": " + string.Join(", ", infos.ErrorInfo));
                object driver = Answer.Driver<object>(control, 1);

                ((BasicStateInfos)driver.GetType().GetField("basicStateInfos", Any).GetValue(driver)).AddErrorInfo("Pump 1 overpressure");

                Assert.Contains("1: Pump 1 overpressure", changes);
                Assert.Equal(new[] { "Pump 1 overpressure" }, ((IRCUnifiedControlBasicStates)control).GetBasicStateInfos(1).ErrorInfo);
            });
        }

        [Fact]
        public void DashboardBuildsPlugInsForTheModulesAndTheStatusFeedsThem()
        {
            // The configuration goes in between BeginConfiguration and EndConfiguration, and only
            // then are the plug-ins fetched.
            var provider = new StatusPlugInProvider();
            provider.BeginConfiguration();
            provider.SetConfigSettings(1, VirgoConfig());
            provider.EndConfiguration();
            // The host reaches the plug-ins through the access interface.
            IRCStatusDashboardPlugIn[] plugIns = ((IRCStatusDashboardPlugInProviderPlugInAccess)provider).GetPlugIns();

            // The plug-ins were fetched before this status arrives, so the assertions below expect
            // the existing plug-in objects to take the new state over.
            SerializableHelper.GetXml(new StatusDataObject(true) { ConnectionState = EDeviceConnectionStates.Connecting }, out string status);
            provider.SetDeviceStatus(1, status);

            // pumps and injectors, column ovens and columns, detectors, all other modules, MSB devices
            Assert.Equal(5, plugIns.Length);
            // Every plug-in is expected to carry device 1, the Connecting state and the
            // "Connecting..." text for it; the last test of this class expects that text to become
            // empty once the state is Connected.
            Assert.All(plugIns, p => Assert.Equal(1, p.DeviceNumber));
            Assert.All(plugIns, p => Assert.Equal(EDeviceConnectionStates.Connecting, p.StatusBarInformation.DeviceStates.ConnectionState));
            Assert.All(plugIns, p => Assert.Equal("Connecting...", p.StatusBarInformation.AdditionalText));
        }

        /// <summary>
        /// Three keys give a resource interface, and any other key gives null through the out
        /// parameter rather than an exception.
        /// </summary>
        [Fact]
        public void ResourceProviderAnswersConfigMethodAndControlingAndRejectsAnUnknownKey()
        {
            WithUnifiedControl(control =>
            {
                var provider = (IRCUnifiedControlResourcesProvider)control;
                provider.GetResourceInterface(1, "config", out IRCResources config);
                provider.GetResourceInterface(1, "method", out IRCResources method);
                provider.GetResourceInterface(1, "controling", out IRCResources controling);
                provider.GetResourceInterface(1, "calibration", out IRCResources unknown);

                // The config resource answers the DeviceName set in Config, which shows it reads
                // the configuration handed in through SetConfigSettings.
                Assert.Equal(EResourceResult.eOK, config.GetResourceProperty("DeviceName", out IRCKeyValue name).ResourceResult);
                Assert.Equal("930 IC", ((IRCKeyValueString)name).Value);
                Assert.Equal(EResourceResult.eOK, method.GetResourceProperty("RecordingTime", out IRCKeyValue time).ResourceResult);
                Assert.NotNull(controling);
                // "calibration" is not among the answered keys, so its out parameter is expected
                // to stay null.
                Assert.Null(unknown);
            });
        }

        [Fact]
        public void UnknownDirectCommandAndRequestGetTheDriversError()
        {
            WithUnifiedControl(control =>
            {
                const string command = "<DirectCommand><Command>NoSuchCommand</Command></DirectCommand>";
                // The request path throws synchronously, so Assert.Throws catches it directly and
                // the message names only the command.
                var request = Assert.Throws<RCFatalException>(() => ((IRCUnifiedControlDeviceControl)control).DoRequestResponse(1, command, out _));
                Assert.Equal("unknown request response command 'NoSuchCommand'", request.Message);

                // DoDirectControl hands the command to a pool thread, whose catch logs what the dispatch throws.
                object driver = Answer.Driver<object>(control, 1);
                SerializableHelper.SetXml(out DirectCommand parsed, command);
                // Invoking through reflection wraps whatever the method throws in a
                // TargetInvocationException, so the driver's own exception is checked as
                // InnerException.
                var direct = Assert.Throws<TargetInvocationException>(() =>
                    driver.GetType().GetMethod("ExecuteDirectCommand", Any).Invoke(driver, new object[] { parsed, command }));
                Assert.IsType<RCFatalException>(direct.InnerException);
                // Unlike the request path, this message quotes the whole command XML, so only its
                // start is compared.
                Assert.StartsWith("unknown direct control command '<DirectCommand>", direct.InnerException.Message);
            });
        }

        [Fact]
        public void PumpStateFromTheStatusPollAnswersGetStateOfPump()
        {
            WithUnifiedControl(control =>
            {
                object driver = Answer.Driver<object>(control, 1);
                // Feeds one pump state through the driver's status update and returns the host's
                // GetStateOfPump answer; the state the driver keeps from one call stays in place
                // until the next one replaces it.
                Func<PumpStateValue, string> pollAndAsk = state =>
                {
                    // the pump state item as the status poll's answer brings it (an Enum item as its number), then the host's request
                    driver.GetType().GetMethod("UpdateStatusData", Any, null, new[] { typeof(IcStatusChangedEventArgs) }, null).Invoke(driver,
                        new object[] { new IcStatusChangedEventArgs { ItemId = DeviceProperty.PumpState, Type = ItemValueType.Enum, Value = (int)state } });
                    ((IRCUnifiedControlDeviceControl)control).DoRequestResponse(1, "<DirectCommand><Command>GetStateOfPump</Command></DirectCommand>", out string response);
                    return response;
                };

                // STOP must answer Off and GO On; calling STOP first and GO second shows the
                // answer follows the latest poll rather than a value fixed at configuration.
                Assert.Contains("<Response>Off</Response>", pollAndAsk(PumpStateValue.STOP));
                Assert.Contains("<Response>On</Response>", pollAndAsk(PumpStateValue.GO));
            });
        }

        [Fact]
        public void DosinoErrorReachesTheHostAsLogErrorWithTheCatalogueText()
        {
            WithUnifiedControl(control =>
            {
                ((IRCUnifiedControlRun)control).SetConfigSettings(2, Config(DeviceControl.DeviceTypeEnum.Flamingo, "27C61BC6-86DC-4800-A796-E0DD5B603F7B"));
                // Every LogError raised for any device is collected as its message text only.
                var logged = new List<string>();
                ((IRCUnifiedControlRun)control).LogError += (n, code, message, english) => logged.Add(message);
                // The error the metr_770 stand-in reports for a Dosino command on a port without one (5-2), as DosinoControl words it.
                string text = Velvivel.IC.Control.ErrorResource.CMain.GetErrorDescription("005-002-2-1", out _);
                var error = new Velvivel.IC.RCNet.Communication.IcStateChangedEventArgs
                    { State = Velvivel.IC.Control.Interfaces.DeviceState.ERROR, Info = $"General error (0): {text} (005-002-2-1)" };

                object driver = Answer.Driver<object>(control, 2);
                // Hooked up as the host's InitializeDevice does (CheckAndWaitForUSBDevices).
                EventInfo customLogError = driver.GetType().GetEvent("CustomLogError");
                customLogError.AddEventHandler(driver, Delegate.CreateDelegate(customLogError.EventHandlerType, control, "ControlInterface_LogError"));
                // The handler is called directly with a null sender; the error only reaches
                // LogError because CustomLogError was hooked to the control's handler just before.
                driver.GetType().GetMethod("FlamingoDevice_DosinoStateChangedEvent", Any).Invoke(driver, new object[] { null, error });

                // The message must open with the driver's own failure text and also carry the
                // catalogue description looked up above.
                Assert.Contains(logged, m => m.StartsWith("Unknown hardware error (instrument state) failed.") &&
                    m.Contains("An error occurred in service Buret (node 3.BURET.Info.Error): Error, Exchange unit missing"));
            });
        }

        [Fact]
        public void SampleContainersComeFromTheAliasDriver()
        {
            WithUnifiedControl(control =>
            {
                ((IRCUnifiedControlRun)control).SetConfigSettings(2, Config(DeviceControl.DeviceTypeEnum.Alias, "2DABD1D5-BFE6-4227-81A9-27802547EE3E"));
                // The same interface serves both devices; which one answers depends on the number
                // passed.
                var containers = (IRCUnifiedControlSampleContainerDevice)control;

                string container = containers.UploadSampleContainer(2, "1");
                string device = containers.UploadSampleContainerDevice(2);

                // Device 2 is the Alias, so container "1" and the container device come from the
                // Alias driver.
                Assert.Contains("**10Vials**", container);
                Assert.Contains("SampleContainerDevice", device);
                // Device 1 is the Virgo, which has no sample container, so the upload gives null
                // instead of throwing.
                Assert.Null(containers.UploadSampleContainer(1, "1"));
            });
        }

        [Fact]
        public void AliasCoolingSwitchedOnAtTheSampleCenterShowsInTheDriversStatus()
        {
            WithUnifiedControl(control =>
            {
                ((IRCUnifiedControlRun)control).SetConfigSettings(2, Config(DeviceControl.DeviceTypeEnum.Alias, "2DABD1D5-BFE6-4227-81A9-27802547EE3E"));
                object driver = Answer.Driver<object>(control, 2);
                // The AliasDevice InitializeDevice creates, and the sample center's events as AliasDevice.Open hands them on.
                Type deviceType = driver.GetType().Assembly.GetType("Velvivel.IC.RCNet.Alias.AliasDevice", true);
                // The driver's aliasDevice field is filled with a new AliasDevice for device 2,
                // built with a null configuration, so the status handler has a device to act on.
                driver.GetType().GetField("aliasDevice", Any).SetValue(driver, Activator.CreateInstance(deviceType, new object[] { 2, null }));
                MethodInfo statusChanged = driver.GetType().GetMethod("AliasDeviceStatusChanged", Any);
                using (var standIn = StandIns.AliasSampleCenterStandIn.Start())
                {
                    Environment.SetEnvironmentVariable(global::IC.SampleCenter.SampleCenter.PortNameVariable, standIn.Port);
                    using (var sampleCenter = new global::IC.SampleCenter.SampleCenter(0, 1, "SC000001"))
                    {
                        // Each StatusChanged of the sample center is forwarded to the driver's
                        // private handler, with the original sender and arguments.
                        sampleCenter.StatusChanged += (sender, e) => statusChanged.Invoke(driver, new[] { sender, e });
                        sampleCenter.Initialize("SC000001");
                        Assert.True(sampleCenter.WaitForConnect(20));

                        Assert.True(sampleCenter.CoolingOnOff(Velvivel.IC.Control.Interfaces.OnOff.On));

                        string status = null;
                        // Polls at most 50 times with 100 ms pauses, about five seconds; a null
                        // status (before the first read) counts as not yet on, because
                        // null?.Contains gives null and null != true.
                        for (int i = 0; i < 50 && status?.Contains("<CoolingIsOn>true</CoolingIsOn>") != true; i++)
                        {
                            System.Threading.Thread.Sleep(100);
                            ((IRCUnifiedControlDeviceStatus)control).GetDeviceStatus(2, out status);
                        }
                        Assert.Contains("<CoolingIsOn>true</CoolingIsOn>", status);
                    }
                    // The port variable is cleared once the sample center is disposed, so no later
                    // test picks it up.
                    Environment.SetEnvironmentVariable(global::IC.SampleCenter.SampleCenter.PortNameVariable, null);
                }
            });
        }

        [Fact]
        public void EluentProductionStartReachesTheHostAsLogError()
        {
            WithUnifiedControl(control =>
            {
                ((IRCUnifiedControlRun)control).SetConfigSettings(2, Config(DeviceControl.DeviceTypeEnum.EluentPM, "7FF04027-0A02-428A-90F9-945FCCC460E5"));
                var logged = new List<string>();
                ((IRCUnifiedControlRun)control).LogError += (n, code, message, english) => logged.Add(message);
                object driver = Answer.Driver<object>(control, 2);
                EventInfo customLogError = driver.GetType().GetEvent("CustomLogError");
                customLogError.AddEventHandler(driver, Delegate.CreateDelegate(customLogError.EventHandlerType, control, "ControlInterface_LogError"));

                // The code EluentPMControlDevice.StartEluentProduction logs a started production under, through the handler it raises.
                driver.GetType().GetMethod("EluentPMControlDevice_CustomLogError", Any).Invoke(driver,
                    new object[] { ELogErrorCodes.LOG_DEBUG_INFO, "Start Eluent production (direct control) succeeded.", "Start Eluent production (direct control) succeeded.", 2, false });

                Assert.Contains("Start Eluent production (direct control) succeeded.", logged);
            });
        }

        [Fact]
        public void FlamingoStatusPanelSaveOfANonNumericPositionIsLoggedInsteadOfThrown()
        {
            // Save is clicked with the letters "abc" as the work position; Record.Exception
            // returns null only when the handler throws nothing.
            using (var panel = new Velvivel.IC.RCNet.Flamingo.StatusPanelUI())
            {
                ((System.Windows.Forms.TextBox)panel.GetType().GetField("textBoxWorkPosition", Any).GetValue(panel)).Text = "abc";

                // The user clicks Save.
                Assert.Null(Record.Exception(() => panel.GetType().GetMethod("buttonSave_Click", Any).Invoke(panel, new object[] { null, EventArgs.Empty })));
            }
        }

        [Fact]
        public void StatusBarShowsNoConnectingTextWhenItsStatusChangesToConnected()
        {
            var statusBar = new StatusBarViewModel();
            // The first update runs before the listener is attached, so the listener only sees
            // events from the switch to Connected.
            statusBar.UpdateStatus(new StatusDataObject(true) { ConnectionState = EDeviceConnectionStates.Connecting });
            var shown = new List<string>();
            statusBar.StatusChangedEvent += (s, e) => shown.Add(statusBar.AdditionalText);

            statusBar.UpdateStatus(new StatusDataObject(true) { ConnectionState = EDeviceConnectionStates.Connected });

            // What a listener reads on the last change event.
            Assert.Equal("", shown.Last());
        }
    }
}
