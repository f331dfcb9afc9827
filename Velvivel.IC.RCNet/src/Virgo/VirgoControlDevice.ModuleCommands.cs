/*
 * Turns direct commands, run steps and property requests into calls on the main instrument
 * control, wrapping each call in logging and exception handling and reporting outcomes through
 * status, log and instrument-failure events. Most command methods start from CommunicationError
 * and return it unchanged when icControl or its MainControl is null or the call throws. Run
 * completion is coordinated through five wait handles, the four dose-in-gradient events and the
 * gradient event: InitializeDeviceForRun and ReportEndOfDoseInGradient set them, and
 * IsDeviceRunComplete waits on all of them before clearing the StopDoseInGradient flag. Property
 * requests are answered on thread-pool threads, so their values arrive later through
 * BroadcastStatusChanged rather than as return values.
 */
using Agilent.RapidControl.Types;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Generic;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.Virgo.Control;
using Velvivel.IC.RCNet.Virgo.Method;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;

namespace Velvivel.IC.RCNet.Virgo
{
    public partial class VirgoControlDevice : IDisposable
    {
        // Level the methods of this piece log with (scale of Helper/DebugLevels.cs).
        private const int CommandLogLevel = Debug.Information;

        #region Methods

        #region InstrumentRequests

        /// <summary>
        /// 读取 Dosino 的体积并通过事件传递该值。
        /// </summary>
        /// <param name="index">体积将由通过 index 参数指定的设备模块读取</param>
        internal void DosinoVolume(int index)
        {
            // GetDosinoControl supplies both the control and the Dosino description for the module
            // index; the two are needed together, because the volume call takes its device ID and
            // index from the description.
            var dosinoControl = this.GetDosinoControl(index, out Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosino);
            // The volume is read and reported only when both lookups succeed; otherwise only an
            // error line is logged.
            if (dosinoControl != null && dosino != null)
            {
                // The constant first argument 1 is passed as it stands; device ID and index come
                // from the Dosino found above, not from the index parameter.
                var value = dosinoControl.Volume(1, dosino.DeviceID, dosino.Index);
                // Negative readings are clamped to zero before they are reported, so -0.2 goes out
                // as 0.
                if (value < 0)
                {
                    value = 0;
                }
                // The event carries the Dosino's own index and device ID plus the Volume item tag,
                // so subscribers can tell which module and which property changed.
                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.Float,
                    DeviceId = dosino.DeviceID,
                    Value = value,
                    ItemId = DosinoPropertyEnum.Volume
                };
                // Listeners receive the volume only through this event; the method itself returns
                // nothing.
                RaiseDosinoStatusChanged(args);
            }
            else
            {
                // When no control is found no event is raised, so a listener waiting for the
                // volume hears nothing.
                Debug.LogErrorFormat(CommandLogLevel, "{0}: {1}", "DosinoVolume", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Does nothing: a caller ending a sequence gets no device action and no log line from it.
        /// </summary>
        public void EndSequence()
        {
        }

        /// <summary>
        /// 初始化设备。
        /// </summary>
        /// <returns>结果</returns>
        public bool InitializeDevice(out List<string> errorMessages)
        {

            // Initialisation is the connection itself; the result and the error messages are
            // exactly those that Connect produces.
            return Connect(out errorMessages);
        }

        /// <summary>
        /// 为运行初始化设备。
        /// </summary>
        public void InitializeDeviceForRun()
        {
            Debug.Log(CommandLogLevel, string.Empty);
            try
            {
                // Prerun setup runs before the ready monitors are cleared; an exception in either
                // step means this call leaves the wait handles below unset.
                this.SetupPrerunMode();
                this.ReadyMonitorClear();
                // All four dose-in-gradient handles and the gradient handle are signalled, so
                // until something resets them IsDeviceRunComplete does not block.
                for (int i = 0; i < 4; i++)
                {
                    this.doseInGradientResetEvent[i].Set();
                }
                // The gradient handle is set after the dose-in handles, completing the five
                // handles that IsDeviceRunComplete waits on.
                this.gradientResetEvent.Set();
            }
            catch (System.Exception ex)
            {
                // Errors are only logged; the caller gets no sign that run preparation failed.
                Debug.LogError(CommandLogLevel, ex.Message);
            }
        }

        /// <summary>
        /// 内进样控制
        /// </summary>
        /// <param name="injectorsCount">注射器数量；大于 1 时索引 0 和 1 互换。</param>
        /// <param name="deviceID">设备 ID</param>
        /// <param name="index">instrument 中内进样装置的位置</param>
        /// <returns></returns>
        public ReturnState InjectorFill(int injectorsCount, int deviceID, int index)
        {
            Debug.Log(CommandLogLevel, $"DeviceNum={this.DeviceNum}");
            // Stays CommunicationError when MainControl is missing or the call throws before
            // assigning a result.
            ReturnState result = ReturnState.CommunicationError;
            try
            {
                if (this.icControl?.MainControl != null)
                {
                    var tmpIndex = index;
                    // With more than one injector, positions 0 and 1 are swapped before the call
                    // and other indexes pass through: injectorsCount 2 with index 0 fills injector
                    // 1, while injectorsCount 1 with index 0 fills injector 0.
                    if (injectorsCount > 1)
                    {
                        switch (index)
                        {
                            case 0:
                                tmpIndex = 1;
                                break;

                            case 1:
                                tmpIndex = 0;
                                break;
                        }
                    }
                    // The mapped index goes to the instrument, and the instrument's result is
                    // returned unchanged.
                    result = this.icControl.MainControl.InjectorFill(deviceID, tmpIndex);
                }
            }
            catch (System.Exception ex)
            {
                // An exception is logged with its full detail, and the method still returns
                // CommunicationError.
                Debug.LogErrorFormat(CommandLogLevel, "{0}", ex);
            }
            Debug.Log(CommandLogLevel, "end");
            return result;
        }

        /// <summary>
        /// 内进样控制
        /// </summary>
        /// <param name="injectorsCount">注射器数量；大于 1 时索引 0 和 1 互换。</param>
        /// <param name="deviceID">设备 ID</param>
        /// <param name="index">instrument 中内进样装置的位置</param>
        /// <returns></returns>
        public ReturnState InjectorInject(int injectorsCount, int deviceID, int index)
        {
            Debug.Log(CommandLogLevel, $"DeviceNum={this.DeviceNum}");
            ReturnState result = ReturnState.CommunicationError;
            try
            {
                // Same guard and the same 0/1 swap as InjectorFill when more than one injector is
                // present.
                if (this.icControl?.MainControl != null)
                {
                    var tmpIndex = index;
                    if (injectorsCount > 1)
                    {
                        switch (index)
                        {
                            case 0:
                                tmpIndex = 1;
                                break;

                            case 1:
                                tmpIndex = 0;
                                break;
                        }
                    }
                    result = this.icControl.MainControl.InjectorInject(deviceID, tmpIndex);
                    // On success the inject counter is raised by one using the caller's index, not
                    // the swapped one, and the counter's result becomes the method's result, so a
                    // successful injection can still return a failure from the counter.
                    if (result == ReturnState.Ok)
                    {
                        // 增加注射次数
                        result = this.IncreaseInjectCount(deviceID, index, 1);
                    }
                    else
                    {
                        // Failures are logged but, unlike MCSOnOff, do not raise InstrumentFailed.
                        Debug.LogError(CommandLogLevel, $"InjectorInject failed. result={result}");
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogErrorFormat(CommandLogLevel, "{0}", ex);
            }
            Debug.Log(CommandLogLevel, "end");
            return result;
        }

        /// <summary>
        /// 确定设备是否已为运行做好准备。
        /// </summary>
        /// <returns>
        /// 设备的准备状态
        /// </returns>
        public EDeviceReadyForInjection IsDeviceReadyForInjection()
        {
            // The device counts as ready unless some monitor reports not ready; an empty monitor
            // list therefore yields eDeviceReady.
            var result = EDeviceReadyForInjection.eDeviceReady;
            // Enumeration happens under LockReadyMonitorList, so code that changes the list under
            // the same lock cannot alter it in the middle of the check.
            lock (LockReadyMonitorList)
            {
                // Any stops at the first monitor that is not ready, so Ready() is not called on
                // the monitors after it.
                if (this.readyMonitorList.Any(readyStateMonitor => readyStateMonitor.Ready() == false))
                {
                    result = EDeviceReadyForInjection.eDeviceNotReady;
                }
            }

            Debug.Log(CommandLogLevel, $"result={result}");
            return result;
        }

        /// <summary>
        /// 确定设备是否已完成其运行。
        /// </summary>
        /// <returns>
        /// 当状态 True 时返回
        /// </returns>
        public bool IsDeviceRunComplete()
        {
            // Blocks with no timeout until all four dose-in-gradient handles and the gradient
            // handle are signalled; these are set by InitializeDeviceForRun and
            // ReportEndOfDoseInGradient.
            if (!WaitHandle.WaitAll(new WaitHandle[]{this.doseInGradientResetEvent[0],this.doseInGradientResetEvent[1],this.doseInGradientResetEvent[2],this.doseInGradientResetEvent[3],this.gradientResetEvent}))
            {
                return false;
            }

            // StopDoseInGradient is set by ReportEndOfDoseInGradient; when a dose-in gradient has
            // reported its end, the Dosino gradient is stopped once here.
            if (this.StopDoseInGradient)
            {
                this.StopDosinoGradient();
            }

            // The flag is cleared so that a later completion check does not stop the gradient
            // again.
            this.StopDoseInGradient = false;
            return true;
        }

        /// <summary>
        /// Switches the MCS on or off; unlike the injector commands, a non-Ok result raises
        /// InstrumentFailed.
        /// </summary>
        public ReturnState MCSOnOff(int deviceID, int index, OnOff value)
        {
            Debug.Log(CommandLogLevel, string.Empty);
            ReturnState result = ReturnState.CommunicationError;
            try
            {
                if (this.icControl?.MainControl != null)
                {

                    result = this.icControl.MainControl.MCSOnOff(deviceID, index, value);
                    // The index, the requested value and the result are logged before the result
                    // is checked, so successful switches show up in the log too.
                    Debug.Log(CommandLogLevel, $"{nameof(this.MCSOnOff)}({index}) = {value} : {result}");

                    if (result != ReturnState.Ok)
                    {
                        Debug.LogErrorFormat(CommandLogLevel, "MCSOnOff failed (result = {0})", result);
                        RaiseInstrumentFailed();
                    }
                    
                }
            }
            catch (System.Exception ex)
            {
                // An exception is only logged; InstrumentFailed is raised here for bad results,
                // not for exceptions.
                Debug.LogErrorFormat(CommandLogLevel, "{0}", ex);
            }
            Debug.Log(CommandLogLevel, "end");
            return result;
        }
        
        /// <summary>
        /// MSMStep
        /// </summary>
        /// <param name="deviceID">MCS MSM</param>
        /// <param name="index">device index</param>
        /// <returns></returns>
        public ReturnState MsmStep(int deviceID, int index, bool executionCondition, double regenerationTime)
        {
            Debug.Log(CommandLogLevel, $"deviceID={deviceID}, index={index}, executionCondition={executionCondition}, regenerationTime={regenerationTime}");
            ReturnState result = ReturnState.CommunicationError;
            // logFlag records whether MSMStep was actually sent, and the log event below is raised
            // only in that case.
            var logFlag = false;
            var executionState = ExecutionState.succeeded;
            // The parameter list is filled later with the 1-based module number, Yes or No for the
            // condition, the regeneration time in invariant culture and the device name.
            IList<IList<string>> paramList = new List<IList<string>>(); ;
            try
            {
                if (executionCondition)
                {
                    // regenerationTime is multiplied by 60 and compared with the module's
                    // MSMStepTime reading: 2.5 gives 150, so a reading of 149 skips the step and a
                    // reading of 150 or more runs it.
                    var minRegenerationValueInSeconds = regenerationTime * 60;
                    var currentRegenerationTime = this.GetIcPropertyInt(index, DeviceProperty.MSMStepTime);
                    Debug.LogFormat(CommandLogLevel, "minRegenerationValueInSeconds: {0}, currentRegenerationTime: {1}", minRegenerationValueInSeconds, currentRegenerationTime);
                    // With the execution condition set, the step only runs once the module has
                    // regenerated for at least the requested time; otherwise nothing is stepped or
                    // logged and the method returns CommunicationError.
                    if (minRegenerationValueInSeconds <= currentRegenerationTime)
                    {
                        paramList = LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "Yes", regenerationTime.ToString(CultureInfo.InvariantCulture), "", "", "", "", this.configDataObject.DeviceName, "");
                        // Device ID 0 is passed whatever the caller's deviceID is; only the index
                        // selects the module.
                        result = this.icControl.MainControl.MSMStep(0, index);
                        logFlag = true;
                        executionState = result == ReturnState.Ok ? ExecutionState.succeeded : ExecutionState.failed;
                    }
                }
                else
                {
                    // Without the execution condition the step is sent at once, and it is logged
                    // with No.
                    paramList = LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "No", regenerationTime.ToString(CultureInfo.InvariantCulture), "", "", "", "", this.configDataObject.DeviceName, "");
                    result = this.icControl.MainControl.MSMStep(0, index);
                    logFlag = true;
                    executionState = result == ReturnState.Ok ? ExecutionState.succeeded : ExecutionState.failed;
                }

                if (logFlag)
                {
                    // The locale parameters are all empty; the message text comes from the
                    // TimeProgram / TimeProgramMSMStep entry together with the execution state.
                    var eventLocalesList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var eventFormatMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram, LogActionType.TimeProgramMSMStep, executionState, paramList, eventLocalesList);
                    // Both outcomes go out as a warning-level log event; only the debug log
                    // records a failure as an error.
                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, eventFormatMessage, eventFormatMessage, false);
                    if (result != ReturnState.Ok)
                    {
                        Debug.LogError(CommandLogLevel, eventFormatMessage);
                    }
                    else
                    {
                        Debug.Log(CommandLogLevel, eventFormatMessage);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Here an exception also raises InstrumentFailed, unlike in InjectorFill or
                // MCSOnOff.
                Debug.LogError(CommandLogLevel, ex.Message);
                RaiseInstrumentFailed();
            }
            return result;
        }

        /// <summary>
        /// MSMStepManual
        /// </summary>
        /// <param name="directCommand">direct command</param>
        /// <param name="logExecutionType">log execution type</param>
        /// <returns></returns>
        public ReturnState MSMStepManual(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(CommandLogLevel, string.Empty);
            ReturnState result = ReturnState.CommunicationError;
            try
            {
                // A missing icControl or MainControl ends in the catch below, which logs, raises
                // InstrumentFailed and returns CommunicationError.
                result = result = this.icControl.MainControl.MSMStep(0, directCommand.Index);
                var executionState = result == ReturnState.Ok ? ExecutionState.succeeded : ExecutionState.failed;
                // The log parameters carry the 1-based module number and the device name; the
                // action is MSMStep under the caller's logExecutionType, not the time-program
                // action that MsmStep uses.
                var paramList = LogHelper.Instance.GetParamList(null, (directCommand.Index + 1).ToString(), "", "", "", "", "", "", this.configDataObject.DeviceName, "");
                var eventLocalesList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                var eventFormatMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.MSMStep, executionState, paramList, eventLocalesList);
                // The log event is raised whatever the outcome; executionState decides whether the
                // message reports success or failure.
                RaiseLogError(ELogErrorCodes.eLogWarningMessage, eventFormatMessage, eventFormatMessage, false);
                if (result != ReturnState.Ok)
                {
                    Debug.LogError(CommandLogLevel, eventFormatMessage);
                }
                else
                {
                    Debug.Log(CommandLogLevel, eventFormatMessage);
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError(CommandLogLevel, ex.Message);
                RaiseInstrumentFailed();
            }
            return result;
        }

        /// <summary>
        /// 设置 CellOnOff
        /// </summary>
        /// <param name="cellState">开或关</param>
        /// <param name="logExecutionType">日志执行类型</param>
        /// <param name="index">设备指数</param>
        public void SetCellOnOff(CellState cellState, LogExecutionType logExecutionType, int index)
        {
            Debug.Log(CommandLogLevel, $"cellState={cellState}");
            // Nothing is switched or logged when MainControl is missing; only the two debug lines
            // appear.
            if (this.icControl?.MainControl != null)
            {
                // The cell is switched through the ELC detector-mode statement control, not
                // through MainControl directly.
                if (cellState == CellState.On)
                {
                    this.GetELCDetectorModeParamsStmtCtrl().SetCellOn();
                }
                else
                {
                    this.GetELCDetectorModeParamsStmtCtrl().SetCellOff();
                }

                // The execution state is fixed at succeeded; no result from the switch call is
                // consulted.
                var executionState = ExecutionState.succeeded;
                var type = ELogErrorCodes.eLogWarningMessage;
                if (logExecutionType == LogExecutionType.MethodStartParameters && cellState == CellState.Off)
                {
                    type = ELogErrorCodes.eLogWarningMessage;
                }
                // The module number is written 1-based, so index 0 appears as 1 in the message.
                var paramList = LogHelper.Instance.GetParamList(null, $"{index + 1}", "", "", "", "", "", "", this.configDataObject.DeviceName, "");
                var eventLocalesList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                // On selects the MCSPOSitionExt log action and Off selects MCSPOSitionBas, so the
                // message tells which way the cell was switched.
                var eventFormatMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, (cellState == CellState.On ? LogActionType.MCSPOSitionExt : LogActionType.MCSPOSitionBas), executionState, paramList, eventLocalesList);
                RaiseLogError(type, eventFormatMessage, eventFormatMessage, false);
                Debug.Log(CommandLogLevel, eventFormatMessage);
            }
            Debug.Log(CommandLogLevel, "end");
        }

        /// <summary>
        /// 设置PeristalticMsmOnOff
        /// </summary>
        /// <param name="deviceID">MCS MSM</param>
        /// <param name="index">设备指数</param>
        /// <param name="value">开或关</param>
        /// <returns></returns>
        public ReturnState PeristalticMsmOnOff(int deviceID, int index, OnOff value)
        {
            Debug.Log(CommandLogLevel, string.Empty);
            ReturnState result = ReturnState.CommunicationError;
            try
            {
                if (this.icControl?.MainControl != null)
                {
                    // The result is logged in both cases, and a non-Ok result raises
                    // InstrumentFailed.
                    result = this.icControl.MainControl.PeristalticMSMOnOff(deviceID, index, value);
                    var msg = $"PeristalticMSMOnOff({index}) = {value} : {result}";
                    Debug.Log(CommandLogLevel, msg);
                    if (result != ReturnState.Ok)
                    {
                        Debug.LogErrorFormat(CommandLogLevel, "PeristalticMSMOnOff failed (result = {0})", result);
                        RaiseInstrumentFailed();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are only logged, and the method returns CommunicationError.
                Debug.LogErrorFormat(CommandLogLevel, "{0}", ex);
            }
            Debug.Log(CommandLogLevel, "end");
            return result;
        }
        
        /// <summary>
        /// 设置 PeristalticMSMStepRate
        /// </summary>
        /// <param name="deviceID">MCS MSM</param>
        /// <param name="index">设备指数</param>
        /// <param name="rate">速度值，方向</param>
        /// <returns></returns>
        public ReturnState PeristalticMsmRate(int deviceID, int index, int rate)
        {
            Debug.Log(CommandLogLevel, "start");
            ReturnState result = ReturnState.CommunicationError;
            try
            {
                if (this.icControl?.MainControl != null)
                {
                    // Sign picks direction and magnitude minus one is the speed: rate 5 gives
                    // speed 4 forward, rate -3 gives speed 2 backward. Rate 0 gives
                    // speed -1, backward, passed on unchecked.
                    var dir = rate > 0 ? Direction.FORWARD : Direction.BACKWARD;
                    var speed = Math.Abs(rate) - 1;
                    // The derived speed and direction go straight to the pump, and a non-Ok result
                    // raises InstrumentFailed.
                    result = this.icControl.MainControl.PeristalticMSMSetRate(deviceID, index, speed, dir);
                    if (result != ReturnState.Ok)
                    {
                        Debug.LogErrorFormat(CommandLogLevel, "PeristalticMSMOnOff failed (result = {0})", result);
                        RaiseInstrumentFailed();
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Only the exception message is logged, with no InstrumentFailed event.
                Debug.LogError(CommandLogLevel, ex.Message);
            }
            Debug.Log(CommandLogLevel, "end");
            return result;
        }

        /// <summary>
        /// 遥控线扫描控制
        /// </summary>
        /// <param name="index">Line Index</param>
        /// <param name="level">Level</param>
        /// <returns></returns>
        public ReturnState RemoteBoxScanLines(int index, string level, int timeOut)
        {
            Debug.Log(CommandLogLevel, string.Empty);
            ReturnState result = ReturnState.CommunicationError;
            try
            {
                if (this.icControl?.MainControl != null)
                {
                    // Device ID 0 is used, and the level string and timeOut are forwarded
                    // unchanged; unlike RemoteBoxSetLines, a failed scan is only logged and not
                    // raised as an instrument failure.
                    result = this.icControl.MainControl.RemoteBoxScanLines(0, index, level, timeOut);
                    var msg = $"index={index}, value={level}, timeOut={timeOut}, result={result}";
                    Debug.Log(CommandLogLevel, msg);
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogErrorFormat(CommandLogLevel, "{0}", ex);
            }
            // The instrument's result is returned as it stands, or CommunicationError when no call
            // was made or the call threw.
            return result;
        }

        /// <summary>
        /// 遥控线控制
        /// </summary>
        /// <param name="index">Line Index</param>
        /// <param name="level">Level</param>
        /// <param name="pulse">Pulse</param>
        /// <returns></returns>
        public ReturnState RemoteBoxSetLines(int index, int mask, int level, int pulse)
        {
            Debug.Log(CommandLogLevel, string.Empty);
            ReturnState result = ReturnState.CommunicationError;
            try
            {
                if (this.icControl?.MainControl != null)
                {
                    // Device ID -1 is passed, and index, mask, level and pulse are forwarded
                    // unchanged.
                    result = this.icControl.MainControl.RemoteBoxSetLines(-1, index, mask, level, pulse);
                    Debug.Log(CommandLogLevel, $"index={index}, mask={mask}, level={level}, pulse={pulse}, result={result}");
                    // Any non-Ok result raises InstrumentFailed after it has been logged.
                    if (result != ReturnState.Ok)
                    {
                        Debug.LogErrorFormat(CommandLogLevel, "RemoteBoxSetLines failed (result = {0})", result);
                        RaiseInstrumentFailed();
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogErrorFormat(CommandLogLevel, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// DoseInGradient 结束报告
        /// </summary>
        public void ReportEndOfDoseInGradient(int index)
        {
            // Signals the handle for this dose-in slot; IsDeviceRunComplete waits only on slots 0
            // to 3.
            this.doseInGradientResetEvent[index].Set();
            // The flag makes the next completed IsDeviceRunComplete call stop the Dosino gradient.
            this.StopDoseInGradient = true;
        }

        /// <summary>
        /// 请求属性值
        /// </summary>
        public void RequestPropertyValue(int instrumentID, int deviceId, int index, DeviceProperty propertyId)
        {
            Debug.Log(CommandLogLevel, "start");
            // Work is queued to the thread pool, so the method returns at once; the value arrives
            // later through BroadcastStatusChanged, or a failure arrives through InstrumentFailed.
            ThreadPool.QueueUserWorkItem(o =>
            {
                // Only an unnamed pool thread is named; a thread that already has a name keeps it.
                if (Thread.CurrentThread.Name == null)
                {
                    Thread.CurrentThread.Name = "RequestPropertyValue";
                }
                try
                {
                    if (this.icControl?.MainControl != null)
                    {
                        var result = ReturnState.CommunicationError;
                        string consoleMessage = string.Empty;
                        object value = null;
                        ItemValueType type = ItemValueType.Unknown;
                        // At most two attempts are made, with a 100 ms pause after each failed
                        // one, the last included: an Ok first read breaks out and is broadcast,
                        // and two failures log the last message and raise InstrumentFailed.
                        for (int count = 0; count < 2; ++count)
                        {
                            result = this.icControl.MainControl.GetPropertyValue(deviceId, index, propertyId, out value, out type);
                            consoleMessage = $"{propertyId}[{index}] ({type})= {value} : {result}";
                            Debug.LogFormat(CommandLogLevel, consoleMessage);
                            if (result == ReturnState.Ok)
                            {
                                break;
                            }
                            Thread.Sleep(100);
                        }
                        if (result != ReturnState.Ok)
                        {
                            Debug.LogError(CommandLogLevel, consoleMessage);
                            RaiseInstrumentFailed();
                        }
                        else
                        {
                            // The value and type are forwarded exactly as GetPropertyValue
                            // returned them.
                            BroadcastStatusChanged(instrumentID, deviceId, index, propertyId, value, type);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // An exception in the worker is only logged, and no event reaches the
                    // requester.
                    Debug.LogErrorFormat(CommandLogLevel, "{0}", ex);
                }
            });
            Debug.Log(CommandLogLevel, "end");
        }

        /// <summary>
        /// 请求属性值
        /// 通过logic改变值来传递
        /// </summary>
        public void RequestVirtualPropertyValue(int instrumentID, int deviceId, int index, DeviceProperty propertyId)
        {
            Debug.Log(CommandLogLevel, $"instrumentID={instrumentID}, deviceId={deviceId}, index{index}, propertyId={propertyId.ToString()}");
            // When InstrumentsDictionary is null nothing is queued; otherwise the values come from
            // GetVoltage and GetCellState, not from an instrument property read.
            if (this.icControl.InstrumentsDictionary != null)
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    if (Thread.CurrentThread.Name == null)
                    {
                        Thread.CurrentThread.Name = "RequestVirtualPropertyValue";
                    }
                    try
                    {
                        object value = null;
                        ItemValueType type = ItemValueType.Unknown;
                        // Only the detector potential and the cell state are computed; any other
                        // property is still broadcast, with a null value and type Unknown.
                        switch (propertyId)
                        {
                            case DeviceProperty.VaDetectorInfoPotential:
                                type = ItemValueType.Float;
                                value = this.GetVoltage();
                                break;
                            case DeviceProperty.VaDetectorCellState:
                                type = ItemValueType.Enum;
                                // The boolean cell state is mapped to the On/Off enum, which
                                // matches type Enum.
                                value = this.GetCellState() ? OnOff.On : OnOff.Off;
                                break;
                        }
                        this.BroadcastStatusChanged(instrumentID, deviceId, index, propertyId, value, type);
                    }
                    catch (System.Exception ex)
                    {
                        Debug.LogErrorFormat(CommandLogLevel, "{0}", ex);
                    }
                });
            }
            Debug.Log(CommandLogLevel, "end");
        }

        #endregion InstrumentRequests

        #region ASPropertyRequests

        /// <summary>
        /// 设置CellConstant
        /// </summary>
        /// <param name="cellConstant">Cell Constant</param>
        public void SetCellConstant(int index, double cellConstant)
        {
            Debug.Log(CommandLogLevel, $"index={index}, cellConstant={cellConstant}");
            // The current value is read first so that an unchanged constant is not written again.
            var currentCellConstant = this.GetIcPropertyInt(index, DeviceProperty.ConductivityDetectorCellConstant);
            Debug.LogFormat(CommandLogLevel, "currentCellConstant: {0}", currentCellConstant);
            // The constant is stored as an integer in tenths using Convert's rounding, which
            // rounds halves to even: 0.77 gives 8, and 1.25 gives 12.5, which rounds to 12.
            var cellConstantInt = Convert.ToInt32(cellConstant * 10);
            if (cellConstantInt != currentCellConstant)
            {
                Debug.LogFormat(CommandLogLevel, "new cellConstantInt: {0}", cellConstantInt);
                // The result of the write is not checked, so a failed write shows only in whatever
                // SetDeviceProperty logs.
                this.SetDeviceProperty(index, DeviceProperty.ConductivityDetectorCellConstant, cellConstantInt, ItemValueType.Integer);
            }
        }

        /// <summary>
        /// 设置 Column Heater Temperature
        /// </summary>
        /// <param name="directCommand"></param>
        /// <param name="columnHeaterOn"></param>
        /// <param name="logExecutionType"></param>
        /// <returns></returns>
        public ReturnState SetColumnHeaterTemperature(DirectCommand directCommand, bool columnHeaterOn, LogExecutionType logExecutionType)
        {
            Debug.Log(CommandLogLevel, string.Empty);
            var result = ReturnState.CommunicationError;
            try
            {
                // Only parameters with the ColumnHeaterTemperature ID whose value parses as a
                // float after decimal-point normalisation are acted on; if there are none,
                // CommunicationError is returned.
                if(directCommand.Params?.Count > 0)
                {
                    var index = directCommand.Index;
                    foreach (var param in directCommand.Params)
                    {
                        if (param.ID == (int)VirgoDevicePropertySet.ColumnHeaterTemperature && float.TryParse(Misc.ReplaceDecimalPoint(param.Value.ToString()), out float value))
                        {
                            // When the heater is off it is first switched on, with device ID 0 and
                            // the new temperature; if that fails the method returns at once,
                            // without setting the temperature or raising a log event.
                            if (!columnHeaterOn)
                            {
                                result = this.ColumnHeaterOnOff(0, index, OnOff.On, value.ToString(CultureInfo.InvariantCulture), logExecutionType);
                                if (result != ReturnState.Ok)
                                {
                                    Debug.LogError(CommandLogLevel, $"ColumnHeaterTemperatureSet ({value}) : {result}");
                                    return result;
                                }
                            }
                            // The temperature is set even right after switching on; if several
                            // parameters match, each is applied and logged, and the last result is
                            // returned.
                            result =  this.SetDeviceProperty(index, DeviceProperty.ColumnHeaterTemperatureSet, value, ItemValueType.Float);
                            var executionState = (result == ReturnState.Ok) ? ExecutionState.succeeded : ExecutionState.failed;
                            var type = (result == ReturnState.Ok) ? ELogErrorCodes.eLogWarningMessage : ELogErrorCodes.eLogWarningMessage;
                            // The log parameters are the 1-based module number, the temperature in
                            // invariant culture and the device name.
                            var paramList = LogHelper.Instance.GetParamList(null, (index + 1).ToString(), value.ToString(CultureInfo.InvariantCulture), "", "", "", "", "", this.configDataObject.DeviceName, "");
                            var eventLocalesList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                            var eventFormatMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.ThermostatTemperature, executionState, paramList, eventLocalesList);
                            RaiseLogError(type, eventFormatMessage, eventFormatMessage, false);
                            if (result != ReturnState.Ok)
                            {
                                Debug.LogError(CommandLogLevel, eventFormatMessage);
                            }
                            else
                            {
                                Debug.Log(CommandLogLevel, eventFormatMessage);
                            }
                        }
                    }
                }
            }
            catch(System.Exception ex)
            {
                Debug.LogError(CommandLogLevel, ex.Message);
                // Exceptions here raise InstrumentFailed as well as being logged.
                RaiseInstrumentFailed();
            }
            return result;
        }

        /// <summary>
        /// 设置 Column Oven 参数
        /// </summary>
        /// <param name="directCommand"></param>
        /// <param name="logExecutionType"></param>
        /// <returns></returns>
        public ReturnState SetColumnOvenParams(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(CommandLogLevel, "start");
            ReturnState result = ReturnState.CommunicationError;
            try
            {
                // Missing or empty Params means no call is made, and CommunicationError is
                // returned.
                if (directCommand.Params?.Count > 0)
                {
                    var deviceID = directCommand.DeviceID;
                    var index = directCommand.Index;
                    // The heater defaults to Off: if several on/off parameters are present the
                    // last one wins, and if none is present the heater is switched off.
                    var columnHeaterOnOff = OnOff.Off;
                    foreach (var param in directCommand.Params)
                    {
                        if (param.ID == (int)VirgoDevicePropertySet.ColumnHeaterOnOff)
                        {
                            columnHeaterOnOff = (OnOff)(param.Value);
                        }
                    }
                    // An empty temperature string is passed, so only the on/off state is
                    // requested.
                    result = this.ColumnHeaterOnOff(deviceID, index, columnHeaterOnOff, "", logExecutionType);
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are only logged here, without InstrumentFailed.
                Debug.LogErrorFormat(CommandLogLevel, "{0}", ex);
            }
            Debug.Log(CommandLogLevel, "end");
            return result;
        }

        /// <summary>
        /// 设置检测器恒温
        /// </summary>
        /// <param name="index">设备索引</param>
        /// <param name="temperatureSelection">温度选择</param>
        public void SetDetectorThermostat(int index, int temperatureSelection)
        {
            Debug.Log(CommandLogLevel, $"index={index}, temperatureSelection={temperatureSelection}");
            // The current selection is compared first so that an unchanged setting is not written;
            // the result of the write is not checked.
            var currentSelection = this.GetIcPropertyInt(index, DeviceProperty.ConductivityDetectorThermostat);
            Debug.Log(CommandLogLevel, $"currentSelection: {currentSelection}");
            if (temperatureSelection != currentSelection)
            {
                Debug.LogFormat(CommandLogLevel, "new temperature: {0}", temperatureSelection);
                this.SetDeviceProperty(index, DeviceProperty.ConductivityDetectorThermostat, temperatureSelection, ItemValueType.Integer);
            }
        }
        #endregion ASPropertyRequests

        #endregion
    }
}
