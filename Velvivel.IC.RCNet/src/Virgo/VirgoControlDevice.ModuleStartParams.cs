/*
 * Pushes a method's start parameters to the instrument one module at a time: column heater,
 * conductivity detectors, degassers, injectors, CO2 suppressors, MSM suppressors and peristaltic
 * pumps, and it also switches gradient pumps off and watches them come back to GO. Most
 * Set…StartParams methods skip a module whose index is not below the count of the method's
 * BaseDataObjectList. They then send commands through icControl.MainControl and report the outcome
 * through LogHelper and RaiseLogError, using an information code on success and a warning code on
 * failure. SetDeviceProperty is the shared property writer: it retries a failed write and requests
 * a read-back after a success. ReadyStateMonitor entries passed to ReadyMonitorAdd record which
 * property still has to reach which state. IsPartOfGradient parses the gradient pump configuration
 * once and caches it, holding a lock on configDataObject while it does so.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using Agilent.RapidControl.Types;
using Velvivel.IC.Control.ErrorResource;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method.Instruments;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Communication;
using static Velvivel.IC.RCNet.DeviceControl;
using InjectorPositionEnum = Velvivel.IC.RCNet.Alias.BaseDataObject.InjectorPositionEnum;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.Virgo.Gradient;
using Velvivel.IC.RCNet.Virgo.Method;
using Velvivel.IC.RCNet.Virgo.Regeneration;

namespace Velvivel.IC.RCNet.Virgo
{
    public partial class VirgoControlDevice : IDisposable
    {
        /// <summary>
        /// Switches off each gradient pump that the Gradient object defines. Pumps A and B are
        /// switched off whenever they are present, C only when NumberOfPumps is above 2, and D only
        /// when it is above 3. Each call goes through PumpOnOff, which is tagged as a
        /// method-start-parameter action.
        /// </summary>
        private void StopGradientPumps(Velvivel.IC.Method.Instruments.Modules.Gradient gradient)
        {
            Debug.Log(DebugCategory.Method, "start");
            try
            {
                // The gradient-wide flow, start-up time and pressure limits are read once and
                // passed unchanged to every PumpOnOff call, even though each call only switches a
                // pump off.
                var flow = gradient.Flow;
                var startUpTime = gradient.StartUpTime;
                var pMin = gradient.Pmin;
                var pMax = gradient.Pmax;
                if (gradient.PumpA != null)
                {
                    PumpOnOff(
                        LogExecutionType.MethodStartParameters,
                        gradient.PumpA.DeviceID,
                        gradient.PumpA.Index,
                        OnOff.Off,
                        flow,
                        startUpTime,
                        pMin,
                        pMax);
                }

                if (gradient.PumpB != null)
                {
                    PumpOnOff(
                        LogExecutionType.MethodStartParameters,
                        gradient.PumpB.DeviceID,
                        gradient.PumpB.Index,
                        OnOff.Off,
                        flow,
                        startUpTime,
                        pMin,
                        pMax);
                }

                // Pump C is looked at only for gradients with three or more pumps, so a PumpC
                // object on a two-pump gradient is left running.
                if (gradient.NumberOfPumps > 2)
                {
                    if (gradient.PumpC != null)
                    {
                        PumpOnOff(
                            LogExecutionType.MethodStartParameters,
                            gradient.PumpC.DeviceID,
                            gradient.PumpC.Index,
                            OnOff.Off,
                            flow,
                            startUpTime,
                            pMin,
                            pMax);
                    }

                    // This sits inside the NumberOfPumps > 2 branch, so pump D needs four or more
                    // pumps and a non-null PumpD. If PumpC is null, that does not stop D from
                    // being switched off.
                    if (gradient.NumberOfPumps > 3 && gradient.PumpD != null)
                    {
                        PumpOnOff(
                            LogExecutionType.MethodStartParameters,
                            gradient.PumpD.DeviceID,
                            gradient.PumpD.Index,
                            OnOff.Off,
                            flow,
                            startUpTime,
                            pMin,
                            pMax);
                    }
                }
            }
            catch (Exception e)
            {
                // If one PumpOnOff call throws, the pumps after it in the A, B, C, D order are
                // never switched off. The failure is escalated to the instrument-failed state.
                Debug.LogErrorFormat(DebugCategory.Method, "{0}", e);
                RaiseInstrumentFailed();
            }

            Debug.Log(DebugCategory.Method, "end");
        }

        /// <summary>
        /// Checks whether a gradient pump has reached PumpStateValue.GO. If it has not, the method
        /// registers a ReadyStateMonitor so that readiness is tracked until the pump state becomes
        /// GO. A null pump does nothing, and no delay happens in that case.
        /// </summary>
        private void AddGradientPumpReadyMonitor(Pump pump)
        {
            Debug.Log(DebugCategory.Method, "start");
            try
            {
                if (pump != null)
                {
                    // Blocks the calling thread for 500 ms before the pump state is read, so each
                    // non-null pump adds half a second to the caller.
                    Thread.Sleep(500);
                    var pumpState = GetIcProperty<PumpStateValue>(pump.Index, DeviceProperty.PumpState);
                    // No monitor is added for a pump that is already in GO. For any other state,
                    // the monitor stores the current state next to the desired GO value, both cast
                    // to int.
                    if (PumpStateValue.GO != pumpState)
                    {
                        var monitor = new ReadyStateMonitor
                        {
                            Index = pump.Index,
                            Id = DeviceProperty.PumpState,
                            DesiredState = (int)PumpStateValue.GO,
                            CurrentState = (int)pumpState,
                        };

                        ReadyMonitorAdd(monitor);
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions here are only logged. Unlike the Set…StartParams methods, this method
                // does not raise an instrument failure.
                Debug.LogErrorFormat(DebugCategory.Method, "{0}", e);
            }

            Debug.Log(DebugCategory.Method, "end");
        }

        /// <summary>
        /// Applies the thermostat settings to column heater 0. It optionally registers a readiness
        /// monitor for a stable temperature, switches the heater on or off, and writes the
        /// setpoint. It then logs one entry, with parameter lists that depend on whether the heater
        /// was switched on or off.
        /// </summary>
        private void SetColumnHeaterStartParams(MethodDataObject methodDataObject)
        {
            Debug.Log(DebugCategory.Method, "start");
            try
            {
                var onOff = methodDataObject.Thermostat.ColumnHeaterOn
                    ? OnOff.On
                    : OnOff.Off;
                // The monitor is only needed when the heater is switched on and the method asks to
                // wait for a stable temperature. It is registered before the on/off command is
                // sent, so its CurrentState is the tolerance read while the heater is still in its
                // previous state.
                if (OnOff.On == onOff &&
                    methodDataObject.Thermostat.ColumnHeaterWaitForStableTemp)
                {
                    var state =
                        GetIcProperty<ColumnHeaterToleranceValue>(
                            0,
                            DeviceProperty.ColumnHeaterTolerance);
                    var monitor = new ReadyStateMonitor
                    {
                        Index = 0,
                        Id = DeviceProperty.ColumnHeaterTolerance,
                        DesiredState =
                            (int)ColumnHeaterToleranceValue.STABLE,
                        CurrentState = (int)state,
                    };
                    ReadyMonitorAdd(monitor);
                }

                // The setpoint is written only when the on/off command returns Ok. A failed switch
                // therefore leaves the old setpoint, and the switch result alone decides the
                // logged state.
                ReturnState returnResult = icControl.MainControl.ColumnHeaterOnOff(0, 0, onOff);
                if (returnResult == ReturnState.Ok)
                {
                    // The temperature is written even when the heater is being switched off.
                    // SetDeviceProperty may try up to four times and raise an instrument failure
                    // before this method logs its own warning.
                    returnResult = SetDeviceProperty(
                        0,
                        DeviceProperty.ColumnHeaterTemperatureSet,
                        methodDataObject.Thermostat.ColumnHeaterTemp,
                        ItemValueType.Float);
                }

                // The default is success with an information code. A non-Ok result from the switch
                // or the setpoint write turns this into failed with a warning code.
                ExecutionState executionState = ExecutionState.succeeded;
                ELogErrorCodes eLogErrorCode = ELogErrorCodes.eLogInformationMessage;
                if (returnResult != ReturnState.Ok)
                {
                    executionState = ExecutionState.failed;
                    eLogErrorCode = ELogErrorCodes.eLogWarningMessage;
                }

                // When the heater is switched on, the entry carries the temperature (formatted
                // with the invariant culture, so the decimal point does not depend on locale) and
                // "Yes" or "No" for waiting. When it is switched off, both slots stay empty. The
                // device name always goes in the second-to-last slot.
                var logParameters =
                    onOff == OnOff.On
                        ? LogHelper.Instance.GetParamList(
                            null,
                            methodDataObject.Thermostat.ColumnHeaterTemp.ToString(CultureInfo.InvariantCulture),
                            methodDataObject.Thermostat.ColumnHeaterWaitForStableTemp ? "Yes" : "No",
                            "",
                            "",
                            "",
                            "",
                            "",
                            configDataObject.DeviceName,
                            "")
                        : LogHelper.Instance.GetParamList(
                            null,
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            "",
                            configDataObject.DeviceName,
                            "");
                // GetErrorMessage takes a second parameter list. Every method here fills it with
                // empty strings only.
                IList<IList<string>> emptyParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                string message = LogHelper.Instance.GetErrorMessage(
                    LogExecutionType.MethodStartParameters,
                    (onOff == OnOff.On)
                        ? LogActionType.ColumnHeaterOnParameters
                        : LogActionType.ColumnHeaterOffParameters,
                    executionState,
                    logParameters,
                    emptyParameters);
                // RaiseLogError is called for success and failure alike. Success goes with eLogInformationMessage,
                // failure with eLogWarningMessage.
                RaiseLogError(eLogErrorCode, message, message, false);
                // A failure also goes to the debug log, so it is recorded in both the instrument
                // log and the method debug category.
                if (executionState == ExecutionState.failed)
                {
                    Debug.LogError(DebugCategory.Method, message);
                }

            }
            catch (Exception e)
            {
                // Only the exception message is logged here, not the full exception, and then the
                // instrument-failed event is raised.
                Debug.LogError(DebugCategory.Method, e.Message);
                RaiseInstrumentFailed();
            }

            Debug.Log(DebugCategory.Method, "end");
        }

        /// <summary>
        /// Writes the temperature coefficient for one conductivity detector and logs the
        /// coefficient together with the polarity sign.
        /// </summary>
        private void SetConductivityDetectorStartParams(
            MethodDataObject methodDataObject,
            InstrumentDetector conductivityDetector)
        {
            Debug.Log(DebugCategory.Method, String.Empty);
            try
            {
                // The detector index is checked against BaseDataObjectList, not against the
                // ConductivityDetectors list that is read below. If that list is shorter, the
                // indexer throws, and the catch block reports an instrument failure.
                if (methodDataObject.BaseDataObjectList.Count <= conductivityDetector.Index)
                {
                    return;
                }
                // The coefficient is scaled by ten and sent as an integer. Convert.ToInt32 rounds
                // to the nearest value and sends a midpoint to the even neighbour, so 1.9 becomes
                // 19 and 0.25 (2.5 after scaling) becomes 2.
                var tempCoefficients = Convert.ToInt32(
                    methodDataObject.ConductivityDetectors[conductivityDetector.Index]
                        .ConductivityDetectorTempCoefficient * 10d);

                // This write calls MainControl directly, not SetDeviceProperty. It is tried once
                // and no read-back is requested.
                ReturnState returnResult = icControl.MainControl.SetPropertyValue(
                    0,
                    conductivityDetector.Index,
                    DeviceProperty.ConductivityDetectorTemperatureCoefficient,
                    tempCoefficients,
                    ItemValueType.Integer);

                ExecutionState executionState = ExecutionState.succeeded;
                ELogErrorCodes eLogErrorCode = ELogErrorCodes.eLogInformationMessage;
                if (returnResult != ReturnState.Ok)
                {
                    executionState = ExecutionState.failed;
                    eLogErrorCode = ELogErrorCodes.eLogWarningMessage;
                }
                // The log shows the 1-based detector number (index 0 is logged as "1") and the
                // unscaled coefficient in the invariant culture. A Polarity of 0 is shown as "+"
                // and any other value as "-".
                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                    null,
                    (conductivityDetector.Index + 1).ToString(),
                    methodDataObject.ConductivityDetectors[conductivityDetector.Index].ConductivityDetectorTempCoefficient.ToString(
                        CultureInfo.InvariantCulture),
                    methodDataObject.ConductivityDetectors[conductivityDetector.Index].Polarity
                    == 0 ? "+" : "-",
                    "",
                    "",
                    "",
                    "",
                    configDataObject.DeviceName,
                    "");
                IList<IList<string>> emptyParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                string message = LogHelper.Instance.GetErrorMessage(
                    LogExecutionType.MethodStartParameters,
                    LogActionType.MethodConductivityDetector,
                    executionState,
                    paramList,
                    emptyParameters);
                RaiseLogError(eLogErrorCode, message, message, false);
                if (executionState == ExecutionState.failed)
                {
                    Debug.LogError(DebugCategory.Method, message);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(DebugCategory.Method, e.Message);
                // Unlike the column heater method, the conductivity path writes no "end" debug
                // entry, on success or on failure.
                RaiseInstrumentFailed();
                return;
            }
        }

        /// <summary>
        /// Switches one degasser on or off as the method's Degassers entry says, then logs the
        /// 1-based degasser number with "on" or "off".
        /// </summary>
        private void SetDegasserStartParams(
            MethodDataObject methodDataObject,
            InstrumentsInstrumentModulesModule degasser)
        {
            Debug.Log(DebugCategory.Method, String.Empty);
            try
            {
                // The bounds check uses BaseDataObjectList. The Degassers list indexed below can
                // still throw, and the catch block turns that into an instrument failure.
                if (methodDataObject.BaseDataObjectList.Count <= degasser.Index)
                {
                    return;
                }
                var onOff = methodDataObject.Degassers[degasser.Index].DegasserOn
                                ? OnOff.On
                                : OnOff.Off;
                // This is a single direct command with no retry. Its ReturnState alone decides
                // between the information and warning log codes.
                ReturnState returnResult = icControl.MainControl.DegasserOnOff(0, degasser.Index, onOff);

                ExecutionState executionState = ExecutionState.succeeded;
                ELogErrorCodes eLogErrorCode = ELogErrorCodes.eLogInformationMessage;
                if (returnResult != ReturnState.Ok)
                {
                    executionState = ExecutionState.failed;
                    eLogErrorCode = ELogErrorCodes.eLogWarningMessage;
                }

                // The 1-based module number goes in the first slot and the state word in the
                // second. The remaining slots stay empty apart from the device name.
                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                    null,
                    (degasser.Index + 1).ToString(),
                    onOff == OnOff.On ? "on" : "off",
                    "",
                    "",
                    "",
                    "",
                    "",
                    configDataObject.DeviceName,
                    "");
                IList<IList<string>> emptyParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                string message = LogHelper.Instance.GetErrorMessage(
                    LogExecutionType.MethodStartParameters,
                    LogActionType.MethodDegasserOnOff,
                    executionState,
                    paramList,
                    emptyParameters);
                RaiseLogError(eLogErrorCode, message, message, false);
                if (executionState == ExecutionState.failed)
                {
                    Debug.LogError(DebugCategory.Method, message);
                }

            }
            catch (Exception e)
            {
                Debug.LogError(DebugCategory.Method, e.Message);
                RaiseInstrumentFailed();
            }
        }

        /// <summary>
        /// Writes one property on device 0 at the given module index. A write that does not return
        /// Ok is tried again, up to four attempts in all. After the first Ok, a read-back of the
        /// same property is requested. The result of the last attempt is returned.
        /// </summary>
        private ReturnState SetDeviceProperty(
            int index,
            DeviceProperty property,
            object value,
            ItemValueType valueType)
        {
            Debug.Log(DebugCategory.Method, "start");
            // If icControl or MainControl is null, no attempt is made, and the caller receives
            // CommunicationError.
            ReturnState returnResult = ReturnState.CommunicationError;
            try
            {
                if (icControl?.MainControl != null)
                {
                    int retry = 0;
                    bool succeeded = false;
                    // Each failed attempt writes an error debug line with the property, index,
                    // value type, value and result, so the log shows every failure.
                    while (true)
                    {
                        returnResult = icControl.MainControl.SetPropertyValue(0, index, property, value, valueType);
                        var log = $"{property}[{index}] ({valueType}) = {value} : {returnResult}";
                        if (ReturnState.Ok == returnResult)
                        {
                            succeeded = true;
                            break;
                        }

                        Debug.LogError(DebugCategory.Method, log);
                        // retry counts the retries done so far. Attempts run with retry at 0, 1, 2
                        // and 3, so the fourth failure logs "Max retry exceeded (3)" and raises
                        // the instrument-failed state.
                        if (retry < 3)
                        {
                            retry++;
                            continue;
                        }

                        Debug.LogErrorFormat(DebugCategory.Method, "Max retry exceeded ({0})", retry);
                        RaiseInstrumentFailed();
                        break;
                    }

                    if (succeeded)
                    {
                        // The read-back request is made only after a successful write and is sent
                        // to this instrument's ID. When the retries run out, nothing is requested.
                        RequestPropertyValue(icControl.InstrumentID, 0, index, property);
                    }

                    Debug.LogFormat(DebugCategory.Method, "{0} = {1} : {2}", property, value, returnResult);
                }
            }
            catch (Exception e)
            {
                // An exception is logged with its full text and not escalated. The method then
                // returns whatever returnResult held at that point, which can be
                // CommunicationError or the last non-Ok result.
                Debug.LogErrorFormat(DebugCategory.Method, "{0}", e);
            }

            Debug.Log(DebugCategory.Method, "end");
            return returnResult;
        }

        /// <summary>
        /// Moves one injector to the Inject or Fill position that the method stores, passing the
        /// total injector count to the injector helpers. It then logs the position with the 1-based
        /// injector number. This method has no try/catch, so exceptions reach the caller.
        /// </summary>
        private void SetInjectorStartParams(
            MethodDataObject methodDataObject,
            InstrumentsInstrumentModulesModule injector,
            int injectorsCount)
        {
            // The bounds check uses BaseDataObjectList. If the Injectors list is shorter, the
            // indexer exception propagates, because nothing here catches it.
            if (methodDataObject.BaseDataObjectList.Count <= injector.Index)
            {
                return;
            }

            ExecutionState executionState;
            string position;
            // The stored position is cast to the enum. Any value other than Inject or Fill matches
            // no case, so no command is sent and nothing is logged.
            switch ((InjectorPositionEnum)methodDataObject.Injectors[injector.Index].InjectorPosition)
            {
                case InjectorPositionEnum.Inject:
                    // The injector helper's ReturnState is reduced straight to succeeded or
                    // failed. The raw result is not kept.
                    executionState =
                        InjectorInject(injectorsCount, 0, injector.Index) == ReturnState.Ok
                            ? ExecutionState.succeeded
                            : ExecutionState.failed;
                    position = "Inject";
                    IList<IList<string>> paramListInject =
                        LogHelper.Instance.GetParamList(
                            null,
                            (injector.Index + 1).ToString(),
                            position,
                            "",
                            "",
                            "",
                            "",
                            "",
                            configDataObject.DeviceName,
                            "");
                    IList<IList<string>> emptyParametersInject =
                        LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string messageInject = LogHelper.Instance.GetErrorMessage(
                        LogExecutionType.MethodStartParameters,
                        LogActionType.InjectorSwitch,
                        executionState,
                        paramListInject,
                        emptyParametersInject);
                    // The log code is always eLogInformationMessage here. Failure shows up only through
                    // executionState inside the message, and there is no debug error entry.
                    RaiseLogError(ELogErrorCodes.eLogInformationMessage, messageInject, messageInject, false);
                    break;

                case InjectorPositionEnum.Fill:
                    executionState =
                        InjectorFill(injectorsCount, 0, injector.Index) == ReturnState.Ok
                            ? ExecutionState.succeeded
                            : ExecutionState.failed;
                    position = "Fill";
                    IList<IList<string>> paramListFill =
                        LogHelper.Instance.GetParamList(
                            null,
                            (injector.Index + 1).ToString(),
                            position,
                            "",
                            "",
                            "",
                            "",
                            "",
                            configDataObject.DeviceName,
                            "");
                    IList<IList<string>> emptyParametersFill =
                        LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string messageFill = LogHelper.Instance.GetErrorMessage(
                        LogExecutionType.MethodStartParameters,
                        LogActionType.InjectorSwitch,
                        executionState,
                        paramListFill,
                        emptyParametersFill);
                    // As in the Inject branch, a Fill failure still uses the information code and
                    // writes no debug error line.
                    RaiseLogError(ELogErrorCodes.eLogInformationMessage, messageFill, messageFill, false);
                    break;
            }
        }

        /// <summary>
        /// Switches one CO2 suppressor on or off as the method's Co2Suppressors entry says, then
        /// logs the 1-based module number with "on" or "off", in the same pattern as the degasser.
        /// </summary>
        private void SetMcsStartParams(
            MethodDataObject methodDataObject,
            InstrumentsInstrumentModulesModule mcs)
        {
            Debug.Log(DebugCategory.Method, String.Empty);
            try
            {
                // The check uses BaseDataObjectList, while the Co2Suppressors indexer below can
                // throw. That exception is reported as an instrument failure.
                if (methodDataObject.BaseDataObjectList.Count <= mcs.Index)
                {
                    return;
                }
                var onOff = methodDataObject.Co2Suppressors[mcs.Index].MCSOn
                                ? OnOff.On
                                : OnOff.Off;
                // This is a single MCSOnOff command on device 0 with no retry and no read-back.
                ReturnState returnResult = icControl.MainControl.MCSOnOff(0, mcs.Index, onOff);

                ExecutionState executionState = ExecutionState.succeeded;
                ELogErrorCodes eLogErrorCode = ELogErrorCodes.eLogInformationMessage;
                if (returnResult != ReturnState.Ok)
                {
                    executionState = ExecutionState.failed;
                    eLogErrorCode = ELogErrorCodes.eLogWarningMessage;
                }

                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                    null,
                    (mcs.Index + 1).ToString(),
                    onOff == OnOff.On ? "on" : "off",
                    "",
                    "",
                    "",
                    "",
                    "",
                    configDataObject.DeviceName,
                    "");
                IList<IList<string>> emptyParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                string message = LogHelper.Instance.GetErrorMessage(
                    LogExecutionType.MethodStartParameters,
                    LogActionType.MethodMcsOnOff,
                    executionState,
                    paramList,
                    emptyParameters);
                RaiseLogError(eLogErrorCode, message, message, false);
                if (executionState == ExecutionState.failed)
                {
                    Debug.LogError(DebugCategory.Method, message);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(DebugCategory.Method, e.Message);
                RaiseInstrumentFailed();
                return;
            }
        }

        /// <summary>
        /// Sends the auto-step on/off state stored in msmDictionary back to each MSM, with the
        /// dictionary key as the module index. Failures are only written to the debug log, and the
        /// instrument-failed state is never raised.
        /// </summary>
        private void SetMsmPreviousState()
        {
            Debug.Log(DebugCategory.Method, String.Empty);
            try
            {
                // A null dictionary means nothing was stored, which is logged as idle. An empty
                // dictionary sends no commands and logs nothing.
                if (msmDictionary != null)
                {
                    foreach (KeyValuePair<int, bool> msm in msmDictionary)
                    {
                        var onOff = msm.Value ? OnOff.On : OnOff.Off;
                        // MainControl is checked for each entry. Entries are skipped with no log
                        // while it is null, and the loop continues with the rest.
                        if (icControl?.MainControl != null)
                        {
                            Debug.Log(DebugCategory.Method, $"{nameof(icControl.MainControl.MSMAutoStep)}(msm.Key={msm.Key}, {nameof(onOff)}={onOff})");
                            // The null-conditional makes returnResult nullable. A null result
                            // would also count as not Ok, but the check above already requires
                            // MainControl.
                            var returnResult = icControl?.MainControl.MSMAutoStep(0, msm.Key, onOff);
                            if (returnResult != ReturnState.Ok)
                            {
                                Debug.LogError(
                                    DebugCategory.Method,
                                    $"AutoStepOn ({onOff}, {onOff.ToString()}) : {returnResult}");
                            }
                        }
                    }
                }
                else
                {
                    Debug.Log(DebugCategory.Method, "No MSM (idle)");
                }
            }
            catch (Exception e)
            {
                // An exception ends the loop, so the entries after it keep whatever auto-step
                // state they had. The exception message is only logged.
                Debug.LogError(DebugCategory.Method, e.Message);
                return;
            }
        }

        /// <summary>
        /// Applies one MSM suppressor's settings: the auto-step switch (only in upload-only mode),
        /// the step time, and an optional regeneration dosing program. It logs a separate warning
        /// when the step time or regeneration fails, then writes a summary entry.
        /// </summary>
        private void SetMsmStartParams(
            MethodDataObject methodDataObject,
            InstrumentsInstrumentModulesModule msm,
            bool uploadMethodOnly)
        {
            Debug.Log(DebugCategory.Method, String.Empty);
            try
            {
                if (methodDataObject.BaseDataObjectList.Count <= msm.Index)
                {
                    return;
                }
                // The auto-step flag is computed every time but is sent only when uploadMethodOnly
                // is set. Otherwise it appears only in the summary log.
                OnOff auto = methodDataObject.Suppressors[msm.Index].MSMAutoStep
                                 ? OnOff.On
                                 : OnOff.Off;

                // The interval is in minutes and is converted to whole seconds, with the cast
                // dropping any fraction. An interval of 2 gives 120.
                int secondsCount =
                    (int)TimeSpan.FromMinutes(methodDataObject.Suppressors[msm.Index].MSMAutoStepInterval).TotalSeconds;

                Msm regenerationMsm = null;
                // If Regeneration, RegenerationData or MsmModules is null, the lifted comparison
                // is false, so there is no regeneration entry. Otherwise this MSM's entry is
                // cloned, so the dosing call works on a copy.
                if (methodDataObject.Regeneration?.RegenerationData?.MsmModules?.Count > msm.Index)
                {
                    var regenerationData = methodDataObject.Regeneration?.RegenerationData;
                    regenerationMsm = regenerationData == null
                        ? null
                        : Misc.Clone<Msm>(regenerationData.MsmModules[msm.Index]);
                }

                // The auto-step command is a single attempt. A failure is written only to the
                // debug log and does not change the logged execution state.
                if (uploadMethodOnly)
                {
                    Debug.Log(DebugCategory.Method, $"{nameof(icControl.MainControl.MSMAutoStep)}(msm.Index={msm.Index}, onOff={auto})");
                    var returnResult = icControl.MainControl.MSMAutoStep(0, msm.Index, auto);
                    if (returnResult != ReturnState.Ok)
                    {
                        Debug.LogError(DebugCategory.Method, $"MSMAutoStep ({auto}) : {returnResult}");
                    }
                }

                // The step time goes through SetDeviceProperty, so it gets retries and a
                // read-back. A write that fails every attempt raises the instrument failure before
                // the logging below.
                ReturnState returnStateTime = SetDeviceProperty(
                    msm.Index,
                    DeviceProperty.MSMStepTimeSet,
                    secondsCount,
                    ItemValueType.Integer);
                // When a dosing device is configured and at least one solution is active, the
                // dosing program's result replaces the step-time result. From that point only the
                // regeneration outcome decides what is logged as failed.
                if (regenerationMsm?.DosingDevice != null)
                {
                    if (regenerationMsm.Solution1Active || regenerationMsm.Solution2Active)
                    {
                        returnStateTime = icControl.MainControl.DosinoRegenerationProgram(regenerationMsm);
                    }
                }
                // On failure, a dedicated regeneration-time warning with the step time in seconds
                // is logged. The summary below then adds a second warning, so one failure produces
                // two log entries.
                if (returnStateTime != ReturnState.Ok)
                {
                    IList<IList<string>> paramListTime = LogHelper.Instance.GetParamList(
                        null,
                        (msm.Index + 1).ToString(),
                        secondsCount.ToString(),
                        "",
                        "",
                        "",
                        "",
                        "",
                        configDataObject.DeviceName,
                        "");
                    IList<IList<string>> emptyParametersTime = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string messageTime = LogHelper.Instance.GetErrorMessage(
                        LogExecutionType.MethodStartParameters,
                        LogActionType.MSMRegenerationTime,
                        ExecutionState.failed,
                        paramListTime,
                        emptyParametersTime);
                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, messageTime, messageTime, false);
                    Debug.LogError(DebugCategory.Method, messageTime);
                }

                ExecutionState executionState = ExecutionState.succeeded;
                ELogErrorCodes eLogErrorCode = ELogErrorCodes.eLogInformationMessage;
                if (returnStateTime != ReturnState.Ok)
                {
                    executionState = ExecutionState.failed;
                    eLogErrorCode = ELogErrorCodes.eLogWarningMessage;
                }

                // The summary shows the interval in minutes, as stored in the method and formatted
                // with the current culture, unlike the seconds value sent to the device.
                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                    null,
                    (msm.Index + 1).ToString(),
                    methodDataObject.Suppressors[msm.Index].MSMAutoStepInterval.ToString(),                    
                    auto == OnOff.On ? "on" : "off",
                    "",
                    "",
                    "",
                    "",
                    configDataObject.DeviceName,
                    "");
                IList<IList<string>> emptyParameters = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                string message = LogHelper.Instance.GetErrorMessage(
                    LogExecutionType.MethodStartParameters,
                    LogActionType.MethodMsm,
                    executionState,
                    paramList,
                    emptyParameters);
                RaiseLogError(eLogErrorCode, message, message, false);
                if (executionState == ExecutionState.failed)
                {
                    Debug.LogError(DebugCategory.Method, message);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(DebugCategory.Method, e.Message);
                RaiseInstrumentFailed();
                return;
            }
        }

        /// <summary>
        /// Sends one peristaltic pump's rate and on/off state as a single direct command, choosing
        /// the command name from the on/off state. The sending and its logging are handed to
        /// SetPeristalticPumpParams.
        /// </summary>
        private void SetPeristalticPumpStartParams(
            MethodDataObject methodDataObject,
            InstrumentsInstrumentModulesModule peristalticPump)
        {
            Debug.Log(DebugCategory.Method, String.Empty);
            try
            {
                // The check uses BaseDataObjectList. An out-of-range PeristalticPumps index throws
                // and is reported as an instrument failure.
                if (methodDataObject.BaseDataObjectList.Count <= peristalticPump.Index)
                {
                    return;
                }
                var onOff = methodDataObject.PeristalticPumps[peristalticPump.Index].PerPumpOn
                                ? OnOff.On
                                : OnOff.Off;
                int pumpRate = methodDataObject.PeristalticPumps[peristalticPump.Index].PerPumpRate;
                // The rate is included even when the pump is being switched off. Each parameter is
                // keyed by its VirgoDevicePropertySet id cast to int, with the rate as an integer
                // value and the switch as an enum value.
                var commandParams = new List<CommandParam>
                {
                    new CommandParam(
                        (int)VirgoDevicePropertySet.PeristalticPumpRate,
                        pumpRate,
                        CommandParam.ParamValueType.Integer),
                    new CommandParam(
                        (int)VirgoDevicePropertySet.PeristalticPumpOnOff,
                        onOff,
                        CommandParam.ParamValueType.Enum)
                };
                // The command name is the only place the on/off choice shows outside the
                // parameters. It is "SetPeristalticPumpOn" for On and "SetPeristalticPumpOff"
                // otherwise.
                string command = "SetPeristalticPumpOff";
                if (onOff == OnOff.On)
                {
                    command = "SetPeristalticPumpOn";
                }
                // The command targets device 0 and the pump's module index.
                var peristalticPumpCommand = new DirectCommand(
                    new Guid(),
                    command,
                    0,
                    peristalticPump.Index,
                    commandParams);
                // SetPeristalticPumpParams receives the method-start-parameters execution type,
                // which tags how its result is logged.
                SetPeristalticPumpParams(LogExecutionType.MethodStartParameters, peristalticPumpCommand);
            }
            catch (Exception e)
            {
                Debug.LogError(DebugCategory.Method, e.Message);
                RaiseInstrumentFailed();
                return;
            }
        }

        /// <summary>
        /// Returns true only when the cached gradient configuration contains a non-null pump with
        /// this index that is flagged as part of the gradient. A missing configuration, missing
        /// gradient XML or no match gives false.
        /// </summary>
        private bool IsPartOfGradient(int index)
        {
            if (configDataObject == null)
            {
                return false;
            }

            // Locking configDataObject keeps threads from parsing the gradient XML at the same
            // time and from reading GradientPumpObject while it is being set.
            lock (configDataObject)
            {
                // The gradient XML is parsed only while nothing is cached yet. After the first
                // successful parse, later changes to configDataObject.Instrument.GradientPump are
                // not picked up here.
                if (GradientPumpObject == null && !string.IsNullOrEmpty(configDataObject.Instrument.GradientPump))
                {
                    GradientPumpObject = GradientPumpData.FromXml(configDataObject.Instrument.GradientPump);
                }

                // With empty XML, or a parse that yields null, nothing is cached. Each later call
                // then tries to parse again and returns false.
                if (GradientPumpObject == null)
                {
                    return false;
                }

                // Pumps are matched by Index. Null entries, and pumps not flagged as part of the
                // gradient, never match, even if their index is equal.
                foreach (Pump pump in GradientPumpObject.Gradient.AllPumps)
                {
                    if (pump != null && pump.IsPartOfGradient && pump.Index == index)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
