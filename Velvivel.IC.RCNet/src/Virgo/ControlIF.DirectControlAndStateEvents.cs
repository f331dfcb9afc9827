/*
 * Gathers module status, forwards direct-control commands to the device object, and raises the
 * device's connection, error, ready and run state events for the RapidControl host. Each state
 * raiser compares the new value with the BasicState snapshot, writes it into basicState under
 * basicStateLock, and then fires the matching Custom event, so an unchanged value raises nothing.
 * ReportInitialized fills the trace channel lists and starts a background thread. That thread
 * keeps pushing NewRunState through RaiseSetDeviceRunState until stopProcessRunStateThread is set.
 * RaiseLogError sorts incoming log codes into local logging and side effects, such as setting the
 * error state or turning components off, before forwarding the message.
 */
using System.Diagnostics;
using Agilent.RapidControl;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Velvivel.IC.OEMInterface;
using ICustomControl = Velvivel.IC.RCNet.ICustomControl;
using ICustomEvents = Velvivel.IC.RCNet.ICustomEvents;
using StatusDataObject = Velvivel.IC.RCNet.PlugIn.StatusDataObject;
using BasicState = Velvivel.IC.RCNet.PlugIn.BasicState;

namespace Velvivel.IC.RCNet.Virgo
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Agilent.RapidControl.ControlInterfaces;
    using Agilent.RapidControl.ResourceInterfaces;
    using Agilent.RapidControl.Types;
    using Agilent.RapidControl.AnalyticalResults;
    using Helper;
    using LogHelpers;
    using Velvivel.IC.Control.Interfaces;
    using Method;

    /// <summary>
    /// Public Control Interface for Virgo RapidControl Module
    /// </summary>
    public partial class ControlIF : IRCControlAutosampler, IRCAutoConfigControlIF, IRCPostAutoConfigIF, IRCControlIFSampleExtension, IDisposable, ICustomEvents, ICustomControl, IRCControlAnalyticalResults
    {
        /// <summary>
        /// This function returns the state of the device and device name of 
        /// corrosponding modules.
        /// </summary>
        private void GetModuleStatus(InstrumentsInstrumentModulesModule module, ref Offsets offsets, ref int index, ref DeviceProperty deviceProperty)
        {
            // module.Name is matched exactly against a fixed set of names. A matching branch
            // issues its property requests at that module type's current offset, stores the offset
            // in index and the last requested property in deviceProperty, then advances the
            // offset. A name that matches no branch leaves index, deviceProperty and offsets
            // untouched. For example, with offsets.Pump at 0, a Pump module issues seven requests
            // at offset 0, sets index to 0 and deviceProperty to PumpStrikesCount, and leaves
            // offsets.Pump at 1.
            Debug.Log(1, string.Empty);
            // An exception part way through a branch is logged and swallowed. Requests issued
            // before it stand, but that branch's index, deviceProperty and offset updates are
            // skipped.
            try
            {
                Debug.LogFormat(1, "ModuleName={0}", module.Name);
                if (module.Name == "Pump")
                {   //Check Module is Pump or not
                    RequestPropertyValue(1, 0, offsets.Pump, DeviceProperty.PumpState);
                    RequestPropertyValue(1, 0, offsets.Pump, DeviceProperty.PumpPressureActual);
                    RequestPropertyValue(1, 0, offsets.Pump, DeviceProperty.PumpDosingModePressure);
                    RequestPropertyValue(1, 0, offsets.Pump, DeviceProperty.PumpFillingPressure);
                    RequestPropertyValue(1, 0, offsets.Pump, DeviceProperty.PumpFlounder);
                    RequestPropertyValue(1, 0, offsets.Pump, DeviceProperty.PumpSamplingMode);
                    RequestPropertyValue(1, 0, offsets.Pump, DeviceProperty.PumpStrikesCount);
               
                    index = offsets.Pump;
                    deviceProperty = DeviceProperty.PumpStrikesCount;
                    // The increment goes back through the ref parameter, so two Pump modules
                    // passed in turn with the same offsets get offsets 0 and 1.
                    offsets.Pump++;
                }
                if (module.Name == "Injector")
                { //Check  Module is Injector or not
                    RequestPropertyValue(1, 0, offsets.Injector, DeviceProperty.InjectorState);
                    RequestPropertyValue(1, 0, offsets.Injector, DeviceProperty.InjectorInjectionType);
                    index = offsets.Injector;
                    deviceProperty = DeviceProperty.InjectorInjectionType;
                    offsets.Injector++;
                }
                if (module.Name == "Degasser")
                {
                    RequestPropertyValue(1, 0, offsets.Degasser, DeviceProperty.DegasserState);
                    index = offsets.Degasser;
                    deviceProperty = DeviceProperty.DegasserState;
                    offsets.Degasser++;
                }
                if (module.Name == "PerPump")
                {
                    RequestPropertyValue(1, 0, offsets.PeristalticPump, DeviceProperty.PeristalticMSMState);
                    RequestPropertyValue(1, 0, offsets.PeristalticPump, DeviceProperty.Speed);
                    RequestPropertyValue(1, 0, offsets.PeristalticPump, DeviceProperty.PeristalticMSMRate);
                    index = offsets.PeristalticPump;
                    deviceProperty = DeviceProperty.PeristalticMSMRate;
                    offsets.PeristalticPump++;
                }
                if (module.Name == "Suppressor")
                { //Check Module is Suppressor or not
                    RequestPropertyValue(1, 0, offsets.Suppressor, DeviceProperty.MSMState);
                    RequestPropertyValue(1, 0, offsets.Suppressor, DeviceProperty.SuppressorRunType);
                    RequestPropertyValue(1, 0, offsets.Suppressor, DeviceProperty.SuppressorRunMode);
                    RequestPropertyValue(1, 0, offsets.Suppressor, DeviceProperty.MicroBalanceVariance);
                    index = offsets.Suppressor;
                    deviceProperty = DeviceProperty.MicroBalanceVariance;
                    offsets.Suppressor++;
                }
				if (module.Name == "Co2Suppressor")
				{ //Check Module is Co2Suppressor or not
					RequestPropertyValue(1, 0, offsets.Co2Suppressor, DeviceProperty.MCSState);
					RequestPropertyValue(1, 0, offsets.Co2Suppressor, DeviceProperty.CO2SuppressorActualVolumn);
					index = offsets.Co2Suppressor;
					deviceProperty = DeviceProperty.CO2SuppressorActualVolumn;
					offsets.Co2Suppressor++;
				}
				if (module.Name == "Detector")
                { //Check Module is Detector or not
                    RequestPropertyValue(1, 0, offsets.ConductivityDetector, DeviceProperty.ConductivityDetectorState);
                    index = offsets.ConductivityDetector;
                    deviceProperty = DeviceProperty.ConductivityDetectorState;
                    offsets.ConductivityDetector++;
                }
				if(module.Name == "VADetector")
				{
					RequestPropertyValue(1, 0, offsets.VADetector, DeviceProperty.VaDetectorDiagActStatus);
					RequestPropertyValue(1, 0, offsets.VADetector, DeviceProperty.VaDetectorDiagActStatusData);
					RequestPropertyValue(1, 0, offsets.VADetector, DeviceProperty.VaDetectorInfoStatus);
					// These two values are VADetectorStatus members cast to DeviceProperty, and
					// they go through RequestVirtualPropertyValue instead of RequestPropertyValue.
					RequestVirtualPropertyValue(1, 0, offsets.VADetector, (DeviceProperty)VADetectorStatus.DetailError);
					RequestVirtualPropertyValue(1, 0, offsets.VADetector, (DeviceProperty)VADetectorStatus.Detectorchecksum);
					index = offsets.VADetector;
					deviceProperty = (DeviceProperty)VADetectorStatus.Detectorchecksum;
					offsets.VADetector++;
				}
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }
        }

        /// <summary>
        /// Return runtime in seconds
        /// </summary>
        /// <returns>double</returns>
        private double GetRuntimeSecs()
        {
            // Stays 0 until runStarted is set. After that the factor of 60 treats RecordingTime as
            // minutes, so a RecordingTime of 12.5 gives 750 seconds.
            var runtime = 0.0;
            if (runStarted)
            {
                var dataObject = MethodDataObject;
                runtime = dataObject.RecordingTime * 60.0;
            }
            Debug.Log(1, string.Format("runtime={0}", runtime));
            return runtime;
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void InitializeAuxChannels()
        {
            Debug.Log(1, string.Empty);

            try
            {
                // Holds auxDataObjectLock, the same lock ReportInitialized takes when filling
                // auxTraceChannels. Each channel gets the run length in seconds and has its
                // CurrentTime rewound to 0.
                lock (auxDataObjectLock)
                {
                    foreach (var channel in auxTraceChannels)
                    {
                        channel.RuntimeInSecs = MethodDataObject.RecordingTime * 60.0;
                        channel.CurrentTime = 0.0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged. The bare throw then rethrows the original exception
                // with its stack trace, so the caller still sees the failure.
                Debug.LogError(Debug.Errors, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void InitializeChromChannels()
        {
            Debug.Log(1, string.Empty);

            try
            {
                // Holds chromDataObjectLock, the lock ReportInitialized takes when filling
                // chromTraceChannels. Each chrom channel gets the same runtime in seconds and a
                // CurrentTime of 0.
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
                Debug.LogError(Debug.Errors, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Determines whether [is direct control allowed].
        /// </summary>
        /// <returns></returns>
        private bool IsDirectControlAllowed()
        {
            Debug.Log(1, string.Empty);
            var inSequence = IsInSequencePhase();
            var currentState = BasicState;
            // All four conditions must hold: connected, not in the sequence window, run state idle
            // and ready state ready. Any one failing returns false. The three state fields are
            // taken from the single currentState read.
            var retVal = (currentState.ConnectionState == EDeviceConnectionStates.Connected) &&
                         !inSequence &&
                         (currentState.RunState == EDeviceRunStates.eRIdle) &&
                         (currentState.ReadyState == EDeviceReadyStates.eReady);
            Debug.Log(1, string.Format("{0}", retVal));
            return retVal;
        }

        /// <summary>
        /// This function returns a flag that indciates if device is in sequence phase
        /// </summary>
        /// <returns></returns>
        private bool IsInSequencePhase()
        {
            Debug.Log(1, string.Empty);
            // Sequence phase is the window between leaving pre-sequence Unused and reaching
            // post-sequence Completed. For example, pre = Running and post = Completed counts as
            // not in sequence.
            var retVal = ((preSequencePhase != SequencePhase.Unused) &&
                         (postSequencePhase != SequencePhase.Completed));
            Debug.Log(1, string.Format("DeviceNum={0}, {1}", DeviceNum, retVal));
            return retVal;
        }

        /// <summary>
        /// This function discovers if run post-run time has completed
        /// </summary>
        /// <returns>true for complete</returns>
        private bool IsPostRunComplete()
        {
            Debug.Log(1, string.Empty);
            // The method data object is fetched once here. Its UsePostTime and PostTime are read
            // later, inside DataObjectLock.
            var dataObject = MethodDataObject;

            // Only need to check run progress if the device is in the Post Run state!
            if (BasicState.RunState != EDeviceRunStates.eRPostRun)
            {
                Debug.Log(1, string.Format("DeviceNum={0}, true", DeviceNum));
                return true;
            }

            bool endRun;

            // postRunStartTime is compared with DateTime.UtcNow, so it must hold a UTC time. For
            // example, a start time T with PostTime 2.5 gives a deadline of T plus 150 seconds.
            // From then on, the check ends the run even when it was not aborted and UsePostTime is
            // set.
            lock (DataObjectLock)
            {
                // Stop post run progress if run has been aborted...
                endRun = aborted || !dataObject.UsePostTime;

                // OR check for post run time elapsed
                var goEndTime = postRunStartTime.AddSeconds(dataObject.PostTime * 60.0);
                if (!endRun && (goEndTime <= DateTime.UtcNow))
                    endRun = true;
            }

            // EndPostRun is called outside DataObjectLock, and only on the path that reports
            // completion from the post-run state.
            if (!endRun)
            {
                Debug.Log(1, string.Format("DeviceNum={0}, false", DeviceNum));
                return false;
            }

            // If we are ending this run, finish!
            EndPostRun();

            Debug.Log(1, string.Format("DeviceNum={0}, true", DeviceNum));
            return true;
        }

        /// <summary>
        /// Handles the MethodProviderChanged event of the methodProvider control.
        /// </summary>
        private void MethodProviderChanged()
        {
            // Serializes the current method data object to XML and passes that text as the data of
            // an eMethodChanged notification.
            Debug.Log(1, string.Empty);
            // We need to notify Rapid Control that the method has changed
            var data = MethodDataObject;
            string xml;
            SerializableHelper.GetXml(data, out xml);
            RaiseDeviceNotification(EDeviceNotification.eMethodChanged, xml);
        }

        /// <summary>
        /// Like each direct-control wrapper below, it starts with CommunicationError. That value is
        /// returned unchanged when virgoControlDevice is null or the device call throws; otherwise
        /// the device's own ReturnState is passed back.
        /// </summary>
        private ReturnState MSMAutoStepInterval(DirectCommand directCommand)
        {
            Debug.Log(1, "start");
            ReturnState returnState = ReturnState.CommunicationError;
            try
            {
                if (virgoControlDevice != null)
                {
                    returnState = virgoControlDevice.SetMSMAutoStepInterval(directCommand);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }

            Debug.Log(1, "end");

            return returnState;
        }

        /// <summary>
        /// Only the command's Index reaches the device. The interval setter above receives the
        /// whole command instead.
        /// </summary>
        private ReturnState MSMAutoStepOff(DirectCommand directCommand)
        {
            Debug.Log(1, "start");
            ReturnState returnState = ReturnState.CommunicationError;
            try
            {
                if (virgoControlDevice != null)
                {
                    returnState = virgoControlDevice.SetMSMAutoStepOff(directCommand.Index);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }

            Debug.Log(1, "end");

            return returnState;
        }

        /// <summary>
        /// Passes the log execution type and the whole command to the peristaltic pump setter. A
        /// null device or an exception yields CommunicationError.
        /// </summary>
        private ReturnState PeristalticPumpOnOff(DirectCommand directCommand,
                                                 LogExecutionType logExecutionType)
        {
            Debug.Log(1, "start");
            ReturnState returnState = ReturnState.CommunicationError;
            try
            {
                if (virgoControlDevice != null)
                {
                    returnState = virgoControlDevice.SetPeristalticPumpParams(logExecutionType, directCommand);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }

            Debug.Log(1, "end");
            return returnState;
        }

        /// <summary>
        /// Same pattern for the degasser: the log type and command go to SetDegasserParams.
        /// </summary>
        private ReturnState DegasserOnOff(DirectCommand directCommand,
                                          LogExecutionType logExecutionType)
        {
            Debug.Log(1, "start");
            ReturnState returnState = ReturnState.CommunicationError;
            try
            {
                if (virgoControlDevice != null)
                {
                    returnState = virgoControlDevice.SetDegasserParams(logExecutionType, directCommand);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }

            Debug.Log(1, "end");

            return returnState;
        }

        /// <summary>
        /// Same pattern for the MCS setter, with the log type passed first to the device.
        /// </summary>
        private ReturnState MCSOnOff(DirectCommand directCommand,
                                     LogExecutionType logExecutionType)
        {
            Debug.Log(1, "start");
            ReturnState returnState = ReturnState.CommunicationError;
            try
            {
                if (virgoControlDevice != null)
                { 
                    returnState = virgoControlDevice.SetMCSParams(logExecutionType, directCommand);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }

            Debug.Log(1, "end");

            return returnState;
        }

        /// <summary>
        /// Processes the run state changes.
        /// </summary>
        private void ProcessRunStateChanges()
        {
            Debug.Log(1, string.Empty);
            // Runs on runStateUpdateThread. Each pass returns if the stop flag is set; otherwise
            // it reads NewRunState, forwards it to RaiseSetDeviceRunState and sleeps for
            // ProcessRunStateSleepTime. Because unchanged states raise nothing, repeating the same
            // NewRunState costs no events. A state that changes and changes back within one sleep
            // interval is never reported.
            while (true)
            {
                var stopProcessStateThread = false;
                var runState = EDeviceRunStates.eUnknown;
 
                lock (ThreadStateUpdateLock)
                {
                    stopProcessStateThread = stopProcessRunStateThread;
                }

                if (stopProcessStateThread)
                    return;
                
                // The stop flag and NewRunState are read under two separate lock sections. A stop
                // request arriving between them therefore still lets one more state be raised and
                // one more sleep pass before the loop returns.
                lock (ThreadStateUpdateLock)
                {
                    runState = NewRunState;
                }

                RaiseSetDeviceRunState(runState);
                Thread.Sleep(ProcessRunStateSleepTime);
            }
        }

        /// <summary>
        /// Unlike the other wrappers, it also hands SafeStatusDataObject to the pump setter. Its
        /// parameter order also differs, with the log type first.
        /// </summary>
        private ReturnState PumpOnOff(LogExecutionType logExecutionType, DirectCommand directCommand)
        {
            Debug.Log(1, "start");
            ReturnState returnState = ReturnState.CommunicationError;
            try
            {
                if (virgoControlDevice != null)
                {
                    returnState = virgoControlDevice.SetPumpParams(logExecutionType, directCommand, SafeStatusDataObject);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }

            Debug.Log(1, "end");

            return returnState;
        }

        /// <summary>
        /// Raises the CustomDeviceNotification event
        /// </summary>
        /// <param name="notificationType">Type of the notification.</param>
        /// <param name="notificationData">The notification data.</param>
        private void RaiseDeviceNotification(EDeviceNotification notificationType, string notificationData)
        {
            Debug.Log(1, string.Empty);
            Trace.WriteLine($"Raise DeviceNotification (Type = {notificationType}, Data = {notificationData})");
            // The notification always carries this instance's DeviceNum.
            CustomDeviceNotification(notificationType, notificationData, DeviceNum);
        }

        private void VirgoControlDevice_CustomLogError(ELogErrorCodes errorCode, string errorMessage, string ENerrorMessage, int deviceNum, bool timeout)
        {
            // The deviceNum argument is dropped. RaiseLogError reports with this instance's
            // DeviceNum and keeps the timeout flag.
            RaiseLogError(errorCode, errorMessage, ENerrorMessage, timeout);
        }

        /// <summary>
        /// Raises the CustomLogError event
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <param name="errorMessageInLocalLanguage">The error message in local language.</param>
        /// <param name="errorMessageInEnglish">The error message in english.</param>
        private void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish, bool timeout = false)
        {
            Debug.Log(1, string.Empty);
            // Nothing is logged or forwarded if either text is null or empty, so callers must
            // supply both the local and the English message.
            if (string.IsNullOrEmpty(errorMessageInLocalLanguage) ||
                string.IsNullOrEmpty(errorMessageInEnglish))
                return;

            var message = $"Raise RaiseLogError (ErrorCode = {errorCode}, MessageEnglish = {errorMessageInEnglish})";
            // The switch only adds local logging and side effects. Every listed code, including
            // LOG_ERR_NONE, then reaches the CustomLogError call below. An unlisted code throws
            // before anything is forwarded.
            switch (errorCode)
            {
                #region Fatal
                // For a sequence-aborting error, the error state is set and a separate
                // run-aborting information message naming the device is sent. Then a turn-off
                // command for all status plugin components is issued. The original message is
                // still forwarded after the switch.
                case ELogErrorCodes.eLogAndAbortSequence:
                    Debug.LogError(Debug.Errors, message);
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    var fatalparamList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
                    var solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string fatalLogMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.RunAborting, ExecutionState.succeeded, fatalparamList, solutionParamList);
                    // This message goes straight to CustomLogError, not back through
                    // RaiseLogError, so it skips the empty-text check and the switch.
                    CustomLogError(ELogErrorCodes.eLogInformationMessage, fatalLogMessage, fatalLogMessage, DeviceNum, timeout);
                    // The command carries index values of -1 and one Enum parameter,
                    // StatusPluginType set to All, so the turn-off request covers every plugin
                    // type.
                    DirectCommand directCommand = new DirectCommand(new Guid(), DirectControlCmdRequestTurnOffComponents, -1, -1, new List<CommandParam>()
                    {
                        new CommandParam((int)VirgoDevicePropertySet.StatusPluginType, PlugIn.StatusPlugIn.StatusPluginType.All, CommandParam.ParamValueType.Enum),
                    });
                    RequestTurnOffComponents(directCommand);
                    break;
                #endregion
                #region Error
                // Only the error state is raised here. No components are turned off.
                case ELogErrorCodes.eLogAndAbortCurrentRunOnly:
                    Debug.LogError(Debug.Errors, message);
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    break;
                #endregion
                #region Warning
                // Logged at error level, but unlike the two cases above, the device error state is
                // left as it is.
                case ELogErrorCodes.eLogAndAbortSequenceAfterRunCompletes:
                    Debug.LogError(Debug.Errors, message);
                    break;
                #endregion
                #region Message
                case ELogErrorCodes.eLogWarningMessage:
                    Debug.LogWarning(1, message);
                    break;
                #endregion
                #region Session Log
                case ELogErrorCodes.eLogInformationMessage:
                    Debug.Log(1, message);
                    break;
                #endregion
                #region Only UI publishes
                case ELogErrorCodes.eLogDataAuditTrailEntry:
                    Debug.Log(1, message);
                    break;
                #endregion
                #region Debug
                case ELogErrorCodes.eLogAndUserStoppedCurrentRun:
                    Debug.Log(1, message);
                    break;
                #endregion
                #region None

                case ELogErrorCodes.LOG_ERR_NONE:
                    break;

                #endregion

                default:
                    // An unknown code throws before the message is traced or forwarded.
                    throw new ArgumentOutOfRangeException(nameof(errorCode), errorCode, null);
            }

            Debug.Log(1, errorMessageInEnglish);
            Trace.WriteLine(message);
            CustomLogError(errorCode,
                errorMessageInLocalLanguage,
                errorMessageInEnglish,
                DeviceNum, timeout);
        }


        /// <summary>
        /// Raises the SetDeviceConnectionState event if the state has changed.
        /// </summary>
        /// <param name="state">The state.</param>
        private void RaiseSetDeviceConnectionState(EDeviceConnectionStates state)
        {
            // The check reads BasicState before basicStateLock is taken. An equal state returns
            // without logging or raising.
            Debug.Log(1, $"state={state}");
            var currentState = BasicState;
            if (currentState.ConnectionState == state)
                return;
            var message = $"Raise SetDeviceConnectionState (DeviceNum={DeviceNum}, Old State = {currentState.ConnectionState}, New State = {state})";
            Debug.Log(1, message);
            Trace.WriteLine(message);
            lock (basicStateLock) basicState.ConnectionState = state;
            // The event argument is read back from BasicState after the locked write, not taken
            // from the state parameter.
            CustomSetDeviceConnectionState(BasicState.ConnectionState, DeviceNum);
        }

        /// <summary>
        /// Raises the SetDeviceErrorState event if the state has changed.
        /// </summary>
        /// <param name="state">The state.</param>
        private void RaiseSetDeviceErrorState(EDeviceErrorStates state)
        {
            // Same compare, locked write and raise pattern as the connection state. Asking for
            // Error twice in a row raises one event.
            var currentState = BasicState;
            if (currentState.ErrorState == state)
                return;
            var message = $"Raise SetDeviceErrorState (DeviceNum={DeviceNum}, Old State = {currentState.ErrorState}, New State = {state})";
            Debug.Log(1, message);
            Trace.WriteLine(message);
            lock (basicStateLock) basicState.ErrorState = state;
            CustomSetDeviceErrorState(BasicState.ErrorState, DeviceNum);
        }

        /// <summary>
        /// Raises the SetDeviceErrorMessageState event.
        /// </summary>
        /// <param name="errorState">State of the error.</param>
        /// <param name="errorMessage">The error message.</param>
        private void RaiseErrorMessageState(EDeviceErrorStates errorState, string errorMessage)
        {
            // There is no change check here. The call is skipped only for a null or empty message,
            // and errorState is passed to the event without being stored in basicState.
            if (String.IsNullOrEmpty(errorMessage))
                return;

            Debug.Log(1, errorMessage);
            Trace.WriteLine(errorMessage);
            CustomErrorMessageState(errorState, DeviceNum, errorMessage);
        }

        /// <summary>
        /// Raises the SetDeviceReadyState event.
        /// </summary>
        /// <param name="state">The state.</param>
        private void RaiseSetDeviceReadyState(EDeviceReadyStates state)
        {
            // Same compare, locked write and raise pattern. Equal ready states raise nothing.
            var currentState = BasicState;
            if (currentState.ReadyState == state)
                return;
            var message = string.Format("Raise SetDeviceReadyState (DeviceNum={0}, Old State = {1}, New State = {2})",
                DeviceNum, currentState.ReadyState, state);
            Debug.Log(1, message);
            Trace.WriteLine(message);
            lock (basicStateLock) basicState.ReadyState = state;
            CustomSetDeviceReadyState(BasicState.ReadyState, DeviceNum);
        }

        /// <summary>
        /// Raises the SetDeviceRunState event.
        /// </summary>
        /// <param name="state">The state.</param>
        private void RaiseSetDeviceRunState(EDeviceRunStates state)
        {
            // Also called every pass of the run-state thread, so this equality check is what keeps
            // a steady NewRunState from raising repeated events.
            var currentState = BasicState;
            if (currentState.RunState == state)
                return;
            var message = string.Format("Raise SetDeviceRunState (DeviceNum={0}, Old State = {1}, New State = {2})",
                DeviceNum, currentState.RunState, state);
            Debug.Log(1, message);
            Trace.WriteLine(message);
            lock (basicStateLock) basicState.RunState = state;
            CustomSetDeviceRunState(BasicState.RunState, DeviceNum);
        }

        #region "Remote Control"

        private void RemoteBoxSetLines(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            // Parsing the parameters and calling the four-argument overload both happen under
            // DataObjectLock.
            lock (DataObjectLock)
            {
                // A null or empty Params list makes the command do nothing. The null-conditional
                // turns a null list into a false comparison.
                if (!(directCommand.Params?.Count > 0))
                    return;

                var rbIndex = directCommand.Index;
                var outputSignal = string.Empty;
                var pulseLength = 0;

                // Parameters with other IDs are ignored. If a known ID repeats, the last value
                // wins; a missing one leaves an empty output signal or a pulse length of 0.
                foreach (var p in directCommand.Params)
                {
                    switch (p.ID)
                    { 
                        case (int)VirgoDevicePropertySet.RemoteBoxOutputSignal:
                            outputSignal = p.Value.ToString();
                            break;
                        case (int)VirgoDevicePropertySet.RemoteBoxPulseLength:
                            // The direct cast needs the value to be a boxed int. Any other boxed
                            // type throws InvalidCastException.
                            pulseLength = (int)p.Value;
                            break;
                    }

                }

                RemoteBoxSetLines(LogExecutionType.DirectControl, rbIndex, outputSignal, pulseLength);
            }
        }
        #endregion

        /// <summary>
        /// Reports the start of regeneration.
        /// </summary>
        /// <param name="index">The index.</param>
        private void ReportStartOfRegeneration(int index)
        {
            // Render to the current used message
            var regenMsmIndex = GetRegenerationMsmIndex(index + 1);  
            // The index is shifted up by one before the lookup, so index 0 asks for 1. A result of
            // zero or less means nothing is logged.
            if (regenMsmIndex <= 0) return;

            // The MSM index fills the first parameter slot and the device name the eighth. The
            // remaining slots are empty strings.
            var paramList = LogHelper.Instance.GetParamList(null, regenMsmIndex.ToString(), "", "", "", "", "", "", configDataObject.DeviceName, "");
            var solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.StartRegeneration, ExecutionState.succeeded, paramList, solutionParamList);

            RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage);
        }

        /// <summary>
        /// Reports the end of dose in the gradient.
        /// </summary>
        /// <param name="index">The index.</param>
        private void ReportEndOfDoseInGradient(int index)
        {
            // Does nothing when virgoControlDevice is null.
            virgoControlDevice?.ReportEndOfDoseInGradient(index);
        }

        private void ReportInitialized()
        {
            Debug.Log(1, $"DeviceNum={DeviceNum}");
            disconnectionMessageIssued.Reset();
            lock (chromDataObjectLock)
            {
                // AddRange appends the configured channels to whatever the lists already hold.
                // Each list is filled under the lock used by its channel initializer.
                chromTraceChannels.AddRange(configDataObject.ChromTraceChannels);
            }

            lock (auxDataObjectLock)
            {
                auxTraceChannels.AddRange(configDataObject.AuxTraceChannels);
            }

            // Starts the run-state loop. It keeps running until stopProcessRunStateThread is set
            // under ThreadStateUpdateLock.
            runStateUpdateThread = new Thread(ProcessRunStateChanges)
            {
                Name = $"RunStateUpdateThread DeviceNum={DeviceNum}",
                Priority = ThreadPriority.Normal
            };

            runStateUpdateThread.Start();
            var deviceName = string.Empty;
            if (configDataObject != null)
            {
                lock (configurationObjectLock)
                {
                    deviceName = configDataObject.DeviceName;
                }
            }
            // reportedInitialized is signalled after the thread has started and the device name
            // has been read, but before the initialization message is built and logged.
            reportedInitialized.Set();

            var paramList = LogHelper.Instance.GetParamList(null, deviceName, "", "", "", "", "", "", "", "");
            var solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.DeviceInitialized, ExecutionState.succeeded, paramList, solutionParamList);

            // Sent as an information message with the same text in both languages, so the
            // empty-text check in RaiseLogError passes whenever the helper returns text.
            RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage);
        }
    }
}
