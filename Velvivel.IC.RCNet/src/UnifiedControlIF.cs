/*
 * Adapts the host's unified control calls to a set of per-device driver objects kept in a
 * dictionary keyed by device number. Calls naming a device are looked up there and forwarded only
 * when that driver implements the matching control interface. Run-wide calls are broadcast to
 * every driver, and driver events are raised again as unified events carrying the device number.
 * SetConfigSettings must run first, because it creates the dictionary and the drivers.
 * InitializeDevice then waits in the background until every configured module is on USB before
 * wiring events and initializing drivers. A time program engine receives each downloaded method,
 * starts once per run, and its notifications are sent back to driver-specific calls.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.SequenceInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.UnifiedControlInterfaces;
using Velvivel.IC.Configuration;
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.Alias;
using Velvivel.IC.RCNet.Flamingo;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.Lumen;
using Velvivel.IC.RCNet.USB;
using Velvivel.IC.RCNet.Virgo;
using Velvivel.IC.RCNet.EluentPM;
using Velvivel.IC.RCNet.TTEditor;
using Debug = Velvivel.IC.RCNet.Helper.Debug;
using UnifiedControlSequenceLockEventHandler = Agilent.RapidControl.SequenceInterfaces.UnifiedControlSequenceLockEventHandler;

namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// Unified control interface for RapidControl - maps the IRCUnifiedControl* Rapid Control interfaces to our
    /// control drivers
    /// </summary>
    internal class UnifiedControlIF : IRCUnifiedControlBasicStates, IRCUnifiedControlBasicStateInfoEvents,
        IRCIFBase, IRCUnifiedControlDeviceActivityState,
        IRCUnifiedControlDeviceGroupRuntime, IRCUnifiedControlIFBase, IRCUnifiedControlIFBaseEvents,
        IRCUnifiedControlDeviceControl, IRCUnifiedControlDeviceStatus, IRCUnifiedControlExtendRun,
        IRCUnifiedControlGetConfig, IRCUnifiedControlMethodUpload, IRCUnifiedControlRun,
        IRCUnifiedControlBasicRunStatesEvents, IRCUnifiedControlMonitorTrace,
        IRCUnifiedControlFullSequence, IRCUnifiedControlAutosampler, IRCUnifiedControlChromTraces,
        IRCUnifiedControlPreSequencePhase, IRCUnifiedControlPostSequencePhase, IRCUnifiedControlPretreatUpload,
        IRCUnifiedControlResourcesProvider, IRCUnifiedControlIFSampleExtension, IRCAutoConfigControlIF,
        IRCAutoConfigControlIFBaseEvents, IRCPostAutoConfigIF, IRCUnifiedDirectDeviceCommunication,
        IRCUnifiedControlFullSequenceDownloadEvents, IRCUnifiedControlAnalyticalResults,
        IRCUnifiedControlUVSpectrumTraces, IRCUnifiedControlAuxTraces, IRCUnifiedControlSpectraMonitorTrace,
        IRCUnifiedControlSampleContainerDevice, IRCUnifiedControlSampleContainerDeviceEvents, IDisposable
    {
        /// <summary>
        /// Information on the sample line that the instrument has locked.
        /// </summary>
        public event UnifiedControlSequenceLockEventHandler sequenceLock =
            delegate { };

        /// <summary>
        /// SetConfigSettings invokes this once per subscriber before it parses the configuration.
        /// The empty-delegate initializer, shared by most events here, means raising the event
        /// never meets a null field.
        /// </summary>
        public event UnifiedDirectDeviceCommunicationEventHandler Callback = delegate { };

        /// <summary>
        /// Notification from a controller driver about some event or condition that has occurred in the device.
        /// </summary>
        public event UnifiedDeviceNotificationEventHandler DeviceNotification = delegate { };

        /// <summary>
        /// Driver request event.
        /// </summary>
        public event DriverRequestEventHandler driverRequest = delegate { };

        /// <summary>
        /// Driver request event.
        /// </summary>
        public event UnifiedDriverRequestEventHandler DriverRequest = delegate { };

        /// <summary>
        /// Event to report an error or warning from any device.
        /// </summary>
        public event UnifiedLogErrorEventHandler LogError = delegate { };

        /// <summary>
        /// Event to report that a device has changed its connection state. 
        /// </summary>
        public event UnifiedConnectionStateEventHandler SetDeviceConnectionState = delegate { };

        /// <summary>
        /// Event to report that a device has changed its error state. 
        /// </summary>
        public event UnifiedErrorStateEventHandler SetDeviceErrorState = delegate { };

        /// <summary>
        /// Event to report that a device has changed its Ready state. 
        /// </summary>
        public event UnifiedReadyStateEventHandler SetDeviceReadyState = delegate { };

        /// <summary>
        /// Event to report that a device state has changed during a run. 
        /// </summary>
        /// <remarks>
        /// Events are listed above in  order of their occurrence and cannot be changed. <c>SetDeviceRunState</c> is 
        /// repeated for each selected step.
        /// </remarks>
        /// <example>
        /// <list type="table">
        /// <item><term>Event</term><description>Data</description></item>
        /// <item><term>SetDeviceRunState</term><description>Preconditioning</description></item>
        /// <item><term>SetDeviceRunState</term><description>Equilibrating</description></item>
        /// <item><term>SetDeviceRunState</term><description>Ready</description></item>
        /// <item><term>SetDeviceRunState</term><description>Injecting</description></item>
        /// <item><term>SetDeviceRunState</term><description>Ready</description></item>
        /// <item><term>Repeat above for each selected step</term></item>
        /// </list>
        /// </example>
        public event UnifiedRunStateEventHandler SetDeviceRunState = delegate { };

        /// <summary>
        /// Unified event for primary and secondary error messages from any device.
        /// </summary>
        public event UnifiedStateInfoChangedEventHandler StateInfoChanged = delegate { };


        /// <summary>
        /// Dictionary holding references to the available controller drivers. The key is the device number of the device 
        /// defined in the RT sequence. If the device is not present in the RT sequence, there should be no driver.
        /// </summary>
        private ConcurrentDictionary<int, DeviceControl> deviceControlDictionary;

        /// <summary>
        /// Guards lazy creation of deviceControlDictionary in AddInstrumentControl. It also
        /// serializes the event-wiring and initialization passes in CheckAndWaitForUSBDevices
        /// against the unhooking pass in TerminateDevice, so a terminate request waits until an
        /// initialization pass already inside the lock has finished, pauses included.
        /// </summary>
        private readonly object deviceControlDictionaryLock = new object();
        /// <summary>
        /// AddInstrumentControl compares the parsed deviceID with these driver identifiers. Each
        /// one picks which ControlIF class is created and which DeviceTypeEnum value is recorded.
        /// An identifier that matches none of them produces no driver and no dictionary entry.
        /// </summary>
        private readonly Guid flamingoGuid = new Guid("{27C61BC6-86DC-4800-A796-E0DD5B603F7B}");
        private readonly Guid aliasGuid = new Guid("{2DABD1D5-BFE6-4227-81A9-27802547EE3E}");

        /// <summary>
        /// Receives each method through DownloadTimeProgramSettings and reports back through
        /// TimeProgramEngine_TimeProgramEngineNotification. The handler is attached once in the
        /// constructor, so every instance has exactly that one handler for its lifetime.
        /// </summary>
        private readonly TimeProgramEngine timeProgramEngine = new TimeProgramEngine();

        /// <summary>
        /// Matched the same way as the identifiers above. Supporting another driver kind needs a
        /// new identifier here and a matching branch in AddInstrumentControl, or its configuration
        /// is accepted but no driver is created.
        /// </summary>
        private readonly Guid virgoGuid = new Guid("{0456BB76-84CE-4C24-A33A-A8CE99F9595F}");
        private readonly Guid lumenGuid = new Guid("{1FB9AF1F-1689-4C13-9C86-86CD486E59AB}");
        private readonly Guid eluentPMGuid = new Guid("{7FF04027-0A02-428A-90F9-945FCCC460E5}");

        /// <summary>
        /// Used as a once-per-run flag, not as something to block on. InitializeDeviceForRun resets
        /// it. Whichever of PerformInjection or StartRun first finds it unset with WaitOne(0) sets
        /// it and starts the engine, so the later caller skips the start.
        /// </summary>
        private readonly ManualResetEvent timeProgramStarted = new ManualResetEvent(false);

        /// <summary>
        /// Holds the parsed configuration per device number. SetConfigSettings fills it, and
        /// CheckAndWaitForUSBDevices reads it to know which modules must appear on USB.
        /// Dictionary.Add throws for a repeated device number, and SetConfigSettings catches that
        /// and only logs it.
        /// </summary>
        private readonly Dictionary<int, ConfigurationObject> configurationList =
            new Dictionary<int, ConfigurationObject>();

        /// <summary>
        /// Milliseconds the USB check waits on the terminate event between rounds. A module that
        /// stays missing is therefore reported again about every 20 seconds until it appears or
        /// TerminateDevice runs.
        /// </summary>
        private const int WaitForModulesDelay = 20000;
        /// <summary>
        /// Only TerminateDevice sets this, and nothing resets it. Once it is set, any later USB
        /// waiting loop also ends at its first pause.
        /// </summary>
        private readonly ManualResetEvent terminate = new ManualResetEvent(false);
        /// <summary>
        /// Shared by every time program action run through ExecuteTask. It is disposed and replaced
        /// when the engine reports Initialized, and cancelled when the engine reports Cancelled.
        /// The action lambdas read this field when they run, not when they are built.
        /// </summary>
        private CancellationTokenSource timeProgramCancellationTokenSource = new CancellationTokenSource();

        /// <summary>
        /// Constructor
        /// </summary>
        public UnifiedControlIF()
        {
            // Subscribing here ties engine notifications to this instance. Nothing in the class
            // removes this handler again, including Dispose and TerminateDevice.
            timeProgramEngine.TimeProgramEngineNotification += new TimeProgramEngineEventHandler(TimeProgramEngine_TimeProgramEngineNotification);
        }

        /// <summary>
        /// Abort the current run of each subordinate device.
        /// </summary>
        public void AbortRun()
        {
            // The engine is stopped before any driver is aborted. Only drivers implementing
            // IRCControlRun receive the abort, because the as-cast yields null for the others and
            // the null-conditional call skips them.
            Helper.Debug.Log(1, string.Empty);

            timeProgramEngine?.Stop();

            // Like every broadcast in this class, this foreach needs deviceControlDictionary to
            // exist. The first SetConfigSettings call creates it; before that the loop throws
            // NullReferenceException.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                (device.Value.ControlIF as IRCControlRun)?.AbortRun();
            }
        }

        /// <summary>
        /// Tell all instruments to turn off their data collection.
        /// </summary>
        /// <remarks>
        /// This method is called when all instruments in a run complete their required 
        /// acquisition. This is done so instruments with longer acquisition times do not 
        /// needlessly collect data. This method is also called by some Mass Spectrometers
        /// when they have detected a problam that requires the system to be stopped.
        /// </remarks>
        public void AcquisitionIsComplete()
        {
            Helper.Debug.Log(1, string.Empty);
            // Every driver implementing IRCControlRun is told, in the dictionary's enumeration
            // order. There is no catch here, so an exception from one driver stops the loop and
            // reaches the host.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                (device.Value.ControlIF as IRCControlRun)?.AcquisitionIsComplete();
            }
        }

        /// <summary>
        /// The call goes through only when the addressed driver implements IRCControlFullSequence.
        /// An unknown device number, a dictionary not yet created or another driver class all leave
        /// a null after the cast, and the call is dropped without any log or error.
        /// </summary>
        public void AddMethodSettings(int deviceNum, int idMethod, string xmlSettings, string methodName)
        {
            // The full settings XML goes into the debug log, so each log entry grows with the size
            // of the method.
            Helper.Debug.Log(1,string.Format("deviceNum={0}, idMethod={1},xmlSettings={2},methodName={3}",
                deviceNum, idMethod, xmlSettings, methodName));

            (GetInstrumentControl(deviceNum) as IRCControlFullSequence)
                ?.AddMethodSettings(idMethod, xmlSettings, methodName);
        }

        /// <summary>
        /// Routed exactly like AddMethodSettings, but for pretreatment settings identified by
        /// idPretreat.
        /// </summary>
        public void AddPretreatSettings(int deviceNum, int idPretreat, string xmlSettings,
            string pretreatName)
        {
            Helper.Debug.Log(1,string.Format("deviceNum={0}, idPretreat={1},xmlSettings={2},pretreatName={3}",
                deviceNum, idPretreat, xmlSettings, pretreatName));

            (GetInstrumentControl(deviceNum) as IRCControlFullSequence)
                ?.AddPretreatSettings(idPretreat, xmlSettings, pretreatName);
        }

        public eBeginSequenceUpdateResult BeginSequenceUpdate(int deviceNum, int nStartLineNumber)
        {
            Helper.Debug.Log(1,
                string.Format("deviceNum={0}, nStartLineNumber={1}", deviceNum, nStartLineNumber));

            // The null-conditional call yields a nullable result. GetValueOrDefault turns "no
            // IRCControlFullSequence driver answered" into the enum's default zero value instead
            // of null.
            return ((GetInstrumentControl(deviceNum) as IRCControlFullSequence)
                ?.BeginSequenceUpdate(nStartLineNumber)).GetValueOrDefault();
        }

        public void Dispose()
        {
            Helper.Debug.Log(1, string.Empty);

            // Only drivers implementing ICustomControl are disposed. The dictionary keeps its
            // entries afterwards, so later lookups still find the disposed driver objects.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                (device.Value.ControlIF as ICustomControl)?.Dispose();
            }
        }

        /// <summary>
        /// The direct control XML goes to the addressed IRCControlDeviceControl driver. Unlike
        /// DoRequestResponse, there is no reply path back to the host.
        /// </summary>
        public void DoDirectControl(int deviceNum, string xmlDirectInfo)
        {
            Helper.Debug.Log(1,
                string.Format("deviceNum={0}, xmlDirectInfo={1}", deviceNum, xmlDirectInfo));

            (GetInstrumentControl(deviceNum) as IRCControlDeviceControl)?.DoDirectControl(xmlDirectInfo);
        }

        public void DoRequestResponse(int deviceNum, string xmlRequest, out string xmlResponse)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, xmlRequest={1}", deviceNum, xmlRequest));

            // An out parameter must be assigned on every path. The host therefore gets empty text
            // when no driver handles the request, and otherwise the driver's own value replaces
            // it.
            xmlResponse = string.Empty;
            (GetInstrumentControl(deviceNum) as IRCControlDeviceControl)?.DoRequestResponse(xmlRequest,
                out xmlResponse);
        }

        /// <summary>
        /// Sends config XML to an already created device-control driver. This is separate from
        /// SetConfigSettings, which creates the driver in the first place.
        /// </summary>
        public void DownloadConfigSettings(int deviceNum, string xmlConfigSettings)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, xmlConfigSettings={1}", deviceNum,
                xmlConfigSettings));

            (GetInstrumentControl(deviceNum) as IRCControlDeviceControl)
                ?.DownloadConfigSettings(xmlConfigSettings);
        }

        /// <summary>
        /// Only a driver implementing IRCControlAutosampler at this device number receives the
        /// pretreatment XML.
        /// </summary>
        public void DownloadPretreatSettings(int deviceNum, string xmlPretreat)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, xmlPretreat={1}", deviceNum, xmlPretreat));

            (GetInstrumentControl(deviceNum) as IRCControlAutosampler)?.DownloadPretreatSettings(
                xmlPretreat);
        }

        /// <summary>
        /// Download a partial or full predefined sequence to a device.
        /// </summary>
        /// <param name="deviceNum">Device nummer being addressed</param>
        /// <param name="sequence">Sequence header information and sequence lines</param>
        public void DownloadSequence(int deviceNum, IRCSequence sequence)
        {
            Helper.Debug.Log(1,
                string.Format("deviceNum={0}", deviceNum));
            // The sequence header and lines are logged through Misc.LogSequenceInfo before being
            // forwarded to an IRCControlFullSequence driver.
            Misc.LogSequenceInfo(1, sequence);

            (GetInstrumentControl(deviceNum) as IRCControlFullSequence)?.DownloadSequence(sequence);
        }

        public void DownloadSettings(int deviceNum, string xmlMethod, IRCDownloadInfo downloadInfo)
        {
            // downloadInfo is dereferenced while building this log line, so it must not be null.
            // The driver receives the method before the time program engine does.
            Helper.Debug.Log(1,
                string.Format(
                    "deviceNum={0}, xmlMethod={1}, downloadInfo.DownloadOnly={2}, downloadInfo.InjectionLocation={3}",
                    deviceNum, xmlMethod, downloadInfo.DownloadOnly, downloadInfo.InjectionLocation));

            (GetInstrumentControl(deviceNum) as IRCControlRun)?.DownloadSettings(xmlMethod, downloadInfo);

            // Runs on every download, even when no IRCControlRun driver exists at this number. An
            // unknown number then reaches the engine with DeviceType.UnKnown and zero
            // capabilities.
            DownloadTimeProgramSettings(deviceNum, xmlMethod, downloadInfo);
        }

        public void EndFullSequenceMode(int deviceNum, ESequenceModeEndReason reason)
        {
            // reason.ToString() writes the enum member name into the log rather than its numeric
            // value.
            Helper.Debug.Log(1, string.Format("deviceNum={0}, reason={1}", deviceNum, reason.ToString()));

            (GetInstrumentControl(deviceNum) as IRCControlFullSequence)?.EndFullSequenceMode(reason);
        }

        /// <summary>
        /// Ends a sequence update begun with BeginSequenceUpdate on the same IRCControlFullSequence
        /// driver, if one exists at that number.
        /// </summary>
        public void EndSequenceUpdate(int deviceNum)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}", deviceNum));

            (GetInstrumentControl(deviceNum) as IRCControlFullSequence)?.EndSequenceUpdate();
        }

        public string Execute(int deviceNum, string settings)
        {
            // Both arguments are ignored, and empty text is returned without asking any driver.
            return string.Empty;
        }

        public void ExtendRun(int deviceNum, double extendTime)
        {
            // extendTime goes unchanged to an IRCControlExtendRun driver. No unit conversion or
            // range check happens here.
            Helper.Debug.Log(1, string.Format("deviceNum={0}, extendTime={1}", deviceNum, extendTime));

            (GetInstrumentControl(deviceNum) as IRCControlExtendRun)?.ExtendRun(extendTime);
        }

        public void GetAuxTraceData(int deviceNum, int traceNumber, out double[] time, out double[] data,
            out IRCAuxTraceDataInfo traceDataInfo)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, traceNumber={1}", deviceNum, traceNumber));

            // Empty arrays and a null info are what the host receives when no IRCControlAuxTraces
            // driver handles the trace number. A driver's out values overwrite these defaults.
            time = new double[0];
            data = new double[0];
            traceDataInfo = null;
            (GetInstrumentControl(deviceNum) as IRCControlAuxTraces)
                ?.GetAuxTraceData(traceNumber, out time, out data, out traceDataInfo);
        }

        public IRCBasicStateInfos GetBasicStateInfos(int nDeviceNum)
        {
            Helper.Debug.Log(1, string.Format("nDeviceNum={0}", nDeviceNum));

            // Returns null when the addressed driver is missing or lacks IRCControlBasicStates, so
            // the host must accept a null result.
            return (GetInstrumentControl(nDeviceNum) as IRCControlBasicStates)?.GetBasicStateInfos();
        }

        public IRCBasicStates GetBasicStates(int nDeviceNum)
        {
            Helper.Debug.Log(1, string.Format("nDeviceNum={0}", nDeviceNum));

            // Same null-on-missing rule as GetBasicStateInfos, for the basic states themselves.
            return (GetInstrumentControl(nDeviceNum) as IRCControlBasicStates)?.GetBasicStates();
        }

        public void GetChromTraceData(int deviceNum, int traceNumber,
            out double[] time,
            out double[] chromData, out IRCChromTraceDataInfo traceDataInfo)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, traceNumber={1}", deviceNum, traceNumber));
            time = new double[0];
            chromData = new double[0];
            traceDataInfo = null;

            (GetInstrumentControl(deviceNum) as IRCControlChromTraces)
                ?.GetChromTraceData(traceNumber, out time, out chromData, out traceDataInfo);

            // Logs one line per sample, so a trace of 1000 points writes 1000 lines. Indexing
            // chromData with time's indices assumes the driver returns arrays of equal length; a
            // shorter chromData throws IndexOutOfRangeException.
            for (int i = 0; i < time.Length; i++)
            {
                Helper.Debug.Log(1,
                    string.Format("time[{0}]={1}, chromData[{2}]={3}", i, time[i], i, chromData[i]));
            }
        }

        public void GetChromTraceDataStartOffset(int deviceNum, int traceNumber, out double offsetTime)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, traceNumber={1}", deviceNum, traceNumber));
            // offsetTime stays 0 when no chromatogram driver answers for this device.
            offsetTime = 0;

            (GetInstrumentControl(deviceNum) as IRCControlChromTraces)
                ?.GetChromTraceDataStartOffset(traceNumber, out offsetTime);
        }

        public void GetConfigSettings(int deviceNum, out string xmlConfig)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}", deviceNum));

            // Starts as null, not empty text. The host therefore sees a null config when nothing
            // answers, unlike UploadSettings, which defaults to empty text.
            xmlConfig = null;
            (GetInstrumentControl(deviceNum) as IRCControlGetConfig)?.GetConfigSettings(out xmlConfig);
        }

        public void GetDeviceInformation(out string[] deviceID, out string[] autoConfigSettings)
        {
            deviceID = new string[0];
            autoConfigSettings = new string[0];
            Helper.Debug.Log(1, string.Empty);

            // Each driver implementing IRCAutoConfigControlIF overwrites both out arrays in turn,
            // so the last one enumerated wins. With two such drivers, only the second one's IDs
            // and settings reach the host; with none, both arrays stay empty.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                (device.Value.ControlIF as IRCAutoConfigControlIF)?.GetDeviceInformation(out deviceID,
                    out autoConfigSettings);
            }
        }

        public void GetDeviceStatus(int deviceNum, out string xmlStatus)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}", deviceNum));
            // Unlike the silent forwarders, a missing status driver is logged as a warning and
            // xmlStatus stays empty. Any driver exception is logged with its full text and
            // rethrown to the host.
            try
            {
                xmlStatus = string.Empty;
                IRCControlDeviceStatus controlIF = GetInstrumentControl(deviceNum) as IRCControlDeviceStatus;
                if (controlIF != null)
                {
                    controlIF.GetDeviceStatus(out xmlStatus);
                }
                else
                {
                    Helper.Debug.LogWarning(1, "controlIF == null");
                }
            }
            catch (Exception ex)
            {
                Helper.Debug.LogError(1, string.Format("{0}", ex));
                throw;
            }
        }

        public void GetMonitorTraceData(int deviceNum, int traceNumber,
            out IRCMonitorTraceDataInfo signalInfo,
            out double[] time, out double[] data)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, traceNumber={1}", deviceNum, traceNumber));

            // The defaults are assigned before the driver call, so the out parameters are set even
            // if the driver throws. The exception is logged in full and rethrown for the host to
            // handle.
            try
            {
                signalInfo = null;
                time = new double[0];
                data = new double[0];
                (GetInstrumentControl(deviceNum) as IRCControlMonitorTrace)?.GetMonitorTraceData(traceNumber,
                    out signalInfo, out time, out data);
            }
            catch (Exception ex)
            {
                Helper.Debug.LogError(1, string.Format("{0}", ex));
                throw;
            }
        }

        public void GetResourceInterface(int deviceNum, string identifier, out IRCResources resources)
        {
            Helper.Debug.Log(1,
                string.Format("deviceNum={0}, identifier={1}", deviceNum, identifier));

            // resources stays null unless an IRCResourcesProvider driver supplies one for the
            // identifier.
            resources = null;
            (GetInstrumentControl(deviceNum) as IRCResourcesProvider)?.GetResourceInterface(identifier,
                out resources);
        }

        /// <summary>
        /// USB Check
        /// Check to see if all configured devices are connected. Loop checking every 20 seconds until all are
        /// connected or the device is terminated.
        /// </summary>
        private void CheckAndWaitForUSBDevices()
        {
            // This runs on a pool task started by InitializeDevice. Everything it raises,
            // including LogError and the driver initializations, therefore happens off the host's
            // calling thread.
            Helper.Debug.Log(1, string.Empty);
            try
            {

                // A single USBCommunication instance serves every polling round.
                USBCommunication com = new USBCommunication();

                bool connecting;
                do
                {
                    Helper.Debug.Log(1, "Starting check of USB Devices against configured modules");
                    // The device list is fetched fresh each round, so modules plugged in during
                    // the wait are found on the next round.
                    List<USBDevice> devices = com.GetUSBDevices();
                    // Each round starts out assuming success; any configured module without a USB
                    // match clears the flag.
                    connecting = true;
                    foreach (KeyValuePair<int, ConfigurationObject> configurationObject in configurationList)
                    {
                        // A match needs the same DeviceType and serial numbers that are equal
                        // after their leading zeros are removed. For example, a configured
                        // "000123" matches a reported "123".
                        if (!(devices.Exists(dev =>
                            dev.DeviceType == configurationObject.Value.DeviceType
                            && (dev.SerialNumber.TrimStart('0') ==
                                configurationObject.Value.SerialNumber.TrimStart('0')))))
                        {
                            // Leading zeros are also stripped for the message text. The message is
                            // logged as a warning and raised through LogError with
                            // eConnectionError against the configuration's device number, once per
                            // missing module per round.
                            string instrumentType = configurationObject.Value.TypeId.TrimStart('0');
                            string serialNumber = configurationObject.Value.SerialNumber.TrimStart('0');
                            string logMsg = "Module of type " + instrumentType + " and serial number " +
                                            serialNumber + " is not connected";
                            Helper.Debug.LogWarning(1, logMsg);
                            LogError(configurationObject.Key, ELogErrorCodes.eConnectionError, logMsg, logMsg);
                            connecting = false;
                        }
                    }

                    // The loop pauses only when something is missing. WaitOne returns true as soon
                    // as TerminateDevice sets terminate, which breaks out with connecting still
                    // false. Otherwise it times out after 20000 ms and the check repeats.
                    if (!connecting && terminate.WaitOne(WaitForModulesDelay))
                    {
                        break;
                    }
                } while (!connecting);

                // connecting is true here only when every configured module was found. A terminate
                // during the wait takes the else branch, and no driver is wired or initialized.
                if (connecting)
                {
                    Helper.Debug.Log(1, "All modules are connected");

                    //Initialize device with 858, so other instruments are waiting until the 858 calibration is done
                    lock (deviceControlDictionaryLock)
                    {
                        // Holding deviceControlDictionaryLock for both passes keeps
                        // TerminateDevice from unhooking handlers while they are being attached.
                        Helper.Debug.Log(1, "Calling InitializeDevice on 858");
                        foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
                        {

                            ICustomEvents controlIF = device.Value.ControlIF as ICustomEvents;
                            // Only drivers implementing ICustomEvents are wired and initialized.
                            // The later cast to IRCControlRun assumes such drivers implement it
                            // too; an InvalidCastException would end the method through the catch
                            // below.
                            if (controlIF != null && device.Value.DeviceType == DeviceControl.DeviceTypeEnum.Flamingo)
                            {
                                // Each custom driver event is hooked to a handler that raises the
                                // matching unified event with the device number. TerminateDevice
                                // removes the same set of handlers, so any handler added here must
                                // also be removed there.
                                controlIF.CustomDriverRequest +=
                                    new CustomDriverRequestEventHandler(ControlInterface_DriverRequest);
                                controlIF.CustomDeviceNotification +=
                                    new CustomDeviceNotificationEventHandler(VirgoControlInterface_DeviceNotification);
                                controlIF.CustomLogError +=
                                    new CustomLogErrorEventHandler(ControlInterface_LogError);
                                controlIF.CustomSetDeviceConnectionState +=
                                    new CustomConnectionStateEventHandler(
                                        ControlInterface_SetDeviceConnectionState);
                                controlIF.CustomSetDeviceErrorState +=
                                    new CustomErrorStateEventHandler(ControlInterface_SetDeviceErrorState);
                                controlIF.CustomErrorMessageState +=
                                    new CustomErrorMessageStateEventHandler(ControlInterface_CustomErrorMessageState);
                                controlIF.CustomSetDeviceReadyState +=
                                    new CustomReadyStateEventHandler(ControlInterface_SetDeviceReadyState);
                                controlIF.CustomSetDeviceRunState +=
                                    new CustomRunStateEventHandler(ControlInterface_SetDeviceRunState);
                                controlIF.CustomSequenceLock +=
                                    new CustomSequenceLockEventHandler(ControlInterface_SequenceLock);
                                controlIF.RequestTurnOffComponents +=
                                    new TurnOffComponentsEventHandler(ControlInterface_RequestTurnOffComponents);
                                // Lets the driver report time program entry states back to the
                                // engine through ControlInterface_SetTimeProgramEvent.
                                controlIF.SetTimeProgramEvent += new SetTimeProgramEventHandler(ControlInterface_SetTimeProgramEvent);

                                ((IRCControlRun)controlIF).InitializeDevice();
                                // Pauses 5000 ms after each Flamingo driver, still holding the
                                // lock, before the next one and before the second pass. With two
                                // such drivers, the other drivers start at least 10 seconds later.
                                Thread.Sleep(5000);
                            }
                        }

                        Helper.Debug.Log(1, "Calling InitializeDevice on all other instruments");
                        // The second pass repeats the same wiring and initialization for every
                        // driver that is not Flamingo, without any pause.
                        foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
                        {

                            ICustomEvents controlIF = device.Value.ControlIF as ICustomEvents;
                            if (controlIF != null && device.Value.DeviceType != DeviceControl.DeviceTypeEnum.Flamingo)
                            {
                                controlIF.CustomDriverRequest +=
                                    new CustomDriverRequestEventHandler(ControlInterface_DriverRequest);
                                controlIF.CustomDeviceNotification +=
                                    new CustomDeviceNotificationEventHandler(VirgoControlInterface_DeviceNotification);
                                controlIF.CustomLogError +=
                                    new CustomLogErrorEventHandler(ControlInterface_LogError);
                                controlIF.CustomSetDeviceConnectionState +=
                                    new CustomConnectionStateEventHandler(
                                        ControlInterface_SetDeviceConnectionState);
                                controlIF.CustomSetDeviceErrorState +=
                                    new CustomErrorStateEventHandler(ControlInterface_SetDeviceErrorState);
                                controlIF.CustomErrorMessageState +=
                                    new CustomErrorMessageStateEventHandler(ControlInterface_CustomErrorMessageState);
                                controlIF.CustomSetDeviceReadyState +=
                                    new CustomReadyStateEventHandler(ControlInterface_SetDeviceReadyState);
                                controlIF.CustomSetDeviceRunState +=
                                    new CustomRunStateEventHandler(ControlInterface_SetDeviceRunState);
                                controlIF.CustomSequenceLock +=
                                    new CustomSequenceLockEventHandler(ControlInterface_SequenceLock);
                                controlIF.RequestTurnOffComponents +=
                                    new TurnOffComponentsEventHandler(ControlInterface_RequestTurnOffComponents);
                                controlIF.SetTimeProgramEvent += new SetTimeProgramEventHandler(ControlInterface_SetTimeProgramEvent);

                                ((IRCControlRun)controlIF).InitializeDevice();
                            }
                        }
                    }

                    // Runs once after all drivers are initialized, outside the lock, as a
                    // round-trip check of the host's DriverRequest subscription.
                    TestDriverRequest();
                }
                else
                {
                    // Reached only when the terminate event ended the wait before every module was
                    // found.
                    Helper.Debug.Log(1, "Thread was interrupted");
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the rethrow ends the pool task with that
                // exception instead of reaching the host's InitializeDevice call.
                Helper.Debug.LogError(1, ex.Message);
                throw;
            }
        }

        private void ControlInterface_SetTimeProgramEvent(string name, TimeProgramEntry.EventState state)
        {
            // Passes a driver's state report for the named time program entry unchanged to the
            // engine.
            timeProgramEngine?.SetTimeProgramEntryState(name, state);
        }

        public void InitializeDevice()
        {
            Helper.Debug.Log(1, string.Empty);

            // If no driver has been created yet, the background check is not started, so no USB
            // wait or driver initialization happens.
            if (deviceControlDictionary != null)
            {
                // The USB check runs on a thread pool task and this method returns right away. The
                // host learns of progress only through the events raised along the way.
                Task task = Task.Factory.StartNew(CheckAndWaitForUSBDevices);

                if (task.IsFaulted)
                {
                    Helper.Debug.LogError(1, task.Exception?.Message);
                }
            }

            Helper.Debug.Log(1, "end");
        }

        public void InitializeDeviceForPostSequencePhase()
        {
            Helper.Debug.Log(1, string.Empty);

            // Each driver implementing IRCControlPostSequencePhase starts its own post-sequence
            // preparation; others are skipped by the cast.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                (device.Value.ControlIF as IRCControlPostSequencePhase)?.InitializeDeviceForPostSequencePhase();
            }
        }

        public void InitializeDeviceForPreSequencePhase()
        {
            Helper.Debug.Log(1, string.Empty);

            // Mirrors the post-sequence broadcast for IRCControlPreSequencePhase drivers.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                (device.Value.ControlIF as IRCControlPreSequencePhase)?.InitializeDeviceForPreSequencePhase();
            }
        }

        public void InitializeDeviceForRun(IRCInitializeDeviceFlags flags)
        {
            // flags is dereferenced while logging, so it must not be null.
            Helper.Debug.Log(1,
                string.Format("flags.BaselineCheck={0}, flags.Preview={1}, flags.Shutdown={2}",
                    flags.BaselineCheck, flags.Preview, flags.Shutdown));

            // The engine is re-initialized and the once-per-run start flag cleared before the
            // drivers are prepared. The next PerformInjection or StartRun therefore starts the
            // time program again.
            timeProgramEngine?.Initialize();
            timeProgramStarted.Reset();

            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                (device.Value.ControlIF as IRCControlRun)?.InitializeDeviceForRun(flags);
            }
        }

        public bool IsAutoConfigResolutionNeeded(string[] deviceID, string[] autoConfigSettings)
        {
            Helper.Debug.Log(1, string.Empty);

            // Returns true at the first driver that answers true, without asking the rest. Returns
            // false when no driver implements IRCPostAutoConfigIF or all of them answer false.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCPostAutoConfigIF controlIF = device.Value.ControlIF as IRCPostAutoConfigIF;
                if (controlIF != null)
                {
                    bool result = controlIF.IsAutoConfigResolutionNeeded(deviceID, autoConfigSettings);
                    if (result)
                        return true;
                }
            }

            return false;
        }

        public bool IsDeviceInitializedForPostSequencePhase()
        {
            Helper.Debug.Log(1, string.Empty);

            // All drivers must agree: the result is false at the first implementing driver not yet
            // initialized. Drivers without the interface, and an empty dictionary, count as
            // initialized.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlPostSequencePhase controlIF = device.Value.ControlIF as IRCControlPostSequencePhase;
                if (controlIF != null && !controlIF.IsDeviceInitializedForPostSequencePhase())
                {
                    return false;
                }
            }

            return true;
        }

        public bool IsDeviceInitializedForPreSequencePhase()
        {
            Helper.Debug.Log(1, string.Empty);

            // Applies the same all-drivers rule as the post-sequence check, to
            // IRCControlPreSequencePhase.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlPreSequencePhase controlIF = device.Value.ControlIF as IRCControlPreSequencePhase;
                if (controlIF != null && !controlIF.IsDeviceInitializedForPreSequencePhase())
                {
                    return false;
                }
            }

            return true;
        }

        public bool IsDeviceInitializedForRun()
        {
            // Each implementing driver's answer is logged, and the first false is returned. With
            // drivers answering true then false, both answers are logged and the result is false.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlRun controlIF = device.Value.ControlIF as IRCControlRun;
                if (controlIF != null)
                {
                    bool isInitializedForRun = controlIF.IsDeviceInitializedForRun();
                    Helper.Debug.Log(1, string.Format("{0}", isInitializedForRun));
                    if (!isInitializedForRun)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public EDeviceReadyForInjection IsDeviceReadyForInjection()
        {
            Debug.Log(1, string.Empty);
            EDeviceReadyForInjection result = EDeviceReadyForInjection.eNotInitialized;
            try
            {
                foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
                {
                    IRCControlRun controlIF = device.Value.ControlIF as IRCControlRun;
                    if (controlIF != null)
                    {
                        EDeviceReadyForInjection answer = controlIF.IsDeviceReadyForInjection();
                        // Drivers are asked in dictionary order. Answers of eNotInitialized are
                        // skipped, and the first not-ready answer is returned without asking the
                        // rest; otherwise the last ready answer is. With no drivers, or all
                        // answering eNotInitialized, the result is eNotInitialized.
                        if (answer != EDeviceReadyForInjection.eNotInitialized)
                        {
                            result = answer;
                            if (result == EDeviceReadyForInjection.eDeviceNotReady || result == EDeviceReadyForInjection.DEVICE_NOT_READY_FOR_INJECTION || result == EDeviceReadyForInjection.eNotReady)
                            {
                                break;
                            }
                        }
                    }
                }

                // The chosen answer is logged before returning. An exception from any driver is
                // logged in full and rethrown instead.
                Helper.Debug.Log(1, string.Format("result={0}", result));
            }
            catch (Exception ex)
            {
                Helper.Debug.LogError(1, string.Format("{0}", ex));
                throw;
            }

            return result;
        }

        public bool IsDeviceRunComplete()
        {
            Helper.Debug.Log(1, string.Empty);

            // A run counts as complete only when every IRCControlRun driver says so; the first
            // false stops the loop.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlRun controlIF = device.Value.ControlIF as IRCControlRun;
                if (controlIF != null)
                {
                    bool runComplete = controlIF.IsDeviceRunComplete();
                    if (runComplete == false)
                        return false;
                }
            }

            return true;
        }

        public bool IsPostSequencePhaseComplete()
        {
            Helper.Debug.Log(1, string.Empty);

            // The same all-drivers rule applies to post-sequence completion. Drivers without
            // IRCControlPostSequencePhase do not hold it back.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlPostSequencePhase controlIF = device.Value.ControlIF as IRCControlPostSequencePhase;
                if (controlIF != null)
                {
                    if (!controlIF.IsPostSequencePhaseComplete())
                        return false;
                }
            }
            return true;
        }

        public bool IsPreSequencePhaseComplete()
        {
            Helper.Debug.Log(1, string.Empty);

            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlPreSequencePhase controlIF = device.Value.ControlIF as IRCControlPreSequencePhase;
                if (controlIF != null)
                {
                    // Like IsPostSequencePhaseComplete, every driver implementing
                    // IRCControlPreSequencePhase must report completion.
                    if (!controlIF.IsPreSequencePhaseComplete())
                        return false;
                }
            }
            return true;
        }

        public void PerformInjection(IRCInjectionInfo injectInfo)
        {
            Helper.Debug.Log(1, string.Empty);

            // ok records whether every autosampler accepted the injection. Exceptions are caught
            // per driver, so a failure in one does not skip the others.
            bool ok = true;
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlAutosampler controlIF = device.Value.ControlIF as IRCControlAutosampler;
                if (controlIF != null)
                {
                    try
                    {
                        controlIF.PerformInjection(injectInfo);
                    }
                    catch (Exception ex)
                    {
                        Helper.Debug.LogError(1, string.Format("{0}", ex));
                        ok = false;
                    }
                }
            }

            // The time program starts here only after a clean injection, and only if StartRun has
            // not already started it this run. WaitOne(0) tests the flag without blocking.
            if (ok && !timeProgramStarted.WaitOne(0))
            {
                timeProgramStarted.Set();
                
                // A false return from Start is reported to the host as eUnspecError on device 0.
                // The message is built from empty parameter lists, and the injection itself is not
                // undone.
                if (!timeProgramEngine.Start())
                {
                    IList<IList<string>> executingParams = LogHelper.Instance.GetParamList();
                    IList<IList<string>> executionResultParameters = LogHelper.Instance.GetParamList();

                    string errorMessage = LogHelper.Instance.GetErrorMessage(
                        LogExecutionType.TimeProgram, LogActionType.TimeProgramCouldNotStart,
                        ExecutionState.failed,
                        executingParams, executionResultParameters);

                    LogError(0, ELogErrorCodes.eUnspecError, errorMessage,
                        errorMessage);
                }
            }

            // An autosampler that failed the injection fails the host's call, as the driver's own
            // call did.
            if (!ok)
            {
                throw new RCFatalException("PerformInjection failed");
            }
        }

        public void PerformPostSequencePhase()
        {
            Helper.Debug.Log(1, string.Empty);

            // Drivers are called in dictionary order. An exception from one driver stops the
            // remaining ones and reaches the host.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlPostSequencePhase controlIF = device.Value.ControlIF as IRCControlPostSequencePhase;
                if (controlIF != null)
                {
                    controlIF.PerformPostSequencePhase();
                }
            }
        }

        public void PerformPreSequencePhase()
        {
            Helper.Debug.Log(1, string.Empty);

            // Mirrors PerformPostSequencePhase for the pre-sequence phase, with the same ordering
            // and exception behaviour.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlPreSequencePhase controlIF = device.Value.ControlIF as IRCControlPreSequencePhase;
                if (controlIF != null)
                {
                    controlIF.PerformPreSequencePhase();
                }
            }
        }

        public void PerformPretreatInjection(IRCInjectionInfo injectInfo)
        {
            Helper.Debug.Log(1, string.Empty);

            // Unlike PerformInjection, exceptions are not caught per driver and the time program
            // is not started here.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlAutosampler controlIF = device.Value.ControlIF as IRCControlAutosampler;
                if (controlIF != null)
                {
                    controlIF.PerformPretreatInjection(injectInfo);
                }
            }
        }

        public int RequestLockedLineNumber(int deviceNum)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}", deviceNum));

            // Line number 0 is returned when no full-sequence driver answers.
            return (GetInstrumentControl(deviceNum) as IRCControlFullSequence)?.RequestLockedLineNumber() ?? 0;
        }

        /// <summary>
        /// Run has been triggered and is beginning
        /// </summary>
        /// <remarks>
        /// Rapid Control calls this method immediately before the run begins. This can be used by the sample changer to remove 
        /// the vial from the stir plate, or turn off the Vigil isolation valve.
        /// </remarks>
        public void RunHasBeenTriggered()
        {
            Helper.Debug.Log(1, string.Empty);

            // Every IRCControlRun driver is told in turn. There is no catch, so the first
            // exception ends the broadcast.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlRun controlIF = device.Value.ControlIF as IRCControlRun;
                if (controlIF != null)
                {
                    controlIF.RunHasBeenTriggered();
                }
            }
        }

        public void SetAutoConfigInfo(string xmlAutoConfigInfo)
        {
            Helper.Debug.Log(1, string.Empty);

            // The same auto-config XML goes to every driver implementing IRCAutoConfigControlIF.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCAutoConfigControlIF controlIF = device.Value.ControlIF as IRCAutoConfigControlIF;
                if (controlIF != null)
                {
                    controlIF.SetAutoConfigInfo(xmlAutoConfigInfo);
                }
            }
        }

        /// <summary>
        /// The trace number and run time are forwarded unchanged to the addressed aux-trace driver.
        /// </summary>
        public void SetCollectAuxTraceInfo(int deviceNum, int traceNum, double auxRunTime)
        {
            Helper.Debug.Log(1,
                string.Format("deviceNum={0}, traceNum={1}, auxRunTime= {2}", deviceNum, traceNum, auxRunTime));

            (GetInstrumentControl(deviceNum) as IRCControlAuxTraces)?.SetCollectAuxTraceInfo(traceNum, auxRunTime);
        }

        /// <summary>
        /// Set the Configuration for each sub device.
        /// </summary>
        /// <param name="deviceNum">Sub device</param>
        /// <param name="xmlConfigSettings">XML string contaning instrument and module information</param>
        public void SetConfigSettings(int deviceNum, string xmlConfigSettings)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, xmlConfigSettings={1}", deviceNum,
                xmlConfigSettings));
            try
            {
                // callbackSeq numbers the delegates only for the log. The invocation list includes
                // the empty delegate from the field initializer, so it is counted as well.
                int callbackSeq = 1;
                Delegate[] delegates = Callback.GetInvocationList();
                if (delegates.Length > 0)
                {
                    foreach (Delegate callbackDelegate in delegates)
                    {
                        Helper.Debug.Log(1,
                            string.Format("Calling Callback delegate {0}", callbackSeq++));
                        // DynamicInvoke calls each subscriber late-bound with the device number
                        // and a fixed text. A subscriber's exception arrives wrapped in
                        // TargetInvocationException and lands in the catch below, which skips the
                        // rest of the setup.
                        callbackDelegate.DynamicInvoke(deviceNum, "Call me back");
                    }
                }
                else
                {
                    Helper.Debug.LogWarning(1, "Callback.InvocationList is empty");
                }

                ConfigurationObject info;
                // SetXml reports failure through its return value. The RCFatalException thrown
                // here is caught and logged by the catch below, so the host's call returns
                // normally and no driver is created.
                if (!SerializableHelper.SetXml(out info, xmlConfigSettings))
                {
                    string msg =
                        "configuration settings are invalid. could not set the configuration settings";
                    Helper.Debug.LogError(1, msg);
                    throw new RCFatalException(msg);
                }

                // The configuration is recorded before the driver is created, so the USB check
                // expects this module even if AddInstrumentControl then returns null. A repeated
                // device number throws here, which skips driver creation.
                configurationList.Add(deviceNum, info);
                // The configuration's DeviceID is the identifier AddInstrumentControl matches to
                // pick the driver class.
                string deviceId = info.DeviceID;

                (AddInstrumentControl(deviceNum, deviceId) as IRCControlIFBase)
                    ?.SetConfigSettings(xmlConfigSettings);
                Helper.Debug.Log(1, "end");
            }
            catch (Exception ex)
            {
                // Only the message is logged. Every failure in this method, including
                // RCFatalException, ends here without reaching the host.
                Helper.Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        /// Set the communications state for each sub device
        /// </summary>
        /// <param name="deviceNum">Sub device</param>
        /// <param name="connectionInfo">Settings</param>
        public void SetConnectionInfo(int deviceNum, IRCConnectionInfo connectionInfo)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}", deviceNum));

            // The connection info is serialized only for the log. If serialization fails, a
            // placeholder is logged and the call is still forwarded.
            Helper.Debug.Log(1,
                SerializableHelper.GetXml(connectionInfo, out string serializedConnectionInfo)
                    ? string.Format("deviceNum={0}, connectionInfo={1}",
                        deviceNum, serializedConnectionInfo)
                    : string.Format("deviceNum={0}, connectionInfo=<cannot be serialized>", deviceNum));

            (GetInstrumentControl(deviceNum) as IRCControlIFBase)?.SetConnectionInfo(connectionInfo);
        }

        /// <summary>
        /// Set the activity state for each subordinate device.
        /// </summary>
        /// <param name="deviceNum">Sub device</param>
        /// <param name="eState">Activity state information for the device</param>
        public void SetDeviceActivityState(int deviceNum, ERCDeviceActivityState eState)
        {
            // Only the device number is logged. eState goes unchanged to an
            // IRCControlDeviceActivityState driver.
            Helper.Debug.Log(1, string.Format("deviceNum={0}", deviceNum));

            (GetInstrumentControl(deviceNum) as IRCControlDeviceActivityState)?.SetDeviceActivityState(
                eState);
        }

        public void SetDeviceRuntime(int nDeviceNum, double deviceRuntime)
        {
            // The runtime value is forwarded unchanged to an IRCControlDeviceGroupRuntime driver
            // at that number.
            Helper.Debug.Log(1,
                string.Format("deviceNum={0}, deviceRuntime={1}", nDeviceNum, deviceRuntime));

            (GetInstrumentControl(nDeviceNum) as IRCControlDeviceGroupRuntime)?.SetDeviceRuntime(
                deviceRuntime);
        }

        public void SetInstrumentInfo(string tempPath, string instID)
        {
            Helper.Debug.Log(1, "tempPath=" + tempPath + ", instID=" + instID);

            // Both values reach every IRCControlIFBase driver, so the dictionary must already
            // exist.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlIFBase controlIF = device.Value.ControlIF as IRCControlIFBase;
                if (controlIF != null)
                {
                    controlIF.SetInstrumentInfo(tempPath, instID);
                }
            }
        }

        public void SetSampleExtensionValues(int deviceNum, IRCKeyValue[] sampleExtensionValues)
        {
            // The key/value array is neither logged nor checked before it reaches an
            // IRCControlIFSampleExtension driver.
            Helper.Debug.Log(1, string.Format("deviceNum={0}", deviceNum));
            (GetInstrumentControl(deviceNum) as IRCControlIFSampleExtension)?.SetSampleExtensionValues(
                sampleExtensionValues);
        }

        public void StartFullSequenceMode(int deviceNum)
        {
            // Starts full sequence mode only on the addressed IRCControlFullSequence driver.
            Helper.Debug.Log(1, string.Format("deviceNum={0}", deviceNum));

            (GetInstrumentControl(deviceNum) as IRCControlFullSequence)?.StartFullSequenceMode();
        }

        public void StartRun()
        {
            Helper.Debug.Log(1, string.Empty);

            // Starts the time program if PerformInjection has not already done so this run. The
            // engine starts before any driver is told, and a failed start is reported but does not
            // stop the drivers from starting.
            if (!timeProgramStarted.WaitOne(0))
            {
                timeProgramStarted.Set();

                if (!timeProgramEngine.Start())
                {
                    IList<IList<string>> executingParams = LogHelper.Instance.GetParamList();
                    IList<IList<string>> executionResultParameters = LogHelper.Instance.GetParamList();

                    string errorMessage = LogHelper.Instance.GetErrorMessage(
                        LogExecutionType.TimeProgram, LogActionType.TimeProgramCouldNotStart,
                        ExecutionState.failed,
                        executingParams, executionResultParameters);

                    LogError(0, ELogErrorCodes.eUnspecError, errorMessage,
                        errorMessage);
                }
            }

            // After the engine step, each IRCControlIFBase driver starts its run in dictionary
            // order.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                IRCControlIFBase controlIF = device.Value.ControlIF as IRCControlIFBase;
                if (controlIF != null)
                {
                    controlIF.StartRun();
                }
            }
        }

        public void SystemIsReadyForRun()
        {
            Helper.Debug.Log(1, string.Empty);

            try
            {
                // Exceptions from any driver are logged in full and rethrown, so drivers after the
                // failing one are not told.
                foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
                {
                    IRCControlRun controlIF = device.Value.ControlIF as IRCControlRun;
                    if (controlIF != null)
                    {
                        controlIF.SystemIsReadyForRun();
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.Debug.LogError(1, string.Format("{0}", ex));
                throw;
            }
        }

        /// <summary>
        /// Rapid Control native call to terminate all devices.
        /// </summary>
        public void TerminateDevice()
        {
            Helper.Debug.Log(1, string.Empty);

            // terminate is set first, so a USB wait in progress ends within its current WaitOne
            // rather than after up to 20000 ms.
            terminate.Set();
            // The engine is stopped before any driver is terminated.
            timeProgramEngine?.Stop();
            // Waits here if CheckAndWaitForUSBDevices is still in its wiring passes, including the
            // 5000 ms pauses.
            lock (deviceControlDictionaryLock)
            {
                foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
                {
                    IRCControlRun controlIF = device.Value.ControlIF as IRCControlRun;
                    if (controlIF != null)
                    {
                        // Unhooking is nested inside the IRCControlRun check, so handlers are
                        // removed only from drivers that were also terminated.
                        controlIF.TerminateDevice();
                        ICustomEvents controlInterface = device.Value.ControlIF as ICustomEvents;
                        if (controlInterface != null)
                        {
                            // Each removal builds a new delegate from the same handler and target.
                            // Such delegates compare equal, so this detaches what the wiring
                            // passes attached.
                            controlInterface.CustomDriverRequest -=
                                new CustomDriverRequestEventHandler(ControlInterface_DriverRequest);
                            controlInterface.CustomDeviceNotification -=
                                new CustomDeviceNotificationEventHandler(VirgoControlInterface_DeviceNotification);
                            controlInterface.CustomLogError -= new CustomLogErrorEventHandler(ControlInterface_LogError);
                            controlInterface.CustomSetDeviceConnectionState -=
                                new CustomConnectionStateEventHandler(
                                    ControlInterface_SetDeviceConnectionState);
                            controlInterface.CustomErrorMessageState -=
                                new CustomErrorMessageStateEventHandler(
                                    ControlInterface_CustomErrorMessageState);
                            controlInterface.CustomSetDeviceErrorState -=
                                new CustomErrorStateEventHandler(ControlInterface_SetDeviceErrorState);
                            controlInterface.CustomSetDeviceReadyState -=
                                new CustomReadyStateEventHandler(ControlInterface_SetDeviceReadyState);
                            controlInterface.SetTimeProgramEvent -= new SetTimeProgramEventHandler(ControlInterface_SetTimeProgramEvent);
                            controlInterface.CustomSetDeviceRunState -=
                                new CustomRunStateEventHandler(ControlInterface_SetDeviceRunState);
                            controlInterface.CustomSequenceLock -=
                                new CustomSequenceLockEventHandler(ControlInterface_SequenceLock);
                            controlInterface.RequestTurnOffComponents -=
                                new TurnOffComponentsEventHandler(ControlInterface_RequestTurnOffComponents);
                        }
                    }
                }

                // Forces a full collection and waits for pending finalizers while still holding
                // the lock. The call therefore does not return before the finalizers queued by
                // then have run.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
        }

        /// <summary>
        /// Host requests to turn off components do nothing here. Driver-initiated requests go
        /// through ControlInterface_RequestTurnOffComponents instead.
        /// </summary>
        public void TurnOffComponents()
        {
        }

        public void UploadPretreatSettings(int deviceNum, out string xmlPretreat)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}", deviceNum));
            // Empty text is the default pretreatment XML when no IRCControlPretreatUpload driver
            // answers.
            xmlPretreat = string.Empty;
            (GetInstrumentControl(deviceNum) as IRCControlPretreatUpload)
                ?.UploadPretreatSettings(out xmlPretreat);
        }

        public void UploadSettings(int deviceNum, out string xmlMethod)
        {
            // Only an empty line is logged, not the device number. The method XML defaults to
            // empty text when no upload driver answers.
            Helper.Debug.Log(1, string.Empty);
            xmlMethod = string.Empty;
            (GetInstrumentControl(deviceNum) as IRCControlMethodUpload)?.UploadSettings(out xmlMethod);
        }

        private static void ParseConductivityDetectorParameters(List<TimeProgramEntryParameter> input, out int index)
        {
            // Takes the first parameter's value whatever its name. ["2"] gives 2, an empty list
            // gives 0, and text that is not an integer is logged and also gives 0, so a non-null
            // list never makes this throw.
            index = 0;
            try
            {
                if (input.Count > 0)
                {
                    index = int.Parse(input[0].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                Helper.Debug.LogError(1, ex.Message);
                index = 0;
            }

            Helper.Debug.Log(1, string.Format("input={0}, index={1}", input, index));
        }

        private static void ParsePeristalticMsmParameters(List<TimeProgramEntryParameter> input, out Velvivel.IC.Control.Interfaces.OnOff onOff, out int rate)
        {
            onOff = Velvivel.IC.Control.Interfaces.OnOff.Off;
            rate = 0;

            // OnOff becomes On only when its parameter parses as true; missing or false leaves
            // Off. Unknown names are ignored, and a repeated name keeps its last value. For
            // example, OnOff="True" with Rate="40" gives On and 40.
            foreach (TimeProgramEntryParameter parameter in input)
            {
                if (parameter.Name == "OnOff")
                {
                    // bool.Parse accepts only true or false, in any letter case and with
                    // surrounding spaces. Other text throws FormatException, which reaches the
                    // notification handler's catch.
                    bool state = bool.Parse(parameter.Value.ToString());
                    if (state)
                    {
                        onOff = Velvivel.IC.Control.Interfaces.OnOff.On;
                    }
                }
                else if (parameter.Name == "Rate")
                {
                    rate = int.Parse(parameter.Value.ToString());
                }
            }

            Helper.Debug.Log(1, string.Format("input={0}, onOff={1}, rate={2}", input, onOff, rate));
        }

        private static void ParsePeristalticPumpParameters(List<TimeProgramEntryParameter> input, out bool on, out int rate)
        {
            on = false;
            rate = 0;

            // Uses the same rules as the peristaltic MSM parser but yields a plain bool. Rate
            // "12.5" throws FormatException, since int.Parse takes only whole numbers.
            foreach (TimeProgramEntryParameter parameter in input)
            {
                if (parameter.Name == "OnOff")
                {
                    on = bool.Parse(parameter.Value.ToString());
                }
                else if (parameter.Name == "Rate")
                {
                    rate = int.Parse(parameter.Value.ToString());
                }
            }
            Helper.Debug.Log(1, string.Format("input={0}, onOff={1}, rate={2}", input, on, rate));
        }

        private static void ParseStirrerParameters(List<TimeProgramEntryParameter> input, out bool on, out int rate)
        {
            on = false;
            rate = 0;

            // Stirrer entries use the same OnOff and Rate names and the same parsing as the
            // peristaltic pump.
            foreach (TimeProgramEntryParameter parameter in input)
            {
                if (parameter.Name == "OnOff")
                {
                    on = bool.Parse(parameter.Value.ToString());
                }
                else if (parameter.Name == "Rate")
                {
                    rate = int.Parse(parameter.Value.ToString());
                }
            }
            Helper.Debug.Log(1, string.Format("input={0}, onOff={1}, rate={2}", input, on, rate));
        }

        private static void ParseMsmStepParameters(List<TimeProgramEntryParameter> input, out bool executionCondition, out double regenerationTime)
        {
            executionCondition = false;
            regenerationTime = 0;

            foreach (TimeProgramEntryParameter parameter in input)
            {
                if (parameter.Name == "ExecutionCondition")
                {
                    executionCondition = bool.Parse(parameter.Value.ToString());
                }
                else if (parameter.Name == "RegenerationTime")
                {
                    // RegenerationTime is parsed as an integer and widened to double, so "30"
                    // gives 30.0 and "2.5" throws FormatException.
                    regenerationTime = int.Parse(parameter.Value.ToString());
                }
            }
            Helper.Debug.Log(1, string.Format("input={0}, executionCondition={1}, regenerationTime={2}", input, executionCondition, regenerationTime));
        }

        private static void ParseRemoteBoxSetLinesParameters(List<TimeProgramEntryParameter> parameters, out string outputSignal, out int pulseLength)
        {
            outputSignal = null;
            pulseLength = 0;

            // OutputSignal is kept as text and stays null if absent, while PulseLength defaults to
            // 0. Unlike the other parsers, nothing is logged.
            foreach (TimeProgramEntryParameter parameter in parameters)
            {
                switch (parameter.Name)
                {
                    case "OutputSignal":
                        outputSignal = parameter.Value.ToString();
                        break;
                    case "PulseLength":
                        pulseLength = int.Parse(parameter.Value.ToString());
                        break;
                }
            }
        }

        /// <summary>
        /// Add the sub device's communications DLL reference to this Interface.
        /// </summary>
        /// <param name="deviceNum">The device number. This is the key to the dictionary.</param>
        /// <param name="deviceID">Unique Id of the Rapid Control driver. Used to determine update every link to sub device.
        /// </param>
        private object AddInstrumentControl(int deviceNum, string deviceID)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, deviceID={1}", deviceNum, deviceID));

            // Returns the new driver, or null when the number is already present, the identifier
            // is unknown or parsing fails. SetConfigSettings then skips forwarding the
            // configuration.
            object device = null;
            try
            {
                // The lock makes the null check and the creation of the dictionary happen once,
                // even if several SetConfigSettings calls race.
                lock (deviceControlDictionaryLock)
                {
                    if (deviceControlDictionary == null)
                    {
                        deviceControlDictionary = new ConcurrentDictionary<int, DeviceControl>();
                    }

                    // An existing entry is left untouched, so a second configuration for the same
                    // number keeps the first driver.
                    if (deviceControlDictionary.ContainsKey(deviceNum))
                    {
                        return null;
                    }

                    // new Guid throws FormatException for text that is not a GUID. The catch below
                    // logs it and the method returns null.
                    Guid id = new Guid(deviceID);
                    DeviceControl.DeviceTypeEnum deviceType = DeviceControl.DeviceTypeEnum.UnKnown;
                    if (id == virgoGuid)
                    {
                        // Each driver is given its device number right after construction, before
                        // it is stored.
                        device = new Virgo.ControlIF();
                        ((Virgo.ControlIF) device).DeviceNum = deviceNum;
                        Debug.Log(1, "new Virgo.ControlIF()");
                        deviceType = DeviceControl.DeviceTypeEnum.Virgo;
                    }
                    else if (id == flamingoGuid)
                    {
                        device = new Flamingo.ControlIF();
                        ((Flamingo.ControlIF) device).DeviceNum = deviceNum;
                        Debug.Log(1, "new Flamingo.ControlIF()");
                        deviceType = DeviceControl.DeviceTypeEnum.Flamingo;
                    }
                    else if (id == aliasGuid)
                    {
                        device = new Alias.ControlIF();
                        ((Alias.ControlIF) device).DeviceNum = deviceNum;
                        Debug.Log(1, "new Alias.ControlIF()");
                        deviceType = DeviceControl.DeviceTypeEnum.Alias;
                    }
                    else if (id == lumenGuid)
                    {
                        device = new Velvivel.IC.RCNet.Lumen.ControlIF();
                        ((Lumen.ControlIF) device).DeviceNum = deviceNum;
                        Debug.Log(1, "new Lumen.ControlIF()");
                        deviceType = DeviceControl.DeviceTypeEnum.Lumen;
                    }
                    else if (id == eluentPMGuid)
                    {
                        device = new EluentPM.ControlIF();
                        ((EluentPM.ControlIF)device).DeviceNum = deviceNum;
                        Debug.Log(1, "new EluentPM.ControlIF()");
                        deviceType = DeviceControl.DeviceTypeEnum.EluentPM;
                    }

                    // An identifier that matched no branch leaves device null, so nothing is
                    // stored.
                    if (device != null)
                    {
                        // The stored entry keeps the identifier, the type read later by
                        // GetDeviceType and the Flamingo pass, and the driver object.
                        DeviceControl newDevice = new DeviceControl(new Guid(deviceID), deviceType, device);
                        if (!deviceControlDictionary.TryAdd(deviceNum, newDevice))
                        {
                            throw new Exception("deviceControlDictionary.TryAdd failed");
                        }

                        Debug.Log(1, "deviceControlDictionary.TryAdd succeeded");
                        // State info events are wired here at creation, unlike the other driver
                        // events, which wait for the USB check. The lambda captures deviceNum, so
                        // the host learns which device changed.
                        if (device is IRCControlBasicStateInfoEvents stateInfoEvents)
                        {
                            stateInfoEvents.StateInfoChanged += stateInfos => StateInfoChanged(deviceNum, stateInfos);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Helper.Debug.LogError(1, ex.Message);
            }

            return device;
        }

        private void ControlInterface_RequestTurnOffComponents(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            // One driver's request goes to every ICustomControl driver, the requester included,
            // with false as the first argument and the same direct command.
            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                (device.Value.ControlIF as ICustomControl)?.TurnOffComponents(false, directCommand);
            }
        }

        /// <summary>
        /// UnifiedControlIF - Driver request to RC.
        /// </summary>
        /// <param name="identifiers">A list of requests for device data.</param>
        /// <param name="driverRequestList">List of available devices.</param>
        /// <param name="deviceNum">device sending event</param>
        /// <remarks>The set of request identifiers is available from Keysight.</remarks>
        private void ControlInterface_DriverRequest(string[] identifiers,
            ref IRCDriverRequest[] driverRequestList, int deviceNum)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}", deviceNum));

            // driverRequestList is passed by reference, so whatever the subscribers assign flows
            // back to the driver that raised the event. The device number is only logged, not
            // forwarded.
            if (DriverRequest != null)
            {
                Delegate[] delegates = DriverRequest?.GetInvocationList();
                if (delegates != null &&
                    delegates.Length > 0)
                {
                    DriverRequest(identifiers, ref driverRequestList);
                    return;
                }
            }

            Helper.Debug.LogError(1, "DriverRequest has no subscribers");
        }

        private void TestDriverRequest()
        {
            Debug.Log(1, string.Empty);
            try
            {
                // Sends one fixed identifier and expects exactly one answer of type
                // IRCDriverRequestBoolean. Any other element type makes the cast throw
                // InvalidCastException, which the catch logs.
                string[] rqst = new string[] {"3"};
                IRCDriverRequest[] driverRequestList = null;

                if (DriverRequest != null)
                {
                    Delegate[] delegates = DriverRequest?.GetInvocationList();
                    if (delegates != null &&
                        delegates.Length > 0)
                    {
                        DriverRequest(rqst, ref driverRequestList);
                        // A null list means no subscriber filled it, and nothing more is logged. A
                        // length other than 1 is logged as a warning with that length.
                        if (driverRequestList != null)
                        {
                            if (driverRequestList.Length == 1)
                            {
                                Debug.Log(1,
                                    string.Format("RequestValue={0}",
                                        ((IRCDriverRequestBoolean) driverRequestList[0]).RequestValue));
                            }
                            else
                            {
                                Debug.LogWarning(1,
                                    string.Format("driverRequestList.Length == {0}", driverRequestList.Length));
                            }
                        }
                        return;
                    }
                }

                Debug.LogError(1, "DriverRequest has no subscribers");
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        /// Error handling for Control (C++ wrapped) driver
        /// </summary>
        /// <param name="errorCode">Error code - number returned from the module</param>
        /// <param name="errorMessage">Formatted localized error message</param>
        /// <param name="ENerrorMessage">Formatted English error message</param>
        /// <param name="deviceNum">Device reporting error</param>
        /// <param name="timeout">True if the call is a time out synchronisation error, false if it is another error</param>
        private void ControlInterface_LogError(ELogErrorCodes errorCode, string errorMessage,
            string ENerrorMessage, int deviceNum, bool timeout)
        {
            // The full error details are logged before deciding whether to stop the program or
            // raise anything.
            Helper.Debug.Log(1,
                string.Format(
                    "errorCode={0}, errorMessage={1},  ENerrorMessage={2}, deviceNum={3}, timeout={4}",
                    errorCode, errorMessage, ENerrorMessage, deviceNum, timeout));

            // Stop time program
            if (timeout)
            {
                // A timeout report stops the time program at once through StopASAP, whether or not
                // a message follows.
                timeProgramEngine.StopASAP();
            }

            // Raised only when at least one text is present, and the empty one is copied from the
            // other. For example, an empty errorMessage with English "Pump stalled" makes both
            // "Pump stalled"; with both empty, nothing reaches the host.
            if (!string.IsNullOrEmpty(errorMessage) || !string.IsNullOrEmpty(ENerrorMessage))
            {
                if (string.IsNullOrEmpty(ENerrorMessage))
                    ENerrorMessage = errorMessage;
                else if (string.IsNullOrEmpty(errorMessage))
                    errorMessage = ENerrorMessage;

                LogError(deviceNum, errorCode, errorMessage, ENerrorMessage);
            }
        }

        /// <summary>
        /// Event to report that a device has changed its state. 
        /// </summary>
        /// <param name="state"></param>
        /// <param name="deviceNum">Device reporting the state change</param>
        private void ControlInterface_SetDeviceConnectionState(EDeviceConnectionStates state, int deviceNum)
        {
            Helper.Debug.Log(1,
                string.Format("EDeviceConnectionStates={0}, deviceNum={1}", state, deviceNum));

            // Raised again with the device number moved to the first argument, as the unified
            // handler expects.
            SetDeviceConnectionState(deviceNum, state);
        }

        /// <summary>
        /// Event to report that a device has changed its state. 
        /// </summary>
        /// <param name="state"></param>
        /// <param name="deviceNum">Device reporting the state change</param>
        private void ControlInterface_SetDeviceErrorState(EDeviceErrorStates state, int deviceNum)
        {
            Helper.Debug.Log(1,
                string.Format("EDeviceErrorStates={0}, deviceNum={1}", state, deviceNum));

            // Raised again in device-first order like the connection state; the driver's state
            // value is passed unchanged.
            SetDeviceErrorState(deviceNum, state);
        }

        /// <summary>
        /// Event to report that a device has changed its state. 
        /// </summary>
        /// <param name="state"><b>eDeviceNotReady, eDeviceReady, eDeviceRunError, eDeviceError</b>
        /// When a <b>eDeviceNotReady</b> state occurs, reserve a <b>5000 ms</b> timeout before starting an injection or 
        /// throw an error message. <b>EDeviceReadyForInjection.eWaitOnSystem</b> event info contains the timeout information.
        /// </param>
        /// <param name="deviceNum">Device reporting the state change</param>
        /// <param name="errorMessage">Error message to be logged</param>
        private void ControlInterface_CustomErrorMessageState(EDeviceErrorStates state, int deviceNum,
            string errorMessage)
        {
            Helper.Debug.Log(1,
                string.Format("EDeviceErrorStates={0}, deviceNum={1} errorMessage: {2}", state, deviceNum,
                    errorMessage));

            // The error state is reported first. The message is then logged through
            // ControlInterface_LogError with timeout false, so the time program keeps running.
            // Finally, RCFatalException is thrown back into the driver code that raised the event.
            SetDeviceErrorState(deviceNum, state);
            ControlInterface_LogError(ELogErrorCodes.eUnspecError, errorMessage, errorMessage,
                deviceNum, false);
            throw new RCFatalException(errorMessage);
        }

        /// <summary>
        /// Event to report that a device has changed its state. 
        /// </summary>
        /// <param name="state">eDeviceNotReady, eDeviceReady, eDeviceRunError, eDeviceError.
        /// When a eDeviceNotReady state occurs, reserve a 5000 ms timeout before starting an injection or 
        /// throw an error message. EDeviceReadyForInjection.eWaitOnSystem event info contains the timeout information.
        /// </param>
        /// <param name="deviceNum">Device reporting the state change</param>
        private void ControlInterface_SetDeviceReadyState(EDeviceReadyStates state, int deviceNum)
        {
            Helper.Debug.Log(1,
                string.Format("EDeviceReadyStates={0}, deviceNum={1}", state, deviceNum));

            // The ready state goes through unchanged, device number first.
            SetDeviceReadyState(deviceNum, state);
        }

        /// <summary>
        /// Event to report that a device has changed its state. 
        /// </summary>
        /// <param name="state"></param>
        /// <param name="deviceNum">Device reporting the state change</param>
        /// <remarks>
        /// Events are listed above in  order of their occurrence and cannot be changed. SetDeviceRunState is 
        /// repeated for each selected step.
        /// </remarks>
        private void ControlInterface_SetDeviceRunState(EDeviceRunStates state, int deviceNum)
        {
            Helper.Debug.Log(1,
                string.Format("EDeviceRunStates={0}, deviceNum={1}", state, deviceNum));

            // Each run state step is forwarded as it arrives, device number first, so the host
            // sees the driver's order.
            SetDeviceRunState(deviceNum, state);
        }

        /// <summary>
        /// Information on the sample line that the instrument has locked.
        /// </summary>
        /// <param name="lockedLineNumber">Locked sample line</param>
        /// <param name="deviceNum">Device requesting lock</param>
        /// <remarks>
        /// Rapid Control checks the locked line numbers before deciding if it can begin a new sequence; and before 
        /// deciding to download a new partial sequence to flexar. It also checks the locked line for some system idle 
        /// notifications.
        /// Limitation: Only one device can send this event.
        /// </remarks>
        private void ControlInterface_SequenceLock(int lockedLineNumber, int deviceNum)
        {
            // Only the locked line is logged. The event then passes the device number first and
            // the line second.
            Helper.Debug.Log(1, string.Format("lockedLineNumber={0}", lockedLineNumber));

            sequenceLock?.Invoke(deviceNum, lockedLineNumber);
        }

        /// <summary>
        /// Get any timed program commands and send them down to the drivers
        /// </summary>
        /// <param name="deviceNum"></param>
        /// <param name="xmlMethod"></param>
        /// <param name="downloadInfo"></param>
        private void DownloadTimeProgramSettings(int deviceNum, string xmlMethod,
            IRCDownloadInfo downloadInfo)
        {
            Debug.Log(1, string.Empty);

            // A device number without a driver gives DeviceType.UnKnown, and the configuration below
            // then holds zero counts, false flags and empty lists.
            TimeTableUI.DeviceType deviceType = GetDeviceType(deviceNum);
           
            // Every field comes from a separate GetInstrumentControl lookup and ICustomControl
            // cast. A driver without ICustomControl therefore yields the same zero and empty
            // defaults as a missing one.
            TTEditor.ConfigurationObject configurationObject = new TTEditor.ConfigurationObject
            {
                MaxVial = MaxVial(deviceNum),
                MsbDevices = GetMsbDevices(deviceNum),
                Detectors = GetDetectors(deviceNum),
                InjectorsCount = InjectorsCount(deviceNum),
                PeristalticPumpsCount = PeristalticPumpsCount(deviceNum),
                MSMCount = MSMCount(deviceNum),
                PumpsCount = PumpsCount(deviceNum),
                HasStirrer = HasStirrer(deviceNum),
                HasPeristalticPump = HasPeristalticPump(deviceNum),
                GradientPumpsCount = GradientPumpsCount(deviceNum)
            };
            

            // The raw method XML, type, download info and capabilities go to the engine in one
            // call, after the driver has already received the method in DownloadSettings.
            timeProgramEngine?.DownloadSettings(deviceNum, deviceType, xmlMethod, downloadInfo, configurationObject);
        }

        private List<TTEditor.InstrumentMsbDevice> GetMsbDevices(int deviceNum)
        {
            // An empty list is the default. A driver's list replaces it as returned.
            List<TTEditor.InstrumentMsbDevice> msbDevices = new List<TTEditor.InstrumentMsbDevice>();
            ICustomControl device = GetInstrumentControl(deviceNum) as ICustomControl;
            if (device != null)
            {
                msbDevices = device.GetMsbDevices();
            }

            return msbDevices;
        }

        private List<TTEditor.InstrumentDetector> GetDetectors(int deviceNum)
        {
            List<TTEditor.InstrumentDetector> detectors = new List<TTEditor.InstrumentDetector>();
            ICustomControl device = GetInstrumentControl(deviceNum) as ICustomControl;
            if (device != null)
            {
                detectors = device.GetDetectors();
            }

            return detectors;
        }

        private int MaxVial(int deviceNum)
        {
            // MaxVial is read as a property on the driver, unlike the counts below, and is 0 when
            // the device has no ICustomControl driver.
            int maxVial = 0;
            ICustomControl device = GetInstrumentControl(deviceNum) as ICustomControl;
            if (device != null)
            {
                maxVial = device.MaxVial;
            }

            return maxVial;
        }

        private int InjectorsCount(int deviceNum)
        {
            // Each count helper has the same shape: 0 unless the driver implements ICustomControl,
            // then the driver's own value. InjectorsCount is also called for every injector time
            // program entry.
            int injectorsCount = 0;
            ICustomControl device = GetInstrumentControl(deviceNum) as ICustomControl;
            if (device != null)
            {
                injectorsCount = device.InjectorsCount();
            }

            return injectorsCount;
        }

        private int MSMCount(int deviceNum)
        {
            int msmCount = 0;
            ICustomControl device = GetInstrumentControl(deviceNum) as ICustomControl;
            if (device != null)
            {
                msmCount = device.MSMCount();
            }

            return msmCount;
        }

        private int PeristalticPumpsCount(int deviceNum)
        {
            int peristalticPumpsCount = 0;
            ICustomControl device = GetInstrumentControl(deviceNum) as ICustomControl;
            if (device != null)
            {
                peristalticPumpsCount = device.PeristalticPumpsCount();
            }

            return peristalticPumpsCount; 
        }

        private int PumpsCount(int deviceNum)
        {
            int pumpsCount = 0;
            ICustomControl device = GetInstrumentControl(deviceNum) as ICustomControl;
            if (device != null)
            {
                pumpsCount = device.PumpsCount();
            }

            return pumpsCount;
        }

        private int GradientPumpsCount(int deviceNum)
        {
            int pumpsCount = 0;
            ICustomControl device = GetInstrumentControl(deviceNum) as ICustomControl;
            if (device != null)
            {
                pumpsCount = device.GradientPumpsCount();
            }

            return pumpsCount;
        }

        private int ConductivityDetectorsCount(int deviceNum)
        {
            // Follows the same shape as the other counts, for conductivity detectors.
            int detectorsCount = 0;
            ICustomControl device = GetInstrumentControl(deviceNum) as ICustomControl;
            if (device != null)
            {
                detectorsCount = device.ConductivityDetectorsCount();
            }

            return detectorsCount;
        }

        private bool HasStirrer(int deviceNum)
        {
            // False without an ICustomControl driver, otherwise the driver's answer.
            // HasPeristalticPump follows the same rule.
            bool hasStirrer = false;
            ICustomControl device = GetInstrumentControl(deviceNum) as ICustomControl;
            if (device != null)
            {
                hasStirrer = device.HasStirrer();
            }

            return hasStirrer;
        }

        private bool HasPeristalticPump(int deviceNum)
        {
            bool hasPeristalticPump = false;
            ICustomControl device = GetInstrumentControl(deviceNum) as ICustomControl;
            if (device != null)
            {
                hasPeristalticPump = device.HasPeristalticPump();
            }

            return hasPeristalticPump;
        }

        private int GetDeviceNum(Guid deviceID)
        {
            // Searches linearly for the first entry with the given driver identifier. Returns -1
            // when the dictionary is missing or nothing matches. If two entries share an
            // identifier, enumeration order decides which number is returned.
            if (deviceControlDictionary == null)
            {
                return -1;
            }

            foreach (KeyValuePair<int, DeviceControl> device in deviceControlDictionary)
            {
                if (device.Value.DeviceID == deviceID)
                {
                    return device.Key;
                }
            }

            return -1;
        }

        private object GetInstrumentControl(int deviceNum)
        {
            // Central lookup for every per-device call. It returns null when no driver exists yet
            // or the number is unknown, otherwise the stored driver object, which callers cast to
            // the interface they need.
            object instCtrl = null;

            if (deviceControlDictionary == null)
            {
                return instCtrl;
            }

            if (deviceControlDictionary.ContainsKey(deviceNum))
            {
                instCtrl = deviceControlDictionary[deviceNum].ControlIF;
            }

            return instCtrl;
        }

        private TimeTableUI.DeviceType GetDeviceType(int deviceNum)
        {
            TimeTableUI.DeviceType deviceType = TimeTableUI.DeviceType.UnKnown;
            if (deviceControlDictionary == null)
            {
                return deviceType;
            }

            if (!deviceControlDictionary.ContainsKey(deviceNum))
            {
                return deviceType;
            }

            // Converts by numeric value, so DeviceControl.DeviceTypeEnum and
            // TimeTableUI.DeviceType must keep the same numbering for each member. An unknown
            // number or a missing dictionary gives UnKnown.
            deviceType = (TimeTableUI.DeviceType)deviceControlDictionary[deviceNum].DeviceType;
            return deviceType;
        }

        private void TimeProgramEngine_TimeProgramEngineNotification(object sender, TimeProgramEngineEventHandlerArgs args)
        {
            try
            {
                // Each notification first updates the addressed driver's engine state and then
                // acts by state. Any exception is logged and rethrown to the engine.
                Debug.Log(1, string.Format("args.DeviceNumber={0}, args.State={1}", args.DeviceNumber, args.State));

                // Drivers without ICustomControl miss the state update, but the switch below still
                // runs.
                ICustomControl device = GetInstrumentControl(args.DeviceNumber) as ICustomControl;
                device?.SetTimeProgramEngineState(args.State);

                switch (args.State)
                {
                    case TimeProgramEngineState.Initialized:
                        // The source is disposed and replaced at the start of each program, so a
                        // token cancelled in the previous run does not cancel this run's tasks.
                        timeProgramCancellationTokenSource.Dispose();
                        timeProgramCancellationTokenSource = new CancellationTokenSource();
                        break;
                    case TimeProgramEngineState.Processing:
                        
                        Debug.Log(1, string.Format("args.TimeProgramEntry.Function={0}", args.TimeProgramEntry.Function));

                        Virgo.ControlIF virgoControlIf = GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF;
                        if (virgoControlIf != null)
                        {
                            EDeviceRunStates newRunState = virgoControlIf.NewRunState;
                            // For a Virgo driver, NewRunState is polled until it reaches
                            // eRInjecting. The loop runs while tries goes from 10 down to 0, so up
                            // to 11 sleeps of 10 ms, about 110 ms. An error is then logged and the
                            // entry is dispatched anyway.
                            int tries = 10;
                            while (newRunState < EDeviceRunStates.eRInjecting && tries >= 0)
                            {
                                Thread.Sleep(10);
                                tries--;
                                newRunState = virgoControlIf.NewRunState;
                            }

                            if (newRunState < EDeviceRunStates.eRInjecting)
                            {
                                Debug.LogError(1, string.Format("Virgo didn't reach eRInjecting within {0} ms. Current state = {1}",
                                    10 * 10, newRunState));
                            }                            
                        }

                        // Each function is routed by casting to the driver class that implements
                        // it. A device of another class makes the cast null and the call does
                        // nothing, yet the engine is still told the entry is running.
                        switch (args.TimeProgramEntry.Function)
                        {
                            case TimeProgramEntry.TimeProgramFunction.StartGradient:
                                (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)?.StartGradient();
                                // The running state is keyed by the entry's own DeviceNum, while
                                // the driver lookup uses args.DeviceNumber.
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.RemoteBoxSetLines:
                                // Both Virgo and Flamingo drivers support remote box lines; only
                                // the one matching the device's class acts.
                                ParseRemoteBoxSetLinesParameters(args.TimeProgramEntry.Parameters, out string outputSignal,
                                    out int pulseLength);
                                (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                    ?.RemoteBoxSetLines(LogExecutionType.TimeProgram, args.TimeProgramEntry.Index,
                                        outputSignal, pulseLength);
                                (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)
                                    ?.RemoteBoxSetLines(LogExecutionType.TimeProgram, args.TimeProgramEntry.Index,
                                        outputSignal, pulseLength);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.RemoteBoxScanLines:
                            {
                                // Scanning runs as a task. ExecuteTask blocks this handler until
                                // it ends only when the entry is not marked Parallel.
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                        ?.RemoteBoxScanLines(args.TimeProgramEntry,
                                            timeProgramCancellationTokenSource.Token);
                                    (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)
                                        ?.RemoteBoxScanLines(args.TimeProgramEntry,
                                            timeProgramCancellationTokenSource.Token);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                                break;
                            case TimeProgramEntry.TimeProgramFunction.InjectorFill:
                                int index = args.TimeProgramEntry.Index;
                                // InjectorFill and InjectorInject both pass the driver's injector
                                // count, a fixed 0 and the entry index to the Virgo driver.
                                int injectorsCount = InjectorsCount(args.DeviceNumber);
                                (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                    ?.InjectorFill(injectorsCount, 0, index, LogExecutionType.TimeProgram);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.InjectorInject:
                                index = args.TimeProgramEntry.Index;
                                injectorsCount = InjectorsCount(args.DeviceNumber);
                                (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                    ?.InjectorInject(injectorsCount, 0, index, LogExecutionType.TimeProgram);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.Move:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)?.Move(
                                        args.TimeProgramEntry, timeProgramCancellationTokenSource.Token);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                                break;
                            // Both peristaltic MSM entries parse the same parameters. OnOff passes
                            // state and rate, while Rate passes only the parsed rate.
                            case TimeProgramEntry.TimeProgramFunction.PeristalticMsmOnOff:
                                index = args.TimeProgramEntry.Index;
                                ParsePeristalticMsmParameters(args.TimeProgramEntry.Parameters, out Velvivel.IC.Control.Interfaces.OnOff timeProgramOnOff,
                                    out int timeProgramRate);
                                (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                    ?.PeristalticMsmOnOff(index, timeProgramOnOff, timeProgramRate);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.PeristalticMsmRate:
                                index = args.TimeProgramEntry.Index;
                                ParsePeristalticMsmParameters(args.TimeProgramEntry.Parameters, out timeProgramOnOff,
                                    out timeProgramRate);
                                (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                    ?.PeristalticMsmRate(index, timeProgramRate);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.PerPumpOnOff:
                                {
                                    // Parsing happens before the task is created, so bad OnOff or
                                    // Rate text throws on the handler's thread and no task starts.
                                    ParsePeristalticPumpParameters(args.TimeProgramEntry.Parameters, out bool timeProgramOn,
                                        out timeProgramRate);
                                    Action action = () =>
                                    {
                                        (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)
                                            ?.PeristalticPumpOnOff(LogExecutionType.TimeProgram,
                                                timeProgramCancellationTokenSource.Token,
                                                args.TimeProgramEntry.Index,
                                                timeProgramOn, timeProgramRate);
                                    };
                                    ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                        args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                    timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                }
                                break;
                            case TimeProgramEntry.TimeProgramFunction.PerPumpRate:
                                // The OnOff value is parsed but only the rate is passed on.
                                ParsePeristalticPumpParameters(args.TimeProgramEntry.Parameters,
                                    out bool perPumpOn, out timeProgramRate);
                                (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)
                                    ?.PeristalticPumpRate(args.TimeProgramEntry.Index, timeProgramRate);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.StirrerOnOff:
                                // The stirrer call is made directly on the handler's thread, not
                                // through ExecuteTask.
                                ParseStirrerParameters(args.TimeProgramEntry.Parameters, out bool timeProgramStirrerOn,
                                    out int timeProgramStirrerRate);
                                (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)?.StirrerOnOff(
                                    timeProgramStirrerOn, timeProgramStirrerRate);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.MsmStep:
                                ParseMsmStepParameters(args.TimeProgramEntry.Parameters,
                                    out bool timeProgramExecutionCondition, out double timeProgramRegenerationTime);
                                (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                    ?.MsmStep(args.TimeProgramEntry.Index, timeProgramExecutionCondition,
                                        timeProgramRegenerationTime);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            // Conductivity, current, charge and pressure measurements go to the
                            // Virgo driver with the entry index unchanged.
                            case TimeProgramEntry.TimeProgramFunction.MeasureConductivity:
                                (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)?.StartMeasuring(
                                    Velvivel.IC.Method.MeasurementType.Conductivity, args.TimeProgramEntry.Index);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.MeasureCurrent:
                                (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)?.StartMeasuring(
                                    Velvivel.IC.Method.MeasurementType.Current, args.TimeProgramEntry.Index);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.MeasureCharge:
                                (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)?.StartMeasuring(
                                    Velvivel.IC.Method.MeasurementType.Charge, args.TimeProgramEntry.Index);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            // Lumen measurements add 1 to the entry index, so an entry with index
                            // 0 reaches the driver as 1, unlike the Virgo measurements.
                            case TimeProgramEntry.TimeProgramFunction.MeasureAbsorbance:
                                (GetInstrumentControl(args.DeviceNumber) as Lumen.ControlIF)?.StartMeasuring(
                                    Velvivel.IC.Method.MeasurementType.AbsorbanceDetector, args.TimeProgramEntry.Index + 1);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.MeasureSpectrum:
                                (GetInstrumentControl(args.DeviceNumber) as Lumen.ControlIF)?.StartMeasuring(
                                    Velvivel.IC.Method.MeasurementType.Spectrum, args.TimeProgramEntry.Index + 1);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            case TimeProgramEntry.TimeProgramFunction.MeasurePressure:
                                (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)?.StartMeasuring(
                                    Velvivel.IC.Method.MeasurementType.Pressure, args.TimeProgramEntry.Index);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                break;
                            // Dose, Aspirate, Fill, Eject, ChangePort, Empty and Prepare share one
                            // shape: a task tries both Virgo and Flamingo drivers with the whole
                            // entry, and it is waited on unless the entry is Parallel.
                            case TimeProgramEntry.TimeProgramFunction.Dose:
                                {
                                    Action action = () =>
                                    {
                                        (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                            ?.DosinoDose(args.TimeProgramEntry);
                                        (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)
                                            ?.DosinoDose(args.TimeProgramEntry);
                                    };
                                    ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                        args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                    timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                                }
                                break;
                            case TimeProgramEntry.TimeProgramFunction.Aspirate:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                        ?.DosinoAspirate(args.TimeProgramEntry);
                                    (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)
                                        ?.DosinoAspirate(args.TimeProgramEntry);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                                break;
                            case TimeProgramEntry.TimeProgramFunction.Fill:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                        ?.DosinoFill(args.TimeProgramEntry);
                                    (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)
                                        ?.DosinoFill(args.TimeProgramEntry);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                                break;
                            case TimeProgramEntry.TimeProgramFunction.Eject:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                        ?.DosinoEject(args.TimeProgramEntry);
                                    (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)
                                        ?.DosinoEject(args.TimeProgramEntry);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                                break;
                            case TimeProgramEntry.TimeProgramFunction.ChangePort:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                        ?.DosinoChangePort(args.TimeProgramEntry);
                                    (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)
                                        ?.DosinoChangePort(args.TimeProgramEntry);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                                break;
                            case TimeProgramEntry.TimeProgramFunction.Empty:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                        ?.DosinoEmpty(args.TimeProgramEntry);
                                    (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)
                                        ?.DosinoEmpty(args.TimeProgramEntry);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                                break;
                            case TimeProgramEntry.TimeProgramFunction.Prepare:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)
                                        ?.DosinoPrepare(args.TimeProgramEntry);
                                    (GetInstrumentControl(args.DeviceNumber) as Flamingo.ControlIF)
                                        ?.DosinoPrepare(args.TimeProgramEntry);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                                break;
                            // Dose in gradient is offered only by the Virgo driver.
                            case TimeProgramEntry.TimeProgramFunction.DoseInGradient:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Virgo.ControlIF)?.StartDoseInGradient(
                                        args.TimeProgramEntry);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                                break;
                            // The three event functions call no driver here. Each writes a success
                            // message to the host as an eUnspecWarning log entry and, unlike most
                            // cases, does not set the running state.
                            case TimeProgramEntry.TimeProgramFunction.EventReset:
                            case TimeProgramEntry.TimeProgramFunction.EventSet:
                            case TimeProgramEntry.TimeProgramFunction.EventWait:
                            {
                                // The entry name and the driver's DeviceName become the message
                                // parameters; DeviceName is null when no ICustomControl driver
                                // exists.
                                string deviceType = (GetInstrumentControl(args.DeviceNumber) as ICustomControl)?.DeviceName;
                                IList<IList<string>> executingParams = LogHelper.Instance.GetParamList(null,
                                    args.TimeProgramEntry.Name, "", "", "", "", "", "", deviceType);
                                IList<IList<string>> executionResultParameters = LogHelper.Instance.GetParamList();

                                switch (args.TimeProgramEntry.Function)
                                {
                                    case TimeProgramEntry.TimeProgramFunction.EventReset:
                                        string errorMessage = LogHelper.Instance.GetErrorMessage(
                                            LogExecutionType.TimeProgram,
                                            LogActionType.TimeProgramEventReset, ExecutionState.succeeded,
                                            executingParams, executionResultParameters);
                                        LogError(args.DeviceNumber, ELogErrorCodes.eUnspecWarning,
                                            errorMessage,
                                            errorMessage);
                                        break;
                                    case TimeProgramEntry.TimeProgramFunction.EventSet:
                                        errorMessage = LogHelper.Instance.GetErrorMessage(
                                            LogExecutionType.TimeProgram,
                                            LogActionType.TimeProgramEventSet, ExecutionState.succeeded,
                                            executingParams, executionResultParameters);
                                        LogError(args.DeviceNumber, ELogErrorCodes.eUnspecWarning,
                                            errorMessage,
                                            errorMessage);
                                        break;
                                    case TimeProgramEntry.TimeProgramFunction.EventWait:
                                        errorMessage = LogHelper.Instance.GetErrorMessage(
                                            LogExecutionType.TimeProgram,
                                            LogActionType.TimeProgramEventWait,
                                            ExecutionState.succeeded, executingParams, executionResultParameters);
                                        LogError(args.DeviceNumber, ELogErrorCodes.eUnspecWarning, errorMessage,
                                            errorMessage);
                                        break;
                                }
                            }
                                break;
                            // Wait only logs the parsed wait time, formatted with the invariant
                            // culture so 1.5 reads "1.5" in every locale. No pause happens here,
                            // and the running state is not set.
                            case TimeProgramEntry.TimeProgramFunction.Wait:
                                TimeProgramEngine.ParseWaitParameters(args.TimeProgramEntry.Parameters,
                                    out double waitTime);
                                string deviceTypeWait = (GetInstrumentControl(args.DeviceNumber) as ICustomControl)?.DeviceName;
                                IList<IList<string>> executingParamsWait =
                                    LogHelper.Instance.GetParamList(null,waitTime.ToString(CultureInfo.InvariantCulture),
                                        "", "", "", "", "", "", deviceTypeWait);
                                IList<IList<string>> executionResultParametersWait =
                                    LogHelper.Instance.GetParamList();
                                string errorMessageWait = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
                                    LogActionType.TimeProgramWait, ExecutionState.succeeded,
                                    executingParamsWait, executionResultParametersWait);
                                LogError(args.DeviceNumber, ELogErrorCodes.eUnspecWarning, errorMessageWait,
                                    errorMessageWait);
                                break;

                            // Alias functions run as tasks on the Alias driver with the shared
                            // token, and are waited on unless the entry is Parallel.
                            case TimeProgramEntry.TimeProgramFunction.AliasMove:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Alias.ControlIF)?.Move(
                                        args.TimeProgramEntry, timeProgramCancellationTokenSource.Token);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                            break;

                            case TimeProgramEntry.TimeProgramFunction.AliasInjectorSwitchPosition:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Alias.ControlIF)?.InjectorSwitchPosition(
                                        args.TimeProgramEntry, timeProgramCancellationTokenSource.Token);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                            break;

                            case TimeProgramEntry.TimeProgramFunction.AliasFullLoopInjection:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Alias.ControlIF)?.FullLoopInjection(
                                        args.TimeProgramEntry, timeProgramCancellationTokenSource.Token);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                            break;

                            case TimeProgramEntry.TimeProgramFunction.AliasWash:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Alias.ControlIF)?.Wash(
                                        args.TimeProgramEntry, timeProgramCancellationTokenSource.Token);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                            break;

                            // Dispense, aspirate, fill and eject all go to the single Syringe
                            // call, which receives the whole entry and so can tell them apart.
                            case TimeProgramEntry.TimeProgramFunction.AliasDispense:
                            case TimeProgramEntry.TimeProgramFunction.AliasAspirate:
                            case TimeProgramEntry.TimeProgramFunction.AliasFill:
                            case TimeProgramEntry.TimeProgramFunction.AliasEject:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Alias.ControlIF)?.Syringe(
                                        args.TimeProgramEntry, timeProgramCancellationTokenSource.Token);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                            break;

                            case TimeProgramEntry.TimeProgramFunction.AliasPartialLoopInjection:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Alias.ControlIF)?.PartialLoopInjection(
                                        args.TimeProgramEntry, timeProgramCancellationTokenSource.Token);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                            break;

                            case TimeProgramEntry.TimeProgramFunction.AliasSyringeSwitchPosition:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Alias.ControlIF)?.SyringeSwitchPosition(
                                        args.TimeProgramEntry, timeProgramCancellationTokenSource.Token);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                            break;

                            case TimeProgramEntry.TimeProgramFunction.AliasPickupLoopInjection:
                            {
                                Action action = () =>
                                {
                                    (GetInstrumentControl(args.DeviceNumber) as Alias.ControlIF)?.PickupLoopInjection(
                                        args.TimeProgramEntry, timeProgramCancellationTokenSource.Token);
                                };
                                ExecuteTask(action, timeProgramCancellationTokenSource.Token,
                                    args.TimeProgramEntry.Function.ToString(), !args.TimeProgramEntry.Parallel);
                                timeProgramEngine.SetTimeProgramRunningState(args.TimeProgramEntry.DeviceNum);
                            }
                            break;

                            // An unknown function throws, and the outer catch logs it and rethrows
                            // it to the engine.
                            default:
                                throw new ArgumentOutOfRangeException(
                                    "Unknown timeprogram function " + args.TimeProgramEntry.Function.ToString());
                        }

                        break;
                    case TimeProgramEngineState.Cancelled:
                        // Cancels the shared token, which ends waits in ExecuteTask and signals
                        // running actions that received the token. The source is replaced only at
                        // the next Initialized.
                        timeProgramCancellationTokenSource.Cancel();
                        break;
                    // Finished needs no action beyond the driver state update at the top.
                    case TimeProgramEngineState.Finished:
                        break;
                    default:
                        // Any other state throws, since the handler handles only these four.
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
                throw;
            }
        }

        private void ExecuteTask(Action action, CancellationToken token, string function, bool wait)
        {
            Debug.Log(1, string.Format("function={0}, wait={1}", function, wait));

            try
            {
                // Passing the token to StartNew means an already cancelled token keeps the action
                // from starting at all.
                Task task = Task.Factory.StartNew(action, token);

                if (wait)
                {
                    Helper.Debug.Log(1, "Waiting for Task '" + function + "' to complete or be cancelled ...");
                    
                    // Wait(token) returns when the task ends, or throws OperationCanceledException
                    // when the token is cancelled first, leaving the action to run on by itself.
                    task.Wait(token);

                    if(task.IsCanceled)
                    {
                        Debug.LogWarning(1, "Task '" + function + "' was cancelled");
                    }
                    if (task.IsFaulted)
                    {
                        Debug.LogError(1, "Task '" + function + "' faulted: " + task.Exception?.Message);                        
                    }
                    else if (!task.IsCanceled)
                    {
                        Debug.Log(1, "Task executing '" + function + "' completed successfully.");
                    }
                }                
            }
            catch (OperationCanceledException)
            {
                // Cancellation while waiting is logged here, and other errors from Wait are logged
                // by the next catch, so no exception leaves ExecuteTask.
                Debug.LogError(1, "Task '" + function + "' was cancelled");
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
        }

        private void VirgoControlInterface_DeviceNotification(EDeviceNotification notifyID, string xmlNotify,
            int deviceNum)
        {
            Helper.Debug.Log(1,
                string.Format("notifyID={0}, xmlNotify={1}, deviceNum={2}", notifyID, xmlNotify,
                    deviceNum));

            // Despite its name, this handler is hooked on every ICustomEvents driver. It raises
            // the notification again with the device number first.
            DeviceNotification(deviceNum, notifyID, xmlNotify);
        }

        /// <summary>
        /// Gets a analytical result data block for a result number. 
        /// </summary>
        /// <param name="deviceNum"></param>
        /// <param name="resultNumber">
        /// The results number of the block (block number).
        /// Result numbers start at 1 for the result of the first run step. A result number is incremented for each run step.
        /// If the result step 4 does not have any acquisitions, then the results numbering sequence will be 1, 2, 3, 4, 5.
        /// </param>
        /// <param name="resultData">
        /// The returned block of result data, intended to be displayed in the Analytical Results pane of Agilent EZChrom.
        /// </param>
        /// <param name="resultDataInfo">
        /// Information about the returned analytical result data block, for display with that data block in the Analytical 
        /// Results pane of Agilent EZChrom.
        /// </param>
        public void GetAnalyticalResultData(int deviceNum, int resultNumber,
            out IRCAnalyticalResultData[] resultData, out IRCAnalyticalResultDataInfo resultDataInfo)
        {
            Helper.Debug.Log(1,
                string.Format("deviceNum={0}, resultNumber={1}", deviceNum, resultNumber));

            // An empty block array and null info are returned when no analytical results driver
            // answers.
            resultData = new IRCAnalyticalResultData[0];
            resultDataInfo = null;

            (GetInstrumentControl(deviceNum) as IRCControlAnalyticalResults)
                ?.GetAnalyticalResultData(resultNumber, out resultData, out resultDataInfo);
        }

        public void GetUVSpectrumRunTraceData(int deviceNum, int traceNumber,
            out IRCUVSpectra[] UVSpectraArray, out IRCUVSpectrumTraceDataInfo traceDataInfo)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, traceNumber={1}", deviceNum, traceNumber));

            traceDataInfo = null;
            // A null info and an empty spectra array are the defaults when no UV spectrum driver
            // answers.
            UVSpectraArray = new IRCUVSpectra[0];
    
            (GetInstrumentControl(deviceNum) as IRCControlUVSpectrumTraces)?.GetUVSpectrumRunTraceData(traceNumber, out UVSpectraArray, out traceDataInfo);
        }

        public void GetUVSpectrumRunTraceDataStartOffset(int deviceNum, int traceNumber, out double offSetTime)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, traceNumber={1}", deviceNum, traceNumber));

            // The offset defaults to 0 when no UV spectrum driver answers.
            offSetTime = 0;

            (GetInstrumentControl(deviceNum) as IRCControlUVSpectrumTraces)
                ?.GetUVSpectrumRunTraceDataStartOffset(traceNumber, out offSetTime);
        }

        public void GetSpectraMonitorTraceData(int deviceNum, int traceNumber,
            out IRCMonitorTraceDataInfo signalInfo, out IRCMonitoringSpectra[] data)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, traceNumber={1}", deviceNum, traceNumber));

            signalInfo = null;
            // A null info and an empty spectra array are returned when no spectra monitor driver
            // answers.
            data = new IRCMonitoringSpectra[0];
            (GetInstrumentControl(deviceNum) as IRCControlSpectraMonitorTrace)?.GetSpectraMonitorTraceData(
                traceNumber, out signalInfo, out data);

        }

        /// <summary>
        /// Declared without the empty-delegate initializer used by most events here, so it stays
        /// null until the host subscribes.
        /// </summary>
        public event UnifiedSampleContainerDeviceChangedHandler SampleContainerDeviceChanged;

        public string UploadSampleContainerDevice(int deviceNum)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}", deviceNum));
            // Returns null, not empty text, when no sample container driver answers.
            // UploadSampleContainer follows the same rule.
            return (GetInstrumentControl(deviceNum) as IRCControlSampleContainerDevice)?.UploadSampleContainerDevice();
        }

        public void SetSampleContainer(int deviceNum, string containerLocationAddress,
            IRCSampleContainerDesciption container)
        {
            // container is dereferenced for the log, so a null container throws
            // NullReferenceException before any driver is called.
            Helper.Debug.Log(1, string.Format("deviceNum={0}, containerLocationAddress={1}, container.ContainerID={2}", deviceNum, containerLocationAddress, container.ContainerID));
            (GetInstrumentControl(deviceNum) as IRCControlSampleContainerDevice)?.SetSampleContainer(
                containerLocationAddress, container);
        }

        public string UploadSampleContainer(int deviceNum, string containerId)
        {
            Helper.Debug.Log(1, string.Format("deviceNum={0}, containerId={1}", deviceNum, containerId));
            // The container ID goes unchanged to the driver, and null comes back when none
            // answers.
            return (GetInstrumentControl(deviceNum) as IRCControlSampleContainerDevice)?.UploadSampleContainer(containerId);
        }

        public void DownloadSampleContainers(int deviceNum, string[] definitions)
        {
            // string.Join throws ArgumentNullException for a null definitions array before
            // anything is forwarded. An empty array leaves nothing after the equals sign in the
            // log.
            Helper.Debug.Log(1, string.Format("deviceNum={0}, definitions=", deviceNum) + string.Join(",", definitions));
            (GetInstrumentControl(deviceNum) as IRCControlSampleContainerDevice)?.DownloadSampleContainers(definitions);
        }
    }
}
