/*
 * Turns the sample processor's state and status notifications into error states, log messages and
 * forwarded status events, and runs the Dosino steps of time programs and direct commands. When a
 * state notification reports a failure, its description is parsed by ParseErrorCode as a
 * dash-separated code, and that code chooses which log message is raised. GetInitialDeviceStatus
 * runs once after initialization and requests module, Dosino and remote box properties. It records
 * the last property it asked for in mStatusRequest before calling Wait(10000). The time-program
 * Dosino steps first resolve the volume through SetVolume where needed, then lock the resource,
 * call the device, report the result and unlock in a finally block. The direct-command overloads
 * skip the volume and locking steps.
 */
using IC.SampleCenter;
using log4net;
using Velvivel.IC.Configuration;
using Velvivel.IC.Lumen;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs;
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.Control;
using Velvivel.IC.EluentProductionModule;
using Velvivel.IC.Method;
using Velvivel.IC.OEMInterface;

namespace Velvivel.IC.RCNet.Flamingo
{
    public partial class ControlIF : IRCControlAutosampler, IRCControlDeviceControl, IRCControlPreSequencePhase,
        IRCControlPostSequencePhase, IRCControlExtendRun,
        IRCControlPretreatUpload, IRCControlMethodUpload,
        IRCControlBasicStates, IRCControlBasicStateInfoEvents, IRCControlInjectionInfo, IRCResourcesProvider,
        IRCControlDeviceGroupRuntime,
        IRCAutoConfigControlIF, IRCPostAutoConfigIF,
        IRCControlIFSampleExtension, ICustomEvents, ICustomControl, IRCControlAnalyticalResults
    {
        #region LogError/StateChanges

        /// <summary>
        /// Handles the StateChangedEvent from RCDevice and raises corresponding RP and log error events
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The arguments of the event</param>
        private void FlamingoDevice_StateChangedEvent(object sender, RunTimeEventsArgs.StateNotificationEventArgs e)
        {
            // Every notification is logged with its status and description, including the ones the
            // switch below ignores.
            Debug.Log(LogLevels.Always, string.Format("e.Status={0}, e.Description={1}", e.Status, e.Description));
            // Only FAILED does any work. The other listed statuses are ignored on purpose, and any
            // other value throws ArgumentOutOfRangeException, so a new _InstrStatus member needs
            // its own case here.
            switch (e.Status)
            {
                case _InstrStatus.InstrStatus_FAILED:
                    // The error state is raised before the description is parsed, so it is set
                    // even when parsing fails or the code is not one of the special cases.
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    // These are the defaults: a general error whose first parameter is the raw
                    // description. They are used when parsing fails and for every group or code
                    // not mapped below.
                    var actionType = LogActionType.SampleProcessorGeneralError;
                    var param = LogHelper.Instance.GetParamList(null, e.Description, "", "", "", "", "", "", "", "");
                    // The description is expected as "group-code-severity-index". For example,
                    // "6-4-2-0" gives group 6 and code 4 and selects the crash branch. Severity
                    // and index are parsed but not used here.
                    if (ParseErrorCode(e.Description, out var group, out var code, out var severity, out var index,
                            out var parseError))
                    {
                        // Only group 6 is mapped to specific messages. For every other group the
                        // general error with the raw description is kept.
                        if (group == 6)
                        {
                            switch (code)
                            {
                                // The parameters are replaced with empty ones, so the specific
                                // message carries no raw description.
                                case 1: //Rack has no data: you need to change the timeprogram
                                    actionType = LogActionType.SampleProcessorRackDataMissing;
                                    param = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                                    break;
                                case 4: //Rack crashed
                                    actionType = LogActionType.SampleProcessorCrashed;
                                    // After a crash, rackIsInitialized is reset, so it no longer
                                    // reports the rack as initialized until it is set again.
                                    rackIsInitialized.Reset();
                                    param = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // The general message with the raw description is still built and raised
                        // below, so a failure is never dropped just because its code could not be
                        // parsed.
                        Debug.LogError(LogLevels.Always, "ParseErrorCode failed. parseError=" + parseError);
                    }

                    // The execution parameters are always empty; only the action parameters chosen
                    // above change the text.
                    var param1 = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var msg = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, actionType,
                        ExecutionState.failed, param, param1);
                    // A failed state is reported with the warning code, and the same text is used
                    // for both message arguments.
                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, msg, msg, false);
                    break;
                case _InstrStatus.InstrStatus_NOTFOUND:
                case _InstrStatus.InstrStatus_INITIALIZING:
                case _InstrStatus.InstrStatus_IDLE:
                case _InstrStatus.InstrStatus_READYTOTRIGGER:
                case _InstrStatus.InstrStatus_BUSY:
                case _InstrStatus.InstrStatus_RUNNING:
                case _InstrStatus.InstrStatus_INDIAG:
                case _InstrStatus.InstrStatus_TERMINATED:
                case _InstrStatus.InstrStatus_UNKNOWN:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        
        /// <summary>
        /// Returns true only when the first four dash-separated parts all parse as integers; any
        /// parts after the fourth are ignored. On failure, parseError names the first field that
        /// failed. Fields parsed before that keep their values, and the failed field is left at 0
        /// by int.TryParse. For example, "6-x-1-0" gives group 6, code 0 and "Code is not a valid
        /// integer value". Exceptions are caught, and their message is returned in parseError.
        /// </summary>
        internal static bool ParseErrorCode(string errorCode, out int group, out int code, out int severity,
            out int index, out string parseError)
        {
            var ret = false;
            // All out values are reset first, so every return path leaves them defined even when
            // parsing stops early.
            group = code = severity = index = 0;
            parseError = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(errorCode))
                {
                    // The separator is the dash character. A leading minus sign therefore yields
                    // an empty first part: "-1-2-3-4" splits into five parts, and group parsing
                    // fails on "".
                    var split = errorCode.Split(System.Convert.ToChar("-"));
                    // Fewer than four parts, as in "6-4-2", fails with the format message before
                    // any field is parsed.
                    if (split.Length >= 4)
                    {
                        // Each field is parsed only if the one before it succeeded. int.TryParse
                        // uses the current culture and allows surrounding whitespace and a sign.
                        if (int.TryParse(split[0], out group))
                        {
                            if (int.TryParse(split[1], out code))
                            {
                                if (int.TryParse(split[2], out severity))
                                {
                                    if (int.TryParse(split[3], out index))
                                    {
                                        ret = true;
                                    }
                                    else
                                    {
                                        parseError = "Index is not a valid integer value";
                                        Debug.Log(LogLevels.Always, parseError);
                                    }
                                }
                                else
                                {
                                    parseError = "Severity is not a valid integer value";
                                    Debug.Log(LogLevels.Always, parseError);
                                }
                            }
                            else
                            {
                                parseError = "Code is not a valid integer value";
                                Debug.Log(LogLevels.Always, parseError);
                            }
                        }
                        else
                        {
                            parseError = "Group is not a valid integer value";
                            Debug.Log(LogLevels.Always, parseError);
                        }
                    }
                    else
                    {
                        parseError = "Input string is not in a correct format";
                        Debug.Log(LogLevels.Always, parseError);
                    }
                }
                else
                {
                    // Both null and "" end up here.
                    parseError = "Input string is empty";
                    Debug.Log(LogLevels.Always, parseError);
                }
            }
            catch (Exception e)
            {
                // Any exception on the way is turned into a false result carrying the exception
                // message, so callers only need to check the return value.
                parseError = e.Message;
                Debug.LogErrorFormat(LogLevels.Always, parseError);
            }

            return ret;
        }

        /// <summary>
        ///     Fowards the current status to RC
        /// </summary>
        /// <param name="sender">The sender of the event</param>
        /// <param name="e">The status arguments to send</param>
        private void FlamingoDevice_StatusChanged(object sender, SpStatusChangedEventArgs e)
        {
            // The status data is updated locally before the event is forwarded, so both steps see
            // the same arguments in this order.
            UpdateStatusData(e);
            RaiseStatusChanged(e);
        }

        private void FlamingoDevice_ManualControlStatusChanged(object sender, SpStatusChangedEventArgs e)
        {
            // Only RackInitialize is handled, and every other property is ignored. The cast to
            // bool throws if the value is not a boolean, and e.Index must be a valid position or
            // key in manualControlExecutedList.
            switch (e.SPProperty)
            {
                case SPProperty.RackInitialize:
                    manualControlExecutedList[e.Index] = (bool)e.Value;
                    break;
            }
        }

        #endregion

        #region Private helpers

        /// <summary>
        ///     It will set the initial device status
        /// </summary>
        private void GetInitialDeviceStatus()
        {
            Debug.Log(LogLevels.Always, string.Empty);
            // The method runs at most once per initialization: it returns unless Initialized is
            // true and StatusInitialized is still false, and it sets StatusInitialized at the end.
            if (!Initialized || StatusInitialized)
                return;
            var moduleList = staticInstrumentConfiguration.Modules.Module;
            // tempRequestObject records which property was requested last; each block below
            // overwrites it with its own last request.
            var tempRequestObject = new Helper.StatusRequest();
            if (moduleList != null && moduleList.Count > 0)
            {
                // GetModuleStatus requests ArmPosition last, which is why the marker is set to
                // ArmPosition at index 0 with an Unknown Dosino property.
                GetModuleStatus();
                tempRequestObject.DosinoProperty = DosinoPropertyEnum.Unknown;
                tempRequestObject.Index = 0;
                tempRequestObject.SPProperty = SPProperty.ArmPosition;
            }

            // MSB devices are queried only when the static configuration allows at least one MSB
            // and the config object has an instrument.
            if (staticInstrumentConfiguration.MaxMsb > 0)
            {
                if (ConfigDataObject?.Instrument != null)
                {

                    // Each type "800" device gets five Dosino property requests. SerialNumber is
                    // the last of them, so the marker points at that device's SerialNumber, with
                    // SPProperty set to Unknown to mark it as a Dosino request.
                    var msbDeviceList800 =
                        ConfigDataObject.Instrument.MsbDevices.FindAll(device => device.Type == "800");
                    foreach (var device in msbDeviceList800)
                    {
                        RequestDosinoPropertyValue(device.Index, DosinoPropertyEnum.CylinderVolume);
                        RequestDosinoPropertyValue(device.Index, DosinoPropertyEnum.Volume);
                        RequestDosinoPropertyValue(device.Index, DosinoPropertyEnum.CockPosition);
                        RequestDosinoPropertyValue(device.Index, DosinoPropertyEnum.Status);
                        RequestDosinoPropertyValue(device.Index, DosinoPropertyEnum.SerialNumber);
                        tempRequestObject.SPProperty = SPProperty.Unknown;
                        tempRequestObject.Index = device.Index;
                        tempRequestObject.DosinoProperty = DosinoPropertyEnum.SerialNumber;
                    }

                    // Type "770" devices are handled after the "800" loop, so when both kinds
                    // exist the marker ends on the last 770 device's RemoteBoxOutputs.
                    var msbDeviceList770 =
                        ConfigDataObject.Instrument.MsbDevices.FindAll(device => device.Type == "770");
                    foreach (var device in msbDeviceList770)
                    {
                        RequestPropertyValue(device.Index, SPProperty.RemoteBoxInputs);
                        RequestPropertyValue(device.Index, SPProperty.RemoteBoxOutputs);
                        tempRequestObject.DosinoProperty = DosinoPropertyEnum.Unknown;
                        tempRequestObject.Index = device.Index;
                        tempRequestObject.SPProperty = SPProperty.RemoteBoxOutputs;
                    }
                }
            }

            Debug.Log(LogLevels.Always, "Wait for Status ready - start");
            // A new mStatusRequest is built only if the marker names a property, either a Dosino
            // one or a sample processor one. DeviceProperty is copied as it stands and is not set
            // in this method.
            if (tempRequestObject.DosinoProperty != DosinoPropertyEnum.Unknown ||
                tempRequestObject.SPProperty != SPProperty.Unknown)
            {
                mStatusRequest = null;
                mStatusRequest = new Helper.StatusRequest
                {
                    DosinoProperty = tempRequestObject.DosinoProperty,
                    DeviceProperty = tempRequestObject.DeviceProperty,
                    Index = tempRequestObject.Index,
                    SPProperty = tempRequestObject.SPProperty
                };
                // Wait is called with 10000 only after mStatusRequest has been replaced, so it
                // sees the request for the last property asked for.
                Wait(10000);
            }

            Debug.Log(LogLevels.Always, "Wait for Status ready - End");
            // Once this line is reached, the guard at the top makes later calls return
            // immediately, even if nothing was requested.
            StatusInitialized = true;
        }

        /// <summary>
        ///     Counts the seconds since the run has been started
        /// </summary>
        /// <returns>Seconds since the run has been started</returns>
        private int GetElapsedRuntimeSecs()
        {
            // The result is 0 until runStarted is set. After that it is the rounded wall-clock
            // time since startOfRun, for example 12.4 s gives 12 and 12.6 s gives 13. Math.Round
            // rounds halves to even, so 12.5 gives 12.
            var elapsedRuntime = 0;
            if (runStarted)
                elapsedRuntime = (int) Math.Round((DateTime.Now - startOfRun).TotalSeconds);
            Debug.Log(LogLevels.Always, $"elapsed={elapsedRuntime}");
            return elapsedRuntime;
        }

        /// <summary>
        ///     Gets a configurated module by name from staticInstrumentConfiguration
        /// </summary>
        /// <param name="moduleName"> The module name </param>
        /// <returns>A module from staticInstrumentConfiguration </returns>
        private InstrumentsInstrumentModulesModule GetModule(string moduleName, int index = 0)
        {
            // Returns null when flamingoDevice is null, when the module list is empty, or when
            // nothing matches. Otherwise it returns the last module whose name and index both
            // match, with the index defaulting to 0.
            Debug.Log(LogLevels.Always, string.Empty);
            InstrumentsInstrumentModulesModule module = null;
            try
            {
                if (flamingoDevice == null)
                    return module;

                var moduleList = staticInstrumentConfiguration.Modules.Module;
                if (
                    moduleList == null ||
                    moduleList.Count == 0)
                    return null;

                // The loop does not stop at the first match, so with duplicate name and index
                // pairs the last one in the list wins.
                foreach (var tempModule in moduleList)
                    if (tempModule.Name == moduleName &&
                        tempModule.Index == index)
                        module = tempModule;
            }
            catch (Exception e)
            {
                // Any exception, for example from a missing Modules object, is logged and rethrown
                // as an RCFatalException that wraps the original.
                var rcFatalException =
                    new RCFatalException("GetModule failed. Exception (" + e.GetType() + ") " + e, e);
                Debug.LogError(LogLevels.Always, rcFatalException.Message);
                throw rcFatalException;
            }

            return module;
        }

        /// <summary>
        ///     Updates the modules states
        /// </summary>
        private void GetModuleStatus()
        {
            // The properties are requested for index 0 in a fixed order that ends with
            // ArmPosition. GetInitialDeviceStatus relies on that order when it uses ArmPosition as
            // its last-request marker.
            Debug.Log(LogLevels.Always, string.Empty);
            try
            {
                RequestPropertyValue(0, SPProperty.RackName);
                RequestPropertyValue(0, SPProperty.Status);

                // The peristaltic pump rate is requested only if at least one configured module is
                // named "PerPump".
                if (staticInstrumentConfiguration.Modules.Module.FindAll(mod => mod.Name == "PerPump").Count > 0)
                    RequestPropertyValue(0, SPProperty.PeristalticPumpRate);
                // A null Stirrer setting counts as false, so the stirrer rate is requested only
                // when it is explicitly true.
                if (ConfigDataObject.Stirrer.GetValueOrDefault())
                    RequestPropertyValue(0, SPProperty.TowerStirrerRate);
                RequestPropertyValue(0, SPProperty.RackPosition);
                RequestPropertyValue(0, SPProperty.LiftPosition);
                RequestPropertyValue(0, SPProperty.ArmPosition);
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so any requests sent before the failure
                // stay sent and the caller carries on.
                Debug.LogErrorFormat(LogLevels.Always, "{0}", e);
            }
        }

        /// <summary>
        ///     Counts the seconds when the run is started
        /// </summary>
        /// <returns> Seconds since the run is started </returns>
        private double GetRuntimeSecs()
        {
            // runtime is never changed, so every call logs and returns 0.
            double runtime = 0;
            Debug.Log(LogLevels.Always, $"runtime={runtime}");
            return runtime;
        }

        /// <summary>
        ///     Sets the volume of DosinoCommand
        /// </summary>
        /// <param name="timeProgramEntry">The TimeProgramEntry</param>
        private bool SetVolume(TimeProgramEntry timeProgramEntry, out string errorMessage, out string errorMessageEN)
        {
            // The result is true, and the entry is left untouched, unless both the VolumeSelection
            // and Volume parameters exist. On failure, both messages get the same text and the
            // result is false.
            var ret = true;
            errorMessage = string.Empty;
            errorMessageEN = string.Empty;
            // SingleOrDefault throws if two parameters share a name, so each name may appear at
            // most once in the entry.
            var volumeSelectionObject =
                timeProgramEntry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));
            var volumeObject = timeProgramEntry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));
            if (volumeSelectionObject != null && volumeObject != null)
            {
                // The selection's value is parsed by name, so a value that is not a
                // TTDosinoVolumeInput member throws ArgumentException.
                var volumeInput = (TTDosinoVolumeInput) Enum.Parse(typeof(TTDosinoVolumeInput),
                    volumeSelectionObject.Value.ToString());
                if (volumeInput == TTDosinoVolumeInput.InjectionVolumeNextSample || volumeInput == TTDosinoVolumeInput.InjectionVolume)
                {
                    // Both injection volume modes first wait up to WaitForInjectionInfoTimeout for
                    // the injection information. The result of WaitOne is not checked, so after a
                    // timeout the checks below run on whatever information is present.
                    isInjectionInformationSet.WaitOne(WaitForInjectionInfoTimeout);
                }

                switch (volumeInput)
                {
                    // The volume given in the method is kept as it is.
                    case TTDosinoVolumeInput.FromMethod:
                        break;
                    case TTDosinoVolumeInput.InjectionVolume:
                        if (currentSampleInjectionType != null && currentSampleInjectionType.VolumeSpecified)
                        {
                            // The volume is written with the invariant culture, so 20.5 becomes
                            // "20.5" and never "20,5", whatever the machine's locale.
                            volumeObject.Value = currentSampleInjectionType.InjectionVolume.ToString(CultureInfo.InvariantCulture);
                            Debug.Log(LogLevels.Always, $"Volume set to {volumeObject.Value}");
                        }
                        else
                        {
                            // The device name fills the eighth action parameter of the
                            // missing-volume message.
                            var actionParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
                                configDataObject.DeviceName, "");
                            var executionParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                            errorMessageEN = errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
                                LogActionType.TimeProgramMissingInformationVolume, ExecutionState.failed, actionParam, executionParam);
                            ret = false;
                        }
                        break;
                    // This works the same way as InjectionVolume, but reads the next sample's
                    // injection data instead of the current sample's.
                    case TTDosinoVolumeInput.InjectionVolumeNextSample:
                        if (nextSampleInjectionType != null && nextSampleInjectionType.VolumeSpecified)
                        {
                            volumeObject.Value = nextSampleInjectionType.InjectionVolume.ToString(CultureInfo.InvariantCulture);
                            Debug.Log(LogLevels.Always, $"Volume set to {volumeObject.Value}");
                        }
                        else
                        {
                            var actionParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
                                configDataObject.DeviceName, "");
                            var executionParam = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                            errorMessageEN = errorMessage =
                                LogHelper.Instance.GetErrorMessage(LogExecutionType.TimeProgram,
                                    LogActionType.TimeProgramMissingInformationVolume, ExecutionState.failed,
                                    actionParam, executionParam);
                            ret = false;
                        }
                        break;
                    default:
                        // Any selection not handled above throws instead of silently keeping the
                        // method volume.
                        throw new ArgumentOutOfRangeException();
                }
            }

            return ret;
        }

        #endregion

        #region Dosino

        /// <summary>
        ///     Starts the execution of Aspirate
        /// </summary>
        /// <param name="timeProgramEntry">The TimeProgramEntry</param>
        internal void DosinoAspirate(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(LogLevels.Always, string.Empty);
            // Aspirate sets the control mode before the volume and lock checks, so the mode shows
            // Aspirate even when the step is refused. The other time-program steps set it only
            // after the lock.
            UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Aspirate);
            var errorMessage = string.Empty;
            var errorMessageEN = string.Empty;

            // The volume is resolved before the lock is taken, so the entry's Volume parameter is
            // final when the device receives it, and a failed volume never holds the resource.
            if (SetVolume(timeProgramEntry, out errorMessage, out errorMessageEN))
            {
                if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage,
                        out errorMessageEN))
                {
                    try
                    {
                        // The message is cleared because LockResource may have written to it. The
                        // device call then fills it through its ref parameter.
                        errorMessage = string.Empty;
                        // The severity starts as information; the device call can raise it through
                        // the ref parameter before it is reported.
                        var rcErrorEvent = ELogErrorCodes.eLogInformationMessage;
                        // If flamingoDevice is null, the call is skipped and an information event
                        // with an empty message is still raised.
                        flamingoDevice?.DosinoAspirate(timeProgramEntry, LogExecutionType.TimeProgram,
                            LogActionType.TimeProgramDosinoAspirate, ref rcErrorEvent, ref errorMessage);
                        RaiseLogError(rcErrorEvent, errorMessage, errorMessage, false);
                    }
                    finally
                    {
                        // The resource is released even when the device call throws.
                        resourceLockHelper.UnlockResource(timeProgramEntry);
                    }
                }
                else
                {
                    // A lock failure is reported as a warning with the lock helper's messages, and
                    // the device is not called.
                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEN, false);
                }
            }
            else
            {
                // A volume failure is reported with SetVolume's messages, and no lock is taken.
                RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEN, false);
            }
        }

        /// <summary>
        ///     Starts the execution of ChangePort
        /// </summary>
        /// <param name="timeProgramEntry">The TimeProgramEntry</param>
        internal void DosinoChangePort(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(LogLevels.Always, string.Empty);
            string errorMessage;
            string errorMessageEN;
            // ChangePort needs no volume, so the lock is its only precondition.
            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage,
                    out errorMessageEN))
            {
                try
                {
                    errorMessage = string.Empty;
                    var rcErrorEvent = ELogErrorCodes.eLogInformationMessage;
                    // The control mode is updated only once the lock is held.
                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.ChangePort);
                    flamingoDevice?.DosinoChangePort(timeProgramEntry, LogExecutionType.TimeProgram,
                        LogActionType.TimeProgramDosinoChangePort, ref rcErrorEvent, ref errorMessage);
                    RaiseLogError(rcErrorEvent, errorMessage, errorMessage, false);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEN, false);
            }
        }

        /// <summary>
        ///     Starts the execution of Compensate
        /// </summary>
        /// <param name="timeProgramEntry">The TimeProgramEntry</param>
        internal void DosinoCompensate(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(LogLevels.Always, string.Empty);
            string errorMessage;
            string errorMessageEN;
            // Compensate follows the same lock and unlock pattern.
            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage,
                    out errorMessageEN))
            {
                try
                {
                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Compensate);
                    // Unlike the other steps, the device call takes only the entry and no result
                    // is reported afterwards; only a lock failure produces a log event.
                    flamingoDevice?.DosinoCompensate(timeProgramEntry);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEN, false);
            }
        }

        /// <summary>
        ///     Starts the execution of Dose
        /// </summary>
        /// <param name="timeProgramEntry">The TimeProgramEntry</param>
        internal void DosinoDose(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(LogLevels.Always, string.Empty);
            string errorMessage;
            string errorMessageEN;
            // Dose resolves the volume before locking, as Aspirate does.
            if (SetVolume(timeProgramEntry, out errorMessage, out errorMessageEN))
            {
                if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage,
                        out errorMessageEN))
                {
                    try
                    {
                        errorMessage = string.Empty;
                        var rcErrorEvent = ELogErrorCodes.eLogInformationMessage;
                        // Here the control mode is set after the lock, unlike in the time-program
                        // Aspirate step.
                        UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Dose);
                        flamingoDevice?.DosinoDose(timeProgramEntry, LogExecutionType.TimeProgram,
                            LogActionType.TimeProgramDosinoDose, ref rcErrorEvent, ref errorMessage);
                        RaiseLogError(rcErrorEvent, errorMessage, errorMessage, false);
                    }
                    finally
                    {
                        resourceLockHelper.UnlockResource(timeProgramEntry);
                    }
                }
                else
                {
                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEN, false);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEN, false);
            }
        }

        /// <summary>
        ///     Starts the execution of Eject
        /// </summary>
        /// <param name="timeProgramEntry">The TimeProgramEntry</param>
        internal void DosinoEject(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(LogLevels.Always, string.Empty);
            string errorMessage;
            string errorMessageEN;
            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage,
                    out errorMessageEN))
            {
                try
                {
                    errorMessage = string.Empty;
                    var rcErrorEvent = ELogErrorCodes.eLogInformationMessage;
                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Eject);
                    // Eject is logged under the eject-to-end-volume action.
                    flamingoDevice?.DosinoEject(timeProgramEntry, LogExecutionType.TimeProgram,
                        LogActionType.TimeProgramDosinoEjectToEndVolume, ref rcErrorEvent, ref errorMessage);
                    RaiseLogError(rcErrorEvent, errorMessage, errorMessage, false);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEN, false);
            }
        }

        /// <summary>
        ///     Starts the execution of Empty
        /// </summary>
        /// <param name="timeProgramEntry">The TimeProgramEntry</param>
        internal void DosinoEmpty(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(LogLevels.Always, string.Empty);
            string errorMessage;
            string errorMessageEN;
            // Empty uses the same lock, report and unlock pattern as ChangePort.
            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage,
                    out errorMessageEN))
            {
                try
                {
                    errorMessage = string.Empty;
                    var rcErrorEvent = ELogErrorCodes.eLogInformationMessage;
                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Empty);
                    flamingoDevice?.DosinoEmpty(timeProgramEntry, LogExecutionType.TimeProgram,
                        LogActionType.TimeProgramDosinoEmpty, ref rcErrorEvent, ref errorMessage);
                    RaiseLogError(rcErrorEvent, errorMessage, errorMessage, false);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEN, false);
            }
        }

        /// <summary>
        ///     Starts the execution of Fill
        /// </summary>
        /// <param name="timeProgramEntry">The TimeProgramEntry</param>
        internal void DosinoFill(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(LogLevels.Always, string.Empty);
            string errorMessage;
            string errorMessageEN;
            // Fill follows the same pattern, with its own log action.
            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage,
                    out errorMessageEN))
            {
                try
                {
                    errorMessage = string.Empty;
                    var rcErrorEvent = ELogErrorCodes.eLogInformationMessage;
                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Fill);
                    flamingoDevice?.DosinoFill(timeProgramEntry, LogExecutionType.TimeProgram,
                        LogActionType.TimeProgramDosinoFill, ref rcErrorEvent, ref errorMessage);
                    RaiseLogError(rcErrorEvent, errorMessage, errorMessage, false);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEN, false);
            }
        }

        /// <summary>
        ///     Starts the execution of Prepare
        /// </summary>
        /// <param name="timeProgramEntry">The TimeProgramEntry</param>
        internal void DosinoPrepare(TimeProgramEntry timeProgramEntry)
        {
            Debug.Log(LogLevels.Always, string.Empty);
            string errorMessage;
            string errorMessageEN;
            // Prepare follows the same pattern, with its own log action.
            if (resourceLockHelper.LockResource(timeProgramEntry, ConfigDataObject.DeviceName, out errorMessage,
                    out errorMessageEN))
            {
                try
                {
                    errorMessage = string.Empty;
                    var rcErrorEvent = ELogErrorCodes.eLogInformationMessage;
                    UpdateDosinoControlModeState(timeProgramEntry.Index, DosinoDataSource.ControlModeEnum.Prepare);
                    flamingoDevice?.DosinoPrepare(timeProgramEntry, LogExecutionType.TimeProgram,
                        LogActionType.TimeProgramDosinoPrepare, ref rcErrorEvent, ref errorMessage);
                    RaiseLogError(rcErrorEvent, errorMessage, errorMessage, false);
                }
                finally
                {
                    resourceLockHelper.UnlockResource(timeProgramEntry);
                }
            }
            else
            {
                RaiseLogError(ELogErrorCodes.eLogWarningMessage, errorMessage, errorMessageEN, false);
            }
        }
        /// <summary>
        ///     Starts the execution of Aspirate
        /// </summary>
        /// <param name="directCommand">The DirectCommand</param>
        private void DosinoAspirate(Helper.DirectCommand directCommand)
        {
            // The direct-command overload does no volume resolution and no resource locking, and
            // it logs under the direct-control execution type.
            Debug.Log(LogLevels.Always, string.Empty);
            var errorMessage = string.Empty;
            var rcErrorEvent = ELogErrorCodes.eLogInformationMessage;
            UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.Aspirate);
            flamingoDevice?.DosinoAspirate(directCommand, LogExecutionType.DirectControl,
                LogActionType.DosinoAspirate, ref rcErrorEvent, ref errorMessage);
            // The device's severity and message are reported as returned, including an empty
            // information message when flamingoDevice is null.
            RaiseLogError(rcErrorEvent, errorMessage, errorMessage, false);
            Debug.Log(LogLevels.Always, "end");
        }

        /// <summary>
        ///     Starts the execution of ChangePort
        /// </summary>
        /// <param name="directCommand">The DirectCommand</param>
        private void DosinoChangePort(Helper.DirectCommand directCommand)
        {
            // Like direct Aspirate, this runs without a lock and reports whatever severity and
            // message the device call leaves.
            Debug.Log(LogLevels.Always, string.Empty);
            var errorMessage = string.Empty;
            var rcErrorEvent = ELogErrorCodes.eLogInformationMessage;
            UpdateDosinoControlModeState(directCommand.Index, DosinoDataSource.ControlModeEnum.ChangePort);
            // The log action passed here is the time-program ChangePort action, while the
            // execution type is direct control.
            flamingoDevice?.DosinoChangePort(directCommand, LogExecutionType.DirectControl,
                LogActionType.TimeProgramDosinoChangePort, ref rcErrorEvent, ref errorMessage);
            RaiseLogError(rcErrorEvent, errorMessage, errorMessage, false);
            Debug.Log(LogLevels.Always, "end");
        }
        #endregion
    }
}
