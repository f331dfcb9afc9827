/*
 * Implements the instrument-side control interface for a Virgo device on the RapidControl
 * framework. It covers run lifecycle calls (abort and acquisition complete), direct-control
 * commands that are parsed from XML and then executed on a pool thread, and a request/response
 * query for pump state. The constructor registers the configuration, method and controlling
 * objects with named resource providers and hooks their change events. Run state is shared through
 * per-object locks and ManualResetEvents: AbortRun sets the aborted flag that
 * AcquisitionIsComplete reads to decide whether to log completion, and both stop every
 * chromatogram and auxiliary trace channel before post-run work.
 */
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.GenericInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.SequenceInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.Configuration;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.ResourceProvider;
using Velvivel.IC.RCNet.Virgo.Gradient;
using Velvivel.IC.RCNet.Virgo.Method;
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Threading;

namespace Velvivel.IC.RCNet.Virgo
{
    public partial class ControlIF : IRCControlAutosampler,
        IRCControlIFBase,
        IRCControlIFBaseEvents,
        IRCIFBase,
        IRCControlDeviceStatus,
        IRCControlDeviceActivityState,
        IRCControlRun,
        IRCControlBasicRunStatesEvents,
        IRCControlAuxTraces,
        IRCControlChromTraces,
        IRCControlDeviceControl,
        IRCControlPreSequencePhase,
        IRCControlPostSequencePhase,
        IRCControlExtendRun,
        IRCControlPretreatUpload,
        IRCControlMethodUpload,
        IRCControlBasicStates,
        IRCControlBasicStateInfoEvents,
        IRCControlMonitorTrace,
        IRCControlInjectionInfo,
        IRCResourcesProvider,
        IRCControlDeviceGroupRuntime,
        IRCAutoConfigControlIF,
        IRCAutoConfigControlIFBaseEvents,
        IRCPostAutoConfigIF,
        IRCControlIFSampleExtension,
        IDisposable,
        ICustomEvents,
        ICustomControl,
        IRCControlAnalyticalResults
    {
        public ControlIF()
        {
            // Provider creation, registration and event wiring all happen under
            // resourceProviderLock, so no other code holding that lock sees the dictionary before
            // every provider is registered and hooked.
            lock (resourceProviderLock)
            {
                // The keys are plain strings that are looked up again in the lines below, so a key
                // renamed here must be renamed at every lookup or the indexer throws
                // KeyNotFoundException.
                resourceProviders = new Dictionary<string, ResourceProvider.ResourceProvider>
                {
                    { "config", new ResourceProvider.ResourceProvider("config") },
                    { "method", new ResourceProvider.ResourceProvider("method") },
                    { "controling", new ResourceProvider.ResourceProvider("controling") }
                };

                resourceProviders["config"].Register(configDataObject);
                resourceProviders["method"].Register(methodDataObject);
                // The controlling provider wraps this instance itself rather than a data object,
                // and unlike config and method it gets no Changed handler.
                resourceProviders["controling"].Register(new ControllingWrapper(this));

                // Only the config and method providers raise change notifications into this class;
                // each is routed to its own handler.
                resourceProviders["config"].Changed += ConfigProviderChanged;
                resourceProviders["method"].Changed += MethodProviderChanged;
            }

            // These three lists hold four on/off flags each, all starting false. Callers index
            // them by a command's Index, so valid indices are 0 to 3. For example,
            // DoRequestResponse with Index 2 reads pumpOnList[2], while Index 4 would throw
            // ArgumentOutOfRangeException.
            if (pumpOnList == null)
            {
                pumpOnList = new List<bool> { false, false, false, false };
            }

            if (peristalticPumpOnList == null)
            {
                peristalticPumpOnList = new List<bool> { false, false, false, false };
            }

            if (vaDetectorCellIsOnList == null)
            {
                vaDetectorCellIsOnList = new List<bool> { false, false, false, false };
            }

            // Subscribing to the live basicState and basicStateInfos instances, not to the copies
            // handed out by the BasicState and BasicStateInfos properties, is what lets changes to
            // the shared state reach the handlers.
            basicState.PropertyChanged += BasicStatePropertyChanged;
            basicStateInfos.PropertyChanged += BasicStateInfosPropertyChanged;
        }

        /// <summary>
        /// Command names compared against DirectCommand.Command in ExecuteDirectCommand. Matching
        /// is exact and case-sensitive because it is done by a switch on string.
        /// </summary>
        public const string DirectControlCmdColumnHeaterOff = "SetColumnHeaterOff";
        public const string DirectControlCmdColumnHeaterOn = "SetColumnHeaterOn";
        public const string DirectControlCmdColumnHeaterSetTemp = "ColumnHeaterSetTemp";
        public const string DirectControlCmdInjectorFill = "InjectorFill";
        public const string DirectControlCmdInjectorInject = "InjectorInject";
        public const string DirectControlCmdPeristalticPumpOff = "SetPeristalticPumpOff";
        public const string DirectControlCmdDegasserOnOff = "SetDegasserOnOff";
        public const string DirectControlCmdMCSOnOff = "SetMCSOnOff";
        public const string DirectControlCmdPeristalticPumpOn = "SetPeristalticPumpOn";
        public const string DirectControlCmdMSMStepManual = "MSMStepManual";
        public const string DirectControlCmdPumpOff = "SetPumpOff";
        public const string DirectControlCmdPumpOn = "SetPumpOn";
        public const string DirectControlCmdCellOff = "SetCellOff";
        public const string DirectControlCmdCellOn = "SetCellOn";
        public const string DirectControlCmdSetCellTemp = "AmperometricDetectorSetTemp";
        public const string DirectControlCmdRemoteBoxSetLines = "RemoteBoxSetLines";
        public const string DirectControlCmdMSMSetAutoStepInterval = "MSMSetAutoStepInterval";
        public const string DirectControlCmdMSMAutoStepOff = "MSMSetAutoStepOff";
        public const string DirectControlCmdConductivityDetectorTempCoefficient = "ConductivityDetectorTempCoefficient";
        public const string DirectControlCmdDosinoDose = "DosinoDose";
        public const string DirectControlCmdDosinoAspirate = "DosinoAspirate";
        public const string DirectControlCmdDosinoFill = "DosinoFill";
        public const string DirectControlCmdDosinoEject = "DosinoEject";
        public const string DirectControlCmdDosinoChangePort = "DosinoChangePort";
        public const string DirectControlCmdDosinoEmpty = "DosinoEmpty";
        public const string DirectControlCmdDosinoPrepare = "DosinoPrepare";
        public const string DirectControlCmdDosinoMoveToExchangePosition = "DosinoMoveToExchangePosition";
        public const string DirectControlCmdRequestTurnOffComponents = "RequestTurnOffComponents";
        public const string DirectControlCmdRequestTurnOnComponents = "RequestTurnOnComponents";
        public const string DirectControlCmdDosinoStop = "DosinoStop";
        /// <summary>
        /// Indices 0 through 7, each used once, that label the individual driver-request checks.
        /// </summary>
        public const int DriverRequestIdxDirectControlAllowedAnyTime = 5;
        public const int DriverRequestIdxDirectControlAllowedOutsideRun = 4;
        public const int DriverRequestIdxInstrInRun = 1;
        public const int DriverRequestIdxInstrOnl = 0;
        public const int DriverRequestIdxInstrSetupAllowed = 2;
        public const int DriverRequestIdxIsInstrAdmin = 7;
        public const int DriverRequestIdxIsSysAdmin = 6;
        public const int DriverRequestIdxMethCalibAllowed = 3;
        /// <summary>
        /// The only command that DoRequestResponse accepts.
        /// </summary>
        public const string ReqRespCmdPump = "GetStateOfPump";
        public const string ResponseValueOff = "Off";
        public const string ResponseValueOn = "On";
        /// <summary>
        /// Events given an empty handler at declaration are never null, so they can be raised
        /// without a null check. The events declared below without an initializer stay null until
        /// something subscribes.
        /// </summary>
        public event CustomDeviceNotificationEventHandler CustomDeviceNotification = (c, d, e) => { };
        public event CustomDriverRequestEventHandler CustomDriverRequest = delegate { };
        public event CustomLogErrorEventHandler CustomLogError = (c, d, e, f, i) => { };
        public event CustomConnectionStateEventHandler CustomSetDeviceConnectionState = (c, d) => { };
        public event CustomErrorStateEventHandler CustomSetDeviceErrorState = (c, d) => { };
        public event CustomErrorMessageStateEventHandler CustomErrorMessageState = (c, d, e) => { };
        public event CustomReadyStateEventHandler CustomSetDeviceReadyState = (c, d) => { };
        public event CustomRunStateEventHandler CustomSetDeviceRunState = (c, d) => { };
        public event CustomSequenceLockEventHandler CustomSequenceLock = (c, d) => { };
        public event SetTimeProgramEventHandler SetTimeProgramEvent;
        public event TurnOffComponentsEventHandler RequestTurnOffComponents = (c) => { };
        public event StateInfoChangedEventHandler StateInfoChanged = (c) => { };
        public event DeviceNotificationEventHandler DeviceNotification;
        public event DriverRequestEventHandler driverRequest;
        public event DriverRequestEventHandler DriverRequest;
        public event LogErrorEventHandler LogError;
        public event ConnectionStateEventHandler SetDeviceConnectionState;
        public event ErrorStateEventHandler SetDeviceErrorState;
        public event ReadyStateEventHandler SetDeviceReadyState;
        public event RunStateEventHandler SetDeviceRunState;
        public int DeviceNum { get; set; }
        public string MethodName { get; set; }
        public string MethodXmlSettings { get; set; }
        public string PretreatName { get; set; }
        public string PretreatXmlSettings { get; set; }
        public RCSequenceHelper SequenceHelper { get; set; }
        public ESequenceModeEndReason SequenceModeEndReason { get; set; }
        public int StartLineNumber { get; set; }
        /// <summary>
        /// Tells the device to abort, then marks the run as aborted and stops trace collection. The
        /// flag set here is what AcquisitionIsComplete later reads.
        /// </summary>
        public void AbortRun()
        {
            Debug.Log(1, string.Format("DeviceNum={0}", DeviceNum));
            // WaitOne(0) polls the event without blocking and returns true while it is signaled.
            // The event starts signaled, and the RequestTurnOffComponents direct command resets it
            // before calling TurnOffComponents, so false is passed from that reset until the event
            // is set again.
            var turnOffComponents = turnOffComponentsPerformed.WaitOne(0);
            string commandTxtForLog = string.Empty;
            // The device fills commandTxtForLog through the ref parameter, and that text is logged
            // immediately afterwards.
            virgoControlDevice.AbortRun(turnOffComponents, LogExecutionType.RunningEngine, ref commandTxtForLog);
            RaiseLogError(ELogErrorCodes.eLogInformationMessage, commandTxtForLog, commandTxtForLog, false);

            // The aborted flag and both channel lists are handled while DataObjectLock is held.
            // The locks nest DataObjectLock, then chromDataObjectLock, then auxDataObjectLock, and
            // code elsewhere that nests them in another order could deadlock against this method.
            lock (DataObjectLock)
            {
                aborted = true;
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
            var deviceParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
            var moduleparamList = LogHelper.Instance.GetParamList();
            commandTxtForLog = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.RunAborted, ExecutionState.succeeded, deviceParamList, moduleparamList);
            RaiseLogError(ELogErrorCodes.eLogInformationMessage, commandTxtForLog, commandTxtForLog, false);
        }
        /// <summary>
        /// Closes out acquisition for the current run: it logs completion unless the run was
        /// aborted, stops every trace channel, and only then starts post-run processing.
        /// </summary>
        public void AcquisitionIsComplete()
        {
            Debug.Log(1, string.Format("DeviceNum={0}", DeviceNum));

            bool wasAborted;
            // The flag is copied to a local under DataObjectLock so the log call below runs
            // without holding that lock.
            lock (DataObjectLock)
            {
                wasAborted = aborted;
            }
            if (!wasAborted)
            {
                var deviceParamList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
                var moduleparamList = LogHelper.Instance.GetParamList();
                var commandTxtForLog = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.AcquisitionComplete, ExecutionState.succeeded, deviceParamList, moduleparamList);
                RaiseLogError(ELogErrorCodes.eLogInformationMessage, commandTxtForLog, commandTxtForLog, false);
            }

            // Channels are stopped again even after an abort. Both AbortRun and this method call
            // StopCollecting, so a channel can receive the call twice.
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

            // Runs last so post-run work begins only after every chromatogram and auxiliary
            // channel has stopped collecting.
            StartPostRun();
        }
        public void Dispose()
        {
            Debug.Log(1, string.Empty);
            // The null-conditional calls let Dispose run when the device object was never created.
            mWait?.Dispose();
            virgoControlDevice?.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// Parses the command on the caller's thread, so malformed XML throws RCFatalException
        /// straight back to the caller. Execution is then queued to the thread pool and this method
        /// returns without waiting for it.
        /// </summary>
        public void DoDirectControl(string xmlDirectInfo)
        {
            Debug.Log(1, string.Empty);

            DirectCommand directCommand;
            if (!SerializableHelper.SetXml(out directCommand, xmlDirectInfo))
            {
                throw new RCFatalException("bad sample detector command");
            }
            ThreadPool.QueueUserWorkItem(delegate (object c)
            {
                // Pool threads are reused, and a thread's Name can be assigned only once, so it is
                // set only when still null. A reused thread keeps the name from its first command.
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = string.Format("ExecuteDirectCommand DeviceNum={0}", DeviceNum);

                // Any exception from the command, including the RCFatalException for an unknown
                // command, is logged here and not rethrown. An unhandled exception on a pool
                // thread would otherwise terminate the process.
                try
                {
                    ExecuteDirectCommand(directCommand, xmlDirectInfo);
                }
                catch (Exception ex)
                {
                    Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
                }
            });
        }
        /// <summary>
        /// Dispatches a parsed command by its name to the matching device operation. Most
        /// operations are tagged with LogExecutionType.DirectControl so their log entries are
        /// attributed to direct control.
        /// </summary>
        private void ExecuteDirectCommand(DirectCommand directCommand, string xmlDirectInfo)
        {
            Debug.Log(1, "Command=" + directCommand.Command);
            switch (directCommand.Command)
            {
                case DirectControlCmdPumpOff:
                    SetPumpOff(directCommand, LogExecutionType.DirectControl, false);
                    break;

                case DirectControlCmdPumpOn:
                    SetPumpOn(directCommand, LogExecutionType.DirectControl);
                    break;

                // On and off share one handler, so SetCellOnOff must decide the state from the
                // command it is given.
                case DirectControlCmdCellOff:
                case DirectControlCmdCellOn:
                    SetCellOnOff(directCommand);
                    break;

                case DirectControlCmdSetCellTemp:
                    SetCellTemperature(directCommand, LogExecutionType.DirectControl);
                    break;

                // Both peristaltic cases call the same method, so the direction likewise comes
                // from the command content.
                case DirectControlCmdPeristalticPumpOff:
                    SetPeristalticPumpOnOff(directCommand, LogExecutionType.DirectControl);
                    break;

                case DirectControlCmdPeristalticPumpOn:
                    SetPeristalticPumpOnOff(directCommand, LogExecutionType.DirectControl);
                    break;

                case DirectControlCmdDegasserOnOff:
                    SetDegasserOnOff(directCommand, LogExecutionType.DirectControl);
                    break;

                case DirectControlCmdMCSOnOff:
                    SetMCSOnOff(directCommand, LogExecutionType.DirectControl);
                    break;

                case DirectControlCmdInjectorInject:
                    // The injector calls take the current injector count plus the target device
                    // and index from the command, not the command object itself.
                    InjectorInject(InjectorsCount(), directCommand.DeviceID, directCommand.Index, LogExecutionType.DirectControl);
                    break;

                case DirectControlCmdInjectorFill:
                    InjectorFill(InjectorsCount(), directCommand.DeviceID, directCommand.Index, LogExecutionType.DirectControl);
                    break;

                case DirectControlCmdColumnHeaterOff:
                    SetColumnHeaterOff(directCommand, LogExecutionType.DirectControl);
                    break;

                case DirectControlCmdColumnHeaterOn:
                    SetColumnHeaterOn(directCommand, LogExecutionType.DirectControl);
                    break;

                case DirectControlCmdRemoteBoxSetLines:
                    RemoteBoxSetLines(directCommand);
                    break;

                case DirectControlCmdMSMSetAutoStepInterval:
                    SetMSMAutoStepInterval(directCommand);
                    break;

                case DirectControlCmdMSMAutoStepOff:
                    SetMSMAutoStepOff(directCommand);
                    break;

                case DirectControlCmdColumnHeaterSetTemp:
                    SetColumnHeaterTemperature(directCommand, LogExecutionType.DirectControl);
                    break;

                case DirectControlCmdMSMStepManual:
                    MSMStepManual(directCommand, LogExecutionType.DirectControl);
                    break;

                case DirectControlCmdDosinoAspirate:
                    DosinoAspirate(directCommand);
                    break;

                case DirectControlCmdDosinoChangePort:
                    DosinoChangePort(directCommand);
                    break;

                case DirectControlCmdDosinoDose:
                    DosinoDose(directCommand);
                    break;

                case DirectControlCmdDosinoEject:
                    DosinoEject(directCommand);
                    break;

                case DirectControlCmdDosinoEmpty:
                    DosinoEmpty(directCommand);
                    break;

                case DirectControlCmdDosinoFill:
                    DosinoFill(directCommand);
                    break;

                case DirectControlCmdDosinoMoveToExchangePosition:
                    DosinoMoveToExchangePosition(directCommand);
                    break;

                case DirectControlCmdDosinoPrepare:
                    DosinoPrepare(directCommand);
                    break;

                case DirectControlCmdDosinoStop:
                    DosinoStop(directCommand);
                    break;

                case DirectControlCmdRequestTurnOffComponents:
                    // The event is reset before the turn-off starts, so an AbortRun that runs from
                    // this point on reads false from WaitOne(0).
                    turnOffComponentsPerformed.Reset();
                    TurnOffComponents(true, directCommand);
                    break;

                // This command is accepted and matches a case, so it does not reach the default
                // branch and throw.
                case DirectControlCmdRequestTurnOnComponents:
                    break;

                default:
                    // The whole XML is put in the message so the log shows the full unknown
                    // request. On the pool thread this exception is caught and logged by
                    // DoDirectControl.
                    var exception = new RCFatalException(string.Format("unknown direct control command '{0}'", xmlDirectInfo));
                    Debug.LogError(Debug.Errors, exception.Message);
                    throw exception;
            }
        }
        /// <summary>
        /// Answers a synchronous query with an XML response. Only GetStateOfPump is recognised, and
        /// any other command throws RCFatalException. For example, a request with Index 1 while
        /// pumpOnList[1] is true serialises a response carrying "On".
        /// </summary>
        public void DoRequestResponse(string xmlRequest, out string xmlResponse)
        {
            Debug.Log(1, string.Empty);

            // The out parameter is assigned before any throw can happen, which the compiler
            // requires.
            xmlResponse = string.Empty;

            DirectResponse directResponse;
            DirectCommand directCommand;
            if (!SerializableHelper.SetXml(out directCommand, xmlRequest))
            {
                throw new RCFatalException("bad request response command '" + xmlRequest + "'");
            }

            if (directCommand.Command == ReqRespCmdPump)
            {
                // The flag is read under DataObjectLock, the same lock AbortRun uses for run
                // state.
                lock (DataObjectLock)
                {
                    directResponse = new DirectResponse(directCommand, pumpOnList[directCommand.Index] ? ResponseValueOn : ResponseValueOff);
                }
            }
            else
            {
                var exception = new RCFatalException("unknown request response command '" + directCommand.Command + "'");
                Debug.LogError(Debug.Errors, exception.Message);
                throw exception;
            }

            SerializableHelper.GetXml(directResponse, out xmlResponse);
        }
        /// <summary>
        /// Only logs the received XML; nothing from it is stored or applied.
        /// </summary>
        public void DownloadConfigSettings(string xmlConfigSettings)
        {
            Debug.Log(1, xmlConfigSettings);
        }
        public void DownloadPretreatSettings(string xmlPretreat)
        {
            Debug.Log(1, string.Empty);
        }
        /// <summary>
        /// Maps the provider names "config", "method" and "controling" to their providers. It is
        /// filled once in the constructor and read by key.
        /// </summary>
        private readonly IDictionary<string, ResourceProvider.ResourceProvider> resourceProviders;
        private const int AuxTraceChannel1 = 0;
        private const int WaitForInjectionInfoTimeout = 200;
        /// <summary>
        /// Timeout for the TryEnter in SafeStatusDataObject. If the lock is not free within one
        /// second, that getter gives up.
        /// </summary>
        private const int LockTimeoutInSeconds = 1;
        private const int ChromTraceChannel1 = 0;
        private const int ChromTraceChannel2 = 1;
        private const int InstrumentID = 1;
        private const int ModuleDeviceID = 0;
        private const int ProcessRunStateSleepTime = 500;
        /// <summary>
        /// volatile makes writes from one thread visible to reads on other threads without taking a
        /// lock.
        /// </summary>
        public volatile bool Initialized = false;
        public volatile bool StatusInitialized = false;
        internal int IdMethod = 0;
        internal int IdPretreat = 0;
        /// <summary>
        /// ManualResetEvent fields start unsignaled unless they are constructed with true. Among
        /// those declared here, only turnOffComponentsPerformed starts signaled.
        /// </summary>
        private readonly ManualResetEvent reportedInitialized = new ManualResetEvent(false);
        private readonly object auxDataObjectLock = new object();
        private readonly List<Channel> auxTraceChannels = new List<Channel>();
        
        private readonly object balancingSupportLock = new object();
        private readonly BasicState basicState = new BasicState();
        private readonly object basicStateInfoLock = new object();
        private readonly BasicStateInfos basicStateInfos = new BasicStateInfos();
        private readonly object basicStateLock = new object();
        private readonly object chromDataObjectLock = new object();
        private readonly ResourceLockHelper resourceLockHelper = new ResourceLockHelper();
        private readonly List<Channel> chromTraceChannels = new List<Channel>();
        private readonly object configurationObjectLock = new object();
        private readonly BalancingSupport isBalancing = new BalancingSupport();
        private readonly object methodDataObjectLock = new object();
        private readonly MethodDataObject pretreatDataObject = MethodDataObject.GetDefaultMethod();
        private readonly object pretreatDataObjectLock = new object();
        /// <summary>
        /// Casting the long tick count to int keeps its low 32 bits in an unchecked context, and
        /// that truncated value is the seed.
        /// </summary>
        private readonly Random randomGenerator = new Random((int)DateTime.Now.Ticks);
        private readonly object resourceProviderLock = new object();
        private readonly StatusDataObject statusDataObject = new StatusDataObject(true);
        private readonly object virgoDataValuesLock = new object();
        private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Virgo);
        private MethodDataObject methodDataObject = MethodDataObject.GetDefaultMethod();
        
        
        private DateTime postRunStartTime = DateTime.MinValue;
        private readonly ManualResetEvent endOfDataEvent = new ManualResetEvent(false);
        /// <summary>
        /// Starts signaled, so an AbortRun before any turn-off request passes true to the device.
        /// </summary>
        private readonly ManualResetEvent turnOffComponentsPerformed = new ManualResetEvent(true);
        private readonly ManualResetEvent downloadSettingsComplete = new ManualResetEvent(false);
        
        private readonly ManualResetEvent isInjectionInformationSet = new ManualResetEvent(false);
        private readonly ManualResetEvent disconnectionMessageIssued = new ManualResetEvent(false);
        private readonly ManualResetEvent mWait = new ManualResetEvent(false);
        /// <summary>
        /// Set by AbortRun and read by AcquisitionIsComplete, both under DataObjectLock.
        /// </summary>
        private bool aborted;
        private bool columnHeaterIsOn;

        private double deviceRunTimeInSeconds;

        private bool isDeviceRunTimeSet;

        private bool isPostTimeComplete;

        private Helper.RCInjectionType currentSampleInjectionType;

        private Helper.RCInjectionType nextSampleInjectionType;

        private bool useInternalInjectionSource;

        private readonly List<bool> peristalticPumpOnList;

        private SequencePhase postSequencePhase;

        private SequencePhase preSequencePhase;

        private readonly List<bool> pumpOnList;

        private bool runStarted;

        private Thread runStateUpdateThread;

        private DateTime startOfRun;

        private InstrumentsInstrument staticInstrumentConfiguration;

        private int statusRequestCount;

        private bool stopProcessRunStateThread;

        private readonly List<bool> vaDetectorCellIsOnList;

        private VirgoControlDevice virgoControlDevice;

        private TimeProgramEngineState timeProgramEngineState;

        private Helper.StatusRequest mStatusRequest;

        /// <summary>
        /// Returns the run length in seconds. Until the setter has been called it falls back to the
        /// method's RecordingTime multiplied by 60. For example, a RecordingTime of 12.5 gives 750
        /// seconds.
        /// </summary>
        protected double DeviceRunTimeInSeconds
        {
            get
            {
                // The fallback goes through the MethodDataObject property, so every read copies
                // the method under its lock.
                double newDeviceRunTimeInSeconds = isDeviceRunTimeSet ? deviceRunTimeInSeconds : MethodDataObject.RecordingTime * 60.0;
                Debug.Log(1, string.Format("newDeviceRunTimeInSeconds={0}", newDeviceRunTimeInSeconds));
                return newDeviceRunTimeInSeconds;
            }
            set
            {
                // The flag is set together with the value, so an assigned value, even 0, takes
                // precedence over the method-derived fallback.
                isDeviceRunTimeSet = true;
                deviceRunTimeInSeconds = value;
            }
        }
        /// <summary>
        /// This getter and the similar ones below return a new object built from the field while
        /// its lock is held. Callers therefore hold an object separate from the shared field and
        /// read it without the lock.
        /// </summary>
        private BasicState BasicState
        {
            get
            {
                BasicState result;
                lock (basicStateLock)
                {
                    result = new BasicState(basicState);
                }
                return result;
            }
        }
        private BasicStateInfos BasicStateInfos
        {
            get
            {
                BasicStateInfos result;
                lock (basicStateInfoLock)
                {
                    result = new BasicStateInfos(basicStateInfos);
                }
                return result;
            }
        }
        /// <summary>
        /// Tries for up to LockTimeoutInSeconds to take the status lock. If the lock is acquired,
        /// it returns the statusDataObject field. If not, it logs an error and returns a freshly
        /// constructed default object, so callers cannot tell a timeout from the result alone.
        /// </summary>
        private PlugIn.StatusDataObject SafeStatusDataObject
        {
            get
            {
                var readOut = new PlugIn.StatusDataObject();
                var timeout = TimeSpan.FromSeconds(LockTimeoutInSeconds);
                var isLockAcquired = false;
                try
                {
                    // The overload with a ref flag sets isLockAcquired to true only when the lock
                    // is actually taken, which lets the finally block decide whether Monitor.Exit
                    // is needed.
                    Monitor.TryEnter(StatusDataObjectLock, timeout, ref isLockAcquired);
                    if (isLockAcquired)
                    {
                        Debug.Log(Debug.Traces, "acquired lock on statusDataObject");
                        readOut = statusDataObject;
                    }
                }
                finally
                {
                    // Monitor.Exit is called only when the lock was taken; calling it without
                    // ownership would throw SynchronizationLockException.
                    if (isLockAcquired)
                    {
                        Monitor.Exit(StatusDataObjectLock);
                        Debug.Log(Debug.Traces, "released lock on statusDataObject");
                    }
                    else
                    {
                        Debug.LogError(Debug.Errors, string.Format("could not acquire lock on statusDataObject within {0} seconds.", LockTimeoutInSeconds));
                    }
                }
                return readOut;
            }
        }        
        private ConfigurationObject ConfigDataObject
        {
            get
            {
                ConfigurationObject result;
                lock (configurationObjectLock)
                {
                    result = new ConfigurationObject(configDataObject);
                }
                return result;
            }
        }
        private BalancingSupport IsBalancing
        {
            get
            {
                BalancingSupport result;
                lock (balancingSupportLock)
                {
                    result = new BalancingSupport(isBalancing);
                }
                return result;
            }
        }
        private GradientPumpData GradientPumpObject { get; set; }
        /// <summary>
        /// Every read builds a new MethodDataObject under methodDataObjectLock, so repeated reads
        /// in one expression each take the lock and construct a separate object.
        /// </summary>
        private MethodDataObject MethodDataObject
        {
            get
            {
                MethodDataObject result;
                lock (methodDataObjectLock)
                {
                    result = new MethodDataObject(methodDataObject);
                }
                return result;
            }
        }
        private MethodDataObject PretreatDataObject
        {
            get
            {
                MethodDataObject result;
                lock (pretreatDataObjectLock)
                {
                    result = new MethodDataObject(pretreatDataObject);
                }
                return result;
            }
        }
        private bool PumpOverPressure { get; set; }
        private bool PumpUnderPressure { get; set; }
        /// <summary>
        /// Unlike SafeStatusDataObject, this getter blocks until StatusDataObjectLock is free and
        /// always returns a newly constructed object.
        /// </summary>
        private StatusDataObject StatusDataObjectCopy
        {
            get
            {
                StatusDataObject result;
                lock (StatusDataObjectLock)
                {
                    result = new StatusDataObject(statusDataObject);
                }
                return result;
            }
        }
        private double[] DoseInGradientTotalVolume { get; set; }
    }
}
