/*
 * Holds helper types for method start parameters and the routines that send a method's module
 * settings to the device, plus dose-in gradient upload and dosino bookkeeping.
 * SetStaticModulesStartParameters walks the instrument's modules by name, renumbers each one from
 * the running counters in a shared Offsets, and hands it to a per-type setter. For pumps,
 * SetPumpStartParams sends one pump-on command with five parameters, stores values in
 * pumpStartParamsList and may register a ReadyStateMonitor that waits for the pump to reach GO.
 * StartDoseInGradient copies the gradient time table, sends it under a static lock and logs the
 * outcome. UpdateDosinoCollection adds newly seen MSB devices of type "800" to the configured
 * dosinos.
 */
using Agilent.RapidControl.Types;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.VADetector;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Virgo.DoseIn;
using Velvivel.IC.RCNet.Virgo.Method;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
namespace Velvivel.IC.RCNet.Virgo
{
    /// <summary>
    /// The Control class sends the data to the device via RC.net
    /// </summary>
    public partial class VirgoControlDevice : IDisposable
    {
        #region Fields
        /// <summary>
        /// Static, so one lock object is shared by every VirgoControlDevice instance rather than
        /// one per device.
        /// </summary>
        private static readonly object LockReadyMonitorList = new object();
        /// <summary>
        /// Static like the lock above, so StartDoseInGradient calls from all instances are
        /// serialized against each other.
        /// </summary>
        private static readonly object LockDoseInGradient = new object();
        #endregion // Fields

        #region Start Parameters
        /// <summary>
        /// Plain property bag for a module's identifiers; it has no behaviour of its own.
        /// </summary>
        private class ICModule
        {
            public string BaugruppenNr { get; set; }
            public string ExtensionModuleType { get; set; }
            public string ExtensionModuleSerial { get; set; }

            public ICModule()
            {

            }
        }

        /// <summary>
        /// Per-pump record of the flow and start-up time last sent, filled by SetPumpStartParams at
        /// the pump's method index.
        /// </summary>
        private class PumpStartParams
        {
            public int DeviceID { get; set; }
            public int Index { get; set; }
            public double Flow { get; set; }
            public int StartUpTime { get; set; }

            public PumpStartParams()
            {
                DeviceID = 0;
                Index = 0;
                Flow = 0.0;
                StartUpTime = 0;
            }
        }

        private partial class ReadyStateMonitor
        {
            /// <summary>
            /// The state the monitor currently assumes, stored as an int so one monitor type can
            /// hold values of different state enums.
            /// </summary>
            public int CurrentState { get; set; }
            /// <summary>
            /// The state that counts as ready; SetPumpStartParams uses GO for a pump starting from
            /// RAMP.
            /// </summary>
            public int DesiredState { get; set; }
            /// <summary>
            /// The device property to watch, for example DeviceProperty.PumpState.
            /// </summary>
            public DeviceProperty Id { get; set; }
            public int Index { get; set; }
        }
        #endregion

        #region Methods
        /// <summary>Sets new pump parameters
        /// </summary>
        /// <param name="pumpDataObject">The pump data object.</param>
        /// <param name="statusDataObject">The information and warning lists.</param>
        /// <param name="index">The pump index in method.</param>
        private void SetPumpStartParams(PumpDataObject pumpDataObject,
             StatusDataObject statusDataObject, int index)
        {
            // Set pump pressure limits and idle flow
            var powerPumpOffOn = pumpDataObject.PumpOn ? OnOff.On : OnOff.Off;
            var pumpFlow = pumpDataObject.PumpFlow;                 // [ml/min]
            var pumpPMinMPa = pumpDataObject.PumpPMinMPa;  // [MPa]
            var pumpPMaxMPa = pumpDataObject.PumpPMaxMPa;  // [MPa]
            var startUpTime = pumpDataObject.PumpStartTime;         // [sec]

            // The device takes pressure limits in bar, and 1 MPa is 10 bar, so a 25 MPa limit is
            // sent as 250.
            var pumpPMax = pumpPMaxMPa * 10.0; // [bar]
            var pumpPMin = pumpPMinMPa * 10.0;

            // Setup start parameters.
            var parameters = new List<CommandParam>
            {
                new CommandParam((int)VirgoDevicePropertySet.PumpFlow, pumpFlow,
                      CommandParam.ParamValueType.Float),
                new CommandParam((int)VirgoDevicePropertySet.PumpOnOff, powerPumpOffOn,
                      CommandParam.ParamValueType.Enum),
                new CommandParam((int)VirgoDevicePropertySet.PumpPressureMin, pumpPMin,
                      CommandParam.ParamValueType.Float),
                new CommandParam((int)VirgoDevicePropertySet.PumpPressureMax, pumpPMax,
                      CommandParam.ParamValueType.Float),
                new CommandParam((int)VirgoDevicePropertySet.PumpStartUpTime, startUpTime,
                    CommandParam.ParamValueType.Integer)
            };

            // Store start parameters
            pumpStartParamsList[index].Index = index;
            // DeviceID is always stored as 0 here, the same value passed to the DirectCommand
            // below.
            pumpStartParamsList[index].DeviceID = 0;
            pumpStartParamsList[index].Flow = pumpFlow;
            pumpStartParamsList[index].StartUpTime = startUpTime;

            // Set pump On
            var pumpState = GetIcProperty<PumpStateValue>(index, DeviceProperty.PumpState);
            // State and actual flow are read before the new parameters are sent, so the check
            // after sending compares the previous running state with the requested flow.
            var currentPumpFlow = GetIcProperty<double>(index, DeviceProperty.PumpFlowActual);


            var cmd = new RCNet.Helper.DirectCommand(Guid.Empty, ControlIF.DirectControlCmdPumpOn, 0, index, parameters);
            // send command params
            var returnState = SetPumpParams(LogExecutionType.MethodStartParameters, cmd, statusDataObject);

            // On a failed send nothing else happens beyond the error log; no ready monitor is
            // registered.
            if (returnState == ReturnState.Ok)
            {
                // A start-up wait is only needed when the pump is being switched on and has a
                // positive start-up time; a pump switched off or with a start time of 0 returns
                // here.
                if (!(powerPumpOffOn == OnOff.On && startUpTime > 0))
                {
                    return;
                }
                // A pump already past STOP whose flow is within 0.01 ml/min of the new flow is
                // treated as already running, so no start-up wait is registered (e.g. running at
                // 1.000 and set to 1.005).
                if (pumpState > PumpStateValue.STOP && Math.Abs(currentPumpFlow - pumpFlow) < 0.01f)
                {
                    return;
                }

                // The monitor starts at RAMP and waits for GO, so the pump counts as not ready
                // until its reported state reaches GO.
                var monitor = new ReadyStateMonitor
                {
                    Index = index,
                    Id = DeviceProperty.PumpState,
                    DesiredState = (int)PumpStateValue.GO,
                    CurrentState = (int)PumpStateValue.RAMP
                };

                ReadyMonitorAdd(monitor);
            }
            else
            {
                Debug.LogError(Debug.Errors, $"SetPumpParams failed: result={returnState}, pumpOffOn={powerPumpOffOn}, pumpFlow={pumpFlow}, pMinBar={pumpPMin}, pMaxBar={pumpPMax}, startUpTime={startUpTime}, pump.Index={index}");
            }
        }

        /// <summary>
        /// Sets the static modules start parameters to the device
        /// </summary>
        /// <param name="instrument">The instrument.</param>
        /// <param name="methodDataObject">The method data object.</param>
        /// <param name="statusDataObject">The status data object.</param>
        /// <param name="uploadMethodOnly">if set to <c>true</c> [upload method only].</param>
        /// <param name="offsets">The offsets.</param>
        private void SetStaticModulesStartParameters(
            InstrumentsInstrument instrument, MethodDataObject methodDataObject,
            StatusDataObject statusDataObject, bool uploadMethodOnly, ref Offsets offsets)
        {
            // Every module block below follows one pattern: the module's Index is overwritten with
            // the running counter for its type, and that counter is then advanced, so the ref
            // Offsets carries the numbering on to later callers.
            if (instrument.Modules.Module.Exists(mod => mod.Name == "Pump"))
            {
                // Set pump parameters
                var pumpModules = instrument.Modules.Module.FindAll(mod => mod.Name == "Pump");

                foreach (var currentModule in pumpModules)
                {
                    // The pump index is assigned before the gradient check, so pumps that are
                    // skipped still use up an index.
                    currentModule.Index = offsets.Pump;

                    // Pumps that belong to a gradient get no start parameters here, and the count
                    // check keeps the method lookup inside the method's list.
                    if (!IsPartOfGradient(currentModule.Index) && methodDataObject.BaseDataObjectList.Count > currentModule.Index)
                        SetPumpStartParams(methodDataObject.Pumps[currentModule.Index], statusDataObject, currentModule.Index);
                    // Incremented for every pump, sent or skipped, so pump indexes stay contiguous
                    // across instruments.
                    offsets.Pump++;
                }
            }

            // Counts the modules named "Injector", and each injector setter call receives that
            // total.
            var suppressorModulesCount = instrument.Modules.Module.Count(module => module.Name == "Injector");
            if (instrument.Modules.Module.Exists(mod => mod.Name == "Injector"))
            {
                var injectorModules = instrument.Modules.Module.FindAll(mod => mod.Name == "Injector");
                foreach (var currentModule in injectorModules)
                {
                    currentModule.Index = offsets.Injector;
                    SetInjectorStartParams(methodDataObject, currentModule, suppressorModulesCount);
                    offsets.Injector++;
                }
            }

            // Set MSM parameters
            if (instrument.Modules.Module.Exists(mod => mod.Name == "Suppressor"))
            {
                var msmModules = instrument.Modules.Module.FindAll(mod => mod.Name == "Suppressor");
                foreach (var currentModule in msmModules)
                {
                    var msmIndex = offsets.Suppressor;
                    // The MSMAutoStep setting is stored and the method data looked up under the
                    // Index the module had on entry, before that Index is replaced with the
                    // running suppressor offset.
                    msmDictionary[currentModule.Index] = methodDataObject.Suppressors[currentModule.Index].MSMAutoStep;
                    currentModule.Index = msmIndex;
                    // The flag is passed through unchanged and is used only by the suppressor
                    // setter in this method.
                    SetMsmStartParams(methodDataObject, currentModule, uploadMethodOnly);
                    offsets.Suppressor++;
                }
            }

            if (instrument.Modules.Module.Exists(mod => mod.Name == "PerPump"))
            {
                var pumpPerModules = instrument.Modules.Module.FindAll(mod => mod.Name == "PerPump");
                foreach (var currentModule in pumpPerModules)
                {
                    currentModule.Index = offsets.PeristalticPump;
                    SetPeristalticPumpStartParams(methodDataObject, currentModule);
                    offsets.PeristalticPump++;
                }
            }

            if (instrument.Modules.Module.Exists(mod => mod.Name == "Degasser"))
            {
                var degasserModules = instrument.Modules.Module.FindAll(mod => mod.Name == "Degasser");
                foreach (var currentModule in degasserModules)
                {
                    currentModule.Index = offsets.Degasser;
                    SetDegasserStartParams(methodDataObject, currentModule);
                    offsets.Degasser++;

                }
            }

            if (instrument.Modules.Module.Exists(mod => mod.Name == "Co2Suppressor"))
            {
                var modulesMcs = instrument.Modules.Module.FindAll(mod => mod.Name == "Co2Suppressor");
                foreach (var currentModule in modulesMcs)
                {
                    currentModule.Index = offsets.Co2Suppressor;
                    SetMcsStartParams(methodDataObject, currentModule);
                    offsets.Co2Suppressor++;
                }
            }

            // The column heater is a flag on the instrument rather than a module, so it gets no
            // offset and is set once.
            if (instrument.ColumnHeater)
            {
                SetColumnHeaterStartParams(methodDataObject);
            }
        }
        #endregion

        #region DoseIn Gradient
        /// <summary>
        /// Resends and starts doseIn gradient
        /// </summary>
        /// <param name="timeProgramEntry"></param>
        /// <param name="doseInGradientData"></param>
        /// <param name="logExecutionType"></param>
        /// <param name="state">Receives the execution state.</param>
        internal void StartDoseInGradient(TimeProgramEntry timeProgramEntry,
            DoseInGradientData doseInGradientData, LogExecutionType logExecutionType, ref ExecutionState state)
        {
            Debug.Log(1, "start");

            // With no gradient dosino the method returns before the reset event is touched and
            // leaves state unchanged.
            if (doseInGradientData?.GradientDosino == null)
            {
                return;
            }

            // The dosino index picks both the reset event and, later, the target of the gradient
            // program.
            var doseInCntr = doseInGradientData.GradientDosino.Index;
            // The event is reset at the start of each attempt; in this method it is set again only
            // in the catch block.
            doseInGradientResetEvent[doseInCntr].Reset();

            try
            {
                // Without a main control nothing is sent or logged and state keeps its incoming
                // value.
                if (icControl?.MainControl != null)
                {
                    lock (LockDoseInGradient)
                    {
                        // Starts as a communication error, so the result is reported as failed
                        // unless the send below returns Ok.
                        var returnState = ReturnState.CommunicationError;

                        // A new timetable object is built rather than passing the incoming data
                        // on, and its time table begins empty and is filled step by step below.
                        var gradientData = new Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.DosinoGradientTimeTableData
                        {
                            GradientDosino = doseInGradientData.GradientDosino,
                            TimeTable = new BindingList<Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.GradientStep>(),
                            Flow = doseInGradientData.Flow,
                            TandemActive = doseInGradientData.TandemActive,
                            Time = doseInGradientData.Time,
                            TandemDosingDevice = doseInGradientData.TandemDosingDevice,
                            TotalVolume = doseInGradientData.TotalVolume,
                            TandemDosino = doseInGradientData.TandemDosino,
                            TandemFillingRate = doseInGradientData.TandemFillingRate
                        };

                        if (doseInGradientData.GradientDosino != null)
                        {
                            //resend method data
                            foreach (var entry in doseInGradientData.TimeTable)
                            {
                                // Each step's curve, error, time and ratio are copied into a new
                                // GradientStep, so the sent table does not share step objects with
                                // the incoming data.
                                Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.GradientStep currentStep = new Velvivel.IC.Method.TimeProgram.TimeProgramData.Dosino.GradientStep
                                {
                                    Curve = entry.Curve,
                                    Error = entry.Error,
                                    Time = entry.Time,
                                    Ratio = entry.Ratio
                                };
                                gradientData.TimeTable.Add(currentStep);
                            }
                            // The device ID and index come from the gradient dosino, so the
                            // program goes to the dosino whose reset event was reset above.
                            returnState = icControl.MainControl.DosinoGradientProgram(
                                gradientData.GradientDosino.DeviceID, gradientData.GradientDosino.Index, gradientData);
                        }
                        //check error return
                        var errorCode = returnState == ReturnState.Ok ? ELogErrorCodes.eLogWarningMessage : ELogErrorCodes.eLogWarningMessage;

                        // Update ExecState based on ReturnState
                        state = returnState == ReturnState.Ok ? ExecutionState.succeeded : ExecutionState.failed;
                        // The time-program entry index is zero-based, so it is logged plus one;
                        // for example, entry 0 is logged as 1.
                        var paramList = LogHelper.Instance.GetParamList(null, ( timeProgramEntry.Index + 1 ).ToString(), "", "", "", "", "", "", "", "");
                        // Time-program runs log two more fields, the device name and whether the
                        // entry runs in parallel ("Yes" or "No").
                        if (logExecutionType == LogExecutionType.TimeProgram)
                            paramList = LogHelper.Instance.GetParamList(null, ( timeProgramEntry.Index + 1 ).ToString(), "", "", "", "", "", "", configDataObject.DeviceName, timeProgramEntry.Parallel ? "Yes" : "No");
                        var solutionParamList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        var logMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.TimeProgramDoseInGradient, state, paramList, solutionParamList);
                        // The message is logged whether the send succeeded or failed; only state
                        // tells the caller which.
                        RaiseLogError(errorCode, logMessage, logMessage, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception sets the reset event so nothing stays blocked on it; state is not
                // updated on this path.
                doseInGradientResetEvent[doseInCntr].Set();
                Debug.LogErrorFormat(Debug.Errors, "{0}", ex);
            }
            Debug.Log(1, "end");
        }


        /// <summary>
        /// Updates the dosino collection with the connected dosinos.
        /// </summary>
        ///<param name="instrumentControl">The instrument control.</param>
        /// <param name="configurationObject">The configuration object.</param>
        private void UpdateDosinoCollection(Communication.InstrumentControl instrumentControl, ref ConfigurationObject configurationObject)
        {
            // Logs an empty message as an entry trace.
            Debug.Log(1, string.Empty);

            // Returns with no change when there is no instrument control or no MSB device
            // dictionary.
            if (instrumentControl?.MSBDevicesDictionary != null)
            {
                // The instrument description is found from the configured firmware reply type and
                // is stored on every dosino created below.
                var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType);

                foreach (var msbDevice in instrumentControl.MSBDevicesDictionary)
                {
                    // Only MSB devices of type "800" become dosinos; all other types are ignored.
                    if (msbDevice.Type == "800")
                    {
                        var dev =
                            configDataObject.Dosinos.Find(dos => dos.Index == msbDevice.Index);
                        if (dev == null)
                        {
                            // The volume string is parsed with int.Parse, which throws if it is
                            // not an integer and stops the loop before any later devices are
                            // handled.
                            dev = Velvivel.IC.Method.Instruments.MSBDevices.Dosino.CreateNew(0, instrument.FirmwareReplyType, msbDevice.DeviceID, msbDevice.Index,
                                instrument.FullDescription,
                                msbDevice.Serial,
                                "800", int.Parse(msbDevice.Volume));
                            // New dosinos go into the configDataObject field, not the
                            // configurationObject parameter, which is only read here.
                            configDataObject.Dosinos.Add(dev);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
