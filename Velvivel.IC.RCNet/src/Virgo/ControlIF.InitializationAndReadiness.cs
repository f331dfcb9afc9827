/*
 * Reports what the configured instrument contains, connects to the device in the background, and
 * drives the sequence-phase, run, readiness and injection handshakes that the host calls in turn.
 * InitializeDevice resets state and queues a thread-pool job. That job creates the device wrapper
 * once, subscribes its events, connects, and on success pushes configuration, starts channel
 * buffering and only then sets Initialized. The pre- and post-sequence phase fields are shared
 * under DataObjectLock, and the post phase may only start after the pre phase is Completed.
 * InitializeDeviceForRun requests eRPrerun, which IsDeviceInitializedForRun waits for.
 * PerformInjection then moves the run to eRInjecting, and IsDeviceRunComplete is polled until the
 * run state and the device both agree.
 */
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Virgo.Method;
using System;
using System.Collections.Generic;
using System.Threading;
using Channel = Velvivel.IC.RCNet.Helper.Channel;

namespace Velvivel.IC.RCNet.Virgo
{
  public partial class ControlIF : Agilent.RapidControl.ControlInterfaces.IRCControlAutosampler
  {
    #region Public Properties

    /// <summary>
    /// Returns the number of contained pumps
    /// </summary>
    public int PumpsCount()
    {
      // Counts modules named "Pump" in the static configuration, then adds the pumps of each
      // extension module, whose configuration is looked up by its firmware reply type. Example:
      // one base pump plus extensions with 2 and 0 pumps gives 3.
      int pumpsCount = staticInstrumentConfiguration.Modules.Module.FindAll(mod => mod.Name == "Pump").Count;
      foreach (InstrumentExtensionModule extensionModule in this.configDataObject.Instrument.ExtensionModules)
      {
        InstrumentsInstrument extensionModuleConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionModule.FirmwareReplyType);
        pumpsCount += extensionModuleConfiguration.Modules.Module.FindAll(mod => mod.Name == "Pump").Count;
      }
      return pumpsCount;
    }

    public int GradientPumpsCount()
    {
      int gradientPumpsCount = 0;

      // With no gradient XML, or XML that FromXml turns into null, the count is 0 rather than an
      // exception.
      if (string.IsNullOrEmpty(this.configDataObject.Instrument.GradientPump))
      {
        return gradientPumpsCount;
      }

      Gradient.GradientPumpData gradientPumpData = Gradient.GradientPumpData.FromXml(this.configDataObject.Instrument.GradientPump);
      if (gradientPumpData == null)
      {
        return gradientPumpsCount;
      }

      // Only pumps flagged IsPartOfGradient are counted. Example: three pumps with two flagged
      // gives 2.
      foreach (Velvivel.IC.Method.Instruments.Modules.Pump pump in gradientPumpData.Gradient.AllPumps)
      {
        if (pump.IsPartOfGradient)
        {
          gradientPumpsCount++;
        }
      }

      return gradientPumpsCount;
    }

    /// <summary>
    /// Returns the number of contained conductivity detectors
    /// </summary>
    public int ConductivityDetectorsCount()
    {
      int detectorsCount = 0;

      //we might have added a detector but it is not initialized yet
      if (this.configDataObject.Instrument.Detectors.Exists(det => det.Name == "Detector"))
      {
        // Once any entry is named "Detector", the whole Detectors list is counted, not only those
        // entries. Example: three detectors, one named "Detector", gives 3. With no such entry the
        // result stays 0.
        detectorsCount = this.configDataObject.Instrument.Detectors.Count;
      }

      return detectorsCount;
    }

    public bool HasStirrer()
    {
      return false;
    }

    public bool HasPeristalticPump()
    {
      //at this point we do not know yet what devices exist.
      return false;
    }

    public string DeviceName
    {
      // Null-conditional access returns null instead of throwing while no configuration object is
      // set.
      get { return this.configDataObject?.DeviceName; }
    }

    public int MaxVial
    {
      get { return 0; }
    }

    public EDeviceRunStates NewRunState { get; set; }

    /// <summary>
    /// This method starts the connection to the device in the background.
    /// </summary>
    public void InitializeDevice()
    {
      // Declared outside the lambda so the background job captures it. The first entry holds the
      // "initializing" message, and later the list is replaced through the out parameter of the
      // device call.
      List<string> errorMessages;
      IList<IList<string>> paramList;
      IList<IList<string>> solutionParamList;

      Debug.Log(Debug.Information, string.Format("DeviceNum={0}", DeviceNum));

      try
      {
        // Clears the initialized flags and the reportedInitialized handle before the new attempt,
        // so readers don't see the outcome of an earlier connection while this one runs.
        Initialized = false;
        reportedInitialized.Reset();
        StatusInitialized = false;
        DoseInGradientTotalVolume = new double[4];

        string deviceDescription = configDataObject.DeviceName + " " + configDataObject.SerialNumber;

        // These provisional states (connected, not ready, idle, no error) are published before any
        // connection exists. The real connection state is raised again once the background attempt
        // returns.
        RaiseSetDeviceConnectionState(EDeviceConnectionStates.Connected);
        RaiseSetDeviceReadyState(EDeviceReadyStates.eNotReady);
        RaiseSetDeviceRunState(EDeviceRunStates.eRIdle);
        RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);

        paramList = LogHelper.Instance.GetParamList(param0: deviceDescription);
        solutionParamList = LogHelper.Instance.GetParamList();
        errorMessages = new List<string>
        {
          LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.DeviceInitializing, ExecutionState.succeeded, paramList, solutionParamList)
        };
        RaiseLogError(ELogErrorCodes.eLogInformationMessage, errorMessages[0], errorMessages[0]);

        // The connection runs on a pool thread so InitializeDevice returns at once. Every failure
        // inside, including the RCFatalException built below, ends in the catch at the bottom and
        // is only logged, so the caller never receives it.
        ThreadPool.QueueUserWorkItem(state =>
        {
          // Checked for null so a reused pool thread keeps the first name it was given.
          if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = string.Format("AttemptConnect DeviceNum={0}", DeviceNum);
          try
          {
            // The wrapper and its seven event subscriptions are created only on the first call.
            // Later calls reuse them, so handlers are not attached twice.
            if (this.virgoControlDevice == null)
            {
              this.virgoControlDevice = new VirgoControlDevice(configDataObject);
              this.virgoControlDevice.StateChangedEvent += VirgoControlDevice_StateChangedEvent;
              this.virgoControlDevice.DosinoStatusChangedEvent += VirgoControlDevice_DosinoStatusChangedEvent;
              this.virgoControlDevice.DosinoStateChangedEvent += VirgoControlDevice_DosinoStateChangedEvent;
              this.virgoControlDevice.StatusChangedEvent += VirgoControlDevice_StatusChangedEvent;
              this.virgoControlDevice.ChannelDataChangedEvent += VirgoControlDevice_ChannelDataChangedEvent;
              this.virgoControlDevice.ConnectionChangedEvent += VirgoControlDevice_ConnectionChangedEvent;
              this.virgoControlDevice.CustomLogError += VirgoControlDevice_CustomLogError;
            }

            errorMessages.Clear();
            // Returns whether the connection succeeded and hands back a fresh message list through
            // the out parameter, which replaces the list cleared above.
            bool connected = this.virgoControlDevice.InitializeDevice(out errorMessages);
            RaiseSetDeviceConnectionState(connected ? EDeviceConnectionStates.Connected : EDeviceConnectionStates.Disconnected);

            if (connected)
            {
              // Success path order: report initialized, go idle, raise ready and no error, go idle
              // again, read firmware and serials, send settings, and start buffering channel data.
              // Initialized is set last, so an exception in any step leaves it false.
              ReportInitialized();
              SetupIdleMode();
              RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
              RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);
              SetupIdleMode();
              UpdateConfigurationFromInstrument();
              SendConfigSettings();
              this.virgoControlDevice.StartBufferingChannelData();
              Initialized = true;
            }
            else
            {
              RaiseSetDeviceErrorState(EDeviceErrorStates.Error);

              // If the device gave no reason, a generic connection-failed message is built from
              // device name, type id and serial, so at least one error is always reported.
              if (errorMessages.Count == 0)
              {
                paramList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, configDataObject.TypeId, configDataObject.SerialNumber, "", "", "", "", "", "");
                solutionParamList = LogHelper.Instance.GetParamList();
                errorMessages.Add(LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.InstrumentConnection, ExecutionState.failed, paramList, solutionParamList));
              }

              // Each message raises its own error state and is appended with CRLF to the single
              // text of the fatal exception.
              string fatalMessage = string.Empty;
              foreach (string message in errorMessages)
              {
                RaiseErrorMessageState(EDeviceErrorStates.Error, message);
                fatalMessage = fatalMessage + message + "\r\n";
              }
              throw new RCFatalException(fatalMessage);
            }
          }
          catch (Exception ex)
          {
            // Catches everything from the background job, including the fatal exception thrown
            // just above, and only writes it to the debug log.
            Debug.LogErrorFormat(Debug.Information, "{0}", ex);
          }
        });
      }
      catch (ArgumentException)
      {
      }
    }

    /// <summary>
    /// Reads firmware revision and MSB device serials from the instrument
    /// and notifies a configuration change if any of them differ.
    /// </summary>
    private void UpdateConfigurationFromInstrument()
    {
      Debug.Log(Debug.Information, string.Empty);

      bool firmwareChanged;
      bool serialChanged = false;

      // Firmware revision is read and stored under configurationObjectLock. The changed flag
      // compares the old stored value with the new one.
      lock (configurationObjectLock)
      {
        string firmwareRevision = this.virgoControlDevice.GetProgramVersion(0);
        firmwareChanged = configDataObject.FirmwareRevision != firmwareRevision;
        configDataObject.FirmwareRevision = firmwareRevision;
      }

      // An empty serial reply is ignored and the stored serial is kept. Any other reply overwrites
      // it, and the flag is set on the first difference.
      foreach (InstrumentMsbDevice msbDevice in configDataObject.Instrument.MsbDevices)
      {
        string serial = this.virgoControlDevice.GetMSBDeviceSerial(msbDevice.DeviceId, msbDevice.Index);
        if (serial != string.Empty)
        {
          if (msbDevice.Serial != serial && !serialChanged)
          {
            serialChanged = true;
          }
          msbDevice.Serial = serial;
        }
      }

      // Both flags are already plain booleans, so the non-short-circuit | acts like ||. The change
      // is reported once if either differs.
      if (serialChanged | firmwareChanged)
      {
        ConfigProviderChanged();
      }
    }

    private void VirgoControlDevice_ConnectionChangedEvent(object sender, Velvivel.IC.Method.ConnectionChangedEventArgs e)
    {
      Debug.Log(Debug.Information, string.Format("e.Instrument={0}, e.Error={1}", e.InstrumentId, e.Error));

      // Events with Error 0 are ignored. disconnectionMessageIssued works as a latch tested
      // without blocking by WaitOne(0), so only the first failing event after a reset raises
      // Disconnected and the warning.
      if (e.Error != 0 && !disconnectionMessageIssued.WaitOne(0))
      {
        RaiseSetDeviceConnectionState(EDeviceConnectionStates.Disconnected);

        IList<IList<string>> paramList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, configDataObject.TypeId, configDataObject.SerialNumber, "", "", "", "", "", "");
        IList<IList<string>> solutionParamList = LogHelper.Instance.GetParamList();
        string errorMsg = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, LogActionType.InstrumentConnectionLost, ExecutionState.failed, paramList, solutionParamList);
        RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMsg, errorMsg);

        disconnectionMessageIssued.Set();
      }
    }

    public void InitializeDeviceForPostSequencePhase()
    {
      Debug.Log(Debug.Information, string.Empty);

      lock (DataObjectLock)
      {
        // The post-sequence phase may only begin after the pre-sequence phase reached Completed.
        // Any other pre phase throws.
        if (preSequencePhase != SequencePhase.Completed)
        {
          throw new RCFatalException("illegal call sequence.");
        }

        // Both assignments happen inside the lock, so readers that also take DataObjectLock only
        // ever see Initialized.
        postSequencePhase = SequencePhase.Initializing;
        postSequencePhase = SequencePhase.Initialized;
      }
    }

    public void InitializeDeviceForPreSequencePhase()
    {
      Debug.Log(Debug.Information, string.Empty);

      lock (DataObjectLock)
      {
        // Pre-sequence initialization is allowed when the post phase is Unused, or Completed,
        // which is reset to Unused to start a new cycle. Initializing or Initialized in the post
        // phase throws.
        if (postSequencePhase != SequencePhase.Unused)
        {
          if (postSequencePhase == SequencePhase.Completed)
          {
            postSequencePhase = SequencePhase.Unused;
          }
          else
          {
            throw new RCFatalException("illegal call sequence.");
          }
        }

        preSequencePhase = SequencePhase.Initializing;
        preSequencePhase = SequencePhase.Initialized;
      }
    }

    /// <summary>
    /// This method initialize the device for the run.
    /// </summary>
    public void InitializeDeviceForRun(IRCInitializeDeviceFlags flags)
    {
      Debug.Log(Debug.Information, string.Format("DeviceNum={0}, flags.BaselineCheck={1}, flags.Preview={2}, flags.Shutdown={3}", DeviceNum, flags.BaselineCheck, flags.Preview, flags.Shutdown));

      try
      {
        // Check for device fatal error
        Velvivel.IC.Control.Interfaces.LeakAlarmValue leakAlarmValue = this.virgoControlDevice.GetLeakAlarm();

        // Run preparation happens only with the leak alarm Off. Otherwise a warning is logged and
        // nothing changes, so eRPrerun is never requested and IsDeviceInitializedForRun keeps
        // returning false.
        if (leakAlarmValue == Velvivel.IC.Control.Interfaces.LeakAlarmValue.Off)
        {
          // Initializing run flags
          runStarted = false;
          // Clears the flags that IsDeviceInitializedForRun and IsDeviceRunComplete read, so
          // results of a previous run don't leak into this one.
          aborted = false;
          isDeviceRunTimeSet = false;

          this.currentSampleInjectionType = null;
          this.nextSampleInjectionType = null;
          useInternalInjectionSource = false;

          // Resetting all event handles
          endOfDataEvent.Reset();
          // Reset so waits in the new run don't see signals left over from the previous run.
          turnOffComponentsPerformed.Reset();

          // reset current and next injection information
          if (this.virgoControlDevice != null)
          {
            this.virgoControlDevice.InitializeDeviceForRun();
          }

          // Set again only by PerformInjection once the injection info passes the method check.
          isInjectionInformationSet.Reset();

          // Resetting all chrom channels buffer
          lock (this.chromDataObjectLock)
          {
            // Each buffer is reset under its own lock. Null slots in the channel arrays are
            // skipped.
            foreach (Channel channel in this.chromTraceChannels)
            {
              if (channel != null)
              {
                channel.Reset();
              }
            }
          }

          // Resetting all aux channels buffer
          lock (this.auxDataObjectLock)
          {
            foreach (Channel channel in this.auxTraceChannels)
            {
              if (channel != null)
              {
                channel.Reset();
              }
            }
          }

          // Validate channels
          this.InitializeChromChannels();
          // Runs after the buffers are cleared, so the channels are set up on empty buffers.
          this.InitializeAuxChannels();

          // Post-time completion is cleared for the new run, and readiness drops to not ready
          // until IsDeviceInitializedForRun sees eRPrerun and raises eReady.
          this.isPostTimeComplete = false;
          RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);
          RaiseSetDeviceReadyState(EDeviceReadyStates.eNotReady);

          this.RequestRunStateChange(EDeviceRunStates.eRPrerun);
        }
        else
        {
          IList<IList<string>> paramList = LogHelper.Instance.GetParamList(param0: configDataObject.DeviceName);
          IList<IList<string>> solutionParamList = LogHelper.Instance.GetParamList();
          string errorMsg = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.LeakDetected, ExecutionState.failed, paramList, solutionParamList);
          RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMsg, errorMsg);
        }
      }
      catch (Exception ex)
      {
        // Logged, then rethrown so the host still sees the failure.
        Debug.LogError(Debug.Information, string.Format("{0}", ex));
        throw;
      }
    }

    #region Injector Fill/Inject Position switch implementation

    /// <summary>
    /// Without a device wrapper the switch is skipped, but the success message is still logged. The
    /// log shows a 1-based injector number: index 0 appears as "1".
    /// </summary>
    public void InjectorFill(int injectorsCount, int deviceID, int index, LogExecutionType logExecutionType)
    {
      Debug.Log(Debug.Information, string.Empty);
      if (this.virgoControlDevice != null)
      {
        this.virgoControlDevice.InjectorFill(injectorsCount, deviceID, index);
      }

      IList<IList<string>> paramList = LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "Fill", "", "", "", "", "", this.configDataObject.DeviceName, "");
      IList<IList<string>> solutionParamList = LogHelper.Instance.GetParamList();
      string errorMsg = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.InjectorSwitch, ExecutionState.succeeded, paramList, solutionParamList);
      RaiseLogError(ELogErrorCodes.eLogInformationMessage, errorMsg, errorMsg);
    }

    /// <summary>
    /// Same pattern as InjectorFill, with "Inject" as the position text. The message is logged even
    /// when no device wrapper exists.
    /// </summary>
    public void InjectorInject(int injectorsCount, int deviceID, int index, LogExecutionType logExecutionType)
    {
      Debug.Log(Debug.Information, string.Empty);
      if (this.virgoControlDevice != null)
      {
        this.virgoControlDevice.InjectorInject(injectorsCount, deviceID, index);
      }

      IList<IList<string>> paramList = LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "Inject", "", "", "", "", "", this.configDataObject.DeviceName, "");
      IList<IList<string>> solutionParamList = LogHelper.Instance.GetParamList();
      string errorMsg = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.InjectorSwitch, ExecutionState.succeeded, paramList, solutionParamList);
      RaiseLogError(ELogErrorCodes.eLogInformationMessage, errorMsg, errorMsg);
    }

    #endregion Injector Fill/Inject Position switch implementation



    #region Public Methods

    /// <summary>
    /// Both arguments are ignored. The result is always false.
    /// </summary>
    public bool IsAutoConfigResolutionNeeded(string[] deviceId, string[] autoConfigSettings)
    {
      Debug.Log(Debug.Information, string.Empty);

      // Virgo has no autoconfig; autoconfig is done in templates
      return false;
    }

    public bool IsDeviceInitializedForPostSequencePhase()
    {
      Debug.Log(Debug.Information, string.Empty);

      bool result;
      // The phase is read under DataObjectLock, the same lock the phase transitions hold.
      lock (DataObjectLock)
      {
        result = (postSequencePhase == SequencePhase.Initialized);
      }
      Debug.Log(Debug.Information, string.Format("DeviceNum={0}, {1}", DeviceNum, result));
      return result;
    }

    public bool IsDeviceInitializedForPreSequencePhase()
    {
      Debug.Log(Debug.Information, string.Empty);

      bool result;
      lock (DataObjectLock)
      {
        result = (preSequencePhase == SequencePhase.Initialized);
      }
      Debug.Log(Debug.Information, string.Format("DeviceNum={0}, {1}", DeviceNum, result));
      return result;
    }

    /// <summary>
    /// Check the Virgo device to see if it is ready.
    /// </summary>
    public bool IsDeviceInitializedForRun()
    {
      Debug.Log(Debug.Information, string.Empty);

      bool result = false;

      try
      {
        // BasicState is read once, and the run flags are copied under the lock, so the test below
        // works on one consistent snapshot.
        BasicState localBasicState = BasicState;

        bool localRunStarted;
        bool localAborted;
        lock (DataObjectLock)
        {
          localRunStarted = this.runStarted;
          localAborted = this.aborted;
        }
        // Ready only while the run has neither started nor been aborted and the run state is
        // exactly eRPrerun, which InitializeDeviceForRun requests.
        result = !localRunStarted && !localAborted && (localBasicState.RunState == EDeviceRunStates.eRPrerun);
        Debug.Log(Debug.Information, string.Format("localRunStarted={0}, localAborted={1}, localBasicState.RunState={2}", localRunStarted, localAborted, localBasicState.RunState));

        if (result == true)
        {
          // eReady is raised again on every call that returns true.
          this.RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
        }
      }
      catch (Exception)
      {
      }

      Debug.Log(Debug.Information, string.Format("DeviceNum={0}, {1}", DeviceNum, result));
      return result;
    }

    public EDeviceReadyForInjection IsDeviceReadyForInjection()
    {
      // The device is asked first. Its answer is then overridden to eDeviceNotReady while
      // downloadSettingsComplete is unsignaled, which WaitOne(0) tests without waiting.
      EDeviceReadyForInjection result = this.virgoControlDevice.IsDeviceReadyForInjection();

      if (this.downloadSettingsComplete.WaitOne(0) == false)
      {
        result = EDeviceReadyForInjection.eDeviceNotReady;
      }

      Debug.Log(Debug.Information, string.Format("result={0}", result));
      return result;
    }

    public bool IsDeviceRunComplete()
    {
      Debug.Log(Debug.Information, string.Empty);

      bool result;

      BasicState localBasicState = BasicState;
      bool localAborted;
      bool localIsPostTimeComplete;
      MethodDataObject localMethodDataObject = this.MethodDataObject;

      lock (DataObjectLock)
      {
        localAborted = this.aborted;
        localIsPostTimeComplete = this.isPostTimeComplete;
      }

      switch (localBasicState.RunState)
      {
        // In post-run the device is polled, and the answer is cached in isPostTimeComplete so the
        // eRRun branch can use it on a later call.
        case EDeviceRunStates.eRPostRun:
          localIsPostTimeComplete = this.IsPostRunComplete();
          result = localIsPostTimeComplete;

          lock (DataObjectLock)
          {
            this.isPostTimeComplete = localIsPostTimeComplete;
          }
          break;

        case EDeviceRunStates.eRIdle:
          result = true;
          break;

        // Before or during injection the run counts as complete only if it was aborted.
        case EDeviceRunStates.eRPrerun:
        case EDeviceRunStates.eRInjecting:
          result = localAborted;
          break;

        // Example: eRRun, not aborted, UsePostTime true and cached isPostTimeComplete false gives
        // false. With UsePostTime false and not aborted, it also stays false.
        case EDeviceRunStates.eRRun:
          result = localAborted;
          if (!result && localMethodDataObject.UsePostTime)
          {
            result = localIsPostTimeComplete;
          }
          break;

        // Idle and any state not listed count as complete.
        default:
          result = true;
          break;
      }

      // A state-based true must also be confirmed by the device. Without a wrapper the state-based
      // answer stands.
      if (result && virgoControlDevice != null)
      {
        result = this.virgoControlDevice.IsDeviceRunComplete();
      }

      // Every call that returns true sets idle mode again. The RunComplete message is logged only
      // when the run was not aborted.
      if (result)
      {
        // we can now set the Virgo to the "Idle" mode..
        SetupIdleMode();

        // then log the "source_completed" message
        if (!localAborted)
        {
          IList<IList<string>> paramList = LogHelper.Instance.GetParamList(param0: configDataObject.DeviceName);
          IList<IList<string>> solutionParamList = LogHelper.Instance.GetParamList();
          string errorMsg = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.RunComplete, ExecutionState.succeeded, paramList, solutionParamList);
          RaiseLogError(ELogErrorCodes.eLogInformationMessage, errorMsg, errorMsg);
        }
      }

      Debug.Log(Debug.Information, string.Format("DeviceNum={0}, {1}", DeviceNum, result));
      return result;
    }

    public bool IsPostSequencePhaseComplete()
    {
      Debug.Log(Debug.Information, string.Empty);


      bool result;
      lock (DataObjectLock)
      {
        result = (postSequencePhase == SequencePhase.Completed);
      }
      return result;
    }

    public bool IsPreSequencePhaseComplete()
    {
      Debug.Log(Debug.Information, string.Empty);

      bool result;
      lock (DataObjectLock)
      {
        result = (preSequencePhase == SequencePhase.Completed);
      }
      return result;
    }

    public bool IsPresetInjectionInfoComplete()
    {
      Debug.Log(Debug.Information, string.Empty);

      // Always false, whatever injection info has been preset.
      return false;
    }

    public void PerformInjection(IRCInjectionInfo injectInfo)
    {
      Debug.Log(Debug.Information, string.Empty);

      try
      {
        // The injection info is preset first. Run state and the aborted flag are then captured
        // once and used for the decisions below.
        PresetInjectionInfo(injectInfo);

        BasicState localBasicState = BasicState;
        bool localAborted;
        lock (DataObjectLock)
        {
          localAborted = this.aborted;
        }

        // More than one injector only produces a warning. Processing continues with the first
        // injector alone.
        if (injectInfo.Injectors.Length > 1)
        {
          IList<IList<string>> paramList = LogHelper.Instance.GetParamList();
          IList<IList<string>> solutionParamList = LogHelper.Instance.GetParamList();
          string errorMsg = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.MultipleInjectorsNotSupported, ExecutionState.failed, paramList, solutionParamList);
          RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMsg, errorMsg);
        }

        if (injectInfo.Injectors[0].Injection != null)
        {
          Debug.Log(Debug.Information, string.Format("Current Injection: InjectorTypeID={0}, InjectionVial={1}, InjectionVolume={2}, OnSampleIDMismatch={3}, SampleID={4}, VolumeSpecified={5}",
           injectInfo.Injectors[0].InjectorTypeID,
           injectInfo.Injectors[0].Injection.InjectionVial,
           injectInfo.Injectors[0].Injection.InjectionVolume,
           injectInfo.Injectors[0].Injection.OnSampleIDMismatch,
           injectInfo.Injectors[0].Injection.SampleID,
           injectInfo.Injectors[0].Injection.VolumeSpecified));

          // For an "EXTERNAL" injector the current injection is neither stored nor checked, so
          // isInjectionInformationSet stays reset.
          if (injectInfo.Injectors[0].InjectorTypeID != "EXTERNAL")
          {
            currentSampleInjectionType = RCInjectionType.CreateNewFrom(injectInfo.Injectors[0].Injection);

            // need this adjustment because Navigtor always assumes that injection is s set into uL
            // see Sample Editor!
            currentSampleInjectionType.InjectionVolume = currentSampleInjectionType.InjectionVolume / 1000;

            // "Internal Source" check :
            // AutoSampler/Syringe (end users) are using INTERNAL for wet injection!
            useInternalInjectionSource = injectInfo.Injectors[0].InjectorTypeID == configDataObject.InjectorID;

            string errMsg;
            // The handle is signaled only if the method matches the injection info. Otherwise the
            // reason is logged as a warning and the handle stays reset.
            if (CheckMethodAgainstInjectionInfo(out errMsg))
            {
              this.isInjectionInformationSet.Set();
            }
            else
            {
              RaiseLogError(ELogErrorCodes.eLogWarningMessage, errMsg, errMsg);
            }
          }
        }

        if (injectInfo.Injectors[0].NextInjection != null)
        {
          Debug.Log(Debug.Information, string.Format("Next    Injection: InjectorTypeID={0}, InjectionVial={1}, InjectionVolume={2}, OnSampleIDMismatch={3}, SampleID={4}, VolumeSpecified={5}",
           injectInfo.Injectors[0].InjectorTypeID,
           injectInfo.Injectors[0].NextInjection.InjectionVial,
           injectInfo.Injectors[0].NextInjection.InjectionVolume,
           injectInfo.Injectors[0].NextInjection.OnSampleIDMismatch,
           injectInfo.Injectors[0].NextInjection.SampleID,
           injectInfo.Injectors[0].NextInjection.VolumeSpecified));

          if (injectInfo.Injectors[0].InjectorTypeID != "EXTERNAL")
          {
            // The next injection gets the same divide-by-1000 conversion but no method check.
            nextSampleInjectionType = RCInjectionType.CreateNewFrom(injectInfo.Injectors[0].NextInjection);

            // this adjustment is because, Navigtor always assumes that injection is set to uL!
            // see Sample Editor!
            nextSampleInjectionType.InjectionVolume = nextSampleInjectionType.InjectionVolume / 1000;
          }
        }

        // The eRInjecting request is skipped when already injecting, so repeated calls don't
        // re-request or re-log. It is also skipped for "EXTERNAL".
        if (localBasicState.RunState != EDeviceRunStates.eRInjecting &&
          injectInfo.Injectors[0].InjectorTypeID != "EXTERNAL")
        {
          RequestRunStateChange(EDeviceRunStates.eRInjecting);

          // Uses the aborted flag captured at entry, so an abort arriving later still gets the
          // InjectionStarted message.
          if (!localAborted)
          {
            // create log message
            IList<IList<string>> paramList = LogHelper.Instance.GetParamList(param0: configDataObject.DeviceName);
            IList<IList<string>> solutionParamList = LogHelper.Instance.GetParamList();
            string errorMsg = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.InjectionStarted, ExecutionState.succeeded, paramList, solutionParamList);
            RaiseLogError(ELogErrorCodes.eLogInformationMessage, errorMsg, errorMsg);
          }
        }
      }
      catch (Exception ex)
      {
        // Logged and rethrown, so the host still sees injection failures.
        Debug.LogError(Debug.Information, string.Format("{0}", ex));
        throw;
      }

      Debug.Log(Debug.Information, "end");
    }
    #endregion
    #endregion
  }
}
