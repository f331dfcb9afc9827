/*
 * Handles manual direct-control commands for the autosampler and checks a loaded method's
 * timetable against the sample information on hand. ExecuteDirectCommand maps each command string
 * to a DirectControl wrapper. The wrapper sets manualControlExecuted and queues the matching
 * worker (Compressor, Cooling, Move, Wash and others) on the thread pool, so the caller returns
 * before the device acts. The shown device workers (Compressor, Cooling, CoolingSetPoint) take
 * DataObjectLock and, with an error log, do nothing while aliasDevice is null.
 * CheckMethodAgainstInjectionInfo reads currentSampleInjectionType and nextSampleInjectionType, so
 * these must be set before it runs, and it returns the first missing item as a message built by
 * LogHelper.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Alias;

namespace Velvivel.IC.RCNet.Alias
{
    public partial class ControlIF : IRCControlAutosampler
    {
        /// <summary>
        /// Checks the method against injection information.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <returns></returns>
        private bool CheckMethodAgainstInjectionInfo(out string errorMessage)
        {
            Debug.Log(DebugLevel.InfoEvent, string.Empty);
            // Starts empty so a caller that gets true sees no error text; every failure path below
            // overwrites it just before returning false.
            errorMessage = string.Empty;
            // MethodDataObject is dereferenced below without a null check, so a method must
            // already be loaded when this check runs.
            var method = this.MethodDataObject;
            // Snapshots the instrument configuration (vial limit, module counts, stirrer and pump
            // flags) so the timetable is parsed against the hardware present; the counts are
            // queried again on each call.
            Velvivel.IC.RCNet.TTEditor.ConfigurationObject systemInfo = new Velvivel.IC.RCNet.TTEditor.ConfigurationObject()
            {
                MaxVial = MaxVial,
                InjectorsCount = this.InjectorsCount(),
                PeristalticPumpsCount = this.PeristalticPumpsCount(),
                MSMCount = this.MSMCount(),
                PumpsCount = this.PumpsCount(),
                HasStirrer = this.HasStirrer(),
                HasPeristalticPump = this.HasPeristalticPump(),
                GradientPumpsCount = this.GradientPumpsCount()
            };
            // Shared scratch lists for the error message; each failure branch fills both just
            // before calling GetErrorMessage, and nothing reads them afterwards.
            IList<IList<string>> param, paramOut;
            // A method with no timetable text has nothing to check, so it only logs a warning and
            // falls through to return true.
            if (!string.IsNullOrEmpty(method.TimeTableMethod))
            {
                // Parses the stored timetable text into typed entries for the Alias device type; a
                // new TimeTableUI is built on every call, so no parsing state carries over between
                // checks.
                var timetables = new Velvivel.IC.RCNet.TTEditor.TimeTableUI().GetTimetable(Velvivel.IC.RCNet.TTEditor.TimeTableUI.DeviceType.Alias, method.TimeTableMethod, systemInfo);
                // A null result or an empty entry list is logged and treated as valid, not as a
                // load failure.
                if (timetables != null && timetables.TimetableEntry.Count > 0)
                {
                    // Entries are checked in timetable order, and the first one that needs
                    // unavailable sample data ends the whole check, so only one problem is
                    // reported per call.
                    foreach (var timetableEntry in timetables.TimetableEntry)
                    {
                        Debug.Log(DebugLevel.InfoEvent, "timetableEntry.Function=" + timetableEntry.Function);
                        // Entries are matched by the full type name held in Function, not by their
                        // runtime type; a Function value not listed here passes with no checks.
                        switch (timetableEntry.Function)
                        {
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.AliasMove":
                                {
                                    // Converts the entry's position value to TTAliasPositionType
                                    // by its name via ToString, so both enums must share member
                                    // names; Enum.Parse throws ArgumentException for a name the
                                    // target enum lacks. The direct cast assumes Function names
                                    // the entry's real type.
                                    TTAliasPositionType positionType = (TTAliasPositionType)Enum.Parse(typeof(TTAliasPositionType), ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.AliasMove.AliasMove)timetableEntry).PositionType.ToString());
                                    // A move to the next sequence vial needs
                                    // nextSampleInjectionType; when that is null the vial cannot
                                    // be resolved, and loading fails with the next-vial message.
                                    if (positionType == TTAliasPositionType.NextVialFromSequence && nextSampleInjectionType == null)
                                    {
                                        // The device name goes into the ninth slot of the input
                                        // list, and every other slot and the whole output list
                                        // stay empty; the other failure branches build the lists
                                        // the same way.
                                        param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, string.Empty);
                                        paramOut = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                                        errorMessage = Velvivel.IC.RCNet.LogHelpers.LogHelper.Instance.GetErrorMessage(LogExecutionType.LoadMethod,
                                            LogActionType.TimeProgramMissingInformationNextVial, ExecutionState.failed, param, paramOut);
                                        return false;
                                    }
                                    // VialFromSequence and VialFromSequencePlusOne both take the
                                    // vial from the current sample, so both need
                                    // currentSampleInjectionType; other position types need no
                                    // sample data and pass.
                                    if ((positionType == TTAliasPositionType.VialFromSequence || positionType == TTAliasPositionType.VialFromSequencePlusOne) && currentSampleInjectionType == null)
                                    {
                                        param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, string.Empty);
                                        paramOut = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                                        errorMessage = Velvivel.IC.RCNet.LogHelpers.LogHelper.Instance.GetErrorMessage(LogExecutionType.LoadMethod,
                                            LogActionType.TimeProgramMissingInformationVial, ExecutionState.failed, param, paramOut);
                                        return false;
                                    }
                                    // Reached when the position type needs nothing that is
                                    // missing; the loop then moves on to the next entry.
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.AliasPartialLoopInjection":
                                {
                                    // The type test guards the cast below: if Function names this
                                    // type but the object is of another type, the entry is skipped
                                    // instead of throwing.
                                    if (timetableEntry is Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.AliasPartialLoopInjection)
                                    {
                                        // Only the FromSampleData volume input needs the current
                                        // sample to carry a volume. A null sample and a sample
                                        // with VolumeSpecified false both fail, while fixed-volume
                                        // inputs pass without checks.
                                        if ((TTAliasInjectionVolumeInput)Enum.Parse(typeof(TTAliasInjectionVolumeInput), ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PartialLoop.AliasPartialLoopInjection)timetableEntry).VolumeInput.ToString()) ==
                                           TTAliasInjectionVolumeInput.FromSampleData && (this.currentSampleInjectionType == null || !this.currentSampleInjectionType.VolumeSpecified))
                                        {
                                            param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, string.Empty);
                                            paramOut = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                                            // Partial-loop and pickup-loop entries report the same
                                            // volume-missing action type, so the resulting message
                                            // does not say which kind of entry failed.
                                            errorMessage = Velvivel.IC.RCNet.LogHelpers.LogHelper.Instance.GetErrorMessage(LogExecutionType.LoadMethod,
                                                LogActionType.AliasTimeProgramMissingInformationVolume, ExecutionState.failed, param, paramOut);
                                            return false;
                                        }
                                    }
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.AliasPickupLoopInjection":
                                {
                                    // Same rule as the partial-loop case: a FromSampleData volume
                                    // needs a current sample whose VolumeSpecified is true.
                                    if (timetableEntry is Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.AliasPickupLoopInjection)
                                    {
                                        if ((TTAliasInjectionVolumeInput)Enum.Parse(typeof(TTAliasInjectionVolumeInput), ((Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.PickupLoop.AliasPickupLoopInjection)timetableEntry).VolumeInput.ToString()) ==
                                           TTAliasInjectionVolumeInput.FromSampleData && (this.currentSampleInjectionType == null || !this.currentSampleInjectionType.VolumeSpecified))
                                        {
                                            param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, string.Empty);
                                            paramOut = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                                            errorMessage = Velvivel.IC.RCNet.LogHelpers.LogHelper.Instance.GetErrorMessage(LogExecutionType.LoadMethod,
                                                LogActionType.AliasTimeProgramMissingInformationVolume, ExecutionState.failed, param, paramOut);
                                            return false;
                                        }
                                    }
                                    break;
                                }
                            case "Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasAspirate":
                                {
                                    // The as cast yields null instead of throwing when the object
                                    // does not match the type named in Function.
                                    var aspirate = timetableEntry as Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeMethod.Alias.Syringe.AliasAspirate;

                                    if (aspirate == null)
                                    {
                                        // This continue applies to the enclosing foreach, so a
                                        // mismatched entry is skipped and the next timetable entry
                                        // is checked.
                                        continue;
                                    }
                                    // Converts the entry's volume input by name into
                                    // TTAliasSyringeVolumeInput, as the other cases do; a name
                                    // absent from that enum makes Enum.Parse throw
                                    // ArgumentException.
                                    switch (
                                        (TTAliasSyringeVolumeInput)Enum.Parse(typeof(TTAliasSyringeVolumeInput),
                                            aspirate.VolumeInput.ToString()))
                                    {
                                        case TTAliasSyringeVolumeInput.FromSampleData:
                                            // For aspirate, Specified reads the volume from the
                                            // current sample, and FromSampleDataNextLine reads it from the
                                            // next sample. Any other volume input value falls
                                            // through to the break and passes unchecked.
                                            if (this.currentSampleInjectionType != null &&
                                                this.currentSampleInjectionType.VolumeSpecified)
                                            {
                                                // The volume is available, so continue goes straight
                                                // to the next timetable entry and skips the error
                                                // building below.
                                                continue;
                                            }
                                            param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty,
                                                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                configDataObject.DeviceName, string.Empty);
                                            paramOut = LogHelper.Instance.GetParamList(null, string.Empty,
                                                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                string.Empty, string.Empty, string.Empty);
                                            errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.LoadMethod,
                                                LogActionType.AliasTimeProgramMissingInformationVolume,
                                                ExecutionState.failed, param, paramOut);
                                            return false;
                                        // Fails with the same volume-missing message as the
                                        // current-sample case, so the error text does not show
                                        // which of the two samples lacked the volume.
                                        case TTAliasSyringeVolumeInput.FromSampleDataNextLine:
                                            if (this.nextSampleInjectionType != null &&
                                                this.nextSampleInjectionType.VolumeSpecified)
                                            {
                                                continue;
                                            }
                                            param = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty,
                                                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                configDataObject.DeviceName, string.Empty);
                                            paramOut = LogHelper.Instance.GetParamList(null, string.Empty,
                                                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty,
                                                string.Empty, string.Empty, string.Empty);
                                            errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.LoadMethod,
                                                LogActionType.AliasTimeProgramMissingInformationVolume,
                                                ExecutionState.failed, param, paramOut);
                                            return false;
                                    }

                                    break;
                                }
                        }
                    }
                }
                else
                {
                    Debug.LogWarning(DebugLevel.InfoEvent, "TimeTable.Entry Count is 0");
                }
            }
            else
            {
                Debug.LogWarning(DebugLevel.InfoEvent, "TimeTable is null or empty");
            }
            // Reached when no entry failed, and also when there was no timetable or no entries to
            // check.
            return true;
        }
        /// <summary>
        /// Compressors the specified direct command.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        /// <param name="logExecutionType">Type of the log execution.</param>
        private void Compressor(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(DebugLevel.InfoEvent, string.Empty);
            // Without aliasDevice the command is dropped after an error log and ReportCompressor
            // is not called, so no result is reported for it.
            if (aliasDevice == null)
            {
                Debug.LogError(DebugLevel.InfoEvent, "aliasDevice == null");
                return;
            }
            // Holding DataObjectLock makes this device call wait for, and block, the other workers
            // that take the same lock, such as Cooling and CoolingSetPoint.
            lock (DataObjectLock)
            {
                // Defaults to Off, so any command other than DirectControlCmdSetCompressorOn
                // switches the compressor off.
                OnOff onOff = OnOff.Off;
                if (directCommand.Command == DirectControlCmdSetCompressorOn)
                {
                    onOff = OnOff.On;
                }
                else if (directCommand.Command == DirectControlCmdSetCompressorOff)
                {
                    onOff = OnOff.Off;
                }


                // ReportCompressor gets the device result whether it succeeded or not, together
                // with the requested state and the log execution type.
                var success = this.aliasDevice.SetCompressorOnOff(onOff);
                this.ReportCompressor(success, onOff, logExecutionType);
            }
        }
        /// <summary>
        /// Configurations the provider changed.
        /// </summary>
        private void ConfigProviderChanged()
        {
            Debug.Log(DebugLevel.InfoEvent, string.Empty);
            string xml;
            // The current configuration is serialized to XML, and that one string is both logged
            // and sent as the eConfigChanged payload, so listeners receive the whole
            // configuration.
            SerializableHelper.GetXml(this.ConfigDataObject, out xml);
            Debug.Log(DebugLevel.InfoEvent, "xml = " + xml);
            this.RaiseDeviceNotification(EDeviceNotification.eConfigChanged, xml);
        }
        /// <summary>
        /// Converts the needle position.
        /// </summary>
        /// <param name="needlePosition">The needle position.</param>
        /// <returns></returns>
        private string ConvertNeedlePosition(string needlePosition)
        {
            // Exact, case-sensitive match: "Top" gives DirectControlCmdHome and "Bottom" gives
            // "Work". Anything else, for example "top" or null, leaves the empty string as the
            // result.
            var needleCommand = string.Empty;
            switch (needlePosition)
            {
                case "Top":
                    needleCommand = DirectControlCmdHome;
                    break;
                case "Bottom":
                    needleCommand = "Work";
                    break;
            }
            return needleCommand;
        }
        /// <summary>
        /// Switches the cooling on or off.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void Cooling(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(DebugLevel.InfoEvent, string.Empty);
            if (aliasDevice == null)
            {
                Debug.LogError(DebugLevel.InfoEvent, "aliasDevice == null");
                return;
            }
            lock (DataObjectLock)
            {
                // As in Compressor, any command other than DirectControlCmdSetCoolingOn results in
                // Off.
                OnOff onOff = OnOff.Off;
                if (directCommand.Command == DirectControlCmdSetCoolingOn)
                {
                    onOff = OnOff.On;
                }
                else if (directCommand.Command == DirectControlCmdSetCoolingOff)
                {
                    onOff = OnOff.Off;
                }

                // The success flag goes to ReportDirectControlCooling, so a failed device call
                // still produces a report with the requested state.
                var success = this.aliasDevice.SetCoolingOnOff(onOff);
                this.ReportDirectControlCooling(success, onOff, logExecutionType);
            }
        }
        /// <summary>
        /// Sets the cooling set point from the specified direct command.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void CoolingSetPoint(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(DebugLevel.InfoEvent, string.Empty);
            if (aliasDevice == null)
            {
                Debug.LogError(DebugLevel.InfoEvent, "aliasDevice == null");
                return;
            }
            lock (DataObjectLock)
            {
                // The ?. yields null when Params is null, and null > 0 is false, so a missing or
                // empty parameter list sends nothing to the device.
                if (directCommand.Params?.Count > 0 == true)
                {
                    // Fallback value, used only when parameters exist but none has the
                    // CoolingSetPoint ID.
                    int coolingSetPoint = 20;
                    // Every parameter is scanned, and if several carry the CoolingSetPoint ID the
                    // last one wins; for example, values 8 then 12 send 12.
                    foreach (var commandParam in directCommand.Params)
                    {
                        if (commandParam.ID == (int)AliasDevicePropertySet.CoolingSetPoint)
                        {
                            coolingSetPoint = (int)commandParam.Value;
                        }
                    }
                    // Only the device call is made here; no report follows, unlike in the Cooling
                    // and Compressor workers.
                    this.aliasDevice.SetCoolingSetPoint(coolingSetPoint);
                }
            }
        }
        /// <summary>
        /// Directs the control assign well plates.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void DirectControlAssignWellPlates(DirectCommand directCommand)
        {
            // Like each DirectControl wrapper below, this sets manualControlExecuted before
            // queuing the worker, so the flag is already true when the worker starts. It returns
            // without waiting for the worker.
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                // The catch only sees a failure to queue the item; an exception thrown inside the
                // delegate happens on a pool thread and never reaches this handler.
                ThreadPool.QueueUserWorkItem(c =>
                {
                    AssignWellPlates(directCommand);
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directs the control compressor.
        /// </summary>
        private void DirectControlCompressor(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                // The lambda captures the directCommand and logExecutionType of this call;
                // Compressor reads them later on the pool thread.
                ThreadPool.QueueUserWorkItem(c =>
                {
                    Compressor(directCommand, logExecutionType);
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directly the control cooling.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void DirectControlCooling(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                // Each command is queued on its own, so two commands sent in quick succession can
                // run at the same time; Cooling serializes its device access through
                // DataObjectLock.
                ThreadPool.QueueUserWorkItem(c =>
                {
                    Cooling(directCommand, logExecutionType);
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directs the control cooling.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void DirectControlCoolingSetPoint(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                // The log execution type is passed on so CoolingSetPoint gets the same context as
                // the on/off cooling commands.
                ThreadPool.QueueUserWorkItem(c =>
                {
                    CoolingSetPoint(directCommand, logExecutionType);
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directs the control injector.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void DirectControlInjector(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                // Injector gets both the command and the log execution type; ExecuteDirectCommand
                // passes DirectControl here.
                ThreadPool.QueueUserWorkItem(c =>
                {
                    Injector(directCommand, logExecutionType);
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directs the control move.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void DirectControlMove(DirectCommand directCommand)
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                ThreadPool.QueueUserWorkItem(c =>
                {
                    Move(directCommand);
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directs the control needle go exchange.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void DirectControlNeedleGoToNeedleExchange(DirectCommand directCommand)
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                // NeedleToNeedleExchange takes no arguments, so this wrapper does not read
                // directCommand; the same holds for the rack exchange, home and
                // rack-to-needle-exchange wrappers.
                ThreadPool.QueueUserWorkItem(c =>
                {
                    NeedleToNeedleExchange();
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directs the control rack go exchange.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void DirectControlRackGoToExchange(DirectCommand directCommand)
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                ThreadPool.QueueUserWorkItem(c =>
                {
                    RackExchange();
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directs the control rack go to home.
        /// </summary>
        private void DirectControlRackGoToHome(DirectCommand directCommand)
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                ThreadPool.QueueUserWorkItem(c =>
                {
                    // The queued worker is Home, the same target reached by DirectControlCmdHome
                    // in ExecuteDirectCommand.
                    Home();
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directs the control rack go to needle exchange.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void DirectControlRackGoToNeedleExchange(DirectCommand directCommand)
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                ThreadPool.QueueUserWorkItem(c =>
                {
                    RackToNeedleExchange();
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directs the control reset.
        /// </summary>
        private void DirectControlReset()
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                // Only the reset is queued here; ExecuteDirectCommand follows this call with a
                // status request and a wait on its own thread.
                ThreadPool.QueueUserWorkItem(c =>
                {
                    Reset();
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directs the control syringe.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void DirectControlSyringe(DirectCommand directCommand)
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                ThreadPool.QueueUserWorkItem(c =>
                {
                    // Syringe gets the whole command, so it must tell Fill, Aspirate, Dispense and
                    // Eject apart from directCommand.Command.
                    Syringe(directCommand);
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Directs the control wash.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        private void DirectControlWash(DirectCommand directCommand)
        {
            Debug.Log(DebugLevel.InfoEvent, "start");
            try
            {
                manualControlExecuted = true;
                ThreadPool.QueueUserWorkItem(c =>
                {
                    Wash(directCommand);
                });
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.InfoEvent, "{0}", ex);
            }
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Downloads the settings asynchronous.
        /// </summary>
        private void DownloadSettingsAsync()
        {
            Debug.Log(DebugLevel.InfoEvent, string.Empty);
            // The device error state is set to unknown first; this method does not change it again
            // afterwards.
            this.RaiseSetDeviceErrorState(EDeviceErrorStates.eUnknown);
            // Cleared before SetupMethod runs, so its state reflects this download and not an
            // earlier one.
            downloadSettingsCompleted.Reset();
            // SetupMethod runs on the calling thread, and the success message below follows only
            // after it returns.
            SetupMethod();
            // For this message the device name sits in the second input slot, unlike the ninth
            // slot used in the timetable check.
            var param = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            var paramOut = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            var msg = Velvivel.IC.RCNet.LogHelpers.LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization,
                LogActionType.LoadMethod, ExecutionState.succeeded, param, paramOut);
            // Raised as an information message, with the same text passed for both message
            // arguments.
            this.RaiseLogError(ELogErrorCodes.eLogInformationMessage, msg, msg, false);
            Debug.Log(DebugLevel.InfoEvent, "end");
        }
        /// <summary>
        /// Executes the direct command.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        /// <param name="xmlDirectInfo">The XML direct information.</param>
        private void ExecuteDirectCommand(DirectCommand directCommand, string xmlDirectInfo)
        {
            // Dispatch is by exact command string, and several commands share one handler; for
            // example, Fill, Aspirate, Dispense and Eject all go to DirectControlSyringe.
            switch (directCommand.Command)
            {
                case DirectControlCmdFill:
                case DirectControlCmdAspirate:
                case DirectControlCmdDispense:
                case DirectControlCmdEject:
                    DirectControlSyringe(directCommand);
                    break;
                case DirectControlCmdMove:
                    DirectControlMove(directCommand);
                    break;
                case DirectControlCmdAssignWellPlates:
                    DirectControlAssignWellPlates(directCommand);
                    break;
                case DirectControlCmdSetInjectorFill:
                case DirectControlCmdSetInjectorInject:
                    // Only the injector, cooling, set point and compressor handlers take a log
                    // execution type, and they all get DirectControl from here.
                    DirectControlInjector(directCommand, LogExecutionType.DirectControl);
                    break;
                case DirectControlCmdSetCoolingOn:
                case DirectControlCmdSetCoolingOff:
                    DirectControlCooling(directCommand, LogExecutionType.DirectControl);
                    break;
                case DirectControlCmdSetCoolingPoint:
                    DirectControlCoolingSetPoint(directCommand, LogExecutionType.DirectControl);
                    break;
                case DirectControlCmdSetCompressorOff:
                case DirectControlCmdSetCompressorOn:
                    DirectControlCompressor(directCommand, LogExecutionType.DirectControl);
                    break;
                case DirectControlCmdWash:
                    DirectControlWash(directCommand);
                    break;
                // DirectControlCmdHome is the same constant that ConvertNeedlePosition returns for
                // "Top".
                case DirectControlCmdHome:
                    DirectControlRackGoToHome(directCommand);
                    break;
                case DirectControlCmdRackExchange:
                    DirectControlRackGoToExchange(directCommand);
                    break;
                case DirectControlCmdMoveNeedleToNeedleExchange:
                    DirectControlNeedleGoToNeedleExchange(directCommand);
                    break;
                case DirectControlCmdMoveRackToNeedleExchange:
                    DirectControlRackGoToNeedleExchange(directCommand);
                    break;
                case DirectControlCmdReset:
                    {
                        // Reset is the only command that waits here: the reset is queued, module
                        // status is requested, mStatusRequest is replaced, and this thread calls
                        // Wait with WaitForInjectionInfoTimeout before returning.
                        DirectControlReset();
                        GetModuleStatus();
                        var device = new StatusRequest();
                        Debug.Log(DebugLevel.InfoEvent, "Wait for Status ready - start");
                        this.mStatusRequest = null;
                        // Each property is copied from a freshly built StatusRequest, so the new
                        // mStatusRequest starts from that type's default values.
                        this.mStatusRequest = new StatusRequest()
                        {
                            DosinoProperty = device.DosinoProperty,
                            DeviceProperty = device.DeviceProperty,
                            Index = device.Index,
                            SPProperty = device.SPProperty
                        };
                        Wait(WaitForInjectionInfoTimeout);
                        Debug.Log(DebugLevel.InfoEvent, "Wait for Status ready - End");
                    }
                    break;
                default:
                    // The exception carries the raw XML of the command, and manualControlExecuted
                    // is not cleared on this path.
                    var ex = new RCFatalException("unknown direct control command '" + xmlDirectInfo + "'");
                    Debug.LogError(DebugLevel.InfoEvent, ex.Message);
                    throw ex;
            }
            // Cleared once the command has been handed off; for queued commands the worker may
            // still be running when the flag turns false.
            manualControlExecuted = false;
        }
    }
}
