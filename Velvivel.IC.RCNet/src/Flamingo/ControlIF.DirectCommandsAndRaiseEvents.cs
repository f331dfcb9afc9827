using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using IC.SampleCenter;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.VADetector;
using Velvivel.IC.Method;
using Velvivel.IC.OEMInterface;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs;
using Velvivel.IC.RCNet.Generic.ManualControlUI;
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Infragistics.Win.UltraWinTabControl;
using System.Windows.Forms;
using Velvivel.IC.RCNet.Helper;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;
using Debug = Velvivel.IC.RCNet.Helper.Debug;
using ReturnState = Velvivel.IC.Control.Interfaces.ReturnState;

namespace Velvivel.IC.RCNet.Flamingo
{
    public partial class ControlIF : IRCControlAutosampler, IRCControlMethodUpload, IRCControlIFSampleExtension
    {
        /// <summary>
        /// Executes the manual compensate command on a Dosino.
        /// </summary>
        /// <param name="directCommand">The manual device control command.</param>
        private void DosinoCompensate(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);

            // The control-mode state is updated before the device call, so the UI shows the new
            // mode even when flamingoDevice is null and no command is sent.
            UpdateDosinoControlModeState(directCommand.Index,
                    DosinoDataSource.ControlModeEnum.Compensate);

            flamingoDevice?.DosinoCompensate(directCommand);

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Executes the manual dose command on a Dosino.
        /// </summary>
        /// <param name="directCommand">The manual device control command.</param>
        private void DosinoDose(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            string resourceName = string.Empty;
            // The code starts at a value that RaiseLogError treats as a warning. The device call
            // may replace it through the ref parameter, and the result is logged only if the
            // device also filled in resourceName.
            ELogErrorCodes errorCode = ELogErrorCodes.eLogWarningMessage;

            UpdateDosinoControlModeState(directCommand.Index,
                    DosinoDataSource.ControlModeEnum.Dose);

            flamingoDevice?.DosinoDose(directCommand, LogExecutionType.DirectControl,
                    LogActionType.DosinoDose, ref errorCode, ref resourceName);

            RaiseLogError(errorCode, resourceName, resourceName);

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Executes the manual eject command on a Dosino.
        /// </summary>
        /// <param name="directCommand">The manual device control command.</param>
        private void DosinoEject(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            string resourceName = string.Empty;
            ELogErrorCodes errorCode = ELogErrorCodes.eLogWarningMessage;

            UpdateDosinoControlModeState(directCommand.Index,
                    DosinoDataSource.ControlModeEnum.Eject);

            flamingoDevice?.DosinoEject(directCommand, LogExecutionType.TimeProgram,
               LogActionType.TimeProgramDosinoEjectToEndVolume, ref errorCode, ref resourceName);

            RaiseLogError(errorCode, resourceName, resourceName);

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Executes the manual empty command on a Dosino.
        /// </summary>
        /// <param name="directCommand">The manual device control command.</param>
        private void DosinoEmpty(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            string resourceName = string.Empty;
            ELogErrorCodes errorCode = ELogErrorCodes.eLogWarningMessage;

            UpdateDosinoControlModeState(directCommand.Index,
                    DosinoDataSource.ControlModeEnum.Empty);

            flamingoDevice?.DosinoEmpty(directCommand, LogExecutionType.DirectControl,
               LogActionType.DosinoEmpty, ref errorCode, ref resourceName);

            RaiseLogError(errorCode, resourceName, resourceName);

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Executes the manual fill command on a Dosino.
        /// </summary>
        /// <param name="directCommand">The manual device control command.</param>
        private void DosinoFill(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            string resourceName = string.Empty;
            ELogErrorCodes errorCode = ELogErrorCodes.eLogWarningMessage;

            UpdateDosinoControlModeState(directCommand.Index,
                DosinoDataSource.ControlModeEnum.Fill);

            flamingoDevice?.DosinoFill(directCommand, LogExecutionType.DirectControl,
               LogActionType.DosinoFill, ref errorCode, ref resourceName);

            RaiseLogError(errorCode, resourceName, resourceName);

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Executes the manual move-to-exchange-position command on a Dosino.
        /// </summary>
        /// <param name="directCommand">The manual device control command.</param>
        private void DosinoMoveToExchangePosition(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            string resourceName = string.Empty;
            ELogErrorCodes errorCode = ELogErrorCodes.eLogWarningMessage;

            UpdateDosinoControlModeState(directCommand.Index,
                    DosinoDataSource.ControlModeEnum.MoveToExchangePosition);

            flamingoDevice?.DosinoMoveToExchangePosition(directCommand, LogExecutionType.DirectControl,
                LogActionType.DosinoMoveToExchangePosition, ref errorCode, ref resourceName);

            RaiseLogError(errorCode, resourceName, resourceName);

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Executes the manual prepare command on a Dosino.
        /// </summary>
        /// <param name="directCommand">The manual device control command.</param>
        private void DosinoPrepare(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            string resourceName = string.Empty;
            ELogErrorCodes errorCode = ELogErrorCodes.eLogWarningMessage;

            UpdateDosinoControlModeState(directCommand.Index,
                    DosinoDataSource.ControlModeEnum.Prepare);

            flamingoDevice?.DosinoPrepare(directCommand, LogExecutionType.DirectControl,
               LogActionType.DosinoPrepare, ref errorCode, ref resourceName);

            RaiseLogError(errorCode, resourceName, resourceName);

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Executes the manual stop command on a Dosino.
        /// </summary>
        /// <param name="directCommand">The manual device control command.</param>
        private void DosinoStop(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            string resourceName = string.Empty;

            UpdateDosinoControlModeState(directCommand.Index,
                    DosinoDataSource.ControlModeEnum.Stop);
            flamingoDevice?.DosinoStop(directCommand, LogExecutionType.DirectControl,
                ref resourceName);

            // DosinoStop has no errorCode out-parameter, so a fixed code that the switch only
            // traces is used. Whatever resource name the device returns is logged at that level.
            RaiseLogError(ELogErrorCodes.eLogInformationMessage, resourceName, resourceName);

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Checks whether manual device control is currently allowed.
        /// </summary>
        /// <returns>
        ///  Return true, if no sequence phase is running and the device is connected, idle and ready; returns false, in all other cases.
        /// </returns>
        private bool IsDirectControlAllowed()
        {
            Debug.Log(1, string.Empty);

            bool isInSequencePhase = IsInSequencePhase();

            // All four conditions must hold: no sequence phase, a working connection, an idle run
            // state and a ready state. A device that is idle but not ready still blocks manual
            // commands.
            bool directControlIsAllowed = isInSequencePhase == false &&
                BasicState.ConnectionState == EDeviceConnectionStates.Connected &&
                BasicState.RunState == EDeviceRunStates.eRIdle &&
                BasicState.ReadyState == EDeviceReadyStates.eReady;

            Debug.Log(1, $"{directControlIsAllowed}");

            return directControlIsAllowed;
        }

        /// <summary>
        /// Checks whether the system is between the pre and post sequence phases.
        /// </summary>
        /// <returns>
        /// Return true, if the pre sequence phase is used and the post sequence phase has not completed; otherwise returns false.
        /// </returns>
        private bool IsInSequencePhase()
        {
            Debug.Log(1, string.Empty);

            // A pre-sequence phase in any state other than NotUsed counts as inside the sequence
            // until the post-sequence phase reaches Completed. When the pre phase is NotUsed, this
            // is false whatever the post phase is.
            var isInSequencePhase = preSequencePhase != SequencePhase.Unused &&
                                    postSequencePhase != SequencePhase.Completed;

            Debug.Log(1, $"DeviceNum={DeviceNum}, {isInSequencePhase}");

            return isInSequencePhase;
        }

        /// <summary>
        /// An internal helper method that ends the posttreatment phase, if the device is in post run.
        /// </summary>
        /// <returns>
        /// <c>true</c> always.
        /// </returns>
        private bool IsPostRunComplete()
        {
            Debug.Log(1, string.Empty);

            // Outside post run there is nothing to end. Both paths return true, so callers can
            // treat this as a completed check.
            if (BasicState.RunState != EDeviceRunStates.eRPostrun)
            {
                Debug.Log(1, $"DeviceNum={DeviceNum}, true");
                return true;
            }

            EndPostRun();

            Debug.Log(1, $"DeviceNum={DeviceNum}, true");
            return true;
        }


        /// <summary>
        /// Notifies the application that a method has been loaded, passing the method as XML.
        /// </summary>
        private void MethodProviderChanged()
        {
            Debug.Log(1, string.Empty);

            string methodXmlString;
            // The current method is serialized to XML and sent as the notification data for
            // EMETHODLOADED.
            SerializableHelper.GetXml(MethodDataObject, out methodXmlString);
            RaiseDeviceNotification(EDeviceNotification.eMethodChanged, methodXmlString);
        }

        /// <summary>
        /// Executes a manual move command to a rack or external position.
        /// </summary>
        /// <param name="directCommand">
        /// Reference to the DirectCommand object that represents a manual device controling command.
        /// </param>
        private void Move(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);

            lock (DataObjectLock)
            {
                // A command with null or empty Params does nothing. Parameters that are missing
                // keep their defaults: Home lift position, Rack type, and position and depth of
                // zero.
                if (directCommand.Params?.Count > 0)
                {
                    LiftPosition position = LiftPosition.Home;
                    RackPositionType rackPositionType = RackPositionType.Rack;
                    int externalPosition = 0;
                    int depth = 0;
                    int vial = 0;
                    foreach (CommandParam param in directCommand.Params)
                    {
                        // Unknown parameter IDs are ignored. If an ID appears more than once, the
                        // last value wins.
                        switch ((FlamingoDevicePropertySet)param.ID)
                        {
                            case FlamingoDevicePropertySet.MoveExternalPosition:
                                externalPosition = (int)param.Value;
                                break;
                            case FlamingoDevicePropertySet.MovePositionType:
                                rackPositionType = (RackPositionType)param.Value;
                                break;
                            case FlamingoDevicePropertySet.MoveLiftPosition:
                                position = (LiftPosition)param.Value;
                                break;
                            case FlamingoDevicePropertySet.MoveVial:
                                vial = (int)param.Value;
                                break;
                            case FlamingoDevicePropertySet.MoveDepth:
                                depth = (int)param.Value;
                                break;
                        }
                    }
                    // Only one of the two positions is used: the external position for
                    // ExternalPosition, and the vial number otherwise. For example, Rack with vial
                    // 5 and external 2 moves to 5.
                    int rackPosition = (rackPositionType == RackPositionType.ExternalPosition ? externalPosition : vial);
                    // depth is passed by reference, but the value the callee writes back is not
                    // used after this call.
                    Move(directCommand.Index, rackPositionType, rackPosition, position, ref depth);
                }
            }
        }

        /// <summary>
        /// Executes a manual tower lift command.
        /// </summary>
        /// <param name="directCommand">
        /// Reference to the DirectCommand object that represents a manual device controling command.
        /// </param>
        private void Lift(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);

            lock (DataObjectLock)
            {
                if (directCommand.Params?.Count > 0)
                {
                    int position = 0;
                    foreach (CommandParam param in directCommand.Params)
                    {
                        // Only the lift-position parameter is read, and the last one wins. Without
                        // it, the lift goes to position 0.
                        if (param.ID == ((int)FlamingoDevicePropertySet.MoveLiftPosition))
                        {
                            position = (int)param.Value;
                        }
                    }
                    flamingoDevice.TowerLift(position);
                    // The executed flag for this command index is cleared once the lift call has
                    // returned.
                    manualControlExecutedList[directCommand.Index] = false;
                }
            }
        }

        /// <summary>
        /// Executes a manual tower swing command.
        /// </summary>
        /// <param name="directCommand">
        /// Reference to the DirectCommand object that represents a manual device controlling command.
        /// </param>
        private void Swing(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);

            lock (DataObjectLock)
            {
                if (directCommand.Params?.Count > 0)
                {
                    double position = 0d;
                    foreach (CommandParam param in directCommand.Params)
                    {
                        if (param.ID == ((int)FlamingoDevicePropertySet.MoveAngle))
                        {
                            // Value is cast directly to double, so the parameter must hold a boxed
                            // double. A boxed int would throw InvalidCastException here, which is
                            // not caught.
                            position = (double)param.Value;
                        }
                    }
                    // With no swing-position parameter, the tower swings to 0.
                    flamingoDevice.TowerSwing(position);
                    manualControlExecutedList[directCommand.Index] = false;
                }
            }
        }

        /// <summary>
        /// Sets the peristaltic pump parameters from a manual control command.
        /// </summary>
        /// <param name="directCommand">
        ///     Class has been used for the direct control of the rc-Module.
        /// </param>
        /// <returns></returns>
        private ReturnState PeristalticPumpOnOff(DirectCommand directCommand)
        {
            Debug.Log(1, "start");

            // The default stays InvalidAction when the device call throws. The exception is only
            // logged, not rethrown.
            ReturnState returnValue = ReturnState.InvalidAction;

            try
            {
                returnValue =
                    flamingoDevice.SetPeristalticPumpParams(directCommand, LogExecutionType.DirectControl);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");

            return returnValue;
        }

        /// <summary>
        /// A helper method that processes the run state execution changes asynchronously.
        /// </summary>
        private void ProcessRunStateChanges()
        {
            Debug.Log(1, string.Empty);

            // This loop runs until stopProcessRunStateThread is set. Each pass reads the latest
            // requested state under ThreadStateUpdateLock and republishes it. Several requests
            // made within one sleep interval collapse into the last one; because
            // RaiseSetDeviceRunState skips unchanged states, repeated passes add no events.
            for (;;)
            {
                bool stop;
                // The stop flag and the new run state are read under separate lock scopes. A stop
                // request made between them still lets one more state be raised before the loop
                // exits.
                lock (ThreadStateUpdateLock)
                {
                    stop = stopProcessRunStateThread;
                }

                if (stop)
                {
                    return;
                }

                EDeviceRunStates state;
                lock (ThreadStateUpdateLock)
                {
                    state = newRunState;
                }
                RaiseSetDeviceRunState(state);
                Thread.Sleep(ProcessRunStateSleepTime);
            }
        }

        /// <summary>
        ///     A helper method that raises the DeviceNotification event.
        /// </summary>
        /// <param name="notificationType">Device Notification type.</param>
        /// <param name="notificationData">Device Notification message data.</param>
        private void RaiseDeviceNotification(EDeviceNotification notificationType,
            string notificationData)
        {
            Debug.Log(1, string.Empty);

            Trace.WriteLine($"Raise DeviceNotification (Type = {notificationType}, " +
                            $"Data = {notificationData})");

            // The delegate is copied to a local before being called, so unsubscribing on another
            // thread cannot change it between read and call.
            var handler = CustomDeviceNotification;

            handler(notificationType, notificationData, DeviceNum);
        }
        /// <summary>
        /// Event handling function after event CustomLogError is fired
        /// </summary>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        /// <param name="ENerrorMessage"></param>
        /// <param name="deviceNum"></param>
        /// <param name="timeout"></param>
        private void FlamingoDevice_CustomLogError(ELogErrorCodes errorCode, string errorMessage, string ENerrorMessage,
                int deviceNum, bool timeout)
        {
            RaiseLogError(errorCode, errorMessage, ENerrorMessage, timeout);
        }

        /// <summary>
        /// A helper method that raises the LogEvent event.
        /// </summary>
        /// <param name="errorCode">Error code</param>
        /// <param name="errorMessageInLocalLanguage"></param>
        /// <param name="errorMessageInEnglish"></param>
        private void RaiseLogError(ELogErrorCodes errorCode,
            string errorMessageInLocalLanguage, string errorMessageInEnglish,
            bool timeout = false)
        {
            Debug.Log(1, string.Empty);

            // A null or empty message in either language drops the whole call, including the
            // error-state change made by some cases below. The Dosino helpers depend on this: they
            // pass the resource name as both messages, so when the device leaves it empty, nothing
            // is logged.
            if (string.IsNullOrEmpty(errorMessageInLocalLanguage) ||
                string.IsNullOrEmpty(errorMessageInEnglish))
            {
                return;
            }

            var traceMessage = $"Raise RaiseLogError (ErrorCode = {errorCode}, " +
                $"MessageEnglish = {errorMessageInEnglish}, timeout={timeout})";

            // Every case routes on the numeric error code, and any value not listed here throws
            // ArgumentOutOfRangeException before the CustomLogError handler is reached, so a new
            // code must get its own case before it can be passed in.
            switch (errorCode)
            {
                // This code does more than log. It sends a second, informational entry built from
                // the device name through CustomLogError, then moves the device into the error
                // state. The original message is still delivered to the handler after the switch.
                case ELogErrorCodes.eLogAndAbortSequence:
                    var execType = LogExecutionType.InstrumentInitialization;
                    var actionType = LogActionType.RunAborting;
                    var logState = ExecutionState.succeeded;
                    IList<IList<string>> aParamsList = LogHelper.Instance.GetParamList(
                        null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
                    IList<IList<string>> aParamsValueList = LogHelper.Instance.GetParamList(
                        null, "", "", "", "", "", "", "", "", "");
                    string logMessage = LogHelper.Instance.GetErrorMessage(
                        execType, actionType, logState, aParamsList, aParamsValueList);

                    // The code passed here is one that the switch only traces, so raising it again
                    // through RaiseLogError would not repeat this branch.
                    CustomLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage,
                        DeviceNum, timeout);

                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    Debug.LogError(1, traceMessage);
                    break;

                // This code sets the error state but, unlike the case above, sends no extra log
                // entry.
                case ELogErrorCodes.eLogAndAbortCurrentRunOnly:
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    Debug.LogError(1, traceMessage);
                    break;

                case ELogErrorCodes.eLogAndAbortSequenceAfterRunCompletes:
                    Debug.LogError(1, traceMessage);
                    break;

                case ELogErrorCodes.eLogWarningMessage:
                    Debug.LogWarning(1, traceMessage);
                    break;

                case ELogErrorCodes.eLogInformationMessage:
                    Debug.Log(1, traceMessage);
                    break;
                case ELogErrorCodes.eLogDataAuditTrailEntry:
                    Debug.Log(1, traceMessage);
                    break;
                case ELogErrorCodes.eLogAndUserStoppedCurrentRun:
                    Debug.Log(1, traceMessage);
                    break;
                // eUnknown (zero) is accepted and still reaches the handler; it just writes no
                // trace of its own here.
                case ELogErrorCodes.eUnknown:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(errorCode), errorCode, null);
            }

            Debug.Log(1, errorMessageInEnglish);
            Trace.WriteLine(traceMessage);

            // The delegate is copied before invoking so a concurrent unsubscribe cannot swap it
            // mid-call.
            var handler = CustomLogError;

            handler(errorCode, errorMessageInLocalLanguage, errorMessageInEnglish, DeviceNum, timeout);
        }

        /// <summary>
        ///     A helper method that raises the SetDeviceConnectionState event if the state has been
        ///     changed.
        /// </summary>
        /// <param name="state">New device connection state.</param>
        private void RaiseSetDeviceConnectionState(EDeviceConnectionStates state)
        {
            Debug.Log(1, string.Empty);

            // BasicState is read outside basicStateLock, so two racing calls can both pass the
            // equality check and each raise the event.
            var oldState = BasicState;

            if (oldState.ConnectionState == state)
            {
                return;
            }

            var message = $"Raise SetDeviceConnectionState (DeviceNum={DeviceNum}, " +
                $"Old State = {oldState.ConnectionState}, New State = {state})";

            Debug.Log(1, message);

            Trace.WriteLine(message);

            // Only the write is locked, and the event is raised after the lock is released with a
            // fresh read of BasicState. A concurrent change can therefore make the reported value
            // differ from the state argument.
            lock (basicStateLock)
            {
                basicState.ConnectionState = state;
            }

            CustomSetDeviceConnectionState(BasicState.ConnectionState, DeviceNum);
        }

        /// <summary>
        ///     A helper method that raises the SetDeviceErrorState event if the state has been
        ///     changed.
        /// </summary>
        /// <param name="state">New device error state.</param>
        private void RaiseSetDeviceErrorState(EDeviceErrorStates state)
        {
            var oldState = BasicState;

            if (oldState.ErrorState == state)
            {
                return;
            }

            var message = $"Raise SetDeviceErrorState (DeviceNum={DeviceNum}, " +
                $"Old State = {oldState.ErrorState}, New State = {state})";

            Debug.Log(1, message);

            Trace.WriteLine(message);

            lock (basicStateLock)
            {
                basicState.ErrorState = state;
            }

            CustomSetDeviceErrorState(BasicState.ErrorState, DeviceNum);
        }

        private void RaiseErrorMessageState(EDeviceErrorStates errorState, string errorMessage)
        {
            // A null or empty message raises nothing and leaves no trace.
            if (string.IsNullOrEmpty(errorMessage))
            {
                return;
            }
            Debug.Log(1, errorMessage);

            Trace.WriteLine(errorMessage);

            CustomErrorMessageState(errorState, DeviceNum, errorMessage);
        }

        /// <summary>
        ///     A helper method that raises the SetDeviceReadyState event if the state has been
        ///     changed.
        /// </summary>
        /// <param name="state">New device ready state.</param>
        private void RaiseSetDeviceReadyState(EDeviceReadyStates state)
        {
            var oldState = BasicState;

            if (oldState.ReadyState == state)
            {
                return;
            }

            var message = $"Raise SetDeviceReadyState (DeviceNum={DeviceNum}, " +
                $"Old State = {oldState.ReadyState}, New State = {state})";

            Debug.Log(1, message);

            Trace.WriteLine(message);

            lock (basicStateLock)
            {
                basicState.ReadyState = state;
            }

            CustomSetDeviceReadyState(BasicState.ReadyState, DeviceNum);
        }

        /// <summary>
        ///     A helper method that raises the SetDeviceRunState event if the state has been
        ///     changed.
        /// </summary>
        /// <param name="state">New device run state.</param>
        private void RaiseSetDeviceRunState(EDeviceRunStates state)
        {
            Debug.Log(1, string.Empty);

            var oldState = BasicState;

            if (oldState.RunState == state)
            {
                return;
            }

            var message = $"Raise SetDeviceRunState (DeviceNum={DeviceNum}, " +
                $"Old State = {oldState.RunState}, New State = {state})";

            Debug.Log(1, message);

            Trace.WriteLine(message);

            lock (basicStateLock)
            {
                basicState.RunState = state;
            }

            CustomSetDeviceRunState(BasicState.RunState, DeviceNum);
        }

        /// <summary>
        ///     A helper method that raises the StatusChangedEvent event if there are any
        /// developer subscribers.
        /// </summary>
        /// <param name="e">Event arguments for status changed handler.</param>
        private void RaiseStatusChanged(SpStatusChangedEventArgs e)
        {
            // With no subscribers the null-conditional call does nothing.
            StatusChangedEvent?.Invoke(this, e);
        }

        /// <summary>
        ///     A helper method that reports that the control has been initialized.
        /// </summary>
        private void ReportInitialized()
        {
            Debug.Log(1, $"DeviceNum={DeviceNum}");

            // The run-state thread starts before Initialized is set and reportedInitialized is
            // signalled, so state requests made right after initialization already have a
            // consumer.
            runStateUpdateThread = new Thread(ProcessRunStateChanges)
            {
                Name = $"RunStateUpdateThread DeviceNum={DeviceNum}",
                Priority = ThreadPriority.Normal
            };
            runStateUpdateThread.Start();

            // configDataObject may be null here, and the device name used in the log entry is then
            // null.
            string deviceName = configDataObject?.DeviceName;

            // Anything waiting on reportedInitialized sees Initialized as true by the time it
            // wakes.
            Initialized = true;
            reportedInitialized.Set();

            IList<IList<string>> aParamsList = LogHelper.Instance.GetParamList(
                null, deviceName, "", "", "", "", "", "", "", "");
            IList<IList<string>> aParamsValueList = LogHelper.Instance.GetParamList(
                null, "", "", "", "", "", "", "", "", "");
            string logMessage = LogHelper.Instance.GetErrorMessage(
                LogExecutionType.InstrumentInitialization, LogActionType.DeviceInitialized,
                ExecutionState.succeeded, aParamsList, aParamsValueList);

            // Initialization is reported as an informational log entry.
            RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage);
        }

        private void RequestDosinoPropertyValue(int index, DosinoPropertyEnum propertyId)
        {
            Debug.LogFormat(1, $"[index={index}, PropertyId={propertyId}]");

            // Request the value change in the background thread.
            ThreadPool.QueueUserWorkItem(c =>
            {
                // The name is set on a pooled thread and stays on it after this work item ends.
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "OnDosinoRequestGetPropertyValue";
                try
                {
                    // Property IDs without a case here are silently ignored.
                    switch (propertyId)
                    {
                        case DosinoPropertyEnum.CylinderVolume:
                            flamingoDevice.DosinoCylinderVolume(index);
                            break;
                        case DosinoPropertyEnum.Volume:
                            flamingoDevice.DosinoVolume(index);
                            break;
                        case DosinoPropertyEnum.Status:
                            flamingoDevice.DosinoStatus(index);
                            break;
                        case DosinoPropertyEnum.CockPosition:
                            flamingoDevice.DosinoCockPosition(index);
                            break;
                        case DosinoPropertyEnum.PistonPosition:
                            flamingoDevice.DosinoPistonPosition(index);
                            break;
                        case DosinoPropertyEnum.SerialNumber:
                            flamingoDevice.DosinoSerialNumber(index);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Debug.LogErrorFormat(1, "{0}", ex);
                }
            });
        }

        /// <summary>
        /// A helper method that requests a property value from the instrument.
        /// </summary>
        /// <param name="index">
        /// Indicates the zero-based device number.
        /// </param>
        /// <param name="propertyId">
        /// Indicates the property identifier whose value is requested.
        /// </param>
        private void RequestPropertyValue(int index, SPProperty propertyId)
        {
            try
            {
                // When no device exists, the request is skipped; device exceptions are logged and
                // swallowed.
                flamingoDevice?.RequestPropertyValue(index, propertyId);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        ///     A helper method that stores a requested device run state for the run state update thread.
        /// </summary>
        /// <param name="state">New device run state.</param>
        private void RequestRunStateChange(EDeviceRunStates state)
        {
            Debug.Log(1, $"state={state}");

            // Only the stored value changes here. The event itself is raised later on the
            // run-state thread, so callers return before subscribers see the new state.
            lock (ThreadStateUpdateLock)
            {
                newRunState = state;
            }
        }

        /// <summary>
        /// A helper function that sets the pump off.
        /// </summary>
        /// <param name="directCommand"></param>
        private void SetPeristalticPumpOff(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);

            // The pump change runs under DataObjectLock so it cannot interleave with move, lift or
            // swing commands.
            lock (DataObjectLock)
            {
                this.PeristalticPumpOnOff(directCommand);
            }
        }

        /// <summary>
        /// A helper function that sets the pump on.
        /// </summary>
        /// <param name="directCommand"></param>
        private void SetPeristalticPumpOn(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);

            lock (DataObjectLock)
            {
                this.PeristalticPumpOnOff(directCommand);
            }
        }

        /// <summary>
        /// Notification to the application that a property value has been changed manually. 
        /// In this case it is the stirrer onoff.
        /// </summary>
        /// <param name="directCommand">
        /// Reference to the DirectCommand object that represents a manual device control command.
        /// </param>
        private void SetStirrerOff(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);

            // The stirrer change shares DataObjectLock with the other manual commands. On and off
            // both go through StirrerOnOff, which reads the on/off setting from the command
            // itself.
            lock (DataObjectLock)
            {
                this.StirrerOnOff(directCommand);
            }
        }

        /// <summary>
        /// Notification to the application that a property value has been changed manually. 
        /// In this case it is the stirrer onoff.
        /// </summary>
        /// <param name="directCommand">
        /// Reference to the DirectCommand object that represents a manual device control command.
        /// </param>
        private void SetStirrerOn(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);

            lock (DataObjectLock)
            {
                this.StirrerOnOff(directCommand);
            }
        }

        /// <summary>
        /// A helper method that sets up idle mode in the instrument and handles the run state
        /// and ready state changes notifications.
        /// </summary>
        private void SetupIdleAndReady()
        {
            Debug.Log(1, string.Empty);

            // The run state goes through the update thread, but the ready state is raised
            // synchronously. Subscribers may therefore see READY before IDLE.
            RequestRunStateChange(EDeviceRunStates.eRIdle);
            RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);

            // The ready state is raised before the device is switched to idle mode.
            flamingoDevice.SetupIdleMode();   
        }

        /// <summary>
        /// A method that sets up the method start parameters in the instrument.
        /// </summary>
        private void SetupMethod()
        {
            Debug.Log(1, string.Empty);

            // With no method loaded, neither the Dosino control modes nor the start parameters are
            // touched.
            if (methodDataObject == null)
                return;

            // The Dosino control modes are reset before the start parameters are sent, under
            // methodDataObjectLock so the method cannot change in between.
            lock (methodDataObjectLock)
            {
                InitializeDosinoControlModeState();
                flamingoDevice?.SetStartParameters(configDataObject, methodDataObject);
            }
        }

        /// <summary>
        /// A method that start post run.
        /// </summary>
        private void StartPostRun()
        {
            Debug.Log(1, string.Empty);

            bool isAborted;
            // The aborted flag is copied under DataObjectLock so both checks below work on the
            // same value.
            lock(DataObjectLock)
            {
                isAborted = aborted;
            }

            // If the time program is neither finished nor cancelled and the run was not aborted,
            // this logs a failure and returns early. In that case idle mode and the ready state
            // are not set up.
            if (timeProgramEngineState != TimeProgramEngineState.Finished &&
                timeProgramEngineState != TimeProgramEngineState.Cancelled && !isAborted)
            {
                IList<IList<string>> aParamsList = LogHelper.Instance.GetParamList(
                    null, "", "", "", "", "", "", "", "", "");
                IList<IList<string>> aParamsValueList = LogHelper.Instance.GetParamList(
                    null, "", "", "", "", "", "", "", "", "");
                string logMessage = LogHelper.Instance.GetErrorMessage(
                    LogExecutionType.RunningEngine, LogActionType.TimeProgramNotFinish,
                    ExecutionState.failed, aParamsList, aParamsValueList);

                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, logMessage, logMessage);
                Debug.LogError(1, logMessage);
                return;
            }
            // An aborted run skips the post-run-started entry but still falls through to set up
            // idle and ready.
            if (!isAborted)
            {
                IList<IList<string>> aParamsList = LogHelper.Instance.GetParamList(
                    null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
                IList<IList<string>> aParamsValueList = LogHelper.Instance.GetParamList(
                    null, "", "", "", "", "", "", "", "", "");
                string logMessage = LogHelper.Instance.GetErrorMessage(
                    LogExecutionType.RunningEngine, LogActionType.PostRunStarted,
                    ExecutionState.succeeded, aParamsList, aParamsValueList);

                RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage);
            }
            SetupIdleAndReady();
        }

        /// <summary>
        /// A method that start stirrer control.
        /// </summary>
        /// <param name="directCommand">Stirrer control command</param>
        public ReturnState StirrerOnOff(DirectCommand directCommand)
        {
            Debug.Log(1, "start");

            // The result stays ERRORMESSAGE if setting the stirrer parameters throws. The
            // exception is logged and not rethrown.
            ReturnState returnValue = ReturnState.InvalidAction;

            try
            {
                returnValue =
                    flamingoDevice.SetStirrerParams(directCommand, LogExecutionType.DirectControl);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");

            return returnValue;
        }

        /// <summary>
        /// A method that sets up stirrer status
        /// </summary>
        /// <param name="on">IsOn</param>
        /// <param name="rate">rate</param>
        public void StirrerOnOff(bool on, int rate)
        {
            Debug.Log(1, $"on={on}, rate{rate}");

            // This overload reports through the time-program log type, and nothing is done when no
            // device exists.
            flamingoDevice?.StirrerOnOff(on, rate,
                 LogExecutionType.TimeProgram);
        }
    }
}
