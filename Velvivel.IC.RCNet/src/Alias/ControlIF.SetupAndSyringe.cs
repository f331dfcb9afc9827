/*
 * Brings the connected device in line with the stored configuration and method, and drives its
 * syringe during time programs and direct control. SendConfigSettings pushes configured volumes
 * and rack types to the device, and UpdateConfigurationFromInstrument copies the firmware revision
 * back into the configuration. SetupMethod takes a fresh method object and applies compressor,
 * injector and cooling start parameters in that order. Each start-parameter step compares against
 * the first module status entry and calls the device only on a difference. The time-program
 * syringe steps wait for injection information before acting, check the cancellation token between
 * steps and rethrow exceptions, while the start-parameter methods log and swallow them.
 * StartPostRun ends a run through SetupIdleAndReady unless the time program is still in progress.
 */
namespace Velvivel.IC.RCNet.Alias
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Agilent.RapidControl;
    using Agilent.RapidControl.AnalyticalResults;
    using Agilent.RapidControl.AutoConfigControlInterfaces;
    using Agilent.RapidControl.ContainerConfig;
    using Agilent.RapidControl.ControlInterfaces;
    using Agilent.RapidControl.Types;
    using Velvivel.IC.Control.Interfaces;
    using Velvivel.IC.Method.Instruments.Modules;
    using Velvivel.IC.Method.StatusPanel;
    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.LogHelpers;
    using Velvivel.IC.RCNet.PlugIn;
    using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;
    using global::IC.SampleCenter.SparkClasses;

    public partial class ControlIF
    {
        /// <summary>
        /// Pushes configured volumes and rack types to the device wherever they differ from its
        /// live configuration for this serial number. A setting is sent only when both sides have a
        /// value and the values differ; if either side is null the device keeps its current value.
        /// Returns without any change when no live configuration is available.
        /// </summary>
        private void SendConfigSettings()
        {
            Debug.Log(1, string.Empty);
            var liveInstrument = aliasDevice.GetLiveInstrumentConfiguration(0, configDataObject.SerialNumber);
            if (liveInstrument == null)
            {
                return;
            }

            var configured = configDataObject.Instrument;

            // Example: a configured syringe volume of 500 against a live 250 sends 500; a null or
            // equal configured value sends nothing.
            if (configured.SyringeVolume.HasValue && liveInstrument.SyringeVolume.HasValue
                && liveInstrument.SyringeVolume.Value != configured.SyringeVolume.Value)
            {
                aliasDevice.SetLiveVolume(SCStatusProperty.SyringeVolume, configured.SyringeVolume.Value);
                Debug.Log(1, string.Format("SyringeVolume must be changed {0} -> {1}", liveInstrument.SyringeVolume.Value, configured.SyringeVolume.Value));
            }

            if (configured.BufferLoopVolume.HasValue && liveInstrument.BufferLoopVolume.HasValue
                && liveInstrument.BufferLoopVolume.Value != configured.BufferLoopVolume.Value)
            {
                Debug.Log(1, string.Format("BufferLoopVolume must be changed {0} -> {1}", liveInstrument.BufferLoopVolume.Value, configured.BufferLoopVolume.Value));
                aliasDevice.SetLiveVolume(SCStatusProperty.BufferLoopVolume, configured.BufferLoopVolume.Value);
            }

            if (configured.SampleLoopVolume.HasValue && liveInstrument.SampleLoopVolume.HasValue
                && liveInstrument.SampleLoopVolume.Value != configured.SampleLoopVolume.Value)
            {
                Debug.Log(1, string.Format("SampleLoopVolume must be changed {0} -> {1}", liveInstrument.SampleLoopVolume.Value, configured.SampleLoopVolume.Value));
                aliasDevice.SetLiveVolume(SCStatusProperty.SampleLoopVolume, configured.SampleLoopVolume.Value);
            }

            if (configured.NeedleVolume.HasValue && liveInstrument.NeedleVolume.HasValue
                && liveInstrument.NeedleVolume.Value != configured.NeedleVolume.Value)
            {
                Debug.Log(1, string.Format("NeedleVolume must be changed {0} -> {1}", liveInstrument.NeedleVolume.Value, configured.NeedleVolume.Value));
                aliasDevice.SetLiveVolume(SCStatusProperty.NeedleVolume, configured.NeedleVolume.Value);
            }

            if (configured.LeftRackType.HasValue && liveInstrument.LeftRackType.HasValue
                && liveInstrument.LeftRackType.Value != configured.LeftRackType.Value)
            {
                Debug.Log(1, string.Format("LeftRackType must be changed {0} -> {1}", liveInstrument.LeftRackType.Value, configured.LeftRackType.Value));
                // A rack type of None is never sent to the device. Only the matching tray-is-none
                // flag is set, so the flag changes only when the configured and live types differ.
                if (configured.LeftRackType.Value != (int)RackType.None)
                {
                    // The rack type is sent as its integer value in text form, together with the
                    // plate position's enum name.
                    aliasDevice.SetRackType(configured.LeftRackType.Value.ToString(), PlatePosition.Left.ToString());
                    leftTrayIsNone = false;
                }
                else
                {
                    leftTrayIsNone = true;
                }
            }

            if (configured.RightRackType.HasValue && liveInstrument.RightRackType.HasValue
                && liveInstrument.RightRackType.Value != configured.RightRackType.Value)
            {
                Debug.Log(1, string.Format("RightRackType must be changed {0} -> {1}", liveInstrument.RightRackType.Value, configured.RightRackType.Value));
                if (configured.RightRackType.Value != (int)RackType.None)
                {
                    aliasDevice.SetRackType(configured.RightRackType.Value.ToString(), PlatePosition.Right.ToString());
                    rightTrayIsNone = false;
                }
                else
                {
                    rightTrayIsNone = true;
                }
            }
        }

        /// <summary>
        /// Switches the compressor only when the requested state differs from the state in the
        /// first module status entry, then reports the outcome. When the compressor is already in
        /// the requested state it reports success without a device call. Exceptions are logged and
        /// swallowed, and no report is made in that case.
        /// </summary>
        private void SetCompressorStartParams(CompressorDataObject compressorDataObject)
        {
            Debug.Log(1, string.Empty);
            try
            {
                OnOff requested = compressorDataObject.CompressorOn ? OnOff.On : OnOff.Off;
                bool isOn = SafeStatusDataObject.AliasModuleStatusList[0].CompressorIsOn;
                // True exactly when the current state and the request disagree, e.g. on with Off
                // requested, or off with On requested.
                if ((isOn && requested == OnOff.Off) || (!isOn && requested == OnOff.On))
                {
                    bool success = aliasDevice.SetCompressorOnOff(requested);
                    ReportCompressor(success, requested);
                }
                else
                {
                    ReportCompressor(true, requested);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        /// Applies the set point first and the on/off state second, each only when it differs from
        /// the first module status entry. success holds the result of the last device call made, or
        /// true when neither call was needed. Exceptions are logged and swallowed without a report.
        /// </summary>
        private void SetCoolingStartParams(CoolingDataObject coolingDataObject)
        {
            Debug.Log(1, string.Empty);
            try
            {
                OnOff requested = coolingDataObject.CoolingOn ? OnOff.On : OnOff.Off;
                int temperature = coolingDataObject.CoolingTemperature;
                bool success = true;
                bool waitForStableTemp = coolingDataObject.CoolingWaitForStableTemp;
                var moduleStatus = SafeStatusDataObject.AliasModuleStatusList[0];
                if (moduleStatus.CoolingSetPoint != temperature)
                {
                    success = aliasDevice.SetCoolingSetPoint(temperature);
                }

                bool isOn = SafeStatusDataObject.AliasModuleStatusList[0].CoolingIsOn;
                if ((isOn && requested == OnOff.Off) || (!isOn && requested == OnOff.On))
                {
                    success = aliasDevice.SetCoolingOnOff(requested);
                }

                ReportCooling(success, requested, coolingSetPoint, waitForStableTemp);
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        /// Parses the current injector position name from the first module status entry into
        /// InjectorStartPosition. A name that does not parse throws, which is logged and leaves the
        /// switch unreported. MaintainCurrent, or a request equal to the current position, is
        /// reported as success without moving the valve.
        /// </summary>
        private void SetInjectorStartParams(InjectorDataObject injectorDataObject)
        {
            Debug.Log(1, string.Empty);
            try
            {
                var currentPosition = (InjectorStartPosition)Enum.Parse(typeof(InjectorStartPosition), SafeStatusDataObject.AliasModuleStatusList[0].InjectorPosition);
                // The request is cast directly from its integer, so its numbering must match
                // InjectorStartPosition.
                var requestedPosition = (InjectorStartPosition)injectorDataObject.InjectorPosition;
                if (requestedPosition == InjectorStartPosition.MaintainCurrent || requestedPosition == currentPosition)
                {
                    ReportInjectorSwitch(true, requestedPosition, LogExecutionType.MethodStartParameters, LogActionType.MethodAliasInjectorSwitch);
                }
                else
                {
                    bool success = aliasDevice.SetInjectorPosition(requestedPosition);
                    ReportInjectorSwitch(success, requestedPosition, LogExecutionType.MethodStartParameters, LogActionType.MethodAliasInjectorSwitch);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        /// Returns the device to the idle run state first and only then raises the ready state;
        /// StartPostRun finishes every run that passes its checks here.
        /// </summary>
        private void SetupIdleAndReady()
        {
            Debug.Log(1, string.Empty);
            RequestRunStateChange(EDeviceRunStates.eRIdle);
            RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
        }

        /// <summary>
        /// Replaces the shared method with a new MethodDataObject built from it under
        /// MethodDataObjectLock. It then applies start parameters from that object in the order
        /// compressor, injector, cooling, skipping any section that is null. Nothing happens when
        /// no method has been set.
        /// </summary>
        private void SetupMethod()
        {
            Debug.Log(1, string.Empty);
            if (methodDataObject == null)
            {
                return;
            }

            lock (MethodDataObjectLock)
            {
                methodDataObject = new MethodDataObject(methodDataObject);
            }

            if (methodDataObject.Compressor != null)
            {
                SetCompressorStartParams(methodDataObject.Compressor);
            }

            if (methodDataObject.Injector != null)
            {
                SetInjectorStartParams(methodDataObject.Injector);
            }

            if (methodDataObject.Cooling != null)
            {
                SetCoolingStartParams(methodDataObject.Cooling);
            }
        }

        /// <summary>
        /// Ends a run with one of three outcomes. An aborted run goes straight to idle and ready
        /// with no message. A finished or cancelled run logs PostRunStarted, then goes idle and
        /// ready. A time program in any other state logs a TimeProgramNotFinish warning and
        /// returns, leaving the run and ready state untouched.
        /// </summary>
        private void StartPostRun()
        {
            Debug.Log(1, string.Empty);
            bool wasAborted;
            lock (DataObjectLock)
            {
                // The abort flag is read once under the lock, and that copy is used for both
                // checks below.
                wasAborted = aborted;
            }

            IList<IList<string>> sourceParams;
            IList<IList<string>> targetParams;
            string message;
            if (timeProgramEngineState != TimeProgramEngineState.Finished && timeProgramEngineState != TimeProgramEngineState.Cancelled && !wasAborted)
            {
                sourceParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                targetParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.TimeProgramNotFinish, ExecutionState.failed, sourceParams, targetParams);
                RaiseLogError(ELogErrorCodes.eLogWarningMessage, message, message, false);
                Debug.LogError(1, message);
                return;
            }

            if (!wasAborted)
            {
                sourceParams = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
                targetParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.PostRunStarted, ExecutionState.succeeded, sourceParams, targetParams);
                RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message, false);
            }

            SetupIdleAndReady();
        }

        /// <summary>
        /// Runs one syringe step of a time program and blocks until the device signals completion
        /// or the timeout passes. It returns silently if the instrument has failed, and with a
        /// warning if injection information is not set within WaitForInjectionInfoTimeout. The
        /// outcome is reported unless cancellation was requested. Exceptions are logged and
        /// rethrown to the caller.
        /// </summary>
        private void Syringe(CancellationToken cancellationToken, SyringeMode mode, int volume, SyringeValvePosition syringePort, SyringeSpeed syringeSpeed, TTAliasSyringeVolumeInput volumeInput)
        {
            Debug.Log(1, string.Format("SyringeMode={0}, volume={1}, syringe Port={2}, syringe Speed={3}", mode, volume, syringePort, syringeSpeed));
            bool result = false;
            if (aliasDevice.IsInstrumentFailed)
            {
                Debug.LogError(1, string.Format("IsInstrumentFailed ={0}", aliasDevice.IsInstrumentFailed));
                return;
            }

            try
            {
                // The syringe is commanded only after injection information has been set; on
                // timeout the step is abandoned with an AliasWrongInjectionSource warning.
                if (!setInjectionInformationCompleted.WaitOne(WaitForInjectionInfoTimeout))
                {
                    var sourceParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                    var targetParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl, LogActionType.AliasWrongInjectionSource, ExecutionState.failed, sourceParams, targetParams);
                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, message, message, false);
                    return;
                }

                Debug.Log(1, "Wait InjectionInformationCompleted passed");
                // The device call is queued as an action and runs only if cancellation has not
                // been requested just before it; otherwise result stays false.
                var actionList = new List<Action>();
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                actionList.Add(() => result = aliasDevice.SetSyringe(mode, syringePort, volume, syringeSpeed.ToString()));
                // Marks the syringe step as executed and sets the target volume by mode. Fill
                // takes the configured syringe volume and leaves the target unchanged when that is
                // unknown. Eject and Dispense set 0, and Aspirate sets the requested volume, e.g.
                // Aspirate 250 sets 250. Both values are set before the command runs, even if it
                // is later cancelled.
                syringeTimeProgramExecuted = true;
                switch (mode)
                {
                    case SyringeMode.Fill:
                        if (configDataObject.Instrument.SyringeVolume.HasValue)
                        {
                            syringeTargetVolumeInTimeProgram = configDataObject.Instrument.SyringeVolume.Value;
                        }
                        break;
                    case SyringeMode.Eject:
                    case SyringeMode.Dispense:
                        syringeTargetVolumeInTimeProgram = 0;
                        break;
                    case SyringeMode.Aspirate:
                        syringeTargetVolumeInTimeProgram = volume;
                        break;
                }

                // The completion event is reset before the command is sent, so a signal raised
                // while SetSyringe runs is kept and an earlier signal cannot end the wait below
                // early.
                syringeActionIsCompleted.Reset();
                foreach (Action action in actionList)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        Debug.Log(1, "Execution of actionList was canceled");
                        break;
                    }

                    action();
                }

                if (!cancellationToken.IsCancellationRequested)
                {
                    // A timeout is only logged; the step still goes on to report the SetSyringe
                    // result.
                    if (!syringeActionIsCompleted.WaitOne(WaitForInjectionToCompleteTimeout))
                    {
                        Debug.LogError(1, "Timeout currentSyringeActionIsCompleted");
                    }

                    Debug.Log(1, "Finished waiting for currentSyringeActionIsCompleted signal");
                }

                // A cancellation requested at any point up to here, including during the wait,
                // suppresses the report.
                if (!cancellationToken.IsCancellationRequested)
                {
                    ReportDirectControlTimeProgramSyringeState(result, LogExecutionType.TimeProgram, mode, syringePort.ToString(), syringeSpeed.ToString(), volume, volumeInput);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Executes a direct-control syringe command synchronously under DataObjectLock, without
        /// waiting for the completion signal that the time-program overload waits on. Parameters
        /// come from the command, and any that are missing keep the defaults Fill, Needle, Normal
        /// and volume 0. A command with a null or empty parameter list does nothing.
        /// </summary>
        private void Syringe(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            if (aliasDevice == null)
            {
                Debug.LogError(1, "aliasDevice == null");
                return;
            }

            lock (DataObjectLock)
            {
                if (!(directCommand.Params?.Count > 0))
                {
                    return;
                }

                SyringeMode mode = SyringeMode.Fill;
                SyringeValvePosition port = SyringeValvePosition.Needle;
                SyringeSpeed speed = SyringeSpeed.Normal;
                int volume = 0;
                // Parameters with other IDs are ignored, and a repeated ID overwrites the earlier
                // value, so the last one wins.
                foreach (CommandParam param in directCommand.Params)
                {
                    switch ((AliasDevicePropertySet)param.ID)
                    {
                        case AliasDevicePropertySet.SyringePort:
                            port = (SyringeValvePosition)param.Value;
                            break;
                        case AliasDevicePropertySet.SyringeSpeed:
                            speed = (SyringeSpeed)param.Value;
                            break;
                        case AliasDevicePropertySet.SyringeVolume:
                            volume = (int)param.Value;
                            break;
                    }
                }

                // An unrecognised command leaves the mode at Fill.
                switch (directCommand.Command)
                {
                    case DirectControlCmdFill:
                        mode = SyringeMode.Fill;
                        break;
                    case DirectControlCmdEject:
                        mode = SyringeMode.Eject;
                        break;
                    case DirectControlCmdAspirate:
                        mode = SyringeMode.Aspirate;
                        break;
                    case DirectControlCmdDispense:
                        mode = SyringeMode.Dispense;
                        break;
                }

                bool success = aliasDevice.SetSyringe(mode, port, volume, speed.ToString());
                // On this path the volume input is always reported as FromMethod.
                ReportDirectControlTimeProgramSyringeState(success, LogExecutionType.DirectControl, mode, port.ToString(), speed.ToString(), volume, TTAliasSyringeVolumeInput.FromMethod);
            }
        }

        /// <summary>
        /// Switches the syringe valve to one port as a time-program step. It uses the same
        /// failed-instrument check, injection-information wait and cancellation checks as the
        /// time-program Syringe overload, but does not wait for a completion signal. Exceptions are
        /// logged and rethrown.
        /// </summary>
        private void SyringeSwitch(CancellationToken cancellationToken, SyringeValvePosition syringePort)
        {
            Debug.Log(1, string.Format("Syringe Port={0}", syringePort));
            bool result = false;
            if (aliasDevice.IsInstrumentFailed)
            {
                Debug.LogError(1, string.Format("IsInstrumentFailed ={0}", aliasDevice.IsInstrumentFailed));
                return;
            }

            try
            {
                if (!setInjectionInformationCompleted.WaitOne(WaitForInjectionInfoTimeout))
                {
                    var sourceParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                    var targetParams = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl, LogActionType.AliasWrongInjectionSource, ExecutionState.failed, sourceParams, targetParams);
                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, message, message, false);
                    return;
                }

                Debug.Log(1, "Wait InjectionInformationCompleted passed");
                var actionList = new List<Action>();
                if (cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                actionList.Add(() => result = aliasDevice.SwitchSyringe(syringePort));
                foreach (Action action in actionList)
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        Debug.Log(1, "Execution of actionList was canceled");
                        break;
                    }

                    action();
                }

                // The valve position is requested from the device after the switch attempt, even
                // when cancellation stopped it; only the report below is skipped on cancellation.
                RequestPropertyValue(0, SCStatusProperty.SyringeValvePosition);
                if (!cancellationToken.IsCancellationRequested)
                {
                    ReportDirectControlTimeProgramSyringeSwitchState(result, LogExecutionType.TimeProgram, syringePort.ToString());
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Maps a rack type string to the enum member name for the three types listed; any other
        /// input, including text that does not parse, is returned unchanged. Enum.TryParse also
        /// accepts numeric strings, so a number matching one of these three members returns that
        /// member's name. A name in a different letter case does not parse and passes through
        /// unchanged.
        /// </summary>
        private string TrayTypeReFormat(string givenRackType)
        {
            string result = givenRackType;
            RackType rackType;
            if (Enum.TryParse(givenRackType, out rackType))
            {
                switch (rackType)
                {
                    case RackType.Well96Low:
                        result = "Well96Low";
                        break;
                    case RackType.Well96High:
                        result = "Well96High";
                        break;
                    case RackType.Well384Low:
                        result = "Well384Low";
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Copies the device firmware version into the configuration with each hyphen replaced by a
        /// dot, e.g. 1-2-3 becomes 1.2.3. ConfigProviderChanged is raised outside
        /// ConfigurationObjectLock and only when the stored revision actually changed, so repeated
        /// calls with the same firmware do not notify.
        /// </summary>
        private void UpdateConfigurationFromInstrument()
        {
            Debug.Log(1, string.Empty);
            bool changed;
            lock (ConfigurationObjectLock)
            {
                string firmwareRevision = aliasDevice.FirmwareVersion.Replace("-", ".");
                changed = configDataObject.FirmwareRevision != firmwareRevision;
                configDataObject.FirmwareRevision = firmwareRevision;
            }

            if (changed)
            {
                ConfigProviderChanged();
            }
        }
    }
}
