/*
 * Runs autosampler time-program steps (partial-loop and pickup-loop injection, syringe move,
 * syringe valve switch, wash) and handles state, connection and status events from the device. The
 * step methods take a per-device resource lock, call the matching device overload with the
 * cancellation token, and release the lock in a finally; a failed lock is logged with
 * eLogAndAbortSequence. The two injection steps also check the requested volume against the loop
 * and needle sizes and abort only the current run when it is out of range. The event handlers set
 * the host's connection and error states, choose between aborting the current run and aborting the
 * sequence, and set the completion signals gated by the run flags. Rack assignment updates the
 * device, the configuration and the status, then broadcasts the configuration as XML. Shared state
 * is guarded by DataObjectLock, ConfigurationObjectLock and ConnectionStateLock.
 */
namespace Velvivel.IC.RCNet.Alias
{
  using Agilent.RapidControl.AnalyticalResults;
  using Agilent.RapidControl.ContainerConfig;
  using Agilent.RapidControl.ControlInterfaces;
  using Agilent.RapidControl.DataInterfaces;
  using Agilent.RapidControl.ResourceInterfaces;
  using Agilent.RapidControl.SampleExtensionInterfaces;
  using Agilent.RapidControl.Types;
  using global::IC.SampleCenter;
  using global::IC.SampleCenter.SparkClasses;
  using Velvivel.IC.Method;
  using Velvivel.IC.Method.Instruments;
  using Velvivel.IC.Method.Instruments.Modules;
  using Velvivel.IC.Method.StatusPanel;
  using Velvivel.IC.RCNet.Alias.RunTimeEventsArgs;
  using Velvivel.IC.RCNet.Helper;
  using Velvivel.IC.RCNet.LogHelpers;
  using Velvivel.IC.RCNet.PlugIn;
  using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.Remoting.Messaging;
  using System.Threading;
  using System.Threading.Tasks;
  using System.Xml.Serialization;

  public partial class ControlIF : IRCControlAutosampler
  {
    /// <summary>
    /// Does nothing, and logs nothing, when the instrument has no sample loop volume. The
    /// FromMethod case takes the volume from currentSampleInjectionType, and the FromSampleData
    /// case takes the volume parsed from the step parameters. Parameters are parsed before the lock
    /// is taken, so a parse failure leaves no lock to release.
    /// </summary>
    internal void PartialLoopInjection(TimeProgramEntry timeProgramEntry, CancellationToken cancellationToken)
    {
      var sampleLoopVolume = this.configDataObject.Instrument.SampleLoopVolume;
      if (sampleLoopVolume.HasValue)
      {
        // All out values are parsed whichever volume source is chosen; the parsed volume is not
        // used in the FromMethod case.
        ParsePartialLoopInjectionParameters(
            timeProgramEntry.Parameters,
            out TTAliasInjectionVolumeInput injectionVolumeInput,
            out int volume,
            out int rinsingVolume,
            out bool airSegment,
            out bool headSpacePressure,
            out bool washAfterInjection,
            out SyringeSpeed syringeSpeed,
            out float needleHeight);

        string errorMessage, errorMessageEn;
        // Each time-program step takes the resource lock for this device first. The finally
        // releases it even if the injection throws or is cancelled. A failed lock is reported with
        // eLogAndAbortSequence and the step does nothing.
        bool resourceLocked = resourceLockHelper.LockResource(timeProgramEntry, this.ConfigDataObject.DeviceName, out errorMessage, out errorMessageEn);
        if (resourceLocked)
        {
          try
          {
            // An injectionVolumeInput other than the two cases below matches nothing, so no device
            // action runs and the finally just releases the lock.
            switch (injectionVolumeInput)
            {
              case TTAliasInjectionVolumeInput.FromMethod:
                {
                  // Without a volume in the method there is nothing to inject. The error is logged
                  // with eLogAndAbortCurrentRunOnly and no device action runs. The break leaves the
                  // switch, and the finally still releases the lock.
                  if (!this.currentSampleInjectionType.VolumeSpecified)
                  {
                    var paramList = LogHelper.Instance.GetParamList(null, string.Empty, "Partial", "Use Method", string.Empty,
                        string.Empty, string.Empty, string.Empty, this.configDataObject.DeviceName, string.Empty);
                    var param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty,
                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    var infoStr = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram, LogActionType.TimeProgramAliasIncorrectInjectionVolume, ExecutionState.failed, paramList, param);
                    this.RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, infoStr, infoStr, false);
                    break;
                  }

                  // Half-loop rule: with a loop of 100, a volume of 50 runs and 51 is rejected.
                  // The int volume is compared with a double product, so a loop of 25 allows at
                  // most 12, since 13 > 12.5.
                  if ((int)this.currentSampleInjectionType.InjectionVolume <= 0.5 * sampleLoopVolume.Value)
                  {
                    this.PartialLoopInjection(cancellationToken, (int)this.currentSampleInjectionType.InjectionVolume, rinsingVolume, airSegment, headSpacePressure, washAfterInjection, syringeSpeed, needleHeight);
                  }
                  else
                  {
                    // The rejected volume is put into the log parameters so the message shows the
                    // value that failed.
                    var paramList = LogHelper.Instance.GetParamList(null, string.Empty, "Partial", ((int)this.currentSampleInjectionType.InjectionVolume).ToString(),
                        string.Empty, string.Empty, string.Empty, string.Empty, this.configDataObject.DeviceName, string.Empty);
                    var param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty,
                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    var infoStr = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram, LogActionType.TimeProgramAliasIncorrectInjectionVolume, ExecutionState.failed, paramList, param);
                    this.RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, infoStr, infoStr, false);
                  }

                  break;
                }

              case TTAliasInjectionVolumeInput.FromSampleData:
                {
                  // Same half-loop limit, applied to the volume parsed from the step's own
                  // parameters.
                  if (volume <= 0.5 * sampleLoopVolume.Value)
                  {
                    this.PartialLoopInjection(cancellationToken, volume, rinsingVolume, airSegment, headSpacePressure, washAfterInjection, syringeSpeed, needleHeight);
                  }
                  else
                  {
                    var paramList = LogHelper.Instance.GetParamList(null, string.Empty, "Partial", volume.ToString(),
                        string.Empty, string.Empty, string.Empty, string.Empty, this.configDataObject.DeviceName, string.Empty);
                    var param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty,
                        string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    var infoStr = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram, LogActionType.TimeProgramAliasIncorrectInjectionVolume, ExecutionState.failed, paramList, param);
                    this.RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, infoStr, infoStr, false);
                  }

                  break;
                }
            }
          }
          finally
          {
            resourceLockHelper.UnlockResource(timeProgramEntry);
          }
        }
        else
        {
          this.RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, errorMessage, errorMessageEn, false);
        }
      }
    }

    /// <summary>
    /// Needs both the loop volume and the needle volume. If either is missing, the step does
    /// nothing and logs nothing. Otherwise it follows the partial-loop pattern, except that the
    /// volume must lie between 0 and maxPickupVolume inclusive.
    /// </summary>
    internal void PickupLoopInjection(TimeProgramEntry timeProgramEntry, CancellationToken cancellationToken)
    {
      var sampleLoopVolume = this.configDataObject.Instrument.SampleLoopVolume;
      if (sampleLoopVolume.HasValue)
      {
        var needleVolume = this.configDataObject.Instrument.NeedleVolume;
        if (needleVolume.HasValue)
        {
          var sampleLoop = sampleLoopVolume.Value;
          var needle = needleVolume.Value;

          // Reserves three needle volumes from the loop and allows half of the rest, rounded down.
          // Example: loop 100 and needle 10 give floor(0.5 × 70) = 35, and loop 101 gives
          // floor(35.5) = 35. If three needle volumes exceed the loop, the maximum is negative and
          // every volume fails the range check below.
          var maxPickupVolume = (int)Math.Floor(0.5 * (sampleLoop - (3 * needle)));

          ParsePickupLoopInjectionParameters(
              timeProgramEntry.Parameters,
              out TTAliasInjectionVolumeInput injectionVolumeInput,
              out int volume,
              out int transportVolume,
              out bool airSegment,
              out bool headSpacePressure,
              out bool washAfterInjection,
              out SyringeSpeed syringeSpeed,
              out float needleHeight);

          string errorMessage, errorMessageEn;
          bool resourceLocked = resourceLockHelper.LockResource(timeProgramEntry, this.ConfigDataObject.DeviceName, out errorMessage, out errorMessageEn);
          if (resourceLocked)
          {
            try
            {
              switch (injectionVolumeInput)
              {
                case TTAliasInjectionVolumeInput.FromMethod:
                  {
                    // Same handling of a missing method volume as the partial-loop step, with
                    // "Pickup" as the mode text in the log parameters.
                    if (!this.currentSampleInjectionType.VolumeSpecified)
                    {
                      var paramList = LogHelper.Instance.GetParamList(null, string.Empty, "Pickup", "Use Method",
                          string.Empty, string.Empty, string.Empty, string.Empty, this.configDataObject.DeviceName, string.Empty);
                      var param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty,
                          string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                      var infoStr = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram, LogActionType.TimeProgramAliasIncorrectInjectionVolume, ExecutionState.failed, paramList, param);
                      this.RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, infoStr, infoStr, false);
                      break;
                    }

                    // Both ends are inclusive. With a maximum of 35, volumes 0 through 35 run,
                    // while -1 and 36 are logged and the current run is aborted.
                    if (((int)this.currentSampleInjectionType.InjectionVolume >= 0) &&
                        ((int)this.currentSampleInjectionType.InjectionVolume <= maxPickupVolume))
                    {
                      this.PickupLoopInjection(cancellationToken, (int)this.currentSampleInjectionType.InjectionVolume, transportVolume, airSegment,
                          headSpacePressure, washAfterInjection, syringeSpeed, needleHeight);
                    }
                    else
                    {
                      var paramList = LogHelper.Instance.GetParamList(null, string.Empty, "Pickup",
                          ((int)this.currentSampleInjectionType.InjectionVolume).ToString(), string.Empty, string.Empty, string.Empty, string.Empty, this.configDataObject.DeviceName, string.Empty);
                      var param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty,
                          string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                      var infoStr = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram, LogActionType.TimeProgramAliasIncorrectInjectionVolume, ExecutionState.failed, paramList, param);
                      this.RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, infoStr, infoStr, false);
                    }

                    break;
                  }

                case TTAliasInjectionVolumeInput.FromSampleData:
                  {
                    if ((volume >= 0) &&
                        (volume <= maxPickupVolume))
                    {
                      this.PickupLoopInjection(cancellationToken, volume, transportVolume, airSegment, headSpacePressure, washAfterInjection, syringeSpeed, needleHeight);
                    }
                    else
                    {
                      var paramList = LogHelper.Instance.GetParamList(null, string.Empty, "Pickup", volume.ToString(),
                          string.Empty, string.Empty, string.Empty, string.Empty, this.configDataObject.DeviceName, string.Empty);
                      var param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty,
                          string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                      var infoStr = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram, LogActionType.TimeProgramAliasIncorrectInjectionVolume, ExecutionState.failed, paramList, param);
                      this.RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, infoStr, infoStr, false);
                    }

                    break;
                  }
              }
            }
            finally
            {
              resourceLockHelper.UnlockResource(timeProgramEntry);
            }
          }
          else
          {
            this.RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, errorMessage, errorMessageEn, false);
          }
        }
      }
    }

    /// <summary>
    /// Unlike the injection steps, parameters are parsed inside the try, so a parse failure still
    /// releases the lock. syringeVolumeInput picks the volume: the current sample's injection
    /// volume, the volume from the step parameters, or the next sample's injection volume.
    /// </summary>
    internal void Syringe(TimeProgramEntry timeProgramEntry, CancellationToken cancellationToken)
    {
      string errorMessage, errorMessageEn;
      bool resourceLocked = resourceLockHelper.LockResource(timeProgramEntry, this.ConfigDataObject.DeviceName, out errorMessage, out errorMessageEn);
      if (resourceLocked)
      {
        try
        {
          ParseSyringeParameters(
              timeProgramEntry.Function.ToString(),
              timeProgramEntry.Parameters,
              out SyringeMode mode,
              out int volume,
              out SyringeValvePosition position,
              out SyringeSpeed syringeSpeed,
              out TTAliasSyringeVolumeInput syringeVolumeInput);

          switch (syringeVolumeInput)
          {
            // An unlisted volume source returns with no syringe action and no log entry. The
            // return still passes through the finally, which releases the lock.
            default:
              return;

            case TTAliasSyringeVolumeInput.FromSampleData:
              this.Syringe(cancellationToken, mode, (int)this.currentSampleInjectionType.InjectionVolume, position, syringeSpeed, syringeVolumeInput);
              break;

            case TTAliasSyringeVolumeInput.FromMethod:
              this.Syringe(cancellationToken, mode, volume, position, syringeSpeed, syringeVolumeInput);
              break;

            case TTAliasSyringeVolumeInput.FromSampleDataNextLine:
              // Reads nextSampleInjectionType, so the syringe moves the volume of the following
              // sample, not the current one.
              this.Syringe(cancellationToken, mode, (int)this.nextSampleInjectionType.InjectionVolume, position, syringeSpeed, syringeVolumeInput);
              break;
          }
        }
        finally
        {
          resourceLockHelper.UnlockResource(timeProgramEntry);
        }
      }
      else
      {
        this.RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, errorMessage, errorMessageEn, false);
      }
    }

    /// <summary>
    /// Switches the syringe valve to the position parsed from the step, using the same
    /// lock-and-release pattern as the other steps. No volume is involved.
    /// </summary>
    internal void SyringeSwitchPosition(TimeProgramEntry timeProgramEntry, CancellationToken cancellationToken)
    {
      string errorMessage, errorMessageEn;
      bool resourceLocked = resourceLockHelper.LockResource(timeProgramEntry, this.ConfigDataObject.DeviceName, out errorMessage, out errorMessageEn);
      if (resourceLocked)
      {
        try
        {
          ParseSyringeSwitchParameters(
              timeProgramEntry.Parameters,
              out SyringeValvePosition position);

          this.SyringeSwitch(cancellationToken, position);
        }
        finally
        {
          resourceLockHelper.UnlockResource(timeProgramEntry);
        }
      }
      else
      {
        this.RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, errorMessage, errorMessageEn, false);
      }
    }

    /// <summary>
    /// Only wraps the wash overload in the resource lock. No parameters are read from the entry.
    /// </summary>
    internal void Wash(TimeProgramEntry timeProgramEntry, CancellationToken cancellationToken)
    {
      string errorMessage, errorMessageEn;
      bool resourceLocked = resourceLockHelper.LockResource(timeProgramEntry, this.ConfigDataObject.DeviceName, out errorMessage, out errorMessageEn);
      if (resourceLocked)
      {
        try
        {
          this.Wash(cancellationToken);
        }
        finally
        {
          resourceLockHelper.UnlockResource(timeProgramEntry);
        }
      }
      else
      {
        this.RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, errorMessage, errorMessageEn, false);
      }
    }

    /// <summary>
    /// Runs under ConnectionStateLock so its state change does not interleave with other code
    /// holding that lock. Only GENERAL_IO_ERROR triggers any action; SUCCESS and every other reason
    /// reach only the debug log.
    /// </summary>
    private void AliasDeviceConnectionChanged(object sender, AliasConnectionChangedEventArgs e)
    {
      Debug.Log(DebugCategory.TimerControlIF, "e.Error=" + e.Reason);
      lock (ConnectionStateLock)
      {
        switch (e.Reason)
        {
          case Reason.SUCCESS:
            break;

          case Reason.GENERAL_IO_ERROR:
            {
              // Reports Disconnecting to the host but sets the internal state straight to
              // Disconnected. It then logs a lost connection with the device name, type id and
              // serial number, and aborts the sequence.
              this.RaiseSetDeviceConnectionState(EDeviceConnectionStates.Disconnecting);
              this.currentConnectionState = ConnectionState.Disconnected;
              IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                      null,
                      this.configDataObject.DeviceName,
                      this.configDataObject.TypeId,
                      this.configDataObject.SerialNumber,
                      string.Empty,
                      string.Empty,
                      string.Empty,
                      string.Empty,
                      string.Empty,
                      string.Empty);
              IList<IList<string>> param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty,
                  string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
              var infoStr = LogHelper.Instance.GetErrorMessage(
                      LogExecutionType.UpdateState,
                      LogActionType.InstrumentConnectionLost,
                      ExecutionState.failed,
                      paramList,
                      param);
              this.RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, infoStr, infoStr, false);
              break;
            }

          default:
            break;
        }
      }
    }

    /// <summary>
    /// Idle clears the device error state. Failed sets it, logs the error and sets completion
    /// signals. Any other status reaches only the debug log.
    /// </summary>
    private void AliasDeviceStateChangedEvent(object sender, AliasStateNotificationEventArgs e)
    {
      Debug.Log(DebugCategory.TimerControlIF, $"Status ={e.Status}, e.Description={e.Description}");
      switch (e.Status)
      {
        case AliasStatus.Idle:
          {
            this.RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);
            break;
          }

        case AliasStatus.Failed:
          {
            this.RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
            // An ErrorCode of -1 selects the filtered message type: the description goes through
            // ErrorDecodingHelper.FilterErrorMessage and the code parameter is left empty. Any
            // other code is logged with the raw description and the code as text.
            var actionType = e.ErrorCode == -1 ? LogActionType.AliasFilteredErrorMessage : LogActionType.AliasErrorMessage;
            var paramList = LogHelper.Instance.GetParamList(null, e.ErrorCode == -1 ? ErrorDecodingHelper.FilterErrorMessage(e.Description) : e.Description,
                e.ErrorCode != -1 ? e.ErrorCode.ToString() : string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, this.configDataObject.DeviceName, string.Empty);
            var param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                string.Empty, string.Empty, string.Empty, string.Empty);
            var logExecutionType = LogExecutionType.UpdateState;
            var infoStr = LogHelper.Instance.GetErrorMessage(logExecutionType, actionType, ExecutionState.failed, paramList, param);
            bool aborted;
            bool runStarted;
            // aborted and runStarted are copied once under DataObjectLock, so all the decisions
            // below use the same snapshot even if the fields change meanwhile.
            lock (DataObjectLock)
            {
              aborted = this.aborted;
              runStarted = this.runStarted;
            }

            // A syringe dispense or aspirate failure during a started run, after a syringe step
            // and before abort, is reported with eLogAndAbortCurrentRunOnly rather than eLogAndAbortSequence. Per the debug
            // text, this aborts only the current run. The check relies on the description text
            // starting exactly with these phrases.
            if (runStarted && this.syringeTimeProgramExecuted && !aborted &&
                (e.Description.StartsWith("Dispense of ") || e.Description.StartsWith("Aspirate of ")))
            {
              Debug.Log(DebugCategory.TimerControlIF, "eLogAndAbortCurrentRunOnly since syringeTimeProgramExecuted and error is (" + e.Description + ")");
              this.RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, infoStr, infoStr, false);
            }
            else
            {
              this.RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, infoStr, infoStr, false);
            }

            // A completion signal is set only for a started, non-aborted run whose matching
            // time-program flag is set. This one covers both injection steps and injector-switch
            // steps. The signals are set after RaiseLogError, whichever abort code was chosen.
            if ((this.injectionTimeProgramExecuted || this.injectorSwitchToInjectTimeProgramExecuted) && runStarted && !aborted)
            {
              Debug.Log(DebugCategory.TimerControlIF,
                  $@"Trigger injectorSwitchedToInjectPositionIsCompleted signal, 
                         injectionTimeProgramExecuted = {this.injectionTimeProgramExecuted}
                        ,injectorSwitchToInjectTimeProgramExecuted = {this.injectorSwitchToInjectTimeProgramExecuted} ");
              this.injectorSwitchedToInjectPositionIsCompleted.Set();
            }

            if (runStarted && this.syringeTimeProgramExecuted && !aborted)
            {
              Debug.Log(DebugCategory.TimerControlIF, "Trigger syringeActionIsCompleted signal");
              this.syringeActionIsCompleted.Set();
            }

            if (runStarted && this.washTimeProgramExecuted && !aborted)
            {
              Debug.Log(DebugCategory.TimerControlIF, "Trigger washActionIsCompleted signal");
              this.washActionIsCompleted.Set();
            }

            break;
          }
      }
    }

    /// <summary>
    /// Status updates are handed to the thread pool, so the caller returns at once. Each update is
    /// a separate work item, so updates can run at the same time and finish in any order.
    /// Exceptions are caught and logged, because an unhandled exception on a pool thread ends the
    /// process.
    /// </summary>
    private void AliasDeviceStatusChanged(object sender, ScStatusChangedEventArgs e)
    {
      Debug.Log(DebugCategory.TimerControlIF, $"Status Property {e.Property}  = {e.Value} ");

      ThreadPool.QueueUserWorkItem(c =>
      {
        try
        {
          this.UpdateStatusData(e);
        }
        catch (Exception ex)
        {
          Debug.LogErrorFormat(DebugCategory.TimerControlIF, "{0}", ex);
        }
      });
    }

    /// <summary>
    /// Sets rack types from the params of a direct command. Param IDs other than RackLeftType and
    /// RackRightType are ignored. A side missing from the params stays None.
    /// </summary>
    private void AssignWellPlates(DirectCommand directCommand)
    {
      Debug.Log(DebugCategory.TimerControlIF);
      var newLeftTrayIsConnected = false;
      var newRightTrayIsConnected = false;
      var assignmentSucceded = false;
      // The configured types are captured before any change, for the report at the end. Enum.Parse
      // on the int's text returns the enum member with that numeric value. These lines run before
      // the null check on aliasDevice.
      var currentLeftRackType = (RackType)Enum.Parse(typeof(RackType), this.configDataObject.Instrument.LeftRackType.ToString());
      var currentRightRackType = (RackType)Enum.Parse(typeof(RackType), this.configDataObject.Instrument.RightRackType.ToString());
      var leftRackType = RackType.None;
      var rightRackType = RackType.None;

      if (this.aliasDevice == null)
      {
        Debug.LogError(DebugCategory.TimerControlIF, "aliasDevice == null");
        return;
      }

      lock (DataObjectLock)
      {
        // With no params, the assignment is skipped and leftTrayIsNone and rightTrayIsNone keep
        // their old values. The configuration is still broadcast, and the report still runs with
        // both new types None.
        if (directCommand.Params?.Count > 0)
        {
          foreach (var param in directCommand.Params)
          {
            switch ((AliasDevicePropertySet)param.ID)
            {
              case AliasDevicePropertySet.RackLeftType:
                leftRackType = (RackType)param.Value;
                break;
              case AliasDevicePropertySet.RackRightType:
                rightRackType = (RackType)param.Value;
                break;
            }
          }

          this.leftTrayIsNone = leftRackType == RackType.None;
          this.rightTrayIsNone = rightRackType == RackType.None;

          // When only one side gets a rack, the device also gets that type on the empty side.
          // Example: left A and right None sets A on both positions on the device, stores A as the
          // left config type, keeps None as the right config type and reports None for the right
          // status. newRightTrayIsConnected holds the result of the second SetRackType.
          if (!this.leftTrayIsNone)
          {
            // assignmentSucceded reflects only this left-side call. The right-side result only
            // decides whether the right config type is updated.
            assignmentSucceded = this.aliasDevice.SetRackType(leftRackType.ToString(), PlatePosition.Left.ToString());
            if (assignmentSucceded)
            {
              lock (ConfigurationObjectLock)
              {
                this.configDataObject.Instrument.LeftRackType = (int)leftRackType;
              }
            }

            if (this.rightTrayIsNone)
            {
              newRightTrayIsConnected = this.aliasDevice.SetRackType(leftRackType.ToString(), PlatePosition.Right.ToString());
            }
          }

          if (!this.rightTrayIsNone)
          {
            if (this.aliasDevice.SetRackType(rightRackType.ToString(), PlatePosition.Right.ToString()))
            {
              lock (ConfigurationObjectLock)
              {
                this.configDataObject.Instrument.RightRackType = (int)rightRackType;
              }
            }

            if (this.leftTrayIsNone)
            {
              newLeftTrayIsConnected = this.aliasDevice.SetRackType(rightRackType.ToString(), PlatePosition.Left.ToString());
            }
          }

          // ConfigurationObjectLock is taken here while DataObjectLock is held. Each status is
          // reported through AliasDeviceStatusChanged, so the status update itself runs later on
          // the thread pool.
          if (this.leftTrayIsNone)
          {
            lock (ConfigurationObjectLock)
            {
              this.configDataObject.Instrument.LeftRackType = (int)RackType.None;
            }

            var scStatusChangedEventArgs = new ScStatusChangedEventArgs
            {
              Property = SCStatusProperty.LeftRackType,
              Type = IC.Control.Interfaces.ItemValueType.Integer,
              Value = RackType.None
            };

            this.AliasDeviceStatusChanged(this, scStatusChangedEventArgs);
          }
          else
          {
            var scStatusChangedEventArgs = new ScStatusChangedEventArgs
            {
              Property = SCStatusProperty.LeftRackType,
              Type = IC.Control.Interfaces.ItemValueType.Integer,
              Value = leftRackType
            };

            this.AliasDeviceStatusChanged(this, scStatusChangedEventArgs);
          }

          if (this.rightTrayIsNone)
          {
            lock (ConfigurationObjectLock)
            {
              this.configDataObject.Instrument.RightRackType = (int)RackType.None;
            }

            var scStatusChangedEventArgs = new ScStatusChangedEventArgs
            {
              Property = SCStatusProperty.RightRackType,
              Type = IC.Control.Interfaces.ItemValueType.Integer,
              Value = RackType.None
            };

            this.AliasDeviceStatusChanged(this, scStatusChangedEventArgs);
          }
          else
          {
            var scStatusChangedEventArgs = new ScStatusChangedEventArgs
            {
              Property = SCStatusProperty.RightRackType,
              Type = IC.Control.Interfaces.ItemValueType.Integer,
              Value = rightRackType
            };

            this.AliasDeviceStatusChanged(this, scStatusChangedEventArgs);
          }
        }

        lock (ConfigurationObjectLock)
        {
          // Every call that gets past the null check serializes the whole configuration to XML and
          // sends it with eConfigChanged, whether or not any SetRackType call succeeded.
          SerializableHelper.GetXml(this.configDataObject, out string configXMLString);
          Debug.Log(DebugCategory.TimerControlIF, configXMLString);
          this.RaiseDeviceNotification(EDeviceNotification.eConfigChanged, configXMLString);
        }

        this.ReportDirectControlAssignRacks(assignmentSucceded, newLeftTrayIsConnected, currentLeftRackType, leftRackType, newRightTrayIsConnected, currentRightRackType, rightRackType);
      }
    }

    /// <summary>
    /// Any BasicStateInfos property change, whatever the property, is passed on to StateInfoChanged
    /// with the current BasicStateInfos.
    /// </summary>
    private void BasicStateInfosPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      Debug.Log(DebugCategory.TimerControlIF);

      this.StateInfoChanged(this.BasicStateInfos);
    }

    /// <summary>
    /// Only ConnectionState is checked. A value outside the four listed states throws an
    /// RCFatalException that wraps an ArgumentOutOfRangeException. The other listed property names,
    /// and any unlisted name, return with no effect.
    /// </summary>
    private void BasicStatePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      Debug.Log(DebugCategory.TimerControlIF);
      BasicState basicState = this.BasicState;
      switch (e.PropertyName)
      {
        case "ConnectionState":
          switch (basicState.ConnectionState)
          {
            case EDeviceConnectionStates.Disconnected:
            case EDeviceConnectionStates.Disconnecting:
            case EDeviceConnectionStates.Connected:
            case EDeviceConnectionStates.Connecting:
              return;
            default:
              throw new RCFatalException(new ArgumentOutOfRangeException("ConnectionState"));
          }

        case "ErrorState":
        case "ReadyState":
        case "RunState":
          return;
      }
    }

    /// <summary>
    /// If the download task is not completed, only a debug line is written and
    /// downloadSettingsCompleted is not set. Otherwise the signal is set, after a wait for cooling
    /// when the method turns cooling on and asks to wait for a stable temperature.
    /// </summary>
    private void CheckCoolingTemp(Task downloadTask)
    {
      if (downloadTask.IsCompleted)
      {
        Debug.Log(DebugCategory.TimerControlIF, "Download settings task is completed");
        int currentCoolingTemp;
        int targetCoolingTemp;
        lock (DataObjectLock)
        {
          if (this.methodDataObject.Cooling.CoolingOn && this.methodDataObject.Cooling.CoolingWaitForStableTemp)
          {
            targetCoolingTemp = this.methodDataObject.Cooling.CoolingTemperature;
            // The lock on DataObjectLock is released during each sleep, so other code that takes
            // this lock can run while the cooling approaches the target.
            currentCoolingTemp = (int)this.SafeStatusDataObject.AliasModuleStatusList.First().CoolingTemperature;
            // Polls every 2 s until the first module's cooling temperature is at or below the
            // target. Example: with a target of 10, a reading of 14 sleeps and reads again, and a
            // reading of 10 ends the loop. The target is read again on each pass, so a change to
            // the method during the wait is used. First() throws if the module status list is
            // empty.
            while (currentCoolingTemp > targetCoolingTemp)
            {
              Debug.Log(DebugCategory.TimerControlIF, $"current Temperature {currentCoolingTemp} > target Temperature {targetCoolingTemp}");
              // The finally takes the monitor back even if the sleep throws, for example on a
              // thread interrupt. This keeps the enclosing lock statement's own release balanced.
              Monitor.Exit(DataObjectLock);
              try
              {
                Thread.Sleep(2000);
              }
              finally
              {
                Monitor.Enter(DataObjectLock);
              }
              targetCoolingTemp = this.methodDataObject.Cooling.CoolingTemperature;
              currentCoolingTemp = (int)this.SafeStatusDataObject.AliasModuleStatusList.First().CoolingTemperature;
            }
          }
        }

        // Reached after the cooling wait, or at once when cooling or waiting for a stable
        // temperature is off.
        this.downloadSettingsCompleted.Set();
      }
      else
      {
        Debug.Log(DebugCategory.TimerControlIF, "Download settings task is not completed");
      }
    }
  }
}
