/*
 * Raises this device's events and checks the stored instrument configuration against what the
 * controller reports, alongside a few direct-control helpers. CompareConfiguration drives the
 * check. It reads the system object for dosing units and remote boxes, and the IC object for
 * modules, detectors, the column heater and extension modules. Each comparer appends localized
 * messages built through LogHelper to a shared list, so one pass reports every mismatch rather
 * than stopping at the first. Status changes are raised on the thread pool. Column heater
 * switching logs its outcome through the CustomLogError delegate.
 */
using Agilent.RapidControl.Types;
using Velvivel.IC.Configuration;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Configuration.Dictionary.IC;
using Velvivel.IC.Configuration.Dictionary.SYS;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.VADetector.Components;
using Velvivel.IC.Method;
using Velvivel.IC.Method.ChannelData;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IcDictionary = Velvivel.IC.Configuration.Dictionary.IC.IC;
using Debug = Velvivel.IC.RCNet.Helper.Debug;
using OnOff = Velvivel.IC.Control.Interfaces.OnOff;

namespace Velvivel.IC.RCNet.Virgo
{
    public partial class VirgoControlDevice: IDisposable
    {
        /// <summary>
        /// Calls WritePumpMaxFlow for pump indices 0 to 3, always with 0 as the first argument.
        /// </summary>
        public void WriteAllColumnMaxFlows()
        {
            for (int iPump = 0; iPump < 4; ++iPump)
            {
                WritePumpMaxFlow(0, iPump);
            }
        }
        /// <summary>
        /// Each Raise method uses a null-conditional invoke, so raising with no subscribers does
        /// nothing; being protected virtual, a derived device can intercept or suppress the event.
        /// </summary>
        protected virtual void RaiseChannelDataChanged(ChannelDataChangedEventArgs e)
        {
            ChannelDataChangedEvent?.Invoke(this, e);
        }

        protected virtual void RaiseDosinoStatusChanged(DosinoStatusChangedEventArgs e)
        {
            DosinoStatusChangedEvent?.Invoke(this, e);
        }

        protected virtual void RaiseDosinoStateChanged(IcStateChangedEventArgs e)
        {
            DosinoStateChangedEvent?.Invoke(this, e);
        }
        /// <summary>
        /// Forwards both message texts to CustomLogError and adds this device's DeviceNum, so
        /// handlers can tell which device logged; timeout defaults to false.
        /// </summary>
        protected void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish, bool timeout = false)
        {
            CustomLogError?.Invoke(errorCode, errorMessageInLocalLanguage, errorMessageInEnglish, DeviceNum, timeout);
        }


        protected virtual void RaiseStateChanged(IcStateChangedEventArgs e)
        {
            StateChangedEvent?.Invoke(this, e);
        }

        protected virtual void RaiseStatusChanged(IcStatusChangedEventArgs e)
        {
            StatusChangedEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Packs the arguments into IcStatusChangedEventArgs and raises StatusChanged on a
        /// thread-pool thread, so the caller returns without waiting for handlers. Handlers
        /// therefore run on another thread, and two broadcasts queued close together may reach them
        /// in either order.
        /// </summary>
        private void BroadcastStatusChanged(int instrumentID, int deviceID, int index, DeviceProperty itemId, object value,
            ItemValueType type)
        {
            Debug.Log(Debug.Traces, "start");
            ThreadPool.QueueUserWorkItem(c => RaiseStatusChanged(new IcStatusChangedEventArgs
            {
                InstrumentId = instrumentID,
                DeviceId = deviceID,
                Index = index,
                ItemId = itemId,
                Value = value,
                Type = type
            }));
            Debug.Log(Debug.Traces, "end");
        }

        /// <summary>
        /// Switches a column heater through MainControl and logs the outcome as an information or
        /// warning entry. If icControl or MainControl is null, nothing is sent or logged and
        /// CommunicationError is returned. An exception is logged and the last assigned result is
        /// returned, which is the controller's reply if the throw came after the call.
        /// </summary>
        private ReturnState ColumnHeaterOnOff(int deviceID, int index, OnOff onOff, string temperature, LogExecutionType logExecutionType)
        {
            Debug.Log(1, "start");
            var result = ReturnState.CommunicationError;
            try
            {
                if (icControl?.MainControl != null)
                {
                    result = icControl.MainControl.ColumnHeaterOnOff(deviceID, index, onOff);

                    string log = $"ColumnHeaterOnOff({index}) = {onOff} : {result}";
                    Debug.Log(1, log);
                    ExecutionState executionState = ExecutionState.succeeded;
                    ELogErrorCodes logErrorCode = ELogErrorCodes.eLogInformationMessage;
                    // Any reply other than Ok marks the action failed, lowers the log entry to a
                    // warning and raises the instrument-failed notification, but the reply is
                    // still returned to the caller.
                    if (result != ReturnState.Ok)
                    {
                        executionState = ExecutionState.failed;
                        logErrorCode = ELogErrorCodes.eLogWarningMessage;
                        Debug.LogErrorFormat(Debug.Errors, "ColumnHeaterOnOff failed (result = {0})", result);
                        RaiseInstrumentFailed();
                    }

                    IList<IList<string>> paramListObj;
                    IList<IList<string>> paramList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                    // The object parameters carry the temperature in the second slot only when
                    // switching on, and the device name in the ninth slot either way.
                    // DirectControl picks the plain turned-on/off action; any other execution type
                    // picks the program variant.
                    LogActionType logActionType;
                    if (onOff == OnOff.On)
                    {
                        paramListObj = LogHelper.Instance.GetParamList(null, temperature, "", "", "", "", "", "", configDataObject.DeviceName, "");
                        logActionType = (logExecutionType == LogExecutionType.DirectControl) ? LogActionType.ColumnHeaterTurnedOn : LogActionType.ColumnHeaterProgrammumTurnedOn;
                    }
                    else
                    {
                        paramListObj = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                        logActionType = (logExecutionType == LogExecutionType.DirectControl) ? LogActionType.ColumnHeaterTurnedOff : LogActionType.ColumnHeaterProgrammumTurnedOff;
                    }
                    var logMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, executionState, paramListObj, paramList);
                    RaiseLogError(logErrorCode, logMessage, logMessage);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }
            Debug.Log(1, "end");
            return result;
        }

        /// <summary>
        /// Flags each column slot whose reported ColumnId has a non-empty CatNo while the
        /// configured column at the same position has a negative Index. Messages are concatenated
        /// onto errorMessage with no separator. Columns are matched by position i, so the
        /// configuration needs at least as many columns as ColumnId; otherwise the exception is
        /// logged and the flag returned as it stood.
        /// </summary>
        private static bool CompareColumns(ConfigurationObject configurationObject, object icObject, ref string errorMessage)
        {
            bool rsp = true;
            try
            {
                var coloumns = ((IcDictionary) icObject).ColumnId;

                for (var i = 0; i < coloumns.Length; i++)
                    if (coloumns[i].Ident.CatNo != "" && configurationObject.Instrument.Columns[i].Index < 0)
                    {
 
                        var paramListObj = LogHelper.Instance.GetParamList(null, "ColumnID", configurationObject.Instrument.Columns[i].Index.ToString(), "", "", "", "", "", "", "");
                            
                        var paramList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        errorMessage += LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationModuleNotConnected, ExecutionState.failed, paramListObj, paramList);
                            

  
                        rsp = false;
                    };
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }
            return rsp;
        }

        /// <summary>
        /// Returns true only if every comparison passes. Each comparer still runs after an earlier
        /// failure, so errorMessages collects every mismatch. An exception anywhere is logged, and
        /// the result reached so far is returned with the messages gathered up to then.
        /// </summary>
        private bool CompareConfiguration(ConfigurationObject configurationObject, out List<string> errorMessages)
        {
            Debug.Log(1, string.Empty);
            var result = true;
            errorMessages = new List<string>();
            try
            {
                var sysObject = icControl.GetSystemObject();
                // The dosing unit check assigns result directly because it runs first; every later
                // check can only lower it to false.
                result = CompareDosUnits(configurationObject, sysObject, ref errorMessages);
                if (!CompareRemBoxes(configurationObject, sysObject, ref errorMessages))
                    if (result)
                        result = false;
                var icObject = icControl.GetIcObject();
                // Shared across the six CompareModules calls, which add the modules they find; the
                // list is then counted for extension modules. The detector checks build their own
                // lists and add nothing here.
                var compareModules = new List<ICModule>();
                if (!CompareModules("Co2Suppressor", configurationObject, icObject, ref errorMessages, ref compareModules))
                    if (result)
                        result = false;
                if (!CompareModules("Degasser", configurationObject, icObject, ref errorMessages, ref compareModules))
                    if (result)
                        result = false;
                if (!CompareModules("Injector", configurationObject, icObject, ref errorMessages, ref compareModules))
                    if (result)
                        result = false;
                if (!CompareModules("PerPump", configurationObject, icObject, ref errorMessages, ref compareModules))
                    if (result)
                        result = false;
                if (!CompareModules("Pump", configurationObject, icObject, ref errorMessages, ref compareModules))
                    if (result)
                        result = false;
                if (!CompareModules("Suppressor", configurationObject, icObject, ref errorMessages, ref compareModules))
                    if (result)
                        result = false;
                if (!CompareDetectors("Detector", configurationObject, icObject, ref errorMessages))
                    if (result)
                        result = false;
                if (!CompareDetectors("VADetector", configurationObject, icObject, ref errorMessages))
                    if (result)
                        result = false;
                // The heater check applies only when the instrument type looked up from
                // FirmwareReplyType has a column heater. An empty Temp in the reported heater info
                // then counts as a failure.
                if (InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType).ColumnHeater)
                {
                    if (((IcDictionary) icObject).ColumnHeater.Info.Temp == string.Empty)
                    {
                        var paramListObj = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                        var paramList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationColumnHeater,
                            ExecutionState.failed, paramListObj, paramList);
                        errorMessages.Add(errorMessage);
                        result = false;
                    }
                }

                // Example: 3 counted extension modules against 2 configured gives "higher"; 1
                // against 2 keeps "less". Equal counts add no message.
                var message = "less";
                var configExtensionModules = configurationObject.Instrument.ExtensionModules.Count;
                var compareExtensionModules = GetExtensionModulesCount(compareModules);
                if (compareExtensionModules != configExtensionModules)
                {
                    if (compareExtensionModules > configExtensionModules)
                        message = "higher";
                    var paramListObj = LogHelper.Instance.GetParamList(null, compareExtensionModules.ToString(), message, configExtensionModules.ToString(), "", "", "", "", configDataObject.DeviceName, "");

                    var paramList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationExtensionModules,
                            ExecutionState.failed, paramListObj, paramList);

                    errorMessages.Add(errorMessage);
                    result = false;
                }

            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }
            Debug.Log(1, "end");
            return result;
        }

        /// <summary>
        /// Dispatches on moduleName; any name other than the two cases returns true with no
        /// message. The hardware check runs first, and its failure adds no message. Only when it
        /// passes are the reported modules, with fixed type and serial values, handed to
        /// CompareModules, which may add messages.
        /// </summary>
        private static bool CompareDetectors(string moduleName, ConfigurationObject configurationObject, object icObject, ref List<string> errorMessages)
        {
            Debug.Log(1, "moduleName=" + moduleName);
            var result = true;
            try
            {
                var compareModules = new List<ICModule>();
                switch (moduleName)
                {
                    case "Detector":
                        var detectors = ((IcDictionary) icObject).Detector;
                        result = CompareConductivityDetectors(detectors, configurationObject);
                        compareModules.AddRange(detectors.Select(module => new ICModule
                        {
                            BaugruppenNr = module.Ident.BaugruppenNr,
                            ExtensionModuleType = "xxxx.xxxx",
                            ExtensionModuleSerial = "-1"
                        }));
                            
                        if (result)
                            result = CompareModules(moduleName, compareModules, configurationObject, ref errorMessages);
                        break;
                    case "VADetector":
                        var vaDetectors = ((IcDictionary) icObject).VADetector;
                        result = CompareAmperometricDetectors(vaDetectors, configurationObject);
                        compareModules.AddRange(vaDetectors.Select(module => new ICModule
                        {
                            BaugruppenNr = module.Ident.BaugruppenNr,
                            ExtensionModuleType = "xxxx.xxxx",
                            ExtensionModuleSerial = "-1"
                        }));
                        if (result)
                            result = CompareModules(moduleName, compareModules, configurationObject, ref errorMessages);
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// For each reported detector not marked "UnDefined", requires some configured detector
        /// with the same Index, whatever its name. A missing one yields a not-configured message
        /// with the 1-based position; e.g. a detector found at array index 2 with no configured
        /// Index 2 is reported as "Detector", "3".
        /// </summary>
        private static bool CompareConductivityDetectorsOld(Detector[] detectors, ConfigurationObject configurationObject,
            ref List<string> errorMessages)
        {
            Debug.Log(1, string.Empty);
            var result = true;
            for (var i = 0; i < detectors.Length; i++)
            {
                if (detectors[i].Ident.BaugruppenNr == "UnDefined")
                    continue;

                var exist = false;
                foreach (var detector in configurationObject.Instrument.Detectors)
                    if (detector.Index == i)
                    {
                        exist = true;
                        break;
                    }
                if (!exist)
                {
                    result = false;
                    var paramListObj = LogHelper.Instance.GetParamList(null, "Detector", (i + 1).ToString(), detectors[i].Ident.BaugruppenNr, "", "", "", "", "", "");

                    var paramList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationModuleNotConfigured,
                        ExecutionState.failed, paramListObj, paramList);

                    errorMessages.Add(errorMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Fails when any configured detector named "Detector" points at a slot whose reported
        /// BaugruppenNr is "UnDefined", stopping at the first such slot. There is no try here, so a
        /// configured Index outside the array throws to the caller, where CompareDetectors logs it.
        /// </summary>
        private static bool CompareConductivityDetectors(Detector[] detectors, ConfigurationObject configurationObject)
        {
            Debug.Log(1, string.Empty);
            bool result = true;
            List<InstrumentDetector> instrumentDetectors = configurationObject.Instrument.Detectors.FindAll(det => det.Name == "Detector");
            foreach (var detector in instrumentDetectors)
            {
                if (detectors[detector.Index].Ident.BaugruppenNr == "UnDefined")
                {//异常
                    result = false;
                    break;
                }
            }

            if(result)
            {
                for (int index = 0; index < detectors.Length; ++index)
                {
                    if (detectors[index].Ident.BaugruppenNr != "UnDefined")
                    {
                        configurationObject.Instrument.Detectors.Exists(det => det.Index == index && det.Name == "Detector");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same pattern as the conductivity check above, but a configured entry also needs Type
        /// equal to the reported BaugruppenNr. A detector present at index 1 with no entry matching
        /// both Index 1 and that type is reported as "VADetector", "2".
        /// </summary>
        private static bool CompareVaDetectors(VADetector[] detectors, ConfigurationObject configurationObject,
            ref List<string> errorMessages)
        {
            Debug.Log(1, string.Empty);
            var result = true;
            for (var i = 0; i < detectors.Length; i++)
            {
                if (detectors[i].Ident.BaugruppenNr == "UnDefined")
                    continue;

                var exist = false;
                foreach (var detector in configurationObject.Instrument.Detectors)
                    if (detector.Index == i && detector.Type == detectors[i].Ident.BaugruppenNr)
                    {
                        exist = true;
                        break;
                    }
                if (!exist)
                {
                    result = false;
                    var paramListObj = LogHelper.Instance.GetParamList(null, "VADetector", (i + 1).ToString(), detectors[i].Ident.BaugruppenNr, "", "", "", "", "", "");

                    var paramList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationModuleNotConfigured,
                        ExecutionState.failed, paramListObj, paramList);
                    errorMessages.Add(errorMessage);
                }
            }
            return result;
        }

        /// <summary>
        /// Applies the same rule as CompareConductivityDetectors to configured entries named
        /// "VADetector". An Index outside the reported array throws to CompareDetectors.
        /// </summary>
        private static bool CompareAmperometricDetectors(VADetector[] vaDetectors, ConfigurationObject configurationObject)
        {
            Debug.Log(1, string.Empty);
            bool result = true;
            List<InstrumentDetector> instrumentDetectors = configurationObject.Instrument.Detectors.FindAll(det => det.Name == "VADetector");
            foreach (var detector in instrumentDetectors)
            {
                if (vaDetectors[detector.Index].Ident.BaugruppenNr == "UnDefined")
                {//异常
                    result = false;
                    break;
                }
            }

            if (result)
            {
                for (int index = 0; index < vaDetectors.Length; ++index)
                {
                    if (vaDetectors[index].Ident.BaugruppenNr != "UnDefined")
                    {
                        configurationObject.Instrument.Detectors.Exists(det => det.Index == index && det.Name == "Detector");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Checks each configured MSB device against the dosing unit at its Index. The
        /// not-connected message numbers the device by its 1-based configuration position i. The
        /// type and volume messages number it by the 1-based unit index j. Example: the first
        /// configured device with Index 2 is reported as "1" in the first case and "3" in the
        /// others.
        /// </summary>
        private bool CompareDosUnits(ConfigurationObject configurationObject, object sysObject, ref List<string> errorMessages)
        {
            Debug.Log(1, string.Empty);
            var result = true;
            try
            {
                var units = ((SYS) sysObject).Info.Assembly.DosUnits;
                for (var i = 0; i < configurationObject.Instrument.MsbDevices.Count; i++)
                {
                    var msbDevice = configurationObject.Instrument.MsbDevices[i];
                    // An Index beyond the reported DosUnits throws here; the catch logs it and the
                    // method returns the result reached so far, skipping the remaining devices.
                    var dosUnit = ((SYS) sysObject).Info.Assembly.DosUnits[msbDevice.Index];

                    if (dosUnit.type == "0" && msbDevice.Type == "800")
                    {
                        var paramListObj = LogHelper.Instance.GetParamList(null, (i + 1).ToString(), msbDevice.Type, "", "", "", "", "", configDataObject.DeviceName, "");

                        var paramList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationMSBDeviceNotConnected,
                            ExecutionState.failed, paramListObj, paramList);
                        errorMessages.Add(errorMessage);
                        result = false;
                    }
                    // Only the unit at msbDevice.Index with a type other than "0" passes the
                    // filter, so at most one unit per device is compared. A type mismatch is
                    // reported before the cylinder volume is compared, so one device gives at most
                    // one of these two messages.
                    for (var j = 0; j < units.Length; j++)
                    {
                        dosUnit = ((SYS) sysObject).Info.Assembly.DosUnits[j];
                        if (dosUnit.type == "0" || j != msbDevice.Index)
                            continue;
                        if (dosUnit.type != msbDevice.Type)
                        {
                            var paramListObj = LogHelper.Instance.GetParamList(null, (j + 1).ToString(), dosUnit.type, msbDevice.Type, "", "", "", "", configDataObject.DeviceName, "");

                            var paramList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationMSBDeviceTypeDoesNotMatch,
                                ExecutionState.failed, paramListObj, paramList);
                            errorMessages.Add(errorMessage);
                            result = false;
                        }
                        else if (dosUnit.ExV != msbDevice.Volume)
                        {
                            var paramListObj = LogHelper.Instance.GetParamList(null, (j + 1).ToString(), dosUnit.ExV, msbDevice.Volume, "", "", "", "", configDataObject.DeviceName, "");

                            var paramList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationMSBDeviceCylinderVolume,
                                ExecutionState.failed, paramListObj, paramList);
                            errorMessages.Add(errorMessage);
                            result = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }
            return result;
        }



        /// <summary>
        /// Returns the ELCDetectorModeParamsStmtCtrl cached for the current MainControl, creating
        /// and caching one on first use. It throws a plain Exception if icControl, MainControl or
        /// InstrumentsDictionary is null.
        /// </summary>
        private ELCDetectorModeParamsStmtCtrl GetELCDetectorModeParamsStmtCtrl()
        {
            Debug.Log(1, string.Empty);
            if (icControl == null)
            {
                throw new Exception("icControl == null");
            }

            if (icControl.MainControl == null)
            {
                throw new Exception("icControl.MainControl == null");
            }

            if (icControl.InstrumentsDictionary != null)
            {
                Module moduleDic =
                icControl.InstrumentsDictionary.Modules.Find(
                    module => (module.Name == "VADetector"));

                // The cache is keyed only by MainControl. Once an instance exists it is returned
                // whether or not a "VADetector" module is present, so the choice between the two
                // constructors below is made only on first creation.
                ELCDetectorModeParamsStmtCtrl ctrl =
                    elcDetectorModeParamsStmtCtrlList.Find(
                        ctrlTmp => (ctrlTmp.myDeviceControl == icControl.MainControl));

                if (moduleDic != null) //使用设备配置文件
                {
                    if (ctrl == null)
                    {
                        // With a "VADetector" module in the instruments dictionary, the new
                        // controller is bound to that module's DeviceID and Index; otherwise the
                        // MainControl-only constructor is used.
                        ctrl = new ELCDetectorModeParamsStmtCtrl(icControl.MainControl,
                            moduleDic.DeviceID, moduleDic.Index);
                        elcDetectorModeParamsStmtCtrlList.Add(ctrl);
                    }
                    return ctrl;
                }
                else //使用默认配置文件
                {
                    if (ctrl == null)
                    {
                        ctrl = new ELCDetectorModeParamsStmtCtrl(icControl.MainControl);
                        elcDetectorModeParamsStmtCtrlList.Add(ctrl);
                    }
                    return ctrl;
                }
            }
            else
                throw new Exception("icControl.InstrumentsDictionary == null");
        }
    }
}
