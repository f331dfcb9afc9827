/*
 * Turns property requests and direct commands into calls on virgoControlDevice, and drives the end
 * of a run. Property reads are queued on thread-pool workers and return at once. The heater, cell,
 * MSM, pump, degasser and suppressor setters run inside DataObjectLock, so they never overlap each
 * other. Run-state changes are only recorded in NewRunState under ThreadStateUpdateLock. At run
 * end, StartPostRun either enters post run or goes straight to SetupIdleMode. TurnOffComponents
 * stops module groups by plug-in type and signals turnOffComponentsPerformed, which SetupIdleMode
 * checks to decide whether to skip the MSM.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.Types;
using Infragistics.Win;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.OEMInterface;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.Virgo.Method;
using ReturnState = Velvivel.IC.Control.Interfaces.ReturnState;

namespace Velvivel.IC.RCNet.Virgo {
    public partial class ControlIF : IRCControlAutosampler
    {
        /// <summary>
        /// Queues a read of one Dosino property on the thread pool and returns before the device is
        /// contacted, so no value comes back to the caller. Property ids without a case are
        /// silently ignored.
        /// </summary>
        private void RequestDosinoPropertyValue(int index, Communication.DosinoPropertyEnum propertyId)
        {
            Debug.LogFormat(Debug.Level.Debug, $"[index={index}, PropertyId={propertyId}]");
            // Every exception inside the worker is caught and logged, because an unhandled
            // exception on a pool thread would end the process.
            ThreadPool.QueueUserWorkItem(c => {
                // Pool threads are reused and a thread's name can be set only once, so it is named
                // only while still unnamed.
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "OnDosinoRequestGetPropertyValue";
                try {
                    switch (propertyId) {
                    case Communication.DosinoPropertyEnum.CylinderVolume:
                        virgoControlDevice.DosinoCylinderVolume(index);
                        break;
                    case Communication.DosinoPropertyEnum.Volume:
                        virgoControlDevice.DosinoVolume(index);
                        break;
                    case Communication.DosinoPropertyEnum.Status:
                        virgoControlDevice.DosinoStatus(index);
                        break;
                    case Communication.DosinoPropertyEnum.CockPosition:
                        virgoControlDevice.DosinoCockPosition(index);
                        break;
                    case Communication.DosinoPropertyEnum.PistonPosition:
                        virgoControlDevice.DosinoPistonPosition(index);
                        break;
                    case Communication.DosinoPropertyEnum.SerialNumber:
                        virgoControlDevice.DosinoSerialNumber(index);
                        break;
                    }
                }
                catch (Exception ex) {
                    Debug.LogErrorFormat(Debug.Level.Debug, "{0}", ex);
                }
            });
        }
        /// <summary>
        /// Fire-and-forget: the device call runs on a pool thread. The "end" log line is written as
        /// soon as the work is queued, usually before the request has run.
        /// </summary>
        private void RequestPropertyValue(int instrumentID, int deviceId, int index,
            DeviceProperty propertyId)
        {
            Debug.Log(Debug.Level.Debug, "start");
            ThreadPool.QueueUserWorkItem(c => {
                    if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "RequestPropertyValue";
                try {
                    // With no device object the worker does nothing and logs nothing.
                    virgoControlDevice?.RequestPropertyValue(instrumentID, deviceId, index, propertyId);
                }
                catch (Exception ex) {
                    Debug.LogErrorFormat(Debug.Level.Debug, "{0}", ex);
                }
            });
            Debug.Log(Debug.Level.Debug, "end");
        }
        /// <summary>
        /// Same queuing pattern as RequestPropertyValue, but forwards to the device's virtual
        /// property request.
        /// </summary>
        private void RequestVirtualPropertyValue(int instrumentID, int deviceId, int index,
            DeviceProperty propertyId)
        {
            Debug.Log(Debug.Level.Debug, "start");
            ThreadPool.QueueUserWorkItem(c => {
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "RequestVirtualPropertyValue";
                try {
                    virgoControlDevice?.RequestVirtualPropertyValue(instrumentID, deviceId, index, propertyId);
                }
                catch (Exception ex) {
                    Debug.LogErrorFormat(Debug.Level.Debug, "{0}", ex);
                }
            });
            Debug.Log(Debug.Level.Debug, "end");
        }

        /// <summary>
        /// Only records the wanted state under ThreadStateUpdateLock. BasicState.RunState is not
        /// changed here, so callers must not expect the new state to be visible right after the
        /// call.
        /// </summary>
        private void RequestRunStateChange(EDeviceRunStates state) {
            Debug.Log(Debug.Level.Debug, $"state={state}");
            lock (ThreadStateUpdateLock) {
                NewRunState = state;
            }
        }

        /// <summary>
        /// Converts seconds to minutes, rounded down to one decimal. For example, 125 s gives 125/6
        /// = 20.83, floored to 20, then /10 = 2.0 min. 59 s gives 9.83, floored to 9, which is 0.9
        /// min. Negative input floors away from zero: -5 gives -0.1. The result is 0.0 if the
        /// conversion throws.
        /// </summary>
        private double SecToMin(int value) {
            double minutes = 0.0;
            try
            {
                // convert sec to min
                minutes = Math.Floor(value/6f)/10;
            }
            catch (Exception ex) {
                Debug.LogErrorFormat(Debug.Level.Debug, "{0}", ex);
            }
            return minutes;
        }

        /// <summary>
        /// Pushes configured detector settings to the device. A detector named "Detector" gets its
        /// cell constant and then its thermostat. A "VADetector" has its cell switched off as part
        /// of instrument initialization. Detectors with any other name are skipped.
        /// </summary>
        private void SendConfigSettings()
        {
            Debug.Log();
            // Cell constant
            foreach (InstrumentDetector det in configDataObject.Instrument.Detectors)
            {
                if (det.Name == "Detector")
                {
                    virgoControlDevice.SetCellConstant(det.Index, det.CellConstant);

                    virgoControlDevice.SetDetectorThermostat(det.Index, det.Thermostat);
                }
                else if (det.Name == "VADetector")
                {
                    // SetCellOnOff looks up the first "VADetector" itself rather than using det.
                    // With several such detectors, the same first one is switched off once per
                    // match.
                    SetCellOnOff(CellState.Off, LogExecutionType.InstrumentInitialization);
                }
            }
        }
        /// <summary>
        /// Off and On both hand the whole command to ColumnHeaterOnOff. The direction therefore
        /// comes from the command's parameters, not from which of the two methods is called.
        /// </summary>
        private void SetColumnHeaterOff(DirectCommand directCommand, LogExecutionType logExecutionType) {
            Debug.Log();

            lock (DataObjectLock) {
                ColumnHeaterOnOff(directCommand, logExecutionType);
            }
        }
        private void SetColumnHeaterOn(DirectCommand directCommand, LogExecutionType logExecutionType) {
            Debug.Log();

            lock (DataObjectLock) {
                ColumnHeaterOnOff(directCommand, logExecutionType);
            }
        }

        /// <summary>
        /// Sets the amperometric cell temperature from a direct command. Nothing is sent when
        /// Params is null or empty.
        /// </summary>
        private void SetCellTemperature(DirectCommand directCommand, LogExecutionType logExecutionType) {
            Debug.Log();
            lock (DataObjectLock) {
                Debug.Log(Debug.Level.Debug, "start");
                try {
                    if (directCommand.Params?.Count > 0) {
                        // Stays 0 when no parameter carries the temperature id. When the id
                        // appears more than once, the last value wins.
                        double temperature = 0;
                        foreach (CommandParam param in directCommand.Params) {
                            switch (param.ID) {
                                case (int)VirgoDevicePropertySet.AmperometricDetectorTemperature:
                                    // This is an unboxing cast: a value not boxed as double throws
                                    // InvalidCastException, which is caught and logged below.
                                    temperature = (double) param.Value;
                                    Debug.Log(Debug.Level.Debug, $"temperature={temperature}");
                                    break;
                            }
                        }

                        var det = ConfigDataObject.Instrument.Detectors.Find(
                            delegate(InstrumentDetector detector) { return detector.Name == "VADetector"; });
                        // Without a configured "VADetector" the command is dropped without a
                        // message.
                        if (det != null)
                        {
                            var amperometricDetector = MethodDataObject.AmperometricDetector.GetEmpowerMethod(det.Index);
                            // The detector's index selects the method settings, while the device
                            // call itself is made with 0 as its first argument.
                            virgoControlDevice?.SetCellTemperature(0, amperometricDetector, (float) temperature, logExecutionType);
                        }
                        
                    }
                }
                catch (Exception ex) {
                    Debug.LogErrorFormat(Debug.Level.Debug, "{0}", ex);
                }

                Debug.Log(Debug.Level.Debug, "end");
            }
        }
        
        private void SetColumnHeaterTemperature(DirectCommand directCommand, LogExecutionType logExecutionType) {
            Debug.Log();

            lock (DataObjectLock) {
                ColumnHeaterSetTemperature(directCommand, logExecutionType);
            }
        }

        /// <summary>
        /// Goes straight to the device under DataObjectLock, so a manual step cannot interleave
        /// with the other locked setters.
        /// </summary>
        private void MSMStepManual(DirectCommand directCommand, LogExecutionType logExecutionType) {
            Debug.Log();

            lock (DataObjectLock) {
                virgoControlDevice.MSMStepManual(directCommand, logExecutionType);
            }
        }

        /// <summary>
        /// Unlike the other setters, the MSM auto-step calls carry no log execution type.
        /// </summary>
        private void SetMSMAutoStepInterval(DirectCommand directCommand) {
            Debug.Log();

            lock (DataObjectLock) {
                MSMAutoStepInterval(directCommand);
            }
        }
        private void SetMSMAutoStepOff(DirectCommand directCommand) {
            Debug.Log();

            lock (DataObjectLock) {
                MSMAutoStepOff(directCommand);
            }
        }
        private void SetPeristalticPumpOnOff(DirectCommand directCommand, LogExecutionType logExecutionType) {
            Debug.Log();

            lock (DataObjectLock) {
                PeristalticPumpOnOff(directCommand, logExecutionType);
            }
        }
        private void SetDegasserOnOff(DirectCommand directCommand, LogExecutionType logExecutionType) {
            Debug.Log();

            lock (DataObjectLock) {
                DegasserOnOff(directCommand, logExecutionType);
            }
        }

        private void SetMCSOnOff(DirectCommand directCommand, LogExecutionType logExecutionType) {
            Debug.Log();

            lock (DataObjectLock) {
                MCSOnOff(directCommand, logExecutionType);
            }
        }
        /// <summary>
        /// Sends the cell state for the first detector named "VADetector". When none is configured,
        /// nothing is sent. This overload takes no lock of its own: the DirectCommand overload
        /// calls it inside DataObjectLock, while SendConfigSettings and StopAmperometricDetector
        /// call it without one.
        /// </summary>
        public void SetCellOnOff(CellState cellState, LogExecutionType logExecutionType) {
            Debug.Log();

            try {
                var det = ConfigDataObject.Instrument.Detectors.Find(
                    delegate(InstrumentDetector detector) { return detector.Name == "VADetector"; });
                if (det != null)
                {
                    virgoControlDevice?.SetCellOnOff(cellState, logExecutionType, det.Index);
                }
            }
            catch (Exception ex) {
                Debug.LogErrorFormat(Debug.Level.Debug, "{0}", ex);
            }

            Debug.Log(Debug.Level.Debug, "end");
        }
        
        /// <summary>
        /// Reads the cell state from a direct command and always logs the switch as DirectControl.
        /// Null or empty Params sends nothing.
        /// </summary>
        public void SetCellOnOff(DirectCommand directCommand) {
            Debug.Log();

            lock (DataObjectLock) {
                Debug.Log(Debug.Level.Debug, "start");
                try
                {
                    if (directCommand.Params?.Count > 0)
                    {
                        // Defaults to Off, so a non-empty parameter list without a CellOnOff entry
                        // switches the cell off. If the id repeats, the last value wins.
                        var cellOnOff = CellState.Off;
                        foreach (CommandParam param in directCommand.Params)
                        {
                            switch (param.ID)
                            {
                                case (int)VirgoDevicePropertySet.CellOnOff:
                                    cellOnOff = (CellState) param.Value;
                                    break;
                            }
                        }
                        SetCellOnOff(cellOnOff, LogExecutionType.DirectControl);
                    }
                }
                catch (Exception ex) {
                    Debug.LogErrorFormat(Debug.Level.Debug, "{0}", ex);
                }
                Debug.Log(Debug.Level.Debug, "end");
            }
        }

   
        /// <summary>
        /// Switches a pump off. pumpOnList is cleared only for indices where the device returned
        /// Ok, so a failed pump stays marked as on.
        /// </summary>
        private void SetPumpOff(DirectCommand directCommand, LogExecutionType logExecutionType, bool skipGradientPumps) {
            Debug.Log();

            lock (DataObjectLock) {
                // When the addressed pump belongs to a gradient, every gradient pump among indices
                // 0 to 3 is switched off. For example, with pumps 0 and 2 in a gradient, a command
                // for pump 2 stops both 0 and 2. StopPumps passes skipGradientPumps as true
                // because it already visits each pump itself.
                if (!skipGradientPumps && IsPartOfGradient(directCommand.Index)) {
                    for (int i = 0; i < 4; i++) {
                        if (IsPartOfGradient(i)) {
                            // This overwrites the caller's command object. After the loop,
                            // directCommand.Index holds the last gradient index visited.
                            directCommand.Index = i;
                            var result = PumpOnOff(logExecutionType, directCommand);
                            if (result == ReturnState.Ok) {
                                pumpOnList[directCommand.Index] = false;
                            }
                        }
                    }
                } else {
                    var result = PumpOnOff(logExecutionType, directCommand);
                    if (result == ReturnState.Ok) {
                        pumpOnList[directCommand.Index] = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Unlike SetPumpOff, this never expands to gradient partners: only the addressed pump is
        /// started and marked as on.
        /// </summary>
        private void SetPumpOn(DirectCommand directCommand, LogExecutionType logExecutionType) {
            Debug.Log();

            lock (DataObjectLock) {
                if (PumpOnOff(logExecutionType, directCommand) == ReturnState.Ok) {
                    pumpOnList[directCommand.Index] = true;
                }
            }
        }

        /// <summary>
        /// Puts the controller into idle. The run flags are reset under DataObjectLock, and then
        /// eRIdle is requested.
        /// </summary>
        private void SetupIdleMode() {
            Debug.Log();

            lock (DataObjectLock) {
                runStarted = false;
                postRunStartTime = DateTime.MinValue;
            }

            RequestRunStateChange(EDeviceRunStates.eRIdle);
                
            // WaitOne(0) checks without blocking whether TurnOffComponents has signaled the
            // handle. If it has, the device's idle setup is told to skip the MSM.
            var skipMSM = turnOffComponentsPerformed.WaitOne(0);
            Debug.Log(Debug.Level.Debug, $"skipMSM={skipMSM}");
            // The run-state request above is recorded even when disconnected. Only the device call
            // depends on the connection.
            if (BasicState.ConnectionState == EDeviceConnectionStates.Connected)
            {
                virgoControlDevice.SetupIdleMode(skipMSM);
            }
        }

        /// <summary>
        /// Hands configuration, method and a status snapshot to the device as start parameters. It
        /// returns early when no method is loaded.
        /// </summary>
        private void SetupMethod() {
            Debug.Log();

            if (methodDataObject == null)
                return;

            // Create a copy and pass around.
            var runInRunningMode = BasicState.RunState == EDeviceRunStates.eRIdle;

            var localMethodDataObject = MethodDataObject;

            var localStatusDataObject = StatusDataObjectCopy;

            // The Dosino control-mode state is initialized before the start parameters are sent.
            InitializeDosinoControlModeState();
            virgoControlDevice?.SetStartParameters(configDataObject, localMethodDataObject, localStatusDataObject,
                runInRunningMode);
        }

        /// <summary>
        /// Ends the timed part of a run. With a post time, the run enters eRPostRun and only the
        /// start time is stamped, so going idle is left to whatever watches postRunStartTime.
        /// Without a post time, the outcome depends on the time program and the abort flag, as the
        /// branches below show.
        /// </summary>
        private void StartPostRun() {
            Debug.Log();

            // Is PostRun needed?
            if (MethodDataObject.UsePostTime)
            {
                // Wait until instrument is finished or a timer has elapsed.      
                RequestRunStateChange(EDeviceRunStates.eRPostRun);

                lock (DataObjectLock) {
                    postRunStartTime = DateTime.UtcNow;
                }
            }
            else 
            {
                bool isAborted;
                lock (DataObjectLock)
                {
                    // The abort flag is read once under the lock, so both checks below see the
                    // same value.
                    isAborted = aborted;
                }

                // If the time program is neither Finished nor Cancelled and the run was not
                // aborted, a warning is raised. The method then returns without going idle.
                if (timeProgramEngineState != TimeProgramEngineState.Finished &&
                    timeProgramEngineState != TimeProgramEngineState.Cancelled &&
                    !isAborted)
                {
                    var paramListPost = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var paramListPre = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var returnMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                        LogActionType.TimeProgramNotFinish,
                        ExecutionState.failed, paramListPost, paramListPre);
                    RaiseLogError(ELogErrorCodes.eLogWarningMessage, returnMessage, returnMessage, false);
                    Debug.LogError(Debug.Level.Debug, returnMessage);
                    return;
                }

                // An aborted run skips the "post run started" message but still falls through to
                // SetupIdleMode.
                if (!isAborted)
                {
                    //log "Post run started"
                    var paramListPost = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");
                    var paramListPre = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var returnMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                        LogActionType.PostRunStarted,
                        ExecutionState.succeeded, paramListPost, paramListPre);
                    RaiseLogError(ELogErrorCodes.eLogInformationMessage, returnMessage, returnMessage, false);
                }
                SetupIdleMode();
            }
        }

        /// <summary>
        /// Switches off every existing degasser at indices 0 to 3 and raises one log entry per
        /// degasser. Success is logged as information and failure as a warning. The log names the
        /// degasser by its one-based number, so index 0 appears as "1". Nothing happens when no
        /// method is loaded.
        /// </summary>
        private void StopDegassers() {
            Debug.Log();

            if (methodDataObject == null)
                return;
            for (int i = 0; i < 4; i++) {
                if (ModuleExist("Degasser", i)) {
                    if (virgoControlDevice != null) {
                        ExecutionState resultState;
                        ELogErrorCodes errorCode;
                        if (virgoControlDevice.DegasserOnOff(0, i, OnOff.Off) == ReturnState.Ok) {
                            resultState = ExecutionState.succeeded;
                            errorCode = ELogErrorCodes.eLogInformationMessage;
                        } else {
                            resultState = ExecutionState.failed;
                            errorCode = ELogErrorCodes.eLogWarningMessage;
                        }

                        var paramListPost = LogHelper.Instance.GetParamList(null, (i + 1).ToString(), "off", "", "", "", "", "", configDataObject.DeviceName,
                            "");
                        var paramListPre = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        var returnMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.MethodDegasserOnOff,
                            resultState,
                            paramListPost, paramListPre);
                        RaiseLogError(errorCode, returnMessage, returnMessage, false);
                    }
                }
            }
        }

        /// <summary>
        /// The device writes its report into message. That message is then raised as information
        /// whatever it holds, including when no device is present and it stays empty.
        /// </summary>
        private void StopDosinos()
        {
            Debug.Log();

            var message = string.Empty;

            virgoControlDevice?.StopDosinos(LogExecutionType.RunningEngine, ref message);

            RaiseLogError(ELogErrorCodes.eLogInformationMessage, message, message, false);

            Debug.Log(Debug.Level.Debug, "end");
        }
        /// <summary>
        /// Same pattern as StopDegassers, applied to CO2 suppressors: off per existing index 0 to
        /// 3, with an information or warning entry for each and a one-based number in the text.
        /// </summary>
        private void StopMCSs() {
            Debug.Log();

            if (methodDataObject == null)
                return;
            for (int i = 0; i < 4; i++) {
                if (ModuleExist("Co2Suppressor", i)) {
                    if (virgoControlDevice != null) {
                        ExecutionState resultState;
                        ELogErrorCodes errorCode;
                        if (virgoControlDevice.MCSOnOff(0, i, OnOff.Off) == ReturnState.Ok) {
                            resultState = ExecutionState.succeeded;
                            errorCode = ELogErrorCodes.eLogInformationMessage;
                        } else {
                            resultState = ExecutionState.failed;
                            errorCode = ELogErrorCodes.eLogWarningMessage;
                        }

                        var paramListPost = LogHelper.Instance.GetParamList(null, (i + 1).ToString(), "off", "", "", "", "", "", configDataObject.DeviceName,
                            "");
                        var paramListPre = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        var returnMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.MethodMcsOnOff,
                            resultState,
                            paramListPost, paramListPre);
                        RaiseLogError(errorCode, returnMessage, returnMessage, false);
                    }
                }
            }
        }
        /// <summary>
        /// Builds an off command for each existing peristaltic pump. It goes through
        /// SetPeristalticPumpOnOff, so each stop is taken under DataObjectLock and logged as
        /// RunningEngine.
        /// </summary>
        private void StopPerPumps() {
            Debug.Log();

            if (methodDataObject == null)
                return;
            for (int i = 0; i < 4; i++) {
                if (ModuleExist("PerPump", i)) {
                    var directCommandParams = new List<CommandParam>
                    {
                        new CommandParam((int)VirgoDevicePropertySet.PeristalticPumpOnOff, OnOff.Off, CommandParam.ParamValueType.Enum)
                    };
                    DirectCommand directCommand = new DirectCommand(new Guid(), DirectControlCmdPumpOff, 0, i, directCommandParams);
                    SetPeristalticPumpOnOff(directCommand, LogExecutionType.RunningEngine);
                }
            }
        }

        /// <summary>
        /// For each existing pump at indices 0 to 3, resends the method's flow and pressure limits
        /// together with the off state and a start-up time of 0.
        /// </summary>
        private void StopPumps() {
            Debug.Log();

            if (methodDataObject != null)
            {
                for (int i = 0; i < 4; i++) {
                    if (ModuleExist("Pump", i)) {
                        double flow, pMinMPa, pMaxMPa;
                        // Flow and both limits are read together under a lock on the method
                        // object, so they come from the same method state.
                        lock (methodDataObject) {
                            flow = methodDataObject.Pumps[i].PumpFlow;
                            pMinMPa = methodDataObject.Pumps[i].PumpPMinMPa;
                            pMaxMPa = methodDataObject.Pumps[i].PumpPMaxMPa;
                        }

                        // Both limits are multiplied by ten before being sent as params 102 and
                        // 101. For example, pMaxMPa 35 MPa is sent as 350.
                        var pMaxBar = pMaxMPa * 10;
                        var pMinBar = pMinMPa * 10;
                        var directCommandParams = new List<CommandParam>
                        {
                            new CommandParam((int)VirgoDevicePropertySet.PumpFlow, flow, CommandParam.ParamValueType.Float),
                            new CommandParam((int)VirgoDevicePropertySet.PumpOnOff, OnOff.Off, CommandParam.ParamValueType.Enum),
                            new CommandParam((int)VirgoDevicePropertySet.PumpPressureMin, pMinBar, CommandParam.ParamValueType.Float),
                            new CommandParam((int)VirgoDevicePropertySet.PumpPressureMax, pMaxBar, CommandParam.ParamValueType.Float),
                            new CommandParam((int)VirgoDevicePropertySet.PumpStartUpTime, 0, CommandParam.ParamValueType.Integer)
                        };
                        DirectCommand directCommand = new DirectCommand(new Guid(), DirectControlCmdPumpOn, 0, i, directCommandParams);
                        // skipGradientPumps is true, so each loop pass stops only its own pump and
                        // gradient partners are not stopped twice.
                        SetPumpOff(directCommand, LogExecutionType.RunningEngine, true);
                    }
                }
            }
        }

        /// <summary>
        /// Stops module groups chosen by the command's StatusPluginType parameter. When the
        /// instrument is not connected, nothing is stopped and turnOffComponentsPerformed is not
        /// signaled.
        /// </summary>
        public void TurnOffComponents(bool abortRun, DirectCommand directCommand) {
            Debug.Log();

            var localStatus = BasicState;

            // Defaults to All when the command carries no plug-in type. If the id repeats, the
            // last value wins.
            StatusPlugIn.StatusPluginType statusPluginType = StatusPlugIn.StatusPluginType.All;
            if (localStatus.ConnectionState == EDeviceConnectionStates.Connected)
            {
                // The handle is signaled before any module is stopped, so a later SetupIdleMode
                // skips the MSM even if a stop below throws.
                turnOffComponentsPerformed.Set();
                foreach (CommandParam param in directCommand.Params) {
                    switch (param.ID) {
                        case (int)VirgoDevicePropertySet.StatusPluginType:
                            statusPluginType =
                                (StatusPlugIn.StatusPluginType) param.Value;
                            break;
                    }
                }

                Debug.Log(Debug.Level.Debug, "statusPluginType=" + statusPluginType);
                switch (statusPluginType) {
                    // All runs every group, in order: pumps, column heaters, detector cell, MSM
                    // pause, peristaltic pumps, suppressors, degassers and Dosinos.
                    // AllOtherModules covers the MSM pause, peristaltic pumps, suppressors and
                    // degassers, and MsbDevices covers the Dosinos.
                    case StatusPlugIn.StatusPluginType.All:
                        StopPumps();
                        ColumnHeatersOff(LogExecutionType.RunningEngine);
                        StopAmperometricDetector();
                        virgoControlDevice.SetMsmPauseStepping();
                        StopPerPumps();
                        StopMCSs();
                        StopDegassers();
                        StopDosinos();
                        break;
                    case StatusPlugIn.StatusPluginType.PumpsAndInjectors:
                        StopPumps();
                        break;
                    case StatusPlugIn.StatusPluginType.ColumnOvensAndColumns:
                        ColumnHeatersOff(LogExecutionType.RunningEngine);
                        break;
                    case StatusPlugIn.StatusPluginType.Detectors:
                        StopAmperometricDetector();
                        break;
                    case StatusPlugIn.StatusPluginType.AllOtherModules:
                        virgoControlDevice.SetMsmPauseStepping();
                        StopPerPumps();
                        StopMCSs();
                        StopDegassers();
                        break;
                    case StatusPlugIn.StatusPluginType.MsbDevices:
                        StopDosinos();
                        break;
                    default:
                        // A plug-in type without a case throws to the caller. By then the handle
                        // has already been set.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Switches the amperometric cell off, logged as RunningEngine. It takes no lock.
        /// </summary>
        private void StopAmperometricDetector() {
            Debug.Log();

            SetCellOnOff(CellState.Off, LogExecutionType.RunningEngine);
        }

        /// <summary>
        /// Stores the engine state without a lock. StartPostRun reads it to decide whether the time
        /// program ended.
        /// </summary>
        public void SetTimeProgramEngineState(TimeProgramEngineState state) {
            Debug.Log(Debug.Level.Debug, $"state={state}");
            this.timeProgramEngineState = state;
        }

        /// <summary>
        /// Sets every trace channel's runtime from the method's recording time, converting minutes
        /// to seconds. For example, 15 min gives 900 s. Channels are left unchanged while idle.
        /// </summary>
        private void UpdateChannelRuntimes() {
            Debug.Log();

            if (BasicState.RunState == EDeviceRunStates.eRIdle) {
                Debug.Log(Debug.Level.Debug, "skipping because eRIdle");
                return;
            }

            // Chromatogram and auxiliary channels are guarded by separate locks, so each list is
            // updated under its own lock.
            lock (chromDataObjectLock) {
                foreach (var channel in chromTraceChannels) {
                    channel.RuntimeInSecs = MethodDataObject.RecordingTime * 60;
                }
            }

            lock (auxDataObjectLock) {
                foreach (var channel in auxTraceChannels) {
                    channel.RuntimeInSecs = MethodDataObject.RecordingTime * 60;
                }
            }
        }
    }
}
