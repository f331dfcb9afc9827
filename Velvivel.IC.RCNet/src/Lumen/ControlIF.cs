/*
 * Adapts a UV/VIS absorbance detector to the host's RC control interfaces. The host drives
 * configuration, method download, run preparation, injection, data collection and post-run through
 * these members. Detector events feed spectra into per-channel buffers, which the host drains by
 * polling. InitializeDevice connects on a worker thread; ReportInitialized then takes the channel
 * objects from the configuration and starts a thread that publishes the requested run state every
 * 500 ms. Shared state sits behind separate lock objects, and snapshot properties build new
 * objects from the guarded fields under their locks. Sequence phases, ready monitors and the
 * aborted and runStarted flags decide which calls act.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.GenericInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.SequenceInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.Configuration;
using Velvivel.IC.Method;
using Velvivel.IC.Method.StatusPanel;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.Lumen.Method;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using static Velvivel.IC.RCNet.PlugIn.StatusPlugIn;
using Velvivel.IC.RCNet.ResourceProvider;
using Velvivel.IC.RCNet.SignalDataProvider;
using Velvivel.IC.Lumen;
using Velvivel.IC.Lumen.Data;
using Velvivel.IC.Lumen.Functions;
using Velvivel.IC.Lumen.Status;
using Debug = Velvivel.IC.RCNet.Helper.Debug;
using Channel = Velvivel.IC.RCNet.Helper.Channel;

#endregion

namespace Velvivel.IC.RCNet.Lumen
{
    /// <summary>
    /// One object implements every host interface, so the host may call its members from different
    /// threads. DoDirectControl and InitializeDevice hand their work to the thread pool, and
    /// DownloadSettings hands it to a task. Detector event handlers run on whatever thread the
    /// detector raises them from. For these reasons most shared fields are read under a lock or
    /// through a snapshot property.
    /// </summary>
    public class ControlIF : IRCControlAutosampler, IRCControlIFBase, IRCControlIFBaseEvents, IRCIFBase, IRCControlDeviceStatus,
                             IRCControlDeviceActivityState, IRCControlRun, IRCControlBasicRunStatesEvents, IRCControlAuxTraces,
                             IRCControlChromTraces, IRCControlDeviceControl, IRCControlPreSequencePhase, IRCControlPostSequencePhase,
                             IRCControlExtendRun, IRCControlPretreatUpload, IRCControlMethodUpload, IRCControlBasicStates,
                             IRCControlBasicStateInfoEvents, IRCControlMonitorTrace, IRCControlInjectionInfo, IRCResourcesProvider,
                             IRCControlDeviceGroupRuntime, IRCPostAutoConfigIF, IRCControlIFSampleExtension, IDisposable,
                             ICustomEvents, ICustomControl, IRCControlAnalyticalResults, IRCControlSpectraMonitorTrace,
                             IRCControlUVSpectrumTraces
    {
        /// <summary>
        /// Command names are matched against DirectCommand.Command in ExecuteDirectCommand. Each
        /// constant selects one branch there, and a name not listed here makes ExecuteDirectCommand
        /// throw on the pool thread, where the exception is only logged.
        /// </summary>
        public const string DirectControlCmdRequestTurnOffComponents = "RequestTurnOffComponents";
        /// <summary>
        /// This command is accepted, but its branch in ExecuteDirectCommand is empty, so it changes
        /// nothing on the detector.
        /// </summary>
        public const string DirectControlCmdRequestTurnOnComponents = "RequestTurnOnComponents";
        public const string DirectControlSetIntensityLevel = "SetIntensityLevel";
        public const string DirectControlSetIntegrationDuration = "SetIntegrationDuration";
        /// <summary>
        /// GetSpectrum only sends the request. The spectrum arrives later through the
        /// OnDemandSpectrumReceived handler and reaches the status through RefreshDeviceStatus.
        /// </summary>
        public const string DirectControlGetSpectrum = "GetSpectrum";
        public const string DirectControlResetBaseline = "ResetBaseline";
        public const string DirectControlAutoAdjust = "AutoAdjust";
        public const string DirectControlSwitchUVLamp = "SwitchUVLamp";
        public const string DirectControlSwitchVISLamp = "SwitchVISLamp";
        public const string DirectControlResetUVLampLife = "ResetUVLampLife";
        public const string DirectControlResetVISLampLife = "ResetVISLampLife";
        /// <summary>
        /// Enable and Disable toggle the monitoringIntensity event, which RefreshDeviceStatus
        /// checks on every status poll.
        /// </summary>
        public const string DirectControlEnableIntensityMonitor = "EnableIntensityMonitor";
        public const string DirectControlDisableIntensityMonitor = "DisableIntensityMonitor";

        /// <summary>
        /// These are the request names DoRequestResponse accepts. The initializer uses constants
        /// declared further down; since they are const, they are compile-time values, and their
        /// position in the class does not matter.
        /// </summary>
        public static readonly IList<string> ReqRespCmds = new List<string>(new[]
        {
            RequestResponseConnectionState,
            RequestResponseInstrumentSetupAllowed,
            RequestResponseDirectControlAllowed,
        });

        public const int DriverRequestIdxInstrOnl = 0;
        public const int DriverRequestIdxInstrInRun = 1;
        public const int DriverRequestIdxInstrSetupAllowed = 2;
        public const int DriverRequestIdxMethCalibAllowed = 3;
        public const int DriverRequestIdxDirectControlAllowedOutsideRun = 4;
        public const int DriverRequestIdxDirectControlAllowedAnyTime = 5;
        public const int DriverRequestIdxIsSysAdmin = 6;
        public const int DriverRequestIdxIsInstrAdmin = 7;
        public const int DriverRequestIdxManualTuningAllowed = 11;
        public const int DriverRequestIdxAutoTuningAllowed = 12;

        /// <summary>
        /// Passed as the argument to ResetBaseLine in ResetBaseline, and to Shutdown after a lost
        /// connection.
        /// </summary>
        private const int WaitForInjectionInfoTimeout = 200;
        private const int WaitForAutoAdjustingTimeout = 50000;
        /// <summary>
        /// Timeout for Monitor.TryEnter on StatusDataObjectLock and OnDemandSpectrumAccessLock. If
        /// another holder keeps the lock longer, the waiting side gives up after one second instead
        /// of blocking.
        /// </summary>
        private const int LockTimeoutInSeconds = 1;
        /// <summary>
        /// DoRequestResponse matches these values and answers with one of the ResponseValue strings
        /// below: Online or Offline for the connection query, Yes or No for the two permission
        /// queries.
        /// </summary>
        public const string RequestResponseConnectionState = "GetConnectionState";
        public const string RequestResponseInstrumentSetupAllowed = "GetInstrumentSetupAllowed";
        public const string RequestResponseDirectControlAllowed = "GetDirectControlAllowed";
        /// <summary>
        /// Sleep interval of the ProcessRunStateChanges loop. A state set through
        /// RequestRunStateChange is therefore published after up to about 500 ms.
        /// </summary>
        private const int ProcessRunStateSleepTime = 500;
        public const string ResponseValueOff = "Off";
        public const string ResponseValueOn = "On";
        public const string ResponseValueOffline = "Offline";
        public const string ResponseValueOnline = "Online";
        public const string ResponseValueYes = "Yes";
        public const string ResponseValueNo = "No";

        /// <summary>
        /// These lock objects are static, so every ControlIF instance in the process shares them,
        /// and two device drivers contend on the same spectrum, data and status locks. Where they
        /// nest, DataObjectLock is taken outside SpectrumAccessLock, chromDataObjectLock and
        /// auxDataObjectLock, as in AbortRun.
        /// </summary>
        private static readonly object SpectrumAccessLock = new object();
        private static readonly object OnDemandSpectrumAccessLock = new object();
        private static readonly object DataObjectLock = new object();
        private static readonly object LockReadyMonitorList = new object();
        /// <summary>
        /// A shared zero-length array returned when a trace has no points. GetAuxTraceData and the
        /// early exits of GetChromTraceData therefore hand back an empty array rather than null.
        /// </summary>
        private static readonly double[] EmptyDoubleArray = new double[0];
        /// <summary>
        /// Guards NewRunState and stopProcessRunStateThread. These are the two values exchanged
        /// between RequestRunStateChange, TerminateDevice and the run-state thread.
        /// </summary>
        private static readonly object ThreadStateUpdateLock = new object();
        /// <summary>
        /// Guards statusDataObject. Only SafeStatusDataObject takes this lock, always with the
        /// one-second timeout.
        /// </summary>
        private static readonly object StatusDataObjectLock = new object();


        #region Public Events

        public event SetTimeProgramEventHandler SetTimeProgramEvent;

        /// <summary>
        /// The custom events start with an empty handler, so RaiseDeviceNotification, RaiseLogError
        /// and the RaiseSet methods can invoke them without a null check. A subscriber's own
        /// removal cannot take that initial handler away.
        /// </summary>
        public event CustomDeviceNotificationEventHandler CustomDeviceNotification = (notificationType, notificationData, deviceNum) => { };

        /// <summary>
        /// The request list is passed by ref. RequestDriver passes null in and reads back whatever
        /// array a subscriber stores in it.
        /// </summary>
        public event CustomDriverRequestEventHandler CustomDriverRequest = (string[] requestIdentifierList, ref IRCDriverRequest[] driverRequestList, int deviceNum) => { };

        public event CustomLogErrorEventHandler CustomLogError = (errorCode, messageInLocalLanguage, messageInEnglish, deviceNum, timeout) => { };

        public event CustomConnectionStateEventHandler CustomSetDeviceConnectionState = (state, deviceNum) => { };

        public event CustomErrorStateEventHandler CustomSetDeviceErrorState = (state, deviceNum) => { };

        public event CustomErrorMessageStateEventHandler CustomErrorMessageState = (state, deviceNum, errorMessage) => { };

        public event CustomReadyStateEventHandler CustomSetDeviceReadyState = (state, deviceNum) => { };

        public event CustomRunStateEventHandler CustomSetDeviceRunState = (state, deviceNum) => { };

        public event CustomSequenceLockEventHandler CustomSequenceLock = (first, second) => { };

        /// <summary>
        /// RaiseLogError raises this for eLogAndAbortSequence, with a turn-off command for
        /// StatusPluginType.All.
        /// </summary>
        public event TurnOffComponentsEventHandler RequestTurnOffComponents = directCommand => { };

        /// <summary>
        /// Raised from BasicStateInfosPropertyChanged with a BasicStateInfos snapshot.
        /// </summary>
        public event StateInfoChangedEventHandler StateInfoChanged = stateInfos => { };
        #endregion

        /// <summary>
        /// Set by AbortRun and Disconnect, and cleared by InitializeDevice and
        /// InitializeDeviceForRun. While it is set, trace getters report EndOfData and the run and
        /// completion messages are skipped.
        /// </summary>
        private bool aborted;
        /// <summary>
        /// Internal device runtime for the device in seconds. Only supported by a few drivers 
        /// </summary>
        private double deviceRunTimeInSeconds;
        /// <summary>
        /// Stops using standard run time if true. Only supported by a few drivers
        /// </summary>
        private bool isMethodRunTimeOverruled;
        /// <summary>
        /// Set whenever the PostTime sequence has completed. The run can then be completed
        /// </summary>
        private bool isPostTimeComplete;
        /// <summary>
        /// Injection details kept by PerformInjection for non-EXTERNAL injectors, with the volume
        /// divided by 1000. InitializeDeviceForRun sets both back to null.
        /// </summary>
        private RCInjectionType currentSampleInjectionType;
        private RCInjectionType nextSampleInjectionType;

        /// <summary>
        /// Assigned from the configuration in ReportInitialized, so it stays null until the first
        /// successful connection. Every member that locks SpectrumAccessLock works on this object.
        /// </summary>
        private SpectrumChannel spectrumChannel;
        /// <summary>
        /// Resource providers keyed by config, method and controling. The dictionary is built once
        /// in the constructor; SetConfigSettings and DownloadSettings register replacement objects
        /// with it later.
        /// </summary>
        private readonly IDictionary<string, ResourceProvider.ResourceProvider> resourceProviders;
        /// <summary>
        /// Reset by InitializeDevice and set at the end of ReportInitialized, once the channels and
        /// the run-state thread are in place.
        /// </summary>
        private readonly ManualResetEvent reportedInitialized = new ManualResetEvent(false);
        /// <summary>
        /// Set while the detector auto-adjusts: AutoAdjust sets it before sending the request, and
        /// the AutoAdjustStateChanged handler sets or resets it as the detector reports.
        /// RefreshDeviceStatus reads it with WaitOne(0) as a non-blocking flag.
        /// </summary>
        private readonly ManualResetEvent autoAdjusting = new ManualResetEvent(false);
        /// <summary>
        /// Eight wavelength and bandwidth definitions. InitializeDevice adds them, and
        /// DownloadSettings overwrites them from the method. SpectrumReceived computes one
        /// chromatogram point per active definition.
        /// </summary>
        private readonly List<ChannelDataObject> channelDefinitions = new List<ChannelDataObject>();
        /// <summary>
        /// Set while intensity monitoring is enabled. RefreshDeviceStatus then requests an
        /// Intensity spectrum on each poll.
        /// </summary>
        private readonly ManualResetEvent monitoringIntensity = new ManualResetEvent(false);
        private readonly object auxDataObjectLock = new object();
        private readonly List<Channel> auxTraceChannels = new List<Channel>();
        private readonly object balancingSupportLock = new object();
        /// <summary>
        /// Shared connection, error, ready and run state. It is written only inside the RaiseSet
        /// methods under basicStateLock and read through the BasicState property.
        /// </summary>
        private readonly BasicState basicState = new BasicState();
        private readonly object basicStateInfoLock = new object();
        private readonly BasicStateInfos basicStateInfos = new BasicStateInfos();
        private readonly object basicStateLock = new object();
        private readonly object chromDataObjectLock = new object();
        /// <summary>
        /// Starts signalled. It is reset when a turn-off command or a new run begins, and only the
        /// UVVISStatusUI branch of TurnOffComponents sets it again.
        /// </summary>
        private readonly ManualResetEvent turnOffComponentsPerformed = new ManualResetEvent(true);
        private readonly ResourceLockHelper resourceLockHelper = new ResourceLockHelper();
        private readonly List<Channel> chromTraceChannels = new List<Channel>();
        private readonly object configurationObjectLock = new object();
        private readonly BalancingSupport isBalancing = new BalancingSupport();
        private readonly object methodDataObjectLock = new object();
        /// <summary>
        /// The default pretreat method. UploadPretreatSettings serializes it, and nothing in this
        /// class replaces it.
        /// </summary>
        private readonly MethodDataObject pretreatDataObject = MethodDataObject.GetDefaultMethod();
        private readonly object pretreatDataObjectLock = new object();
        /// <summary>
        /// Reset when DownloadSettings starts and set when its task ends, whether it succeeds or
        /// fails. IsDeviceReadyForInjection reports eNotReady while it is reset. It starts unset,
        /// so nothing is ready for injection before the first download.
        /// </summary>
        private readonly ManualResetEvent downloadSettingsComplete = new ManualResetEvent(false);
        /// <summary>
        /// PerformInjection sets this when it stores injection details, and InitializeDeviceForRun
        /// resets it.
        /// </summary>
        private readonly ManualResetEvent isInjectionInformationSet = new ManualResetEvent(false);
        /// <summary>
        /// Lamp-state monitors. The lamp start parameters add them; InitializeDeviceForRun and
        /// AbortRun clear them. An empty list counts as ready.
        /// </summary>
        private readonly List<ReadyStateMonitorUVVIS> readyMonitorList = new List<ReadyStateMonitorUVVIS>();
        private readonly Random randomGenerator = new Random((int)DateTime.Now.Ticks);
        private readonly object resourceProviderLock = new object();
        /// <summary>
        /// Wait uses this event as a sleep of bounded length.
        /// </summary>
        private readonly ManualResetEvent mWait = new ManualResetEvent(false);
        private readonly StatusDataObject statusDataObject = new StatusDataObject(true);
        private readonly object dataValuesLock = new object();
        /// <summary>
        /// SetConfigSettings replaces this object from the host's XML. The instance is registered
        /// with the config provider, so assigning a new one also requires registering it, as
        /// SetConfigSettings does.
        /// </summary>
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Lumen);
        /// <summary>
        /// DownloadSettings replaces this object. Most members read it through the MethodDataObject
        /// property, which builds a new object from it under methodDataObjectLock.
        /// </summary>
        private MethodDataObject methodDataObject = MethodDataObject.GetDefaultMethod();
        /// <summary>
        /// UTC start of post-run. StartPostRun sets it and SetupIdleMode sets it back to MinValue.
        /// IsPostRunComplete and RefreshDeviceStatus measure post time from it.
        /// </summary>
        private DateTime postRunStartTime = DateTime.MinValue;
        /// <summary>
        /// The pre- and post-sequence phases form a small state machine. The phase methods below
        /// check and advance them under DataObjectLock.
        /// </summary>
        private SequencePhase postSequencePhase;
        private SequencePhase preSequencePhase;
        /// <summary>
        /// True from SetInjected until SetupIdleMode. It gates trace data delivery and runtime
        /// reporting.
        /// </summary>
        private bool runStarted;
        /// <summary>
        /// Used in Unitys to update the eRunTime through GetDeviceStatus but keeps the same ThreadState, causing it to run around eRunStarting for a while.
        /// </summary>
        private Thread runStateUpdateThread;
        /// <summary>
        /// Local time of the first SetInjected of a run. GetElapsedRuntimeSecs measures from it.
        /// </summary>
        private DateTime startOfRun;
        /// <summary>
        /// Used for all hardware calls to avoid reaching the MaxRequestBufferSize. Initialized in SetConfigSettings so it will not change after the first connection.
        /// </summary>
        private InstrumentsInstrument staticInstrumentConfiguration;
        private int statusRequestCount;
        /// <summary>
        /// Set once by TerminateDevice. The run-state thread returns when it sees the flag.
        /// </summary>
        private bool stopProcessRunStateThread;
        /// <summary>
        /// The last state passed to SetTimeProgramEngineState. Unless it is Finished or Cancelled,
        /// StartPostRun and EndPostRun raise an abort-sequence error for a run that was not
        /// aborted.
        /// </summary>
        private TimeProgramEngineState timeProgramEngineState;
        /// <summary>
        /// Volatile because the connect worker sets it while status polls read it.
        /// RefreshDeviceStatus does nothing while it is false.
        /// </summary>
        public volatile bool Initialized;
        internal int IdMethod;
        internal int IdPretreat;
        /// <summary>
        /// Used in the Unitys to reset the NewRuntime when calling IsDeviceInitializedForRun the second time in the same run.
        /// </summary>
        public volatile bool StatusInitialized;

        /// <summary>
        /// Source of the basic states information
        /// </summary>
        private StatusRequest statusRequest;

        //lumen provider
        private UvVisDetector uvVisDetector;

        /// <summary>
        /// Builds the three resource providers under resourceProviderLock and registers the current
        /// configuration, the method and a ControllingWrapper. Later provider changes and
        /// basic-state changes are forwarded to the handlers below.
        /// </summary>
        public ControlIF()
        {
            lock (resourceProviderLock)
            {
                resourceProviders = new Dictionary<string, ResourceProvider.ResourceProvider>
                {
                     {"config", new ResourceProvider.ResourceProvider("config")},
                     {"method", new ResourceProvider.ResourceProvider("method")},
                     {"controling", new ResourceProvider.ResourceProvider("controling")}
                };

                resourceProviders["config"].Register(configDataObject);
                resourceProviders["method"].Register(methodDataObject);
                resourceProviders["controling"].Register(new ControllingWrapper(this));

                // The handlers for these events forward config and method provider changes to the
                // host as device notifications.
                resourceProviders["config"].Changed += ConfigProviderChanged;
                resourceProviders["method"].Changed += MethodProviderChanged;
            }

            basicState.PropertyChanged += BasicStatePropertyChanged;
            basicStateInfos.PropertyChanged += BasicStateInfosPropertyChanged;
        }

        public event DeviceNotificationEventHandler DeviceNotification;

        public event DriverRequestEventHandler DriverRequest;

        public event LogErrorEventHandler LogError;

        public event ConnectionStateEventHandler SetDeviceConnectionState;

        public event ErrorStateEventHandler SetDeviceErrorState;

        public event ReadyStateEventHandler SetDeviceReadyState;

        public event RunStateEventHandler SetDeviceRunState;
        /// <summary>
        /// Accesses resources inside of the device. Useful when implementing custom pre and post methods. (i.e. DeviceNum)
        /// </summary>
        public int DeviceNum { get; set; }
        /// <summary>
        /// Gets or sets the name of the method to use on upload/download
        /// </summary>
        public string MethodName { get; set; }

        /// <summary>
        /// Gets or sets the method xml settings string. Used by the upload and download methods.
        /// </summary>
        public string MethodXmlSettings { get; set; }

        /// <summary>
        /// Holds a reference to the sequence engine object. Useful when implementing pre and post method controls.
        /// </summary>
        public RCSequenceHelper SequenceHelper { get; set; }

        public ESequenceModeEndReason SequenceModeEndReason { get; set; }

        /// <summary>
        /// Gets or sets the start methodLine number of the method. Used by the upload and download methods.
        /// </summary>
        public int StartLineNumber { get; set; }

        /// <summary>
        /// Pass the method's runtime into the driver (e.g. to stop after a sample's runtime).
        /// </summary>
        protected double DeviceRunTimeInSeconds
        {
            // Once the setter has stored a runtime, the getter returns it; otherwise it returns
            // the method's RecordingTime multiplied by 60, so RecordingTime 15 gives 900. The flag
            // and value are read once into locals, so the log line shows exactly the values used.
            get
            {
                double newDeviceRunTimeInSeconds;

                var myIsMethodRunTimeOverruled = isMethodRunTimeOverruled;
                var myDeviceRunTimeInSeconds = deviceRunTimeInSeconds;

                var method = MethodDataObject;
                {
                    newDeviceRunTimeInSeconds = myIsMethodRunTimeOverruled ? myDeviceRunTimeInSeconds : (method.RecordingTime * 60.0);
                }

                Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}, isMethodRunTimeOverruled={1}, newDeviceRunTimeInSeconds={2}", DeviceNum, myIsMethodRunTimeOverruled, newDeviceRunTimeInSeconds));

                return newDeviceRunTimeInSeconds;
            }

            set
            {
                // The setter marks the runtime as overruled. Nothing in this class clears that
                // flag, so later reads keep returning the stored value even after another method
                // is downloaded.
                isMethodRunTimeOverruled = true;
                deviceRunTimeInSeconds = value;
            }
        }

        /// <summary>
        /// Each read constructs a new BasicState from the guarded field while holding
        /// basicStateLock. Callers work with that object, and state changes go through the RaiseSet
        /// methods instead.
        /// </summary>
        private BasicState BasicState
        {
            get
            {
                lock (basicStateLock)
                {
                    return new BasicState(basicState);
                }
            }
        }

        /// <summary>
        /// Same pattern as BasicState: a new BasicStateInfos is built from the guarded field under
        /// basicStateInfoLock.
        /// </summary>
        private BasicStateInfos BasicStateInfos
        {
            get
            {
                lock (basicStateInfoLock)
                {
                    return new BasicStateInfos(basicStateInfos);
                }
            }
        }

        /// <summary>
        /// Builds a new ConfigurationObject from the field under configurationObjectLock. Several
        /// members read configDataObject directly instead of through this property.
        /// </summary>
        private ConfigurationObject ConfigDataObject
        {
            get
            {
                lock (configurationObjectLock)
                {
                    return new ConfigurationObject(configDataObject);
                }
            }
        }

        /// <summary>
        /// Builds a new BalancingSupport from the field under balancingSupportLock.
        /// </summary>
        private BalancingSupport IsBalancing
        {
            get
            {
                lock (balancingSupportLock)
                {
                    return new BalancingSupport(isBalancing);
                }
            }
        }

        /// <summary>
        /// Builds a new MethodDataObject from the field under methodDataObjectLock.
        /// DownloadSettings assigns a new object to the field, so a snapshot taken earlier keeps
        /// showing the method that was current when it was taken.
        /// </summary>
        private MethodDataObject MethodDataObject
        {
            get
            {
                lock (methodDataObjectLock)
                {
                    return new MethodDataObject(methodDataObject);
                }
            }
        }

        /// <summary>
        /// Marks the run aborted, stops collection on the spectrum, chromatogram and auxiliary
        /// channels, and logs the abort as an information message. Clearing the ready monitors
        /// first leaves IsDeviceReadyForInjection depending only on the download event.
        /// </summary>
        public void AbortRun()
        {
            Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}", DeviceNum));

            var message = string.Empty;

            var errorInfoData = ELogErrorCodes.eLogInformationMessage;

            ReadyMonitorClear();

            RaiseLogError(errorInfoData, message, message);

            // The channel locks are taken inside DataObjectLock here. Any other code that needs
            // DataObjectLock together with a channel lock must take them in the same order.
            lock (DataObjectLock)
            {
                aborted = true;

                lock (SpectrumAccessLock)
                {
                    spectrumChannel.StopCollecting();
                }

                lock (chromDataObjectLock)
                {
                    foreach (var channel in chromTraceChannels)
                    {
                        channel.StopCollecting();
                    }
                }

                lock (auxDataObjectLock)
                {
                    foreach (var channel in auxTraceChannels)
                    {
                        channel.StopCollecting();
                    }
                }
            }


            // GetParamList takes a leading null and nine strings. Which slot carries the device
            // name differs between actions: for RunAborted it is the eighth string.
            var errorMessageList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
            var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                         LogActionType.RunAborted,
                                                         ExecutionState.succeeded,
                                                         errorMessageList,
                                                         solutionList);
            RaiseLogError(errorInfoData, message, message);
        }

        /// <summary>
        /// Ends acquisition. It logs completion unless the run was aborted, stops all channels, and
        /// hands over to StartPostRun, which either enters post-run or returns the device to idle.
        /// </summary>
        public void AcquisitionIsComplete()
        {
            Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}", DeviceNum));

            bool localAborted;
            lock (DataObjectLock)
            {
                localAborted = aborted;
            }

            if (!localAborted)
            {
                // For AcquisitionComplete the device name is the first string, unlike RunAborted
                // above.
                var errorMessageList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
                var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                                 LogActionType.AcquisitionComplete,
                                                                 ExecutionState.succeeded,
                                                                 errorMessageList,
                                                                 solutionList);

                RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
            }

            lock (SpectrumAccessLock)
            {
                spectrumChannel.StopCollecting();
            }

            lock (chromDataObjectLock)
            {
                foreach (var channel in chromTraceChannels)
                {
                    channel.StopCollecting();
                }
            }

            lock (auxDataObjectLock)
            {
                foreach (var channel in auxTraceChannels)
                {
                    channel.StopCollecting();
                }
            }

            StartPostRun();
        }

        /// <summary>
        /// Releases the wait event and the detector. A connected detector is disconnected first,
        /// which also unsubscribes the seven handlers. Then a garbage collection is forced and the
        /// finalizers are waited for.
        /// </summary>
        public void Dispose()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            if (null != mWait)
            {
                mWait.Dispose();
            }
            if (null != uvVisDetector)
            {
                if (uvVisDetector.IsConnected)
                {
                    Disconnect();
                }
                uvVisDetector.Dispose();
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #region Direct Control

        /// <summary>
        /// Sends a direct control request to the device.
        /// </summary>
        /// <param name="xmlDirectInfo">XML serialization of a RCDirectControl object.</param>
        public void DoDirectControl(string xmlDirectInfo)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            // Only parsing happens on the caller's thread, so malformed XML throws back to the
            // host. Errors in the command itself, including an unknown command name, are caught on
            // the pool thread and only logged.
            DirectCommand directCommand;
            if (!SerializableHelper.SetXml(out directCommand, xmlDirectInfo))
            {
                throw new RCFatalException("bad sample detector command");
            }

            ThreadPool.QueueUserWorkItem(
                c =>
                {
                    // Names the thread only if it has no name yet, so a reused pool thread keeps
                    // the name from its first work item.
                    if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = string.Format("ExecuteDirectCommand DeviceNum={0}", DeviceNum);

                    try
                    {
                        ExecuteDirectCommand(directCommand, xmlDirectInfo);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorFormat(Debug.Language.Cs, "{0}", ex);
                    }
                });
        }

        /// <summary>
        /// Dispatches by command name. Each branch runs synchronously on the calling pool thread
        /// and uses uvVisDetector, which InitializeDevice's worker creates, so the detector
        /// branches expect InitializeDevice to have run.
        /// </summary>
        private void ExecuteDirectCommand(DirectCommand directCommand, string xmlDirectInfo)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);
            switch (directCommand.Command)
            {
                case DirectControlCmdRequestTurnOffComponents:
                    // The event is reset before TurnOffComponents, so it is set again only if the
                    // UVVISStatusUI branch actually switches the lamps off.
                    turnOffComponentsPerformed.Reset();
                    TurnOffComponents(true, directCommand);
                    break;
                case DirectControlCmdRequestTurnOnComponents:
                    break;
                case DirectControlSetIntensityLevel:
                    SetIntensityLevel(directCommand);
                    break;
                case DirectControlSetIntegrationDuration:
                    SetIntegrationDuration(directCommand);
                    break;
                case DirectControlGetSpectrum:
                    GetSpectrum(directCommand);
                    break;
                case DirectControlResetBaseline:
                    ResetBaseline(directCommand);
                    break;
                case DirectControlAutoAdjust:
                    AutoAdjust(directCommand);
                    break;
                case DirectControlEnableIntensityMonitor:
                    EnableIntensityMonitor(directCommand);
                    break;
                case DirectControlDisableIntensityMonitor:
                    DisableIntensityMonitor(directCommand);
                    break;
                case DirectControlSwitchUVLamp:
                    SwitchUVLamp(directCommand);
                    break;
                case DirectControlSwitchVISLamp:
                    SwitchVISLamp(directCommand);
                    break;
                case DirectControlResetUVLampLife:
                    ResetUVLampLife(directCommand);
                    break;
                case DirectControlResetVISLampLife:
                    ResetVISLampLife(directCommand);
                    break;
                default:
                    // The exception text carries the whole request XML, not just the command name.
                    var ex = new RCFatalException(string.Format("unknown direct control command '{0}'", xmlDirectInfo));
                    Debug.LogError(Debug.Language.Cs, ex.Message);

                    throw ex;
            }
        }

        /// <summary>
        /// Sets the requested run state back to eRIdle and clears the monitoring flag, so status
        /// polls stop asking the detector for Intensity spectra.
        /// </summary>
        private void DisableIntensityMonitor(DirectCommand directCommand)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            RequestRunStateChange(EDeviceRunStates.eRIdle);
            monitoringIntensity.Reset();
        }

        private void EnableIntensityMonitor(DirectCommand directCommand)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            // eRIdleSetup is requested while monitoring, and RefreshDeviceStatus then asks for a
            // Intensity spectrum on every status poll.
            RequestRunStateChange(EDeviceRunStates.eRIdleSetup);
            monitoringIntensity.Set();
        }

        /// <summary>
        /// Resets the VIS lamp life counter. Unlike ResetUVLampLife, it writes no log entry.
        /// </summary>
        private void ResetVISLampLife(DirectCommand directCommand)
        {
            uvVisDetector.ResetVISLampLife();
        }

        /// <summary>
        /// Resets the UV lamp life counter and logs it as an information message under the
        /// SwitchLamp action.
        /// </summary>
        private void ResetUVLampLife(DirectCommand directCommand)
        {
            uvVisDetector.ResetUVLampLife();

            var errorMessageList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");

            var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl,
                                                             LogActionType.SwitchLamp,
                                                             ExecutionState.succeeded,
                                                             errorMessageList,
                                                             solutionList);

            RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
        }

        /// <summary>
        /// Only parameters with the VISLampOnOff id take effect; other parameters are ignored
        /// silently.
        /// </summary>
        private void SwitchVISLamp(DirectCommand directCommand)
        {
            foreach (CommandParam commandParam in directCommand.Params)
                if (commandParam.ID == (int)LumenDevicePropertySet.VISLampOnOff)
                {
                    // The parameter value is cast to WriteParameter, so the sender must encode On
                    // or Off as that enum. Each matching parameter switches the lamp and logs one
                    // message, so two matching parameters switch twice.
                    uvVisDetector.VISLampOnOff((WriteParameter)commandParam.Value, false);

                    var errorMessageList = LogHelper.Instance.GetParamList(null, "VIS Lamp", (WriteParameter)commandParam.Value == WriteParameter.On ? "on" : "off", "", "", "", "", "", configDataObject.DeviceName, "");
                    var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl,
                        LogActionType.SwitchLamp,
                        ExecutionState.succeeded,
                        errorMessageList,
                        solutionList);

                    RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
                }
        }

        private void SwitchUVLamp(DirectCommand directCommand)
        {
            // Same handling as SwitchVISLamp, for the UV lamp: only UVLampOnOff parameters act,
            // and all others are skipped without an error.
            foreach (CommandParam commandParam in directCommand.Params)
                if (commandParam.ID == (int)LumenDevicePropertySet.UVLampOnOff)
                {
                    uvVisDetector.UVLampOnOff((WriteParameter)commandParam.Value, false);
                    
                    var errorMessageList = LogHelper.Instance.GetParamList(null, "UV Lamp", (WriteParameter)commandParam.Value == WriteParameter.On ? "on" : "off", "", "", "", "", "", configDataObject.DeviceName, "");
                    var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl,
                        LogActionType.SwitchLamp,
                        ExecutionState.succeeded,
                        errorMessageList,
                        solutionList);

                    RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
                }
        }

        /// <summary>
        /// autoAdjusting is set before the request goes out, so the next status poll already
        /// reports adjusting and serves LastSpectrum. The AutoAdjustStateChanged handler resets the
        /// flag when the detector reports the end.
        /// </summary>
        private void AutoAdjust(DirectCommand directCommand)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            autoAdjusting.Set();
            uvVisDetector.AutoAdjust();
        }

        /// <summary>
        /// Zeroes the baseline, then requests a fresh Baseline (zero intensity) spectrum. Later absorbance
        /// calculations use that spectrum as their reference.
        /// </summary>
        private void ResetBaseline(DirectCommand directCommand)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            // The baseline reset comes first, then the Baseline request. The requested spectrum
            // arrives through OnDemandSpectrumReceived and becomes LastZeroSpectrum there.
            uvVisDetector.ResetBaseLine(WaitForInjectionInfoTimeout);
            uvVisDetector.GetSpectrum(SpectrumType.Baseline, 3);

            var errorMessageList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");

            var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl,
                                                             LogActionType.ResetBaseline,
                                                             ExecutionState.succeeded,
                                                             errorMessageList,
                                                             solutionList);

            RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
        }

        /// <summary>
        /// Requests one spectrum per SpectrumType parameter and throws ArgumentException for any
        /// other parameter id; parameters before the bad one have already been sent. A refused
        /// request is only logged. A delivered spectrum arrives through OnDemandSpectrumReceived.
        /// </summary>
        private void GetSpectrum(DirectCommand directCommand)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            foreach (CommandParam commandParam in directCommand.Params)
                if (commandParam.ID == (int)LumenDevicePropertySet.SpectrumType)
                {
                    // The second argument is 3, as in every Baseline request in this class;
                    // RefreshDeviceStatus passes 1 for its Intensity requests.
                    if (!uvVisDetector.GetSpectrum((SpectrumType)commandParam.Value, 3))
                    {
                        Debug.LogError(Debug.Language.Cs, string.Format("Failed to get spectrum of type {0}", (SpectrumType)commandParam.Value));
                    }
                }
                else
                {
                    throw new ArgumentException("Incorrect parameter " + ((LumenDevicePropertySet)commandParam.ID));
                }
        }

        /// <summary>
        /// Writes the integration duration from each IntegrationDuration parameter, casting the
        /// value to float. Any other id throws ArgumentException after the earlier parameters were
        /// applied.
        /// </summary>
        private void SetIntegrationDuration(DirectCommand directCommand)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            foreach (CommandParam commandParam in directCommand.Params)
                if (commandParam.ID == (int)LumenDevicePropertySet.IntegrationDuration)
                {
                    uvVisDetector.IntegrationDuration = (float)commandParam.Value;
                    // Clearing StatusInitialized makes the next RefreshDeviceStatus repeat its
                    // one-time read of lamp availability and measure mode.
                    StatusInitialized = false;
                }
                else
                {
                    throw new ArgumentException("Incorrect parameter " + ((LumenDevicePropertySet)commandParam.ID));
                }
        }

        /// <summary>
        /// Same pattern as SetIntegrationDuration for the intensity level: matching parameters are
        /// written and logged, any other id throws, and the status capability read is repeated.
        /// </summary>
        private void SetIntensityLevel(DirectCommand directCommand)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            foreach (CommandParam commandParam in directCommand.Params)
                if (commandParam.ID == (int)LumenDevicePropertySet.IntensityLevel)
                {
                    Debug.Log(Debug.Language.Cs, String.Format("uvVisDetector.IntensityLevel = {0}", (float)commandParam.Value));
                    uvVisDetector.IntensityLevel = (float)commandParam.Value;
                    StatusInitialized = false;
                }
                else
                {
                    throw new ArgumentException("Incorrect parameter " + ((LumenDevicePropertySet)commandParam.ID));
                }
        }

        /// <summary>
        /// Executes specified synchronous control request and returns a response.
        /// </summary>
        /// <param name="xmlRequest">Serialized request command.</param>
        /// <param name="xmlResponse">Serialized response command.</param>
        public void DoRequestResponse(string xmlRequest, out string xmlResponse)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            xmlResponse = string.Empty;

            DirectCommand directCommand;
            if (!SerializableHelper.SetXml(out directCommand, xmlRequest))
            {
                throw new RCFatalException("bad request response command '" + xmlRequest + "'");
            }

            DirectResponse directResponse;

            // Answers synchronously on the caller's thread. Connection state comes from a
            // BasicState snapshot, setup permission from asking the host through RequestDriver,
            // and direct-control permission from local state.
            switch (directCommand.Command)
            {
                case RequestResponseConnectionState:

                    lock (DataObjectLock)
                    {
                        BasicState tempBasicState = BasicState;
                        directResponse = new DirectResponse(directCommand, tempBasicState.ConnectionState == EDeviceConnectionStates.eDeviceOnline ? ResponseValueOnline : ResponseValueOffline);
                    }

                    break;

                case RequestResponseInstrumentSetupAllowed:
                    var setupAllowed = directCommand;
                    // RequestDriver returns false for a missing, miscounted or malformed answer,
                    // so in all of those cases this query answers No.
                    directResponse = new DirectResponse(setupAllowed, RequestDriver(DriverRequestIdentifier.InstrumentSetupAllowed) ? ResponseValueYes : ResponseValueNo);
                    break;
                case RequestResponseDirectControlAllowed:
                    var controlAllowed = directCommand;
                    directResponse = new DirectResponse(controlAllowed, IsDirectControlAllowed() ? ResponseValueYes : ResponseValueNo);
                    break;

                default:
                    var ex = new RCFatalException("unknown request response command '" + directCommand.Command + "'");
                    Debug.LogError(Debug.Language.Cs, ex.Message);

                    throw ex;
            }
            SerializableHelper.GetXml(directResponse, out xmlResponse);
        }

        #endregion Direct Control

        #region Configuration

        /// <summary>
        /// Configuration is applied through SetConfigSettings; this entry point only logs the XML
        /// it receives.
        /// </summary>
        public void DownloadConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(Debug.Language.Cs, xmlConfigSettings);
        }

        public void DownloadPretreatSettings(string xmlPretreat)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);
        }

        /// <summary>
        /// Used to update values from the instrument after "Download to Instrument" is clicked.
        /// </summary>
        public void DownloadSettings(string method, IRCDownloadInfo downloadInfo)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            // Resetting first makes IsDeviceReadyForInjection report eNotReady from this moment
            // until the setup task below ends.
            downloadSettingsComplete.Reset();

            lock (DataObjectLock)
            {
                // The parsed method replaces the field. The new object gets the method ResourceId
                // and is registered, so the method provider serves it from now on.
                if (!SerializableHelper.SetXml(out methodDataObject, method))
                {
                    throw new RCFatalException("method xml is invalid. could not create the method");
                }

                methodDataObject.ResourceId = "method";
                resourceProviders["method"].Register(methodDataObject);

                // Aligns the eight fixed channel definitions with the method. A channel number
                // found in the method becomes active with the method's bandwidth and wavelength;
                // any other becomes inactive. For a method defining channels 1 and 3, only
                // definitions 1 and 3 stay active, and SpectrumReceived feeds only those traces.
                foreach (var channelDefinition in channelDefinitions)
                {
                    var methodChannelDefinition = methodDataObject.AbsorbanceDetector.Channels.FirstOrDefault(chan => chan.ChannelNumber == channelDefinition.ChannelNumber);
                    if (methodChannelDefinition != null)
                    {
                        channelDefinition.Active       = true;
                        channelDefinition.Bandwidth    = methodChannelDefinition.Bandwidth;
                        channelDefinition.Wavelength   = methodChannelDefinition.Wavelength;
                    }
                    else
                    {
                        channelDefinition.Active       = false;
                    }                    
                }

            }

            // Hardware setup runs on a task, so this call returns to the host at once. A faulted
            // task is handled by the continuation below.
            var task = Task.Factory.StartNew(() => DownloadSettingsAsync());

            // A failure of the setup is logged and reported when the task ends, and the
            // completion event is set.
            task.ContinueWith(t =>
            {
                // GetBaseException unwraps the task's AggregateException, so the log and the host
                // get the innermost message.
                var message = t.Exception?.GetBaseException().Message;
                Debug.LogError(Debug.Language.Cs, message);
                downloadSettingsComplete.Set();
                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, message);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Clears the error state, refreshes channel runtimes and pushes the method's lamp and
        /// detector parameters, then signals completion. An exception skips the signal here and
        /// leaves it to the fault continuation in DownloadSettings.
        /// </summary>
        private void DownloadSettingsAsync()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            RaiseSetDeviceErrorState(EDeviceErrorStates.eNoErrors);

            UpdateChannelRunTimes();
            SetupMethod();

            downloadSettingsComplete.Set();

            var errorMessageList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
            var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                                                             LogActionType.LoadMethod,
                                                             ExecutionState.succeeded,
                                                             errorMessageList,
                                                             solutionList);

            RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
            Debug.Log(Debug.Language.Cs, "end");
        }
        #endregion

        #region User Interface

        /// <summary>
        /// Adds the extension to the runtime of every channel, in the same unit as RuntimeInSecs. A
        /// channel at 900 with extendTime 120 ends up at 1020.
        /// </summary>
        public void ExtendRun(double extendTime)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            lock (SpectrumAccessLock)
            {
                spectrumChannel.RuntimeInSecs += extendTime;
            }

            lock (chromDataObjectLock)
            {
                foreach (var channel in chromTraceChannels)
                {
                    channel.RuntimeInSecs += extendTime;
                }
            }

            lock (auxDataObjectLock)
            {
                foreach (var channel in auxTraceChannels)
                {
                    channel.RuntimeInSecs += extendTime;
                }
            }
        }

        /// <summary>
        /// Always returns empty arrays with EndOfData false; auxiliary channel data is not read
        /// here.
        /// </summary>
        public void GetAuxTraceData(int traceNumber, out double[] time, out double[] data, out IRCAuxTraceDataInfo traceDataInfo)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            traceDataInfo = new AuxTraceDataInfoHelper { EndOfData = false };

            time = EmptyDoubleArray;
            data = EmptyDoubleArray;
            Debug.Log(Debug.Language.Cs, "end");
        }

        /// <summary>
        /// Returns a snapshot built under basicStateInfoLock.
        /// </summary>
        public IRCBasicStateInfos GetBasicStateInfos()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            return BasicStateInfos;
        }

        public IRCBasicStates GetBasicStates()
        {
            // The four states are logged from one snapshot, and that same snapshot is returned.
            BasicState tempBasicState = BasicState;

            Debug.Log(Debug.Language.Cs, string.Format("ConnectionState={0}, ErrorState={1}, ReadyState={2}, RunState={3}",
                                                    tempBasicState.ConnectionState,
                                                    tempBasicState.ErrorState,
                                                    tempBasicState.ReadyState,
                                                    tempBasicState.RunState));
            return tempBasicState;
        }

        /// <summary>
        /// Drains the points buffered in one chromatogram channel. The count is read once and that
        /// many points are taken; values are multiplied by Misc.Conversions.AUtomAu and times
        /// divided by 1000, so 2500 becomes 2.5. Before the run starts or after an abort it returns
        /// empty arrays, with EndOfData set only in the abort case.
        /// </summary>
        public void GetChromTraceData(int traceNumber, out double[] time, out double[] chromData, out IRCChromTraceDataInfo traceDataInfo)
        {
            Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}", traceNumber));

            traceDataInfo = new ChromTraceDataInfoHelper { EndOfData = false };

            time = EmptyDoubleArray;
            chromData = EmptyDoubleArray;

            try
            {
                bool localRunStarted;
                bool localAborted;
                lock (DataObjectLock)
                {
                    localRunStarted = runStarted;
                    localAborted = aborted;
                }

                traceDataInfo.EndOfData = localAborted;

                // The non-short-circuit | evaluates both flags. With plain bools the result is the
                // same as with ||.
                if (!localRunStarted | localAborted)
                {
                    return;
                }

                lock (chromDataObjectLock)
                {

                    var channel = chromTraceChannels.Find(chan => chan.TraceNumber == traceNumber);

                    if (channel != null)
                    {
                        // The interval since the previous request is measured before draining, so
                        // the time spent draining is not counted in it.
                        var currentTime = DateTime.Now;
                        var timeSinceLastRequest = currentTime - channel.TimeOfLastRequest;

                        var numberOfDataPoints = channel.NumberOfChromTraceDataPoints;
                        if (numberOfDataPoints > 0)
                        {
                            chromData = new double[numberOfDataPoints];
                            time = new double[numberOfDataPoints];

                            for (var i = 0; i < numberOfDataPoints; i++)
                            {
                                // A null point leaves zero at index i in both arrays, yet
                                // CurrentTime still advances. Ten points at Frequency 0.5 move
                                // CurrentTime by 5 whether or not every point was present.
                                var dataPoint = channel.NextChromTraceDataPoint(DeviceNum, traceNumber);
                                if (null != dataPoint)
                                {
                                    chromData[i] = dataPoint.Value * Misc.Conversions.AUtomAu;
                                    time[i] = dataPoint.Time / 1000.0;
                                    Debug.Log(Debug.Language.CsVerbose, string.Format("time[{0}]={1}, chromData[{2}]={3}", i, time[i], i, chromData[i]));
                                }
                                channel.CurrentTime += channel.Frequency;
                            }

                            channel.UpdatePointsCollected(numberOfDataPoints, DeviceNum, traceNumber);
                            // The interval is truncated to whole seconds: 1.9 s adds 1, so polls
                            // less than a second apart add nothing to ElapsedTimeInSecs.
                            channel.ElapsedTimeInSecs += (int)timeSinceLastRequest.TotalSeconds; // data retrieval does not influence in the ElapsedTimeInSecs so we have to keep track of it here.
                        }
                        else
                        {
                            Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}. No points available.", traceNumber));
                        }

                        // Updated even when no points were available, so the next interval starts
                        // from this poll.
                        channel.TimeOfLastRequest = currentTime;

                        traceDataInfo.EndOfData = channel.EndOfData;

                        Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}. EndOfData={1}", traceNumber, traceDataInfo.EndOfData));
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, ex.Message);
                // Only the message goes into the RCFatalException; the original exception is not
                // attached.
                throw new RCFatalException(ex.Message);
            }

            Debug.Log(Debug.Language.Cs, "end");
        }

        public void GetChromTraceDataStartOffset(int traceNumber, out double offsetTime)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            // Chromatogram data always starts at offset zero.
            offsetTime = 0f;
            Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}, offsetTime={1}", traceNumber, offsetTime));
        }

        /// <summary>
        /// Reports a single device with id 1, with the configuration serialized under
        /// configurationObjectLock as its auto-config settings. If serialization fails, it throws.
        /// </summary>
        public void GetDeviceInformation(out string[] deviceID, out string[] autoConfigSettings)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            autoConfigSettings = new string[0];
            var autoConfigSettingsResult1 = new string[1];
            var deviceIDResult = new[] { "1" };

            string xml;
            lock (configurationObjectLock)
            {
                if (!SerializableHelper.GetXml(configDataObject, out xml))
                {
                    throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
                }

                autoConfigSettingsResult1[0] = xml;
                deviceID = deviceIDResult;
                autoConfigSettings = autoConfigSettingsResult1;
            }
        }

        /// <summary>
        /// Refreshes the shared status from the detector and run state, then serializes it. A
        /// serialization failure is only logged; exceptions from the refresh are wrapped once more
        /// in RCFatalException.
        /// </summary>
        public void GetDeviceStatus(out string xmlStatus)
        {
            try
            {
                Debug.Log(Debug.Language.CsVerbose, "start");

                RefreshDeviceStatus();

                if (!SerializableHelper.GetXml(SafeStatusDataObject, out xmlStatus))
                {
                    Debug.LogError(Debug.Language.CsVerbose, String.Format("Unable to serialize {0}", SafeStatusDataObject.GetType()));
                }
            }
            catch (Exception ex)
            {
                var exception = new RCFatalException(String.Format("GetDeviceStatus failed. Exception ({0}) {1}", ex.GetType(), ex), ex);
                Debug.LogError(Debug.Language.Cs, exception.Message);

                throw exception;
            }
        }

        /// <summary>
        /// Returns the shared statusDataObject if StatusDataObjectLock is free within one second;
        /// otherwise it logs an error and returns a new, empty StatusDataObject. The lock is
        /// released before the caller uses the result, and each use of this property locks
        /// separately.
        /// </summary>
        private StatusDataObject SafeStatusDataObject
        {
            get
            {
                var statusDataObjectCopy = new StatusDataObject();
                var lockTimeSpan = TimeSpan.FromSeconds(LockTimeoutInSeconds);
                var lockHelper = false;

                try
                {
                    Monitor.TryEnter(StatusDataObjectLock, lockTimeSpan, ref lockHelper);

                    if (lockHelper)
                    {
                        Debug.Log(Debug.Language.CsLocking, "acquired lock on statusDataObject");
                        // This hands out the shared object itself; the lock covers only taking the
                        // reference.
                        statusDataObjectCopy = statusDataObject;
                    }
                }
                finally
                {
                    if (lockHelper)
                    {
                        Monitor.Exit(StatusDataObjectLock);
                        Debug.Log(Debug.Language.CsLocking, "released lock on statusDataObject");
                    }
                    else
                    {
                        Debug.LogError(Debug.Language.Cs, String.Format("could not acquire lock on statusDataObject within {0} seconds.", LockTimeoutInSeconds));
                    }
                }

                return statusDataObjectCopy;
            }
        }

        /// <summary>
        /// Get the wavelength on an absorbance detector trace to be plotted. 
        /// </summary>
        /// <param name="traceNumber">channel reference number</param>
        /// <param name="signalInfo">auxiliary, chromatogram, or UV spectrum</param>
        /// <param name="time">elapsed time</param>
        /// <param name="data">absorbance measurement</param>
        public void GetMonitorTraceData(int traceNumber, out IRCMonitorTraceDataInfo signalInfo, out double[] time, out double[] data)
        {
            // Maps the host's monitor trace number to a signal trace and type, sets the axis
            // metadata from the configuration, and drains the buffered monitor points for that
            // trace. For absorbance traces it also names the trace after the channel wavelength
            // and mirrors the last value into the shared status.
            Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}", traceNumber));

            int signalTraceNumber;
            TraceBase.TraceDataType traceType;

            // The configuration translates the monitor trace number into a signal trace number and
            // a data type. The type picks the branch and the axis settings below.
            configDataObject.MapMonitorTraceNumber2SignalTraceNumber(traceNumber, out traceType, out signalTraceNumber);

            var method = MethodDataObject;
            ChannelDataObject enabledChannel = null;

            double yaxis = 0;
            // The initial trace name comes from the method. The absorbance branch replaces it with
            // a wavelength-based name when it finds a channel definition.
            signalInfo = new MonitorTraceDataInfoHelper { TraceName = method.GetChromatogramTraceName(traceNumber) };

            switch (traceType)
            {
                case TraceBase.TraceDataType.ChromTrace:
                    signalInfo.YAxisMult = configDataObject.GetChromatogramYAxisMultiplier(signalTraceNumber);
                    signalInfo.YAxisTitle = configDataObject.GetChromatogramYAxisTitle(signalTraceNumber);
                    break;
                case TraceBase.TraceDataType.AuxTrace:
                    // Auxiliary axis settings are indexed after subtracting the chromatogram trace
                    // count. With 8 chromatogram traces, monitor trace 10 uses auxiliary index 2.
                    signalInfo.YAxisMult = configDataObject.GetAuxYAxisMultiplier(traceNumber - configDataObject.GetNumChromTraces());
                    signalInfo.YAxisTitle = configDataObject.GetAuxYAxisTitle(traceNumber - configDataObject.GetNumChromTraces());
                    break;
                case TraceBase.TraceDataType.UVSpectrumTrace:
                    // Spectrum trace types are not served by this method and throw, wrapped in
                    // RCFatalException.
                    throw new RCFatalException(new NotImplementedException("UVSpectrumTrace"));
                default:
                    throw new RCFatalException(new ArgumentOutOfRangeException("traceType"));
            }

            // Start markers stay off unless a drained point flags the injection. In that case
            // StartIndex is set to 0, not to the position of that point.
            signalInfo.ResetData = false;
            signalInfo.ContainsStart = false;

            try
            {
                // From here on the arrays stay null, not empty, when no points are available or an
                // exception occurs.
                data = null;
                time = null;

                if (traceType == TraceBase.TraceDataType.AuxTrace)
                {
                    lock (auxDataObjectLock)
                    {
                        var channel = auxTraceChannels.Find(chan => chan.TraceNumber == signalTraceNumber);

                        if (channel != null)
                        {
                            var numberOfDataPoints = channel.NumberOfMonitorTraceDataPoints;

                            if (numberOfDataPoints > 0)
                            {
                                data = new double[numberOfDataPoints];
                                time = new double[numberOfDataPoints];

                                for (var i = 0; i < numberOfDataPoints; i++)
                                {
                                    // Auxiliary values are passed through unscaled, unlike the
                                    // absorbance values below, which are multiplied by
                                    // Misc.Conversions.AUtomAu.
                                    var dataPoint = channel.NextMonitorTraceDataPoint();
                                    if (null != dataPoint)
                                    {
                                        data[i] = dataPoint.Value;
                                        time[i] = dataPoint.Time / 1000.0;
                                        if (dataPoint.StartInjection)
                                        {
                                            signalInfo.StartIndex = 0;
                                            signalInfo.ContainsStart = true;
                                        }
                                        Debug.Log(Debug.Language.CsVerbose, string.Format("traceNumber={0}, time[{1}]={2}, data[{3}]={4}, signalInfo.ContainsStart={5}, signalInfo.StartIndex={6}", traceNumber, i, time[i], i, data[i], signalInfo.ContainsStart, signalInfo.StartIndex));
                                    }
                                }
                            }
                            else
                            {
                                Debug.Log(Debug.Language.Cs, "No data points available (yet), traceType=" + traceType);
                            }
                        }
                        else
                        {
                            Debug.LogWarning(Debug.Language.Cs, string.Format("no channel found for signalTraceNumber={0}, traceType={1}", signalTraceNumber, traceType));
                        }
                    }
                }
                else
                {
                    lock (chromDataObjectLock)
                    {
                        var channel = chromTraceChannels.Find(chan => chan.TraceNumber == signalTraceNumber);

                        if (channel != null)
                        {
                            //method loaded
                            var channelDefinition = method.AbsorbanceDetector != null
                                ? method.AbsorbanceDetector.Channels.SingleOrDefault(chan => chan.ChannelNumber == channel.ChannelNumber)
                                //instrument controlled from EZ
                                : channelDefinitions.Find(chan => chan.ChannelNumber == channel.ChannelNumber);

                            if (channelDefinition != null)
                            {
                                // The displayed name is built from the wavelength, so a definition
                                // at 254 yields "Absorbance @254 nm".
                                signalInfo.TraceName = string.Format("Absorbance @{0} nm", channelDefinition.Wavelength);

                                enabledChannel = channelDefinition;

                                var numberOfDataPoints = channel.NumberOfMonitorTraceDataPoints;

                                if (numberOfDataPoints > 0)
                                {
                                    data = new double[numberOfDataPoints];
                                    time = new double[numberOfDataPoints];

                                    for (var i = 0; i < numberOfDataPoints; i++)
                                    {
                                        var dataPoint = channel.NextMonitorTraceDataPoint();
                                        if (null != dataPoint)
                                        {
                                            data[i] = dataPoint.Value * Misc.Conversions.AUtomAu;
                                            time[i] = dataPoint.Time / 1000.0;
                                            if (dataPoint.StartInjection)
                                            {
                                                signalInfo.StartIndex = 0;
                                                signalInfo.ContainsStart = true;
                                            }
                                            // yaxis ends up holding the last non-null value
                                            // drained in this call. That is the value written to
                                            // the status as the channel value.
                                            yaxis = data[i];
                                            Debug.Log(Debug.Language.CsVerbose, string.Format("traceNumber={0}, time[{1}]={2}, data[{3}]={4}, signalInfo.ContainsStart={5}, signalInfo.StartIndex={6}", traceNumber, i, time[i], i, data[i], signalInfo.ContainsStart, signalInfo.StartIndex));
                                        }
                                    }

                                    // The status entry is looked up by traceNumber, the monitor
                                    // number, while the channel above was found by
                                    // signalTraceNumber. Single throws if several entries share
                                    // the number, and the catch below then sets the arrays to
                                    // null.
                                    if (SafeStatusDataObject.LumenStatusList[0].Channels.SingleOrDefault(c => c.ChannelNumber == traceNumber) != null)
                                    {
                                        SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == traceNumber).ChannelName = signalInfo.TraceName;
                                        SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == traceNumber).ChannelBandwidth= enabledChannel.Bandwidth;
                                        SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == traceNumber).ChannelWavelength= enabledChannel.Wavelength;
                                        SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == traceNumber).ChannelIsDefined= true;
                                        SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == traceNumber).ChannelValue = yaxis;
                                    }

                                }
                                else
                                {
                                    Debug.Log(Debug.Language.Cs, "No data points available (yet), traceType=" + traceType);
                                }
                            }
                            else
                            {
                                // Without a channel definition, the host gets a null signalInfo,
                                // and a status entry that was defined is marked undefined.
                                signalInfo = null;
                                var LumenChannelData = SafeStatusDataObject.LumenStatusList[0].Channels.SingleOrDefault(c => c.ChannelNumber == traceNumber);
                                if (LumenChannelData != null && LumenChannelData.ChannelIsDefined == true)
                                {
                                    Debug.Log(Debug.Language.Cs, "Set channel (" + LumenChannelData.ChannelName + ") to undefined ");
                                    SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == traceNumber).ChannelIsDefined = false;
                                }
                            }
                        }
                        else
                        {
                            Debug.LogWarning(Debug.Language.Cs, string.Format("no channel found for signalTraceNumber={0}, traceType={1}", signalTraceNumber, traceType));
                        }
                    }
                }

                if (signalInfo != null)
                {
                    Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}, traceName={1}", traceNumber, signalInfo?.TraceName));
                }
                else
                {
                    Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}, traceName=null", traceNumber));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged at normal level and turned into null arrays rather than
                // thrown to the host.
                Debug.Log(Debug.Language.Cs, ex.Message);

                data = null;
                time = null;
            }

            Debug.Log(Debug.Language.Cs, "end");
        }

        /// <summary>
        /// Translates the identifier with GetCompatibleResourceInterfaceId and returns the matching
        /// provider. Unknown identifiers and any exception both give null.
        /// </summary>
        public void GetResourceInterface(string identifier, out IRCResources resources)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            try
            {
                lock (resourceProviderLock)
                {
                    ResourceProvider.ResourceProvider resourceProvider;
                    resources = resourceProviders.TryGetValue(Velvivel.IC.RCNet.ResourceProvider.ResourceProvider.GetCompatibleResourceInterfaceId(identifier), out resourceProvider) ?
                        resourceProvider : null; //internal exception in the client
                }
            }
            catch (Exception)
            {
                resources = null;
            }
        }
        #endregion
        #region Not Implemented Methods

        #region Methods Not Implemented for Any Device

        /// <summary>
        /// Converts the configured MSB devices into editor entries. Each numeric index becomes
        /// text, and every entry is marked with the default configuration type.
        /// </summary>
        public List<TTEditor.InstrumentMsbDevice> GetMsbDevices()
        {
            var instrumentMsbDevices = new List<TTEditor.InstrumentMsbDevice>();

            foreach (var msbDevice in configDataObject.Instrument.MsbDevices)
            {
                var instrumentMsbDevice = new TTEditor.InstrumentMsbDevice
                {
                    Index = msbDevice.Index.ToString(),
                    Description = msbDevice.Description,
                    Name = msbDevice.Name,
                    Type = msbDevice.Type,
                    Volume = msbDevice.Volume,
                    ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.Default
                };

                instrumentMsbDevices.Add(instrumentMsbDevice);
            }

            return instrumentMsbDevices;
        }

        /// <summary>
        /// Converts the configured detectors into editor entries in the same way, with the index as
        /// text.
        /// </summary>
        public List<TTEditor.InstrumentDetector> GetDetectors()
        {
            var instrumentDetectors = new List<TTEditor.InstrumentDetector>();

            foreach (var instrumentDetector in configDataObject.Instrument.Detectors)
            {
                var instrumentCondDetector = new TTEditor.InstrumentDetector
                {
                    Index = instrumentDetector.Index.ToString(),
                    Description = instrumentDetector.Description,
                    Name = instrumentDetector.Name,
                    Type = instrumentDetector.Type
                };

                instrumentDetectors.Add(instrumentCondDetector);
            }

            return instrumentDetectors;
        }

        /// <summary>
        /// The counts and capability checks below all report none of these components for this
        /// device.
        /// </summary>
        public int ConductivityDetectorsCount()
        {
            return 0;
        }

        public bool HasStirrer()
        {
            return false;
        }

        public bool HasPeristalticPump()
        {
            return false;
        }

        /// <summary>
        /// Null when no configuration object exists.
        /// </summary>
        public string DeviceName => configDataObject?.DeviceName;

        public int MaxVial => 0;

        public int InjectorsCount()
        {
            return 0;
        }

        public int MSMCount()
        {
            return 0;
        }

        public int PeristalticPumpsCount()
        {
            return 0;
        }

        public int PumpsCount()
        {
            return 0;
        }

        public int GradientPumpsCount()
        {
            return 0;
        }

        /// <summary>
        /// The run state last requested through RequestRunStateChange. The run-state thread reads
        /// it under ThreadStateUpdateLock and publishes it.
        /// </summary>
        public EDeviceRunStates NewRunState { get; set; }

        #endregion

        /// <summary>
        /// Resets the run flags, adds the default channel definitions and reports initial states,
        /// then connects to the detector on a pool thread and returns. On success, the worker
        /// reports initialization, takes a Baseline spectrum and sets Initialized. On failure, it
        /// reports no device and an error; the exception thrown at the end is caught and logged on
        /// the pool thread and is never returned to the host.
        /// </summary>
        public void InitializeDevice()
        {
            Debug.Log(Debug.Language.Cs, String.Format("DeviceNum={0}", DeviceNum));

            try
            {
                Initialized = false;
                runStarted = false;
                aborted = false;
                reportedInitialized.Reset();
                StatusInitialized = false;

                // Initialize the channel definitions
                channelDefinitions.Add(new ChannelDataObject { ChannelNumber = 1, Bandwidth = 5, Wavelength = 254, Active = true });
                // Channel 1 at 254 nm is the only active default. Channels 2 to 8 sit at 200 to
                // 800 nm in 100 nm steps, all 5 nm wide, and DownloadSettings later overwrites
                // them from the method.
                channelDefinitions.Add(new ChannelDataObject { ChannelNumber = 2, Bandwidth = 5, Wavelength = 200, Active = false });
                channelDefinitions.Add(new ChannelDataObject { ChannelNumber = 3, Bandwidth = 5, Wavelength = 300, Active = false });
                channelDefinitions.Add(new ChannelDataObject { ChannelNumber = 4, Bandwidth = 5, Wavelength = 400, Active = false });
                channelDefinitions.Add(new ChannelDataObject { ChannelNumber = 5, Bandwidth = 5, Wavelength = 500, Active = false });
                channelDefinitions.Add(new ChannelDataObject { ChannelNumber = 6, Bandwidth = 5, Wavelength = 600, Active = false });
                channelDefinitions.Add(new ChannelDataObject { ChannelNumber = 7, Bandwidth = 5, Wavelength = 700, Active = false });
                channelDefinitions.Add(new ChannelDataObject { ChannelNumber = 8, Bandwidth = 5, Wavelength = 800, Active = false });

                var deviceName = configDataObject.DeviceName + " " + configDataObject.SerialNumber;

                // These states are raised before any connection attempt. The worker then sets the
                // connection, ready and error states according to the result.
                RaiseSetDeviceConnectionState(EDeviceConnectionStates.eDeviceOnline);
                RaiseSetDeviceReadyState(EDeviceReadyStates.eNotReadyExceptInjectionIsPossible);
                RaiseSetDeviceRunState(EDeviceRunStates.eRIdle);
                RaiseSetDeviceErrorState(EDeviceErrorStates.eNoErrors);

                IList<IList<string>> errorMessageList = LogHelper.Instance.GetParamList(null, deviceName, "", "", "", "", "", "", "", "");
                IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                // Messages collected here are raised one by one through the error-message event
                // and joined with CRLF for the exception text.
                var errorMessages = new List<string>();
                // Dispatch as task because opening connection is slow
                ThreadPool.QueueUserWorkItem(
                    c =>
                    {
                        if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = string.Format("AttemptConnect DeviceNum={0}", DeviceNum);
                        try
                        {
                            // The detector object is created and subscribed only once. Later calls
                            // reuse it and only connect again.
                            if (uvVisDetector == null)
                            {
                                uvVisDetector = new UvVisDetector(configDataObject.SerialNumber);
                                uvVisDetector.AutoAdjustStateChanged += UvVisDetector_AutoAdjustStateChanged;
                                uvVisDetector.ConnectionChanged += UvVisDetector_ConnectionChanged;
                                uvVisDetector.ErrorReceived += UvVisDetector_ErrorReceived;
                                uvVisDetector.OnDemandSpectrumReceived += UvVisDetector_OnDemandSpectrumReceived;
                                uvVisDetector.ShutdownStateChanged += UvVisDetector_ShutdownStateChanged;
                                uvVisDetector.SpectrumReceived += UvVisDetector_SpectrumReceived;
                                uvVisDetector.StatusChanged += UvVisDetector_StatusChanged;
                            }

                            errorMessages.Clear();

                            bool connectionSuccess = uvVisDetector.Connect(configDataObject.SerialNumber, configDataObject.Instrument.FirmwareReplyType);

                            RaiseSetDeviceConnectionState(connectionSuccess ? EDeviceConnectionStates.eDeviceOnline : EDeviceConnectionStates.eNoDeviceDetected);

                            if (connectionSuccess)
                            {
                                // Make sure IsDeviceReadyForInjection properly detects current state
                                UvVisDetector_ConnectionChanged(this, new ConnectionEventArgs { ErrorCode = 0, IsConnected = true });

                                // ReportInitialized must run before anything touches
                                // spectrumChannel or the trace lists. It assigns them from the
                                // configuration and starts the run-state thread.
                                ReportInitialized();
                                SetupIdleMode();
                                RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
                                RaiseSetDeviceErrorState(EDeviceErrorStates.eNoErrors);

                                // Reads the firmware revision after connecting. If it parses as an
                                // integer, the updated configuration is pushed to the host.
                                UpdateFirmwareRevisionFromInstrument();

                                SendConfigSettings();

                                // Briefly starts spectrum measurement to take a Baseline
                                // reference across 190 to 900 nm, then returns to idle mode.
                                uvVisDetector.Measure(StartStopParameter.Start, MeasureMode.ModeDAD, false, true);

                                // Set spectrum range
                                uvVisDetector.SpectrumFirstWavelength = 190;
                                uvVisDetector.SpectrumLastWavelength = 900;
                                // The Baseline request is answered through
                                // OnDemandSpectrumReceived, which stores the spectrum as
                                // LastZeroSpectrum, the reference for later absorbance values.
                                uvVisDetector.GetSpectrum(SpectrumType.Baseline, 3);

                                uvVisDetector.Measure(StartStopParameter.Stop, MeasureMode.ModeNone, false, true);

                                // Set last, so RefreshDeviceStatus starts polling the detector
                                // only after the baseline sequence has been issued.
                                Initialized = true;

                            }
                            else
                            {
                                RaiseSetDeviceErrorState(EDeviceErrorStates.eError);

                                // Running the disconnect handler reports no device, logs an
                                // abort-sequence error and starts a detector shutdown on another
                                // pool thread.
                                UvVisDetector_ConnectionChanged(this, new ConnectionEventArgs { ErrorCode = 0, IsConnected = false });

                                // errorMessages is cleared before Connect, and nothing adds to it
                                // in between, so the generic connection-failure message is the one
                                // reported here.
                                if (errorMessages.Count == 0)
                                {
                                    errorMessageList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, configDataObject.TypeId, configDataObject.SerialNumber, "", "", "", "", "", "");
                                    solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                                    errorMessages.Add(LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                                                                                         LogActionType.InstrumentConnection,
                                                                                         ExecutionState.failed,
                                                                                         errorMessageList,
                                                                                         solutionList));
                                }

                                var build = string.Empty;

                                foreach (var errorMessage in errorMessages)
                                {
                                    RaiseErrorMessageState(EDeviceErrorStates.eError, errorMessage);
                                    build += errorMessage + "\r\n";
                                }

                                // Thrown inside the worker and caught by the catch below, so it
                                // reaches only the debug log.
                                throw new RCFatalException(build);
                            }
                        }
                        catch (Exception ex)
                        {
                            Debug.LogErrorFormat(Debug.Language.Cs, "{0}", ex);
                        }
                    });
            }

            catch (ArgumentException)
            {

            }
        }

        /// <summary>
        /// Feeds the lamp states to the ready monitors, then copies the mode and lamp states into
        /// the status. Exceptions are logged and not passed back to the detector's event.
        /// </summary>
        private void UvVisDetector_StatusChanged(object sender, StatusEventArgs e)
        {
            Debug.Log(Debug.Language.Cs, string.Format("Mode: {0}, UVLamp: {1}, VISLamp: {2}", e.Status.ModeState, e.Status.UVLampState, e.Status.VISLampState));

            try
            {
                ReadyMonitorUpdate(UvVisStatusProperty.UVLampState, e.Status.UVLampState);
                ReadyMonitorUpdate(UvVisStatusProperty.VISLampState, e.Status.VISLampState);

                SafeStatusDataObject.LumenStatusList[0].MeasureMode = e.Status.ModeState;
                SafeStatusDataObject.LumenStatusList[0].UVLampState = e.Status.UVLampState;
                SafeStatusDataObject.LumenStatusList[0].VISLampState = e.Status.VISLampState;
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, string.Format("{0}", ex));
            }
        }

        /// <summary>
        /// Handles continuous spectra during measurement. It computes one chromatogram point per
        /// active channel definition, then stores the spectrum for the spectrum trace. Exceptions
        /// are logged and rethrown to whoever raised the event.
        /// </summary>
        private void UvVisDetector_SpectrumReceived(object sender, SpectrumReceivedEventArgs e)
        {
            double rate = 0.0;
            if (null != LastSpectrum)
            {
                var delta = e.Spectrum.Timestamp - LastSpectrum.Timestamp;
                // Timestamps are treated as milliseconds, so the rate is spectra per second: 200
                // ms between two spectra logs 5.00. The division is done in double, so equal
                // timestamps give Infinity rather than an exception.
                rate = 1000.0 / delta;
            }
            Debug.LogFormat(Debug.Language.CsVerbose, string.Format("timestamp={0}, time[min]={1}, time[sec]={2}, rate={3:F2}, format={4}", e.Spectrum.Timestamp, TimeSpan.FromMilliseconds(e.Spectrum.Timestamp).TotalMinutes, TimeSpan.FromMilliseconds(e.Spectrum.Timestamp).TotalSeconds, rate, e.Spectrum.Format));

            try
            {
                // The frames carry no wavelength range: it is the one set at initialisation.
                e.Spectrum.FirstWavelength = ConfigurationObject.WavelengthStart;
                e.Spectrum.LastWavelength = ConfigurationObject.WavelengthEnd;

                // Runs on a pool thread and takes configurationObjectLock there. It notifies the
                // host only when the wavelength count differs from the one in the configuration.
                ThreadPool.QueueUserWorkItem(c => UpdateNumberOfWavelengthsFromAcquiredSpectrum(e.Spectrum.Values.Count));

                lock (dataValuesLock)
                {
                    // Get a differential spectrum
                    var spectrumOptions = MethodDataObject?.AbsorbanceDetector;
                    // Without a method absorbance section, the helper uses no reference channel
                    // and the values 254 and 5 in the reference slots.
                    var spectrumHelper = null != spectrumOptions  
                        ? new SpectrumHelper(e.Spectrum, LastZeroSpectrum, spectrumOptions.UseReferenceChannel,
                                             spectrumOptions.ReferenceChannelWavelength,
                                             spectrumOptions.ReferenceChannelBandwidth)
                         // Device is not running
                        : new SpectrumHelper(e.Spectrum, LastZeroSpectrum, false, 254, 5); 

                    // Only active definitions that have a chromatogram channel with the same
                    // number get a point. It is taken at the definition's wavelength and
                    // bandwidth, from e.Spectrum as received, before the CalculateAbsorbance call
                    // below.
                    foreach (var channelDefinition in channelDefinitions.FindAll(def => def.Active == true))
                    {
                        var channel = chromTraceChannels.Find(chan => chan.ChannelNumber == channelDefinition.ChannelNumber);
                        if (channel != null)
                        {
                            var spectrumResult = spectrumHelper.GetDatapoint(channelDefinition.Wavelength,
                                                                             channelDefinition.Bandwidth); // in nm
                            // Added under the lock that GetChromTraceData drains the points under.
                            lock (chromDataObjectLock)
                            {
                                channel.AddDataPoint(spectrumResult);
                            }
                        }
                    }
                }

                // Intensity spectra are turned into absorbance against LastZeroSpectrum when one
                // exists. Without a baseline they are stored as intensity.
                lock (SpectrumAccessLock)
                {
                    // Update absorbance spectrum
                    if (e.Spectrum.SpectrumType == SpectrumType.Intensity)
                        if (null != LastZeroSpectrum)
                        {
                            e.Spectrum.CalculateAbsorbance(LastZeroSpectrum);
                        }
                    // LastSpectrum holds the result for the rate calculation above and for
                    // RefreshDeviceStatus during auto-adjust. Every spectrum also goes to the
                    // spectrum channel, which the spectrum trace getters drain.
                    LastSpectrum = Misc.Clone<Spectrum>(e.Spectrum);
                    spectrumChannel.AddSpectrum(new SpectrumArray(LastSpectrum));
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, string.Format("{0}", ex));
                throw;
            }
        }

        private void UvVisDetector_ShutdownStateChanged(object sender, ShutdownStateChangedEventArgs e)
        {
            Debug.Log(Debug.Language.Cs, string.Format("e.IsShuttingDown={0}", e.IsShuttingDown));
        }

        /// <summary>
        /// Handles spectra requested on demand. A Baseline spectrum becomes the reference for
        /// absorbance. Every spectrum, converted to absorbance when it is an Intensity spectrum and
        /// a baseline exists, is kept as LastOnDemandSpectrum for the status.
        /// </summary>
        private void UvVisDetector_OnDemandSpectrumReceived(object sender, SpectrumReceivedEventArgs e)
        {
            Debug.LogFormat(Debug.Language.CsVerbose, string.Format("timestamp={0}, time[min]={1}, format={2}, SpectrumType={3}", e.Spectrum.Timestamp, TimeSpan.FromMilliseconds(e.Spectrum.Timestamp).TotalMinutes, e.Spectrum.Format, e.Spectrum.SpectrumType));

            try
            {
                e.Spectrum.FirstWavelength = ConfigurationObject.WavelengthStart;
                e.Spectrum.LastWavelength = ConfigurationObject.WavelengthEnd;

                if (e.Spectrum.SpectrumType == SpectrumType.Baseline)
                {
                    lock (SpectrumAccessLock)
                    {
                        // Stored as received, under SpectrumAccessLock, because SpectrumReceived
                        // reads the baseline under that lock.
                        LastZeroSpectrum = e.Spectrum;
                    }
                }

                // do not wait too long because this spectrum is not important for the device status
                var lockTimeSpan = TimeSpan.FromSeconds(LockTimeoutInSeconds);
                var lockHelper = false;

                try
                {
                    // If the lock stays busy for one second, this spectrum is not stored; an error
                    // is logged and LastOnDemandSpectrum keeps its earlier value.
                    Monitor.TryEnter(OnDemandSpectrumAccessLock, lockTimeSpan, ref lockHelper);

                    if (lockHelper)
                    {
                        Debug.Log(Debug.Language.CsVerbose, "acquired lock.");
                        // Update absorbance spectrum
                        if (e.Spectrum.SpectrumType == SpectrumType.Intensity)
                        {
                            if (null != LastZeroSpectrum)
                            {
                                e.Spectrum.CalculateAbsorbance(LastZeroSpectrum);
                            }
                        }
                        // Stored under OnDemandSpectrumAccessLock, which RefreshDeviceStatus takes
                        // before copying the spectrum into the status.
                        LastOnDemandSpectrum = Misc.Clone<Spectrum>(e.Spectrum);
                    }
                }
                finally
                {
                    if (lockHelper)
                    {
                        Monitor.Exit(OnDemandSpectrumAccessLock);
                        Debug.Log(Debug.Language.CsVerbose, "released lock.");
                    }
                    else
                    {
                        Debug.LogError(Debug.Language.Cs, String.Format("could not acquire lock with {0} seconds.", LockTimeoutInSeconds));
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, string.Format("{0}", ex));
            }
        }

        private void UvVisDetector_ErrorReceived(object sender, ErrorEventArgs e)
        {
            Debug.Log(Debug.Language.Cs, string.Format("e.Error={0}", e.Error));
        }

        /// <summary>
        /// The baseline reference for absorbance. It is set only from Baseline spectra in
        /// OnDemandSpectrumReceived.
        /// </summary>
        private ISpectrum LastZeroSpectrum { get; set; }

        private ISpectrum LastSpectrum { get; set; }

        private ISpectrum LastOnDemandSpectrum
        {
            get;
            set;
        }


        /// <summary>
        /// Only a lost connection is acted on. It reports no device and logs an abort-sequence
        /// error, which also sets the error state and raises RequestTurnOffComponents. It then
        /// shuts the detector down on a pool thread. A connected notification only logs.
        /// </summary>
        private void UvVisDetector_ConnectionChanged(object sender, ConnectionEventArgs e)
        {
            Debug.Log(Debug.Language.Cs, string.Format("e.ErrorCode={0}, e.IsConnected={1}", e.ErrorCode, e.IsConnected));

            if (!e.IsConnected)
            {
                RaiseSetDeviceConnectionState(EDeviceConnectionStates.eNoDeviceDetected);

                var errorMessageList = LogHelper.Instance.GetParamList(null,
                                                                       configDataObject.DeviceName,
                                                                       configDataObject.TypeId,
                                                                       configDataObject.SerialNumber,
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "");
                var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState,
                                                                 LogActionType.InstrumentConnectionLost,
                                                                 ExecutionState.failed,
                                                                 errorMessageList,
                                                                 solutionList);

                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, message);

                // Dispatch as task since this Shutdown call is slow.
                ThreadPool.QueueUserWorkItem(
                    c =>
                    {
                        if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "ShutdownUVVUSDetector";
                        try
                        {
                            uvVisDetector?.Shutdown(WaitForInjectionInfoTimeout);
                        }
                        catch (Exception ex)
                        {
                            Debug.LogErrorFormat(Debug.Language.Cs, "{0}", ex);
                        }
                    });
            }
        }

        /// <summary>
        /// Mirrors the detector's auto-adjust state into the requested run state (eRIdleSetup while
        /// adjusting, eRIdle afterwards), into the autoAdjusting flag and into the status.
        /// </summary>
        private void UvVisDetector_AutoAdjustStateChanged(object sender, AutoAdjustStateChangedEventArgs e)
        {
            Debug.Log(Debug.Language.Cs, string.Format("e.IsAutoAdjusting={0}", e.IsAutoAdjusting));

            if (e.IsAutoAdjusting)
            {
                RequestRunStateChange(EDeviceRunStates.eRIdleSetup);
                autoAdjusting.Set();
            }
            else
            {
                RequestRunStateChange(EDeviceRunStates.eRIdle);
                autoAdjusting.Reset();
            }
            SafeStatusDataObject.LumenStatusList[0].IsAutoAdjusting = e.IsAutoAdjusting;
        }

        /// <summary>
        /// Moves the post-sequence phase to Initialized and is allowed only after the pre-sequence
        /// phase has completed. The Initializing value is overwritten within the same lock hold, so
        /// no other lock holder ever sees it.
        /// </summary>
        public void InitializeDeviceForPostSequencePhase()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            lock (DataObjectLock)
            {
                if (preSequencePhase != SequencePhase.Completed)
                {
                    throw new RCFatalException("illegal call sequence.");
                }

                postSequencePhase = SequencePhase.Initializing;

                postSequencePhase = SequencePhase.Initialized;
            }
        }

        /// <summary>
        /// Starts a new sequence. It is allowed when the post phase is Unused or Completed; a
        /// Completed post phase goes back to Unused, and the pre phase becomes Initialized. Any
        /// other post phase makes the call throw.
        /// </summary>
        public void InitializeDeviceForPreSequencePhase()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            lock (DataObjectLock)
            {
                switch (postSequencePhase)
                {
                    case SequencePhase.Unused:
                        break;

                    case SequencePhase.Completed:
                        postSequencePhase = SequencePhase.Unused;
                        break;

                    default:
                        throw new RCFatalException("illegal call sequence.");
                }

                preSequencePhase = SequencePhase.Initializing;

                preSequencePhase = SequencePhase.Initialized;
            }
        }

        /// <summary>
        /// Prepares a run. It clears the flags, injection details and ready monitors, resets every
        /// channel and sets their runtimes, then requests eRPreparing. The request becomes the
        /// reported run state only when the run-state thread publishes it, up to about 500 ms
        /// later, and IsDeviceInitializedForRun waits for that.
        /// </summary>
        public void InitializeDeviceForRun(IRCInitializeDeviceFlags flags)
        {
            Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}, flags.BaselineCheck={1}, flags.Preview={2}, flags.Shutdown={3}",
                                                       DeviceNum, flags.BaselineCheck, flags.Preview, flags.Shutdown));
            try
            {
                runStarted = false;
                aborted = false;
                currentSampleInjectionType = null;
                nextSampleInjectionType = null;

                ReadyMonitorClear();

                // Both events are reset so that turn-off and injection signals from a previous run
                // do not carry over.
                turnOffComponentsPerformed.Reset();
                isInjectionInformationSet.Reset();

                lock (SpectrumAccessLock)
                {
                    spectrumChannel.Reset();
                }

                lock (chromDataObjectLock)
                {
                    foreach (Channel channel in chromTraceChannels)
                    {
                        if (null != channel)
                        {
                            channel.Reset();
                        }
                    }
                }


                lock (auxDataObjectLock)
                {
                    foreach (Channel channel in auxTraceChannels)
                    {
                        if (null != channel)
                        {
                            channel.Reset();
                        }
                    }
                }

                // Chromatogram and spectrum runtimes come from the method's RecordingTime times
                // 60; auxiliary runtimes come from DeviceRunTimeInSeconds.
                InitializeChromChannels();
                InitializeSpectrumChannel();
                InitializeAuxChannels();

                isPostTimeComplete = false;

                RaiseSetDeviceErrorState(EDeviceErrorStates.eNoErrors);

                RaiseSetDeviceReadyState(EDeviceReadyStates.eNotReadyExceptInjectionIsPossible);

                RequestRunStateChange(EDeviceRunStates.eRPreparing);
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, ex.Message);

                throw;
            }
        }

        /// <summary>
        /// Auto-configuration never asks for a resolution.
        /// </summary>
        public bool IsAutoConfigResolutionNeeded(string[] deviceId, string[] autoConfigSettings)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            return false;
        }

        public bool IsDeviceInitializedForPostSequencePhase()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            bool result;
            lock (DataObjectLock)
            {
                result = postSequencePhase == SequencePhase.Initialized;
            }

            Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}, {1}", DeviceNum, result));

            return result;
        }

        public bool IsDeviceInitializedForPreSequencePhase()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            bool result;
            lock (DataObjectLock)
            {
                result = preSequencePhase == SequencePhase.Initialized;
            }

            Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}, {1}", DeviceNum, result));

            return result;
        }


        /// <summary>
        /// Reports initialized only while no run has started, nothing is aborted and the published
        /// run state is eRPreparing. When true, it also raises eReady. Any exception yields false.
        /// </summary>
        public bool IsDeviceInitializedForRun()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            var result = false;
            try
            {
                var localBasicState = BasicState;
                bool localRunStarted;
                bool localAborted;
                lock (DataObjectLock)
                {
                    localRunStarted = runStarted;
                    localAborted = aborted;
                }

                result = !localRunStarted && !localAborted && (localBasicState.RunState == EDeviceRunStates.eRPreparing);


                Debug.Log(Debug.Language.Cs, string.Format(
                    "localRunStarted={0}, localAborted={1}, localBasicState.RunState={2}",
                    localRunStarted, localAborted, localBasicState.RunState));

                if (result)
                {
                    RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
                }
            }
            catch (Exception)
            {
            }

            Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}, {1}", DeviceNum, result));

            return result;
        }

        /// <summary>
        /// Ready when the method download has finished and every lamp monitor sees its desired
        /// state. WaitOne(0) tests the event without blocking. An empty monitor list satisfies All,
        /// so with no lamp requirements only the download matters.
        /// </summary>
        public EDeviceReadyForInjection IsDeviceReadyForInjection()
        {
            var readyStatus = EDeviceReadyForInjection.eNotReady;

            if (downloadSettingsComplete.WaitOne (0))
            {
                lock (LockReadyMonitorList)
                {
                    if (readyMonitorList.All(readyStateMonitor => readyStateMonitor.Ready()))
                    {
                        readyStatus = EDeviceReadyForInjection.eReady;
                    }
                }
            }

            Debug.Log(Debug.Language.Cs, String.Format("result={0}", readyStatus));
            return readyStatus;
        }

        /// <summary>
        /// Decides by the published run state. Post-run completes through IsPostRunComplete; idle
        /// and unknown states count as complete; preparing and starting count as complete only when
        /// aborted. A running device completes when aborted or, with post time in use, once post
        /// time has finished, and otherwise stays incomplete. A complete result returns the device
        /// to idle and logs completion unless the run was aborted.
        /// </summary>
        public bool IsDeviceRunComplete()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);
            bool result;

            var localBasicState = BasicState;
            bool localAborted;
            bool localIsPostTimeComplete;
            var localMethodDataObject = MethodDataObject;
            lock (DataObjectLock)
            {
                localAborted = aborted;
                localIsPostTimeComplete = isPostTimeComplete;
            }

            switch (localBasicState.RunState)
            {
                case EDeviceRunStates.eRPostRun:
                    // IsPostRunComplete may end the post-run itself. Its answer is stored, so a
                    // later eRRunning check with post time in use can see it.
                    localIsPostTimeComplete = IsPostRunComplete();
                    result = localIsPostTimeComplete;

                    lock (DataObjectLock)
                    {
                        isPostTimeComplete = localIsPostTimeComplete;
                    }

                    break;
                case EDeviceRunStates.eRIdle:
                    result = true;
                    break;
                case EDeviceRunStates.eRPreparing:
                case EDeviceRunStates.eRStarting:
                    result = localAborted;
                    break;
                case EDeviceRunStates.eRRunning:
                    {
                        result = localAborted;

                        if (!result)
                        {
                            if (localMethodDataObject.UsePostTime)
                            {
                                result = localIsPostTimeComplete;
                            }

                        }
                    }
                    break;
                default:
                    result = true;
                    break;
            }

            if (result)
            {
                SetupIdleMode();

                if (!localAborted)
                {
                    var errorMessageList = LogHelper.Instance.GetParamList(null,
                                                                           configDataObject.DeviceName,
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "");

                    var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                                     LogActionType.RunComplete,
                                                                     ExecutionState.succeeded,
                                                                     errorMessageList,
                                                                     solutionList);

                    RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
                }
            }

            Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}, {1}", DeviceNum, result));

            return result;
        }

        public bool IsPostSequencePhaseComplete()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            bool result;
            lock (DataObjectLock)
            {
                result = postSequencePhase == SequencePhase.Completed;
            }

            return result;
        }

        public bool IsPreSequencePhaseComplete()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            bool result;
            lock (DataObjectLock)
            {
                result = preSequencePhase == SequencePhase.Completed;
            }

            return result;
        }

        /// <summary>
        /// Presetting injection information is never reported as complete.
        /// </summary>
        public bool IsPresetInjectionInfoComplete()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            return false;
        }


        /// <summary>
        /// Logs the injection, stores the current and next injection details for non-EXTERNAL
        /// injectors, and requests eRStarting unless the run is already starting. Injectors[0] is
        /// read unconditionally, so at least one injector entry is expected. More than one raises
        /// an abort-sequence error, but processing continues with the first.
        /// </summary>
        public void PerformInjection(IRCInjectionInfo injectInfo)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            try
            {
                // PresetInjectionInfo only writes the injector details to the debug log.
                PresetInjectionInfo(injectInfo);

                var localBasicState = BasicState;
                bool localAborted;

                lock (DataObjectLock)
                {
                    localAborted = aborted;
                }

                if (injectInfo.Injectors.Length > 1)
                {
                    var errorMessageList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                    var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                                     LogActionType.MultipleInjectorsNotSupported,
                                                                     ExecutionState.failed,
                                                                     errorMessageList,
                                                                     solutionList);

                    RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, message);
                }

                if (null != injectInfo.Injectors[0].Injection)
                {
                    Debug.Log(Debug.Language.Cs, string.Format("Current Injection: InjectorTypeID={0}, InjectionVial={1}, InjectionVolume={2}, OnSampleIDMismatch={3}, SampleID={4}, VolumeSpecified={5}",
                        injectInfo.Injectors[0].InjectorTypeID,
                        injectInfo.Injectors[0].Injection.InjectionVial,
                        injectInfo.Injectors[0].Injection.InjectionVolume,
                        injectInfo.Injectors[0].Injection.OnSampleIDMismatch,
                        injectInfo.Injectors[0].Injection.SampleID,
                        injectInfo.Injectors[0].Injection.VolumeSpecified));

                    if (injectInfo.Injectors[0].InjectorTypeID != "EXTERNAL")
                    {
                        currentSampleInjectionType = RCInjectionType.CreateNewFrom(injectInfo.Injectors[0].Injection);
                        // Volumes are divided by 1000 before they are stored, so 20 becomes 0.02.
                        currentSampleInjectionType.InjectionVolume = currentSampleInjectionType.InjectionVolume / 1000.0;
                        isInjectionInformationSet.Set();
                    }

                }

                if (null != injectInfo.Injectors[0].NextInjection)
                {
                    Debug.Log(Debug.Language.Cs, string.Format("Next    Injection: InjectorTypeID={0}, InjectionVial={1}, InjectionVolume={2}, OnSampleIDMismatch={3}, SampleID={4}, VolumeSpecified={5}",
                        injectInfo.Injectors[0].InjectorTypeID,
                        injectInfo.Injectors[0].NextInjection.InjectionVial,
                        injectInfo.Injectors[0].NextInjection.InjectionVolume,
                        injectInfo.Injectors[0].NextInjection.OnSampleIDMismatch,
                        injectInfo.Injectors[0].NextInjection.SampleID,
                        injectInfo.Injectors[0].NextInjection.VolumeSpecified));

                    if (injectInfo.Injectors[0].InjectorTypeID != "EXTERNAL")
                    {
                        nextSampleInjectionType = RCInjectionType.CreateNewFrom(injectInfo.Injectors[0].NextInjection);
                        nextSampleInjectionType.InjectionVolume = nextSampleInjectionType.InjectionVolume / 1000.0;
                    }

                }

                // EXTERNAL injectors never request eRStarting here. For them, the run is marked
                // started only when StartMeasuring calls SetInjected.
                if ((localBasicState.RunState != EDeviceRunStates.eRStarting) && injectInfo.Injectors[0].InjectorTypeID != "EXTERNAL")
                {
                    RequestRunStateChange(EDeviceRunStates.eRStarting);

                    if (!localAborted)
                    {
                        var errorMessageList = LogHelper.Instance.GetParamList(null,
                                                                               configDataObject.DeviceName,
                                                                               "",
                                                                               "",
                                                                               "",
                                                                               "",
                                                                               "",
                                                                               "",
                                                                               "",
                                                                               "");
                        var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                                         LogActionType.InjectionStarted,
                                                                         ExecutionState.succeeded,
                                                                         errorMessageList,
                                                                         solutionList);

                        RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
                    }

                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, String.Format("{0}", ex));

                throw;
            }

            Debug.Log(Debug.Language.Cs, "end");
        }

        /// <summary>
        /// Requires the post phase to be Initialized and the pre phase Completed. It ends with the
        /// post phase Completed and the pre phase Unused, which makes IsInSequencePhase false again
        /// and lets the next InitializeDeviceForPreSequencePhase proceed.
        /// </summary>
        public void PerformPostSequencePhase()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            lock (DataObjectLock)
            {
                if (postSequencePhase != SequencePhase.Initialized)
                {
                    throw new RCFatalException("illegal call sequence.");
                }

                if (preSequencePhase != SequencePhase.Completed)
                {
                    throw new RCFatalException("illegal call sequence.");
                }

                postSequencePhase = SequencePhase.Starting;

                postSequencePhase = SequencePhase.Completed;

                preSequencePhase = SequencePhase.Unused;
            }
        }

        /// <summary>
        /// Requires the pre phase to be Initialized and the post phase Unused or Completed. It
        /// marks the pre phase Completed, which InitializeDeviceForPostSequencePhase then requires.
        /// </summary>
        public void PerformPreSequencePhase()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            lock (DataObjectLock)
            {
                if (preSequencePhase != SequencePhase.Initialized)
                {
                    throw new RCFatalException("illegal call sequence.");
                }

                switch (postSequencePhase)
                {
                    case SequencePhase.Unused:
                    case SequencePhase.Completed:

                        preSequencePhase = SequencePhase.Starting;

                        preSequencePhase = SequencePhase.Completed;
                        break;

                    default:
                        throw new RCFatalException("illegal call sequence.");
                }
            }
        }

        /// <summary>
        /// Only requests eRStarting; no injection details are stored for a pretreat injection.
        /// </summary>
        public void PerformPretreatInjection(IRCInjectionInfo injectInfo)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            RequestRunStateChange(EDeviceRunStates.eRStarting);
        }

        /// <summary>
        /// Logs each injector's current injection and, if present, its next one. It changes no
        /// state.
        /// </summary>
        public void PresetInjectionInfo(IRCInjectionInfo injectInfo)
        {
            for (int i = 0; i < injectInfo.Injectors.Length; ++i)
            {
                Debug.Log(Debug.Language.Cs, string.Format("Injectors[{0}].InjectorTypeID={1}", i, injectInfo.Injectors[i].InjectorTypeID));
                Debug.Log(Debug.Language.Cs, string.Format("Injectors[{0}].Injection.InjectionVial={1}", i, injectInfo.Injectors[i].Injection.InjectionVial));
                Debug.Log(Debug.Language.Cs, string.Format("Injectors[{0}].Injection.InjectionVolume={1}", i, injectInfo.Injectors[i].Injection.InjectionVolume));
                Debug.Log(Debug.Language.Cs, string.Format("Injectors[{0}].Injection.OnSampleIDMismatch={1}", i, injectInfo.Injectors[i].Injection.OnSampleIDMismatch));
                Debug.Log(Debug.Language.Cs, string.Format("Injectors[{0}].Injection.SampleID={1}", i, injectInfo.Injectors[i].Injection.SampleID));

                if (null != injectInfo.Injectors[i].NextInjection)
                {
                    Debug.Log(Debug.Language.Cs, string.Format("Injectors[{0}].NextInjection.VolumeSpecified={1}", i, injectInfo.Injectors[i].NextInjection.VolumeSpecified));
                    Debug.Log(Debug.Language.Cs, string.Format("Injectors[{0}].NextInjection.NextInjectionVial={1}", i, injectInfo.Injectors[i].NextInjection.InjectionVial));
                    Debug.Log(Debug.Language.Cs, string.Format("Injectors[{0}].NextInjection.NextInjectionVolume={1}", i, injectInfo.Injectors[i].NextInjection.InjectionVolume));
                    Debug.Log(Debug.Language.Cs, string.Format("Injectors[{0}].NextInjection.OnSampleIDMismatch={1}", i, injectInfo.Injectors[i].NextInjection.OnSampleIDMismatch));
                    Debug.Log(Debug.Language.Cs, string.Format("Injectors[{0}].NextInjection.SampleID={1}", i, injectInfo.Injectors[i].NextInjection.SampleID));
                    Debug.Log(Debug.Language.Cs, string.Format("Injectors[{0}].NextInjection.VolumeSpecified={1}", i, injectInfo.Injectors[i].NextInjection.VolumeSpecified));
                }
            }
        }

        /// <summary>
        /// StartRun only logs. The run is marked started by SetInjected when StartMeasuring is
        /// first called.
        /// </summary>
        public void RunHasBeenTriggered()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            var localBasicState = BasicState;
            bool localRunStarted;
            lock (DataObjectLock)
            {
                localRunStarted = runStarted;
            }

            if (!localRunStarted && (localBasicState.RunState == EDeviceRunStates.eRPreparing))
            {
                StartRun();
            }
        }

        public void SetAutoConfigInfo(string xmlAutoConfigInfo)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);
        }

        public void SetCollectAuxTraceInfo(int traceNum, double auxRunTime)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);
        }

        /// <summary>
        /// Reports eAttemptingToConnect, replaces the configuration from XML and registers it with
        /// the config provider, picks the static instrument description by firmware reply type,
        /// then passes the XML to the host as an instrument-config notification. Invalid XML throws
        /// after the connection state has already changed.
        /// </summary>
        public void SetConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(Debug.Language.Cs, xmlConfigSettings);

            RaiseSetDeviceConnectionState(EDeviceConnectionStates.eAttemptingToConnect);

            lock (resourceProviderLock)
            {
                if (!SerializableHelper.SetXml(out configDataObject, xmlConfigSettings))
                {
                    throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
                }
                configDataObject.ResourceId = "config";

                resourceProviders["config"].Register(configDataObject);
                staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
            }

            // The host receives the XML exactly as passed in, not a reserialized object.
            RaiseDeviceNotification(EDeviceNotification.eInstrumentConfig, xmlConfigSettings);
        }

        public void SetConnectionInfo(IRCConnectionInfo connectionInfo)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            // The connection information is wrapped as a USB connection with the fixed address
            // text USB.
            configDataObject.ConnectionInfo = new USBConnectionInfo(connectionInfo) { Address = "USB" };
        }

        public void SetDeviceActivityState(ERCDeviceActivityState activityState)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);
        }

        /// <summary>
        /// Values below 0.01 or at least 99999 become 99999, which RefreshDeviceStatus shows as an
        /// infinite run: 0 gives 99999, while 30 stays 30. Storing the value also switches
        /// DeviceRunTimeInSeconds to this override. UpdateChannelRunTimes then sets the channel
        /// runtimes from RecordingTime unless the device is idle; the override reaches the
        /// auxiliary channels through InitializeAuxChannels.
        /// </summary>
        public void SetDeviceRuntime(double deviceRuntime)
        {
            Debug.Log(Debug.Language.Cs, string.Format("deviceRuntime={0}", deviceRuntime));

            if ((deviceRuntime < 0.01) || deviceRuntime >= 99999.0)
            {
                DeviceRunTimeInSeconds = 99999.0;
            }
            else
            {
                DeviceRunTimeInSeconds = deviceRuntime;
            }

            UpdateChannelRunTimes();
        }

        public void SetInstrumentInfo(string tempPath, string instId)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);
        }

        /// <summary>
        /// Only logs each key and value.
        /// </summary>
        public void SetSampleExtensionValues(IRCKeyValue[] sampleExtensionValues)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);
            foreach (var keyValue in sampleExtensionValues)
            {
                Debug.Log(Debug.Language.Cs, string.Format("{0}={1}", keyValue.ID,keyValue));
            }
        }

        /// <summary>
        /// Each call logs a time-program message. The first call of either kind marks the run
        /// started through SetInjected. Absorbance calls start the chromatogram channel with the
        /// given number, and spectrum calls start the spectrum channel. Any other measurement type
        /// throws.
        /// </summary>
        public void StartMeasuring(Velvivel.IC.Method.MeasurementType measurementType, int channelNumber)
        {
            Debug.Log(Debug.Language.Cs, string.Format("measurementType={0}, channelNumber={1}", measurementType, channelNumber));

            switch (measurementType)
            {
                case Velvivel.IC.Method.MeasurementType.AbsorbanceDetector:
                    {
                        // runStarted is read here without DataObjectLock; SetInjected checks it
                        // again before acting.
                        if (!runStarted)
                        {
                            SetInjected();
                        }

                        // The wavelength for the log comes from the method. When the method has no
                        // such channel, the wavelength slot is null.
                        var definition = MethodDataObject.AbsorbanceDetector.Channels.FirstOrDefault(chan => chan.ChannelNumber == channelNumber);

                        lock (chromDataObjectLock)
                        {
                            var channel = chromTraceChannels.Find(det => det.ChannelNumber == channelNumber);

                            if (channel != null)
                            {
                                channel.StartCollecting();
                            }
                            else
                            {
                                Debug.LogWarning(Debug.Language.Cs, string.Format("No channels found for channelNumber={0}", channelNumber));
                            }
                        }

                        var logParameter = LogHelper.Instance.GetParamList(null,
                            channelNumber.ToString(),
                            definition?.Wavelength.ToString(),
                            "",
                            "",
                            "",
                            "",
                            "",
                            configDataObject.DeviceName,
                            "");

                        var solutionList = LogHelper.Instance.GetParamList(null, 
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            "");
                        
                        var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
                                                                  LogActionType.TimeProgramAbsorbanceDetector,
                                                                  ExecutionState.succeeded,
                                                         logParameter,
                                                                  solutionList);

                        RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
                        break;
                    }
                case Velvivel.IC.Method.MeasurementType.Spectrum:
                    {
                        if (!runStarted)
                        {
                            SetInjected();
                        }

                        lock (SpectrumAccessLock)
                        {
                            spectrumChannel.StartCollecting();
                        }

                        var logParameter = LogHelper.Instance.GetParamList(null, 
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            configDataObject.DeviceName,
                            "");

                        var solutionList = LogHelper.Instance.GetParamList(null, 
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            "");
                        
                        var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
                                                                         LogActionType.TimeProgramMeasureSpectrum,
                                                                         ExecutionState.succeeded,
                                                         logParameter,
                                                                         solutionList);

                        RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
                        break;

                    }
                default:
                    throw new ArgumentOutOfRangeException(nameof(measurementType), measurementType, null);
            }
        }

        /// <summary>
        /// Used to ask the user interface for parameters
        /// </summary>
        /// <param name="identifier">Which request to perform</param>
        /// <returns>True or false wheather or not the operation can be continued with this requst</returns>
        private bool RequestDriver(DriverRequestIdentifier identifier)
        {
            Debug.Log(Debug.Language.Cs, "identifier=" + identifier);

            var requestResult = false;

            try
            {
                //devices control plugin in the pc client
                string[] requestIdentifierList = { ((int)identifier).ToString() };

                //request and response objects
                IRCDriverRequest[] driverRequestList = null;

                if (null != CustomDriverRequest)
                {
                    //broadcasts an event and waits for a response subscribed accordingly to the requestIdentifierList
                    CustomDriverRequest(requestIdentifierList, ref driverRequestList, DeviceNum);

                    // Exactly one answer is expected, and it is cast to IRCDriverRequestBoolean. A
                    // different count leaves the result false, and an answer of another type
                    // throws into the catch below, which also yields false.
                    if (null != driverRequestList)
                    {
                        //expected response
                        if (driverRequestList.Length == 1)
                        {
                            //the response object
                            requestResult = ((IRCDriverRequestBoolean)driverRequestList[0]).RequestValue;
                        }
                        else
                        {
                            Debug.LogWarning(Debug.Language.Cs, string.Format("driverRequestList.Length == {0}", driverRequestList.Length));
                        }
                    }
                    else
                    {
                        Debug.LogWarning(Debug.Language.Cs, "driverRequestList == null");
                    }
                }
                else
                {
                    Debug.LogWarning(Debug.Language.Cs, "DriverRequest: no subscribers");
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, ex.Message);
            }

            return requestResult;
        }
        #endregion


        /// <summary>
        /// Update firmware revision in configDataObject.FirmwareRevision.
        /// If changed, raise event.
        /// </summary>
        private void UpdateFirmwareRevisionFromInstrument()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            try
            {
                var hasChanged = false;
                int newRev;

                lock (configurationObjectLock)
                {
                    if (Int32.TryParse(uvVisDetector.Revision, out newRev))
                    {
                        // The integer is grouped with the custom format #-###-#### and the dashes
                        // become dots, so 12345678 gives 1-234-5678 and then 1.234.5678.
                        // hasChanged is set whenever parsing succeeds, even when the text matches
                        // the previous value.
                        configDataObject.FirmwareRevision = string.Format("{0:#-###-####}", newRev).Replace("-", ".");
                        hasChanged = true;
                    }
                }

                if (hasChanged)
                {
                    ConfigProviderChanged();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, string.Format("{0}", ex));
            }
        }

        /// <summary>
        /// Update number of wavelengths in configDataObject.NumberOfWavelengths.
        /// If changed, raise event.
        /// </summary>
        private void UpdateNumberOfWavelengthsFromAcquiredSpectrum(int numberOfWavelengths)
        {
            Debug.Log(Debug.Language.CsVerbose, string.Format("numberOfWavelengths={0}", numberOfWavelengths));

            try
            {
                var hasChanged = false;

                lock (configurationObjectLock)
                {
                    // The comparison and the write happen inside the lock; the host notification
                    // happens outside it, after the lock is released.
                    if (configDataObject.NumberOfWavelengths != numberOfWavelengths)
                    {
                        Debug.Log(Debug.Language.Cs, string.Format("configDataObject.NumberOfWavelengths changed from {0} to {1}",
                                                                   configDataObject.NumberOfWavelengths, numberOfWavelengths));

                        configDataObject.NumberOfWavelengths = numberOfWavelengths;
                        hasChanged = true;
                    }
                }

                if (hasChanged)
                {
                    ConfigProviderChanged();
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, string.Format("{0}", ex));
            }
        }

        /// <summary>
        /// Starts the run once. It records the local start time, tells every channel the injection
        /// happened, sets runStarted, requests eRRunning and logs the start unless the run was
        /// aborted. Once runStarted is set, further calls do nothing.
        /// </summary>
        private void SetInjected()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            bool localAborted;
            lock (DataObjectLock)
            {
                localAborted = aborted;
            }

            if (!runStarted)
            {
                startOfRun = DateTime.Now;

                lock (SpectrumAccessLock)
                {
                    spectrumChannel.SetInjected();
                }
                lock (chromDataObjectLock)
                {
                    foreach (var channel in chromTraceChannels)
                    {
                        channel.SetInjected();
                    }
                }
                lock (auxDataObjectLock)
                {
                    foreach (var channel in auxTraceChannels)
                    {
                        channel.SetInjected();
                    }
                }

                lock (DataObjectLock)
                {
                    runStarted = true;
                }

                RequestRunStateChange(EDeviceRunStates.eRRunning);

                if (!localAborted)
                {
                    var errorMessageList = LogHelper.Instance.GetParamList(null,
                                                                           configDataObject.DeviceName,
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "");
                    var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                                     LogActionType.RunStarted,
                                                                     ExecutionState.succeeded,
                                                                     errorMessageList,
                                                                     solutionList);

                    RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
                }
            }
        }

        public void StartRun()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);
        }

        /// <summary>
        /// Sets every channel's runtime again and rewinds CurrentTime to 0 once the whole system is
        /// ready. Each channel kind is handled independently, so the order differs from
        /// InitializeDeviceForRun without effect.
        /// </summary>
        public void SystemIsReadyForRun()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            InitializeChromChannels();
            InitializeAuxChannels();
            InitializeSpectrumChannel();
        }

        /// <summary>
        /// Stops the run-state thread, disconnects the detector, reports ready, no errors, no
        /// device and idle, then logs termination. The thread sees the stop flag within one 500 ms
        /// sleep.
        /// </summary>
        public void TerminateDevice()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            lock (ThreadStateUpdateLock)
            {
                stopProcessRunStateThread = true;
            }

            Disconnect();

            RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
            RaiseSetDeviceErrorState(EDeviceErrorStates.eNoErrors);
            RaiseSetDeviceConnectionState(EDeviceConnectionStates.eNoDeviceDetected);
            RaiseSetDeviceRunState(EDeviceRunStates.eRIdle);

            var errorMessageList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
            var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                             LogActionType.DeviceTerminated,
                                                             ExecutionState.succeeded,
                                                             errorMessageList,
                                                             solutionList);

            RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
        }

        public void UploadPretreatSettings(out string xmlPretreat)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            // Serializes the default pretreat object, which nothing in this class replaces.
            SerializableHelper.GetXml(pretreatDataObject, out xmlPretreat);
        }

        public void UploadSettings(out string xmlMethod)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            SerializableHelper.GetXml(MethodDataObject, out xmlMethod);
        }

        #region ReadyMonitor

        /// <summary>
        /// After clearing, IsDeviceReadyForInjection depends only on the download event until the
        /// lamp start parameters add new monitors.
        /// </summary>
        private void ReadyMonitorClear()
        {
            lock (LockReadyMonitorList)
            {
                readyMonitorList.Clear();
            }
        }

        private void ReadyMonitorAdd(ReadyStateMonitorUVVIS rsm)
        {
            Debug.Log(Debug.Language.Cs, rsm.ToString());

            lock (LockReadyMonitorList)
            {
                readyMonitorList.Add(rsm);
            }
            Debug.Log(Debug.Language.Cs, "end");

        }

        /// <summary>
        /// Updates every monitor for the given lamp property; monitors for the other lamp are left
        /// alone.
        /// </summary>
        private void ReadyMonitorUpdate(UvVisStatusProperty id, LampState current)
        {
            Debug.Log(Debug.Language.CsVerbose, string.Format("id={0}, current={1}", id, current));

            lock (LockReadyMonitorList)
            {
                var readyMonitorToUpdateList = readyMonitorList.Where(readyStateMonitor => readyStateMonitor.Id == id);
                foreach (var readyStateMonitor in readyMonitorToUpdateList)
                {
                    Debug.LogFormat(Debug.Language.Cs, string.Format("updating to {0}, desired: {1}", current, readyStateMonitor.DesiredState));
                    readyStateMonitor.CurrentState = current;
                }
            }
            Debug.Log(Debug.Language.Cs, "end");
        }

        #endregion

        /// <summary>
        /// Compares the lamp state last reported by the detector with the state the method asked
        /// for. IsDeviceReadyForInjection needs every monitor to match.
        /// </summary>
        private class ReadyStateMonitorUVVIS
        {
            public UvVisStatusProperty Id { get; set; }

            private LampState currentState;

            /// <summary>
            /// The getter is private, so outside code can set the current state but not read it;
            /// Ready and ToString read it.
            /// </summary>
            public LampState CurrentState
            {
                private get { return currentState; }
                set
                {
                    currentState = value;
                }
            }

            public LampState DesiredState { get; set; }

            public bool Ready()
            {
                var result = CurrentState.Equals(DesiredState);

                Debug.Log(Debug.Language.Cs, string.Format("ID: {0}, CurrentState: {1}, DesiredState: {2}, result: {3}", Id, CurrentState, DesiredState, result));

                return result;
            }

            /// <summary>
            /// Declared without override, so this version runs when it is called through this type,
            /// as ReadyMonitorAdd does.
            /// </summary>
            public string ToString()
            {
                return string.Format("DeviceProperty: {0}, Current State: {1}, DesiredState: {2}", Id, CurrentState, DesiredState);
            }
        }

        /// <summary>
        /// The constructor registers this object with the controling resource provider. It keeps a
        /// reference to the owning ControlIF, and its ResourceId carries DriverResourceIgnore.
        /// </summary>
        private class ControllingWrapper : ResourceProvider.IResourceMethodProvider, ResourceProvider.IResourceProviderBase
        {
            private readonly ControlIF controlInterface;

            public ControllingWrapper(ControlIF controlInterface)
            {
                this.controlInterface = controlInterface;
                ResourceId = "controling";
            }

            [DriverResourceIgnore]
            public string ResourceId { get; }
        }

        /// <summary>
        /// Phase values shared by both sequence phases. Initializing and Starting are set and
        /// overwritten within one lock hold, so lock holders see only Unused, Initialized or
        /// Completed.
        /// </summary>
        private enum SequencePhase
        {
            Unused = 0,
            Initializing = 1,
            Initialized = 2,
            Starting = 3,
            Completed = 4,
        }

        #region Start Parameter



        //lumen start parameters
        private void AbsorbanceDetectorStartParameters(AbsorbanceDetectorDataObject absorbanceDetector)
        {
            // Only the measuring duration is taken from the absorbance section here; the channels
            // themselves are applied in DownloadSettings.
            if (uvVisDetector != null && absorbanceDetector != null)
            {
                uvVisDetector.MeasuringDuration = absorbanceDetector.MeasuringDuration;
            }
        }

        /// <summary>
        /// Adds a monitor holding the desired VIS state and the state read now, before switching.
        /// Injection readiness therefore waits until StatusChanged reports the lamp in the desired
        /// state. The lamp is then switched and the action logged.
        /// </summary>
        private void VISLampStartParameters(VISLampDataObject visLamp)
        {
            if (uvVisDetector != null && visLamp != null)
            {
                LampState currentLampState = uvVisDetector.Status.VISLampState;
                ReadyStateMonitorUVVIS readyStateMonitor = new ReadyStateMonitorUVVIS { Id = UvVisStatusProperty.VISLampState, DesiredState = visLamp.VISLampOn ? LampState.On : LampState.Off, CurrentState = currentLampState };
                ReadyMonitorAdd(readyStateMonitor);

                uvVisDetector.VISLampOnOff(visLamp.VISLampOn ? WriteParameter.On : WriteParameter.Off, false);

                var errorMessageList = LogHelper.Instance.GetParamList(null,
                                                                       "VIS Lamp",
                                                                       visLamp.VISLampOn ? "on" : "off",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       configDataObject.DeviceName,
                                                                       "");

                var solutionList = LogHelper.Instance.GetParamList(null,
                    "",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "");
                
                var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.MethodStartParameters,
                                                                 LogActionType.SwitchLamp,
                                                                 ExecutionState.succeeded,
                                                                 errorMessageList,
                                                                 solutionList);

                RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
            }
        }

        /// <summary>
        /// The same steps as VISLampStartParameters, for the UV lamp and its monitor.
        /// </summary>
        private void UVLampStartParameters(UVLampDataObject uvLamp)
        {
            if (uvVisDetector != null && uvLamp != null)
            {
                LampState currentLampState = uvVisDetector.Status.UVLampState;
                ReadyStateMonitorUVVIS readyStateMonitor = new ReadyStateMonitorUVVIS { Id = UvVisStatusProperty.UVLampState, DesiredState = uvLamp.UVLampOn ? LampState.On : LampState.Off, CurrentState = currentLampState };
                ReadyMonitorAdd(readyStateMonitor);

                uvVisDetector.UVLampOnOff(uvLamp.UVLampOn ? WriteParameter.On : WriteParameter.Off, false);

                var errorMessageList = LogHelper.Instance.GetParamList(null,
                                                                       "UV Lamp",
                                                                       uvLamp.UVLampOn ? "on" : "off",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       configDataObject.DeviceName,
                                                                       "");

                var solutionList = LogHelper.Instance.GetParamList(null,
                    "",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "",
                    "");
                
                var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.MethodStartParameters,
                                                                 LogActionType.SwitchLamp,
                                                                 ExecutionState.succeeded,
                                                                 errorMessageList,
                                                                 solutionList);

                RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
            }
        }

        #endregion

        private void BasicStateInfosPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            // Forwards a BasicStateInfos snapshot to StateInfoChanged subscribers.
            StateInfoChanged(BasicStateInfos);
        }

        /// <summary>
        /// Only validates connection-state changes, throwing for any value outside the four known
        /// states; changes to the other properties need no action.
        /// </summary>
        private void BasicStatePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            BasicState tempBasicState = BasicState;
            switch (e.PropertyName)
            {
                case "ConnectionState":

                    switch (tempBasicState.ConnectionState)
                    {
                        case EDeviceConnectionStates.eNoDeviceDetected:
                            break;

                        case EDeviceConnectionStates.eDeviceOnline:
                            break;

                        case EDeviceConnectionStates.eAttemptingToConnect:
                            break;

                        case EDeviceConnectionStates.eUsedOutsideSequence:
                            break;

                        default:
                            throw new RCFatalException(new ArgumentOutOfRangeException("ConnectionState"));
                    }

                    break;
                case "ErrorState":
                    break;
                case "ReadyState":
                    break;
                case "RunState":
                    break;
            }
        }

        /// <summary>
        /// Called in the DeviceControl plugin(extension of the client)
        /// </summary>
        private void ConfigProviderChanged()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            String configurationObject;
            // Serializes a snapshot taken through the ConfigDataObject property, so no
            // configuration lock is held during the host notification.
            SerializableHelper.GetXml(ConfigDataObject, out configurationObject);

            //configuration tab in the InstrumentsEditor should  be enable and log with the same timestamp of the event with ConfigurationSaved type
            RaiseDeviceNotification(EDeviceNotification.eInstrumentConfig, configurationObject);
        }

        /// <summary>
        /// Marks the run aborted, disconnects the detector and removes all seven handlers. The
        /// detector object itself stays in the field.
        /// </summary>
        private void Disconnect()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            aborted = true;

            if (uvVisDetector != null)
            {
                uvVisDetector.Disconnect();
                Debug.Log(Debug.Language.Cs, "Shutdown has finished");
                uvVisDetector.AutoAdjustStateChanged -= UvVisDetector_AutoAdjustStateChanged;
                uvVisDetector.ConnectionChanged -= UvVisDetector_ConnectionChanged;
                uvVisDetector.ErrorReceived -= UvVisDetector_ErrorReceived;
                uvVisDetector.OnDemandSpectrumReceived -= UvVisDetector_OnDemandSpectrumReceived;
                uvVisDetector.ShutdownStateChanged -= UvVisDetector_ShutdownStateChanged;
                uvVisDetector.SpectrumReceived -= UvVisDetector_SpectrumReceived;
                uvVisDetector.StatusChanged -= UvVisDetector_StatusChanged;
            }
        }

        /// <summary>
        /// Ends post-run. If the time program is neither Finished nor Cancelled and the run was not
        /// aborted, it raises an abort-sequence error and returns without going idle. Otherwise it
        /// logs completion as a warning unless the run was aborted, and returns to idle.
        /// </summary>
        private void EndPostRun()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            bool localAborted;
            lock (DataObjectLock)
            {
                localAborted = aborted;
            }

            if ((timeProgramEngineState != TimeProgramEngineState.Finished) &&
                (timeProgramEngineState != TimeProgramEngineState.Cancelled) &&
                !localAborted)
            {
                var errorMessageList = LogHelper.Instance.GetParamList(null,
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "");

                var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                                 LogActionType.TimeProgramNotFinish,
                                                                 ExecutionState.failed,
                                                                 errorMessageList,
                                                                 solutionList);

                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, message);

                Debug.LogError(Debug.Language.Cs, message);

                return;
            }
            else if (!localAborted)
            {
                var errorMessageList = LogHelper.Instance.GetParamList(null,
                                                                       configDataObject.DeviceName,
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "",
                                                                       "");

                var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                                 LogActionType.PostRunComplete,
                                                                 ExecutionState.succeeded,
                                                                 errorMessageList,
                                                                 solutionList);

                RaiseLogError(ELogErrorCodes.eLogWarningMessage, message, message);
            }

            SetupIdleMode();
        }

        /// <summary>
        /// Writes the current state into the shared status object before GetDeviceStatus serializes
        /// it. It does nothing until Initialized is set. Detector values are read only while the
        /// detector is online, and capability details only once per StatusInitialized cycle. Run
        /// times are reported in minutes.
        /// </summary>
        private void RefreshDeviceStatus()
        {
            Debug.Log(Debug.Language.Cs, "start");

            try
            {
                //work around until Sequence_GetDeviceRuntime is implemented in the SequenceRunning.cs of the framework 
                //normalize the execution between Unity/Sparky with Remote/iControl
                if (Initialized)
                {
                    var method = MethodDataObject;
                    var localBasicState = BasicState;
                    double localDeviceRunTimeInSeconds = DeviceRunTimeInSeconds;
                    double timeUpInSeconds = GetRuntimeSecs();
                    int elapsedInSeconds = GetElapsedRuntimeSecs();
                    DateTime localPostRunStartTime = postRunStartTime;

                    // Each access to SafeStatusDataObject acquires and releases
                    // StatusDataObjectLock separately, so these writes are individual steps, not
                    // one atomic update.
                    SafeStatusDataObject.ConnectionState = localBasicState.ConnectionState;
                    SafeStatusDataObject.DeviceErrorState = localBasicState.ErrorState;
                    SafeStatusDataObject.DeviceRunState = localBasicState.RunState;
                    SafeStatusDataObject.DeviceReadyState = localBasicState.ReadyState;
                    SafeStatusDataObject.IsInitialized = Initialized;

                    if ((null != uvVisDetector) && (localBasicState.ConnectionState == EDeviceConnectionStates.eDeviceOnline))
                    {
                        if (!StatusInitialized)
                        {
                            //first time status is requested. report device capabilities and details.
                            Debug.Log(Debug.Language.Cs, "getting initial status");
                            Debug.Log(Debug.Language.Cs, "Firmware = " + ConfigDataObject.Instrument.FirmwareReplyType);
                            // Lamp availability is read for every firmware reply type except the
                            // one compared here. For that type both availability flags keep their
                            // earlier values.
                            if (ConfigDataObject.Instrument.FirmwareReplyType != "19440010")
                            {
                                if (uvVisDetector.IsUVLampAvailable)
                                {
                                    SafeStatusDataObject.LumenStatusList[0].UVLampState = uvVisDetector.Status.UVLampState;
                                    SafeStatusDataObject.LumenStatusList[0].UVLampIsAvailable = true;
                                    Debug.Log(Debug.Language.Cs, "UV Lamp is available");
                                    Thread.Sleep(20);
                                }
                                else
                                {
                                    Debug.Log(Debug.Language.Cs, "UV Lamp is not available");
                                    SafeStatusDataObject.LumenStatusList[0].UVLampIsAvailable = false;
                                }
                                if (uvVisDetector.IsVISLampAvailable)
                                {
                                    SafeStatusDataObject.LumenStatusList[0].VISLampState = uvVisDetector.Status.VISLampState;
                                    SafeStatusDataObject.LumenStatusList[0].VISLampIsAvailable = true;
                                    Debug.Log(Debug.Language.Cs, "VIS Lamp is available");
                                    Thread.Sleep(20);
                                }
                                else
                                {
                                    Debug.Log(Debug.Language.Cs, "VIS Lamp is not available");
                                    SafeStatusDataObject.LumenStatusList[0].VISLampIsAvailable = false;
                                }
                            }
                            SafeStatusDataObject.LumenStatusList[0].MeasureMode = uvVisDetector.Status.ModeState;
                            Thread.Sleep(20);

                            StatusInitialized = true;
                        }

                        // From here on, every online poll reads five values with a 20 ms pause
                        // after each, so it takes at least 100 ms. The first poll after
                        // StatusInitialized is cleared adds up to 60 ms more.
                        SafeStatusDataObject.LumenStatusList[0].IsAutoAdjusting = autoAdjusting.WaitOne(0);
                        Thread.Sleep(20);

                        SafeStatusDataObject.LumenStatusList[0].IntensityLevel = uvVisDetector.IntensityLevel;
                        Thread.Sleep(20);

                        SafeStatusDataObject.LumenStatusList[0].IntegrationDuration = uvVisDetector.IntegrationDuration;
                        Thread.Sleep(20);

                        SafeStatusDataObject.LumenStatusList[0].UVLampLife = uvVisDetector.UVLampLife;
                        Thread.Sleep(20);

                        SafeStatusDataObject.LumenStatusList[0].VISLampLife = uvVisDetector.VISLampLife;
                        Thread.Sleep(20);

                        // While adjusting, the last continuous spectrum stands in for the
                        // on-demand spectrum. Otherwise the on-demand spectrum is copied only when
                        // its timestamp differs from the one already in the status.
                        if (autoAdjusting.WaitOne(0))
                        {
                            lock (SpectrumAccessLock)
                            {
                                //Intensity measurement returns zeros during autoadjusting. Return latest spectrum.
                                if (null != LastSpectrum)
                                {
                                    SafeStatusDataObject.LumenStatusList[0].LastOnDemandSpectrum = Misc.Clone<Spectrum>(LastSpectrum);
                                }
                            }
                        }
                        else if (null != LastOnDemandSpectrum)
                        {
                            if (SafeStatusDataObject.LumenStatusList[0].LastOnDemandSpectrum.Timestamp != LastOnDemandSpectrum.Timestamp)
                            {
                                lock (OnDemandSpectrumAccessLock)
                                {
                                    SafeStatusDataObject.LumenStatusList[0].LastOnDemandSpectrum = Misc.Clone<Spectrum>(LastOnDemandSpectrum);
                                }
                            }
                        }

                        // The Intensity request is answered later through
                        // OnDemandSpectrumReceived, so the status shows the spectrum obtained
                        // after an earlier poll.
                        if (monitoringIntensity.WaitOne(0))
                        {
                            if (!uvVisDetector.GetSpectrum(SpectrumType.Intensity, 1))
                            {
                                Debug.LogError(Debug.Language.Cs, "Failed to get spectrum of type Intensity.");
                            }
                        }
                    }

                    // In post-run, RunTime is the post time and ElapsedRuntime is the minutes
                    // left: PostTime 5 with 1.5 minutes gone reports 3.5.
                    if (localBasicState.RunState == EDeviceRunStates.eRPostRun)
                    {
                        double postTimeInMinutes = method.PostTime;
                        double time = (DateTime.UtcNow - localPostRunStartTime).TotalMinutes;
                        double postExtTimeInMinutes = (postTimeInMinutes - time);

                        SafeStatusDataObject.UsePostTime = method.UsePostTime;
                        SafeStatusDataObject.RunTime = postTimeInMinutes;
                        SafeStatusDataObject.ElapsedRuntime = postExtTimeInMinutes;
                    }
                    else
                    {
                        // Outside post-run, both values are converted from seconds to minutes.
                        // RecordingTime 15 reports RunTime 15, and 90 s after the run starts
                        // ElapsedRuntime is 1.5. Both are 0 before the run starts.
                        SafeStatusDataObject.DisplayInfinityRunTime = localDeviceRunTimeInSeconds >= 99999.0;
                        SafeStatusDataObject.RunTime = timeUpInSeconds / 60.0;
                        SafeStatusDataObject.ElapsedRuntime = elapsedInSeconds / 60.0;
                    }

                    SafeStatusDataObject.IsControlAllowed = IsDirectControlAllowed();

                    SafeStatusDataObject.LumenStatusList[0].SelectedDetectorChannel = SafeStatusDataObject.LumenStatusList[0].SelectedDetectorChannel;

                    for (int i = 1; i < 9; i++)
                    {
                        if (SafeStatusDataObject.LumenStatusList[0].Channels.SingleOrDefault(c => c.ChannelNumber == i) != null && SafeStatusDataObject.LumenStatusList[0].Channels.SingleOrDefault(c => c.ChannelNumber == i) != null)
                        {
                            SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == i).ChannelName = SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == i).ChannelName;
                            SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == i).ChannelBandwidth = SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == i).ChannelBandwidth;
                            SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == i).ChannelWavelength = SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == i).ChannelWavelength;
                            SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == i).ChannelIsDefined = SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == i).ChannelIsDefined;
                            SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == i).ChannelValue = SafeStatusDataObject.LumenStatusList[0].Channels.Single(c => c.ChannelNumber == i).ChannelValue;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                var exception = new RCFatalException(String.Format("GetDeviceStatus failed. Exception ({0}) {1}", ex.GetType(), ex), ex);
                Debug.LogError(Debug.Language.Cs, exception.Message);

                throw exception;
            }

            Debug.Log(Debug.Language.Cs, "end");
        }

        /// <summary>
        /// Rounded whole seconds since SetInjected, or 0 when no run has started. It is measured in
        /// local time, matching startOfRun.
        /// </summary>
        private int GetElapsedRuntimeSecs()
        {
            var elapsedRuntimeSecs = 0;
            if (runStarted)
            {
                elapsedRuntimeSecs = (int)Math.Round((DateTime.Now - startOfRun).TotalSeconds);
            }

            Debug.Log(Debug.Language.Cs, String.Format("elapsed={0}", elapsedRuntimeSecs));

            return elapsedRuntimeSecs;
        }

        /// <summary>
        /// The method's recording time in seconds once the run has started, or 0 before that.
        /// </summary>
        private double GetRuntimeSecs()
        {
            var runtimeSecs = 0.0;
            if (runStarted)
            {
                runtimeSecs = MethodDataObject.RecordingTime * 60.0;
            }

            Debug.Log(Debug.Language.Cs, string.Format("runtime={0}", runtimeSecs));

            return runtimeSecs;
        }

        /// <summary>
        /// Sets each auxiliary channel's runtime and rewinds its CurrentTime to 0. These channels
        /// take DeviceRunTimeInSeconds, so a host runtime override applies to them.
        /// </summary>
        private void InitializeAuxChannels()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            try
            {
                lock (auxDataObjectLock)
                {
                    foreach (var channel in auxTraceChannels)
                    {
                        channel.RuntimeInSecs = DeviceRunTimeInSeconds;
                        channel.CurrentTime = 0.0;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Sets each chromatogram channel's runtime to RecordingTime times 60 and rewinds
        /// CurrentTime. Rethrowing after logging passes failures on to InitializeDeviceForRun and
        /// SystemIsReadyForRun.
        /// </summary>
        private void InitializeChromChannels()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            try
            {
                lock (chromDataObjectLock)
                {
                    foreach (var channel in chromTraceChannels)
                    {
                        channel.RuntimeInSecs = MethodDataObject.RecordingTime * 60.0;
                        channel.CurrentTime = 0.0;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Same as the chromatogram version, for the single spectrum channel.
        /// </summary>
        private void InitializeSpectrumChannel()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            try
            {
                lock (SpectrumAccessLock)
                {
                    spectrumChannel.RuntimeInSecs = MethodDataObject.RecordingTime * 60.0;
                    spectrumChannel.CurrentTime = 0.0;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Direct control is allowed only when the device is outside a sequence, online, idle and
        /// ready; all four conditions must hold.
        /// </summary>
        private bool IsDirectControlAllowed()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            bool seqFlowActive = IsInSequencePhase();

            var currentBasicState = BasicState;
            bool result = (seqFlowActive == false
                           && currentBasicState.ConnectionState == EDeviceConnectionStates.eDeviceOnline
                           && currentBasicState.RunState == EDeviceRunStates.eRIdle
                           && currentBasicState.ReadyState == EDeviceReadyStates.eReady);

            Debug.Log(Debug.Language.Cs, string.Format("{0}", result));

            return result;
        }

        /// <summary>
        /// In a sequence once the pre phase has left Unused, until the post phase reaches
        /// Completed. PerformPostSequencePhase completes the post phase and sets the pre phase back
        /// to Unused. The phases are read here without DataObjectLock.
        /// </summary>
        private bool IsInSequencePhase()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            bool inSequencePhase = preSequencePhase != SequencePhase.Unused;

            if (inSequencePhase)
            {
                inSequencePhase = postSequencePhase != SequencePhase.Completed;
            }

            Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}, {1}", DeviceNum, inSequencePhase));

            return inSequencePhase;
        }

        /// <summary>
        /// Post-run ends when the run was aborted, the method does not use post time, or PostTime
        /// minutes have passed since postRunStartTime. PostTime 2 started at time t completes at t
        /// plus 120 s. On completion EndPostRun runs and true is returned; outside post-run the
        /// answer is simply true.
        /// </summary>
        private bool IsPostRunComplete()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            var localMethodDataObject = MethodDataObject;

            var localBasicState = BasicState;

            if (localBasicState.RunState != EDeviceRunStates.eRPostRun)
            {
                Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}, true", DeviceNum));

                return true;
            }

            bool localAborted;

            lock (DataObjectLock)
            {
                localAborted = aborted || !localMethodDataObject.UsePostTime;

                // Both sides of this comparison are UTC, so daylight-saving changes do not shift
                // the end of post-run.
                DateTime nextTime = postRunStartTime.AddSeconds(localMethodDataObject.PostTime * 60.0);

                if (!localAborted && nextTime <= DateTime.UtcNow)
                {
                    localAborted = true;
                }
            }

            if (!localAborted)
            {
                Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}, false", DeviceNum));

                return false;
            }

            EndPostRun();

            Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}, true", DeviceNum));

            return true;
        }


        /// <summary>
        /// Serializes a method snapshot and sends it to the host as an instrument-method
        /// notification.
        /// </summary>
        private void MethodProviderChanged()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            string methodObject;
            SerializableHelper.GetXml(MethodDataObject, out methodObject);

            RaiseDeviceNotification(EDeviceNotification.eInstrumentMethod, methodObject);
        }

        /// <summary>
        /// Body of the run-state thread. Every 500 ms it publishes NewRunState through
        /// RaiseSetDeviceRunState, which ignores unchanged values, until TerminateDevice sets the
        /// stop flag. Only the latest request is published, so two requests within one interval can
        /// skip the earlier state.
        /// </summary>
        private void ProcessRunStateChanges()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            EDeviceRunStates newRunState;
            while (true)
            {
                lock (ThreadStateUpdateLock)
                {
                    if (stopProcessRunStateThread)
                    {
                        return;
                    }
                }

                lock (ThreadStateUpdateLock)
                {
                    newRunState = NewRunState;
                }

                RaiseSetDeviceRunState(newRunState);

                Thread.Sleep(ProcessRunStateSleepTime);
            }
        }

        /// <summary>
        /// Writes the notification to the trace listeners and forwards it to
        /// CustomDeviceNotification with this device number.
        /// </summary>
        private void RaiseDeviceNotification(EDeviceNotification notificationType, string notificationData)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            Trace.WriteLine(string.Format("Raise DeviceNotification (Type = {0}, Data = {1})", notificationType, notificationData));

            CustomDeviceNotification(notificationType, notificationData, DeviceNum);
        }
         
        /// <summary>
        /// Empty messages are dropped silently. The code decides the severity:
        /// eLogAndAbortSequence also sets the error state, logs an extra message and requests a
        /// turn-off of all components. Unknown non-zero codes throw.
        /// </summary>
        private void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish, bool timeout = false)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            if (String.IsNullOrEmpty(errorMessageInLocalLanguage) || String.IsNullOrEmpty(errorMessageInEnglish))
                return;

            string logMessage = string.Format("Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1})", errorCode, errorMessageInEnglish);

            switch (errorCode)
            {
                case ELogErrorCodes.eLogAndAbortSequence:
                    // Error
                    Debug.LogError(Debug.Language.Cs, logMessage);

                    // Set error state
                    RaiseSetDeviceErrorState(EDeviceErrorStates.eError);

                    // The extra RunAborting information message goes straight to CustomLogError,
                    // bypassing this method, so it cannot recurse.
                    var errorMessageList1 = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");

                    var solutionList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var message1 = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                                                                     LogActionType.RunAborting,
                                                                     ExecutionState.succeeded,
                                                                     errorMessageList1,
                                                                     solutionList1);

                    CustomLogError(ELogErrorCodes.eLogInformationMessage, message1, message1, DeviceNum, timeout);

                    // The turn-off command asks for all components. TurnOffComponents itself does
                    // nothing for All, so any action depends on RequestTurnOffComponents
                    // subscribers.
                    var turnOffParams = new List<CommandParam>
                    {
                        new CommandParam((int)LumenDevicePropertySet.StatusPluginType, StatusPluginType.All, CommandParam.ParamValueType.Enum)
                    };

                    var turnOffCommand = new DirectCommand(Guid.Empty, DirectControlCmdRequestTurnOffComponents, -1, -1, turnOffParams);
                    RequestTurnOffComponents(turnOffCommand);

                    break;

                case ELogErrorCodes.eLogAndAbortCurrentRunOnly:
                    // Critical Error
                    Debug.LogError(Debug.Language.Cs, logMessage);

                    // Set error
                    RaiseSetDeviceErrorState(EDeviceErrorStates.eError);
                    break;

                case ELogErrorCodes.eLogAndAbortSequenceAfterRunCompletes:
                    Debug.LogError(Debug.Language.Cs, logMessage);
                    break;

                case ELogErrorCodes.eLogWarningMessage:
                    Debug.LogWarning(Debug.Language.Cs, logMessage);
                    break;

                case ELogErrorCodes.eLogInformationMessage:
                    Debug.Log(Debug.Language.Cs, logMessage);
                    break;

                case ELogErrorCodes.eLogDataAuditTrailEntry:
                    Debug.Log(Debug.Language.Cs, logMessage);
                    break;

                case ELogErrorCodes.eLogAndUserStoppedCurrentRun:
                    Debug.Log(Debug.Language.Cs, logMessage);
                    break;

                default:
                    // A code of zero falls through without action. Any other unlisted code throws
                    // before anything is forwarded to the host.
                    if (errorCode != 0)
                    {
                        // Throw exception
                        throw new ArgumentOutOfRangeException("errorCode", errorCode, null);
                    }

                    break;
            }

            Debug.Log(Debug.Language.Cs, errorMessageInEnglish);
            Trace.WriteLine(logMessage);

            CustomLogError(errorCode, errorMessageInLocalLanguage, errorMessageInEnglish, DeviceNum, timeout);
        }

        /// <summary>
        /// Each RaiseSet method compares with a snapshot and returns when nothing changed, so
        /// repeated requests such as the 500 ms run-state loop notify the host only on transitions.
        /// The check and the write are separate lock holds.
        /// </summary>
        private void RaiseSetDeviceConnectionState(EDeviceConnectionStates state)
        {
            Debug.Log(Debug.Language.Cs, string.Format("state={0}", state));

            var oldState = BasicState;

            if (oldState.ConnectionState == state)
            {
                return;
            }

            string logMessage = string.Format(
                "Raise SetDeviceConnectionState (DeviceNum={0}, Old State = {1}, New State = {2})",
                DeviceNum,
                oldState.ConnectionState,
                state);
            Debug.Log(Debug.Language.Cs, logMessage);
            Trace.WriteLine(logMessage);

            lock (basicStateLock)
            {
                basicState.ConnectionState = state;
            }

            // The event carries the state read back from a new snapshot, which can differ from the
            // state argument if another thread wrote in between.
            CustomSetDeviceConnectionState(BasicState.ConnectionState, DeviceNum);
        }

        private void RaiseSetDeviceErrorState(EDeviceErrorStates state)
        {
            var oldState = BasicState;

            if (oldState.ErrorState == state)
            {
                return;
            }

            string logMessage = string.Format(
                "Raise SetDeviceErrorState (DeviceNum={0}, Old State = {1}, New State = {2})",
                DeviceNum,
                oldState.ErrorState,
                state);
            Debug.Log(Debug.Language.Cs, logMessage);
            Trace.WriteLine(logMessage);

            lock (basicStateLock)
            {
                basicState.ErrorState = state;
            }

            CustomSetDeviceErrorState(BasicState.ErrorState, DeviceNum);
        }

        /// <summary>
        /// Reports an error message through the custom error message event.
        /// </summary>
        /// <param name="errorState"></param>
        /// <param name="errorMessage"></param>
        private void RaiseErrorMessageState(EDeviceErrorStates errorState, string errorMessage)
        {
            if (string.IsNullOrEmpty(errorMessage))
            {
                return;
            }
            Debug.Log(Debug.Language.Cs, errorMessage);
            Trace.WriteLine(errorMessage);

            CustomErrorMessageState(errorState, DeviceNum, errorMessage);
        }

        private void RaiseSetDeviceReadyState(EDeviceReadyStates state)
        {
            var oldState = BasicState;

            if (oldState.ReadyState == state)
            {
                return;
            }

            string logMessage = string.Format(
                "Raise SetDeviceReadyState (DeviceNum={0}, Old State = {1}, New State = {2})",
                DeviceNum,
                oldState.ReadyState,
                state);
            Debug.Log(Debug.Language.Cs, logMessage);
            Trace.WriteLine(logMessage);

            lock (basicStateLock)
            {
                basicState.ReadyState = state;
            }

            CustomSetDeviceReadyState(BasicState.ReadyState, DeviceNum);
        }

        private void RaiseSetDeviceRunState(EDeviceRunStates state)
        {
            var oldState = BasicState;

            if (oldState.RunState == state)
            {
                return;
            }

            string logMessage = string.Format(
                "Raise SetDeviceRunState (DeviceNum={0}, Old State = {1}, New State = {2})",
                DeviceNum,
                oldState.RunState,
                state);
            Debug.Log(Debug.Language.Cs, logMessage);
            Trace.WriteLine(logMessage);

            lock (basicStateLock)
            {
                basicState.RunState = state;
            }

            CustomSetDeviceRunState(BasicState.RunState, DeviceNum);
        }

        /// <summary>
        /// Sets reportedInitialized.
        /// </summary>
        private void ReportInitialized()
        {
            Debug.Log(Debug.Language.Cs, string.Format("DeviceNum={0}", DeviceNum));

            // Takes the channel objects from the configuration, so trace data flows only for the
            // channels the configuration defines. The trace lists are appended to, not replaced.
            lock (SpectrumAccessLock)
            {
                spectrumChannel = configDataObject.SpectrumChannel;
            }

            lock (chromDataObjectLock)
            {
                chromTraceChannels.AddRange(configDataObject.ChromTraceChannels);
            }

            lock (auxDataObjectLock)
            {
                auxTraceChannels.AddRange(configDataObject.AuxTraceChannels);
            }

            // Start monitoring run state
            // Thread started per device

            runStateUpdateThread = new Thread(ProcessRunStateChanges)
            {
                Name = string.Format("RunStateUpdateThread DeviceNum={0}", DeviceNum),
                Priority = ThreadPriority.Normal
            };
            // The thread runs until TerminateDevice sets stopProcessRunStateThread. It is a
            // foreground thread by default, so it keeps the process alive until then.
            runStateUpdateThread.Start();

            //because the instrument (Sequence) is not connected if there is no config...
            var deviceName = string.Empty;
            if (configDataObject != null)
            {
                lock (configurationObjectLock)
                {
                    deviceName = configDataObject.DeviceName;
                }
            }

            // Signalled once the channels and the run-state thread exist, before the
            // initialization message is logged.
            reportedInitialized.Set();

            var errorMessageList = LogHelper.Instance.GetParamList(null,
                                                                   deviceName,
                                                                   "",
                                                                   "",
                                                                   "",
                                                                   "",
                                                                   "",
                                                                   "",
                                                                   "",
                                                                   "");
            var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                                                             LogActionType.DeviceInitialized,
                                                             ExecutionState.succeeded,
                                                             errorMessageList,
                                                             solutionList);

            RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
        }

        /// <summary>
        /// Only records the request; the run-state thread publishes it within one loop interval.
        /// </summary>
        private void RequestRunStateChange(EDeviceRunStates state)
        {
            Debug.Log(Debug.Language.Cs, string.Format("state={0}", state));

            lock (ThreadStateUpdateLock)
            {
                NewRunState = state;
            }
        }

        /// <summary>
        /// Converts seconds to minutes, truncated to a tenth. For 125 s, floor(125/6) is 20, giving
        /// 2.0; for 129 s, floor(21.5) is 21, giving 2.1.
        /// </summary>
        private double SecToMin(int value)
        {
            var result = 0.0;
            try
            {
                result = Math.Floor(value / 6f) / 10;
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Language.Cs, "{0}", ex);
            }
            return result;
        }

        private void SendConfigSettings()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);
        }

        /// <summary>
        /// Returns to idle: clears runStarted, resets the post-run start and requests eRIdle.
        /// </summary>
        private void SetupIdleMode()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            lock (DataObjectLock)
            {
                runStarted = false;
                postRunStartTime = DateTime.MinValue;
            }

            RequestRunStateChange(EDeviceRunStates.eRIdle);
        }

        /// <summary>
        /// Applies the method's start parameters from a snapshot. Each lamp is set only when the
        /// configuration says the lamp exists and the method defines it; then the measuring
        /// duration is applied.
        /// </summary>
        private void SetupMethod()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            if (methodDataObject == null)
            {
                return;
            }

            MethodDataObject localMethodDataObject;
            lock (methodDataObjectLock)
            {
                localMethodDataObject = new MethodDataObject(methodDataObject);
            }

            if ((configDataObject.Instrument.UVLamp == true) && (localMethodDataObject.UVLamp) != null)
            {
                UVLampStartParameters(localMethodDataObject.UVLamp);
            }

            if ((configDataObject.Instrument.VISLamp == true) && (localMethodDataObject.VISLamp) != null)
            {
                VISLampStartParameters(localMethodDataObject.VISLamp);
            }

            if (localMethodDataObject.AbsorbanceDetector != null)
            {
                AbsorbanceDetectorStartParameters(localMethodDataObject.AbsorbanceDetector);
            }
        }

        /// <summary>
        /// With post time, requests eRPostRun and starts the UTC post-run clock used by
        /// IsPostRunComplete and RefreshDeviceStatus. Without post time, the run finishes at once:
        /// an unfinished time program on a run that was not aborted raises an abort-sequence error
        /// and returns without going idle; otherwise the method logs and goes idle.
        /// </summary>
        private void StartPostRun()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            if (MethodDataObject.UsePostTime)
            {
                RequestRunStateChange(EDeviceRunStates.eRPostRun);

                lock (DataObjectLock)
                {
                    postRunStartTime = DateTime.UtcNow;
                }
            }
            else
            {
                bool localAborted;
                lock (DataObjectLock)
                {
                    localAborted = aborted;
                }

                if ((timeProgramEngineState != TimeProgramEngineState.Finished) &&
                    (timeProgramEngineState != TimeProgramEngineState.Cancelled) &&
                    !localAborted)
                {
                    var errorMessageList = LogHelper.Instance.GetParamList(null,
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "");

                    var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                                     LogActionType.TimeProgramNotFinish,
                                                                     ExecutionState.failed,
                                                                     errorMessageList,
                                                                     solutionList);

                    RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, message);

                    Debug.LogError(Debug.Language.Cs, message);

                    return;
                }
                else if (!localAborted)
                {
                    var errorMessageList = LogHelper.Instance.GetParamList(null,
                                                                           configDataObject.DeviceName,
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "",
                                                                           "");

                    var solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                                     LogActionType.PostRunStarted,
                                                                     ExecutionState.succeeded,
                                                                     errorMessageList,
                                                                     solutionList);

                    RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message);
                }

                SetupIdleMode();
            }
        }

        /// <summary>
        /// Acts only while the device is online. The last StatusPluginType parameter wins,
        /// defaulting to All. Only UVVISStatusUI switches both lamps off and signals
        /// turnOffComponentsPerformed; the other known types do nothing, and unknown ones throw.
        /// abortRun is not read.
        /// </summary>
        public void TurnOffComponents(bool abortRun, DirectCommand directCommand)
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            var localBasicState = BasicState;
            var statusPluginType = StatusPluginType.All;

            if (localBasicState.ConnectionState == EDeviceConnectionStates.eDeviceOnline)
            {
                foreach (var commandParam in directCommand.Params)
                {
                    if (commandParam.ID == (int)LumenDevicePropertySet.StatusPluginType)
                    {
                        statusPluginType = (StatusPluginType)commandParam.Value;
                    }
                }

                Debug.Log(Debug.Language.Cs, "statusPluginType=" + statusPluginType);
                switch (statusPluginType)
                {
                    case StatusPluginType.All:
                        break;
                    case StatusPluginType.FlamingoStatusUI:
                        break;
                    case StatusPluginType.PumpsAndInjectors:
                        break;
                    case StatusPluginType.ColumnOvensAndColumns:
                        break;
                    case StatusPluginType.Detectors:
                        break;
                    case StatusPluginType.AllOtherModules:
                        break;
                    case StatusPluginType.MsbDevices:
                        break;
                    case StatusPluginType.AliasStatusUI:
                        break;
                    case StatusPluginType.EluentPMStatusUI:
                        break;
                    case StatusPluginType.UVVISStatusUI:
                        {
                            turnOffComponentsPerformed.Set();

                            uvVisDetector.UVLampOnOff(WriteParameter.Off, false);
                            uvVisDetector.VISLampOnOff(WriteParameter.Off, false);
                            break;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Stored without a lock; StartPostRun and EndPostRun read it.
        /// </summary>
        public void SetTimeProgramEngineState(TimeProgramEngineState state)
        {
            Debug.Log(Debug.Language.Cs, string.Format("state={0}", state));

            timeProgramEngineState = state;
        }

        /// <summary>
        /// Outside eRIdle, sets every channel's runtime to RecordingTime times 60. While the device
        /// is idle the runtimes are left unchanged, and InitializeDeviceForRun sets them later.
        /// </summary>
        private void UpdateChannelRunTimes()
        {
            Debug.Log(Debug.Language.Cs, string.Empty);

            if (BasicState.RunState == EDeviceRunStates.eRIdle)
            {
                Debug.Log(Debug.Language.Cs, "skipping because eRIdle");

                return;
            }

            lock (SpectrumAccessLock)
            {
                spectrumChannel.RuntimeInSecs = MethodDataObject.RecordingTime * 60.0;
            }

            lock (chromDataObjectLock)
            {
                foreach (var channel in chromTraceChannels)
                {
                    channel.RuntimeInSecs = MethodDataObject.RecordingTime * 60.0;
                }
            }

            lock (auxDataObjectLock)
            {
                foreach (var channel in auxTraceChannels)
                {
                    channel.RuntimeInSecs = MethodDataObject.RecordingTime * 60.0;
                }
            }
        }

        /// <summary>
        /// Waits for a specified amount of milliseconds
        /// </summary>
        /// <param name="milliseconds">The amount to wait for</param>
        private void Wait(int milliseconds)
        {
            // The wait is skipped entirely once aborted. Resetting first keeps an earlier signal
            // from ending this wait early.
            if (!aborted)
            {
                mWait.Reset();
                mWait.WaitOne(milliseconds, false);
            }
        }

        /// <summary>
        /// Always returns a single result with no key values.
        /// </summary>
        public void GetAnalyticalResultData(int resultNumber, out IRCAnalyticalResultData[] resultData, out IRCAnalyticalResultDataInfo resultDataInfo)
        {
            Debug.Log(Debug.Language.Cs, string.Format("resultNumber={0}", resultNumber));

            IRCKeyValue[] keyValuesArray = new IRCKeyValue[0];
            resultData = new IRCAnalyticalResultData[] { new AnalyticalResultData(keyValuesArray) };
            resultDataInfo = new AnalyticalResultDataInfo(true);
        }

        /// <summary>
        /// Drains monitor spectra from the single spectrum channel, whatever traceNumber is, and
        /// sets ContainsStart when one of them marks the injection. data stays null when there is
        /// no channel, there are no spectra, or an exception occurs; null spectra leave null
        /// entries.
        /// </summary>
        public void GetSpectraMonitorTraceData(int traceNumber, out IRCMonitorTraceDataInfo signalInfo, out IRCMonitoringSpectra[] data)
        {
            Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}", traceNumber));

            data = new IRCMonitoringSpectra[0];

            signalInfo = new SpectrumMonitorTraceDataInfoHelper
            {
                TraceName = configDataObject.GetSpectrumTraceName(traceNumber),
                YAxisMult = configDataObject.GetAuxYAxisMultiplier(traceNumber),
                YAxisTitle = configDataObject.GetSpectrumYAxisTitle(),
                ResetData = false,
                ContainsStart = false,
                XAxisMult = configDataObject.GetMonitorXAxisMultiplier(traceNumber),
                XAxisTitle = configDataObject.GetSpectrumMonitorXAxisTitle()
            };

            try
            {
                data = null;

                lock (SpectrumAccessLock)
                {
                    if (null != spectrumChannel)
                    {
                        var numberOfDataPoints = spectrumChannel.NumberOfMonitorSpectra;

                        if (numberOfDataPoints > 0)
                        {
                            data = new IRCMonitoringSpectra[numberOfDataPoints];

                            for (var i = 0; i < numberOfDataPoints; i++)
                            {
                                var dataPoint = spectrumChannel.NextMonitorSpectrum();

                                if (null != dataPoint)
                                {
                                    data[i] = new MonitoringUVSpectraHelper(dataPoint, true);
                                    if (dataPoint.StartInjection)
                                    {
                                        signalInfo.StartIndex = 0;
                                        signalInfo.ContainsStart = true;
                                    }
                                    Debug.Log(Debug.Language.CsVerbose, string.Format("traceNumber={0}, time[{1}]={2}, data[{3}]={4}, signalInfo.ContainsStart={5}, signalInfo.StartIndex={6}", traceNumber, i, dataPoint.Timestamp, i, data[i], signalInfo.ContainsStart, signalInfo.StartIndex));
                                }
                                else
                                {
                                    Debug.Log(Debug.Language.Cs, "spectrumChannel.NextMonitorSpectrum() == null");
                                }
                            }
                        }
                        else
                        {
                            Debug.Log(Debug.Language.Cs, "No data points available (yet)");
                        }
                    }
                    else
                    {
                        Debug.LogWarning(Debug.Language.Cs, string.Format("no channel found for traceNumber={0}", traceNumber));
                    }
                }
                if (signalInfo != null)
                {
                    Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}, traceName={1}", traceNumber, signalInfo?.TraceName));
                }
                else
                {
                    Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}, traceName=null", traceNumber));
                }


            }
            catch (Exception ex)
            {
                Debug.Log(Debug.Language.Cs, ex.Message);
                data = null;
            }

            Debug.Log(Debug.Language.Cs, "end");
        }

        /// <summary>
        /// Same pattern as GetChromTraceData, for the spectrum channel. Nothing is returned before
        /// the run starts or after an abort. Otherwise acquisition spectra are drained, CurrentTime
        /// advances by Frequency per spectrum, and whole seconds since the last request are added
        /// to ElapsedTimeInSecs. traceNumber appears only in logging and UpdatePointsCollected.
        /// </summary>
        public void GetUVSpectrumRunTraceData(int traceNumber, out IRCUVSpectra[] UVSpectraArray, out IRCUVSpectrumTraceDataInfo traceDataInfo)
        {
            Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}", traceNumber));

            traceDataInfo = null;
            UVSpectraArray = new IRCUVSpectra[0];

            traceDataInfo = new UVSpectrumTraceDataInfoHelper { EndOfData = false };

            try
            {
                bool localRunStarted;
                bool localAborted;
                lock (DataObjectLock)
                {
                    localRunStarted = runStarted;
                    localAborted = aborted;
                }

                traceDataInfo.EndOfData = localAborted;

                if (!localRunStarted | localAborted)
                {
                    return;
                }

                lock (SpectrumAccessLock)
                {

                    if (null != spectrumChannel)
                    {
                        var currentTime = DateTime.Now;
                        var timeSinceLastRequest = currentTime - spectrumChannel.TimeOfLastRequest;

                        var numberOfDataPoints = spectrumChannel.NumberOfAcquisitionSpectra;

                        if (numberOfDataPoints > 0)
                        {
                            UVSpectraArray = new IRCUVSpectra[numberOfDataPoints];

                            for (var i = 0; i < numberOfDataPoints; i++)
                            {
                                var dataPoint = spectrumChannel.NextAcquisitionSpectrum();

                                if (null != dataPoint)
                                {
                                    UVSpectraArray[i] = new UVSpectraHelper(dataPoint);
                                    Debug.Log(Debug.Language.CsVerbose, string.Format("time[{0}]={1}", i, UVSpectraArray[i].MillisecondsSinceStartOfRun));
                                }
                                spectrumChannel.CurrentTime += spectrumChannel.Frequency;
                            }

                            spectrumChannel.UpdatePointsCollected(numberOfDataPoints, DeviceNum, traceNumber);
                            // As in GetChromTraceData, the interval is truncated, so requests less
                            // than a second apart add nothing.
                            spectrumChannel.ElapsedTimeInSecs += (int)timeSinceLastRequest.TotalSeconds; // data retrieval does not influence in the ElapsedTimeInSecs so we have to keep track of it here.
                        }
                        else
                        {
                            Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}. No points available.", traceNumber));
                        }

                        spectrumChannel.TimeOfLastRequest = currentTime;

                        traceDataInfo.EndOfData = spectrumChannel.EndOfData;

                        Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}. EndOfData={1}", traceNumber, traceDataInfo.EndOfData));
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Language.Cs, ex.Message);
                throw new RCFatalException(ex.Message);
            }

            Debug.Log(Debug.Language.Cs, "end");
        }

        /// <summary>
        /// UV spectrum data always starts at offset zero.
        /// </summary>
        public void GetUVSpectrumRunTraceDataStartOffset(int traceNumber, out double offSetTime)
        {
            Debug.Log(Debug.Language.Cs, string.Format("traceNumber={0}", traceNumber));

            offSetTime = 0;
        }
    }
}
