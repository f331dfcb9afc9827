/*
 * Runs the sampler's time-program steps and answers status queries for the device. Full-loop
 * injection and injector switching first wait on an injection-information signal. They then send
 * device commands in order, checking for cancellation, and wait for an inject-position signal
 * before reporting. Direct commands such as homing and the direct injector switch run under
 * DataObjectLock instead. Module properties are requested once after initialization, and each
 * status snapshot is built under StatusDataObjectLock from values read beforehand, then copied
 * into the shared status object.
 */
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ContainerConfig;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.Method.Instruments;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Method.StatusPanel;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Velvivel.IC.RCNet.Alias
{
    /// <summary>
    /// Agilent.RapidControl.IRCControlIF
    /// </summary>
    public partial class ControlIF
    {
        #region Methods

        /// <summary>
        /// Needs setInjectionInformationCompleted to be signaled within
        /// WaitForInjectionInfoTimeout; otherwise it raises a wrong-injection-source warning naming
        /// the device and returns without touching the device. Exceptions from any step are logged
        /// and rethrown to the caller.
        /// </summary>
        private void FullLoopInjection(CancellationToken cancellationToken, int injectionVolume,
            int rinsingVolume, bool airSegment, bool headSpacePressure,
            bool washAfterInjection, SyringeSpeed syringeSpeed, float needleHeight)
        {
            Debug.Log(1, $"injectionVolume={injectionVolume}, rinsingVolume={rinsingVolume}, syringeSpeed={syringeSpeed}, " +
                                        $@"
                   airSegment ={airSegment}, headSpacePressure ={headSpacePressure}, washAfterInjection={washAfterInjection}, 
                   needleHeight={needleHeight}");
            bool result = false;
            // A failed instrument ends the call before any wait, so no flag or event in this
            // method changes.
            if (aliasDevice.IsInstrumentFailed)
            {
                Debug.LogError(1, $"IsInstrumentFailed ={aliasDevice.IsInstrumentFailed}");
                return;
            }
            try
            {

                if (!setInjectionInformationCompleted.WaitOne(WaitForInjectionInfoTimeout))
                {
                    IList<IList<string>> infoParamsList =
                        LogHelper.Instance.GetParamList(null, "", "", "", "", "", "",
                            "", configDataObject.DeviceName, "");
                    IList<IList<string>> solutionParamsList = LogHelper.Instance.GetParamList(null,
                                                        "", "", "", "", "", "", "",
                                                        "", "");
                    string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl,
                        LogActionType.AliasWrongInjectionSource, ExecutionState.failed, infoParamsList, solutionParamsList);
                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessage, false);
                    return;
                }
                Debug.Log(1, "Wait InjectionInformationCompleted passed");
                // The flags record that an injection time program ran and whether it included a
                // wash. The event is reset before any command is sent, so only a signal raised
                // after this point ends the wait below.
                injectionTimeProgramExecuted = true;
                injectionTimeProgramWithWashExecuted = washAfterInjection;
                injectorSwitchedToInjectPositionIsCompleted.Reset();

                // The steps run in list order: sample position, syringe speed, needle height, then
                // the injection itself. Each step overwrites result, so the report reflects the
                // last step that ran.
                List<Action> actionList = new List<Action>();
                if (!cancellationToken.IsCancellationRequested)
                {
                    actionList.Add(() => { result = aliasDevice.SetSamplePosition(); });
                    actionList.Add(() => { result = aliasDevice.SetSyringeSpeed((int)syringeSpeed); });
                    actionList.Add(() => { result = aliasDevice.SetNeedleHeight(needleHeight); });
                    actionList.Add(() =>
                    {
                        result = aliasDevice.FullLoopInjection(
                            injectionVolume, rinsingVolume, airSegment, headSpacePressure,
                            washAfterInjection);
                    });


                    foreach (Action action in actionList)
                    {
                        // Cancellation is checked before each step, so a cancel stops the
                        // remaining steps but does not interrupt one already sent.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            Debug.Log(1, "Execution of actionList was canceled");
                            break;
                        }
                        action();
                    }

                    if (!cancellationToken.IsCancellationRequested)
                    {
                        // A timeout is only logged; the method still goes on to the report with
                        // the result of the device commands.
                        if (!injectorSwitchedToInjectPositionIsCompleted.WaitOne(WaitForInjectionToCompleteTimeout))
                        {
                            Debug.LogError(1, "Timeout injectorSwitchedToInjectPositionIsCompleted");
                        }

                        Debug.Log(1, "Finished waiting for injectorSwitchedToInjectPositionIsCompleted signal");
                    }
                    // A cancel at any point after the steps skips the report entirely.
                    if (!cancellationToken.IsCancellationRequested)
                    {
                        // Needle height is passed as text with one decimal, e.g. 12.34 becomes
                        // "12.3".
                        ReportTimeProgramFullLoopInjectionState(
                            result, aliasDevice.CurrentRackLocation,
                            LogExecutionType.TimeProgram, syringeSpeed,
                            needleHeight.ToString("F1"), injectionVolume, rinsingVolume,
                            airSegment, headSpacePressure, washAfterInjection);
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogError(1, exception.Message);
                throw;
            }

        }

        /// <summary>
        /// Acts only when Initialized is true and StatusInitialized is false. It requests module
        /// properties if the configuration lists modules, sets up mStatusRequest, waits, then sets
        /// StatusInitialized so later calls do nothing. An exception is logged and swallowed, and
        /// because it leaves StatusInitialized false, the next call tries again.
        /// </summary>
        private void GetDeviceStatus()
        {
            Debug.Log(1, string.Empty);
            try
            {
                if (Initialized && !StatusInitialized)
                {
                    List<InstrumentsInstrumentModulesModule> moduleList =
                        staticInstrumentConfiguration.Modules.Module;
                    StatusRequest statusRequest = new StatusRequest();
                    if (moduleList != null && moduleList.Count > 0)
                    {
                        GetModuleStatus();
                    }

                    Instrument instrument = ConfigDataObject?.Instrument;
                    Debug.Log(1, "Wait for Status ready - start");
                    mStatusRequest = null;
                    // mStatusRequest takes the property and index values of the freshly created
                    // local request, so it starts from a new StatusRequest's values.
                    mStatusRequest = new StatusRequest
                    {
                        DosinoProperty = statusRequest.DosinoProperty,
                        DeviceProperty = statusRequest.DeviceProperty,
                        Index = statusRequest.Index,
                        SPProperty = statusRequest.SPProperty
                    };
                    Wait(WaitForInjectionInfoTimeout);
                    Debug.Log(1, "Wait for Status ready - End");
                    StatusInitialized = true;
                }
            }
            catch (Exception exception)
            {
                Debug.LogError(1, exception.Message);
            }
        }

        /// <summary>
        /// Returns whole seconds since startOfRun, or 0 when no run has started; e.g. 90.6 seconds
        /// gives 91. Math.Round rounds halves to even, so 90.5 gives 90.
        /// </summary>
        private int GetElapsedRuntimeSecs()
        {
            int elapsed = 0;

            if (runStarted)
            {
                elapsed = (int)Math.Round((DateTime.Now - startOfRun).TotalSeconds);
            }
            Debug.Log(1, $"elapsed={elapsed}");
            return elapsed;
        }

        private StatusDataObject GetLocalStatusDataObject()
        {
            // Gathers state into locals first; the snapshot is then taken, filled and published
            // under one lock, so a status change that arrives meanwhile is not overwritten by it.
            var methodDataObject = this.MethodDataObject;
            var basicState = BasicState;
            var remainingRuntime = GetRuntimeSecs();
            var elapsedRunTime = GetElapsedRuntimeSecs();
            var postRunStartTime = this.postRunStartTime;
            var manualControlIsExecuted = this.manualControlExecuted;
            lock (StatusDataObjectLock)
            {
                var valueToReturn = StatusDataObjectCopy;
                valueToReturn.ConnectionState = basicState.ConnectionState;
                valueToReturn.DeviceErrorState = basicState.ErrorState;
                valueToReturn.DeviceRunState = basicState.RunState;
                valueToReturn.DeviceReadyState = basicState.ReadyState;
                valueToReturn.IsInitialized = Initialized;
                if (basicState.RunState == EDeviceRunStates.eRPostrun)
                {
                    int postRunMins = 0;
                    double elapsedPostRunSecs = (DateTime.UtcNow - postRunStartTime).TotalMinutes;
                    double remainingSecs = postRunMins - elapsedPostRunSecs;
                    // In post-run the flag comes from the method data object read before the lock.
                    valueToReturn.UsePostTime = methodDataObject.UsePostTime;
                    valueToReturn.RunTime = postRunMins;
                    valueToReturn.ElapsedRuntime = remainingSecs;
                }
                else
                {
                    // Outside post-run, seconds become minutes. The remaining runtime is an
                    // integer division by 60, while elapsed time divides as double, so 90 elapsed
                    // seconds gives ElapsedRuntime 1.5.
                    valueToReturn.DisplayInfinityRunTime = false;
                    valueToReturn.RunTime = remainingRuntime / 60;
                    valueToReturn.ElapsedRuntime = elapsedRunTime / 60d;
                }
                // Only the first module entry is written, so AliasModuleStatusList must hold at
                // least one item or the indexing throws.
                valueToReturn.AliasModuleStatusList[0].ManualControlIsExecuted = manualControlIsExecuted;
                valueToReturn.IsControlAllowed = IsDirectControlAllowed();
                // The value before the increment is stored, so each snapshot carries a count one
                // higher than the previous one.
                valueToReturn.StatusRequestCount = statusRequestCount++;
                valueToReturn.AliasModuleStatusList[0].CompressorIsOn =
                    StatusDataObjectCopy.AliasModuleStatusList[0].CompressorIsOn;
                // The filled snapshot is copied into statusDataObject inside the same lock, so the
                // shared object and the returned value hold the same state.
                statusDataObject.CopyFrom(valueToReturn);
                return valueToReturn;
            }
        }
        /// <summary>
        /// Requests eleven properties of module index 0, both rack types first. An exception stops
        /// the remaining requests and is only logged.
        /// </summary>
        private void GetModuleStatus()
        {
            Debug.Log(1, "");

            try
            {
                RequestPropertyValue(0, SCStatusProperty.LeftRackType);
                RequestPropertyValue(0, SCStatusProperty.RightRackType);

                RequestPropertyValue(0, SCStatusProperty.CompressorOnOff);
                RequestPropertyValue(0, SCStatusProperty.NeedlePosition);
                RequestPropertyValue(0, SCStatusProperty.SyringeValvePosition);
                RequestPropertyValue(0, SCStatusProperty.CoolingOnOff);
                RequestPropertyValue(0, SCStatusProperty.CoolingTemperature);
                RequestPropertyValue(0, SCStatusProperty.CoolingSetPoint);
                RequestPropertyValue(0, SCStatusProperty.RackPosition);
                RequestPropertyValue(0, SCStatusProperty.Status);

                RequestPropertyValue(0, SCStatusProperty.ValvePosition);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Maps a rack type to display text; any type not listed gives an empty string. Well types
        /// also read as vials, e.g. Well384Low gives "384 Vials".
        /// </summary>
        private string GetRackDescription(RackType rackType)
        {
            switch (rackType)
            {
                case RackType.Vials48:
                    return "48 Vials";
                case RackType.Vials12:
                    return "12 Vials";
                case RackType.Well96Low:
                    return "96 Vials Low";
                case RackType.Well96High:
                    return "96 Vials High";
                case RackType.Well384Low:
                    return "384 Vials";
                case RackType.None:
                    return "No Rack";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns 0 and logs it; GetLocalStatusDataObject divides this value by 60 for RunTime.
        /// </summary>
        private double GetRuntimeSecs()
        {
            double retVal = 0;
            Debug.Log(1, $"runtime={retVal}");
            return retVal;

        }

        /// <summary>
        /// Does nothing when aliasDevice is null. The needle is raised first, and the rack is not
        /// moved if that fails. ReportHome receives the final result after the lock is released.
        /// </summary>
        private void Home()
        {
            Debug.Log(1, string.Empty);

            if (aliasDevice == null)
            {
                return;
            }

            bool result = false;
            lock (DataObjectLock)
            {
                result = aliasDevice.SetNeedlePosition(NeedlePosition.Top);
                if (result)
                {
                    //The Rack Home position is at a fixed location = Position 107
                    result = aliasDevice.SetRackPosition(TraySpecialPosition.Home);
                    if (!result)
                    {
                        Debug.LogError(0, "Failed SetRackPosition(Home)");
                    }
                    if (result)
                    {
                        // The status entry is updated only after a successful rack move and holds
                        // the enum name of the home position.
                        SafeStatusDataObject.AliasModuleStatusList[0].RackPosition = TraySpecialPosition.Home.ToString();
                    }
                }
                else
                {
                    Debug.LogError(0, "Failed SetNeedlePosition(Top)");
                }
            }

            ReportHome(result);
        }

        /// <summary>
        /// Uses the same failed-instrument and injection-information guards as FullLoopInjection.
        /// Only a switch to Inject sets injectorSwitchToInjectTimeProgramExecuted and resets the
        /// completion event.
        /// </summary>
        private void Injector(CancellationToken cancellationToken, InjectorStartPosition injectorPosition)
        {
            Debug.Log(1, $"InjectorPosition={injectorPosition}");
            bool result = false;
            if (aliasDevice.IsInstrumentFailed)
            {
                Debug.LogError(1, $"IsInstrumentFailed ={aliasDevice.IsInstrumentFailed}");
                return;
            }
            try
            {
                if (!setInjectionInformationCompleted.WaitOne(WaitForInjectionInfoTimeout))
                {
                    IList<IList<string>> infoParamsList =
                        LogHelper.Instance.GetParamList(null, "", "", "", "", "", "",
                            "", configDataObject.DeviceName, "");
                    IList<IList<string>> solutionParamsList = LogHelper.Instance.GetParamList(null,
                                                        "", "", "", "", "", "", "",
                                                        "", "");
                    string errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl,
                        LogActionType.AliasWrongInjectionSource, ExecutionState.failed, infoParamsList, solutionParamsList);
                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessage, false);
                    return;
                }
                Debug.Log(1, "Wait InjectionInformationCompleted passed");
                if (injectorPosition == InjectorStartPosition.Inject)
                {
                    Debug.LogError(1, "injectorSwitchToInjectTimeProgramExecuted = true");
                    injectorSwitchToInjectTimeProgramExecuted = true;
                    injectorSwitchedToInjectPositionIsCompleted.Reset();
                }

                List<Action> actionList = new List<Action>();
                if (!cancellationToken.IsCancellationRequested)
                {
                    // The list holds one step, and cancellation is still checked before it runs.
                    actionList.Add(() => result = aliasDevice.SetInjectorPosition(injectorPosition));

                    foreach (Action action in actionList)
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            Debug.Log(1, "Execution of actionList was canceled");
                            break;
                        }
                        action();
                    }
                }
                if (!cancellationToken.IsCancellationRequested)
                {
                    // The wait depends on the flag, not on injectorPosition, so it runs whenever
                    // the flag is true at this point.
                    if (injectorSwitchToInjectTimeProgramExecuted)
                    {
                        Debug.Log(1, "Wait for injectorSwitchedToInjectPositionIsCompleted event");

                        // A timeout is only logged, and the report below still follows.
                        if (!injectorSwitchedToInjectPositionIsCompleted.WaitOne(WaitForInjectionToCompleteTimeout))
                        {
                            Debug.LogError(1, "Timeout injectorSwitchedToInjectPositionIsCompleted");
                        }

                        Debug.Log(1, "Finished waiting for injectorSwitchedToInjectPositionIsCompleted signal");
                    }
                    else
                    {
                        Debug.Log(1, "No need to wait for injectorSwitchedToInjectPositionIsCompleted event");
                    }
                }
                if (!cancellationToken.IsCancellationRequested)
                {
                    ReportInjectorSwitch(result, injectorPosition, LogExecutionType.TimeProgram,
                        LogActionType.AliasInjectorSwitch);
                }
            }
            catch (Exception exception)
            {
                Debug.LogError(1, exception.Message);
                throw;
            }

        }

        /// <summary>
        /// The direct-control variant sets no time-program flags and does no waiting. The switch
        /// and its report both happen under DataObjectLock.
        /// </summary>
        private void Injector(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(1, string.Empty);

            if (aliasDevice == null)
            {
                Debug.LogError(1, "aliasDevice == null");
                return;
            }

            // Any command other than fill or inject falls back to the Fill position, which is also
            // the initial value.
            lock (DataObjectLock)
            {
                // Any command other than fill or inject falls back to the Fill position.
                var injectorPosition = InjectorStartPosition.Fill;
                if (directCommand.Command == DirectControlCmdSetInjectorFill)
                {
                    injectorPosition = InjectorStartPosition.Fill;
                }
                else if (directCommand.Command == DirectControlCmdSetInjectorInject)
                {
                    injectorPosition = InjectorStartPosition.Inject;
                }
                var result = aliasDevice.SetInjectorPosition(injectorPosition);
                ReportInjectorSwitch(result, injectorPosition, logExecutionType, LogActionType.AliasInjectorSwitch);
            }
        }

        /// <summary>
        /// True only when no sequence phase is active, the device is connected and its run state is
        /// idle. For example, a device that is connected and idle but in the middle of a sequence
        /// gives false.
        /// </summary>
        private bool IsDirectControlAllowed()
        {
            Debug.Log(1, "");
            bool isInSequencePhase = IsInSequencePhase();
            BasicState basicState = BasicState;
            bool result = !isInSequencePhase && basicState.ConnectionState == EDeviceConnectionStates.Connected &&
                          basicState.RunState == EDeviceRunStates.eRIdle;
            Debug.Log(1, $"{result}");
            return result;
        }

        /// <summary>
        /// A sequence phase is active when preSequencePhase differs from its default and
        /// postSequencePhase is not Completed. With preSequencePhase at its default, the result is
        /// false whatever postSequencePhase holds.
        /// </summary>
        private bool IsInSequencePhase()
        {

            Debug.Log(1, "");
            bool result = preSequencePhase != default(SequencePhase);
            if (result)
            {
                result = postSequencePhase != SequencePhase.Completed;
            }
            Debug.Log(1, $"DeviceNum={DeviceNum}, {result}");
            return result;
        }

        /// <summary>
        /// Serializes MethodDataObject to XML and sends that text with an eMethodChanged device
        /// notification.
        /// </summary>
        private void MethodProviderChanged()
        {
            Debug.Log(1, string.Empty);

            string message;
            SerializableHelper.GetXml(MethodDataObject, out message);
            RaiseDeviceNotification(EDeviceNotification.eMethodChanged, message);
        }
        #endregion Methods

    }
}
