using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using Agilent.RapidControl.Types;
using Infragistics.Win;
using Velvivel.IC.Method.Instruments;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Virgo;
using Velvivel.IC.RCNet.Virgo.Gradient;
using DeviceState = Velvivel.IC.Control.Interfaces.DeviceState;
using LeakAlarmValue = Velvivel.IC.Control.Interfaces.LeakAlarmValue;

namespace Velvivel.IC.RCNet.Virgo
{
    public partial class VirgoControlDevice : IDisposable
    {
        /// <summary>
        /// Turns pump ON or OFF
        /// </summary>
        /// <param name="logExecutionType"></param>
        /// <param name="deviceID"></param>
        /// <param name="index"></param>
        /// <param name="onOff"></param>
        /// <param name="flow"></param>
        /// <param name="startUpTime"></param>
        /// <param name="pMinBar"></param>
        /// <param name="pMaxBar"></param>
        /// <returns></returns>
        private ReturnState PumpOnOff(
            LogExecutionType logExecutionType,
            int deviceID,
            int index,
            OnOff onOff,
            double flow,
            int startUpTime,
            double pMinBar,
            double pMaxBar)
        {
            Debug.Log();
            // CommunicationError is what the caller receives when MainControl is missing or an
            // exception is thrown before the instrument call at the PumpOnOff step returns.
            var result = ReturnState.CommunicationError;
            try
            {
                // When icControl or its MainControl is null, nothing is sent, nothing is logged
                // and CommunicationError is returned.
                if (icControl?.MainControl != null)
                {
                    // The requested flow is kept for the log entry because flow may be overwritten
                    // to 0.0 or -1.0 below.
                    var flowBak = flow;
                    // A startUpTime of 0 sets the flow directly through the PumpFlowSet property,
                    // with 0.0 when switching off. MainControl.PumpOnOff then receives -1.0 and -1
                    // instead. For example, On with flow 1.2 and startUpTime 0 writes 1.2 to
                    // PumpFlowSet and passes flow -1.0 and startUpTime -1 on.
                    if (startUpTime == 0)
                    {
                        // set flow directly
                        if (onOff == OnOff.Off)
                        {
                            flow = 0.0;
                        }
                        SetDeviceProperty(index, DeviceProperty.PumpFlowSet, flow, ItemValueType.Float);
                        flow = -1.0;
                        startUpTime = -1;
                    }

                    // StopGradient runs before the pump command, so the gradient is stopped even
                    // if the following PumpOnOff call fails.
                    if (onOff == OnOff.Off && IsPartOfGradient(index))
                    {
                        // stop gradient:
                        // switch off order only set by first pump, but it is stopped for all pumps in gradient set
                        icControl.MainControl.StopGradient();
                    }

                    result = icControl.MainControl.PumpOnOff(deviceID, index, onOff, flow, startUpTime);
                    // The message holds the values actually sent, so in the direct-flow case it
                    // shows -1 for flow and startUpTime and not the requested flow.
                    var message = string.Format("PumpOnOff(deviceID={0}, index={1}, value={2}, flow={3}, startUpTime={4}) = {5}",
                        deviceID,
                        index,
                        onOff,
                        flow.ToString(CultureInfo.InvariantCulture),
                        startUpTime,
                        result);
                    Debug.Log(message);

                    var executionState = ExecutionState.succeeded;
                    // The event type stays a warning even when the call fails; only executionState
                    // tells success and failure apart in the log entry.
                    ELogErrorCodes errorType = ELogErrorCodes.eLogWarningMessage;
                    // On failure the operating-hours counter and the stored maxima are left
                    // untouched, and the device state is changed to ERROR.
                    if (result != ReturnState.Ok)
                    {
                        errorType = ELogErrorCodes.eLogWarningMessage;
                        executionState = ExecutionState.failed;
                        Debug.LogError("PumpOnOff failed. " + message);
                        RaiseInstrumentFailed();
                    }
                    else
                    {
                        // For Off, the counter is paused before WriteColumnOperatingHours so its
                        // accumulated span stops growing while it is added to the instrument
                        // value. For On, counting resumes. Any other OnOff value throws, and the
                        // catch below handles it: the Ok result is still returned, but no log
                        // entry is raised.
                        switch (onOff)
                        {
                            case OnOff.Off:
                                columnOperatingHoursCounters[index].Pause();
                                WriteColumnOperatingHours(deviceID, index);
                                WritePumpMaxFlow(deviceID, index);
                                WritePumpMaxPressure(deviceID, index);
                                break;
                            case OnOff.On:
                                columnOperatingHoursCounters[index].Resume();
                                break;
                            default:
                                throw new ArgumentOutOfRangeException("onOff", onOff, null);
                        }
                    }

                    // Pump numbers in log entries are 1-based, so index 0 is logged as "1"; the
                    // Off entry carries only the pump number and device name.
                    IList<IList<string>> paramsValues = LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "", "", "", "", "", "", configDataObject.DeviceName);

                    // Pressures are converted from bar to MPa by the factor 0.1, so a pMaxBar of
                    // 350 is logged as "35".
                    if (onOff == OnOff.On)
                    {
                        // in next step OS generates different log when PumpOnOff is called with OnOff.On or OnOff.Off
                        paramsValues = LogHelper.Instance.GetParamList(null, (index + 1).ToString(),
                            flowBak.ToString(CultureInfo.InvariantCulture),
                            (pMinBar * 0.1).ToString(CultureInfo.InvariantCulture),
                            (pMaxBar * 0.1).ToString(CultureInfo.InvariantCulture),
                            "", "", "", configDataObject.DeviceName);
                    }

                    IList<IList<string>> solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    // The log action is PumpOff for Off and PumpOn for every other value.
                    var logMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, onOff == OnOff.Off ? LogActionType.PumpOff : LogActionType.PumpOn, executionState, paramsValues, solutionParamList);
                    RaiseLogError(errorType, logMessage, logMessage);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed here. The caller gets CommunicationError unless the
                // instrument call already returned a result.
                Debug.LogErrorFormat("{0}", ex);
            }
            Debug.Log("end");
            return result;
        }

        /// <summary>
        /// Increases inject count by given value (default=1)
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="index"></param>
        /// <param name="increaseBy"></param>
        /// <returns>ReturnState</returns>
        private ReturnState IncreaseInjectCount(int deviceID, int index, int increaseBy=1)
        {
            // Adds increaseBy to the ColumnIDMonitoringInjectCount value stored on the instrument
            // by reading it, adding in memory and writing it back with the item type that was
            // read.
            var result = icControl.MainControl.GetPropertyValue(
                deviceID,
                index,
                DeviceProperty.ColumnIDMonitoringInjectCount,
                out object currentValue,
                out ItemValueType itemValueType);

            if (result == ReturnState.Ok && !string.IsNullOrEmpty(currentValue.ToString()))
            {
                // A stored value that is not an integer leaves the count unchanged and returns the
                // Ok of the read, without any error log.
                if (!int.TryParse(currentValue.ToString(), out var injectCount))
                {
                    return result;
                }
                Debug.Log($"current injectCount={injectCount}");
                // With a stored value of "41" and the default increaseBy of 1, 42 is written back.
                injectCount += increaseBy;
                Debug.Log($"new     injectCount={injectCount}");

                result = icControl.MainControl.SetPropertyValue(deviceID, index, DeviceProperty.ColumnIDMonitoringInjectCount, injectCount, itemValueType);
                if (result != ReturnState.Ok)
                {
                    Debug.LogError($"SetPropertyValue failed. result={result}");
                }
            }
            else
            {
                Debug.LogError($"GetPropertyValue failed. result={result}");
            }

            // Returns the failed read result, or the result of the write when the read succeeded.
            return result;
        }

        /// <summary>
        /// Writes ColumnOperatingHours to instrument
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="index"></param>
        private void WriteColumnOperatingHours(int deviceID, int index)
        {
            Debug.Log($"deviceID={deviceID}, index={index}");
            // Adds the hours accumulated by columnOperatingHoursCounters[index] since its last
            // reset to the ColumnIDMonitoringOperationTime value stored on the instrument.
            // PumpOnOff calls this after pausing the counter.
            var result = icControl.MainControl.GetPropertyValue(
                deviceID,
                index,
                DeviceProperty.ColumnIDMonitoringOperationTime,
                out object currentValue,
                out ItemValueType itemValueType);

            if (result == ReturnState.Ok && !string.IsNullOrEmpty(currentValue.ToString()))
            {
                Debug.Log($"index={index}, current operatingHours={currentValue}, itemValueType={itemValueType}");
                // Only a Float item type is accepted; any other type is logged and nothing is
                // written.
                if (itemValueType == ItemValueType.Float)
                {
                    // The text goes through Misc.ReplaceDecimalPoint before double.TryParse, which
                    // parses with the current culture.
                    if (double.TryParse(Misc.ReplaceDecimalPoint(currentValue.ToString()), out var operatingHours))
                    {
                        // For example, a stored 120.5 hours plus a counter holding 90 minutes (1.5
                        // hours) gives 122.0.
                        operatingHours += columnOperatingHoursCounters[index].AccumulatedTimeSpan.TotalHours;
                        Debug.Log($"index={index}, new     operatingHours={operatingHours}");
                        result = icControl.MainControl.SetPropertyValue(
                            deviceID,
                            index,
                            DeviceProperty.ColumnIDMonitoringOperationTime,
                            operatingHours,
                            itemValueType);
                        if (result == ReturnState.Ok)
                        {
                            // The counter is reset only after a successful write. After a failed
                            // write its hours stay accumulated and are added again on the next
                            // call, so they are not lost.
                            columnOperatingHoursCounters[index].Reset();
                            // Asks the instrument to send the new operation time again under the
                            // instrument's own ID.
                            RequestPropertyValue(icControl.InstrumentID, deviceID, index, DeviceProperty.ColumnIDMonitoringOperationTime);
                        }
                        else
                        {
                            Debug.LogError($"SetPropertyValue failed. result={result}");
                        }
                    }
                    else
                    {
                        Debug.LogError($"GetPropertyValue failed. Failed to parse {currentValue} to a double");
                    }
                }
                else
                {
                    Debug.LogError($"GetPropertyValue failed. unexpected itemValueType={itemValueType}");
                }
            }
            else
            {
                Debug.LogError($"GetPropertyValue failed. result={result}");
            }
        }

        /// <summary>
        /// Writes PumpMaxPressure to instrument
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="index"></param>
        private void WritePumpMaxPressure(int deviceID, int index)
        {
            // Keeps PumpPressureMax on the instrument as a running maximum: the pumpMonitors value
            // is written only when it is higher than the stored one.
            var result = icControl.MainControl.GetPropertyValue(deviceID, index, DeviceProperty.PumpPressureMax, out object currentValue, out ItemValueType itemValueType);
            if (result == ReturnState.Ok && !string.IsNullOrEmpty(currentValue.ToString()))
            {
                Debug.Log($"index={index}, current maxPressure={currentValue}, itemValueType={itemValueType}");
                if (itemValueType == ItemValueType.Float)
                {
                    if (double.TryParse(Misc.ReplaceDecimalPoint(currentValue.ToString()), out var maxPressure))
                    {
                        // With a stored value of 200 and a monitored maximum of 215, 215 is
                        // written; with a monitored 190, nothing is written.
                        if (pumpMonitors[index].MaxPressure > maxPressure)
                        {
                            maxPressure = pumpMonitors[index].MaxPressure;
                            Debug.Log($"index={index}, new     maxPressure={maxPressure}");
                            result = icControl.MainControl.SetPropertyValue(deviceID, index, DeviceProperty.PumpPressureMax, maxPressure, itemValueType);
                            if (result != ReturnState.Ok)
                            {
                                Debug.LogError($"SetPropertyValue failed. result={result}");
                                return;
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError($"GetPropertyValue failed. Failed to parse {currentValue} to a double");
                        return;
                    }
                }
                else
                {
                    Debug.LogError($"GetPropertyValue failed. unexpected itemValueType={itemValueType}");
                    return;
                }
            }
            else
            {
                Debug.LogError($"GetPropertyValue failed. result={result}");
            }
        }

        /// <summary>
        /// Writes PumpMaxFlow to instrument
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="index"></param>
        private void WritePumpMaxFlow(int deviceID, int index)
        {
            // Keeps PumpFlowRangeMax on the instrument as a running maximum of the flow seen by
            // pumpMonitors, in the same way WritePumpMaxPressure does for pressure.
            var result = icControl.MainControl.GetPropertyValue(deviceID, index, DeviceProperty.PumpFlowRangeMax, out object currentValue, out ItemValueType itemValueType);
            if (result == ReturnState.Ok && !string.IsNullOrEmpty(currentValue.ToString()))
            {
                Debug.Log($"index={index}, current maxFlow={currentValue}, itemValueType={itemValueType}");
                if (itemValueType == ItemValueType.Float)
                {
                    if (double.TryParse(Misc.ReplaceDecimalPoint(currentValue.ToString()), out var maxFlow))
                    {
                        // Only a higher monitored flow replaces the stored one; an equal or lower
                        // value leaves the instrument untouched.
                        if (pumpMonitors[index].MaxFlow > maxFlow)
                        {
                            maxFlow = pumpMonitors[index].MaxFlow;
                            Debug.Log($"index={index}, new     maxFlow={maxFlow}");
                            result = icControl.MainControl.SetPropertyValue(deviceID, index, DeviceProperty.PumpFlowRangeMax, maxFlow, itemValueType);
                            if (result != ReturnState.Ok)
                            {
                                Debug.LogError($"SetPropertyValue failed. result={result}");
                                return;
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError($"GetPropertyValue failed. Failed to parse {currentValue} to a double");
                        return;
                    }
                }
                else
                {
                    Debug.LogError($"GetPropertyValue failed. unexpected itemValueType={itemValueType}");
                    return;
                }
            }
            else
            {
                Debug.LogError($"GetPropertyValue failed. result={result}");
            }
        }

        /// <summary>
        /// Logs that the pump pressure is within limits again after it was too high
        /// </summary>
        private void PumpOverPressureResetToIdle(string moduleName, int index)
        {
            // The module name comes first and the 1-based pump number second, with the device name
            // in the eighth parameter slot.
            IList<IList<string>> par = LogHelper.Instance.GetParamList(null, moduleName, (index + 1).ToString(), "", "", "", "", "", configDataObject.DeviceName, "");
            IList<IList<string>> addErr = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            // Logged as a succeeded PumpPressureWithinLimits warning, not as an alarm.
            string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.PumpPressureWithinLimits, ExecutionState.succeeded, par, addErr);
            RaiseLogError(ELogErrorCodes.eLogWarningMessage, message, message);
        }

        /// <summary>
        /// Logs that the pump pressure is within limits again after it was too low
        /// </summary>
        private void PumpUnderPressureResetToIdle(string moduleName, int index)
        {
            IList<IList<string>> par = LogHelper.Instance.GetParamList(null, moduleName, (index + 1).ToString(), "", "", "", "", "", configDataObject.DeviceName, "");
            IList<IList<string>> addErr = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            // Uses the same action and parameters as PumpOverPressureResetToIdle, so for the same
            // module and index both produce the same entry.
            string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.PumpPressureWithinLimits, ExecutionState.succeeded, par, addErr);
            RaiseLogError(ELogErrorCodes.eLogWarningMessage, message, message);
        }

        /// <summary>
        /// Raises a state changed event with state <see cref="DeviceState.ERROR"/> to notify other objects.
        /// </summary>
        private void RaiseInstrumentFailed()
        {
            // Called from PumpOnOff when the instrument call fails, and from
            // SetGradientStartParams when the gradient start fails or an exception is thrown.
            Debug.Log($"DeviceNum={DeviceNum}");
            RaiseStateChanged(new IcStateChangedEventArgs { State = DeviceState.ERROR });
        }

        /// <summary>
        /// Raises a state changed event with state <see cref="DeviceState.IDLE"/> to notify other objects.
        /// </summary>
        private void RaiseInstrumentIdle()
        {
            Debug.Log($"DeviceNum={DeviceNum}");
            RaiseStateChanged(new IcStateChangedEventArgs { State = DeviceState.IDLE });
        }

        /// <summary>
        /// Adds a ReadyStateMonitor for waiting on ready state
        /// </summary>
        private void ReadyMonitorAdd(ReadyStateMonitor rsm)
        {
            Debug.Log(rsm.ToString());
            // All four list methods take LockReadyMonitorList, so adding, clearing, updating and
            // checking never touch readyMonitorList at the same time.
            lock (LockReadyMonitorList)
            {
                readyMonitorList.Add(rsm);
            }
        }

        /// <summary>
        /// Clears ReadyMonitorList
        /// </summary>
        private void ReadyMonitorClear()
        {
            Debug.Log(string.Empty);
            lock (LockReadyMonitorList)
            {
                readyMonitorList.Clear();
            }
        }

        /// <summary>
        /// updates matching ReadyStates
        /// </summary>
        /// <param name="index"></param>
        /// <param name="id"></param>
        /// <param name="current"></param>
        private void ReadyMonitorUpdate(int index, DeviceProperty id, int current)
        {
            Debug.Log(string.Empty);
            lock (LockReadyMonitorList)
            {
                // The query is deferred, so it is evaluated by the foreach inside the lock. The
                // non-short-circuit & gives the same result as && here.
                var matchingReadyStateMonitors =
                    readyMonitorList.Where(readyStateMonitor =>
                        readyStateMonitor.Id == id &
                        readyStateMonitor.Index == index);

                foreach (var item in matchingReadyStateMonitors)
                {
                    Debug.LogFormat(string.Format("updating to {0}, desired: {1}", current, item.DesiredState));
                    // For a PumpState update above 1 on a pump outside a gradient, the incoming
                    // value is not stored. Instead DesiredState is set to CurrentState, which
                    // makes ReadyMonitorActive treat the monitor as satisfied.
                    if (item.Id == DeviceProperty.PumpState && current > 1 && !IsPartOfGradient(index)) // some pumps went to flow or Pressure...
                    {
                        // Workaround to fix pumps syringe drive circle not stopping:
                        // pumps go to Stop state and then to Pressure or Flow state
                        // desired state is always just Stop, because we don't know what is the desired state
                        // if it is part of Gradient then the right order is between stop and flow, so we don't want to work around it in this case

                        item.DesiredState = item.CurrentState; // we already have the right state, don't wait for the next update that will have right state
                    }
                    else if (item.DesiredState == current)
                    {
                        // In every other case CurrentState changes only when the update equals the
                        // desired state, and intermediate values are ignored. For example, with a
                        // desired state of 1 on a gradient pump, an update of 3 is skipped and a
                        // later 1 completes the monitor.
                        item.CurrentState = current;
                    }
                }
            }
        }

        /// <summary>
        /// Checks if readyStateMonitor with desired id and index and correct current state is still in readyMonitorList.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool ReadyMonitorActive(int index, DeviceProperty id)
        {
            Debug.Log(string.Empty);
            lock (LockReadyMonitorList)
            {
                // Returns true while any monitor for this property and index still differs from
                // its desired state, so a single pending duplicate keeps the check active.
                // Satisfied monitors are not removed here; they stay in the list until
                // ReadyMonitorClear, and an empty list gives false.
                var ret = readyMonitorList.Any(readyStateMonitor =>
                    readyStateMonitor.Id == id &
                    readyStateMonitor.Index == index &
                    readyStateMonitor.DesiredState != readyStateMonitor.CurrentState);
                if (ret)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Raises a log entry about a instrument leak.
        /// </summary>
        private void ReportLeakAlarm()
        {
            // The device name is the only parameter; the entry is logged as failed with
            // eLogAndAbortSequence.
            IList<IList<string>> par = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
            IList<IList<string>> addErr = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.LeakDetected, ExecutionState.failed, par, addErr);
            RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, message);
        }

        /// <summary>
        /// Raises a log entry about a pressure max value given in the method exceeded during method execution
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="index"></param>
        /// <param name="pMaxMPa"></param>
        private void ReportOverPressure(string moduleName, int index, string pMaxMPa)
        {
            // pMaxMPa is passed in already formatted, and the pump number is 1-based; the entry is
            // logged with eLogAndAbortSequence.
            IList<IList<string>> par = LogHelper.Instance.GetParamList(null, moduleName, (index + 1).ToString(), pMaxMPa, "", "", "", "", configDataObject.DeviceName);
            IList<IList<string>> addErr = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.PressureMaxExceeded, ExecutionState.failed, par, addErr);
            RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, message);
        }

        /// <summary>
        /// Raises a log entry about a pressure min value given in the method exceeded during method execution
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="index"></param>
        /// <param name="pMinMPa"></param>
        private void ReportUnderPressure(string moduleName, int index, string pMinMPa)
        {
            // Same layout as ReportOverPressure, but with the PressureMinExceeded action and the
            // minimum pressure as text.
            IList<IList<string>> par = LogHelper.Instance.GetParamList(null, moduleName, (index + 1).ToString(), pMinMPa, "", "", "", "", configDataObject.DeviceName);
            IList<IList<string>> addErr = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            string message = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.PressureMinExceeded, ExecutionState.failed, par, addErr);
            RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, message, message);
        }

        /// <summary>
        /// Sets IC start parameters for Amperometric detector:
        /// Cell on/off, Conditioning level/time, Measurement level/time (2 times)
        /// </summary>
        private void SetAmperometricDetectorStartParams(
            Method.MethodDataObject methodDataObject,
            InstrumentDetector amperometricDetector)
        {
            Debug.Log(string.Empty);

            try
            {
                // Converts the method's cell state to Method.CellState by its name; a name that
                // Method.CellState does not define makes Enum.Parse throw.
                var t = Enum.Parse(typeof(Method.CellState), methodDataObject.AmperometricDetector.AmperometricCellState.ToString());
                if (t is Method.CellState)
                {
                    switch ((Method.CellState)t)
                    {
                        // The cell is switched first, then the detector's parameters from
                        // GetEmpowerMethod are sent with a flag that matches the cell state.
                        case Method.CellState.On:
                            SetCellOnOff(Method.CellState.On, LogExecutionType.MethodStartParameters, amperometricDetector.Index);
                            SetAmperometricDetectorStartParams(
                                methodDataObject.AmperometricDetector.GetEmpowerMethod(amperometricDetector.Index), true);
                            break;
                        case Method.CellState.Off:
                            SetCellOnOff(Method.CellState.Off, LogExecutionType.MethodStartParameters, amperometricDetector.Index);
                            SetAmperometricDetectorStartParams(
                                methodDataObject.AmperometricDetector.GetEmpowerMethod(amperometricDetector.Index),
                                false);
                            break;
                        default:
                            // Any other cell state throws, and the catch below rethrows it to the
                            // caller.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike PumpOnOff and SetGradientStartParams, this method logs the exception and
                // rethrows it, so the caller has to handle it.
                Debug.LogError($"{ex}");
                throw;
            }
        }

        /// <summary>
        /// Gets LeakState
        /// </summary>
        /// <returns>LeakAlarmValue</returns>
        internal LeakAlarmValue GetLeakAlarm()
        {
            LeakAlarmValue ret;
            try
            {
                // The leak alarm is read at index 0; a failed read is logged and rethrown rather
                // than turned into a default value.
                ret = GetIcProperty<LeakAlarmValue>(0, DeviceProperty.LeakAlarm);
            }
            catch (Exception ex)
            {
                Debug.LogError($"{ex}");
                throw;
            }
            Debug.Log(ret.ToString());
            return ret;
        }

        /// <summary>
        /// Sends gradient method start parameters to IC.
        /// </summary>
        private void SetGradientStartParams(StatusDataObject statusDataObject, Velvivel.IC.Method.Instruments.Modules.Gradient gradient, OnOff onOff)
        {
            Debug.Log("start");
            try
            {
                // A null gradient only writes a debug log, for both On and Off.
                if (gradient != null) // Gradient uses all LPG pumps
                {
                    if (onOff == OnOff.On)
                    {
                        // Active is set before the MainControl check, so it stays true even when
                        // nothing is sent.
                        gradient.Active = true;
                        if (icControl.MainControl != null)
                        {
                            // set pmax and pmin to the pump properties so it can be used when restarting the pump.
                            var pMin = gradient.Pmin;
                            var pMax = gradient.Pmax;
                            // These per-pump limits are in bar and keep the gradient's original
                            // Pmax, even if gradient.Pmax is lowered further down.
                            pumpPMaxBar[gradient.PumpA.Index] = pMax;
                            pumpPMinBar[gradient.PumpA.Index] = pMin;
                            pumpPMaxBar[gradient.PumpB.Index] = pMax;
                            pumpPMinBar[gradient.PumpB.Index] = pMin;

                            // pMaxInBarFromConfig becomes the smallest ColumnIDMaximumPressureBar
                            // among pumps A and B, and also C and D when those take part. C counts
                            // only with more than two pumps and a non-null PumpC, and D only when
                            // C counts, there are more than three pumps and PumpD is non-null.
                            var pMaxInBarFromConfig = statusDataObject.ICModuleStatusList[gradient.PumpA.Index].ColumnIDMaximumPressureBar;
                            if (pMaxInBarFromConfig > statusDataObject.ICModuleStatusList[gradient.PumpB.Index].ColumnIDMaximumPressureBar)
                            {
                                pMaxInBarFromConfig = statusDataObject.ICModuleStatusList[gradient.PumpB.Index].ColumnIDMaximumPressureBar;
                            }
                            if (gradient.NumberOfPumps > 2 && gradient.PumpC != null)
                            {
                                pumpPMaxBar[gradient.PumpC.Index] = pMax;
                                pumpPMinBar[gradient.PumpC.Index] = pMin;
                                if (pMaxInBarFromConfig > statusDataObject.ICModuleStatusList[gradient.PumpC.Index].ColumnIDMaximumPressureBar)
                                {
                                    pMaxInBarFromConfig = statusDataObject.ICModuleStatusList[gradient.PumpC.Index].ColumnIDMaximumPressureBar;
                                }
                                if (gradient.NumberOfPumps > 3 && gradient.PumpD != null)
                                {
                                    pumpPMaxBar[gradient.PumpD.Index] = pMax;
                                    pumpPMinBar[gradient.PumpD.Index] = pMin;
                                    if (pMaxInBarFromConfig > statusDataObject.ICModuleStatusList[gradient.PumpD.Index].ColumnIDMaximumPressureBar)
                                    {
                                        pMaxInBarFromConfig = statusDataObject.ICModuleStatusList[gradient.PumpD.Index].ColumnIDMaximumPressureBar;
                                    }
                                }
                            }
                            // A Pmin above the configured column limit aborts the sequence before
                            // anything is sent. This entry logs Pmin and the limit in bar, without
                            // the MPa conversion used below.
                            if (pMin > pMaxInBarFromConfig && pMaxInBarFromConfig <= pMax)
                            {
                                var paramsValues_Prt = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                                var addErrorMessage_Prt = LogHelper.Instance.GetParamList(null, pMin.ToString(CultureInfo.InvariantCulture),
                                    pMaxInBarFromConfig.ToString(CultureInfo.InvariantCulture), "", "", "", "", "",
                                    configDataObject.DeviceName);
                                var EMessage_Prt = LogHelper.Instance.GetErrorMessage(LogExecutionType.MethodStartParameters, LogActionType.SetGradientPumpParams,
                                    ExecutionState.failed, addErrorMessage_Prt, paramsValues_Prt);
                                RaiseLogError(ELogErrorCodes.eLogAndAbortSequence, EMessage_Prt, EMessage_Prt);
                                return;
                            }

                            // Pmax is lowered only when the limit lies strictly between Pmin and
                            // Pmax. For example, Pmin 50, Pmax 300 and column limits of 250 for A
                            // and 200 for B give a new Pmax of 200.
                            if (pMaxInBarFromConfig > pMin && pMaxInBarFromConfig < pMax)
                            {
                                gradient.Pmax = (float)pMaxInBarFromConfig;
                            }

                            // Ready monitors are always added for A and B. C and D get one only
                            // when their start percentage is above 0, so a pump that starts at 0 %
                            // is not waited for.
                            if (gradient.UseStartUpTime)
                            {
                                AddGradientPumpReadyMonitor(gradient.PumpA);
                                AddGradientPumpReadyMonitor(gradient.PumpB);
                                if (gradient.NumberOfPumps > 2)
                                {
                                    if (gradient.EluentCStartPercentage > 0)
                                    {
                                        AddGradientPumpReadyMonitor(gradient.PumpC);
                                    }
                                    if (gradient.NumberOfPumps > 3 && gradient.EluentDStartPercentage > 0)
                                    {
                                        AddGradientPumpReadyMonitor(gradient.PumpD);
                                    }
                                }
                            }

                            // The parameters are sent in the form produced by GetICGradientData
                            // from the gradient, not from the gradient object itself.
                            Velvivel.IC.Method.Instruments.Modules.Gradient icGradient = GetICGradientData(gradient);

                            // The start parameters go out under the gradient's device ID. A
                            // failure marks the instrument failed, but the parameter log below is
                            // still written, as eLogAndAbortSequence.
                            var r = icControl.MainControl.SetGradientStartParameters(gradient.DeviceID, icGradient);
                            ExecutionState state = ExecutionState.succeeded;
                            ELogErrorCodes eventType = ELogErrorCodes.eLogWarningMessage;
                            if (r != ReturnState.Ok)
                            {
                                state = ExecutionState.failed;
                                eventType = ELogErrorCodes.eLogAndAbortSequence;
                                RaiseInstrumentFailed();
                            }

                            // The log values below are read after a possible Pmax change, but the
                            // pressures logged are the local pMin and pMax taken before it.
                            float flow = gradient.Flow;
                            int startUpTime = gradient.StartUpTime;
                            int numberOfPumps = gradient.NumberOfPumps;
                            string startA = gradient.EluentAStartPercentage.ToString(CultureInfo.InvariantCulture);
                            string startB = gradient.EluentBStartPercentage.ToString(CultureInfo.InvariantCulture);
                            string startC = gradient.EluentCStartPercentage.ToString(CultureInfo.InvariantCulture);
                            string startD = gradient.EluentDStartPercentage.ToString(CultureInfo.InvariantCulture);
                            string connection = "";
                            // For example, two pumps with A 70 and B 30 give "[A=70%, B=30%]"; a
                            // pump count other than 2, 3 or 4 leaves the text empty.
                            switch (numberOfPumps)
                            {
                                case 2:
                                    connection = "[" + "A=" + startA + "%, " + "B=" + startB + "%" + "]";
                                    break;
                                case 3:
                                    connection = "[" + "A=" + startA + "%, " + "B=" + startB + "%, " + "C=" + startC + "%" + "]";
                                    break;
                                case 4:
                                    connection = "[" + "A=" + startA + "%, " + "B=" + startB + "%, " + "C=" + startC + "%, " + "D=" + startD + "%" + "]";
                                    break;
                            }

                            // Pressures are logged in MPa through the factor 0.1, as in PumpOnOff.
                            var paramsValues = LogHelper.Instance.GetParamList(null, flow.ToString(CultureInfo.InvariantCulture),
                                startUpTime.ToString(CultureInfo.InvariantCulture), (pMin * 0.1).ToString(CultureInfo.InvariantCulture), (pMax * 0.1).ToString(CultureInfo.InvariantCulture), connection, "", "", configDataObject.DeviceName);
                            var solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                            var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.MethodStartParameters, LogActionType.MethodGradientStartParameters, state, paramsValues, solutionParamList);
                            RaiseLogError(eventType, logMessage, logMessage);
                            // A failed start is also written to the debug error log, in addition
                            // to the log entry raised above.
                            if (state == ExecutionState.failed)
                            {
                                Debug.LogError(logMessage);
                            }
                        }
                    }
                    else
                    {
                        // Switching off delegates to StopGradientPumps, and no start-parameter log
                        // entry is written.
                        StopGradientPumps(gradient);
                    }
                }
                else
                {
                    Debug.Log("No gradient");
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown: they are logged and the device state changes to
                // ERROR, so the caller only sees the state change.
                Debug.LogErrorFormat("{0}", ex);
                RaiseInstrumentFailed();
            }
            Debug.Log("end");
        }

    }
}
