/*
 * Adapts an eluent-production device, driven through EluentPMControlDevice, to the host's
 * instrument-control interfaces. The host pushes configuration and method XML, drives the run and
 * sequence-phase calls, polls status and readiness, and sends direct commands. Device events come
 * back as status-object writes, state changes and log messages. Run-state requests are only
 * recorded here; a thread started after a successful InitializeDevice publishes them every 500 ms.
 * Connection, error and ready states are raised at once, and only when they change. Shared data is
 * read through copying properties, except SafeStatusDataObject, which returns the live status
 * object.
 */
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
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.ResourceProvider;
using Velvivel.IC.RCNet.TTEditor;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Agilent.RapidControl.GenericInterfaces;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.LogHelpers;

namespace Velvivel.IC.RCNet.EluentPM
{
  /// <summary>
  /// Implements every host interface for one device instance, numbered by DeviceNum.
  /// DataObjectLock, ThreadStateUpdateLock and StatusDataObjectLock are static, so all instances of
  /// this class share them. A long hold in one instance therefore delays the others, and
  /// SafeStatusDataObject can time out because another instance holds the status lock.
  /// </summary>
  public class ControlIF : IRCControlAutosampler, IRCControlIFBase, IRCControlIFBaseEvents, IRCIFBase, IRCControlDeviceStatus, IRCControlDeviceActivityState, IRCControlRun, IRCControlBasicRunStatesEvents, IRCControlDeviceControl, IRCControlPreSequencePhase, IRCControlPostSequencePhase, IRCControlExtendRun, IRCControlPretreatUpload, IRCControlMethodUpload, IRCControlBasicStates, IRCControlBasicStateInfoEvents, IRCControlInjectionInfo, IRCResourcesProvider, IRCControlDeviceGroupRuntime, IRCAutoConfigControlIF, IRCAutoConfigControlIFBaseEvents, IRCPostAutoConfigIF, IRCControlIFSampleExtension, IDisposable, ICustomEvents, ICustomControl, IRCControlAnalyticalResults
  {
    /// <summary>
    /// Builds three resource providers keyed "config", "method" and "controling" and registers the
    /// current configuration, the default method and a ControllingWrapper. When the config or
    /// method provider reports Changed, the current object is serialized and sent to the host as a
    /// device notification. The basic-state handlers are hooked last; the field initializers have
    /// already created both objects.
    /// </summary>
    public ControlIF()
    {
      lock (resourceProviderLock)
      {
        resourceProviders = new Dictionary<string, ResourceProvider.ResourceProvider>
        {
          {"config",new ResourceProvider.ResourceProvider("config")},
          {"method",new ResourceProvider.ResourceProvider("method")},
          {"controling",new ResourceProvider.ResourceProvider("controling")},
        };
        resourceProviders["config"].Register(configDataObject);
        resourceProviders["method"].Register(methodDataObject);
        // The controlling entry carries only a fixed ResourceId, but GetResourceInterface can hand
        // it out like the other two providers.
        resourceProviders["controling"].Register(new ControllingWrapper());

        resourceProviders["config"].Changed += ConfigProviderChanged;
        resourceProviders["method"].Changed += MethodProviderChanged;
      }

      basicState.PropertyChanged += BasicStatePropertyChanged;
      basicStateInfos.PropertyChanged += BasicStateInfosPropertyChanged;
    }

    #region Fields

    private readonly object balancingSupportLock = new object();

    /// <summary>
    /// Live connection, error, ready and run states. Read it through the BasicState property, which
    /// copies it under basicStateLock, and change it only through the RaiseSet* methods.
    /// </summary>
    private readonly BasicState basicState = new BasicState();

    private readonly object basicStateInfoLock = new object();

    /// <summary>
    /// Copied under basicStateInfoLock by the BasicStateInfos property; any property change is
    /// forwarded to StateInfoChanged as a copy.
    /// </summary>
    private readonly BasicStateInfos basicStateInfos = new BasicStateInfos();

    private readonly object basicStateLock = new object();

    private readonly object configurationObjectLock = new object();

    /// <summary>
    /// Starts signaled, meaning no method download is pending. DownloadSettings resets it and the
    /// background download sets it again; while it is unsignaled, IsDeviceReadyForInjection reports
    /// not specifically ready. AbortRun and InitializeDeviceForRun also set it, which releases that
    /// block.
    /// </summary>
    private readonly ManualResetEvent downloadSettingsComplete = new ManualResetEvent(true);

    private readonly object eluentPMDataValuesLock = new object();

    private readonly BalancingSupport isBalancing = new BalancingSupport();

    /// <summary>
    /// Set by PerformInjection when it stores a non-EXTERNAL current injection, and reset by
    /// InitializeDeviceForRun. SetVolume waits on it for up to WaitForInjectionInfoTimeout before
    /// reading injection volumes.
    /// </summary>
    private readonly ManualResetEvent isInjectionInformationSet = new ManualResetEvent(false);

    private readonly object methodDataObjectLock = new object();

    /// <summary>
    /// Signaled when a status update matches the pending mStatusRequest; Wait resets it and then
    /// blocks on it with a timeout.
    /// </summary>
    private readonly ManualResetEvent mWait = new ManualResetEvent(false);

    /// <summary>
    /// Never replaced, so UploadPretreatSettings always serializes a copy of the default method;
    /// DownloadPretreatSettings does not change it.
    /// </summary>
    private readonly MethodDataObject pretreatDataObject = MethodDataObject.GetDefaultMethod();

    private readonly object pretreatDataObjectLock = new object();

    private readonly Random randomGenerator = new Random((int) DateTime.Now.Ticks);

    /// <summary>
    /// Reset at the start of InitializeDevice and set by ReportInitialized after a successful
    /// connect.
    /// </summary>
    private readonly ManualResetEvent reportedInitialized = new ManualResetEvent(false);

    /// <summary>
    /// Guards the time-program Dosino actions: each internal Dosino* method locks the entry's
    /// resource before acting and unlocks it in a finally block.
    /// </summary>
    private readonly ResourceLockHelper resourceLockHelper = new ResourceLockHelper();

    private readonly Object resourceProviderLock = new Object();

    /// <summary>
    /// Keyed by the ids that GetResourceInterface produces through
    /// GetCompatibleResourceInterfaceId; guarded by resourceProviderLock.
    /// </summary>
    private readonly IDictionary<String, ResourceProvider.ResourceProvider> resourceProviders;

    /// <summary>
    /// The shared status object that GetDeviceStatus serializes and the status-event handlers write
    /// through SafeStatusDataObject; guarded by the static StatusDataObjectLock.
    /// </summary>
    private readonly PlugIn.StatusDataObject statusDataObject = new PlugIn.StatusDataObject(true);

    /// <summary>
    /// Starts signaled. The turn-off direct command resets it, and only the EluentPMStatusUI branch
    /// of TurnOffComponents sets it again; InitializeDeviceForRun also resets it.
    /// </summary>
    private readonly ManualResetEvent turnOffComponentsPerformed = new ManualResetEvent(true);

    /// <summary>
    /// Replaced wholesale by SetConfigSettings and DownloadConfigSettings. Most readers copy it
    /// through ConfigDataObject, but several paths read its fields directly.
    /// </summary>
    private ConfigurationObject configDataObject = new ConfigurationObject("config", DeviceControl.DeviceTypeEnum.EluentPM);

    /// <summary>
    /// Replaced by DownloadSettings; read through MethodDataObject, which copies it under
    /// methodDataObjectLock.
    /// </summary>
    private MethodDataObject methodDataObject = MethodDataObject.GetDefaultMethod();

    /// <summary>
    /// Created once, by the first InitializeDevice, and reused afterwards. Many methods call it
    /// without a null check, so they require InitializeDevice to have created it.
    /// </summary>
    private EluentPMControlDevice eluentPMControlDevice;

    /// <summary>
    /// Set by AbortRun and CloseDevice and cleared by InitializeDeviceForRun. While it is set, the
    /// run-complete checks pass early, success log messages are skipped and Wait returns without
    /// blocking.
    /// </summary>
    private bool aborted;

    /// <summary>
    /// Current injection stored by PerformInjection, with its volume already divided by 1000; null
    /// until a non-EXTERNAL injection arrives after InitializeDeviceForRun. SetVolume copies its
    /// volume into time-program entries.
    /// </summary>
    private RCInjectionType currentSampleInjectionType;

    /// <summary>
    /// Host-supplied run time in seconds; DeviceRunTimeInSeconds returns 0 until isDeviceRunTimeSet
    /// is true.
    /// </summary>
    private double deviceRunTimeInSeconds;

    private bool isDeviceRunTimeSet;

    /// <summary>
    /// Post-time result cached by IsDeviceRunComplete while in RUNPOSTREP, and reused in its
    /// RUNNING case when the method uses post time.
    /// </summary>
    private bool isPostTimeComplete;

    /// <summary>
    /// Post- and pre-sequence phase states; the sequence-phase regions below define the allowed
    /// transitions.
    /// </summary>
    private SequencePhase postSequencePhase;

    /// <summary>
    /// UTC start of the post-run period, and DateTime.MinValue outside a post run.
    /// IsPostRunComplete adds the method's PostTime minutes to it.
    /// </summary>
    private DateTime postRunStartTime = DateTime.MinValue;

    private SequencePhase preSequencePhase;

    /// <summary>
    /// Request whose answer Wait is waiting for; the status handlers compare each incoming item
    /// against it and signal mWait on a match.
    /// </summary>
    private StatusRequest mStatusRequest;

    /// <summary>
    /// Latest requested run state. RequestRunStateChange writes it and the run-state thread
    /// publishes it; guarded by ThreadStateUpdateLock.
    /// </summary>
    private EDeviceRunStates newRunState;

    /// <summary>
    /// Next injection stored by PerformInjection from NextInjection, handled like
    /// currentSampleInjectionType.
    /// </summary>
    private RCInjectionType nextSampleInjectionType;

    /// <summary>
    /// True from StartRun until the return to idle. It prevents a second start in
    /// RunHasBeenTriggered and enables elapsed-time reporting.
    /// </summary>
    private bool runStarted;

    /// <summary>
    /// Started by ReportInitialized; runs ProcessRunStateChanges until stopProcessRunStateThread is
    /// set.
    /// </summary>
    private Thread runStateUpdateThread;

    /// <summary>
    /// Local time at StartRun; GetElapsedRuntimeSecs measures from it.
    /// </summary>
    private DateTime startOfRun;

    /// <summary>
    /// Chosen by firmware reply type in SetConfigSettings. GetInitialDeviceStatus and
    /// IsStatusInitialized read its MaxMsb, so SetConfigSettings must run before status is
    /// requested from a connected, initialized device.
    /// </summary>
    private InstrumentsInstrument staticInstrumentConfiguration;

    /// <summary>
    /// Incremented on each GetDeviceStatus and written into the status XML.
    /// </summary>
    private int statusRequestCount;

    private bool stopProcessRunStateThread;

    /// <summary>
    /// Last state passed to SetTimeProgramEngineState. When the method has no post time,
    /// StartPostRun treats Finished or Cancelled as a clean end.
    /// </summary>
    private TimeProgramEngineState timeProgramEngineState;

    /// <summary>
    /// Set by a REQUEST_ABORT log; AcquisitionIsComplete then raises a FATAL "Abort Sequence" log.
    /// Cleared by InitializeDeviceForRun.
    /// </summary>
    private bool turnOffComponents;

    /// <summary>
    /// Set only at the end of a successful background connect in InitializeDevice;
    /// GetInitialDeviceStatus does nothing while it is false.
    /// </summary>
    public volatile bool Initialized;

    /// <summary>
    /// Set after the first initial status query; GetInitialDeviceStatus keeps querying again while
    /// IsStatusInitialized finds data missing.
    /// </summary>
    public volatile bool StatusInitialized;
    #endregion

    #region IRCControlIFBase Members

    /// <summary>
    /// This method is used to set the configuration information in the driver.
    /// </summary>
    /// <param name="xmlConfigSettings">The XML config settings.</param>
    public void SetConfigSettings(string xmlConfigSettings)
    {
      Debug.Log(1, xmlConfigSettings);
      // The connection state drops to NOTCONNECTABLE before the new settings are parsed. It stays
      // there if parsing throws, until InitializeDevice raises CONNECTED.
      RaiseSetDeviceConnectionState(EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_NOTCONNECTABLE);

      lock (resourceProviderLock)
      {
        if (!SerializableHelper.SetXml(out configDataObject, xmlConfigSettings))
        {
          throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
        }

        configDataObject.ResourceId = "config";
        // The new object is registered with the config provider under the fixed id "config",
        // whatever id the XML carried.
        resourceProviders["config"].Register(configDataObject);
        // The static instrument description is chosen by firmware reply type; later status queries
        // depend on its MaxMsb.
        staticInstrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
      }

      // The raw XML, as received, is echoed to the host as a config-settings notification.
      RaiseDeviceNotification(EDeviceNotification.RCCONTROLDEVICEN_CONFIGSETTINGS, xmlConfigSettings);
    }

    /// <summary>
    /// This method is used to store the configuration settings in the driver.
    /// </summary>
    /// <param name="xmlConfigSettings">The XML config settings.</param>
    public void DownloadConfigSettings(string xmlConfigSettings)
    {
      Debug.Log(1, xmlConfigSettings);
      // Unlike SetConfigSettings, this only replaces configDataObject: it does not register the
      // new object with the config provider, refresh staticInstrumentConfiguration or notify the
      // host.
      if (!SerializableHelper.SetXml(out configDataObject, xmlConfigSettings))
      {
        throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
      }
    }

    /// <summary>
    /// This method is used to get the device name.
    /// </summary>
    /// <returns>A string containing the device name.</returns>
    public String DeviceName
    {
      get
      {
        return configDataObject?.DeviceName;
      }
    }

    /// <summary>
    /// This method is used to retrieve the pretreat method settings.
    /// </summary>
    /// <param name="xmlPretreat">The XML pretreat.</param>
    public void UploadPretreatSettings(out string xmlPretreat)
    {
      Debug.Log(1, string.Empty);
      SerializableHelper.GetXml(PretreatDataObject, out xmlPretreat);
    }

    /// <summary>
    /// This method is used to retrieve the current method settings.
    /// </summary>
    /// <param name="xmlMethod">The XML method.</param>
    public void UploadSettings(out String xmlMethod)
    {
      Debug.Log(1, string.Empty);
      // Serializes a copy taken by the MethodDataObject property, not the field itself.
      SerializableHelper.GetXml(MethodDataObject, out xmlMethod);
    }

    /// <summary>
    /// This method is used to send method to device driver into method store
    /// </summary>
    /// <param name="method">The method settings.</param>
    /// <param name="downloadInfo">The download information.</param>
    public void DownloadSettings(string method, IRCDownloadInfo downloadInfo)
    {
      Debug.Log(1, string.Empty);
      // Reset before parsing, so IsDeviceReadyForInjection reports not ready from here on. If the
      // XML is invalid and this method throws, the event stays reset until AbortRun,
      // InitializeDeviceForRun or a later successful download sets it.
      downloadSettingsComplete.Reset();
      lock (DataObjectLock)
      {
        if (!SerializableHelper.SetXml(out methodDataObject, method))
        {
          throw new RCFatalException("method xml is invalid. could not create the method");
        }

        // The id is forced to "method", matching the provider key, whatever the XML carried.
        methodDataObject.ResourceId = "method";
        resourceProviders["method"].Register(methodDataObject);
      }

      // The method is pushed to the device on a background task so the host call returns
      // immediately. A failure is logged and reported when the task ends, and the completion
      // event is set.
      var downloadTask = Task.Factory.StartNew(DownloadSettingsAsync);
      // Reporting the failure as FATAL goes through RaiseLogError, which also sets the PROBLEM
      // error state and raises RequestTurnOffComponents. If the exception has an empty message,
      // RaiseLogError drops the report and only the event is set.
      downloadTask.ContinueWith(task =>
      {
        var message = task.Exception?.GetBaseException().Message;
        Debug.LogError(1, message);
        downloadSettingsComplete.Set();
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, message, message);
      }, TaskContinuationOptions.OnlyOnFaulted);
    }

    /// <summary>
    /// This method is used to set the current instrument information in the driver for Air Server connection
    /// </summary>
    /// <param name="tempPath">temp path.</param>
    /// <param name="instId">instrument id</param>
    public void SetInstrumentInfo(string tempPath, string instId)
    {
      // Both arguments are ignored.
      Debug.Log(1, string.Empty);
    }

    /// <summary>
    /// This method is used to set the settings used to set auto configuration information in the driver.
    /// </summary>
    /// <param name="xmlAutoConfigInfo">The XML auto-configuration information.</param>
    public void SetAutoConfigInfo(string xmlAutoConfigInfo)
    {
      // The auto-config information is ignored.
      Debug.Log(1, string.Empty);
    }

    /// <summary>
    /// This method is used to get the current Basic Status Infos from the HW driver.
    /// </summary>
    /// <returns>an instance of IRCBasicStateInfos</returns>
    public IRCBasicStateInfos GetBasicStateInfos()
    {
      Debug.Log(1, string.Empty);
      // Returns a copy, so the caller cannot change the live state infos.
      return BasicStateInfos;
    }

    /// <summary>
    /// This method is used to get the current basic states from the HW driver.
    /// </summary>
    /// <returns>an instance of IRCBasicStates</returns>
    public IRCBasicStates GetBasicStates()
    {
      // The local copy hides the field, so all four logged values and the returned object come
      // from one snapshot.
      var basicState = BasicState;
      Debug.Log(1, "ConnectionState=" + basicState.ConnectionState +
                ", ErrorState=" + basicState.ErrorState +
                ", ReadyState=" + basicState.ReadyState +
                ", RunState=" + basicState.RunState);
      return basicState;
    }

    /// <summary>
    /// This method is used to obtain additional device information for an autoconfig device.
    /// </summary>
    /// <param name="deviceID">The device ID.</param>
    /// <param name="autoConfigSettings">The auto configuration settings.</param>
    public void GetDeviceInformation(out String[] deviceID, out String[] autoConfigSettings)
    {
      Debug.Log(1, string.Empty);
      autoConfigSettings = new string[0];
      // Reports exactly one device, with ID "1", and as its only auto-config setting the current
      // configuration serialized under configurationObjectLock.
      var deviceIdArray = new String[1];
      deviceIdArray[0] = "1";
      var parameterArray = new String[1];

      lock (configurationObjectLock)
      {
        String sParameter;
        // Throws RCFatalException if the configuration cannot be serialized.
        if (!SerializableHelper.GetXml(configDataObject, out sParameter))
        {
          throw new RCFatalException("configuration settings are invalid. could not set the configuration settings");
        }

        parameterArray[0] = sParameter;
        deviceID = deviceIdArray;
        autoConfigSettings = parameterArray;
      }
    }

    /// <summary>
    /// This method is used to get the current device status as XML.
    /// </summary>
    /// <param name="xmlStatus">The XML status.</param>
    public void GetDeviceStatus(out string xmlStatus)
    {
      Debug.Log(1, string.Empty);
      try
      {
        // Runs first, so a freshly initialized device gets its initial property requests, and
        // possibly a wait of up to 10 s, before status is reported.
        GetInitialDeviceStatus();
        // All inputs are snapshotted into locals first. The status object is then filled through
        // SafeStatusDataObject, which returns the shared instance, so these writes change the live
        // status.
        MethodDataObject methodDataObjectCopy = MethodDataObject;
        BasicState localBasicState = BasicState;
        double localDeviceRunTimeInSeconds = DeviceRunTimeInSeconds;
        double runtime = GetRuntimeSecs();
        int elapsed = GetElapsedRuntimeSecs();
        DateTime localPostRunStartTime = postRunStartTime;

        SafeStatusDataObject.ConnectionState = localBasicState.ConnectionState;
        SafeStatusDataObject.DeviceErrorState = localBasicState.ErrorState;
        SafeStatusDataObject.DeviceRunState = localBasicState.RunState;
        SafeStatusDataObject.DeviceReadyState = localBasicState.ReadyState;
        SafeStatusDataObject.IsInitialized = Initialized;

        // During post run the status shows post time instead of run time: RunTime is the method's
        // PostTime in minutes and ElapsedRuntime carries the remaining minutes. Example: PostTime
        // 5 and a post run started 2 minutes ago give RunTime 5 and ElapsedRuntime 3; the value
        // turns negative once the time has passed.
        if (localBasicState.RunState == EDeviceRunStates.RCCONTROLDEVICERUNSTATE_RUNPOSTREP)
        {
          double postTime = methodDataObjectCopy.PostTime;
          double elapsedPostTime = (DateTime.UtcNow - localPostRunStartTime).TotalMinutes;
          double remainingPostTime = postTime - elapsedPostTime;
          SafeStatusDataObject.UsePostTime = methodDataObjectCopy.UsePostTime;
          SafeStatusDataObject.RunTime = postTime;
          SafeStatusDataObject.ElapsedRuntime = remainingPostTime;
        }
        else
        {
          // A host run time of 99999 s or more is flagged for display as infinite. RunTime comes
          // from GetRuntimeSecs, which returns 0, and elapsed seconds are converted to minutes, so
          // 90 s shows as 1.5.
          SafeStatusDataObject.DisplayInfinityRunTime = localDeviceRunTimeInSeconds >= 99999;
          SafeStatusDataObject.RunTime = runtime / 60;
          SafeStatusDataObject.ElapsedRuntime = elapsed / 60d;
        }

        SafeStatusDataObject.IsControlAllowed = IsDirectControlAllowed();
        // Post-increment: the first status reports 0, the next 1, and so on.
        SafeStatusDataObject.StatusRequestCount = statusRequestCount++;
        // The XML is produced from the shared object written above, fetched through a second
        // SafeStatusDataObject access.
        SerializableHelper.GetXml(SafeStatusDataObject, out xmlStatus);
        Debug.Log(3, xmlStatus ?? "");
      }
      catch (Exception ex)
      {
        // Every failure is wrapped in an RCFatalException carrying the original type and text, and
        // rethrown to the host.
        RCFatalException rcex = new RCFatalException($"GetDeviceStatus failed. Exception ({ex.GetType()}) {ex}", ex);

        Debug.LogError(1, rcex.Message);

        throw rcex;
      }
    }

    /// <summary>
    /// This method is used to open the device.
    /// </summary>
    public void InitializeDevice()
    {
      Debug.Log(1, $"DeviceNum={DeviceNum}");

      try
      {
        // Clears both init flags so GetInitialDeviceStatus stays idle until the background connect
        // finishes.
        Initialized = false;
        reportedInitialized.Reset();
        StatusInitialized = false;

        string deviceName = configDataObject.DeviceName + " " + configDataObject.SerialNumber;

        // The host sees CONNECTED, NOTREADY, IDLE and no problem at once, before the device is
        // actually opened; the background task corrects the connection and error states on
        // failure.
        RaiseSetDeviceConnectionState(EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_CONNECTED);
        RaiseSetDeviceReadyState(EDeviceReadyStates.RCCONTROLDEVICEREADYSTATE_NOTREADY);
        RaiseSetDeviceRunState(EDeviceRunStates.RCCONTROLDEVICERUNSTATE_IDLE);
        RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_NOPROBLEM);
        IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, deviceName, "", "", "", "", "", "", "", "");
        IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
        var message = new List<string> { LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.DeviceInitializing, ExecutionState.succeeded, instrumentList, solutionList) };
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, message[0], message[0]);

        // The real connect runs on a thread-pool thread, so InitializeDevice returns before it
        // finishes. The host learns the outcome only through the connection and error state events
        // and the Initialized flag.
        ThreadPool.QueueUserWorkItem(delegate
        {
          if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = $"AttemptConnect DeviceNum={DeviceNum}";
          try
          {
            // The control device is created once only. A repeated InitializeDevice reuses the
            // existing object and hooks its handlers again, without subscribing them twice.
            if (eluentPMControlDevice == null)
            {
              eluentPMControlDevice = new EluentPMControlDevice(DeviceNum, configDataObject);
            }

            UnhookDeviceEvents();
            eluentPMControlDevice.StateChangedEvent += EluentPMControlDevice_StateChangedEvent;
            eluentPMControlDevice.DosinoStatusChangedEvent += EluentPMControlDevice_DosinoStatusChangedEvent;
            eluentPMControlDevice.DosinoStateChangedEvent += EluentPMControlDevice_DosinoStateChangedEvent;
            eluentPMControlDevice.StatusChangedEvent += EluentPMControlDevice_StatusChangedEvent;
            eluentPMControlDevice.ConnectionChangedEvent += EluentPMControlDevice_ConnectionChangedEvent;
            eluentPMControlDevice.CustomLogError += EluentPMControlDevice_CustomLogError;

            message.Clear();
            // message is reused as the out list for the device's messages; the initializing text
            // it held was cleared above.
            var success = eluentPMControlDevice.InitializeDevice(out message);
            RaiseSetDeviceConnectionState(success ? EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_CONNECTED : EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_NOTCONNECTED);

            // On success the steps run in this order: start the run-state thread and log
            // initialized, request IDLE with READYNOW, clear the error, put the device into idle
            // mode, and read firmware and MSB serials back into the configuration. Initialized is
            // set last, so status queries begin only after the configuration update.
            if (success)
            {
              ReportInitialized();
              SetupIdleAndReady();
              RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_NOPROBLEM);
              SetupIdleMode();
              UpdateConfigurationFromInstrument();
              SendConfigSettings();
              Initialized = true;
            }
            else
            {
              RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_PROBLEM);
              // When the device gave no reason, a generic connection-failed message naming the
              // device, type id and serial number is used.
              if (message.Count == 0)
              {
                instrumentList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, configDataObject.TypeId, configDataObject.SerialNumber, "", "", "", "", "", "");
                solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                message.Add(LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.InstrumentConnection, ExecutionState.failed, instrumentList, solutionList));
              }

              var errMsg = string.Empty;
              // Each message is raised separately as an error-message state and also appended,
              // CRLF-terminated, to the exception text.
              foreach (var s in message)
              {
                RaiseErrorMessageState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_PROBLEM, s);
                errMsg += s + "" + "\r\n";
              }
              // This exception is caught just below and only logged; it does not reach the host.
              throw new RCFatalException(errMsg);
            }
          }
          catch (Exception ex)
          {
            Debug.LogErrorFormat(1, "{0}", ex);
          }
        });
      }
      catch (Exception ex)
      {
        // Covers only the synchronous part; the thread-pool body has its own catch.
        Debug.LogError(1, ex.Message);
      }
    }

    /// <summary>
    /// This method is used by the system to determine if the HW driver has completed its task of opening the device.
    /// </summary>
    /// <returns>A bool</returns>
    public bool IsDeviceInitializedForRun()
    {
      Debug.Log(1, string.Empty);
      var result = false;
      try
      {
        // Uses the published run state, which the run-state thread updates up to 500 ms after
        // InitializeDeviceForRun requested INITIALIZING, so the first polls can return false.
        var basicState = BasicState;

        // Throws if the control device has not been created; the empty catch turns that into a
        // false result.
        var isEluentPMIdle = eluentPMControlDevice.IsEluentPMIdle();
        bool localRunStarted, localAborted;
        lock (DataObjectLock)
        {
          localRunStarted = runStarted;
          localAborted = aborted;
        }

        // All four must hold: the device is idle, no run has started, the run was not aborted, and
        // the published state is INITIALIZING.
        result = (isEluentPMIdle && (localRunStarted == false) && (localAborted == false) && (basicState.RunState == EDeviceRunStates.RCCONTROLDEVICERUNSTATE_INITIALIZING));
        Debug.Log(1, $"isEluentPMIdle={isEluentPMIdle}, localRunStarted={localRunStarted}, localAborted={localAborted}, localBasicState.RunState={basicState.RunState}");

        if (result)
        {
          // Only a positive answer changes the ready state; a false result leaves it as it was.
          RaiseSetDeviceReadyState(EDeviceReadyStates.RCCONTROLDEVICEREADYSTATE_READYNOW);
        }
      }
      catch (Exception)
      {
      }

      Debug.Log(1, $"DeviceNum={DeviceNum}, {result}");

      return result;
    }

    public EDeviceReadyForInjection IsDeviceReadyForInjection()
    {
      // Also requires the control device. Its answer is overridden to not specifically ready while
      // a method download is still in progress; WaitOne(0) only tests the event and does not
      // block.
      EDeviceReadyForInjection result = eluentPMControlDevice.IsDeviceReadyForInjection();
      if (!downloadSettingsComplete.WaitOne(0))
      {
        result = EDeviceReadyForInjection.EDeviceDEVICENOTSPECIFICALLYREADYFORINJECTION;
      }
      
      Debug.Log(1, $"result={result}");

      return result;
    }

    public void DoDirectControl(string xmlDirectInfo)
    {
      DirectCommand directCommand;

      Debug.Log(1, string.Empty);

      // Parsing is synchronous, so malformed XML throws to the host. The command itself runs on a
      // thread-pool thread, and its failures, including unknown commands, are only logged.
      if (!SerializableHelper.SetXml(out directCommand, xmlDirectInfo))
      {
        throw new RCFatalException("bad command");
      }

      ThreadPool.QueueUserWorkItem(delegate
      {
        if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = $"ExecuteDirectCommand DeviceNum={DeviceNum}";
        try
        {
          ExecuteDirectCommand(directCommand, xmlDirectInfo);
        }
        catch (Exception ex)
        {
          Debug.LogErrorFormat(1, "{0}", ex);
        }
      });
    }

    public void DoRequestResponse(string xmlRequest, out string xmlResponse)
    {
      Debug.Log(1, string.Empty);
      xmlResponse = string.Empty;
      DirectCommand directCommand;
      if (!SerializableHelper.SetXml(out directCommand, xmlRequest))
      {
        throw new RCFatalException("bad request response command '" + xmlRequest + "'");
      }

      // No request command is recognized: every request that parses ends here with an
      // RCFatalException naming its command, and xmlResponse stays empty.
      RCFatalException rcex = new RCFatalException("unknown request response command '" + directCommand.Command + "'");
      Debug.LogError(1, rcex.Message);
      throw rcex;
    }

    public void GetResourceInterface(string identifier, out IRCResources resources)
    {
      Debug.Log(1, string.Empty);
      try
      {
        lock (resourceProviderLock)
        {
          ResourceProvider.ResourceProvider resourceProvider;
          // The identifier is first mapped to a compatible id; an unknown id or any exception
          // yields null rather than an error.
          resources = resourceProviders.TryGetValue(ResourceProvider.ResourceProvider.GetCompatibleResourceInterfaceId(identifier), out resourceProvider) ? resourceProvider : null;
        }
      }
      catch (Exception)
      {
        resources = null;
      }
    }

    public void Dispose()
    {
      Debug.Log(1, string.Empty);
      // TerminateDevice, not Dispose, stops the run-state thread.
      downloadSettingsComplete?.Dispose();
      mWait?.Dispose();
      eluentPMControlDevice?.Dispose();
      GC.Collect();
      GC.WaitForPendingFinalizers();
    }
    #endregion

    #region SetupMethods
    private void SetupMethod()
    {
      Debug.Log(1, string.Empty);

      // Nothing is sent while no method object exists.
      if (methodDataObject == null)
      {
        return;
      }
      // The idle flag comes from the published run state, which can lag a just-requested change by
      // up to 500 ms.
      var idle = BasicState.RunState == EDeviceRunStates.RCCONTROLDEVICERUNSTATE_IDLE;
      MethodDataObject methodDataObjectCopy;
      lock (methodDataObjectLock)
      {
        methodDataObjectCopy = new MethodDataObject(methodDataObject);
      }

      // The method and status reach the device as copies; configDataObject is passed as the live
      // field.
      PlugIn.StatusDataObject statusDataObjectCopy = StatusDataObjectCopy;
      // The control-mode resets are queued on the thread pool, so they can land after
      // SetStartParameters has started.
      InitializeDosinoControlModeState();
      eluentPMControlDevice?.SetStartParameters(configDataObject, methodDataObjectCopy, statusDataObjectCopy, idle);
    }

    private void InitializeDosinoControlModeState()
    {
      // Slots 0 to 3 are reset, so the status list needs at least four entries; a shorter list
      // only produces logged exceptions in the queued updates.
      for (int index = 0; index < 4; index++)
      {
        UpdateDosinoControlModeState(index, DosinoDataSource.ControlModeEnum.UnKnown);
      }
    }
    #endregion

    #region Notifications and Events
    private void ConfigProviderChanged()
    {
      Debug.Log(1, string.Empty);
      string data;
      // Sends the whole current configuration, not just the part that changed.
      SerializableHelper.GetXml(ConfigDataObject, out data);
      RaiseDeviceNotification(EDeviceNotification.RCCONTROLDEVICEN_CONFIGSETTINGS, data);
    }

    private void MethodProviderChanged()
    {
      Debug.Log(1, string.Empty);
      string data;
      SerializableHelper.GetXml(MethodDataObject, out data);
      RaiseDeviceNotification(EDeviceNotification.RCCONTROLDEVICEN_METHODSETTINGS, data);
    }

    private void BasicStatePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      Debug.Log(1, string.Empty);
      BasicState copy = BasicState;
      // Only ConnectionState is checked: any value outside the four known connection states throws
      // RCFatalException. Changes to the other three properties are accepted without action.
      switch (e.PropertyName)
      {
        case "ConnectionState":
          switch (copy.ConnectionState)
          {
            case EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_NOTCONNECTED:
              break;
            case EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_CONNECTED:
              break;
            case EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_CONNECTED_WARNING:
              break;
            case EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_NOTCONNECTABLE:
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

    private void BasicStateInfosPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      Debug.Log(1, string.Empty);
      // Sends a copy, so listeners never hold the live object.
      StateInfoChanged(BasicStateInfos);
    }

    private void ExecuteDirectCommand(DirectCommand directCommand, string xmlDirectInfo)
    {
      // Commands are matched against the DirectControlCmd* constants by exact, case-sensitive
      // string comparison.
      switch (directCommand.Command)
      {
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
          // After the stop attempt, the status of that Dosino is requested again, even when
          // CanStop refused the stop.
          RequestDosinoPropertyValue(directCommand.Index, DosinoPropertyEnum.Status);
          break;
        case DirectControlCmdRequestTurnOffComponents:
          // Reset first; only the EluentPMStatusUI branch of TurnOffComponents sets it back.
          turnOffComponentsPerformed.Reset();
          TurnOffComponents(true, directCommand);
          break;
        case DirectControlCmdRequestTurnOnComponents:
          // Turn-on is accepted but does nothing.
          break;
        case DirectControlCmdStartEluentProduction:
          StartEluentProduction(directCommand, LogExecutionType.DirectControl);
          break;
        case DirectControlCmdStopEluentProduction:
          StopEluentProduction(directCommand, LogExecutionType.DirectControl);
          break;
        default:
          // Thrown on the thread-pool thread started by DoDirectControl, where it is logged and
          // not returned to the host.
          RCFatalException rcex = new RCFatalException($"unknown direct control command '{xmlDirectInfo}'");
          Debug.LogError(1, rcex.Message);
          throw rcex;
      }
    }

    /// <summary>
    /// Direct-control Dosino wrappers share one pattern. Each queues the new control mode for the
    /// status display, calls the device with a WARNING default code and an empty message, and
    /// passes whatever the device wrote back to RaiseLogError, which ignores an empty message. With
    /// no control device, only the mode update happens.
    /// </summary>
    private void DosinoAspirate(DirectCommand directCommand)
    {
      Debug.Log(1, string.Empty);
      string errorMessage = string.Empty;
      ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
      UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Aspirate);
      eluentPMControlDevice?.DosinoAspirate(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoAspirate, ref errorCode, ref errorMessage);
      RaiseLogError(errorCode, errorMessage, errorMessage);
      Debug.Log(1, "end");
    }

    private void DosinoChangePort(DirectCommand directCommand)
    {
      Debug.Log(1, string.Empty);
      string errorMessage = string.Empty;
      ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
      UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.ChangePort);
      eluentPMControlDevice?.DosinoChangePort(directCommand, LogExecutionType.DirectControl, LogActionType.TimeProgramDosinoChangePort, ref errorCode, ref errorMessage);
      RaiseLogError(errorCode, errorMessage, errorMessage);
      Debug.Log(1, "end");
    }

    private void DosinoDose(DirectCommand directCommand)
    {
      Debug.Log(1, string.Empty);
      string errorMessage = string.Empty;
      ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
      UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Dose);
      eluentPMControlDevice?.DosinoDose(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoDose, ref errorCode, ref errorMessage);
      RaiseLogError(errorCode, errorMessage, errorMessage);
      Debug.Log(1, "end");
    }

    private void DosinoEject(DirectCommand directCommand)
    {
      Debug.Log(1, string.Empty);
      string errorMessage = string.Empty;
      ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
      UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Eject);
      eluentPMControlDevice?.DosinoEject(directCommand, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoEjectToEndVolume, ref errorCode, ref errorMessage);
      RaiseLogError(errorCode, errorMessage, errorMessage);
      Debug.Log(1, "end");
    }

    private void DosinoEmpty(DirectCommand directCommand)
    {
      Debug.Log(1, string.Empty);
      string errorMessage = string.Empty;
      ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
      UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Empty);
      eluentPMControlDevice?.DosinoEmpty(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoEmpty, ref errorCode, ref errorMessage);
      RaiseLogError(errorCode, errorMessage, errorMessage);
      Debug.Log(1, "end");
    }

    private void DosinoFill(DirectCommand directCommand)
    {
      Debug.Log(1, string.Empty);
      string errorMessage = string.Empty;
      ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
      UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Fill);
      eluentPMControlDevice?.DosinoFill(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoFill, ref errorCode, ref errorMessage);
      RaiseLogError(errorCode, errorMessage, errorMessage);
      Debug.Log(1, "end");
    }

    private void DosinoMoveToExchangePosition(DirectCommand directCommand)
    {
      Debug.Log(1, string.Empty);
      string errorMessage = string.Empty;
      ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
      UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.MoveToExchangePosition);
      eluentPMControlDevice?.DosinoMoveToExchangePosition(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoMoveToExchangePosition, ref errorCode, ref errorMessage);
      RaiseLogError(errorCode, errorMessage, errorMessage);
      Debug.Log(1, "end");
    }

    private void DosinoPrepare(DirectCommand directCommand)
    {
      Debug.Log(1, string.Empty);
      string errorMessage = string.Empty;
      ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
      UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Prepare);
      eluentPMControlDevice?.DosinoPrepare(directCommand, LogExecutionType.DirectControl, LogActionType.DosinoPrepare, ref errorCode, ref errorMessage);
      RaiseLogError(errorCode, errorMessage, errorMessage);
      Debug.Log(1, "end");
    }

    /// <summary>
    /// Refuses the stop while the status shows Fill control mode. The device receives only the
    /// message by ref, and any text it returns is logged at WARNING.
    /// </summary>
    private void DosinoStop(DirectCommand directCommand)
    {
      Debug.Log(1, string.Empty);
      if (CanStop(directCommand.Index))
      {
        string errorMessage = string.Empty;
        ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
        UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Stop);
        eluentPMControlDevice?.DosinoStop(directCommand, LogExecutionType.DirectControl, ref errorMessage);
        RaiseLogError(errorCode, errorMessage, errorMessage);
      }
      else
      {
        Velvivel.IC.RCNet.Helper.Debug.Log(1, "Can not stop during Fill mode");
      }

      Debug.Log(1, "end");
    }

    /// <summary>
    /// Time-program variant. SetVolume may replace the entry's Volume with injection data and can
    /// block up to WaitForInjectionInfoTimeout; because &amp;&amp; short-circuits, the resource
    /// lock is tried only after SetVolume succeeds. Whichever check fails supplies the messages
    /// logged as FATAL, which also sets PROBLEM and requests turn-off.
    /// </summary>
    internal void DosinoAspirate(TimeProgramEntry timeProgramEntry)
    {
      Debug.Log(1, string.Empty);
      string errorMessage;
      string errorMessageEN;
      if (SetVolume(timeProgramEntry, out errorMessage, out errorMessageEN) &&
          resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage, out errorMessageEN))
      {
        try
        {
          // Cleared because LockResource may have written to it; the device call then receives it
          // by ref and may fill it.
          errorMessage = string.Empty;
          ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
          UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Aspirate);
          eluentPMControlDevice?.DosinoAspirate(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoAspirate, ref errorCode, ref errorMessage);
          RaiseLogError(errorCode, errorMessage, errorMessage);
        }
        finally
        {
          // Runs even when the device call throws, so a failed action still releases the entry's
          // resource.
          resourceLockHelper.UnlockResource(timeProgramEntry);
        }
      }
      else
      {
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, errorMessage, errorMessageEN);
      }
    }

    /// <summary>
    /// Same lock, act and unlock pattern as the time-program DosinoAspirate, without SetVolume, so
    /// only the resource lock can fail.
    /// </summary>
    internal void DosinoChangePort(TimeProgramEntry timeProgramEntry)
    {
      Debug.Log(1, string.Empty);
      string errorMessage;
      string errorMessageEN;
      if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage, out errorMessageEN))
      {
        try
        {
          errorMessage = string.Empty;
          ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
          UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.ChangePort);
          eluentPMControlDevice?.DosinoChangePort(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoChangePort, ref errorCode, ref errorMessage);
          RaiseLogError(errorCode, errorMessage, errorMessage);
        }
        finally
        {
          resourceLockHelper.UnlockResource(timeProgramEntry);
        }
      }
      else
      {
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, errorMessage, errorMessageEN);
      }
    }

    /// <summary>
    /// As in the time-program DosinoAspirate, the volume is resolved from injection data before the
    /// lock is taken.
    /// </summary>
    internal void DosinoDose(TimeProgramEntry timeProgramEntry)
    {
      Debug.Log(1, string.Empty);
      string errorMessage;
      string errorMessageEN;
      if (SetVolume(timeProgramEntry, out errorMessage, out errorMessageEN) &&
          resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage, out errorMessageEN))
      {
        try
        {
          errorMessage = string.Empty;
          ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
          UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Dose);
          eluentPMControlDevice?.DosinoDose(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoDose, ref errorCode, ref errorMessage);
          RaiseLogError(errorCode, errorMessage, errorMessage);
        }
        finally
        {
          resourceLockHelper.UnlockResource(timeProgramEntry);
        }
      }
      else
      {
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, errorMessage, errorMessageEN);
      }
    }

    /// <summary>
    /// Same pattern as the time-program DosinoChangePort: lock, queue the Eject control mode, act,
    /// log the device's message and unlock.
    /// </summary>
    internal void DosinoEject(TimeProgramEntry timeProgramEntry)
    {
      Debug.Log(1, string.Empty);
      string errorMessage;
      string errorMessageEN;
      if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage, out errorMessageEN))
      {
        try
        {
          errorMessage = string.Empty;
          ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
          UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Eject);
          eluentPMControlDevice?.DosinoEject(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoEjectToEndVolume, ref errorCode, ref errorMessage);
          RaiseLogError(errorCode, errorMessage, errorMessage);
        }
        finally
        {
          resourceLockHelper.UnlockResource(timeProgramEntry);
        }
      }
      else
      {
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, errorMessage, errorMessageEN);
      }
    }

    /// <summary>
    /// Same pattern as the time-program DosinoChangePort, with the Empty control mode.
    /// </summary>
    internal void DosinoEmpty(TimeProgramEntry timeProgramEntry)
    {
      Debug.Log(1, string.Empty);
      string errorMessage;
      string errorMessageEN;
      if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage, out errorMessageEN))
      {
        try
        {
          errorMessage = string.Empty;
          ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
          UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Empty);
          eluentPMControlDevice?.DosinoEmpty(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoEmpty, ref errorCode, ref errorMessage);
          RaiseLogError(errorCode, errorMessage, errorMessage);
        }
        finally
        {
          resourceLockHelper.UnlockResource(timeProgramEntry);
        }
      }
      else
      {
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, errorMessage, errorMessageEN);
      }
    }

    /// <summary>
    /// Same pattern as the time-program DosinoChangePort, with the Fill control mode; while Fill is
    /// shown, CanStop refuses direct stops.
    /// </summary>
    internal void DosinoFill(TimeProgramEntry timeProgramEntry)
    {
      Debug.Log(1, string.Empty);
      string errorMessage;
      string errorMessageEN;
      if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage, out errorMessageEN))
      {
        try
        {
          errorMessage = string.Empty;
          ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
          UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Fill);
          eluentPMControlDevice?.DosinoFill(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoFill, ref errorCode, ref errorMessage);
          RaiseLogError(errorCode, errorMessage, errorMessage);
        }
        finally
        {
          resourceLockHelper.UnlockResource(timeProgramEntry);
        }
      }
      else
      {
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, errorMessage, errorMessageEN);
      }
    }

    /// <summary>
    /// Same pattern as the time-program DosinoChangePort, with the Prepare control mode.
    /// </summary>
    internal void DosinoPrepare(TimeProgramEntry timeProgramEntry)
    {
      Debug.Log(1, string.Empty);
      string errorMessage;
      string errorMessageEN;
      if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage, out errorMessageEN))
      {
        try
        {
          errorMessage = string.Empty;
          ELogErrorCodes errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING;
          UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Prepare);
          eluentPMControlDevice?.DosinoPrepare(timeProgramEntry, LogExecutionType.TimeProgram, LogActionType.TimeProgramDosinoPrepare, ref errorCode, ref errorMessage);
          RaiseLogError(errorCode, errorMessage, errorMessage);
        }
        finally
        {
          resourceLockHelper.UnlockResource(timeProgramEntry);
        }
      }
      else
      {
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, errorMessage, errorMessageEN);
      }
    }

    private void EluentPMControlDevice_ConnectionChangedEvent(object sender, ConnectionChangedEventArgs e)
    {
      Debug.Log(1, $"e.Instrument={e.InstrumentId}, e.Error={e.Error}");
      // Any nonzero error counts as a lost connection. Zero is ignored, so this handler never
      // restores CONNECTED.
      if (e.Error != 0)
      {
        // Only the change from CONNECTED is reported; while already NOTCONNECTED, further errors
        // stay silent. The FATAL log also sets PROBLEM and requests turn-off through
        // RaiseLogError.
        if (BasicState.ConnectionState == EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_CONNECTED)
        {
          RaiseSetDeviceConnectionState(EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_NOTCONNECTED);
          IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, configDataObject.TypeId, configDataObject.SerialNumber, "", "", "", "", "", "");
          IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
          string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, LogActionType.InstrumentConnectionLost, ExecutionState.failed, instrumentList, solutionList);
          RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, message, message);
        }
      }
    }

    private void EluentPMControlDevice_CustomLogError(ELogErrorCodes errorCode, string errorMessage, string ENerrorMessage, int deviceNum, bool timeout)
    {
      // Device log messages go through RaiseLogError, so a FATAL from the device also sets PROBLEM
      // and raises RequestTurnOffComponents.
      RaiseLogError(errorCode, errorMessage, ENerrorMessage, timeout);
    }

    private void EluentPMControlDevice_DosinoStateChangedEvent(object sender, IcStateChangedEventArgs e)
    {
      Debug.Log(1, $"DeviceNum={DeviceNum}, e.InstrumentId={e.InstrumentId}, e.DeviceId={e.DeviceId}, e.State={e.State}, e.Info={e.Info}");

      // Every DOS_STAT_* state is copied into the Dosino's status slot by a queued
      // UpdateDosinoState, and TIMEOUT and DOS_STAT_UNDEFINED add further handling. ERROR,
      // MODULE_ERROR and UNDEFINED change module states instead. States not listed are ignored.
      switch (e.State)
      {
        case DeviceState.DOS_STAT_POSITION:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_ADJUST:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_BUSY:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_IDLE:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_FILL:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_COCK:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_HOLD_FILL:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_DOS:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_TOENDDOS:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_PREPAR:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_EXCHANGE:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_ZEROADJUST:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_EMPTY:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_HOLD_EXCHANGE:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_HOLD_POSITION:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_HOLD_ZEROADJUST:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_HOLD_ADJUST:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_HOLD_TOENDDOS:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_HOLD_DOS:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_HOLD_PREPAR:
          UpdateDosinoState(e);
          break;
        case DeviceState.DOS_STAT_TIMEOUT:
          UpdateDosinoState(e);
          // The Dosino is named one-based in the message, so index 0 appears as "1".
          var instrumentList1 = LogHelper.Instance.GetParamList(null, (e.Index + 1).ToString(), configDataObject.DeviceName, "", "", "", "", "", "", "");
          IList<IList<string>> solutionList1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
          string message1 = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, LogActionType.DosinoTimeout, ExecutionState.failed, instrumentList1, solutionList1);
          RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_PROBLEM);
          RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, message1, message1);
          break;
        case DeviceState.DOS_STAT_UNDEFINED:
          UpdateDosinoState(e);
          // Only requests NOTRUNNING; the run-state thread publishes it within about 500 ms.
          RequestRunStateChange(EDeviceRunStates.RCCONTROLDEVICERUNSTATE_NOTRUNNING);
          break;
        case DeviceState.ERROR:
          RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_PROBLEM);
          ELogErrorCodes errorCode;
          LogActionType logActionType;
          IList<IList<string>> instrumentList;

          // Text containing "Cannot aspirate" is logged at ERROR, which sets PROBLEM but does not
          // request turn-off. Any other error text is logged at FATAL with the raw info, which
          // does request turn-off.
          if (e.Info.Contains("Cannot aspirate"))
          {
            errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_ERROR;
            logActionType = LogActionType.DosinoPistonPosition;
            instrumentList = LogHelper.Instance.GetParamList(null, (e.Index + 1).ToString(), "aspirate", configDataObject.DeviceName, "", "", "", "", "", "");
          }
          else
          {
            errorCode = ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL;
            logActionType = LogActionType.UnknownHardwareError;
            instrumentList = LogHelper.Instance.GetParamList(null, e.Info, "", "", "", "", "", "", "", "");
          }

          IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
          string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, logActionType, ExecutionState.failed, instrumentList, solutionList);
          RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_PROBLEM);
          RaiseLogError(errorCode, message, message);
          break;
        case DeviceState.MODULE_ERROR:
          var instrumentList2 = LogHelper.Instance.GetParamList(null, e.Info, "", "", "", "", "", "", "", "");
          IList<IList<string>> solutionList2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
          string message2 = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, LogActionType.ModuleError, ExecutionState.failed, instrumentList2, solutionList2);
          RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_PROBLEM);
          RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, message2, message2);
          break;
        case DeviceState.UNDEFINED:
          // Same reaction as the module-level UNDEFINED state in
          // EluentPMControlDevice_StateChangedEvent.
          RaiseSetDeviceConnectionState(EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_NOTCONNECTABLE);
          RaiseSetDeviceReadyState(EDeviceReadyStates.RCCONTROLDEVICEREADYSTATE_NOTREADY);
          break;
      }
    }

    private void EluentPMControlDevice_DosinoStatusChangedEvent(object sender, DosinoStatusChangedEventArgs e)
    {
      Debug.Log(1, string.Empty);
      // The update moves to a thread-pool thread. Exceptions there, including the RCFatalException
      // that UpdateDosinoStatusData rethrows, are logged and dropped, and queued updates can
      // complete out of order.
      ThreadPool.QueueUserWorkItem(delegate
      {
        if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = $"EluentPMControlDevice_DosinoStatusChangedEvent DeviceNum={DeviceNum}";
        try
        {
          UpdateDosinoStatusData(e);
        }
        catch (Exception ex)
        {
          Debug.LogErrorFormat(1, "{0}", ex);
        }
      });
    }

    private void EluentPMControlDevice_StateChangedEvent(object sender, IcStateChangedEventArgs e)
    {
      Debug.Log(1, $"DeviceNum={DeviceNum}, e.InstrumentId={e.InstrumentId}, e.DeviceId={e.DeviceId}, e.State={e.State}, e.Info={e.Info}");

      switch (e.State)
      {
        // Only the UNDEFINED state is handled at module level. It marks the device not connectable and
        // not ready.
        case DeviceState.UNDEFINED:
          RaiseSetDeviceConnectionState(EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_NOTCONNECTABLE);
          RaiseSetDeviceReadyState(EDeviceReadyStates.RCCONTROLDEVICEREADYSTATE_NOTREADY);
          break;
      }
    }

    private void EluentPMControlDevice_StatusChangedEvent(object sender, IcStatusChangedEventArgs e)
    {
      Debug.Log(3, string.Empty);
      // Same off-thread handling as the Dosino status handler; the RCFatalException that
      // UpdateStatusData rethrows is only logged.
      ThreadPool.QueueUserWorkItem(delegate
      {
        if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = $"EluentPMControlDevice_StatusChangedEvent DeviceNum={DeviceNum}";
        try
        {
          UpdateStatusData(e);
        }
        catch (Exception ex)
        {
          Debug.LogErrorFormat(1, "{0}", ex);
        }
      });
    }
    #endregion

    /// <summary>
    /// This method is used to get the device runtime in seconds.
    /// </summary>
    /// <returns>The device runtime in seconds.</returns>
    protected double DeviceRunTimeInSeconds
    {
      get
      {
        var localIsDeviceRunTimeSet = isDeviceRunTimeSet;
        var localDeviceRunTimeInSeconds = deviceRunTimeInSeconds;

        // 0 until SetDeviceRuntime has stored a value; after that, the stored value is returned,
        // even when it is 0.
        var newDeviceRunTimeInSeconds = localIsDeviceRunTimeSet ? localDeviceRunTimeInSeconds : 0;
        Debug.Log(1, $"newDeviceRunTimeInSeconds={newDeviceRunTimeInSeconds}");
        return newDeviceRunTimeInSeconds;
      }
      set
      {
        isDeviceRunTimeSet = true;
        deviceRunTimeInSeconds = value;
      }
    }

    /// <summary>
    /// Turns a decimal string into the 32 bits of its int value, or returns null when it does not
    /// parse. On little-endian hardware bit i is bit i of the number, so "16" sets bit 4 and clears
    /// all others.
    /// </summary>
    private static BitArray GetBytes(string value)
    {
      int intValue;
      if (int.TryParse(value, out intValue))
      {
        return new BitArray(BitConverter.GetBytes(intValue));
      }

      return null;
    }

    private static void ParseRemoteBoxScanLinesParameters(List<TimeProgramEntryParameter> parameters, out string inputSignal, out bool useTimeOut, out double timeOut)
    {
      inputSignal = null;
      useTimeOut = false;
      timeOut = 0D;

      foreach (TimeProgramEntryParameter parameter in parameters)
      {
        switch (parameter.Name)
        {
          case "InputSignal":
            inputSignal = parameter.Value.ToString();
            break;
          case "UseTimeOut":
            useTimeOut = bool.Parse(parameter.Value.ToString());
            break;
          case "TimeOut":
            timeOut = double.Parse(parameter.Value.ToString());
            break;
        }
      }
    }

    /// <summary>
    /// Each read takes a fresh copy under basicStateLock, so compare and decide on one copy rather
    /// than reading the property repeatedly.
    /// </summary>
    private BasicState BasicState
    {
      get
      {
        BasicState bs;
        lock (basicStateLock)
        {
          bs = new BasicState(basicState);
        }

        return bs;
      }
    }

    private BasicStateInfos BasicStateInfos
    {
      get
      {
        BasicStateInfos bsi;
        lock (basicStateInfoLock)
        {
          bsi = new BasicStateInfos(basicStateInfos);
        }

        return bsi;
      }
    }

    /// <summary>
    /// Returns a copy made under configurationObjectLock; changes to the copy do not reach
    /// configDataObject.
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

    private MethodDataObject MethodDataObject
    {
      get
      {
        MethodDataObject temp;
        lock (methodDataObjectLock)
        {
          temp = new MethodDataObject(methodDataObject);
        }
        return temp;
      }
    }

    private MethodDataObject PretreatDataObject
    {
      get
      {
        MethodDataObject temp;
        lock (pretreatDataObjectLock)
        {
          temp = new MethodDataObject(pretreatDataObject);
        }
        return temp;
      }
    }

    /// <summary>
    /// Returns the StatusDataObject, or an empty one if the lock could not be acquired in time
    /// </summary>
    private PlugIn.StatusDataObject SafeStatusDataObject
    {
      get
      {
        // A new empty object is the fallback, so writes made after a lock timeout change nothing
        // shared.
        var sdo = new PlugIn.StatusDataObject();

        TimeSpan lockTimeout = TimeSpan.FromSeconds(LockTimeoutInSeconds);
        var lockTaken = false;
        try
        {
          // Waits at most LockTimeoutInSeconds (1 s). The lock is released before returning, and
          // the shared instance itself, not a copy, is handed out.
          Monitor.TryEnter(StatusDataObjectLock, lockTimeout, ref lockTaken);
          if (lockTaken)
          {
            Debug.Log(5, "acquired lock on statusDataObject");
            sdo = statusDataObject;
          }
        }
        finally
        {
          if (lockTaken)
          {
            Monitor.Exit(StatusDataObjectLock);
            Debug.Log(5, "released lock on statusDataObject");
          }
          else
          {
            Debug.LogError(1, $"could not acquire lock on statusDataObject within {LockTimeoutInSeconds} seconds.");
          }
        }
        return sdo;
      }
    }

    /// <summary>
    /// Returns a copy of the StatusDataObject
    /// </summary>
    private PlugIn.StatusDataObject StatusDataObjectCopy
    {
      // Unlike SafeStatusDataObject, this blocks without a timeout and returns a real copy.
      get
      {
        PlugIn.StatusDataObject temp;
        lock (StatusDataObjectLock)
        {
          temp = new PlugIn.StatusDataObject(statusDataObject);
        }
        return temp;
      }
    }
    #region IRCControlIFAnalyticalResults Members

    public void GetAnalyticalResultData(int resultNumber, out IRCAnalyticalResultData[] resultData, out IRCAnalyticalResultDataInfo resultDataInfo)
    {
      Debug.Log(1, $"resultNumber={resultNumber}");
      var keyValueArray = new IRCKeyValue[0];
      // Always returns one result with no key-value pairs, whatever resultNumber is.
      resultData = new IRCAnalyticalResultData[] { new AnalyticalResultData(keyValueArray) };
      resultDataInfo = new AnalyticalResultDataInfo(true);
    }
    #endregion

    #region IRCControlIFAutosampler Members

    public void DownloadPretreatSettings(string xmlPretreat)
    {
      Debug.Log(1, string.Empty);
    }

    public void PerformPretreatInjection(IRCInjectionInfo injectInfo)
    {
      Debug.Log(1, string.Empty);
      // Only requests RUNNING; no run is started, no flags are set and the device is not called.
      RequestRunStateChange(EDeviceRunStates.RCCONTROLDEVICERUNSTATE_RUNNING);
    }
    #endregion

    #region IRCControlIFBase Members

    /// <summary>
    /// Never assigned in this class, so it reads 0.
    /// </summary>
    public int MaxVial { get; }

    public String MethodName { get; set; }

    public string MethodXmlSettings { get; set; }

    public String PretreatName { get; set; }

    public string PretreatXmlSettings { get; set; }

    public RCSequenceHelper SequenceHelper { get; set; }

    public ESequenceModeEndReason SequenceModeEndReason { get; set; }

    public Int32 DeviceNum { get; set; }

    private void CloseDevice()
    {
      Debug.Log(1, string.Empty);
      // Setting aborted makes later run-complete checks pass and stops Wait from blocking.
      aborted = true;

      if (eluentPMControlDevice != null)
      {
        // The handlers are removed but the control device is kept, so a later InitializeDevice
        // reuses it and hooks the handlers again.
        UnhookDeviceEvents();
      }
    }

    /// <summary>
    /// Unhooks this class's handlers from the control device's events.
    /// </summary>
    private void UnhookDeviceEvents()
    {
      // In C#, removing a handler that is not subscribed does nothing, which lets InitializeDevice
      // call this before every hookup. Requires eluentPMControlDevice to be non-null.
      eluentPMControlDevice.StateChangedEvent -= EluentPMControlDevice_StateChangedEvent;
      eluentPMControlDevice.DosinoStatusChangedEvent -= EluentPMControlDevice_DosinoStatusChangedEvent;
      eluentPMControlDevice.DosinoStateChangedEvent -= EluentPMControlDevice_DosinoStateChangedEvent;
      eluentPMControlDevice.StatusChangedEvent -= EluentPMControlDevice_StatusChangedEvent;
      eluentPMControlDevice.ConnectionChangedEvent -= EluentPMControlDevice_ConnectionChangedEvent;
      eluentPMControlDevice.CustomLogError -= EluentPMControlDevice_CustomLogError;
    }

    #endregion

    #region ICustomControl Members

    /// <summary>
    /// Reports no conductivity detectors, injectors, MSM, pumps or stirrer for this device type.
    /// </summary>
    public int ConductivityDetectorsCount()
    {
      return 0;
    }

    public bool HasPeristalticPump()
    {
      return false;
    }

    public bool HasStirrer()
    {
      return false;
    }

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

    public void SetTimeProgramEngineState(TimeProgramEngineState state)
    {
      Debug.Log(1, $"state={state}");
      // StartPostRun reads the stored state to decide whether a run without post time ended
      // cleanly.
      timeProgramEngineState = state;
    }

    List<TTEditor.InstrumentDetector> ICustomControl.GetDetectors()
    {
      // Explicit interface implementation; callers receive null, not an empty list.
      return null;
    }

    #endregion

    #region IRCControlIFBaseEvents Members

    /// <summary>
    /// Each event starts with an empty delegate, so raising it needs no null check, even when
    /// nothing has subscribed.
    /// </summary>
    public event CustomDeviceNotificationEventHandler
      CustomDeviceNotification = delegate { };

    public event CustomDriverRequestEventHandler
      CustomDriverRequest = delegate { };

    public event CustomErrorMessageStateEventHandler
      CustomErrorMessageState = delegate { };

    public event CustomLogErrorEventHandler
      CustomLogError = delegate { };

    public event CustomSequenceLockEventHandler
      CustomSequenceLock = delegate { };

    public event CustomConnectionStateEventHandler
      CustomSetDeviceConnectionState = delegate { };

    public event CustomErrorStateEventHandler
      CustomSetDeviceErrorState = delegate { };

    public event CustomReadyStateEventHandler
      CustomSetDeviceReadyState = delegate { };

    public event CustomRunStateEventHandler
      CustomSetDeviceRunState = delegate { };

    public event DeviceNotificationEventHandler
      DeviceNotification = delegate { };

    public event DriverRequestEventHandler
      driverRequest = delegate { };

    public event DriverRequestEventHandler
      DriverRequest = delegate { };

    public event LogErrorEventHandler
      LogError = delegate { };

    /// <summary>
    /// Raised by the private TurnOffComponents after FATAL logs, carrying a turn-off direct command
    /// for all status plug-in types.
    /// </summary>
    public event TurnOffComponentsEventHandler
      RequestTurnOffComponents = delegate { };

    public event ConnectionStateEventHandler
      SetDeviceConnectionState = delegate { };

    public event ErrorStateEventHandler
      SetDeviceErrorState = delegate { };

    public event ReadyStateEventHandler
      SetDeviceReadyState = delegate { };

    public event RunStateEventHandler
      SetDeviceRunState = delegate { };

    public event SetTimeProgramEventHandler
      SetTimeProgramEvent = delegate { };

    public event StateInfoChangedEventHandler
      StateInfoChanged = delegate { };
    #endregion

    #region IRCControlIFSampleExtension Members

    public void SetSampleExtensionValues(IRCKeyValue[] sampleExtensionValues)
    {
      Debug.Log(1, string.Empty);

      // The values are only logged and nothing is stored; a null array throws.
      foreach (var keyValue in sampleExtensionValues)
      {
        Debug.Log(1, string.Format("{0}={1}", keyValue.ID, keyValue));
      }
    }

    #endregion

    #region IRCControlIFInjectionInfo Members

    public void PresetInjectionInfo(IRCInjectionInfo injectInfo)
    {
      // Only logs each injector's current and next injection. Injection must be non-null for every
      // injector, or the logging throws. PerformInjection calls this before it stores anything.
      for (var i = 0; i < injectInfo.Injectors.Length; i++)
      {
        Debug.Log(1, $"Injectors[{i}].InjectorTypeID={injectInfo.Injectors[i].InjectorTypeID}");
        Debug.Log(1, $"Injectors[{i}].Injection.InjectionVial={injectInfo.Injectors[i].Injection.InjectionVial}");
        Debug.Log(1, $"Injectors[{i}].Injection.InjectionVolume={injectInfo.Injectors[i].Injection.InjectionVolume}");
        Debug.Log(1, $"Injectors[{i}].Injection.OnSampleIDMismatch={injectInfo.Injectors[i].Injection.OnSampleIDMismatch}");
        Debug.Log(1, $"Injectors[{i}].Injection.SampleID={injectInfo.Injectors[i].Injection.SampleID}");
        if (injectInfo.Injectors[i].NextInjection != null)
        {
          Debug.Log(1, $"Injectors[{i}].NextInjection.VolumeSpecified={injectInfo.Injectors[i].NextInjection.VolumeSpecified}");
          Debug.Log(1, $"Injectors[{i}].NextInjection.NextInjectionVial={injectInfo.Injectors[i].NextInjection.InjectionVial}");
          Debug.Log(1, $"Injectors[{i}].NextInjection.NextInjectionVolume={injectInfo.Injectors[i].NextInjection.InjectionVolume}");
          Debug.Log(1, $"Injectors[{i}].NextInjection.OnSampleIDMismatch={injectInfo.Injectors[i].NextInjection.OnSampleIDMismatch}");
          Debug.Log(1, $"Injectors[{i}].NextInjection.SampleID={injectInfo.Injectors[i].NextInjection.SampleID}");
          Debug.Log(1, $"Injectors[{i}].NextInjection.VolumeSpecified={injectInfo.Injectors[i].NextInjection.VolumeSpecified}");
        }
      }
    }

    public bool IsPresetInjectionInfoComplete()
    {
      Debug.Log(1, string.Empty);
      // Always reports incomplete.
      return false;
    }
    #endregion

    #region IRCControlIFAutoConfig Members

    public List<InstrumentDetector> GetDetectors()
    {
      return null;
    }

    public List<TTEditor.InstrumentMsbDevice> GetMsbDevices()
    {
      List<TTEditor.InstrumentMsbDevice> instrumentMsbDevices = new List<TTEditor.InstrumentMsbDevice>();
      // Copies every configured MSB device from the live configuration into a time-table editor
      // entry, with the index as text and the Default configuration type.
      foreach (InstrumentMsbDevice deviceInfo in configDataObject.Instrument.MsbDevices)
      {
        TTEditor.InstrumentMsbDevice device = new TTEditor.InstrumentMsbDevice()
        {
          Index = deviceInfo.Index.ToString(),
          Description = deviceInfo.Description,
          Name = deviceInfo.Name,
          Type = deviceInfo.Type,
          Volume = deviceInfo.Volume,
          ConfigurationType = TTEditor.InstrumentMsbDevice.MsbDeviceType.Default
        };

        instrumentMsbDevices.Add(device);
      }
      return instrumentMsbDevices;
    }

    public void SetConnectionInfo(IRCConnectionInfo connectionInfo)
    {
      Debug.Log(1, string.Empty);
      // Replaces the connection info on the live configuration with a USB connection whose address
      // is fixed to "USB".
      configDataObject.ConnectionInfo = new USBConnectionInfo(connectionInfo) { Address = "USB" };
    }

    public bool IsAutoConfigResolutionNeeded(string[] deviceId, string[] autoConfigSettings)
    {
      Debug.Log(1, string.Empty);
      // Never asks the host for auto-config resolution.
      return false;
    }
    #endregion

    #region IRCControlIFExtendRun Members

    public void ExtendRun(double extendTime)
    {
      // The extension time is ignored.
      Debug.Log(1, string.Empty);
    }
    #endregion

    #region IRCControlIFPostSequencePhase Members

    /// <summary>
    /// The post-sequence phase is allowed only after the pre-sequence phase completed. Initializing
    /// is overwritten by Initialized within the same locked block.
    /// </summary>
    public void InitializeDeviceForPostSequencePhase()
    {
      Debug.Log(1, string.Empty);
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

    public bool IsDeviceInitializedForPostSequencePhase()
    {
      bool result;
      lock (DataObjectLock)
      {
        result = postSequencePhase == SequencePhase.Initialized;
      }

      Debug.Log(1, $"DeviceNum={DeviceNum}, {result}");
      return result;
    }

    public bool IsPostSequencePhaseComplete()
    {
      bool result;
      lock (DataObjectLock)
      {
        result = postSequencePhase == SequencePhase.Completed;
      }

      Debug.Log(1, $"DeviceNum={DeviceNum}, {result}");
      return result;
    }

    /// <summary>
    /// Requires post Initialized and pre Completed. Completing the post phase also resets the pre
    /// phase to Unused, which ends IsInSequencePhase and lets the next pre phase start.
    /// </summary>
    public void PerformPostSequencePhase()
    {
      Debug.Log(1, string.Empty);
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
    #endregion

    #region IRCControlIFPreSequencePhase Members

    /// <summary>
    /// A new pre phase may start when the post phase is Unused or Completed, and Completed is reset
    /// to Unused here. Full cycle: pre Initialized, pre Completed, post Initialized, then post
    /// Completed with pre back to Unused.
    /// </summary>
    public void InitializeDeviceForPreSequencePhase()
    {
      Debug.Log(1, string.Empty);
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

    public bool IsDeviceInitializedForPreSequencePhase()
    {
      bool result;
      lock (DataObjectLock)
      {
        result = preSequencePhase == SequencePhase.Initialized;
      }

      Debug.Log(1, $"DeviceNum={DeviceNum}, {result}");
      return result;
    }

    public bool IsPreSequencePhaseComplete()
    {
      bool result;
      lock (DataObjectLock)
      {
        result = preSequencePhase == SequencePhase.Completed;
      }

      Debug.Log(1, $"DeviceNum={DeviceNum}, {result}");
      return result;
    }

    /// <summary>
    /// Requires pre Initialized and a post phase that is Unused or Completed; any other combination
    /// throws "illegal call sequence."
    /// </summary>
    public void PerformPreSequencePhase()
    {
      Debug.Log(1, string.Empty);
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
            break;
          default:
            throw new RCFatalException("illegal call sequence.");
        }

        preSequencePhase = SequencePhase.Starting;
        preSequencePhase = SequencePhase.Completed;
      }
    }

    #endregion

    #region IRCControlIFRunStates Members

    public void AbortRun()
    {
      Debug.Log(1, $"DeviceNum={DeviceNum}");
      string errorText = string.Empty;
      // Releases any injection block left by a pending download before aborting.
      downloadSettingsComplete.Set();
      // Requires the control device; any abort text it returns is logged at INFO.
      eluentPMControlDevice.AbortRun(LogExecutionType.RunningEngine, ref errorText);
      RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, errorText, errorText);
      lock (DataObjectLock)
      {
        aborted = true;
      }

      // Requests IDLE and sets READYNOW; the run-state thread publishes IDLE shortly afterwards.
      SetupIdleAndReady();
      IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
      IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
      errorText = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.RunAborted, ExecutionState.succeeded, instrumentList, solutionList);
      RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, errorText, errorText);
      Debug.Log(1, "end");
    }

    public void InitializeDeviceForRun(IRCInitializeDeviceFlags flags)
    {
      Debug.Log(1, $"DeviceNum={DeviceNum}, flags.BaselineCheck={flags.BaselineCheck}, flags.Preview={flags.Preview}, flags.Shutdown={flags.Shutdown}");
      try
      {
        // Resets all per-run state: the flags, both stored injections, the post-time result and
        // both events. SetVolume therefore waits for fresh injection data, and IsDeviceRunComplete
        // starts from a clean state.
        runStarted = false;
        aborted = false;
        turnOffComponents = false;
        currentSampleInjectionType = null;
        nextSampleInjectionType = null;
        // A pending download no longer blocks injection readiness.
        downloadSettingsComplete.Set();
        turnOffComponentsPerformed.Reset();
        eluentPMControlDevice?.InitializeDeviceForRun();
        isInjectionInformationSet.Reset();
        isPostTimeComplete = false;
        RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_NOPROBLEM);
        // NOTREADY until IsDeviceInitializedForRun sees the published INITIALIZING state and
        // switches to READYNOW.
        RaiseSetDeviceReadyState(EDeviceReadyStates.RCCONTROLDEVICEREADYSTATE_NOTREADY);
        RequestRunStateChange(EDeviceRunStates.RCCONTROLDEVICERUNSTATE_INITIALIZING);
      }
      catch (Exception ex)
      {
        Debug.LogError(1, ex.Message);
        throw;
      }
    }

    public void PerformInjection(IRCInjectionInfo injectInfo)
    {
      Debug.Log(1, string.Empty);
      try
      {
        PresetInjectionInfo(injectInfo);
        bool localAborted;
        lock (DataObjectLock)
        {
          localAborted = aborted;
        }

        // More than one injector is logged as FATAL, which sets PROBLEM and requests turn-off, but
        // processing continues with the first injector.
        if (injectInfo.Injectors.Length > 1)
        {
          var instrumentList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
          IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
          string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.MultipleInjectorsNotSupported, ExecutionState.failed, instrumentList, solutionList);
          RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, message, message);
        }

        if (injectInfo.Injectors[0].Injection != null)
        {
          Debug.Log(1, $"Current Injection: InjectorTypeID={injectInfo.Injectors[0].InjectorTypeID}, InjectionVial={injectInfo.Injectors[0].Injection.InjectionVial}, InjectionVolume={injectInfo.Injectors[0].Injection.InjectionVolume}, OnSampleIDMismatch={injectInfo.Injectors[0].Injection.OnSampleIDMismatch}, SampleID={injectInfo.Injectors[0].Injection.SampleID}, VolumeSpecified={injectInfo.Injectors[0].Injection.VolumeSpecified}");
          // EXTERNAL injections are not stored and do not signal isInjectionInformationSet.
          if (injectInfo.Injectors[0].InjectorTypeID != "EXTERNAL")
          {
            currentSampleInjectionType = RCInjectionType.CreateNewFrom(injectInfo.Injectors[0].Injection);
            // Volumes are divided by 1000 before they are stored: an InjectionVolume of 20 is
            // stored as 0.02, which SetVolume later writes as "0.02".
            currentSampleInjectionType.InjectionVolume = currentSampleInjectionType.InjectionVolume / 1000;
            isInjectionInformationSet.Set();
          }
        }

        if (injectInfo.Injectors[0].NextInjection != null)
        {
          Debug.Log(1, $"Next    Injection: InjectorTypeID={injectInfo.Injectors[0].InjectorTypeID}, InjectionVial={injectInfo.Injectors[0].NextInjection.InjectionVial}, InjectionVolume={injectInfo.Injectors[0].NextInjection.InjectionVolume}, OnSampleIDMismatch={injectInfo.Injectors[0].NextInjection.OnSampleIDMismatch}, SampleID={injectInfo.Injectors[0].NextInjection.SampleID}, VolumeSpecified={injectInfo.Injectors[0].NextInjection.VolumeSpecified}");
          if (injectInfo.Injectors[0].InjectorTypeID != "EXTERNAL")
          {
            nextSampleInjectionType = RCInjectionType.CreateNewFrom(injectInfo.Injectors[0].NextInjection);
            nextSampleInjectionType.InjectionVolume = nextSampleInjectionType.InjectionVolume / 1000;
          }
        }

        // The run starts here unless the published state is PREPARINGRUN or the injector is
        // EXTERNAL. In those cases RunHasBeenTriggered starts it when the state is INITIALIZING.
        if ((BasicState.RunState != EDeviceRunStates.RCCONTROLDEVICERUNSTATE_PREPARINGRUN) && (injectInfo.Injectors[0].InjectorTypeID != "EXTERNAL"))
        {
          // RUNNING is requested before StartRun, which requests it again after starting the
          // device.
          RequestRunStateChange(EDeviceRunStates.RCCONTROLDEVICERUNSTATE_RUNNING);
          if (!localAborted)
          {
            IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
            IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.InjectionStarted, ExecutionState.succeeded, instrumentList, solutionList);
            RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, errorMessage, errorMessage);
          }

          StartRun();
        }
      }
      catch (Exception ex)
      {
        Debug.LogError(1, ex.Message);
        throw;
      }

      Debug.Log(1, "end");
    }

    public void SystemIsReadyForRun()
    {
      Debug.Log(1, string.Empty);
    }

    public bool IsDeviceRunComplete()
    {
      // Snapshots the published state, the flags and the method first; the published run state
      // lags requests by up to 500 ms.
      BasicState basicState = BasicState;
      bool localAborted;
      bool localIsPostTimeComplete;
      MethodDataObject methodDataObjectCopy = MethodDataObject;
      lock (DataObjectLock)
      {
        localAborted = aborted;
        localIsPostTimeComplete = isPostTimeComplete;
      }

      bool deviceRunComplete;
      // Per state: RUNPOSTREP completes once the post time has passed, and then ends the post run.
      // IDLE is complete. INITIALIZING and PREPARINGRUN complete only when aborted. RUNNING
      // completes when aborted or, with post time, when the cached post-time flag is set. Any
      // other state counts as complete.
      switch (basicState.RunState)
      {
        case EDeviceRunStates.RCCONTROLDEVICERUNSTATE_RUNPOSTREP:
          localIsPostTimeComplete = IsPostRunComplete();
          deviceRunComplete = localIsPostTimeComplete;
          lock (DataObjectLock)
          {
            isPostTimeComplete = localIsPostTimeComplete;
          }

          break;
        case EDeviceRunStates.RCCONTROLDEVICERUNSTATE_IDLE:
          deviceRunComplete = true;
          break;
        case EDeviceRunStates.RCCONTROLDEVICERUNSTATE_INITIALIZING:
        case EDeviceRunStates.RCCONTROLDEVICERUNSTATE_PREPARINGRUN:
          deviceRunComplete = localAborted;
          break;
        case EDeviceRunStates.RCCONTROLDEVICERUNSTATE_RUNNING:
          deviceRunComplete = localAborted;
          if (!deviceRunComplete && methodDataObjectCopy.UsePostTime)
          {
            deviceRunComplete = localIsPostTimeComplete;
          }

          break;
        default:
          deviceRunComplete = true;
          break;
      }

      if (deviceRunComplete)
      {
        // Even a finished run also waits for the device to report idle.
        deviceRunComplete = eluentPMControlDevice.IsEluentPMIdle();
      }

      // Every true result puts the device into idle mode and, unless aborted, logs run complete; a
      // host that polls again after true repeats these steps.
      if (deviceRunComplete)
      {
        SetupIdleMode();
        SetupIdleAndReady();
        if (!localAborted)
        {
          var instrumentList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
          IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
          string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.RunComplete, ExecutionState.succeeded, instrumentList, solutionList);
          RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, errorMessage, errorMessage);
        }
      }

      Debug.Log(1, $"DeviceNum={DeviceNum}, {deviceRunComplete}");
      return deviceRunComplete;
    }

    private bool IsPostRunComplete()
    {
      Debug.Log(1, string.Empty);
      MethodDataObject methodDataObjectCopy = MethodDataObject;
      // Outside RUNPOSTREP this reports complete without calling EndPostRun.
      if (BasicState.RunState != EDeviceRunStates.RCCONTROLDEVICERUNSTATE_RUNPOSTREP)
      {
        Debug.Log(1, $"DeviceNum={DeviceNum}, true");
        return true;
      }

      bool postRunComplete;
      lock (DataObjectLock)
      {
        // An abort, or a method without post time, ends the post run at once.
        postRunComplete = aborted || !methodDataObjectCopy.UsePostTime;
        // PostTime is treated as minutes: PostTime 2.5 puts the end 150 s after postRunStartTime,
        // and from then on the post run counts as complete.
        DateTime postRunEndTime = postRunStartTime.AddSeconds(methodDataObjectCopy.PostTime * 60);
        if (!postRunComplete && (postRunEndTime <= DateTime.UtcNow))
        {
          postRunComplete = true;
        }
      }

      if (!postRunComplete)
      {
        Debug.Log(1, $"DeviceNum={DeviceNum}, false");
        return false;
      }

      // EndPostRun returns to idle, so the next call sees a state other than RUNPOSTREP.
      EndPostRun();
      Debug.Log(1, $"DeviceNum={DeviceNum}, true");
      return true;
    }

    private bool IsInSequencePhase()
    {
      // A sequence phase lasts from the first pre-phase initialization until the post phase
      // completes; IsDirectControlAllowed refuses direct control during that span.
      var isInSequencePhase = preSequencePhase != SequencePhase.Unused;
      if (isInSequencePhase)
      {
        isInSequencePhase = postSequencePhase != SequencePhase.Completed;
      }

      Debug.Log(1, $"DeviceNum={DeviceNum}, {isInSequencePhase}");
      return isInSequencePhase;
    }
    #endregion

    #region IRCControlIFTerminateDevice Members

    public void TerminateDevice()
    {
      Debug.Log(1,String.Empty);
      lock (ThreadStateUpdateLock)
      {
        // The run-state thread sees the flag on its next pass, within about 500 ms, and exits.
        stopProcessRunStateThread = true;
      }

      CloseDevice();
      // After closing, the host is told ready, no problem, not connected and idle. These states
      // are raised directly, not through the run-state thread.
      RaiseSetDeviceReadyState(EDeviceReadyStates.RCCONTROLDEVICEREADYSTATE_READYNOW);
      RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_NOPROBLEM);
      RaiseSetDeviceConnectionState(EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_NOTCONNECTED);
      RaiseSetDeviceRunState(EDeviceRunStates.RCCONTROLDEVICERUNSTATE_IDLE);
      IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
      IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
      var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.DeviceTerminated, ExecutionState.succeeded, instrumentList, solutionList);
      RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, message, message);
    }
    #endregion

    public void StartRun()
    {
      Debug.Log(1, $"DeviceNum={DeviceNum}");

      bool localAborted;
      lock (DataObjectLock)
      {
        localAborted = aborted;
      }
      // Local start time, used for the elapsed run time in the status.
      startOfRun = DateTime.Now;

      // Requires the control device.
      eluentPMControlDevice.StartRun();
      lock (DataObjectLock)
      {
        runStarted = true;
      }
      RequestRunStateChange(EDeviceRunStates.RCCONTROLDEVICERUNSTATE_RUNNING);
      if (!localAborted)
      {
        IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
        IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
        string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.RunStarted, ExecutionState.succeeded, instrumentList, solutionList);
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, errorMessage, errorMessage);
      }
    }

    public void AcquisitionIsComplete()
    {
      Debug.Log(1, $"DeviceNum={DeviceNum}");
      // The device is told first; then the completion is logged, and StartPostRun moves to post
      // run or idle.
      eluentPMControlDevice.AcquisitionIsComplete();
      bool localAborted;
      lock (DataObjectLock)
      {
        localAborted = aborted;
      }

      if (!localAborted)
      {
        var instrumentList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
        IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
        string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.AcquisitionComplete, ExecutionState.succeeded, instrumentList, solutionList);
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, errorMessage, errorMessage);
      }

      StartPostRun();
      // A REQUEST_ABORT earlier in the run left turnOffComponents set. It becomes a FATAL log
      // here, which sets PROBLEM and requests turn-off of all components.
      if (turnOffComponents)
      {
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, "Abort Sequence", "Abort Sequence");
      }
    }

    public void RunHasBeenTriggered()
    {
      Debug.Log(1, string.Empty);
      BasicState basicState = BasicState;

      bool localRunStarted;
      lock (DataObjectLock)
      {
        localRunStarted = runStarted;
      }

      // Starts the run once, and only from the published INITIALIZING state; this covers runs that
      // PerformInjection did not start.
      if (!localRunStarted && (basicState.RunState == EDeviceRunStates.RCCONTROLDEVICERUNSTATE_INITIALIZING))
      {
        StartRun();
      }
    }

    public void SetDeviceActivityState(ERCDeviceActivityState activityState)
    {
      Debug.Log(1, string.Empty);
    }

    public void SetDeviceRuntime(double deviceRuntime)
    {
      Debug.Log(1, $"deviceRuntime={deviceRuntime}");
      // Stored in seconds; 99999 or more is shown as infinite run time.
      DeviceRunTimeInSeconds = deviceRuntime;
    }

    public void TurnOffComponents(bool abortRun, DirectCommand directCommand)
    {
      Debug.Log(1, string.Empty);
      var basicState = BasicState;
      var statusPluginType = PlugIn.StatusPlugIn.StatusPluginType.All;
      // Does nothing unless connected. Parameter ID 1 selects the status plug-in type and defaults
      // to All; when several ID 1 parameters are present, the last one wins.
      if (basicState.ConnectionState == EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_CONNECTED)
      {
        foreach (CommandParam commandParam in directCommand.Params)
        {
          if (commandParam.ID == 1)
          {
            statusPluginType = (PlugIn.StatusPlugIn.StatusPluginType)commandParam.Value;
          }
        }

        Debug.Log(1, "statusPluginType=" + statusPluginType);

        // Only EluentPMStatusUI stops this device and signals turnOffComponentsPerformed. Every
        // other known type, including All, is ignored here, and an unknown value throws
        // ArgumentOutOfRangeException.
        switch (statusPluginType)
        {
          case PlugIn.StatusPlugIn.StatusPluginType.All:
          case PlugIn.StatusPlugIn.StatusPluginType.FlamingoStatusUI:
          case PlugIn.StatusPlugIn.StatusPluginType.PumpsAndInjectors:
          case PlugIn.StatusPlugIn.StatusPluginType.ColumnOvensAndColumns:
          case PlugIn.StatusPlugIn.StatusPluginType.Detectors:
          case PlugIn.StatusPlugIn.StatusPluginType.AllOtherModules:
          case PlugIn.StatusPlugIn.StatusPluginType.MsbDevices:
          case PlugIn.StatusPlugIn.StatusPluginType.AliasStatusUI:
          case PlugIn.StatusPlugIn.StatusPluginType.UVVISStatusUI:
            break;

          case PlugIn.StatusPlugIn.StatusPluginType.EluentPMStatusUI:
          {
            turnOffComponentsPerformed.Set();
            StopEluentPM();
          }
            break;

          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    private bool CanStop(int index)
    {
      Debug.Log(1, string.Empty);
      // The index must be a valid slot in ICMSBStatusList; only Fill mode blocks a stop.
      if (SafeStatusDataObject.ICMSBStatusList[index].DosinoControlMode== DosinoDataSource.ControlModeEnum.Fill)
      {
        return false;
      }
      return true;
    }

    private void DownloadSettingsAsync()
    {
      Debug.Log(1, string.Empty);
      // Clears the error state, sends the method to the device through SetupMethod, then releases
      // downloadSettingsComplete. If SetupMethod throws, the faulted-task continuation in
      // DownloadSettings sets the event and logs the failure instead.
      RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_NOPROBLEM);
      SetupMethod();
      downloadSettingsComplete.Set();
      IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
      IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
      string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.LoadMethod, ExecutionState.succeeded, instrumentList, solutionList);
      RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, errorMessage, errorMessage);
      Debug.Log(1, "end");
    }

    private void EndPostRun()
    {
      Debug.Log(1, string.Empty);
      bool localAborted;
      lock (DataObjectLock)
      {
        localAborted = aborted;
      }

      if (!localAborted)
      {
        IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
        IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
        // The post-run-complete message is built with the succeeded execution state and logged as
        // INFO.
        string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.PostRunComplete, ExecutionState.succeeded, instrumentList, solutionList);
        RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, errorMessage, errorMessage);
      }

      // Requests IDLE and READYNOW, then clears runStarted and the post-run start time, so
      // GetElapsedRuntimeSecs reports 0 again.
      SetupIdleAndReady();
      lock (DataObjectLock)
      {
        runStarted = false;
        postRunStartTime = DateTime.MinValue;
      }
    }

    /// <summary>
    /// This method update configuration that read from instrument
    /// </summary>
    private void UpdateConfigurationFromInstrument()
    {
      Debug.Log(1, string.Empty);
      bool configDataObjectChanged;

      var anyChanges = false;
      lock (configurationObjectLock)
      {
        // The firmware revision is read from the device under configurationObjectLock and compared
        // with the stored one.
        var newChange = eluentPMControlDevice.GetProgramVersion(-1);
        configDataObjectChanged = configDataObject.FirmwareRevision != newChange;
        configDataObject.FirmwareRevision = newChange;
      }

      // get current serial number of all msb devices
      foreach (var device in configDataObject.Instrument.MsbDevices)
      {
        var msbSerial = eluentPMControlDevice.GetMSBDeviceSerial(device.DeviceId, device.Index);
        // An empty serial leaves the stored serial unchanged; a different non-empty serial counts
        // as a change.
        if (msbSerial != string.Empty)
        {
          if (device.Serial != msbSerial)
          {
            if (!anyChanges)
            {
              anyChanges = true;
            }
          }

          device.Serial = msbSerial;
        }
      }

      if (anyChanges || configDataObjectChanged)
      {
        // Sends the full configuration XML to the host once, however many fields changed.
        ConfigProviderChanged();
      }
    }

    /// <summary>
    /// This method create thread to update control mode of Dosino
    /// </summary>
    /// <param name="index">DosinoIncdex</param>
    /// <param name="state">Dosino control mode</param>
    private void UpdateDosinoControlModeState(int index, DosinoDataSource.ControlModeEnum state)
    {
      Debug.Log(1, string.Empty);
      // Writes through the shared status object on a thread-pool thread. A bad index or other
      // failure is only logged, and several queued writes to one slot can land in any order.
      ThreadPool.QueueUserWorkItem(delegate
      {
        if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "UpdateDosinoControlModeState";
        try
        {
          SafeStatusDataObject.ICMSBStatusList[index].DosinoControlMode = state;
        }
        catch (Exception ex)
        {
          Debug.LogErrorFormat(1, "{0}", ex);
        }
      });
    }

    /// <summary>
    /// This method create thread to update status of Dosino
    /// </summary>
    /// <param name="e">Event Argument</param>
    private void UpdateDosinoState(IcStateChangedEventArgs e)
    {
      Debug.Log(1, string.Empty);
      ThreadPool.QueueUserWorkItem(delegate
      {
        if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "UpdateDosinoState";
        try
        {
          int index = e.Index;
          // Stores the raw DeviceState value as an int.
          SafeStatusDataObject.ICMSBStatusList[index].DosinoStatus = (int)e.State;
        }
        catch (Exception ex)
        {
          Debug.LogErrorFormat(1, "{0}", ex);
        }
      });
    }

    /// <summary>
    /// This method update status data that changed by HW driver
    /// </summary>
    /// <param name="e">Event Argument</param>
    private void UpdateDosinoStatusData(DosinoStatusChangedEventArgs e)
    {
      Debug.Log(1, "DeviceId=" + e.DeviceId + ", " + "Index=" + e.Index + ", " + "ItemId=" + e.ItemId + ", " + "Type=" + e.Type + ", " + "Value=" + e.Value);

      try
      {
        var intValue = 0;
        var doubleValue = 0.0;
        var stringValue = string.Empty;

        // Integer and float values are parsed after Misc.ReplaceDecimalPoint, and a failed parse
        // leaves 0. String values are kept as text. Other types leave all three defaults.
        switch (e.Type)
        {
          case ItemValueType.Integer:
            int.TryParse(Misc.ReplaceDecimalPoint(e.Value.ToString()), out intValue);
            break;
          case ItemValueType.Float:
            double.TryParse(Misc.ReplaceDecimalPoint(e.Value.ToString()), out doubleValue);
            break;
          case ItemValueType.String:
            stringValue = e.Value.ToString();
            break;
        }

        // A reply matching the pending request releases Wait: the request must name a Dosino
        // property, no device property, and the same item and index.
        if (mStatusRequest != null && mStatusRequest.DosinoProperty != DosinoPropertyEnum.Unknown &&
         mStatusRequest.DeviceProperty == DeviceProperty.Unknown &&
         mStatusRequest.DosinoProperty == e.ItemId &&
         mStatusRequest.Index == e.Index)
        {
          Debug.Log(1, "Wait for Status ready - mWait.Set");
          mWait.Set();
        }

        switch (e.ItemId)
        {
          case DosinoPropertyEnum.CylinderVolume:
            SafeStatusDataObject.ICMSBStatusList[e.Index].CylinderVolume = intValue.ToString();
            break;

          case DosinoPropertyEnum.Volume:
            SafeStatusDataObject.ICMSBStatusList[e.Index].DosedVolume = doubleValue;
            break;

          case DosinoPropertyEnum.DosingRate:
            SafeStatusDataObject.ICMSBStatusList[e.Index].DosingRate = doubleValue;
            break;

          case DosinoPropertyEnum.CockPosition:
            var cockPosition = string.Empty;
            // Cock positions of 0 or less are shown as empty text.
            if (intValue > 0)
            {
              cockPosition = intValue.ToString();
            }

            SafeStatusDataObject.ICMSBStatusList[e.Index].CockPosition = cockPosition;
            break;

          case DosinoPropertyEnum.PistonPosition:
            SafeStatusDataObject.ICMSBStatusList[e.Index].PistonPosition = intValue;
            break;

          case DosinoPropertyEnum.SerialNumber:
            SafeStatusDataObject.ICMSBStatusList[e.Index].SerialNumber = stringValue;
            break;

          case DosinoPropertyEnum.Status:
            // The status is cast from the raw value, not from the parsed int.
            SafeStatusDataObject.ICMSBStatusList[e.Index].DosinoStatus = (int)e.Value;
            break;
        }
      }
      catch (Exception ex)
      {
        RCFatalException rcex = new RCFatalException($"UpdateStatusData failed. Exception ({ex.GetType()}) {ex}", ex);

        Debug.LogError(1, rcex.Message);

        throw rcex;
      }
    }

    private void UpdateSensorState(string value)
    {
      try
      {
        // Null or empty input is ignored. A non-numeric value makes GetBytes return null, and the
        // indexing below then throws, which the catch only logs.
        if (string.IsNullOrEmpty(value))
        {
          return;
        }

        BitArray inputValues = GetBytes(value);
        // Bits 4 and 5 map to EluentPMStatusList slots 0 and 1, with a set bit giving 1. Bits 6
        // and 7 map to slots 2 and 3 inverted, with a clear bit giving 1. Example: "16" sets only
        // bit 4, giving slot values 1, 0, 1, 1.
        for (int i = 4; i <= 7; i++)
        {
          switch (i)
          {
            case 4:
            case 5:
              SafeStatusDataObject.EluentPMStatusList[i - 4].SensorStatus = inputValues[i] ? 1 : 0;
              break;
            case 6:
            case 7:
              SafeStatusDataObject.EluentPMStatusList[i - 4].SensorStatus = (inputValues[i] == false) ? 1 : 0;
              break;
          }
        }
      }
      catch (Exception ex)
      {
        Debug.LogErrorFormat(1, "{0}", ex);
      }
    }

    /// <summary>
    /// This method update status data that changed by HW driver
    /// </summary>
    /// <param name="e">Event Argument</param>
    private void UpdateStatusData(IcStatusChangedEventArgs e)
    {
      Debug.Log(3, "Index=" + e.Index + "," +
        "ConnectionType=" + e.ConnectionType + "," +
        "DeviceId=" + e.DeviceId + "," +
        "InstrumentId=" + e.InstrumentId + "," +
        "ItemId=" + e.ItemId + "," +
        "Type=" + e.Type + "," +
        "Value=" + e.Value);

      try
      {
        int intValue = 0;
        double doubleValue = 0;

        // Same parsing rules as UpdateDosinoStatusData, except string values are not kept; string
        // items use e.Value.ToString() directly below.
        switch (e.Type)
        {
          case ItemValueType.Integer:
            int.TryParse(Misc.ReplaceDecimalPoint(e.Value.ToString()), out intValue);
            break;
          case ItemValueType.Float:
            double.TryParse(Misc.ReplaceDecimalPoint(e.Value.ToString()), out doubleValue);
            break;
          case ItemValueType.String:
            break;
        }

          // A reply matching a pending device-property request clears mStatusRequest and releases
          // Wait.
          if (mStatusRequest != null && mStatusRequest.DosinoProperty == DosinoPropertyEnum.Unknown &&
          mStatusRequest.DeviceProperty != DeviceProperty.Unknown &&
          mStatusRequest.DeviceProperty == e.ItemId &&
          mStatusRequest.Index == e.Index)
        {
          Debug.Log(1, "Wait for Status ready - mWait.Set");
          mStatusRequest = null;
          mWait.Set();
        }

        switch (e.ItemId)
        {
          case DeviceProperty.LeakAlarm:
            // On raises PROBLEM and Off clears it to NOPROBLEM. Any other value throws and is
            // rethrown as RCFatalException, which the queued caller only logs.
            switch ((LeakAlarmValue)e.Value)
            {
              case LeakAlarmValue.On:
                this.ReportLeakAlarm();
                break;
              case LeakAlarmValue.Off:
                this.ReportLeakAlarmResetToIdle();
                break;
              default:
                throw new ArgumentOutOfRangeException("alarm");
            }
            break;
          case DeviceProperty.RemoteBoxInputs:
            // Remote-box inputs and outputs are taken only for index 0, and the inputs also drive
            // the four sensor states through UpdateSensorState.
            if (e.Index == 0)
            {
              UpdateSensorState(e.Value.ToString());
              SafeStatusDataObject.ICMSBStatusList[e.Index].InputSignal = e.Value.ToString();
            }
            break;
          case DeviceProperty.RemoteBoxOutputs:
            if (e.Index == 0)
            {
              SafeStatusDataObject.ICMSBStatusList[e.Index].OutputSignal = e.Value.ToString();
            }
            break;
          case DeviceProperty.BuretCockPos:
            // Buret and eluent-production items are one-based: index 1 updates list slot 0, and
            // index 0 is ignored.
            if (e.Index > 0)
            {
              SafeStatusDataObject.ICMSBStatusList[e.Index - 1].CockPosition = intValue.ToString();
            }
            break;
          case DeviceProperty.BuretActualVolume:
            if (e.Index > 0)
            {
              SafeStatusDataObject.ICMSBStatusList[e.Index - 1].DosedVolume = doubleValue;
            }
            break;
          case DeviceProperty.BuretPistonPos:
            if (e.Index > 0)
            {
              SafeStatusDataObject.ICMSBStatusList[e.Index - 1].PistonPosition = intValue;
            }
            break;
          case DeviceProperty.EluentProductionModuleDosingDevice:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].DosingDevice = e.Value.ToString();
            }
            break;
          case DeviceProperty.EluentProductionModuleEluentVolume:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].EluentVolume = doubleValue;
            }
            break;
          case DeviceProperty.EluentProductionModuleEjectedVolume:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].EjectedVolume = doubleValue;
            }
            break;
          case DeviceProperty.EluentProductionModulePort:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].Port = intValue;
            }
            break;
          case DeviceProperty.EluentProductionModuleSensorStatus:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].SensorStatus = intValue;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateAspirateConcentrate:
            if (e.Index > 0)
            {
              // Each state item overwrites the slot's State with the matching value, so the last
              // item received wins.
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.AspirateConcentrate;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateAspirateEluent:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.AspirateEluent;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateAspiratingFirstwater:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.AspiratingFirstWater;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateAspiratingMainWater:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.AspiratingMainWater;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateDoseEluent:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.DoseEluent;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateEjecting:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.Ejecting;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateExecutingWaitingTime:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.ExecutingWaitingTime;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateIdle:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.Idle;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateWait2Sec:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.Wait2Sec;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateWait5Sec:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.Wait5Sec;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateWait5SecMixingConcentrate:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.Wait5SecMixingConcentrate;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateWait5SecMixingEluent:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.Wait5SecMixingEluent;
            }
            break;
          case DeviceProperty.EluentProductionModuleStateError:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].State = RunTimeEluentPMStatusHelper.EluentPMState.Error;
            }
            break;
          case DeviceProperty.EluentProductionModuleMonitoringActionCancelDetermination:
            if (e.Index > 0)
            {
              // Monitoring-action items work the same way on MonitoringAction: the last one
              // received wins.
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].MonitoringAction = RunTimeEluentPMStatusHelper.EluentPMMonitoringAction.CancelDetermination;
            }
            break;
          case DeviceProperty.EluentProductionModuleMonitoringActionDisplayMessage:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].MonitoringAction = RunTimeEluentPMStatusHelper.EluentPMMonitoringAction.DisplayMessage;
            }
            break;
          case DeviceProperty.EluentProductionModuleMonitoringActionFinishDetermination:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].MonitoringAction = RunTimeEluentPMStatusHelper.EluentPMMonitoringAction.FinishDetermination;
            }
            break;
          case DeviceProperty.EluentProductionModuleMonitoringActionRecordMessage:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].MonitoringAction = RunTimeEluentPMStatusHelper.EluentPMMonitoringAction.RecordMessage;
            }
            break;
          case DeviceProperty.EluentProductionModuleProductionMode:
            if (e.Index > 0)
            {
              SafeStatusDataObject.EluentPMStatusList[e.Index - 1].ProductionMode = intValue;
            }
            break;

        }
      }
      catch (Exception ex)
      {
        RCFatalException rcex = new RCFatalException($"UpdateStatusData failed. Exception ({ex.GetType()}) {ex}", ex);

        Debug.LogError(1, rcex.Message);

        throw rcex;
      }
    }

    private void Wait(int milliseconds)
    {
      // Does not block once aborted. Because the event is reset first, only a signal after this
      // point releases the wait early; otherwise it returns after the timeout.
      if (aborted == false)
      {
        mWait.Reset();
        mWait.WaitOne(milliseconds, false);
      }
    }

    private void GetInitialDeviceStatus()
    {
      // Returns at once while not initialized, or when status was initialized and
      // IsStatusInitialized confirms the data. Otherwise the property requests are sent again on
      // every status poll until the cylinder volumes of all type "800" devices have arrived.
      var localStatusInitialized = StatusInitialized;
      if (localStatusInitialized)
      {
        localStatusInitialized = IsStatusInitialized();
      }

      if ((Initialized == false) || localStatusInitialized)
      {
        return;
      }

      Debug.Log(1, string.Empty);
      var localBasicState = BasicState;
      // Requests are sent only while connected; StatusInitialized is set at the end in either
      // case.
      if (localBasicState.ConnectionState == EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_CONNECTED)
      {
        var mStatusRequest = new StatusRequest();

        // Requires staticInstrumentConfiguration from SetConfigSettings.
        if (staticInstrumentConfiguration.MaxMsb > 0)
        {
          var localConfigDataObject = ConfigDataObject;

          if (localConfigDataObject?.Instrument != null)
          {
            // Only MSB devices whose Type is "800" are queried as Dosinos.
            var dos800Devices = localConfigDataObject.Instrument.MsbDevices.FindAll(
                                                                                     delegate (InstrumentMsbDevice device)
                                                                                     {
                                                                                       return device.Type == "800";
                                                                                     }
                                                                                    );
            //Dosinos
            foreach (var device in dos800Devices)
            {
              // Each request is queued on the thread pool and returns at once.
              RequestDosinoPropertyValue(device.Index, DosinoPropertyEnum.CylinderVolume);
              RequestDosinoPropertyValue(device.Index, DosinoPropertyEnum.Volume);
              RequestDosinoPropertyValue(device.Index, DosinoPropertyEnum.CockPosition);
              RequestDosinoPropertyValue(device.Index, DosinoPropertyEnum.PistonPosition);
              RequestDosinoPropertyValue(device.Index, DosinoPropertyEnum.Status);
              RequestDosinoPropertyValue(device.Index, DosinoPropertyEnum.SerialNumber);
              // The local request records the last property asked for, so a matching reply can
              // release Wait.
              mStatusRequest.DeviceProperty = DeviceProperty.Unknown;
              mStatusRequest.Index = device.Index;
              mStatusRequest.DosinoProperty = DosinoPropertyEnum.SerialNumber;
            }

            RequestPropertyValue(InstrumentID, ModuleDeviceID, 0, DeviceProperty.RemoteBoxAvailable);
            RequestPropertyValue(InstrumentID, ModuleDeviceID, 0, DeviceProperty.RemoteBoxInputs);
            RequestPropertyValue(InstrumentID, ModuleDeviceID, 0, DeviceProperty.RemoteBoxOutputs);
            // The remote-box outputs request replaces the Dosino request recorded in the loop.
            mStatusRequest.DosinoProperty = DosinoPropertyEnum.Unknown;
            mStatusRequest.Index = 0;
            mStatusRequest.DeviceProperty = DeviceProperty.RemoteBoxOutputs;
          }
        }

        Debug.Log(1, "Wait for Status ready - start");
        // The wait happens only when the recorded request names a Dosino property. A copy is then
        // stored in the field for the status handlers to match, and Wait blocks for up to 10 s.
        if (mStatusRequest.DosinoProperty != DosinoPropertyEnum.Unknown)
        {
          this.mStatusRequest = null;
          this.mStatusRequest = new StatusRequest()
          {
            DosinoProperty = mStatusRequest.DosinoProperty,
            DeviceProperty = mStatusRequest.DeviceProperty,
            Index = mStatusRequest.Index,
            SPProperty = mStatusRequest.SPProperty
          };

          Wait(10000);
        }
        Debug.Log(1, "Wait for Status ready - End");
      }
      StatusInitialized = true;
    }

    /// <summary>
    /// Checks if all the initial needed data was transferred
    /// </summary>
    /// <returns></returns>
    private bool IsStatusInitialized()
    {
      bool isInitialized = true;

      // Complete when there are no MSB slots or no instrument; otherwise every type "800" device
      // needs a non-empty CylinderVolume in its status slot.
      if (staticInstrumentConfiguration.MaxMsb > 0)
      {
        var localConfigDataObject = ConfigDataObject;
        if (localConfigDataObject?.Instrument == null)
        {
          return true;
        }

        var dos800Devices = localConfigDataObject.Instrument.MsbDevices.FindAll(
                                                                                 delegate (InstrumentMsbDevice device)
                                                                                 {
                                                                                   return device.Type == "800";
                                                                                 }
                                                                                );

        //Dosinos
        foreach (var device in dos800Devices)
        {
          if (string.IsNullOrEmpty(SafeStatusDataObject.ICMSBStatusList[device.Index].CylinderVolume))
          {
            return false;
          }
        }
      }

      return isInitialized;
    }

    private double GetRuntimeSecs()
    {
      double runtime = 0;
      Debug.Log(1, $"runtime={runtime}");
      return runtime;
    }

    private int GetElapsedRuntimeSecs()
    {
      var elapsed = 0;

      if (runStarted)
      {
        // Whole seconds since StartRun, rounded, so 89.6 s gives 90; 0 while no run is started.
        elapsed = (int)Math.Round((DateTime.Now - startOfRun).TotalSeconds);
      }

      Debug.Log(1, $"elapsed={elapsed}");
      return elapsed;
    }

    private bool IsDirectControlAllowed()
    {
      var inSequencePhase = IsInSequencePhase();
      var basicState = BasicState;
      // Direct control is allowed only outside a sequence phase, while connected, idle and ready
      // now.
      var result = !inSequencePhase &&
                   (basicState.ConnectionState == EDeviceConnectionStates.RCCONTROLDEVICECONNECTIONSTATE_CONNECTED) &&
                   (basicState.RunState == EDeviceRunStates.RCCONTROLDEVICERUNSTATE_IDLE) &&
                   (basicState.ReadyState == EDeviceReadyStates.RCCONTROLDEVICEREADYSTATE_READYNOW);

      Debug.Log(1, $"{result}");

      return result;
    }

    private void ProcessRunStateChanges()
    {
      Debug.Log(1, string.Empty);
      // Every ProcessRunStateSleepTime (500 ms) this reads the stop flag and the requested state
      // under ThreadStateUpdateLock and publishes the state. RaiseSetDeviceRunState ignores
      // repeats, so an unchanged request raises nothing, and of two requests within one interval
      // only the later is published.
      while (true)
      {
        bool localStopProcessRunStateThread;
        EDeviceRunStates localNewRunState;
        lock (ThreadStateUpdateLock)
        {
          localStopProcessRunStateThread = stopProcessRunStateThread;
        }

        if (localStopProcessRunStateThread)
        {
          return;
        }

        lock (ThreadStateUpdateLock)
        {
          localNewRunState = newRunState;
        }

        RaiseSetDeviceRunState(localNewRunState);
        Thread.Sleep(ProcessRunStateSleepTime);
      }
    }

    private void RaiseDeviceNotification(EDeviceNotification notificationType, String notificationData)
    {
      Debug.Log(1, string.Empty);
      System.Diagnostics.Trace.WriteLine($"Raise DeviceNotification (Type = {notificationType}, Data = {notificationData})");
      // Forwards the type, the data and DeviceNum to the custom event; the same text also goes to
      // the diagnostics trace.
      CustomDeviceNotification(notificationType, notificationData, DeviceNum);
    }

    private void RaiseErrorMessageState(EDeviceErrorStates errorState, string errorMessage)
    {
      // Empty messages are dropped without raising anything.
      if (string.IsNullOrEmpty(errorMessage))
      {
        return;
      }

      Debug.Log(1, errorMessage);
      System.Diagnostics.Trace.WriteLine(errorMessage);
      CustomErrorMessageState(errorState, DeviceNum, errorMessage);
    }

    private void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish, bool timeout = false)
    {
      Debug.Log(1, string.Empty);

      // A message that is empty in either language drops the whole log, including its state
      // effects: a FATAL without text neither sets PROBLEM nor turns components off.
      if (string.IsNullOrEmpty(errorMessageInLocalLanguage) || string.IsNullOrEmpty(errorMessageInEnglish))
      {
        return;
      }

      var traceString = $"Raise RaiseLogError (ErrorCode = {errorCode}, MessageEnglish = {errorMessageInEnglish})";
      switch (errorCode)
      {
        // FATAL sets PROBLEM and raises a turn-off request for all components. ERROR only sets
        // PROBLEM. REQUEST_ABORT marks turnOffComponents and requests RUNNING. The remaining
        // levels only write the debug log.
        case ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL:
          Debug.LogError(1, traceString);
          RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_PROBLEM);
          TurnOffComponents(timeout);
          break;
        case ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_ERROR:
          Debug.LogError(1, traceString);
          RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_PROBLEM);
          break;
        case ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_REQUEST_ABORT:
          turnOffComponents = true;
          RequestRunStateChange(EDeviceRunStates.RCCONTROLDEVICERUNSTATE_RUNNING);
          Debug.LogError(1, traceString);
          break;
        case ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_WARNING:
          Debug.LogWarning(1, traceString);
          break;
        case ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO:
          Debug.Log(1, traceString);
          break;
        case ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_STATUS:
          Debug.Log(1, traceString);
          break;
        case ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_UNKNOWN:
          Debug.Log(1, traceString);
          break;

        default:
          // NOERROR passes through and is still forwarded; any value not listed throws
          // ArgumentOutOfRangeException.
          if (errorCode == ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_NOERROR)
          {
            break;
          }
          throw new ArgumentOutOfRangeException(nameof(errorCode), errorCode, null);
      }

      Debug.Log(1, errorMessageInEnglish);
      System.Diagnostics.Trace.WriteLine(traceString);
      // The timeout flag is passed on to the host unchanged.
      CustomLogError(errorCode, errorMessageInLocalLanguage, errorMessageInEnglish, DeviceNum, timeout);
    }

    private void TurnOffComponents(bool timeout = false)
    {
      IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
      IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
      string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.RunAborting, ExecutionState.succeeded, instrumentList, solutionList);
      // The aborting notice goes to CustomLogError directly, not through RaiseLogError, so it does
      // not re-enter the FATAL handling that called this method.
      CustomLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, message, message, DeviceNum, timeout);
      // Parameter ID 1 carries StatusPluginType.All, the same key the public TurnOffComponents
      // reads. The command has an empty GUID and -1 for its two numeric arguments.
      var commandParams = new List<CommandParam> { new CommandParam(1, PlugIn.StatusPlugIn.StatusPluginType.All, CommandParam.ParamValueType.Enum) };
      DirectCommand directCommand = new DirectCommand(Guid.Empty, DirectControlCmdRequestTurnOffComponents, -1, -1, commandParams);
      RequestTurnOffComponents(directCommand);
    }

    private void RaiseSetDeviceConnectionState(EDeviceConnectionStates state)
    {
      Debug.Log(1, $"state={state}");
      BasicState basicState = BasicState;
      // Compares against a snapshot and returns if the state is unchanged, so the event fires only
      // on real transitions; it then carries the value re-read after the write.
      if (basicState.ConnectionState == state)
      {
        return;
      }

      var traceString = $"Raise SetDeviceConnectionState (DeviceNum={DeviceNum}, Old State = {basicState.ConnectionState}, New State = {state})";
      Debug.Log(1, traceString);

      System.Diagnostics.Trace.WriteLine(traceString);
      lock (basicStateLock)
      {
        this.basicState.ConnectionState = state;
      }
      
      CustomSetDeviceConnectionState(BasicState.ConnectionState, DeviceNum);
    }

    private void RaiseSetDeviceErrorState(EDeviceErrorStates state)
    {
      BasicState basicState = BasicState;
      // Same change-only pattern as RaiseSetDeviceConnectionState.
      if (basicState.ErrorState == state)
      {
        return;
      }

      var traceString = $"Raise SetDeviceErrorState (DeviceNum={DeviceNum}, Old State = {basicState.ErrorState}, New State = {state})";
      Debug.Log(1, traceString);

      System.Diagnostics.Trace.WriteLine(traceString);
      lock (basicStateLock)
      {
        this.basicState.ErrorState = state;
      }

      CustomSetDeviceErrorState(BasicState.ErrorState, DeviceNum);
    }

    private void RaiseSetDeviceReadyState(EDeviceReadyStates state)
    {
      BasicState basicState = BasicState;
      // Same change-only pattern as RaiseSetDeviceConnectionState.
      if (basicState.ReadyState == state)
      {
        return;
      }

      var traceString = $"Raise SetDeviceReadyState (DeviceNum={DeviceNum}, Old State = {basicState.ReadyState}, New State = {state})";
      Debug.Log(1, traceString);

      System.Diagnostics.Trace.WriteLine(traceString);
      lock (basicStateLock)
      {
        this.basicState.ReadyState = state;
      }

      CustomSetDeviceReadyState(BasicState.ReadyState, DeviceNum);
    }

    private void RaiseSetDeviceRunState(EDeviceRunStates state)
    {
      BasicState basicState = BasicState;
      // Same change-only pattern; the run-state thread calls this every 500 ms, so repeats must
      // stay silent.
      if (basicState.RunState == state)
      {
        return;
      }

      var traceString = $"Raise SetDeviceRunState (DeviceNum={DeviceNum}, Old State = {basicState.RunState}, New State = {state})";
      Debug.Log(1, traceString);

      System.Diagnostics.Trace.WriteLine(traceString);
      lock (basicStateLock)
      {
        this.basicState.RunState = state;
      }

      CustomSetDeviceRunState(BasicState.RunState, DeviceNum);
    }

    private void ReportInitialized()
    {
      Debug.Log(1, $"DeviceNum={DeviceNum}");
      // Clears the stop flag before starting a new run-state thread, so a device terminated
      // earlier publishes run states again after re-initialization.
      lock (ThreadStateUpdateLock)
      {
        stopProcessRunStateThread = false;
      }

      // A new thread is created on every successful initialization.
      runStateUpdateThread = new Thread(ProcessRunStateChanges)
      {
        Name = $"RunStateUpdateThread DeviceNum={DeviceNum}",
        Priority = ThreadPriority.Normal
      };
      runStateUpdateThread.Start();
      var moduleName = string.Empty;
      if (configDataObject != null)
      {
        lock (configurationObjectLock)
        {
          moduleName = configDataObject.DeviceName;
        }
      }
      reportedInitialized.Set();
      IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, moduleName, "", "", "", "", "", "", "", "");
      IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
      string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.DeviceInitialized, ExecutionState.succeeded, instrumentList, solutionList);
      RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, errorMessage, errorMessage);
    }

    private void ReportLeakAlarm()
    {
      Debug.Log(1, string.Empty);
      RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_PROBLEM);
    }

    private void ReportLeakAlarmResetToIdle()
    {
      Debug.Log(1, string.Empty);
      RaiseSetDeviceErrorState(EDeviceErrorStates.RCCONTROLDEVICEERRORSTATE_NOPROBLEM);
    }

    private void RequestDosinoPropertyValue(int index, DosinoPropertyEnum propertyId)
    {
      Debug.LogFormat(1, $"[index={index}, PropertyId={propertyId}]");
      // Queued on the thread pool. Unknown property ids are ignored, and a missing control device
      // shows up only as a logged exception.
      ThreadPool.QueueUserWorkItem(delegate
      {
        if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "OnDosinoRequestGetPropertyValue";
        try
        {
          switch (propertyId)
          {
            case DosinoPropertyEnum.CylinderVolume:
              eluentPMControlDevice.DosinoCylinderVolume(index);
              break;

            case DosinoPropertyEnum.Volume:
              eluentPMControlDevice.DosinoVolume(index);
              break;

            case DosinoPropertyEnum.Status:
              eluentPMControlDevice.DosinoStatus(index);
              break;

            case DosinoPropertyEnum.CockPosition:
              eluentPMControlDevice.DosinoCockPosition(index);
              break;

            case DosinoPropertyEnum.PistonPosition:
              eluentPMControlDevice.DosinoPistonPosition(index);
              break;

            case DosinoPropertyEnum.SerialNumber:
              eluentPMControlDevice.DosinoSerialNumber(index);
              break;
          }
        }
        catch (Exception ex)
        {
          Debug.LogErrorFormat(1, "{0}", ex);
        }
      });
    }

    private void RequestPropertyValue(int instrumentID, int deviceId, int index, DeviceProperty propertyId)
    {
      Debug.Log(1, "start");
      ThreadPool.QueueUserWorkItem(delegate
      {
        if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "RequestPropertyValue";
        try
        {
          // A missing control device is skipped without a log here.
          eluentPMControlDevice?.RequestPropertyValue(instrumentID, deviceId, index, propertyId);
        }
        catch (Exception ex)
        {
          Debug.LogErrorFormat(1, "{0}", ex);
        }
      });
      Debug.Log(1, "end");
    }

    private void RequestRunStateChange(EDeviceRunStates state)
    {
      Debug.Log(1, $"state={state}");
      // Only records the requested state; nothing is raised here. The run-state thread publishes
      // it and sees only the last value written before its next pass.
      lock (ThreadStateUpdateLock)
      {
        newRunState = state;
      }
    }

    private double SecToMin(int value)
    {
      double result = 0;

      try
      {
        result = Math.Floor((double)(value / 6f)) / 10;
      }
      catch (Exception ex)
      {
        Debug.LogErrorFormat(1, "{0}", ex);
      }

      return result;
    }

    private void SendConfigSettings()
    {
      Debug.Log(1, string.Empty);
    }

    private void SetupIdleAndReady()
    {
      Debug.Log(1, string.Empty);
      // IDLE goes through the run-state thread while READYNOW is raised immediately, so for up to
      // 500 ms the host can see ready before it sees idle.
      RequestRunStateChange(EDeviceRunStates.RCCONTROLDEVICERUNSTATE_IDLE);
      RaiseSetDeviceReadyState(EDeviceReadyStates.RCCONTROLDEVICEREADYSTATE_READYNOW);
    }

    private void SetupIdleMode()
    {
      Debug.Log(1, string.Empty);
      // Clears the run markers before requesting IDLE; the device call requires the control
      // device.
      lock (DataObjectLock)
      {
        runStarted = false;
        postRunStartTime = DateTime.MinValue;
      }

      RequestRunStateChange(EDeviceRunStates.RCCONTROLDEVICERUNSTATE_IDLE);
      eluentPMControlDevice.SetupIdleMode();
    }

    private bool SetVolume(TimeProgramEntry timeProgramEntry, out string errorMessage, out string errorMessageEN)
    {
      var result = true;
      errorMessage = string.Empty;
      errorMessageEN = string.Empty;

      // SingleOrDefault throws if an entry has two parameters with the same name. Without both
      // VolumeSelection and Volume, the entry is left unchanged and true is returned.
      TimeProgramEntryParameter parameterVolumeSelection = timeProgramEntry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));
      TimeProgramEntryParameter parameterVolume = timeProgramEntry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));

      if ((parameterVolumeSelection != null) && (parameterVolume != null))
      {
        // The selection text must be a TTDosinoVolumeInput name, or Enum.Parse throws.
        var volumeMode = (TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), parameterVolumeSelection.Value.ToString());
        if ((volumeMode == TTDosinoVolumeInput.InjectionVolume) || (volumeMode == TTDosinoVolumeInput.InjectionVolumeNextSample))
        {
          // Waits at most WaitForInjectionInfoTimeout (1000 ms) for PerformInjection; after the
          // timeout it continues with whatever injection data exists.
          isInjectionInformationSet.WaitOne(WaitForInjectionInfoTimeout);
        }

        switch (volumeMode)
        {
          case TTDosinoVolumeInput.Manual:
            break;

          case TTDosinoVolumeInput.InjectionVolume:
            // Volumes with magnitude up to 0.00001 count as missing. The value is written with
            // invariant formatting, so 0.02 becomes "0.02" under any system culture.
            if ((currentSampleInjectionType != null) && (Math.Abs(currentSampleInjectionType.InjectionVolume) > 0.00001))
            {
              parameterVolume.Value = currentSampleInjectionType.InjectionVolume.ToString(new CultureInfo(CultureInfo.InvariantCulture.LCID));
              Debug.Log(1, $"Volume set to {parameterVolume.Value}");
            }
            else
            {
              IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
              IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
              errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram, LogActionType.TimeProgramMissingInformationVolume, ExecutionState.failed, instrumentList, solutionList);
              errorMessageEN = errorMessage;
              // A missing volume returns false with the same localized message in both outputs;
              // the time-program callers log it as FATAL.
              result = false;
            }

            break;

          case TTDosinoVolumeInput.InjectionVolumeNextSample:
            if ((nextSampleInjectionType != null) && (Math.Abs(nextSampleInjectionType.InjectionVolume) > 0.00001))
            {
              parameterVolume.Value = nextSampleInjectionType.InjectionVolume.ToString(new CultureInfo(CultureInfo.InvariantCulture.LCID));
              Debug.Log(1, $"Volume set to {parameterVolume.Value}");
            }
            else
            {
              IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
              IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
              errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram, LogActionType.TimeProgramMissingInformationVolume, ExecutionState.failed, instrumentList, solutionList);
              errorMessageEN = errorMessage;
              result = false;
            }
            break;

          default:
            throw new ArgumentOutOfRangeException();
        }
      }
      return result;
    }

    private void StartEluentProduction(DirectCommand directCommand, LogExecutionType logExecutionType)
    {
      Debug.Log(1, "start");
      try
      {
        if (eluentPMControlDevice != null)
        {
          // The control-mode reset is queued and the production start runs under the static
          // DataObjectLock, which every instance shares with its run flags; exceptions are only
          // logged.
          lock (DataObjectLock)
          {
            UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.UnKnown);
            eluentPMControlDevice.StartEluentProduction(directCommand, logExecutionType);
          }
        }
      }
      catch (Exception ex)
      {
        Debug.LogErrorFormat(1, "{0}", ex);
      }
      Debug.Log(1, "end");
    }

    private void StartPostRun()
    {
      Debug.Log(1, string.Empty);
      MethodDataObject methodDataObjectCopy = MethodDataObject;
      // With post time, the state moves to RUNPOSTREP and the UTC start is stored;
      // IsDeviceRunComplete ends the post run once PostTime minutes have passed.
      if (methodDataObjectCopy.UsePostTime)
      {
        RequestRunStateChange(EDeviceRunStates.RCCONTROLDEVICERUNSTATE_RUNPOSTREP);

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

        // Without post time, the run ends at once when the time program finished or was cancelled,
        // or the run was aborted. Otherwise a FATAL TimeProgramNotFinish log sets PROBLEM and
        // requests turn-off, and the run state is left unchanged.
        if ((timeProgramEngineState == TimeProgramEngineState.Finished) || (timeProgramEngineState == TimeProgramEngineState.Cancelled) || (localAborted))
        {
          if (!localAborted)
          {
            var instrumentList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
            IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.PostRunStarted, ExecutionState.succeeded, instrumentList, solutionList);
            RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, errorMessage, errorMessage);
          }
          SetupIdleMode();
          SetupIdleAndReady();
        }
        else
        {
          IList<IList<string>> instrumentList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
          IList<IList<string>> solutionList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
          string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.TimeProgramNotFinish, ExecutionState.failed, instrumentList, solutionList);
          RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_FATAL, errorMessage, errorMessage);
          Debug.LogError(1, errorMessage);
          return;
        }
      }
    }

    private void StopEluentPM()
    {
      Debug.Log(1, string.Empty);
      string errorMessage = string.Empty;
      // Called only from the EluentPMStatusUI branch of TurnOffComponents; the device's message,
      // if any, is logged at INFO.
      eluentPMControlDevice?.StopEluentPM(LogExecutionType.RunningEngine, ref errorMessage);
      RaiseLogError(ELogErrorCodes.RCCONTROLDEVICELOGERRORCODE_INFO, errorMessage, errorMessage);
      Debug.Log(1, "end");
    }

    private void StopEluentProduction(DirectCommand directCommand, LogExecutionType logExecutionType)
    {
      Debug.Log(1, "start");
      try
      {
        if (eluentPMControlDevice != null)
        {
          lock (DataObjectLock)
          {
            UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.UnKnown);
            eluentPMControlDevice.StopEluentProduction(directCommand, logExecutionType);
          }
        }
      }
      catch (Exception ex)
      {
        Debug.LogErrorFormat(1, "{0}", ex);
      }
      Debug.Log(1, "end");
    }

    #region Constants
    /// <summary>
    /// Instrument and module ids used for the remote-box property requests.
    /// </summary>
    private const int InstrumentID = 1;
    private const int ModuleDeviceID = 0;
    /// <summary>
    /// Pause of the run-state thread in ms, and so the longest delay before a requested run state
    /// is published.
    /// </summary>
    private const int ProcessRunStateSleepTime = 500;
    public const int DriverRequestIdxInstrInRun = 1;
    public const int DriverRequestIdxInstrOnl = 0;
    public const int DriverRequestIdxInstrSetupAllowed = 2;
    public const int DriverRequestIdxMethCalibAllowed = 3;
    public const int DriverRequestIdxDirectControlAllowedOutsideRun = 4;
    public const int DriverRequestIdxDirectControlAllowedAnyTime = 5;
    public const int DriverRequestIdxIsSysAdmin = 6;
    public const int DriverRequestIdxIsInstrAdmin = 7;
    public const string ResponseValueOn = "On";
    public const string ResponseValueOff = "Off";
    /// <summary>
    /// Direct-control command names, matched exactly by ExecuteDirectCommand.
    /// </summary>
    public const string DirectControlCmdDosinoAspirate = "DosinoAspirate";
    public const string DirectControlCmdDosinoChangePort = "DosinoChangePort";
    public const string DirectControlCmdDosinoDose = "DosinoDose";
    public const string DirectControlCmdDosinoEject = "DosinoEject";
    public const string DirectControlCmdDosinoEmpty = "DosinoEmpty";
    public const string DirectControlCmdDosinoFill = "DosinoFill";
    public const string DirectControlCmdDosinoMoveToExchangePosition = "DosinoMoveToExchangePosition";
    public const string DirectControlCmdDosinoPrepare = "DosinoPrepare";
    public const string DirectControlCmdDosinoStop = "DosinoStop";
    public const string DirectControlCmdRequestTurnOffComponents = "RequestTurnOffComponents";
    public const string DirectControlCmdRequestTurnOnComponents = "RequestTurnOnComponents";
    public const string DirectControlCmdStartEluentProduction = "StartEluentProduction";
    public const string DirectControlCmdStopEluentProduction = "StopEluentProduction";

    #endregion
    /// <summary>
    /// States of the pre- and post-sequence phases. Initializing and Starting are overwritten
    /// within the same locked block that sets them.
    /// </summary>
    private enum SequencePhase
    {
      Unused = 0,

      /// <summary>
      ///     Is initializing
      /// </summary>
      Initializing,

      /// <summary>
      ///     Is initialized
      /// </summary>
      Initialized,

      Starting,

      /// <summary>
      ///     Sequence phase is completed
      /// </summary>
      Completed,
    }

    private static readonly double[] EmptyDoubleArray = new double[0];
    /// <summary>
    /// Static, so every instance shares this one lock for run flags, sequence phases and the
    /// post-run time.
    /// </summary>
    private static readonly object DataObjectLock = new object();
    private const int WaitForInjectionInfoTimeout = 1000; // in ms
    /// <summary>
    /// Timeout for SafeStatusDataObject; after it the caller gets an empty fallback object.
    /// </summary>
    private const int LockTimeoutInSeconds = 1;

    /// <summary>
    /// Prevent read/write access from different threads
    /// </summary>
    private static readonly object ThreadStateUpdateLock = new object();

    /// <summary>
    /// Prevent multiple thread updates for the statusDataObject
    /// </summary>
    private static readonly object StatusDataObjectLock = new object();

    /// <summary>
    /// Resource object registered under "controling" that carries only its id; the
    /// DriverResourceIgnore attribute marks that property.
    /// </summary>
    private class ControllingWrapper : IResourceMethodProvider
    {
      #region IResourceMethodProvider Members

      [DriverResourceIgnore] public string ResourceId { get; }

      public ControllingWrapper()
      {
        ResourceId = "controling";
      }

      #endregion
    }
  }
}
