/*
 * Handles direct-control commands and run-start preparation for the device: MSM auto-stepping,
 * peristaltic pump, degasser, MCS and pump parameters, start parameters, channel buffering and a
 * replayed gradient. The command setters scan DirectCommand.Params for known property IDs, send
 * the values through icControl.MainControl or helper setters, and return a ReturnState that starts
 * as CommunicationError and is replaced by each device reply. Each setter then builds a message
 * with LogHelper and raises it through RaiseLogError, as information on success and as a warning
 * on failure. SetStartParameters passes one Offsets value by ref to the main instrument and then
 * to each extension module in turn. StartGradient runs on a thread-pool worker that stops as soon
 * as gradientResetEvent is set.
 */
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Virgo.Gradient;
using Velvivel.IC.Method.TimeProgram.TimeProgramData.Gradient;
using Velvivel.IC.RCNet.Virgo.Method;
using Velvivel.IC.RCNet.LogHelpers;
using System;
using System.ComponentModel;
using System.Threading;
using System.Linq;
using Agilent.RapidControl.Types;
using System.Globalization;

namespace Velvivel.IC.RCNet.Virgo
{
    /// <summary>
    /// Represent the Virgo module.
    /// </summary>
    public partial class VirgoControlDevice : IDisposable
    {
        /// <summary>
        /// Set auto step interval for MSM.
        /// </summary>
        /// <param name="directCommand">Represents a direct command.</param>        
        public ReturnState SetMSMAutoStepInterval(DirectCommand directCommand)
        {
            Debug.Log(1, String.Empty);

            // CommunicationError is returned when there are no parameters, no item with ID 500, or the
            // interval cannot be parsed.
            var returnValue = ReturnState.CommunicationError;

            // Exceptions are logged and also raise the instrument-failed event; returnValue then
            // holds whatever state was reached before the throw.
            try
            {
                // A null or empty parameter list sends nothing and leaves the result at
                // CommunicationError.
                if (directCommand.Params != null &&
                    directCommand.Params.Count > 0)
                {
                    // The command's Index is used unchanged as the device index; only the log text
                    // shows it one-based, as msmIndex + 1.
                    var msmIndex = directCommand.Index;

                    // Every item with the interval ID is processed, so duplicates resend the whole
                    // sequence and the last item's result is returned.
                    foreach (var item in directCommand.Params)
                    {
                        if (item.ID == (int)VirgoDevicePropertySet.MSMAutoStepInterval)
                        {
                            float timeIntervalMin;

                            // The decimal separator is normalised before parsing. A value that
                            // does not parse is skipped silently, and the result then stays
                            // CommunicationError.
                            if (float.TryParse(Misc.ReplaceDecimalPoint(item.Value.ToString()), out timeIntervalMin))
                            {
                                // Minutes become whole seconds by truncation. For example, 1.5 min
                                // gives 90 s, and 0.01 min gives 0.6 s, which becomes 0.
                                int timeInterval = (int)TimeSpan.FromMinutes(timeIntervalMin).TotalSeconds;

                                // The step time is written first, and auto-stepping is switched on
                                // only if the device accepted it. A failed write therefore never
                                // enables stepping with the old interval.
                                returnValue = SetDeviceProperty(msmIndex, DeviceProperty.MSMStepTimeSet, timeInterval, ItemValueType.Integer);

                                if (returnValue == ReturnState.Ok)
                                {
                                    // This runs only when the step-time write returned Ok. Its own
                                    // result replaces returnValue and decides which log branch
                                    // follows.
                                    returnValue = icControl.MainControl.MSMAutoStep(0, msmIndex, OnOff.On);
                                }

                                if (returnValue == ReturnState.Ok)
                                {
                                    // After a successful enable, the MSMAutoStepState property is
                                    // requested from the instrument, so the reported state follows
                                    // the change.
                                    RequestPropertyValue(icControl.InstrumentID, 0, msmIndex, DeviceProperty.MSMAutoStepState);
                                    // The success message gives the interval in minutes, formatted
                                    // with the current culture, and the fixed state text "on".
                                    var firstParam = LogHelper.Instance.GetParamList(null, (msmIndex + 1).ToString(), timeIntervalMin.ToString(CultureInfo.CurrentCulture), "on", "", "", "", "", configDataObject.DeviceName, "");
                                    // The second parameter list is all empty; only the first list
                                    // carries values.
                                    var secondParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                                    var infoMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl, LogActionType.MethodMsm, ExecutionState.succeeded, firstParam, secondParam);
                                    RaiseLogError(ELogErrorCodes.eLogInformationMessage, infoMessage, infoMessage);
                                }
                                else
                                {
                                    // This branch covers a failed step-time write and a failed
                                    // enable alike. Both are logged under the same action, with
                                    // the interval in whole seconds rather than minutes.
                                    var firstParam = LogHelper.Instance.GetParamList(null, (msmIndex + 1).ToString(), timeInterval.ToString(), "", "", "", "", "", configDataObject.DeviceName, "");
                                    var secondParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                                    var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl, LogActionType.MSMRegenerationTime, ExecutionState.failed, firstParam, secondParam);
                                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, logMessage, logMessage);
                                    // Failures go to the user-visible warning log and also to the
                                    // debug error log.
                                    Debug.LogError(Debug.Errors, logMessage);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only an exception raises the instrument-failed event; a non-Ok ReturnState is
                // reported solely through the warning log.
                Debug.LogError(Debug.Errors, ex.Message);
                this.RaiseInstrumentFailed();
            }

            return returnValue;
        }

        /// <summary>
        /// Set auto step Off for MSM.
        /// </summary>
        /// <param name="index">Represents MSM index.</param>        
        public ReturnState SetMSMAutoStepOff(int index)
        {
            Debug.Log(1, String.Empty);

            var returnValue = ReturnState.CommunicationError;

            try
            {
                // The index is passed to the device without a range check; a rejected index comes
                // back as a non-Ok state.
                returnValue = icControl.MainControl.MSMAutoStep(0, index, OnOff.Off);

                if (returnValue == ReturnState.Ok)
                {
                    // The auto-step state is requested again only when the device accepted the off
                    // command.
                    RequestPropertyValue(icControl.InstrumentID, 0, index, DeviceProperty.MSMAutoStepState);

                    // The interval field is logged as "N/A" because switching off has no interval;
                    // the state field reads "off".
                    var firstParam = LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "N/A", "off", "", "", "", "", configDataObject.DeviceName, "");
                    var secondParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var infoMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl, LogActionType.MethodMsm, ExecutionState.succeeded, firstParam, secondParam);
                    RaiseLogError(ELogErrorCodes.eLogInformationMessage, infoMessage, infoMessage);
                }
                else
                {
                    // A failed switch-off is logged under the MSMStep action, while success is
                    // logged under MethodMsm.
                    var firstParam = LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "", "", "", "", "", "", configDataObject.DeviceName, "");
                    var secondParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl, LogActionType.MSMStep, ExecutionState.failed, firstParam, secondParam);
                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, logMessage, logMessage);
                    Debug.LogError(Debug.Errors, logMessage);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(Debug.Errors, ex.Message);
                // As in the other MSM setter, only exceptions raise the instrument-failed event.
                this.RaiseInstrumentFailed();
            }

            return returnValue;
        }

        /// <summary>
        /// Pause the auto stepping of all MSMs.
        /// </summary>
        public void SetMsmPauseStepping()
        {
            Debug.Log(1, String.Empty);

            try
            {
                // Each key of msmDictionary is used as an MSM index; a null dictionary is treated
                // as having no MSMs.
                if (msmDictionary != null)
                {
                    foreach (var msm in msmDictionary)
                    {
                        // Pausing always sends Off. No per-MSM state is saved here.
                        OnOff onOff = OnOff.Off;

                        // The control reference is checked on every pass. An MSM is skipped
                        // silently, without a log entry, when MainControl is null.
                        if (icControl?.MainControl != null)
                        {
                            Debug.Log(1, string.Format("MSMAutoStep(msm.Key={0}, onOff={1})", msm.Key, onOff));

                            // The result is nullable because of the ?. operator. A null result
                            // compares unequal to Ok and is logged as an error.
                            ReturnState? result = icControl?.MainControl.MSMAutoStep(0, msm.Key, onOff);

                            if (result != ReturnState.Ok)
                            {
                                Debug.LogError(Debug.Errors, string.Format("AutoStepOn ({0}, {1}) : {2}", onOff, onOff.ToString(), result));
                            }
                        }
                    }
                }
                else
                {
                    Debug.Log(1, "No MSM (idle)");
                }
            }
            catch (Exception ex)
            {
                // An exception ends the foreach, so any MSMs after the failing one stay unpaused.
                // The exception is logged but not rethrown, and no instrument-failed event is
                // raised.
                Debug.LogError(Debug.Errors, ex.Message);
            }
        }

        /// <summary>
        /// This method enables you to set Peristaltic pump parameters.
        /// </summary>
        /// <param name="directCommand">Represents a direct command.</param>
        /// <returns>Task result.</returns>
        public ReturnState SetPeristalticPumpParams(LogExecutionType logExecutionType, DirectCommand directCommand)
        {
            Debug.Log(1, "start");

            var returnValue = ReturnState.CommunicationError;

            try
            {
                if (directCommand.Params != null && directCommand.Params.Count > 0)
                {
                    // DeviceID and Index are taken from the command and passed unchanged to both
                    // device calls.
                    int deviceID = directCommand.DeviceID;
                    int index = directCommand.Index;
                    // These defaults apply when the command lacks the item. A command without an
                    // on/off item switches the pump off, and one without a rate sends 0.
                    OnOff pumpOnOff = OnOff.Off;
                    int rateIntx10 = 0;

                    foreach (var item in directCommand.Params)
                    {
                        // IDs other than the two handled here are ignored. A repeated ID
                        // overwrites the earlier value, so the last occurrence wins.
                        switch ((VirgoDevicePropertySet)item.ID)
                        {
                            case VirgoDevicePropertySet.PeristalticPumpOnOff:
                                pumpOnOff = (OnOff)item.Value;
                                break;

                            case VirgoDevicePropertySet.PeristalticPumpRate:
                                rateIntx10 = (int)item.Value;
                                break;
                        }
                    }

                    // Schedule Pump On/Off task for execution on the device
                    returnValue = PeristalticMsmOnOff(deviceID, index, pumpOnOff);

                    // The rate is sent only after the on/off command succeeded. It is sent even
                    // when the pump is being switched off.
                    if (returnValue == ReturnState.Ok)
                    {
                        // Schedule Pump Rate change task for execution on the device
                        returnValue = PeristalticMsmRate(deviceID, index, rateIntx10);
                    }

                    // One message is raised for the combined outcome, so a failure in either step
                    // makes the whole command log as failed.
                    var statusExecution = ExecutionState.succeeded;
                    var errorCode = ELogErrorCodes.eLogInformationMessage;

                    if (returnValue != ReturnState.Ok)
                    {
                        statusExecution = ExecutionState.failed;
                        errorCode = ELogErrorCodes.eLogWarningMessage;
                    }

                    // The rate appears in the message only when the pump is switched on. The off
                    // message carries just the one-based index and the device name.
                    var firstParam = pumpOnOff == OnOff.On ? LogHelper.Instance.GetParamList(null, (index + 1).ToString(), rateIntx10.ToString(), "", "", "", "", "", configDataObject.DeviceName, "") :
                        LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "", "", "", "", "", "", configDataObject.DeviceName, "");
                    var secondParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    // The action is chosen by the numeric value of pumpOnOff: 0 gives the Off
                    // action, and any other value gives the On action.
                    var logMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, (int)pumpOnOff == 0 ? LogActionType.MethodMsmOff : LogActionType.MethodMsmOn, statusExecution, firstParam, secondParam);
                    RaiseLogError(errorCode, logMessage, logMessage);

                    // Only failures are also copied to the debug error log.
                    if (statusExecution == ExecutionState.failed)
                    {
                        Debug.LogError(Debug.Errors, logMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged only. The method then returns the last state reached,
                // CommunicationError if nothing was sent.
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }

            Debug.Log(1, "end");

            return returnValue;
        }

        /// <summary>
        /// This method enables you to set degasser parameters.
        /// </summary>
        /// <param name="directCommand">Represents a direct command.</param>
        /// <returns>Task result.</returns>
        public ReturnState SetDegasserParams(LogExecutionType logExecutionType, DirectCommand directCommand)
        {
            Debug.Log(1, "start");

            var returnValue = ReturnState.CommunicationError;

            try
            {
                if (directCommand.Params != null && directCommand.Params.Count > 0)
                {
                    int deviceID = directCommand.DeviceID;
                    int index = directCommand.Index;
                    // Without a DegasserOnOff item, this default sends Off to the degasser.
                    OnOff degasserOnOff = OnOff.Off;

                    // The last DegasserOnOff item wins, and all other IDs are ignored.
                    foreach (var item in directCommand.Params)
                    {
                        if (item.ID == (int)VirgoDevicePropertySet.DegasserOnOff)
                        {
                            degasserOnOff = (OnOff)item.Value;
                        }
                    }

                    // Schedule Degasser On/Off task for execution on the device
                    returnValue = DegasserOnOff(deviceID, index, degasserOnOff);
                    // One command is sent, so its ReturnState alone decides the logged state and
                    // the return value.
                    var statusExecution = ExecutionState.succeeded;
                    var errorCode = ELogErrorCodes.eLogInformationMessage;

                    if (returnValue != ReturnState.Ok)
                    {
                        statusExecution = ExecutionState.failed;
                        errorCode = ELogErrorCodes.eLogWarningMessage;
                    }

                    // The logged state text follows the requested value, not the state the device
                    // reports.
                    var firstParam = degasserOnOff == OnOff.On ? LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "on", "", "", "", "", "", configDataObject.DeviceName, "") :
                        LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "off", "", "", "", "", "", configDataObject.DeviceName, "");
                    var secondParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var logMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.MethodDegasserOnOff, statusExecution, firstParam, secondParam);
                    RaiseLogError(errorCode, logMessage, logMessage);

                    if (statusExecution == ExecutionState.failed)
                    {
                        Debug.LogError(Debug.Errors, logMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the MSM and pump setters, an exception here is logged only and raises no
                // instrument-failed event.
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }

            Debug.Log(1, "end");

            return returnValue;
        }

        /// <summary>
        /// This method enables you to set MCS parameters.
        /// </summary>
        /// <param name="directCommand">Represents a direct command.</param>
        /// <returns>Task result.</returns>
        public ReturnState SetMCSParams(LogExecutionType logExecutionType, DirectCommand directCommand)
        {
            Debug.Log(1, "start");

            var returnValue = ReturnState.CommunicationError;

            try
            {
                if (directCommand.Params != null && directCommand.Params.Count > 0)
                {
                    int deviceID = directCommand.DeviceID;
                    int index = directCommand.Index;
                    // Without an MCSOnOff item, this default sends Off to the MCS.
                    OnOff mcsOnOff = OnOff.Off;

                    // The last MCSOnOff item wins, and all other IDs are ignored.
                    foreach (var item in directCommand.Params)
                    {
                        if (item.ID == (int)VirgoDevicePropertySet.MCSOnOff)
                        {
                            mcsOnOff = (OnOff)item.Value;
                        }
                    }

                    // Schedule MCS On/Off task for execution on the device
                    returnValue = MCSOnOff(deviceID, index, mcsOnOff);
                    // The single MCS command's result decides both the logged state and the return
                    // value.
                    var statusExecution = ExecutionState.succeeded;
                    var errorCode = ELogErrorCodes.eLogInformationMessage;

                    if (returnValue != ReturnState.Ok)
                    {
                        statusExecution = ExecutionState.failed;
                        errorCode = ELogErrorCodes.eLogWarningMessage;
                    }

                    // The logged "on"/"off" text comes from the requested value.
                    var firstParam = mcsOnOff == OnOff.On ? LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "on", "", "", "", "", "", configDataObject.DeviceName, "") :
                        LogHelper.Instance.GetParamList(null, (index + 1).ToString(), "off", "", "", "", "", "", configDataObject.DeviceName, "");
                    var secondParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var logMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.MethodMcsOnOff, statusExecution, firstParam, secondParam);
                    RaiseLogError(errorCode, logMessage, logMessage);

                    if (statusExecution == ExecutionState.failed)
                    {
                        Debug.LogError(Debug.Errors, logMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged only; the return value stays at its last state.
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }

            Debug.Log(1, "end");

            return returnValue;
        }


        /// <summary>
        /// This method enables you to set Pump parameters.
        /// </summary>
        /// <param name="directCommand">Represents a direct command.</param>
        /// <returns>Task result.</returns>
        public ReturnState SetPumpParams(LogExecutionType logExecutionType, DirectCommand directCommand, StatusDataObject statusDataObject)
        {
            Debug.Log(1, "start");

            var returnValue = ReturnState.CommunicationError;

            try
            {
                // More than four parameters (at least five) are required. With fewer, nothing is
                // sent and CommunicationError is returned.
                if (directCommand.Params != null && directCommand.Params.Count > 4)
                {
                    // As in the other setters, the device ID and index come straight from the
                    // command.
                    int deviceID = directCommand.DeviceID;
                    int index = directCommand.Index;
                    // Defaults used when an item is absent: flow 0, switched off, start-up time 0,
                    // pMin 0 and pMax 350.
                    double flow = 0d;
                    OnOff pumpOnOff = OnOff.Off;
                    int startUpTime = 0;
                    double pMin = 0;
                    double pMax = 350;

                    foreach (var item in directCommand.Params)
                    {
                        // Unknown IDs are ignored. A duplicated ID keeps its last value.
                        switch ((VirgoDevicePropertySet)item.ID)
                        {
                            case VirgoDevicePropertySet.PumpPressureMin:
                                pMin = (double)item.Value;
                                break;

                            case VirgoDevicePropertySet.PumpPressureMax:
                                pMax = (double)item.Value;
                                break;

                            case VirgoDevicePropertySet.PumpFlow:
                                flow = (double)item.Value;
                                break;

                            case VirgoDevicePropertySet.PumpOnOff:
                                pumpOnOff = (OnOff)item.Value;
                                break;

                            case VirgoDevicePropertySet.PumpStartUpTime:
                                startUpTime = (int)item.Value;
                                break;
                        }
                    }

                    // The pressure limit is read from the status entry at the command's index. An
                    // index outside ICModuleStatusList throws, which ends in the catch and raises
                    // instrument-failed.
                    double maxPressure = statusDataObject.ICModuleStatusList[index].ColumnIDMaximumPressureBar;

                    // A minimum pressure above the column limit is rejected only while that limit
                    // is not above pMax. In that case the failure is logged and CommunicationError is
                    // returned before anything is written to the device.
                    if (pMin > maxPressure && maxPressure <= pMax)
                    {
                        var firstParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        // This list holds the values, with the index zero-based and the pressures
                        // in invariant culture. It is passed as the first list argument, ahead of
                        // the empty one.
                        var secondParam = LogHelper.Instance.GetParamList(null, index.ToString(), pMin.ToString(CultureInfo.InvariantCulture), maxPressure.ToString(CultureInfo.InvariantCulture), "", "", "", "", configDataObject.DeviceName, "");
                        var logMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.SetPumpParams, ExecutionState.failed, secondParam, firstParam);
                        RaiseLogError(ELogErrorCodes.eLogWarningMessage, logMessage, logMessage);

                        // This early return skips the trailing "end" debug entry.
                        return returnValue;
                    }
                    else if (maxPressure > pMin && maxPressure < pMax)
                    {
                        pMax = maxPressure;
                    }

                    // Schedule MinPress change task for execution on the device
                    returnValue = this.SetDeviceProperty(index, DeviceProperty.PumpPressureMin, pMin, ItemValueType.Float);

                    if (returnValue == ReturnState.Ok)
                    {
                        // The cached minimum is updated only after the device accepted it, so the
                        // cache never holds a value the device refused.
                        pumpPMinBar[index] = pMin;
                        // Schedule MaxPress change task for execution on the device
                        returnValue = this.SetDeviceProperty(index, DeviceProperty.PumpPressureMax, pMax, ItemValueType.Float);

                        if (returnValue == ReturnState.Ok)
                        {
                            // Likewise, the cached maximum is updated only after a successful
                            // write. It may hold the clamped value rather than the requested one.
                            pumpPMaxBar[index] = pMax;
                            // Schedule Flow change task for execution on the device
                            returnValue = this.SetDeviceProperty(index, DeviceProperty.PumpFlowSet, flow, ItemValueType.Float);

                            if (returnValue == ReturnState.Ok)
                            {
                                // Schedule Pump On/Off task for execution on the device
                                returnValue = PumpOnOff(logExecutionType, deviceID, index, pumpOnOff, flow, startUpTime, pMin, pMax);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a bad status index or a failed value cast, is logged
                // and raises instrument-failed.
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
                this.RaiseInstrumentFailed();
            }

            Debug.Log(1, "end");

            return returnValue;
        }

        /// <summary>
        /// This method enables you to set start parameters.
        /// </summary>
        /// <param name="configurationObject">Represents curent configuration data object - station configuration.</param>
        /// <param name="methodDataObject">Represents current method which will be start.</param>
        /// <param name="statusDataObject">Object which hold the status datas.</param>
        /// <param name="uploadMethodOnly">Upload method without setting instrument into prerun mode.</param>
        public void SetStartParameters(ConfigurationObject configurationObject, MethodDataObject methodDataObject, StatusDataObject statusDataObject, bool uploadMethodOnly)
        {
            Debug.Log(1, String.Empty);

            // A null method is the only input check. The exception is not caught here; the whole
            // method has no try/catch, so every failure below reaches the caller.
            if (methodDataObject == null)
            {
                throw new Agilent.RapidControl.Types.RCFatalException("Instrument Method is empty");
            }

            // Gradient start parameters are sent only when the gradient data exists and counts at
            // least one gradient pump.
            if (methodDataObject.GradientPump != null && methodDataObject.GradientPump.GradientData != null && GradientPumpsCount(methodDataObject.GradientPump.GradientData.Gradient) > 0)
            {
                // The Active flag is converted to an integer and cast to OnOff, so the gradient
                // parameters are sent even when the gradient is inactive.
                var gradientOnOff = (OnOff)Convert.ToInt32(methodDataObject.GradientPump.Active);
                SetGradientStartParams(statusDataObject, methodDataObject.GradientPump.GradientData.Gradient, gradientOnOff);
            }

            // One Offsets value is passed by ref to every static-module call, first the main
            // instrument and then each extension module. Each call therefore receives the value
            // left by the one before, and reordering the calls can change the result.
            var offsets = new Offsets();

            // The module configuration is looked up from the firmware reply type of the main
            // instrument.
            var instrumentConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType);
            SetStaticModulesStartParameters(instrumentConfiguration, methodDataObject, statusDataObject, uploadMethodOnly, ref offsets);

            // Every detector named exactly "Detector" gets conductivity start parameters; the
            // Exists check only guards the FindAll.
            if (configurationObject.Instrument.Detectors.Exists(det => det.Name == "Detector"))
            {
                foreach (var detector in configurationObject.Instrument.Detectors.FindAll(det => det.Name == "Detector"))
                {
                    SetConductivityDetectorStartParams(methodDataObject, detector);
                }
            }

            // Find returns the first match only, so at most one "VADetector" is configured.
            var vaDetector = configurationObject.Instrument.Detectors.Find(det => det.Name == "VADetector");

            if (vaDetector != null)
            {
                SetAmperometricDetectorStartParams(methodDataObject, vaDetector);
            }

            // Extension modules are handled after the detectors, in list order, each looked up by
            // its own firmware reply type.
            foreach (var module in configurationObject.Instrument.ExtensionModules)
            {
                var moduleConfiguration = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(module.FirmwareReplyType);
                SetStaticModulesStartParameters(moduleConfiguration, methodDataObject, statusDataObject, uploadMethodOnly, ref offsets);
            }
        }

        /// <summary>
        /// Set the device in idle mode.
        /// </summary>
        /// <param name="skipMSM">True to skip the MSM.</param>
        public void SetupIdleMode(bool skipMSM)
        {
            Debug.Log(1, string.Format("skipMSM={0}", skipMSM));
            // The three column writes run before the MSM step, and run whether or not skipMSM is
            // set.
            WriteAllColumnOperatingHours();
            WriteAllColumnMaxFlows();
            WriteAllColumnMaxPressures();

            // With skipMSM true, SetMsmPreviousState is not called and the MSMs are left as they
            // are.
            if (!skipMSM)
            {
                this.SetMsmPreviousState();
            }
        }

        /// <summary>
        /// Set the device into prerun mode.
        /// </summary>
        public void SetupPrerunMode()
        {
            // Prerun mode sends auto-step Off to every MSM in msmDictionary; any failure is logged
            // and not returned.
            this.SetMsmPauseStepping();
        }

        /// <summary>
        /// Start buffering the data from all channels.
        /// </summary>
        public void StartBufferingChannelData()
        {
            Debug.Log(1, string.Format("DeviceNum={0}", DeviceNum));

            try
            {
                // The channel types depend on the module name: conductivity for detectors;
                // current, charge and AUC for VA detectors; pressure (004 buffers it as
                // Temperature) for pumps; device for column heaters.
                if (icControl.ModulesDictionary != null)
                {
                    // Modules are matched by exact Name, and each match passes its own DeviceID
                    // and Index. Names not handled below start no buffering.
                    foreach (var configurationModule in icControl.ModulesDictionary.FindAll(module => module.Name == "Detector"))
                    {
                        icControl.MainControl.StartBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.Conductivity);
                    }

                    foreach (var configurationModule in icControl.ModulesDictionary.FindAll(module => module.Name == "VADetector"))
                    {
                        // Each VA detector buffers three channels, started in the order current,
                        // charge, AUC.
                        icControl.MainControl.StartBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.Current);
                        icControl.MainControl.StartBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.Charge);
                        icControl.MainControl.StartBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.AUC);
                    }

                    foreach (var configurationModule in icControl.ModulesDictionary.FindAll(module => module.Name == "Pump"))
                    {
                        icControl.MainControl.StartBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.Temperature);
                    }

                    foreach (var configurationModule in icControl.ModulesDictionary.FindAll(module => module.Name == "ColumnHeater"))
                    {
                        icControl.MainControl.StartBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.Device);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining buffering calls, so later modules may not
                // buffer. It is logged only.
                Debug.LogError(Debug.Errors, ex.Message);
            }
        }

        /// <summary>
        /// Stop buffering the data from all channels.
        /// </summary>
        public void StopBufferingChannelData()
        {
            Debug.Log(1, string.Format("DeviceNum={0}", DeviceNum));

            try
            {
                // Stop mirrors start module by module and channel by channel, so buffering started
                // above is also stopped here. A type added to one method must be added to the
                // other.
                if (icControl.ModulesDictionary != null)
                {
                    foreach (var configurationModule in icControl.ModulesDictionary.FindAll(module => module.Name == "Detector"))
                    {
                        icControl.MainControl.StopBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.Conductivity);
                    }

                    foreach (var configurationModule in icControl.ModulesDictionary.FindAll(module => module.Name == "VADetector"))
                    {
                        icControl.MainControl.StopBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.Current);
                        icControl.MainControl.StopBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.Charge);
                        icControl.MainControl.StopBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.AUC);
                    }

                    foreach (var configurationModule in icControl.ModulesDictionary.FindAll(module => module.Name == "Pump"))
                    {
                        // Pumps are stopped on the same Temperature channel that start used for
                        // them.
                        icControl.MainControl.StopBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.Temperature);
                    }

                    foreach (var configurationModule in icControl.ModulesDictionary.FindAll(module => module.Name == "ColumnHeater"))
                    {
                        this.icControl.MainControl.StopBufferingChannelData(configurationModule.DeviceID, configurationModule.Index, MeasurementType.Device);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception skips the remaining stop calls, but the trailing "end" entry is
                // still logged.
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Method to simulate the start gradient on the device when there is no gradient
        /// pump in the instrument.
        /// </summary>
        /// <param name="gradientDataTimeTable">The gradient data time table.</param>
        public void StartGradient(BindingList<GradientLine> gradientDataTimeTable)
        {
            Debug.Log(1, "start");

            // The event acts as a stop signal for the worker. It is reset before queuing so that a
            // stop request left over from an earlier gradient does not end this one at once.
            gradientResetEvent.Reset();
            // The work runs on a thread-pool thread, so this method returns, logging "end", before
            // any row has been replayed.
            ThreadPool.QueueUserWorkItem((state) =>
            {
                // The three changers start as zero-valued instances, so a first line without a
                // match holds zeros.
                GradientDataTimeTableChanger gradientDataTimeTableChanger = new GradientDataTimeTableChanger(0);
                GradientDataTimeTableChanger gradientDataTimeTableChangerPrevious = new GradientDataTimeTableChanger(0);
                GradientDataTimeTableChanger gradientDataTimeTableChangerNext = new GradientDataTimeTableChanger(0);
                var resultTableChanger = new Velvivel.IC.Method.DataTables.GradientChangerTable();

                try
                {
                    // The first pass builds a timed table of A–D values from the timetable lines;
                    // the second pass replays it.
                    for (int i = 0; i < gradientDataTimeTable.Count; i++)
                    {
                        // A null result means the line has no matching pump values and is handled
                        // as a hold of the previous values.
                        gradientDataTimeTableChanger = GradientDataTimeTableChanger.FindGradientPump(1, gradientDataTimeTable[i].Line);
                        if (gradientDataTimeTableChanger != null)
                        {
                            resultTableChanger.AddNewGradientChangerTableRow(gradientDataTimeTable[i].Time, gradientDataTimeTableChanger.A, gradientDataTimeTableChanger.B, gradientDataTimeTableChanger.C, gradientDataTimeTableChanger.D);
                            gradientDataTimeTableChangerPrevious = gradientDataTimeTableChanger;
                        }
                        else
                        {
                            // In case there is no gradient from X to Y we need to add these lines
                            var timeFrom = gradientDataTimeTable[i].Time;
                            // Example: a line from 2.0 to 5.0 min without a match adds rows at 2.0
                            // and 4.999, both with the previous A–D. This holds the composition
                            // over the span.
                            var timeTo = gradientDataTimeTable[i].TimeTo;
                            resultTableChanger.AddNewGradientChangerTableRow(timeFrom, gradientDataTimeTableChangerPrevious.A, gradientDataTimeTableChangerPrevious.B, gradientDataTimeTableChangerPrevious.C, gradientDataTimeTableChangerPrevious.D);
                            resultTableChanger.AddNewGradientChangerTableRow(timeTo - 0.001, gradientDataTimeTableChangerPrevious.A, gradientDataTimeTableChangerPrevious.B, gradientDataTimeTableChangerPrevious.C, gradientDataTimeTableChangerPrevious.D);
                            gradientDataTimeTableChanger = gradientDataTimeTableChangerPrevious;
                        }

                        var currentTimeTableRow = gradientDataTimeTable[i];
                        // For the last line, next equals current, so the gap below is 0 and the
                        // else branch is used.
                        var nextTimeTableRow = gradientDataTimeTable[i];
                        if (i + 1 < gradientDataTimeTable.Count)
                        {
                            nextTimeTableRow = gradientDataTimeTable[i + 1];
                        }

                        // The bound 120 / 60 is integer division and equals 2. For example, rows
                        // at 1.0 and 4.0 differ by 3 > 2, which adds a row at 1.01.
                        if (nextTimeTableRow.Time - currentTimeTableRow.Time > (120 / 60))
                        {
                            resultTableChanger.AddNewGradientChangerTableRow((currentTimeTableRow.Time + 0.01), gradientDataTimeTableChanger.A, gradientDataTimeTableChanger.B, gradientDataTimeTableChanger.C, gradientDataTimeTableChanger.D);
                        }
                        else
                        {
                            // Otherwise a row is added at the line's Time plus CommandDuration /
                            // 60, less 0.001.
                            resultTableChanger.AddNewGradientChangerTableRow(currentTimeTableRow.Time + (currentTimeTableRow.CommandDuration / 60) - 0.001, gradientDataTimeTableChanger.A, gradientDataTimeTableChanger.B, gradientDataTimeTableChanger.C, gradientDataTimeTableChanger.D);
                        }
                    }

                    gradientDataTimeTableChangerNext = gradientDataTimeTableChanger;
                    // A closing row is placed after the last added row, offset by the last line's
                    // CommandDuration / 60, and keeps the last composition. An empty timetable
                    // reaches index -1 here; the exception is caught below and nothing is
                    // replayed.
                    resultTableChanger.AddNewGradientChangerTableRow(resultTableChanger[resultTableChanger.Count - 1].Time + (gradientDataTimeTable[gradientDataTimeTable.Count - 1].CommandDuration / 60), gradientDataTimeTableChangerNext.A, gradientDataTimeTableChangerNext.B, gradientDataTimeTableChangerNext.C, gradientDataTimeTableChangerNext.D);

                    if (resultTableChanger != null && resultTableChanger.Count > 0)
                    {
                        for (int i = 0; i < resultTableChanger.Count; i++)
                        {
                            // if the gradient should stop, break
                            if (gradientResetEvent.WaitOne(0))
                            {
                                Debug.LogError(Debug.Errors, "Gradient interuption");
                                break;
                            }

                            // Each row's Time is taken as minutes from the start.
                            var timeMinutes = Convert.ToDouble(resultTableChanger[i].Time);
                            // The first row is measured from 0, so it waits its full Time before
                            // it is logged.
                            var previousMinutes = i > 0 ? Convert.ToDouble(resultTableChanger[i - 1].Time) : 0d;
                            // A row earlier than its predecessor, such as one added between two
                            // others, gives a negative gap. Math.Max turns it into no wait at all.
                            var timeSeconds = Math.Max(0d, (timeMinutes - previousMinutes) * 60);

                            // The wait uses the gap since the previous row's Time, converted from
                            // minutes to seconds. For example, rows at 1.0 and 1.5 wait 30 s
                            // before the positions for the second row are logged.
                            if (gradientResetEvent.WaitOne(TimeSpan.FromSeconds(timeSeconds)))
                            {
                                Debug.LogError(Debug.Errors, "Gradient interuption");
                                break;
                            }

                            var gradientDataTimeTableChangerPosition = new GradientDataTimeTableChanger(0);
                            var gradientDataTimeTableChangerPositionNext = new GradientDataTimeTableChanger(0);

                            // The position for A is looked up for this row and, if there is one,
                            // the next row.
                            gradientDataTimeTableChangerPosition = GradientDataTimeTableChanger.FindGradientPump(0, resultTableChanger[i].A);
                            if (i + 1 < resultTableChanger.Count)
                            {
                                gradientDataTimeTableChangerPositionNext = GradientDataTimeTableChanger.FindGradientPump(0, resultTableChanger[i + 1].A);
                                // If the next row lies more than 0.001 min later, this row's value
                                // is logged. Otherwise the next row's value is logged, since the
                                // two rows fall at effectively the same time.
                                if ((timeMinutes + 0.001) < resultTableChanger[i + 1].Time && gradientDataTimeTableChangerPosition != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position A =" + gradientDataTimeTableChangerPosition.A);
                                }
                                else if ((timeMinutes + 0.001) >= resultTableChanger[i + 1].Time && gradientDataTimeTableChangerPositionNext != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position A =" + gradientDataTimeTableChangerPositionNext.A);
                                }
                            }
                            else
                            {
                                // For the last row there is no next row, so only its own lookup
                                // can be logged.
                                if (timeMinutes < resultTableChanger.Count && gradientDataTimeTableChangerPosition != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position A =" + gradientDataTimeTableChangerPosition.A);
                                }
                            }

                            // B follows exactly the same current/next choice as A.
                            gradientDataTimeTableChangerPosition = GradientDataTimeTableChanger.FindGradientPump(0, resultTableChanger[i].B);
                            if (i + 1 < resultTableChanger.Count)
                            {
                                gradientDataTimeTableChangerPositionNext = GradientDataTimeTableChanger.FindGradientPump(0, resultTableChanger[i + 1].B);
                                if ((timeMinutes + 0.001) < resultTableChanger[i + 1].Time && gradientDataTimeTableChangerPosition != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position B =" + gradientDataTimeTableChangerPosition.B);
                                }
                                else if ((timeMinutes + 0.001) >= resultTableChanger[i + 1].Time && gradientDataTimeTableChangerPositionNext != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position B =" + gradientDataTimeTableChangerPositionNext.B);
                                }
                            }
                            else
                            {
                                if (timeMinutes < resultTableChanger.Count && gradientDataTimeTableChangerPosition != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position B =" + gradientDataTimeTableChangerPosition.B);
                                }
                            }

                            // C follows exactly the same current/next choice as A.
                            gradientDataTimeTableChangerPosition = GradientDataTimeTableChanger.FindGradientPump(0, resultTableChanger[i].C);
                            if (i + 1 < resultTableChanger.Count)
                            {
                                gradientDataTimeTableChangerPositionNext = GradientDataTimeTableChanger.FindGradientPump(0, resultTableChanger[i + 1].C);
                                if ((timeMinutes + 0.001) < resultTableChanger[i + 1].Time && gradientDataTimeTableChangerPosition != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position C =" + gradientDataTimeTableChangerPosition.C);
                                }
                                else if ((timeMinutes + 0.001) >= resultTableChanger[i + 1].Time && gradientDataTimeTableChangerPositionNext != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position C =" + gradientDataTimeTableChangerPositionNext.C);
                                }
                            }
                            else
                            {
                                if (timeMinutes < resultTableChanger.Count && gradientDataTimeTableChangerPosition != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position C =" + gradientDataTimeTableChangerPosition.C);
                                }
                            }

                            // D follows exactly the same current/next choice as A.
                            gradientDataTimeTableChangerPosition = GradientDataTimeTableChanger.FindGradientPump(0, resultTableChanger[i].D);
                            if (i + 1 < resultTableChanger.Count)
                            {
                                gradientDataTimeTableChangerPositionNext = GradientDataTimeTableChanger.FindGradientPump(0, resultTableChanger[i + 1].D);
                                if ((timeMinutes + 0.001) < resultTableChanger[i + 1].Time && gradientDataTimeTableChangerPosition != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position D =" + gradientDataTimeTableChangerPosition.D);
                                }
                                else if ((timeMinutes + 0.001) >= resultTableChanger[i + 1].Time && gradientDataTimeTableChangerPositionNext != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position D =" + gradientDataTimeTableChangerPositionNext.D);
                                }
                            }
                            else
                            {
                                if (timeMinutes < resultTableChanger.Count && gradientDataTimeTableChangerPosition != null)
                                {
                                    Debug.LogError(Debug.Errors, "Score position D =" + gradientDataTimeTableChangerPosition.D);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions on the worker are logged only; they never reach StartGradient's
                    // caller, which has already returned.
                    Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
                }
            });

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Enables you to start run on device.
        /// </summary>        
        public void StartRun()
        {
            Debug.Log(1, String.Format("DeviceNum={0}", DeviceNum));

            try
            {
                // The only run-start action is clearing StopDoseInGradient. Nothing is sent to the
                // device here.
                StopDoseInGradient = false;
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Write all column operating hours.
        /// </summary>
        public void WriteAllColumnOperatingHours()
        {
            // Four column slots are written, at indices 0–3, each with 0 as the first argument.
            for (int i = 0; i < 4; i++)
            {
                WriteColumnOperatingHours(0, i);
            }
        }

        /// <summary>
        /// Write all Column Max Pressures.
        /// </summary>
        public void WriteAllColumnMaxPressures()
        {
            // WritePumpMaxPressure is called for indices 0–3, each with 0 as the first argument.
            for (int i = 0; i < 4; i++)
            {
                WritePumpMaxPressure(0, i);
            }
        }
    }
}
