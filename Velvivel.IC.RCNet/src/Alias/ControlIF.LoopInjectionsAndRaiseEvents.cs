/*
 * Turns time-program syringe entries into typed settings, runs partial-loop and pickup-loop
 * injections on the autosampler device, and forwards log, notification and state changes to the
 * host. An injection waits for the injection-information signal, arms the injection flags, runs
 * its device steps one by one with a cancellation check before each, waits for the inject-position
 * signal and then reports the outcome. A background loop polls the shared run-state field under
 * ThreadStateUpdateLock and pushes it through RaiseSetDeviceRunState. The state raisers update
 * basicState under BasicStateLock and forward only real changes. The Report helpers build
 * localized messages with LogHelper and send them through RaiseLogError, so a failed step becomes
 * a warning rather than an abort.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ContainerConfig;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.Types;
using Agilent.RapidControl.ResourceInterfaces;
using IC.SampleCenter;
using IC.SampleCenter.SparkClasses;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Method.StatusPanel;
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Trace = System.Diagnostics.Trace;

namespace Velvivel.IC.RCNet.Alias
{
    // CLASS controlIF ***************************************************************

    public partial class ControlIF : IRCControlIFBase, IRCControlRun,
        IRCControlAutosampler, IRCControlDeviceGroupRuntime,
        IRCControlPreSequencePhase, IRCControlPostSequencePhase,
        IRCControlExtendRun, IRCControlMethodUpload, IRCControlPretreatUpload,
        IRCControlBasicStates, IRCControlBasicStateInfoEvents, IRCControlIFBaseEvents, IRCIFBase,
        IRCControlDeviceStatus, IRCControlDeviceActivityState, IRCControlInjectionInfo,
        IRCControlBasicRunStatesEvents, IRCControlDeviceControl,
        ICustomControl, ICustomEvents,
        IRCResourcesProvider, IDisposable,
        // Autoconfig
        IRCAutoConfigControlIF, IRCAutoConfigControlIFBaseEvents, IRCPostAutoConfigIF,
        // Sample Extension
        IRCControlIFSampleExtension,
        // Analytical Results
        IRCControlAnalyticalResults,
        IRCControlSampleContainerDevice, IRCControlSampleContainerDeviceEvents,
        IRCSampleContainerDeviceConsumer
    {
        #region TimeProgram instructions

        /// <summary>
        /// Maps one syringe command plus its parameter list to mode, volume, valve port, speed and
        /// volume input. Parse errors are logged and swallowed, so callers always get a value for
        /// every out argument.
        /// </summary>
        private void ParseSyringeParameters(string command, List<TimeProgramEntryParameter> parameters
            , out SyringeMode mode, out int volume, out SyringeValvePosition syringePort
            , out SyringeSpeed syringeSpeed, out Velvivel.IC.RCNet.TTEditor.UserControls.
            TimeTable.UserControls.Alias.TTAliasSyringeVolumeInput volumeInput)
        {
            // Defaults are assigned before the try block so every out argument is set even if
            // parsing throws part way through the parameter list.
            volume = 0;
            syringePort = SyringeValvePosition.Reservoir;
            syringeSpeed = SyringeSpeed.Normal;
            mode = SyringeMode.Fill;
            volumeInput = Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias.TTAliasSyringeVolumeInput.FromMethod;
            try
            {

                // The mode is fixed here, before the parameter loop, so the order of the
                // parameters in the list never affects whether a Volume entry is used.
                switch (command)
                {
                    // Fill and Eject take the configured syringe volume and ignore any Volume
                    // parameter; with no configured volume they keep 0.
                    case "AliasFill":
                        mode = SyringeMode.Fill;
                        if (configDataObject.Instrument.SyringeVolume.HasValue)
                            volume = configDataObject.Instrument.SyringeVolume.Value;
                        break;
                    case "AliasEject":
                        mode = SyringeMode.Eject;
                        if (configDataObject.Instrument.SyringeVolume.HasValue)
                            volume = configDataObject.Instrument.SyringeVolume.Value;
                        break;
                    // Aspirate and Dispense get their volume only from a Volume parameter, so
                    // without one the volume stays 0.
                    case "AliasAspirate":
                        mode = SyringeMode.Aspirate;
                        break;
                    case "AliasDispense":
                        mode = SyringeMode.Dispense;
                        break;
                }

                // If a name occurs twice, the later entry wins. An unknown command leaves mode
                // Fill with volume 0, and in that case a Volume parameter is ignored too.
                foreach (var parameter in parameters)
                {
                    // Example: command "AliasAspirate" with Volume "250" gives mode Aspirate and
                    // volume 250. With "AliasFill" the same parameter is skipped and the volume is
                    // the configured syringe volume.
                    if (parameter.Name == "Volume" &&
                        (mode == SyringeMode.Aspirate || mode == SyringeMode.Dispense))
                        volume = int.Parse(parameter.Value.ToString());
                    else if (parameter.Name == "SyringePort")
                        syringePort =
                            (SyringeValvePosition) Enum.Parse(typeof (SyringeValvePosition),
                                parameter.Value.ToString());
                    else if (parameter.Name == "SyringeSpeed")
                        syringeSpeed =
                            (SyringeSpeed) Enum.Parse(typeof (SyringeSpeed), parameter.Value.ToString());
                    else if (parameter.Name == "VolumeInput")
                        volumeInput = 
                        (Velvivel.IC.RCNet.TTEditor.UserControls.
                            TimeTable.UserControls.Alias.TTAliasSyringeVolumeInput) Enum.Parse(typeof(Velvivel.IC.RCNet.TTEditor.UserControls.
                            TimeTable.UserControls.Alias.TTAliasSyringeVolumeInput), parameter.Value.ToString());
                }
            }
            catch (Exception ex)
            {
                // A FormatException from int.Parse, an ArgumentException from Enum.Parse or a null
                // Value ends the loop at that entry. Values parsed before it stay, and the rest
                // keep their defaults.
                Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        /// Reads the valve start position for a syringe switch entry. It falls back to Reservoir
        /// when no StartPosition entry exists or its text does not parse; if names repeat, the last
        /// one wins.
        /// </summary>
        private void ParseSyringeSwitchParameters(List<TimeProgramEntryParameter> parameters, out SyringeValvePosition syringePort)
        {
            // Set before the try block so the out argument is assigned even when Enum.Parse
            // throws.
            syringePort = SyringeValvePosition.Reservoir;
            try
            {
                foreach (var parameter in parameters)
                {
                    if (parameter.Name == "StartPosition")
                        syringePort =
                            (SyringeValvePosition)
                            Enum.Parse(typeof(SyringeValvePosition), parameter.Value.ToString());
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        /// Runs a partial-loop injection as a time-program step: needle to the sample, syringe
        /// speed, needle height, then the injection itself. It blocks until the inject-position
        /// signal or its timeout and then reports. Exceptions are logged and rethrown to the
        /// caller.
        /// </summary>
        private void PartialLoopInjection(CancellationToken cancellationToken, int injectionVolume
            , int rinsingVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection, SyringeSpeed syringeSpeed,
            float needleHeight)
        {
            Debug.Log(1, string.Format(@"injectionVolume={0}, rinsingVolume={1}, syringeSpeed={2}, 
                   airSegment ={3}, headSpacePressure ={4}, washAfterInjection={5}, 
                   needleHeight={6}", injectionVolume, rinsingVolume, syringeSpeed,
                   airSegment, headSpacePressure, washAfterInjection, needleHeight));

            var result = false;

            // A failed instrument ends the step at once with only a local log entry; no flags are
            // armed and nothing is reported to the host.
            if (aliasDevice.IsInstrumentFailed)
            {
                Debug.LogError(1, string.Format("IsInstrumentFailed ={0}", aliasDevice.IsInstrumentFailed));
                return;
            }

            try
            {
                // Blocks until the injection information has been set. On timeout the host gets an
                // abort-sequence error, which also moves the device to the Error state, and the
                // injection is not started.
                if (!setInjectionInformationCompleted.WaitOne(WaitForInjectionInfoTimeout))
                {
                    IList<IList<string>> paramList =
                        LogHelper.Instance.GetParamList(null, string.Empty, string.Empty
                        , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                        , configDataObject.DeviceName, string.Empty);

                    IList<IList<string>> rootParamList =
                        LogHelper.Instance.GetParamList(null, string.Empty, string.Empty
                        , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                        , string.Empty, string.Empty);

                    string logMessage =
                        LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl, LogActionType.AliasWrongInjectionSource, ExecutionState.failed, paramList, rootParamList);
                    RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, logMessage, logMessage);
                    return;
                }
                Debug.Log(1, "Wait InjectionInformationCompleted passed");

                // Arm flags
                injectionTimeProgramExecuted = true;
                // These flags are set only after the injection information has arrived, so a
                // timed-out wait leaves them as they were.
                injectionTimeProgramWithWashExecuted = washAfterInjection;
                // reset flag
                injectorSwitchedToInjectPositionIsCompleted.Reset();

                // Each step writes the same captured result variable, so the reported result is
                // the return value of the last step that ran. A false from an earlier step does
                // not stop the later ones.
                var actionList = new List<Action>();

                // The list is only built when not yet cancelled. The loop below checks the token
                // again before every step, so cancellation mid-sequence skips the remaining device
                // commands.
                if (!cancellationToken.IsCancellationRequested)
                {
                    actionList.Add(() => { result = aliasDevice.SetSamplePosition(); });

                    actionList.Add(() => { result = aliasDevice.SetSyringeSpeed((int)syringeSpeed); });

                    actionList.Add(() => { result = aliasDevice.SetNeedleHeight(needleHeight); });

                    actionList.Add(() =>
                    {
                        result = aliasDevice.PartialLoopInjection(injectionVolume
                            , rinsingVolume, airSegment, headSpacePressure, washAfterInjection);
                    });

                    foreach (var action in actionList)
                    {
                        // If the cancellation token has been marked for cancellation, then exit foreach
                        if (cancellationToken.IsCancellationRequested)
                        {
                            Debug.Log(1, "Execution of actionList was canceled");
                            break;
                        }
                        action();
                    }
                }

                // The reset above makes this wait pass only on a signal raised after this
                // injection started. A timeout is logged but does not stop the report below.
                if (!cancellationToken.IsCancellationRequested)
                {
                    if (!injectorSwitchedToInjectPositionIsCompleted.WaitOne(WaitForInjectionToCompleteTimeout))
                    {
                        Debug.LogError(1, "Timeout injectorSwitchedToInjectPositionIsCompleted");
                    }
                    Debug.Log(1, "Finished waiting for injectorSwitchedToInjectPositionIsCompleted signal");
                }

                // A cancelled run sends no report, even if some device steps have already
                // executed.
                if (!cancellationToken.IsCancellationRequested)
                {
                    // The needle height is formatted with one decimal, for example 7f becomes
                    // "7.0" and 12.3f becomes "12.3", using the current culture's decimal
                    // separator.
                    ReportTimeProgramPartialLoopInjectionState(result, aliasDevice.CurrentRackLocation, LogExecutionType.TimeProgram, syringeSpeed
                        , needleHeight.ToString("F1"), injectionVolume, rinsingVolume, airSegment
                        , headSpacePressure, washAfterInjection);
                }
            }
            catch(Exception ex)
            {
                Debug.LogError(1 , ex.Message);
                throw;
            }
         }

        /// <summary>
        /// Same flow as PartialLoopInjection, but the last device step is PickUpLoopInjection with
        /// a transport volume in place of the rinsing volume. The result is reported through the
        /// pickup-loop report.
        /// </summary>
        private void PickupLoopInjection(CancellationToken cancellationToken, int injectionVolume
            , int transportVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection
            , SyringeSpeed syringeSpeed, float needleHeight)
        {
            Debug.Log(1, string.Format(@"injectionVolume={0}, transportVolume={1}, syringeSpeed={2}, 
                   airSegment ={3}, headSpacePressure ={4}, washAfterInjection={5}, 
                   needleHeight={6}", injectionVolume, transportVolume, syringeSpeed,
                   airSegment, headSpacePressure, washAfterInjection, needleHeight));

            var result = false;
            // As in the partial-loop path, a failed instrument returns early without arming flags
            // or telling the host.
            if (aliasDevice.IsInstrumentFailed)
            {
                Debug.LogError(1, string.Format("IsInstrumentFailed ={0}", aliasDevice.IsInstrumentFailed));
                return;
            }

            try
            {
                // On timeout the abort-sequence error ends the whole sequence through
                // RaiseLogError, and no device command is sent.
                if (!setInjectionInformationCompleted.WaitOne(WaitForInjectionInfoTimeout))
                {
                    var paramList = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty,
                        string.Empty, string.Empty, string.Empty
                        , string.Empty, string.Empty, configDataObject.DeviceName, string.Empty);

                    var rootParamList =
                        LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty,
                            string.Empty, string.Empty
                            , string.Empty, string.Empty, string.Empty, string.Empty);

                    var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl, LogActionType.AliasWrongInjectionSource, ExecutionState.failed, paramList, rootParamList);
                    RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, logMessage, logMessage);
                    return;
                }
                Debug.Log(1, "Wait InjectionInformationCompleted passed");

                // Arm flags
                injectionTimeProgramExecuted = true;
                injectionTimeProgramWithWashExecuted = washAfterInjection;
                // reset flag
                injectorSwitchedToInjectPositionIsCompleted.Reset();

                // Only the return value of the last step that ran reaches the report, because
                // every lambda overwrites result.
                var actionList = new List<Action>();

                if (!cancellationToken.IsCancellationRequested)
                {
                    actionList.Add(() => { result = aliasDevice.SetSamplePosition(); });

                    actionList.Add(() => { result = aliasDevice.SetSyringeSpeed((int)syringeSpeed); });

                    actionList.Add(() => { result = aliasDevice.SetNeedleHeight(needleHeight); });

                    actionList.Add(() => { result = aliasDevice.PickUpLoopInjection(injectionVolume, transportVolume, airSegment, headSpacePressure, washAfterInjection); });

                    foreach (var action in actionList)
                    {
                        // If the cancellation token has been marked for cancellation, then exit foreach
                        if (cancellationToken.IsCancellationRequested)
                        {
                            Debug.Log(1, "Execution of actionList was canceled");
                            break;
                        }
                        action();
                    }
                }

                // Waits for the inject-position signal raised after the reset above. A timeout is
                // only logged, and the report still follows.
                if (!cancellationToken.IsCancellationRequested)
                {
                    if (!injectorSwitchedToInjectPositionIsCompleted.WaitOne(WaitForInjectionToCompleteTimeout))
                    {
                        Debug.LogError(1, "Timeout injectorSwitchedToInjectPositionIsCompleted");
                    }
                    Debug.Log(1, "Finished waiting for injectorSwitchedToInjectPositionIsCompleted signal");
                }

                if (!cancellationToken.IsCancellationRequested)
                {
                    ReportTimeProgramPickupLoopInjectionState(result, aliasDevice.CurrentRackLocation, LogExecutionType.TimeProgram, syringeSpeed
                        , needleHeight.ToString("F1"), injectionVolume, transportVolume, airSegment
                        , headSpacePressure, washAfterInjection);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
                throw;
            }
        }
        #endregion

        #region Process Run State thread

        /// <summary>
        /// Process run state on separate thread based on Run State updates
        /// </summary>
        private void ProcessRunStateChanges()
        {
            // Polls until stopProcessRunStateThread is set. Each pass copies the stop flag and the
            // latest run state under ThreadStateUpdateLock, then raises outside the lock so host
            // callbacks do not hold it.
            Debug.Log(1, string.Empty);

            while (true)
            {
                bool stopProcessRunState;
                lock (ThreadStateUpdateLock)
                {
                    stopProcessRunState = stopProcessRunStateThread;
                }

                // The stop flag is seen at most once per cycle, so shutdown can lag by one sleep
                // interval plus the time of the last raise.
                if (stopProcessRunState)
                {
                    return;
                }

                EDeviceRunStates newState;
                lock (ThreadStateUpdateLock)
                {
                    newState = newRunState;
                }

                // Raise event to notify run state has changed
                RaiseSetDeviceRunState(newState);

                Thread.Sleep(ProcessRunStateSleepTime);
            }
        }

        #endregion

        #region Execute Command helper functions

        /// <summary>
        /// Raises the needle to the top before moving the tray to the front exchange position, so
        /// the tray never moves while the needle is down. If the needle move fails, the tray is not
        /// moved.
        /// </summary>
        private void RackExchange()
        {
            Debug.Log(1, string.Empty);

            if (aliasDevice == null)
                return;

            // DataObjectLock serializes the device commands and the status update with other users
            // of the status data object.
            lock (DataObjectLock)
            {
                if (aliasDevice.SetNeedlePosition(NeedlePosition.Top))
                {
                    var success = aliasDevice.SetRackPosition(TraySpecialPosition.ExchangeTrayFront);
                    if (!success)
                    {
                        Debug.LogError(0, @"Failed SetRackPosition(ExchangeTrayFront)");
                    }
                    // The status entry at index 0 is updated only after a successful tray move, so
                    // a failed move leaves the last known rack position in place.
                    if (success)
                        SafeStatusDataObject.AliasModuleStatusList[0].RackPosition = aliasDevice.CurrentRackLocation;
                }
                else
                {
                    Debug.LogError(0, @"Failed SetNeedlePosition(Top)");
                }
            }
        }

        /// <summary>
        /// Same sequence as RackExchange, but it brings the tray to the needle-exchange position.
        /// </summary>
        private void RackToNeedleExchange()
        {
            Debug.Log(1, string.Empty);

            if (aliasDevice == null)
                return;

            lock (DataObjectLock)
            {
                if (aliasDevice.SetNeedlePosition(NeedlePosition.Top))
                {
                    var success = aliasDevice.SetRackPosition(TraySpecialPosition.ExchangeNeedle);
                    if (!success)
                    {
                        Debug.LogError(0, @"Failed SetRackPosition(ExchangeNeedle)");
                    }
                    // Only the first status entry is updated, and only after the device reports
                    // success.
                    if (success)
                        SafeStatusDataObject.AliasModuleStatusList[0].RackPosition = aliasDevice.CurrentRackLocation;
                }
                else
                {
                    Debug.LogError(0, @"Failed SetNeedlePosition(Top)");
                }
            }
        }

        #endregion

        #region Raise Event Handlers

        /// <summary>
        /// Writes the notification to the trace output and forwards it to the host tagged with this
        /// device's DeviceNum.
        /// </summary>
        private void RaiseDeviceNotification(EDeviceNotification notificationType, string notificationData)
        {
            Debug.Log(1, string.Empty);

            Trace.WriteLine(string.Format(@"Raise DeviceNotification (Type = {0}, Data = {1})"
                , notificationType, notificationData));
            CustomDeviceNotification(notificationType, notificationData, DeviceNum);
        }

        private void RaiseErrorMessageState(EDeviceErrorStates errorState, string errorMessage)
        {
            // A null or empty message drops the whole call, so the error state is not forwarded
            // either.
            if (string.IsNullOrEmpty(errorMessage))
                return;

            Debug.Log(1, errorMessage);

            Trace.WriteLine(errorMessage);
            CustomErrorMessageState(errorState, DeviceNum, errorMessage);
        }

        /// <summary>
        /// Forwards a log entry to the host. Extra local logging and state changes depend on the
        /// error code.
        /// </summary>
        private void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage
            , string errorMessageInEnglish, bool timeout = false)
        {
            Debug.Log(1, string.Empty);

            // Both message texts must be non-empty; otherwise nothing is logged or forwarded, even
            // for abort codes.
            if (string.IsNullOrEmpty(errorMessageInLocalLanguage) || string.IsNullOrEmpty(errorMessageInEnglish))
                return;

            var logMessage = string.Format(@"Raise RaiseLogError (ErrorCode = {0}, MessageEnglish = {1}, timeout={2})", errorCode, errorMessageInEnglish, timeout);
            switch (errorCode)
            {
                // eLogAndAbortSequence sends an extra run-aborting message to the host and sets the
                // device to NotReady before the original message is forwarded. The host therefore
                // receives two log entries.
                case ELogErrorCodes.eLogAndAbortSequence:
                    var paramList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    var rootParamList = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                    var message = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.RunAborting, ExecutionState.succeeded, paramList, rootParamList);
                    CustomLogError(ELogErrorCodes.eLogInformationMessage, message, message, DeviceNum, timeout);
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    Debug.LogError(1, logMessage);
                    break;
                // Puts the device in Error without the extra run-aborting message that
                // eLogAndAbortSequence sends.
                case ELogErrorCodes.eLogAndAbortCurrentRunOnly:
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    Debug.LogError(1, logMessage);
                    break;
                // eUnknown is still forwarded to the host through the CustomLogError call after the
                // switch.
                case ELogErrorCodes.eUnknown:
                    break;
                case ELogErrorCodes.eLogAndAbortSequenceAfterRunCompletes:
                    Debug.LogError(1, logMessage);
                    break;
                case ELogErrorCodes.eLogWarningMessage:
                    Debug.LogWarning(1, logMessage);
                    break;
                case ELogErrorCodes.eLogInformationMessage:
                    Debug.Log(1, logMessage);
                    break;
                case ELogErrorCodes.eLogDataAuditTrailEntry:
                    Debug.Log(1, logMessage);
                    break;
                case ELogErrorCodes.eLogAndUserStoppedCurrentRun:
                    Debug.Log(1, logMessage);
                    break;
                default:
                    // A code outside the handled set throws before anything reaches the host, so a
                    // newly added ELogErrorCodes member needs a case here.
                    throw new ArgumentOutOfRangeException("errorCode", errorCode, null);
            }

            Debug.Log(1, errorMessageInEnglish);
            // Every handled code, including eUnknown, ends here. The timeout flag is passed
            // through unchanged.
            CustomLogError(errorCode, errorMessageInLocalLanguage, errorMessageInEnglish, DeviceNum, timeout);
        }

        /// <summary>
        /// Forwards a connection-state change only when it differs from the current one, so
        /// repeated calls with the same state raise nothing.
        /// </summary>
        private void RaiseSetDeviceConnectionState(EDeviceConnectionStates state)
        {
            Debug.Log(1, string.Empty);

            // BasicState is read into a local so the comparison and the old value in the log
            // message come from the same snapshot.
            var currentBasicState = BasicState;
            if (currentBasicState.ConnectionState == state)
                return;

            var stateInfo = string.Format(@"Raise SetDeviceConnectionState (DeviceNum={2}, Old State = {0}, New State = {1})",
                currentBasicState.ConnectionState, state, DeviceNum);
            Debug.Log(1, stateInfo);

            Trace.WriteLine(stateInfo);

            lock (BasicStateLock)
            {
                basicState.ConnectionState = state;
            }

            // The forwarded value is read back from BasicState after the lock is released, rather
            // than taken from the argument.
            CustomSetDeviceConnectionState(BasicState.ConnectionState, DeviceNum);
        }

        /// <summary>
        /// Same pattern as the connection-state raiser. RaiseLogError uses it to move the device
        /// into Error for abort codes, and a second Error call is ignored.
        /// </summary>
        private void RaiseSetDeviceErrorState(EDeviceErrorStates state)
        {
            var currentBasicState = BasicState;
            if (currentBasicState.ErrorState == state)
                return;

            var stateInfo = string.Format(@"Raise SetDeviceErrorState (DeviceNum={2}, Old State = {0}, New State = {1})",
                currentBasicState.ErrorState, state, DeviceNum);
            Debug.Log(1, stateInfo);

            Trace.WriteLine(stateInfo);

            lock (BasicStateLock)
            {
                basicState.ErrorState = state;
            }

            CustomSetDeviceErrorState(BasicState.ErrorState, DeviceNum);
        }

        /// <summary>
        /// Updates and forwards the ready state only on a change. The new value is written under
        /// BasicStateLock and the host is called outside it.
        /// </summary>
        private void RaiseSetDeviceReadyState(EDeviceReadyStates state)
        {
            var currentBasicState = BasicState;
            if (currentBasicState.ReadyState == state)
                return;

            var stateInfo = string.Format(@"Raise SetDeviceReadyState (DeviceNum={2}, Old State = {0}, New State = {1})",
                currentBasicState.ReadyState, state, DeviceNum);
            Debug.Log(1, stateInfo);

            Trace.WriteLine(stateInfo);

            lock (BasicStateLock)
            {
                basicState.ReadyState = state;
            }

            CustomSetDeviceReadyState(BasicState.ReadyState, DeviceNum);
        }

        /// <summary>
        /// Called repeatedly by the run-state polling loop; the equality check below keeps that
        /// loop from flooding the host with the same state.
        /// </summary>
        private void RaiseSetDeviceRunState(EDeviceRunStates state)
        {
            Debug.Log(1, string.Empty);

            var currentBasicState = BasicState;
            if (currentBasicState.RunState == state)
                return;

            var stateInfo = string.Format(@"Raise SetDeviceRunState (DeviceNum={2}, Old State = {0}, New State = {1})",
                currentBasicState.RunState, state, DeviceNum);
            Debug.Log(1, stateInfo);

            Trace.WriteLine(stateInfo);

            lock (BasicStateLock)
            {
                basicState.RunState = state;
            }

            CustomSetDeviceRunState(BasicState.RunState, DeviceNum);
        }

        private void RaiseStatusChanged(ScStatusChangedEventArgs e)
        {
            // The delegate is copied into a local so the null check and the call use the same
            // delegate, even if a handler is removed on another thread in between.
            var handler = StatusChangedEvent;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Reports a compressor switch from a time program or direct control. The caller picks the
        /// execution type, and the on/off value picks the action text. Success is logged as
        /// information, failure as a warning.
        /// </summary>
        private void ReportCompressor(bool result, OnOff onOff, LogExecutionType logExecutionType)
        {
            var stateResult = ExecutionState.succeeded;
            var eLogErrorCodes = ELogErrorCodes.eLogInformationMessage;
            if (!result)
            {
                stateResult = ExecutionState.failed;
                eLogErrorCodes = ELogErrorCodes.eLogWarningMessage;
            }

            var paramList = LogHelper.Instance.GetParamList(null, string.Empty
                , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                , configDataObject.DeviceName, string.Empty);
            var rootParamList = LogHelper.Instance.GetParamList(null, string.Empty
                , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                , string.Empty, string.Empty);

            var onOffStatus = (onOff == OnOff.On)
                                            ? LogActionType.MethodAliasCompressorOn
                                            : LogActionType.MethodAliasCompressorOff;
            var logMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, onOffStatus, stateResult
                , paramList, rootParamList);
            RaiseLogError(eLogErrorCodes, logMessage, logMessage);
            // A failure is logged twice locally: once as a warning inside RaiseLogError and once
            // as an error here.
            if (stateResult == ExecutionState.failed)
                Debug.LogError(1, logMessage);
        }

        /// <summary>
        /// Method-start version: the execution type is always MethodStartParameters, one combined
        /// action text is used, and the on/off value goes into the first parameter slot as text.
        /// </summary>
        private void ReportCompressor(bool result, OnOff onOff)
        {
            var stateResult = ExecutionState.succeeded;
            var eLogErrorCodes = ELogErrorCodes.eLogInformationMessage;
            if (!result)
            {
                stateResult = ExecutionState.failed;
                eLogErrorCodes = ELogErrorCodes.eLogWarningMessage;
            }

            var paramList = LogHelper.Instance.GetParamList(null, onOff.ToString()
                , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                , configDataObject.DeviceName, string.Empty);
            var rootParamList = LogHelper.Instance.GetParamList(null, string.Empty
                , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                , string.Empty, string.Empty);

            var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.MethodStartParameters, LogActionType.MethodAliasCompressorOnOff
                , stateResult, paramList, rootParamList);
            RaiseLogError(eLogErrorCodes, logMessage, logMessage);
            if (stateResult == ExecutionState.failed)
                Debug.LogError(1, logMessage);
        }

        /// <summary>
        /// Reports the cooling setting at method start. When cooling is on, the first two parameter
        /// slots hold the set point and whether to wait for a stable temperature.
        /// </summary>
        private void ReportCooling(bool result, OnOff onOff, int setPoint, bool waitForStableTemp)
        {
            var stateResult = ExecutionState.succeeded;
            var eLogErrorCodes = ELogErrorCodes.eLogInformationMessage;
            if (!result)
            {
                stateResult = ExecutionState.failed;
                eLogErrorCodes = ELogErrorCodes.eLogWarningMessage;
            }

            // Example: On with setPoint 10 and waitForStableTemp true gives "10" and "Yes". Off
            // leaves both slots empty and keeps only the device name.
            var paramList = (onOff == OnOff.On)
                                ? LogHelper.Instance.GetParamList(null, setPoint.ToString()
                                    , waitForStableTemp?"Yes" : "No"
                                    , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                                    , configDataObject.DeviceName, string.Empty)
                                : LogHelper.Instance.GetParamList(null, string.Empty
                                    , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                                    , configDataObject.DeviceName, string.Empty);
            var rootParamList = LogHelper.Instance.GetParamList(null, string.Empty
                , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                , string.Empty, string.Empty);

            var onOffStatus = (onOff == OnOff.On)
                                            ? LogActionType.MethodAliasCoolingOn
                                            : LogActionType.MethodAliasCoolingOff;
            var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.MethodStartParameters, onOffStatus, stateResult
                , paramList, rootParamList);
            RaiseLogError(eLogErrorCodes, logMessage, logMessage);
            if (stateResult == ExecutionState.failed)
                Debug.LogError(1, logMessage);
        }

        /// <summary>
        /// Reports a direct-control rack assignment. The parameters are passed in the order old
        /// left, old right, new left, new right, each as a rack description, followed by the device
        /// name.
        /// </summary>
        private void ReportDirectControlAssignRacks(bool result, bool leftRackIsChanged
            , RackType oldLeftRackType, RackType newLeftRackType
            , bool rightRackIsChanged, RackType oldRightRackType, RackType newRightRackType)
        {
            var stateResult = ExecutionState.succeeded;
            var eLogErrorCodes = ELogErrorCodes.eLogInformationMessage;
            if (!result)
            {
                stateResult = ExecutionState.failed;
                eLogErrorCodes = ELogErrorCodes.eLogWarningMessage;
            }

            var paramList = LogHelper.Instance.GetParamList(null, GetRackDescription(oldLeftRackType)
                , GetRackDescription(oldRightRackType), GetRackDescription(newLeftRackType), GetRackDescription(newRightRackType)
                , string.Empty, string.Empty, string.Empty
                , configDataObject.DeviceName, string.Empty);
            var rootParamList = LogHelper.Instance.GetParamList(null, string.Empty
                , string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty
                , string.Empty, string.Empty);

            // A failed assignment is sent as a warning, so it never aborts a run or sequence.
            var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl, LogActionType.AliasAssignRacks, stateResult
                , paramList, rootParamList);
            RaiseLogError(eLogErrorCodes, logMessage, logMessage);
            if (stateResult == ExecutionState.failed)
                Debug.LogError(1, logMessage);
        }

        #endregion
    }
}
