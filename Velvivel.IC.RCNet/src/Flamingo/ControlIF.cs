/*
 * Implements the RapidControl driver interfaces for a Flamingo device: it builds the config,
 * method and controling resource providers, runs direct control commands, answers request/response
 * queries, accepts method downloads and handles the abort and acquisition-complete steps of a run.
 * Direct commands are parsed from XML on the caller's thread and then run on the thread pool,
 * where one switch maps each command name to its handler. Method downloads go ahead only while
 * rackIsInitialized is signaled; the new method is registered with the method provider and then
 * processed by a background task. Shared state is kept in fields that each have their own lock
 * object, and run state is guarded by DataObjectLock. The private properties hand out new objects
 * built from those fields while holding the matching lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Threading.Tasks;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using System.Collections.Concurrent;
using Microsoft.Win32;
using Velvivel.IC.Configuration;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.ResourceProvider;
using System.Net.Sockets;

namespace Velvivel.IC.RCNet.Flamingo {
  public partial class ControlIF :
    // rapid control interfaces
    IRCControlAutosampler,

    // we have to support the basic interface because of the running state engine
    IRCControlIFBase,
    IRCControlIFBaseEvents,
    Agilent.RapidControl.IRCIFBase,

    // we have to support direct control related feature
    IRCControlDeviceStatus,
    IRCControlDeviceActivityState,
    IRCControlRun,
    IRCControlBasicRunStatesEvents,
    IRCControlDeviceControl,
    IRCControlPreSequencePhase,
    IRCControlPostSequencePhase,

    // additional fetaures
    IRCControlExtendRun,

    // we have to support pretreatment at all
    IRCControlPretreatUpload,
    IRCControlMethodUpload,

    // Basic State Interface
    IRCControlBasicStates,
    IRCControlBasicStateInfoEvents,
    IRCControlInjectionInfo,
    Agilent.RapidControl.ResourceInterfaces.IRCResourcesProvider,
    IRCControlDeviceGroupRuntime,
    IRCAutoConfigControlIF,
    IRCAutoConfigControlIFBaseEvents,
    IRCPostAutoConfigIF,
    IRCControlIFSampleExtension,
    IDisposable,
    ICustomEvents,
    ICustomControl,
    Agilent.RapidControl.AnalyticalResults.IRCControlAnalyticalResults
  {
    /// <summary>
    /// Command names that ExecuteDirectCommand compares against DirectCommand.Command; a C# string
    /// switch compares ordinally, so the case must match exactly.
    /// </summary>
    public const string DirectControlCmdMove = "Move";
    public const string DirectControlCmdLift = "Lift";
    public const string DirectControlCmdSwing = "Swing";
    public const string DirectSaveConfiguration = "SaveConfiguration";
    public const string DirectControlCmdPeristalticPumpOff = "SetPeristalticPumpOff";
    public const string DirectControlCmdPeristalticPumpOn = "SetPeristalticPumpOn";
    public const string DirectControlCmdRackInitialize = "RackInitialize";
    public const string DirectControlCmdStirrerOff = "SetStirrerOff";
    public const string DirectControlCmdStirrerOn = "SetStirrerOn";
    public const string DirectControlCmdDosinoDose = "DosinoDose";
    public const string DirectControlCmdDosinoAspirate = "DosinoAspirate";
    public const string DirectControlCmdDosinoFill = "DosinoFill";
    public const string DirectControlCmdDosinoEject = "DosinoEject";
    public const string DirectControlCmdDosinoChangePort= "DosinoChangePort";
    public const string DirectControlCmdDosinoCompensate = "DosinoCompensate";
    public const string DirectControlCmdDosinoEmpty = "DosinoEmpty";
    public const string DirectControlCmdDosinoPrepare = "DosinoPrepare";
    public const string DirectControlCmdDosinoMoveToExchangePosition = "DosinoMoveToExchangePosition";
    public const string DirectControlCmdDosinoStop = "DosinoStop";
    public const string DirectControlCmdRequestTurnOffComponents = "RequestTurnOffComponents";
    public const string DirectControlCmdRequestTurnOnComponents = "RequestTurnOnComponents";
    public const string DirectControlCmdRemoteBoxSetLines = "RemoteBoxSetLines";
    public const int DriverRequestIdxDirectControlAllowedAnyTime = 5;
    public const int DriverRequestIdxDirectControlAllowedOutsideRun = 4;
    public const int DriverRequestIdxInstrInRun = 1;
    public const int DriverRequestIdxInstrOnl = 0;
    public const int DriverRequestIdxInstrSetupAllowed = 2;
    public const int DriverRequestIdxIsInstrAdmin = 7;
    public const int DriverRequestIdxIsSysAdmin = 6;
    public const int DriverRequestIdxMethCalibAllowed = 3;
    /// <summary>
    /// Command names handled by DoRequestResponse; any other name makes it throw RCFatalException.
    /// </summary>
    public const string ReqRespCmdPump = "GetStateOfPump";
    public const string RequestResponseConnectionState = "GetConnectionState";
    public const string RequestResponseInstrumentSetupAllowed = "GetInstrumentSetupAllowed";
    public const string RequestResponseDirectControlAllowed = "GetDirectControlAllowed";
    /// <summary>
    /// Values DoRequestResponse places in the DirectResponse, chosen per command from the Off/On,
    /// Offline/Online and Yes/No pairs.
    /// </summary>
    public const string ResponseValueOff = "Off";
    public const string ResponseValueOffline = "Offline";
    public const string ResponseValueOn = "On";
    public const string ResponseValueOnline = "Online";
    public const string ResponseValueYes = "Yes";
    public const string ResponseValueNo = "No";

    private const int ProcessRunStateSleepTime = 500;
    private const int WaitForInjectionInfoTimeout = 1000;
    /// <summary>
    /// The info code is used for the abort and acquisition-complete messages; the error code,
    /// eLogAndAbortSequence, is used when DownloadSettings refuses a method because the rack is not
    /// initialized.
    /// </summary>
    private const ELogErrorCodes RunEngineInfoLogCode = ELogErrorCodes.eLogInformationMessage;
    private const ELogErrorCodes RunEngineErrorLogCode = ELogErrorCodes.eLogAndAbortSequence;
    public volatile bool Initialized;
    internal int IdMethod;
    internal int IdPretreat;

    /// <summary>
    /// Upper bound, in seconds, that SafeStatusDataObject waits for StatusDataObjectLock before
    /// giving up.
    /// </summary>
    private const int LockTimeoutInSeconds = 1;

    public volatile bool StatusInitialized;
    private readonly ManualResetEvent reportedInitialized = new ManualResetEvent(false);
    /// <summary>
    /// Starts signaled, so DownloadSettings accepts a method until something resets this event.
    /// </summary>
    private readonly ManualResetEvent rackIsInitialized = new ManualResetEvent(true);
    /// <summary>
    /// Keyed by "config", "method" and "controling"; filled once in the constructor, and
    /// DownloadSettings re-registers into the "method" entry.
    /// </summary>
    private readonly IDictionary<string, ResourceProvider.ResourceProvider> resourceProviders;
    /// <summary>
    /// Each of these lock objects guards the data field next to it; the matching private property
    /// reads the field only while holding that lock.
    /// </summary>
    private readonly object balancingSupportLock = new object();
    private readonly BasicState basicState = new BasicState();
    private readonly object basicStateInfoLock = new object();
    private readonly BasicStateInfos basicStateInfos = new BasicStateInfos();
    private readonly object basicStateLock = new object();
    private readonly object configurationObjectLock = new object();
    private readonly object connectionStateLock = new object();
    private readonly ResourceLockHelper resourceLockHelper = new ResourceLockHelper();
    private readonly object methodDataObjectLock = new object();
    private readonly MethodDataObject pretreatDataObject = MethodDataObject.GetDefaultMethod();
    private readonly object pretreatDataObjectLock = new object();
    /// <summary>
    /// Seeded from the current tick count truncated to int.
    /// </summary>
    private readonly Random randomGenerator = new Random((int)DateTime.Now.Ticks);

    private readonly object resourceProviderLock = new object();
    private readonly StatusDataObject statusDataObject = new StatusDataObject(true);
    private bool aborted;
    private Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs.ConnectionState currentConnectionState;
    private bool initialConfig = true;
    private double deviceRunTimeInSeconds;
    private FlamingoDevice flamingoDevice;
    private bool isDeviceRunTimeSet;
    private bool isPostTimeComplete;
    private Velvivel.IC.RCNet.Helper.RCInjectionType currentSampleInjectionType;
    private Velvivel.IC.RCNet.Helper.RCInjectionType nextSampleInjectionType;
    private bool useInternalInjectionSource;
    /// <summary>
    /// Registered with the "config" provider in the constructor, so config provider changes reach
    /// ConfigProviderChanged.
    /// </summary>
    private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.Flamingo);
    /// <summary>
    /// Like the pump and stirrer lists, this list is created in the constructor with four entries,
    /// all false.
    /// </summary>
    private readonly List<bool> manualControlExecutedList;
    private EDeviceRunStates newRunState;
    private readonly List<bool> peristalticPumpOnList;
    /// <summary>
    /// Not readonly: DownloadSettings replaces it with each method it deserializes.
    /// </summary>
    private MethodDataObject methodDataObject = MethodDataObject.GetDefaultMethod();
    private SequencePhase postSequencePhase;
    private DateTime postRunStartTime = DateTime.MinValue;
    private SequencePhase preSequencePhase;
    private bool runStarted;
    private Thread runStateUpdateThread;
    private DateTime startOfRun;
    private InstrumentsInstrument staticInstrumentConfiguration;
    private int statusRequestCount;
    private readonly List<bool> stirrerOnList;
    private bool stopProcessRunStateThread;
    private TimeProgramEngineState timeProgramEngineState;

    /// <summary>
    /// Starts signaled; the RequestTurnOffComponents direct command resets it before turning
    /// components off.
    /// </summary>
    private readonly ManualResetEvent turnOffComponentsPerformed = new ManualResetEvent(true);

    /// <summary>
    /// Reset at the start of each accepted DownloadSettings call and set again by the fault
    /// continuation when the download task throws.
    /// </summary>
    private readonly ManualResetEvent downloadSettingsComplete = new ManualResetEvent(false);
    private readonly ManualResetEvent isInjectionInformationSet = new ManualResetEvent(false);
    private readonly ManualResetEvent mWait = new ManualResetEvent(false);
    private StatusRequest mStatusRequest;
    private readonly BalancingSupport isBalancing = new BalancingSupport();

    /// <summary>
    /// Each event starts with an empty delegate, so raising it needs no null check.
    /// </summary>
    public event CustomDeviceNotificationEventHandler CustomDeviceNotification = delegate { };
    public event CustomDriverRequestEventHandler CustomDriverRequest = delegate { };
    public event CustomLogErrorEventHandler CustomLogError = delegate { };
    public event CustomConnectionStateEventHandler CustomSetDeviceConnectionState = delegate { };
    public event CustomErrorStateEventHandler CustomSetDeviceErrorState = delegate { };
    public event CustomErrorMessageStateEventHandler CustomErrorMessageState = delegate { };
    public event CustomReadyStateEventHandler CustomSetDeviceReadyState = delegate { };
    public event CustomRunStateEventHandler CustomSetDeviceRunState = delegate { };
    public event CustomSequenceLockEventHandler CustomSequenceLock = delegate { };
    public event TurnOffComponentsEventHandler RequestTurnOffComponents = delegate { };
    public event StateInfoChangedEventHandler StateInfoChanged = delegate { };

    /// <summary>
    /// Builds the three resource providers under resourceProviderLock, registers the config, method
    /// and controlling objects, and hooks change handlers on the config and method providers only.
    /// </summary>
    public ControlIF() {
      lock (resourceProviderLock) {
        resourceProviders = new Dictionary<string, ResourceProvider.ResourceProvider> {
          { "config", new ResourceProvider.ResourceProvider("config") },
          { "method", new ResourceProvider.ResourceProvider("method") },
          { "controling", new ResourceProvider.ResourceProvider("controling") }
        };
        resourceProviders["config"].Register(configDataObject);
        resourceProviders["method"].Register(methodDataObject);
        resourceProviders["controling"].Register(new ControllingWrapper());
        resourceProviders["config"].Changed += ConfigProviderChanged;
        resourceProviders["method"].Changed += MethodProviderChanged;
      }
      // The list fields have no initializers, so each one is created here with four false entries.
      if (peristalticPumpOnList == null) {
        peristalticPumpOnList = new List<bool> { false, false, false, false };
      }
      if (stirrerOnList == null) {
        stirrerOnList = new List<bool> { false, false, false, false };
      }
      if (manualControlExecutedList == null) {
        manualControlExecutedList = new List<bool> { false, false, false, false };
      }
      // Subscribes to property changes on the live state objects; the matching handlers react to
      // changes made to these instances.
      basicState.PropertyChanged += BasicStatePropertyChanged;
      basicStateInfos.PropertyChanged += BasicStateInfosPropertyChanged;
    }

    /// <summary>
    /// Unlike the Custom* events above, these have no default delegate and stay null until a
    /// handler subscribes.
    /// </summary>
    public event SetTimeProgramEventHandler SetTimeProgramEvent;
    public event DeviceNotificationEventHandler DeviceNotification;
    public event DriverRequestEventHandler driverRequest;
    public event DriverRequestEventHandler DriverRequest;
    public event LogErrorEventHandler LogError;
    public event ConnectionStateEventHandler SetDeviceConnectionState;
    public event ErrorStateEventHandler SetDeviceErrorState;
    public event ReadyStateEventHandler SetDeviceReadyState;
    public event RunStateEventHandler SetDeviceRunState;

    /// <summary>
    /// Aborts the device run first, then marks the run aborted and returns to idle under
    /// DataObjectLock, and finally logs a RunAborted message that carries the device name.
    /// </summary>
    public void AbortRun() {
      Debug.Log((int)Debug.Level.Detail, $"DeviceNum={DeviceNum}");
      var message = string.Empty;
      // The device fills message by reference, and that text is logged before the state change.
      flamingoDevice.AbortRun(LogExecutionType.RunningEngine, ref message);
      RaiseLogError(RunEngineInfoLogCode, message, message, false);
      // aborted is written under DataObjectLock so that AcquisitionIsComplete, which reads it
      // under the same lock, sees a consistent value.
      lock (DataObjectLock) {
        aborted = true;
        SetupIdleAndReady();
      }
      var messageParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
      var descriptionParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
      message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.RunAborted, ExecutionState.succeeded, messageParams, descriptionParams);
      RaiseLogError(RunEngineInfoLogCode, message, message, false);
    }

    /// <summary>
    /// Logs AcquisitionComplete only when the run was not aborted, but calls StartPostRun in both
    /// cases, so an aborted run still goes through post-run.
    /// </summary>
    public void AcquisitionIsComplete() {
      Debug.Log((int)Debug.Level.Detail, $"DeviceNum={DeviceNum}");
      bool isAborted;
      // The flag is copied out under the lock so the logging below runs without holding
      // DataObjectLock.
      lock (DataObjectLock) {
        isAborted = aborted;
      }
      if (!isAborted) {
        var messageParams = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
        var descriptionParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
        var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.AcquisitionComplete, ExecutionState.succeeded, messageParams, descriptionParams);
        RaiseLogError(RunEngineInfoLogCode, message, message, false);
      }
      StartPostRun();
    }

    /// <summary>
    /// Disposes mWait and the device, if present, and then forces a garbage collection and waits
    /// for pending finalizers.
    /// </summary>
    public void Dispose() {
      Debug.Log((int)Debug.Level.Detail, string.Empty);
      mWait?.Dispose();
      flamingoDevice?.Dispose();
      GC.Collect();
      GC.WaitForPendingFinalizers();
    }

    /// <summary>
    ///   This can be used to execute a device control via a direct command from the drivers environment.
    ///   The direct control commands will normally be used in conjunction with the user interface.
    ///   The '<paramref name="xmlDirectInfo"/>' string can represent one of the following commands:
    ///   <list type="bullet">
    ///     <item>SetPeristalticPumpOff</item>
    ///     <item>SetPeristalticPumpOn</item>
    ///     <item>SetStirrerOff</item>
    ///     <item>SetStirrerOn</item>
    ///     <item>Lift</item>
    ///     <item>Move</item>
    ///     <item>Swing</item>
    ///     <item>&lt;any direct command&gt; see <see cref="Velvivel.IC.RCNet.Helper.DirectCommand">DirectCommand</see></item>
    ///   </list>
    /// </summary>
    /// <param name="xmlDirectInfo">
    ///   An XML serialized object of type <see cref="Velvivel.IC.RCNet.Helper.DirectCommand">DirectCommand</see>.
    /// </param>
    /// <exception cref="Agilent.RapidControl.Types.RCFatalException">
    ///   Invalid direct control command xml.
    /// </exception>
    public void DoDirectControl(string xmlDirectInfo) {
      Debug.Log((int)Debug.Level.Detail, string.Empty);
      // An XML string that does not deserialize is the only failure reported to the caller;
      // everything after this runs on the thread pool.
      if (!SerializableHelper.SetXml(out DirectCommand directCommand, xmlDirectInfo)) {
        throw new Agilent.RapidControl.Types.RCFatalException("bad sample detector command");
      }
      // The caller returns as soon as the work is queued. Any exception from ExecuteDirectCommand,
      // including the unknown-command RCFatalException, is logged on the pool thread and never
      // reaches the caller.
      ThreadPool.QueueUserWorkItem(
        o => {
          // A pool thread keeps its name once set, so the first direct command to use that thread
          // names it.
          if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = $"ExecuteDirectCommand DeviceNum={DeviceNum}";
          try {
            ExecuteDirectCommand(directCommand, xmlDirectInfo);
          } catch (Exception e) {
            Debug.LogErrorFormat((int)Debug.Level.Detail, "{0}", e);
          }
        }
        );
    }

    /// <summary>
    /// Sends each command name to its handler; only names not listed here reach the default case
    /// and throw.
    /// </summary>
    private void ExecuteDirectCommand(DirectCommand directCommand, string xmlDirectInfo) {

      switch (directCommand.Command) {
        case DirectControlCmdPeristalticPumpOff:
          SetPeristalticPumpOff(directCommand);
          break;

        case DirectControlCmdPeristalticPumpOn:
          SetPeristalticPumpOn(directCommand);
          break;

        case DirectControlCmdMove:
          DirectControlMove(directCommand);
          break;

        case DirectControlCmdSwing:
          DirectControlSwing(directCommand);
          break;

        case DirectControlCmdLift:
          DirectControlLift(directCommand);
          break;

        case DirectControlCmdRackInitialize:
          DirectControlRackInitialize(directCommand);
          break;

        case DirectControlCmdStirrerOff:
          SetStirrerOff(directCommand);
          break;

        case DirectControlCmdStirrerOn:
          SetStirrerOn(directCommand);
          break;

        case DirectControlCmdDosinoAspirate:
          DosinoAspirate(directCommand);
          break;

        case DirectControlCmdDosinoChangePort:
          DosinoChangePort(directCommand);
          break;

        case DirectControlCmdDosinoCompensate:
          DosinoCompensate(directCommand);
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
          // Reset before turning components off, so anyone waiting on this event blocks until it
          // is signaled again; the dosinos are stopped after the components.
          turnOffComponentsPerformed.Reset();
          TurnOffComponents(abortRun: true, directCommand: directCommand);
          StopDosinos();
          break;

        case DirectControlCmdRemoteBoxSetLines:
          // Looks up the output signal and the pulse length by their Virgo property IDs. A missing
          // signal gives null; a missing pulse length gives 0 through the ?? operator. A pulse
          // length boxed as anything other than int makes the cast throw.
          RemoteBoxSetLines(LogExecutionType.DirectControl, directCommand.Index,
            directCommand.Params?.FirstOrDefault(p => p.ID == (int)Virgo.VirgoDevicePropertySet.RemoteBoxOutputSignal)?.Value?.ToString(),
            (int?)directCommand.Params?.FirstOrDefault(p => p.ID == (int)Virgo.VirgoDevicePropertySet.RemoteBoxPulseLength)?.Value ?? 0);
          break;

        case DirectSaveConfiguration:
          SaveConfiguration(directCommand);
          break;

        // Accepted but does nothing, so this name does not fall into the default case and throw.
        case DirectControlCmdRequestTurnOnComponents:
          break;

        // Throws on the pool thread, where the wrapper in DoDirectControl logs the exception.
        default:
          var e = new Agilent.RapidControl.Types.RCFatalException($"unknown direct control command '{xmlDirectInfo}'");
          Debug.LogError((int)Debug.Level.Detail, e.Message);
          throw e;
      }

      return;
    }

    /// <summary>
    /// Takes the first parameter whose ID is the ConfigurationObject property and passes its string
    /// value to SetConfigSettings. If no such parameter is present, an empty string is passed. Any
    /// exception, such as a null Params or a non-string value, is logged and swallowed.
    /// </summary>
    private void SaveConfiguration(DirectCommand directCommand) {
      try {
        string encodedXml = string.Empty;
        foreach (var param in directCommand.Params) {
          if (param.ID == (int)FlamingoDevicePropertySet.ConfigurationObject) {
            encodedXml = (string)param.Value;
            break;
          }
        }
        Debug.Log((int)Debug.Level.Detail, encodedXml);
        SetConfigSettings(encodedXml);
      } catch (Exception e) {
        Debug.LogError((int)Debug.Level.Detail, e.Message);
      }
    }

    /// <summary>
    ///   This method can be used to make requests to an extension of RapidControl.
    ///   XML format is 
    /// </summary>
    /// <param name="xmlRequest">
    ///
    ///   &lt;DirectCommand xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema"&gt;
    ///     &lt;Command&gt;GetStateOfPump&lt;/Command&gt;
    ///   &lt;/DirectCommand&gt;
    /// </param>
    /// <param name="xmlResponse">response in xml-format. Example: string xmlStateofPump. We are using a SerializableValue. Example: bool pumpIsOff bool=SerializableValue. SerializableValue=bool</param>
    /// <exception cref="Agilent.RapidControl.Types.RCFatalException">bad request response command</exception>
    public void DoRequestResponse(string xmlRequest, out string xmlResponse) {
      // Parses the request, builds a DirectResponse for the command and serializes it into
      // xmlResponse. Any exception is logged and rethrown with its original stack.
      try {

        Debug.Log((int)Debug.Level.Detail, "xmlRequest=" + xmlRequest);

        xmlResponse = string.Empty;
        var value = ResponseValueOff;
        DirectCommand directCommand;
        DirectResponse directResponse;
        if (!SerializableHelper.SetXml(out directCommand, xmlRequest)) {
          throw new Agilent.RapidControl.Types.RCFatalException("bad request response command '" + xmlRequest + "'");
        }

        Agilent.RapidControl.Types.RCFatalException e;

        switch (directCommand.Command) {
          // Answers On for every GetStateOfPump request; the answer does not depend on device
          // state.
          case ReqRespCmdPump:
            lock (DataObjectLock) {

              directResponse = new DirectResponse(directCommand, ResponseValueOn);
            }
            break;
          case RequestResponseConnectionState:
            lock (DataObjectLock) {
              // Builds a new BasicState from the field under basicStateLock; the answer is Online
              // only for Connected, and every other connection state answers Offline.
              var basicState = BasicState;
              directResponse = new DirectResponse(directCommand,
                basicState.ConnectionState == EDeviceConnectionStates.Connected ? ResponseValueOnline : ResponseValueOffline);
            }
            break;

          case RequestResponseInstrumentSetupAllowed:
            // Yes when the driver request for InstrumentSetupAllowed returns true, otherwise No.
            value = RequestDriver(DriverRequestIdentifier.InstrumentSetupAllowed) ? ResponseValueYes : ResponseValueNo;
            directResponse = new DirectResponse(directCommand, value);
            break;

          case RequestResponseDirectControlAllowed:
            value = IsDirectControlAllowed() ? ResponseValueYes : ResponseValueNo;
            directResponse = new DirectResponse(directCommand, value);
            break;

          default:
            e = new Agilent.RapidControl.Types.RCFatalException("unknown request response command '" + directCommand.Command + "'");
            Debug.LogError((int)Debug.Level.Detail, e.Message);
            throw e;
        }

        // Reached only when one of the cases above has assigned directResponse; the default case
        // always throws first.
        SerializableHelper.GetXml(directResponse, out xmlResponse);

      } catch (Exception e) {
        Debug.LogError((int)Debug.Level.Detail, e.Message);
        throw;
      }
    }

    /// <summary>
    /// Checks only that the XML deserializes into a ConfigurationObject and throws RCFatalException
    /// when it does not.
    /// </summary>
    public void DownloadConfigSettings(string xmlConfigSettings) {
      Debug.Log((int)Debug.Level.Detail, xmlConfigSettings);
      if (!SerializableHelper.SetXml(out ConfigurationObject configSettings, xmlConfigSettings)) {
        throw new Agilent.RapidControl.Types.RCFatalException("configuration settings are invalid. could not set the configuration settings");
      }
    }

    public void DownloadPretreatSettings(string xmlPretreat) {
      Debug.Log((int)Debug.Level.Detail, string.Empty);
    }

    /// <summary>
    /// Accepts a method only while rackIsInitialized is signaled. WaitOne(0) tests the event
    /// without blocking, so a reset event makes the call log a rack-not-initialized error at once
    /// and leave the current method in place.
    /// </summary>
    public void DownloadSettings(string method, Agilent.RapidControl.DataInterfaces.IRCDownloadInfo downloadInfo) {
      Debug.Log((int)Debug.Level.Detail, string.Empty);
      if (rackIsInitialized.WaitOne(0)) {
        // Reset before deserializing, so an invalid method that throws below leaves the event
        // reset when the exception reaches the caller.
        downloadSettingsComplete.Reset();
        lock (DataObjectLock) {
          // Because the field is passed as an out argument, it is overwritten with whatever SetXml
          // assigns, even when SetXml returns false.
          if (!SerializableHelper.SetXml(out methodDataObject, method)) {
            throw new Agilent.RapidControl.Types.RCFatalException("method xml is invalid. could not create the method");
          }
          // Sets the resource ID to "method" before the object is registered with the "method"
          // provider.
          methodDataObject.ResourceId = "method";
          resourceProviders["method"].Register(methodDataObject);
        }
        // DownloadSettingsAsync runs on a task, so DownloadSettings returns before the download
        // finishes.
        var downloadTask = Task.Factory.StartNew(DownloadSettingsAsync);
        // Runs only when the task faults. It logs the base exception message, sets
        // downloadSettingsComplete so waiters are released, and raises the message with
        // FailureLogCode.
        downloadTask.ContinueWith(t => {
          var message = t.Exception?.GetBaseException().Message;
          Debug.LogError((int)Debug.Level.Detail, message);
          downloadSettingsComplete.Set();
          RaiseLogError(FailureLogCode, message, message, false);
        }, TaskContinuationOptions.OnlyOnFaulted);
      } else {
        var messageParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
        var descriptionParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
        var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.SampleProcessorRackNotInitialized, ExecutionState.failed, messageParams, descriptionParams);
        RaiseLogError(RunEngineErrorLogCode, message, message, false);
      }
    }

    public event SampleProcessor.StatusChangedHandler StatusChangedEvent;

    /// <summary>
    ///   Gets or sets the actual run time for the device.
    /// </summary>
    protected double DeviceRunTimeInSeconds {
      get {
        var isRunTimeSet = isDeviceRunTimeSet;
        var runTime = deviceRunTimeInSeconds;
        var newDeviceRunTimeInSeconds = isRunTimeSet
                                          ? runTime
                                          : 0;
        Debug.Log((int)Debug.Level.Detail, $"newDeviceRunTimeInSeconds={newDeviceRunTimeInSeconds}");
        return newDeviceRunTimeInSeconds;
      }
      set {
        isDeviceRunTimeSet = true;
        deviceRunTimeInSeconds = value;
      }
    }

    /// <summary>
    /// Returns a new BasicState constructed from the field while holding basicStateLock, so callers
    /// never touch the field directly.
    /// </summary>
    private BasicState BasicState {
      get {
        lock (basicStateLock) {
          return new BasicState(basicState);
        }
      }
    }

    private BasicStateInfos BasicStateInfos {
      get {
        lock (basicStateInfoLock) {
          return new BasicStateInfos(basicStateInfos);
        }
      }
    }

    /// <summary>
    /// Same pattern as the properties around it: a new ConfigurationObject is built from the field
    /// inside configurationObjectLock.
    /// </summary>
    private ConfigurationObject ConfigDataObject {
      get {
        lock (configurationObjectLock) {
          return new ConfigurationObject(configDataObject);
        }
      }
    }

    private BalancingSupport IsBalancing {
      get {
        lock (balancingSupportLock) {
          return new BalancingSupport(isBalancing);
        }
      }
    }

    private MethodDataObject MethodDataObject {
      get {
        lock (methodDataObjectLock) {
          return new MethodDataObject(methodDataObject);
        }
      }
    }

    private MethodDataObject PretreatDataObject {
      get {
        lock (pretreatDataObjectLock) {
          return new MethodDataObject(pretreatDataObject);
        }
      }
    }
    private bool PumpOverPressure { get; set; }
    private bool PumpUnderPressure { get; set; }
    /// <summary>
    /// Appears in the debug log lines and in the names given to direct-command pool threads.
    /// </summary>
    public int DeviceNum { get; set; }
    public string MethodName { get; set; }
    public string MethodXmlSettings { get; set; }
    public string PretreatName { get; set; }
    public string PretreatXmlSettings { get; set; }
    public RCSequenceHelper SequenceHelper { get; set; }
    public Agilent.RapidControl.SequenceInterfaces.ESequenceModeEndReason SequenceModeEndReason { get; set; }
    public int StartLineNumber { get; set; }

    /// <summary>
    /// Blocks until StatusDataObjectLock is free and then returns a new StatusDataObject built from
    /// the field.
    /// </summary>
    private StatusDataObject StatusDataObjectCopy {
      get {
        lock (StatusDataObjectLock) {
          return new StatusDataObject(statusDataObject);
        }
      }
    }
    /// <summary>
    /// Waits at most LockTimeoutInSeconds for StatusDataObjectLock. For example, if another thread
    /// holds the lock for 2 seconds, this getter gives up after 1 second, logs an error and returns
    /// a newly constructed default StatusDataObject.
    /// </summary>
    private StatusDataObject SafeStatusDataObject {
      get {
        var statusDataObjectClone = new StatusDataObject();
        var timeout = TimeSpan.FromSeconds(LockTimeoutInSeconds);
        var lockTaken = false;
        try {
          Monitor.TryEnter(StatusDataObjectLock, timeout, ref lockTaken);
          if (lockTaken) {
            Debug.Log((int)Debug.Level.Trivial, "acquired lock on statusDataObject");
            // On success this returns the statusDataObject field itself, not a new object, so the
            // caller's changes affect the shared instance after the lock is released.
            statusDataObjectClone = statusDataObject;
          }
        } finally {
          // lockTaken is set by Monitor.TryEnter, so Exit is called only when the lock was really
          // acquired.
          if (lockTaken) {
            Monitor.Exit(StatusDataObjectLock);
            Debug.Log((int)Debug.Level.Trivial, "released lock on statusDataObject");
          } else {
            var message = $"could not acquire lock on statusDataObject within {LockTimeoutInSeconds} seconds.";
            Debug.LogError((int)Debug.Level.Detail, message);
          }
        }
        return statusDataObjectClone;
      }
    }
  }
}
