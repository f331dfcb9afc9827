/*
 * Part of the ControlIF class that reports the outcome of autosampler actions as log messages, and
 * that passes a few requests on to the alias device. Most Report methods follow one pattern. A
 * bool result is mapped to succeeded or failed and to an information or warning code. Two
 * parameter lists are built with LogHelper.Instance.GetParamList and combined with
 * GetErrorMessage. The message is raised through RaiseLogError, and on failure it is also written
 * with Debug.LogError. ReportInitialized starts the run-state thread and signals initialization,
 * RequestRunStateChange stores a pending state under ThreadStateUpdateLock, and Reset resets the
 * device under DataObjectLock.
 */
using System.Drawing.Design;
using System.Windows.Controls;
using Velvivel.IC.RCNet.LogHelpers;
using Infragistics.Win;
using System.Windows.Media.Animation;

namespace Velvivel.IC.RCNet.Alias
{
    using Agilent.RapidControl.AnalyticalResults;
    using Agilent.RapidControl.AutoConfigControlInterfaces;
    using Agilent.RapidControl.ControlInterfaces;
    using Agilent.RapidControl.ContainerConfig;
    using Agilent.RapidControl.SampleExtensionInterfaces;
    using Agilent.RapidControl.Types;
    using Velvivel.IC.Control.Interfaces;
    using Velvivel.IC.RCNet.PlugIn;
    using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;
    using Velvivel.IC.Method.Instruments.Modules;
    using Velvivel.IC.Method.StatusPanel;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;
    using System.Windows.Forms;
    using SyringeValvePosition = global::IC.SampleCenter.SparkClasses.SyringeValvePosition;

    #region Custom code for status report
    using RapidControl = Agilent.RapidControl;

    #endregion Custom code for status report

    /// <summary>
    /// The 'ControlIF class provides all access methods to drive a RapidControl DeviceParameters.
    /// </summary>
    public partial class ControlIF : IRCControlAutosampler, IRCControlSampleContainerDevice, ICustomControl
    {
        #region Interface Methods

        /// <summary>
        /// Logs a direct-control cooler switch. The set point is included only when switching on.
        /// </summary>
        private void ReportDirectControlCooling(bool result, OnOff onOff, LogExecutionType logExecutionType)
        {
            // Starts from success, and only a false result downgrades the state to failed and the
            // code to a warning.
            var executionState = ExecutionState.succeeded;
            var errorType = ELogErrorCodes.eLogInformationMessage;
            if (!result)
            {
                executionState = ExecutionState.failed;
                errorType = ELogErrorCodes.eLogWarningMessage;
            }

            // Switching on puts coolingSetPoint as text in the first slot, and switching off
            // leaves that slot empty. In both cases the device name goes in the second-to-last
            // slot.
            var param1 = onOff == OnOff.On ? LogHelper.Instance.GetParamList(null, coolingSetPoint.ToString(), "", "", "", "", "", "", this.configDataObject.DeviceName, "") : LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
            // The second parameter list is always all empty strings, in every report method here.
            var param2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

            // The log action is chosen from onOff, so On and Off produce different message
            // templates.
            var logMsg = LogHelper.Instance.GetErrorMessage(logExecutionType, onOff == OnOff.On ? LogActionType.AliasChangeCooleraSwitchOn : LogActionType.AliasChangeCooleraSwitchOff, executionState, param1, param2);
            // The same message is passed as both texts of RaiseLogError.
            this.RaiseLogError(errorType, logMsg, logMsg);

            // Failures are also written to the debug log, while successes are only raised as
            // information.
            if (executionState == ExecutionState.failed)
                Debug.LogError(1, logMsg);
        }

        /// <summary>
        /// Logs a direct-control move. positionType 0 means rack, 1 wash and 2 waste. Any other
        /// value leaves param1 null and param2 empty, and both are passed on unchanged.
        /// </summary>
        private void ReportDirectControlMoveState(bool result, LogExecutionType logExecutionType, int positionType, string needlePosition, PlatePosition rackType, string rackRow, int rackCol, string depth)
        {
            var executionState = ExecutionState.succeeded;
            var errorType = ELogErrorCodes.eLogInformationMessage;
            if (!result)
            {
                executionState = ExecutionState.failed;
                errorType = ELogErrorCodes.eLogWarningMessage;
            }

            // Rack types other than Left or Right give an empty rack text in the message.
            var platePosition = rackType == PlatePosition.Left ? "left rack" : rackType == PlatePosition.Right ? "right rack" : string.Empty;

            string param1 = null;
            var param2 = string.Empty;

            switch (positionType)
            {
                case 0:
                    // D1 means at least one digit with no padding, so rackRow "B" and rackCol 3
                    // give "Vial position = B3".
                    param1 = string.Format("Position = Rack, Rack type = {0}, Vial position = {1}{2:D1}", platePosition, rackRow, rackCol);
                    // When the needle position equals DirectControlCmdHome the depth is left out.
                    // Otherwise, for example, depth "5" adds ", Depth = 5 mm".
                    param2 = needlePosition == DirectControlCmdHome ? ", Needle position = " + needlePosition : ", Needle position = " + needlePosition + ", Depth = " + depth + " mm";
                    break;
                case 1:
                    param1 = "Position = Wash";
                    break;
                case 2:
                    param1 = "Position = Waste";
                    break;
            }

            var param1List = LogHelper.Instance.GetParamList(null, param1, param2, "", "", "", "", "", this.configDataObject.DeviceName, "");
            var param2List = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

            var logMsg = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.AliasMove, executionState, param1List, param2List);
            this.RaiseLogError(errorType, logMsg, logMsg);

            if (executionState == ExecutionState.failed)
                Debug.LogError(1, logMsg);
        }

        /// <summary>
        /// Logs a reset, always as a DirectControl action with only the device name as a parameter.
        /// </summary>
        private void ReportDirectControlReset(bool success)
        {
            var executionState = success ? ExecutionState.succeeded : ExecutionState.failed;
            var errorType = success ? ELogErrorCodes.eLogInformationMessage : ELogErrorCodes.eLogWarningMessage;
           
            var param1List = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
            var param2List = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

            var logMsg = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl, LogActionType.AliasReset, executionState, param1List, param2List);
            this.RaiseLogError(errorType, logMsg, logMsg);

            if (executionState == ExecutionState.failed)
                Debug.LogError(1, logMsg);
        }

        /// <summary>
        /// Logs a syringe action in either direct-control or time-program context. volumeInput
        /// defaults to FromMethod and is shown only for time-program aspiration.
        /// </summary>
        private void ReportDirectControlTimeProgramSyringeState(bool result, LogExecutionType logType, SyringeMode mode, string port, string speed, int volume, TTAliasSyringeVolumeInput volumeInput = TTAliasSyringeVolumeInput.FromMethod)
        {
            // This trace is written on every call, whether the action succeeded or not.
            Debug.Log(1, string.Format("result = {0}, Mode={1}, Port={2}, Speed={3}, Volume={4}", result, mode, port, speed, volume));

            var executionState = ExecutionState.succeeded;
            var errorType = ELogErrorCodes.eLogInformationMessage;
            if (!result)
            {
                executionState = ExecutionState.failed;
                errorType = ELogErrorCodes.eLogWarningMessage;
            }

            // Starts as an empty list, so a mode matching no case below is logged with an empty
            // first parameter list.
            IList<IList<string>> param1 = new List<IList<string>>();
            // Default action used when mode matches none of the cases.
            LogActionType action = LogActionType.AliasSyringeFill;
            
            // Speed is included only for port A. Port "A" with speed "5" gives "Port = A, Speed =
            // 5", while port "B" gives just "Port = B".
            var param3 = port == SyringeValvePosition.A.ToString() ? "Port = " + port + ", Speed = " + speed : "Port = " + port;
            
            switch (mode)
            {
                case SyringeMode.Dispense:
                case SyringeMode.Fill:
                    param1 = LogHelper.Instance.GetParamList(null, param3, "", "", "", "", "", "", this.configDataObject.DeviceName, "");
                    // Dispense and Fill share one parameter layout and differ only in the chosen
                    // action.
                    action = mode == SyringeMode.Dispense ? LogActionType.AliasSyringeDispense : LogActionType.AliasSyringeFill;
                    break;
                case SyringeMode.Aspirate:
                    // For a time program with volume 50 the second slot reads " Volume =50 µL,
                    // Volume Input=FromMethod". In other contexts the volume-input part is
                    // dropped.
                    param1 = LogHelper.Instance.GetParamList(null, param3, logType == LogExecutionType.TimeProgram ? " Volume =" + volume + " µL, Volume Input=" + volumeInput : " Volume =" + volume + " µL", "", "", "", "", "", this.configDataObject.DeviceName, "");
                    action = LogActionType.AliasSyringeAspirate;
                    break;
                case SyringeMode.Eject:
                    // Eject logs the bare volume number without a unit, and it is reported under
                    // the Dispense action.
                    param1 = LogHelper.Instance.GetParamList(null, param3, volume.ToString(), "", "", "", "", "", this.configDataObject.DeviceName, "");
                    action = LogActionType.AliasSyringeDispense;
                    break;
            }
            var param2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

            var logMsg = LogHelper.Instance.GetErrorMessage(logType, action, executionState, param1, param2);
            this.RaiseLogError(errorType, logMsg, logMsg);

            if (executionState == ExecutionState.failed)
                Debug.LogError(1, logMsg);
        }

        /// <summary>
        /// Logs a syringe port change. The action is fixed to the time-program port-change type
        /// whatever logType is passed.
        /// </summary>
        private void ReportDirectControlTimeProgramSyringeSwitchState(bool result, LogExecutionType logType, string port)
        {            
            var executionState = ExecutionState.succeeded;
            var errorType = ELogErrorCodes.eLogInformationMessage;
            if (!result)
            {
                executionState = ExecutionState.failed;
                errorType = ELogErrorCodes.eLogWarningMessage;
            }

            // The port text fills the first slot and the device name the second-to-last slot.
            var param1 = LogHelper.Instance.GetParamList(null, port, "", "", "", "", "", "", this.configDataObject.DeviceName, "");            
            var logAction = LogActionType.TimeProgramAliasSyringeChangePort;
            var param2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

            var logMsg = LogHelper.Instance.GetErrorMessage(logType, logAction, executionState, param1, param2);
            this.RaiseLogError(errorType, logMsg, logMsg);

            if (executionState == ExecutionState.failed)
                Debug.LogError(1, logMsg);
        }

        /// <summary>
        /// Logs a homing result, always as a DirectControl action.
        /// </summary>
        private void ReportHome(bool success)
        {
            var executionState = success ? ExecutionState.succeeded : ExecutionState.failed;
            var errorType = success ? ELogErrorCodes.eLogInformationMessage : ELogErrorCodes.eLogWarningMessage;
            
            var param1List = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
            var param2List = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

            var logMsg = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl, LogActionType.AliasHome, executionState, param1List, param2List);
            this.RaiseLogError(errorType, logMsg, logMsg);

            if (executionState == ExecutionState.failed)
                Debug.LogError(1, logMsg);
        }

        /// <summary>
        /// Completes initialization. It starts the run-state update thread, marks the instance
        /// initialized, wakes anything waiting on reportedInitialized, and logs the initialization.
        /// </summary>
        private void ReportInitialized()
        {
            Debug.Log(1, string.Format("DeviceNum={0}", this.DeviceNum));

            // The thread name carries DeviceNum so the threads of several devices can be told
            // apart.
            this.runStateUpdateThread = new Thread(this.ProcessRunStateChanges) { Name = string.Format("RunStateUpdateThread DeviceNum={0}", DeviceNum), Priority = ThreadPriority.Normal };
            this.runStateUpdateThread.Start();

            // The null-conditional access means a missing configDataObject logs a null device name
            // instead of throwing.
            string deviceName = this.configDataObject?.DeviceName;
            
            // Initialized is set before the event is signalled, so any thread released by
            // reportedInitialized already sees the flag as true.
            this.Initialized = true;
            reportedInitialized.Set();

            // report initialization
            var param1List = LogHelper.Instance.GetParamList(null, deviceName, "", "", "", "", "", "", "", "");
            var param2List = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

            // Initialization is always reported as succeeded, and as information, so no debug
            // error is written here.
            var logMsg = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.DeviceInitialized, ExecutionState.succeeded, param1List, param2List);
            this.RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMsg, logMsg);
        }

        // reports the injector switch together with its position
        private void ReportInjectorSwitch(bool result, InjectorStartPosition position, LogExecutionType logExecutionType, LogActionType logActionType)
        {
            // The logged position is the enum name of the injector start position, placed in the
            // first slot.
            var executionState = ExecutionState.succeeded;
            var errorType = ELogErrorCodes.eLogInformationMessage;
            if (!result)
            {
                executionState = ExecutionState.failed;
                errorType = ELogErrorCodes.eLogWarningMessage;
            }

            var param1 = LogHelper.Instance.GetParamList(null, position.ToString(), "", "", "", "", "", "", this.configDataObject.DeviceName, "");            
            var param2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

            var logMsg = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType , executionState, param1, param2);
            this.RaiseLogError(errorType, logMsg, logMsg);

            if (executionState == ExecutionState.failed)
                Debug.LogError(1, logMsg);
        }

        /// <summary>
        /// Logs a full-loop injection. The first slot is left empty, followed by sample location,
        /// rinsing volume, needle height, syringe speed, the air segment and headspace flags,
        /// device name and wash flag.
        /// </summary>
        private void ReportTimeProgramFullLoopInjectionState(bool result, string sampleLocation, LogExecutionType logExecutionType, SyringeSpeed syringeSpeed, string needleHeight, float injectionVolume, float rinsingVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection)
        {
            // Any exception while building or raising the message is caught, and only its message
            // text is written to the debug log. The caller is never interrupted by a logging
            // failure.
            try
            {
                var executionState = ExecutionState.succeeded;
                var errorType = ELogErrorCodes.eLogInformationMessage;
                if (!result)
                {
                    executionState = ExecutionState.failed;
                    errorType = ELogErrorCodes.eLogWarningMessage;
                }

                // F1 keeps one decimal, so a rinsing volume of 12.345 is logged as "12.3".
                // Booleans appear as "Yes" or "No".
                var param1 = LogHelper.Instance.GetParamList(null, "", sampleLocation, rinsingVolume.ToString("F1"), needleHeight, syringeSpeed.ToString(), airSegment ? "Yes" : "No", headSpacePressure ? "Yes" : "No", this.configDataObject.DeviceName, washAfterInjection ? "Yes" : "No");
                var param2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                var logMsg = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.TimeProgramAliasFullLoopInjection, executionState, param1, param2);
                this.RaiseLogError(errorType, logMsg, logMsg);

                if (executionState == ExecutionState.failed)
                    Debug.LogError(1, logMsg);
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        /// Logs a time-program move. The rack location string is split into its parts first, so the
        /// message can name the rack side and vial.
        /// </summary>
        private void ReportTimeProgramMoveState(bool result, LogExecutionType logExecutionType, AliasPositionType positionType, NeedlePosition needlePosition, string rackPosition, string depth)
        {
            try
            {
                var executionState = ExecutionState.succeeded;
                var errorType = ELogErrorCodes.eLogInformationMessage;
                string param1 = null;
                var param2 = string.Empty;
                var platePosition = string.Empty;
                var NeedlePositionState = string.Empty;

                if (!result)
                {
                    executionState = ExecutionState.failed;
                    errorType = ELogErrorCodes.eLogWarningMessage;
                }

                PlatePosition rackType;
                string rackRow;
                string rackCol;
                int numberOfRackCol;

                // When the location cannot be split, platePosition and NeedlePositionState stay
                // empty and the message is still logged with those gaps.
                if (AliasRackHelper.DeConstructLocation(rackPosition, out rackType, out rackRow, out rackCol, out numberOfRackCol))
                {
                    platePosition = rackType == PlatePosition.Left ? "left rack" : rackType == PlatePosition.Right ? "right rack" : string.Empty;
                    // Bottom is shown as "Work" and Top as DirectControlCmdHome. Any other needle
                    // position gives an empty text.
                    NeedlePositionState = needlePosition == NeedlePosition.Bottom ? "Work" : needlePosition == NeedlePosition.Top ? DirectControlCmdHome : string.Empty;
                }

                switch (positionType)
                {
                    // All four vial or rack position kinds share one message layout, and the
                    // position type name is printed first.
                    case AliasPositionType.VialFromSequence:
                    case AliasPositionType.Rack:
                    case AliasPositionType.VialFromSequencePlusOne:
                    case AliasPositionType.NextVialFromSequence:
                        param1 = string.Format("Position = {0}, Rack type = {1}, Vial position = {2}{3:D1}", positionType, platePosition, rackCol, numberOfRackCol);
                        // Depth is added only when the needle is not at the top position.
                        param2 = needlePosition == NeedlePosition.Top ? ", Needle position = " + NeedlePositionState : ", Needle position = " + NeedlePositionState + ", Depth = " + depth + " mm";
                        break;
                    case AliasPositionType.Wash:
                        param1 = "Position = Wash";
                        break;
                    case AliasPositionType.Waste:
                        param1 = "Position = Waste";
                        break;
                }

                var param1List = LogHelper.Instance.GetParamList(null, param1, param2, "", "", "", "", "", this.configDataObject.DeviceName, "");
                var param2List = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                var logMsg = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.AliasMove, executionState, param1List, param2List);
                this.RaiseLogError(errorType, logMsg, logMsg);

                if (executionState == ExecutionState.failed)
                    Debug.LogError(1, logMsg);
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
            
        }

        /// <summary>
        /// Logs a partial-loop injection with the same slot layout as the full-loop report, except
        /// that the first slot holds the injection volume with one decimal.
        /// </summary>
        private void ReportTimeProgramPartialLoopInjectionState(bool result, string sampleLocation, LogExecutionType logExecutionType, SyringeSpeed syringeSpeed, string needleHeight, float injectionVolume, float rinsingVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection)
        {
            try
            {
                var executionState = ExecutionState.succeeded;
                var errorType = ELogErrorCodes.eLogInformationMessage;
                if (!result)
                {
                    executionState = ExecutionState.failed;
                    errorType = ELogErrorCodes.eLogWarningMessage;
                }

                var param1 = LogHelper.Instance.GetParamList(null, injectionVolume.ToString("F1"), sampleLocation, rinsingVolume.ToString("F1"), needleHeight, syringeSpeed.ToString(), airSegment ? "Yes" : "No", headSpacePressure ? "Yes" : "No", this.configDataObject.DeviceName, washAfterInjection ? "Yes" : "No");                
                var param2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                var logMsg = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.TimeProgramAliasPartialLoopInjection, executionState, param1, param2);
                this.RaiseLogError(errorType, logMsg, logMsg);

                if (executionState == ExecutionState.failed)
                    Debug.LogError(1, logMsg);
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        /// Logs a pickup-loop injection. The third slot holds the transport volume, where the other
        /// injection reports put the rinsing volume.
        /// </summary>
        private void ReportTimeProgramPickupLoopInjectionState(bool result, string sampleLocation, LogExecutionType logExecutionType, SyringeSpeed syringeSpeed, string needleHeight, float injectionVolume, float transportVolume, bool airSegment, bool headSpacePressure, bool washAfterInjection)
        {
            try
            {
                var executionState = ExecutionState.succeeded;
                var errorType = ELogErrorCodes.eLogInformationMessage;
                if (!result)
                {
                    executionState = ExecutionState.failed;
                    errorType = ELogErrorCodes.eLogWarningMessage;
                }

                var param1 = LogHelper.Instance.GetParamList(null, injectionVolume.ToString("F1"), sampleLocation, transportVolume.ToString("F1"), needleHeight, syringeSpeed.ToString(), airSegment ? "Yes" : "No", headSpacePressure ? "Yes" : "No", this.configDataObject.DeviceName, washAfterInjection ? "Yes" : "No");
                var param2 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                var logMsg = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.TimeProgramAliasPickUpLoopInjection, executionState, param1, param2);
                this.RaiseLogError(errorType, logMsg, logMsg);

                if (executionState == ExecutionState.failed)
                    Debug.LogError(1, logMsg);
            }
            catch (Exception ex)
            {
                Debug.LogError(1, ex.Message);
            }
        }

        /// <summary>
        /// Logs a wash with an execution type and action chosen by the caller. Only the device name
        /// is passed as a parameter.
        /// </summary>
        private void ReportWash(bool success, LogExecutionType logExecutionType, LogActionType logActionType)
        {
            var executionState = success ? ExecutionState.succeeded : ExecutionState.failed;
            var errorType = success ? ELogErrorCodes.eLogInformationMessage : ELogErrorCodes.eLogWarningMessage;

            var param1List = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
            var param2List = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var logMsg = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, executionState, param1List, param2List);
            this.RaiseLogError(errorType, logMsg, logMsg);

            if (executionState == ExecutionState.failed)
                Debug.LogError(1, logMsg);
        }

        /// <summary>
        /// Forwards a property value request to the alias device. It does nothing when no device is
        /// set, and any exception is logged in full instead of propagating.
        /// </summary>
        private void RequestPropertyValue(int index, SCStatusProperty propertyId)
        {
            try
            {
                if (this.aliasDevice != null)
                {
                    this.aliasDevice.RequestPropertyValue(index, propertyId);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Stores the requested run state under ThreadStateUpdateLock without acting on it. Each
        /// call replaces the value stored before.
        /// </summary>
        private void RequestRunStateChange(EDeviceRunStates state)
        {
            Debug.Log(1, string.Format("state={0}", state));
            lock (ThreadStateUpdateLock)
            {
                // Written only inside the lock, so readers holding ThreadStateUpdateLock never see
                // a half-finished update.
                this.newRunState = state;
            }
        }

        /// <summary>
        /// Resets the alias device, logs the result, and on success refreshes the stored rack
        /// position.
        /// </summary>
        private void Reset()
        {
            Debug.Log(1, string.Empty);

            // Without a device nothing is reset and nothing is logged.
            if (this.aliasDevice == null)
                return;
            
            // Holding DataObjectLock across the reset and the status write means other holders of
            // that lock see either the state before the reset or the state after it with the
            // refreshed position.
            lock (DataObjectLock)
            {
                var result = this.aliasDevice.Reset();
                // The reset is reported whether it succeeded or not, and before the status is
                // updated.
                this.ReportDirectControlReset(result);

                if (result)
                {
                    // Only the first module entry of AliasModuleStatusList is updated, so the list
                    // must hold at least one entry.
                    this.SafeStatusDataObject.AliasModuleStatusList[0].RackPosition = this.aliasDevice.CurrentRackLocation;
                }
            }
        }

        #endregion
    }
}
