/*
 * Drives one production module through an InstrumentControl connection and passes its activity on
 * as events and log messages. Connect builds a fresh InstrumentControl, connects it by the
 * configured serial number and checks the reported dosing units and column heater against the
 * configuration. On success it builds one EluentPMDosinoControl per device of type "800", and the
 * Dosino commands are routed to those objects. SetStartParameters turns a method into per-sensor
 * start parameters and fills the four-slot EluentPMStateList; the strings kept there later feed
 * the start, finish, abort and monitoring log messages as the module reports status changes.
 * Several hardware callbacks and property reads are moved onto thread-pool threads, so subscribers
 * of StatusChangedEvent, StateChangedEvent and the Dosino events can be called from pool threads.
 * Dosino commands and status reports need InitializeDevice to have succeeded first, because the
 * dosino controls exist only after a successful connect.
 */
using Agilent.RapidControl.Types;
using Velvivel.IC.Configuration.Dictionary.Configuration;
using Velvivel.IC.Configuration.Dictionary.IC;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.EluentPM;
using Velvivel.IC.RCNet.EluentPM.Control;
using Velvivel.IC.RCNet.EluentPM.RunTimeEventArgs;
using Velvivel.IC.RCNet.Helper;
using Instruments = Velvivel.IC.Configuration.Dictionary.Configuration.Instruments;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Debug = Velvivel.IC.RCNet.Helper.Debug;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.EluentPM
{
    /// <summary>
    /// Class EluentPMControlDevice.
    /// </summary>
    public class EluentPMControlDevice
    {
        #region Constants

        private const int IcDeviceID = 0;

        private const int IcInstrumentID = 1;

        private const int RemoteBoxDeviceID = -1;

        #endregion Constants

        #region Delegates

        public delegate void ConnectionChangedEventHandler(object sender, ConnectionChangedEventArgs e);

        public delegate void DosinoStatusChangedEventHandler(object sender, DosinoStatusChangedEventArgs e);

        public delegate void IcStateChangedEventHandler(object sender, IcStateChangedEventArgs e);

        public delegate void MessageEventHandler(string message);

        public delegate void StatusChangedEventHandler(object sender, IcStatusChangedEventArgs e);

        #endregion Delegates

        #region Fields

        /// <summary>
        /// Rebuilt by InitDosinos after each successful connect, with one control per device of
        /// type "800", and set to null by DisposeDevice. GetDosinoControl searches this list by
        /// index; once it is null the search throws, the exception is logged and the Dosino
        /// commands report that no control exists.
        /// </summary>
        internal List<EluentPMDosinoControl> dosinoList;

        /// <summary>
        /// The configuration given to the constructor. Connect takes the serial number from it, the
        /// constructor parses the module description from it, and nearly every log message takes
        /// its DeviceName from it. SetStartParameters takes a separate configuration only for
        /// building the method.
        /// </summary>
        private readonly ConfigurationObject configDataObject;

        /// <summary>
        /// Null until the first Connect, which replaces it each time. The public methods mostly
        /// guard it with the null-conditional operator. The Dosino command paths read its
        /// InstrumentID directly, which is reached only after GetDosinoControl has found a control,
        /// and that needs an earlier successful connect.
        /// </summary>
        private InstrumentControl eluentPMControl;

        /// <summary>
        /// Four per-sensor records. Module events number sensors from 1, so event Index 3 is slot
        /// 2. StartEluentProduction and StopEluentProduction use directCommand.Index as the slot
        /// index as it stands. An index outside 0 to 3 throws IndexOutOfRangeException in whichever
        /// method is indexing.
        /// </summary>
        private readonly EluentPMState[] EluentPMStateList = new[] {new EluentPMState(), new EluentPMState(), new EluentPMState(), new EluentPMState() };

        /// <summary>
        /// Static, so one lock object is shared by every instance of the class, even though each
        /// instance has its own readyMonitorList. Monitor access on different devices therefore
        /// waits on the same lock.
        /// </summary>
        private static readonly object LockReadyMonitorList = new object();

        /// <summary>
        /// Guarded by LockReadyMonitorList in every method that touches it. ReadyMonitorAdd appends
        /// to it, ReadyMonitorUpdate changes entries in place, and InitializeDeviceForRun and
        /// InternalStop empty it. IsDeviceReadyForInjection reads it once the module is idle.
        /// </summary>
        private readonly List<ReadyStateMonitor> readyMonitorList = new List<ReadyStateMonitor>();
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructs a new EluentPMControlDevice instance.
        /// </summary>
        /// <param name="deviceNum">The device Number.</param>
        /// <param name="configurationObject">The configuration object.</param>
        public EluentPMControlDevice(int deviceNum, ConfigurationObject configurationObject)
        {
            DeviceNum = deviceNum;
            configDataObject = configurationObject;

            // EluentPModule is a get-only auto-property, so the constructor is the only place that
            // can assign it, and it is still null at this check. When the configuration carries no
            // module XML it stays null. StartEluentProduction, CompareDosUnits and InitDosinos
            // then return early.
            if (EluentPModule == null && configDataObject.Instrument.InstrumentEluentPM.EluentProductionModule != null)
            {
                EluentPModule = EluentPModule.FromXml(configDataObject.Instrument.InstrumentEluentPM.EluentProductionModule);
            }

            // Gives the four slots the names "1" to "4". These names appear in log messages until
            // GetMethod replaces them with the sensor names from a method.
            for (var i = 0; i < 4; i++)
            {
                EluentPMStateList[i].SensorName = (i + 1).ToString();
            }
            // Starts empty; Connect fills it only after the connection and the configuration check
            // both succeed.
            dosinoList = new List<EluentPMDosinoControl>();

        }

        #endregion Constructors

        #region Events

        public event ConnectionChangedEventHandler ConnectionChangedEvent;

        public event CustomLogErrorEventHandler CustomLogError;

        public event IcStateChangedEventHandler DosinoStateChangedEvent;

        public event DosinoStatusChangedEventHandler DosinoStatusChangedEvent;

        public event MessageEventHandler MessageEvent;

        /// <summary>
        /// Occurs when state changed.
        /// </summary>
        public event IcStateChangedEventHandler StateChangedEvent;

        /// <summary>
        /// Event about a property has changed.
        /// </summary>
        public event StatusChangedEventHandler StatusChangedEvent;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets the device number.
        /// </summary>
        /// <value>The device number.</value>
        public int DeviceNum { get; set; }

        /// <summary>
        /// Gets or sets the EluentPM error message.
        /// </summary>
        /// <value> The EluentPM error message.</value>
        public string EluentPMErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether EluentPM finish determination.
        /// </summary>
        ///  <value><c>true</c> if EluentPM finish determination; otherwise, <c>false</c>. The default is <c>false</c>.</value>
        public bool EluentPMFinishDetermination { get; set; }

        /// <summary>
        /// Gets or sets the EluentPM record message.
        /// </summary>
        /// <value>The EluentPM record message.</value>
        public string EluentPMRecordMessage { get; set; }

        /// <summary>
        /// Parsed once in the constructor. StartEluentProduction changes its EluentLevelSensors
        /// entries in place, so a manual start leaves its settings on this shared object. GetMethod
        /// parses its own copy from the configuration it is given and leaves this object unchanged.
        /// </summary>
        private EluentPModule EluentPModule { get; }

        private bool EluentProductionStop { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Method AbortRun abort run.
        /// </summary>
        /// <param name="logExecutionType">The LogExecutionType with the values User, Sequence, ProgramStart.</param>
        /// <param name="errorMessage">The abort run message.</param>
        public void AbortRun(LogExecutionType logExecutionType, ref string errorMessage)
        {
            // StopAll turns off the determination flag, carries out a pending
            // finish-determination, queues InternalStop on the thread pool, and then stops and
            // shuts down the module on the calling thread.
            StopAll();
        }

        /// <summary>
        /// Method AcquisitionIsComplete, set Determination is not running.
        /// </summary>
        public void AcquisitionIsComplete()
        {
            // Counterpart of StartRun: tells the module that no determination is running.
            // DeterminationRunning does nothing when there is no connection.
            DeterminationRunning(false);
        }

        /// <summary>
        /// Method DeterminationRunning set Determination.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        public void DeterminationRunning(bool value)
        {
            // Errors from the module call are logged and not rethrown, so StartRun,
            // AcquisitionIsComplete and StopAll carry on after a failed call.
            try
            {
                // Before the first Connect, or when the connection has no module control, the call
                // is skipped without any log entry.
                if (eluentPMControl?.EluentProductionModuleControl != null)
                {
                    eluentPMControl.EluentProductionModuleControl.DeterminationRunning(value);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
        }

        /// <summary>
        /// Method DisposeDevice dispose device.
        /// </summary>
        public void Dispose()
        {
            // Releases the dosino controls and the InstrumentControl; see DisposeDevice for the
            // order of steps.
            DisposeDevice();
        }
        /// <summary>
        /// Gets the program version.
        /// </summary>
        /// <param name="deviceId">The device identifier.</param>
        public string GetProgramVersion(int deviceId)
        {
            Debug.Log(1, "start");
            // Stays empty when there is no connection or the module call throws. The return state
            // of GetProgramVersion is not checked, so the out value is returned as that call
            // leaves it.
            string result = string.Empty;

            try
            {
                if (eluentPMControl?.EluentProductionModuleControl != null)
                {
                    eluentPMControl.EluentProductionModuleControl.GetProgramVersion(deviceId, out result);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            return result;
        }

        /// <summary>
        /// Method InitializeDevice connect device.
        /// </summary>
        /// <param name="errorMessages">The error messages string list.</param>
        /// <returns>A boolean with the valid of the CompareConfiguration.</returns>
        public bool InitializeDevice(out List<string> errorMessages)
        {
            // Returns true only when Connect both opens the connection and passes
            // CompareConfiguration. On false, errorMessages holds the texts from the configuration
            // check and may be empty when the connection itself failed.
            return Connect(out errorMessages);
        }

        /// <summary>
        /// Method InitializeDeviceForRun initialize device for run.
        /// </summary>
        public void InitializeDeviceForRun()
        {
            Debug.Log(1, string.Empty);
            try
            {
                // Dropping the monitors of an earlier run means IsDeviceReadyForInjection, once
                // the module is idle, checks only monitors added for this run. An empty list
                // counts as ready.
                ReadyMonitorClear();
            }
            catch (Exception e)
            {
                Debug.LogError(1, e.Message);
            }
        }

        /// <summary>
        /// Determines whether [is device ready for injection].
        /// </summary>
        /// <returns>EDeviceReadyForInjection.</returns>
        public EDeviceReadyForInjection IsDeviceReadyForInjection()
        {
            // Checks in two stages. While the module is producing, injection is allowed only when
            // some slot's LogErrorCodes differs from the zero value of ELogErrorCodes. Once the
            // module is idle, every ready monitor must have reached its desired state.
            var result = EDeviceReadyForInjection.DEVICE_READY_FOR_INJECTION;

            if(!IsEluentPMIdle())
            {
                // ExecuteFinishDeterminationAction sets a slot to LOG_DEBUG_VERBOSE and
                // ReportPMMethodStartParameters sets it to LOG_OK. Whether a busy module blocks
                // injection therefore depends on which of these codes equals zero for the slots in
                // use.
                for (int i = 0; i < 4; i++)
                {
                    if(EluentPMStateList[i].LogErrorCodes != 0)
                    {
                        return EDeviceReadyForInjection.DEVICE_READY_FOR_INJECTION;
                    }
                }
                return EDeviceReadyForInjection.DEVICE_NOT_READY_FOR_INJECTION;
            }

            lock (LockReadyMonitorList)
            {
                // Each monitor compares its CurrentState with its DesiredState. For example, a
                // PumpState monitor with current 0 and desired 1 is not ready, and the result
                // becomes not ready.
                if (readyMonitorList.Any(readyStateMonitor => !readyStateMonitor.Ready()))
                {
                    result = EDeviceReadyForInjection.DEVICE_NOT_READY_FOR_INJECTION;
                }
            }
            Debug.Log(1, $"result={result}");
            return result;
        }

        /// <summary>
        /// Method IsEluentPMIdle whether [is device ready for injection].
        /// </summary>
        /// <returns><c>true</c> if ready for injection, <c>false</c> otherwise.</returns>
        public bool IsEluentPMIdle()
        {
            // Defaults to idle. With no connection, or when the query throws, the module counts as
            // idle, and IsDeviceReadyForInjection goes on to the monitor check.
            var result = true;
            if (eluentPMControl != null)
            {
                try
                {
                    // EluentProductionModuleControl is not null-checked here. A null value throws
                    // NullReferenceException, which the catch below turns into idle.
                    result =eluentPMControl.EluentProductionModuleControl.IsProductionIdle();
                }
                catch (Exception e)
                {
                    result = true;
                    Debug.LogErrorFormat(1, "{0}", e);
                }
            }
            return result;
        }

        /// <summary>
        /// Requests the property value.
        /// </summary>
        /// <param name="instrumentID">The instrument identifier.</param>
        /// <param name="deviceId">The device identifier.</param>
        /// <param name="index">The index.</param>
        /// <param name="propertyId">The property identifier.</param>
        public void RequestPropertyValue(int instrumentID, int deviceId, int index, DeviceProperty propertyId)
        {
            // Returns at once; the value is read on a pool thread. It comes back through
            // StatusChangedEvent, or as an ERROR state through StateChangedEvent when both read
            // attempts fail.
            Debug.Log(1, "start");

            ThreadPool.QueueUserWorkItem(
                delegate
                {
                    // A pool thread can be reused and its Name can be set only once, since setting
                    // it again throws InvalidOperationException. The name is therefore given only
                    // to a thread that has none yet.
                    if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "RequestPropertyValue";

                    try
                    {
                        if (eluentPMControl?.EluentProductionModuleControl == null)
                        {
                            return;
                        }

                        var returnState = ReturnState.InvalidAction;
                        var message = string.Empty;
                        var value = default(object);
                        var itemValueType = ItemValueType.String;
                        // Up to two reads, with a 100 ms pause after each failed one. For example,
                        // a first Busy-like failure followed by Ok breaks out after about 100 ms.
                        // Two failures take about 200 ms and end in the error branch below, using
                        // the message of the last attempt.
                        for (int i = 0; i < 2; i++)
                        {
                            returnState = eluentPMControl.EluentProductionModuleControl.GetPropertyValue(deviceId, index, propertyId, out value, out itemValueType);
                            message = $"{propertyId}[{index}] ({itemValueType})= {value} : {returnState}";
                            Debug.LogFormat(1, message);
                            if (returnState == ReturnState.Ok)
                            {
                                break;
                            }
                            Thread.Sleep(100);
                        }
                        if (returnState != ReturnState.Ok)
                        {
                            Debug.LogError(1, message);
                            RaiseInstrumentFailed();
                        }
                        else
                        {
                            // The raw value is passed on without the string conversion that
                            // UpdateEluentPMStatusChanged applies. The event is raised on a
                            // further pool thread, so subscribers must not assume the thread of
                            // the request.
                            BroadcastStatusChanged(instrumentID, deviceId, index, propertyId, value, itemValueType);
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat(1, "{0}", e);
                    }
                });

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Sets the start parameters.
        /// </summary>
        /// <param name="configurationObject">The configuration object.</param>
        /// <param name="methodDataObject">The method data object.</param>
        /// <param name="statusDataObject">The status data object.</param>
        /// <param name="uploadMethodOnly">if set to <c>true</c> [upload method only].</param>
        /// <exception cref="RCFatalException">Instrument Method is empty</exception>
        public void SetStartParameters(ConfigurationObject configurationObject, MethodDataObject methodDataObject, StatusDataObject statusDataObject, bool uploadMethodOnly)
        {
            Debug.Log(1, string.Empty);

            // The only failure passed back to the caller. Errors inside GetMethod and in sending
            // the parameters are caught and reported as an ERROR state event instead.
            if (methodDataObject == null)
            {
                throw new RCFatalException("Instrument Method is empty");
            }

            // GetMethod also refills the state slots and emits the start-parameter log messages.
            // This happens before the module receives the parameters, even if the sending then
            // fails.
            var method = GetMethod(configurationObject, methodDataObject);

            EluentProductionModuleSetStartParameters(method);
        }

        /// <summary>
        /// method SetupIdleMode setup idle mode.
        /// </summary>
        public void SetupIdleMode()
        {
            Debug.Log(1, "start");

            // Acts only when an event handler has flagged a finish-determination since the last
            // StartRun or SetStartParameters; otherwise it only writes the debug lines.
            ExecuteFinishDetermination();

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Starts the EluentProduction.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        /// <param name="logExecutionType">The LogExecutionType with the values User, Sequence, ProgramStart.</param>
        public void StartEluentProduction(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            // Starts one sensor's production by hand from a direct command. It fills the sensor
            // object of the configured module, records the values in the state slot for later log
            // messages, asks the module to start and logs the outcome. Exceptions are logged and
            // reported as an ERROR state.
            Debug.Log(1, "start");
            try
            {
                EluentProductionStop = false;
                // Needs at least four parameters, for example Mode, DilutionFactor, EluentVolume
                // and Sensor. With three or fewer, or a null list, nothing is started and no log
                // message is raised.
                if (directCommand.Params?.Count > 3)
                {
                    // Used as the zero-based state slot and shown to the user as position plus
                    // one. Index 0 appears as "1" in the log.
                    var liquidHandlerPosit = directCommand.Index;
                    var mode = EluentPModule.EluentPMMode.None;
                    var eluentVolume = 0;
                    var sensor = 0;
                    var dilutionFactor = 0f;
                    // Parameters with other IDs are ignored. Missing ones keep their defaults:
                    // mode None, volume 0, sensor 0 and dilution factor 0.
                    foreach (CommandParam cPList in directCommand.Params)
                    {
                        switch ((EluentPMDeviceProperty)cPList.ID)
                        {
                            case EluentPMDeviceProperty.Mode:
                                // Unboxing needs the boxed type to match. A Value that boxes an
                                // int or this enum works, but a boxed long or string throws
                                // InvalidCastException, which the outer catch reports as an ERROR
                                // state.
                                mode = (EluentPModule.EluentPMMode)cPList.Value; 
                                break;
                            case EluentPMDeviceProperty.DilutionFactor:
                                // The text goes through ReplaceDecimalPoint and is then parsed
                                // with the current culture. When parsing fails, TryParse leaves
                                // dilutionFactor at 0, so a bad value starts production with
                                // factor 0 rather than failing.
                                Single.TryParse(cPList.Value.ToString().ReplaceDecimalPoint(), out dilutionFactor);                                
                                break;
                            case EluentPMDeviceProperty.EluentVolume:
                                eluentVolume = (int)cPList.Value;
                                break;
                            case EluentPMDeviceProperty.Sensor:
                                sensor = (int)cPList.Value;
                                break;
                        }
                    }
                    // Without a module description from the configuration, the command ends here
                    // silently, after the parameters have been read and before any state slot is
                    // touched.
                    if (EluentPModule == null)
                    {
                        return;
                    }
                    // The sensor parameter picks the configured sensor, while directCommand.Index
                    // picks the state slot, so the two may differ. A sensor number outside the
                    // configured list throws and is reported as an ERROR state.
                    EluentLevelSensor sensorObject = EluentPModule.EluentLevelSensors[sensor];
                    sensorObject.Active = true;
                    if (sensorObject.ComponentConcentrations == null)
                    {
                        sensorObject.ComponentConcentrations = new BindingList<ComponentConcentration>();
                    }
                    // Reduces the concentrations to a single new entry: Concentration takes the
                    // dilution factor and TargetConcentration is fixed at 1.0. GetMethod fills
                    // method sensors the same way.
                    sensorObject.ComponentConcentrations.Clear();
                    sensorObject.ComponentConcentrations.AddNew();
                    sensorObject.ComponentConcentrations[0].Concentration = dilutionFactor;
                    sensorObject.ComponentConcentrations[0].TargetConcentration = 1.0F;
                    sensorObject.EluentVolume = eluentVolume;
                    // A manual start always uses RecordMessage and a waiting time of 0.
                    sensorObject.Monitoring = EluentLevelSensor.MonitoringAction.RecordMessage;
                    sensorObject.WaitingTime = 0;
                    // Only full or empty reaches the sensor: MonitoringFull and ProductionFull
                    // give Full, while None, MonitoringEmpty and ProductionEmpty give Empty. A
                    // mode value outside these cases leaves the sensor's earlier Mode in place.
                    switch (mode)
                    {
                        case EluentPModule.EluentPMMode.None:
                            sensorObject.Mode = EluentLevelSensor.ProductionMode.Empty;
                            break;
                        case EluentPModule.EluentPMMode.MonitoringFull:
                            sensorObject.Mode = EluentLevelSensor.ProductionMode.Full;
                            break;
                        case EluentPModule.EluentPMMode.MonitoringEmpty:
                            sensorObject.Mode = EluentLevelSensor.ProductionMode.Empty;
                            break;
                        case EluentPModule.EluentPMMode.ProductionFull:
                            sensorObject.Mode = EluentLevelSensor.ProductionMode.Full;                         
                            break;
                        case EluentPModule.EluentPMMode.ProductionEmpty:
                            sensorObject.Mode = EluentLevelSensor.ProductionMode.Empty;                            
                            break;
                    }
                    // Stored as invariant-culture strings so that StopEluentProduction and the
                    // production event reports can build their messages from them. For example, a
                    // factor of 2.5 is stored as "2.5".
                    EluentPMStateList[liquidHandlerPosit].DeviceName = configDataObject.DeviceName;
                    EluentPMStateList[liquidHandlerPosit].DilutionFactor= dilutionFactor.ToString(CultureInfo.InvariantCulture);
                    EluentPMStateList[liquidHandlerPosit].EluentVolume = eluentVolume.ToString(CultureInfo.InvariantCulture);
                    EluentPMStateList[liquidHandlerPosit].Mode = mode.ToString();
                    EluentPMStateList[liquidHandlerPosit].Initialized = true;

                    // Marks the slot as started by hand. GetMethod clears the mark for
                    // method-driven sensors, and ReportProductionFinished clears it when the step
                    // ends.
                    EluentPMStateList[liquidHandlerPosit].ManualControl = true;

                    // Null when there is no connection or module control. Null does not equal Ok,
                    // so that case is logged as a failed start at error level.
                    var result = eluentPMControl?.EluentProductionModuleControl?.StartProductionTask(sensorObject);

                    var executionState = ExecutionState.succeeded;
                    var logErrorCode = ELogErrorCodes.LOG_DEBUG_INFO;
                    if (result != ReturnState.Ok)
                    {
                        executionState = ExecutionState.failed;
                        logErrorCode = ELogErrorCodes.LOG_ERROR;
                    }

                    // The position is shown one-based. The dilution factor, volume and mode are
                    // repeated as strings for the start message, and the device name fills the
                    // ninth entry.
                    var dctObject = LogHelper.Instance.GetParamList(null, (liquidHandlerPosit + 1).ToString(), dilutionFactor.ToString(CultureInfo.InvariantCulture), eluentVolume.ToString(CultureInfo.InvariantCulture), mode.ToString(), "", "", "", configDataObject.DeviceName, "");
                    var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.StartEluentProduction, executionState, dctObject, lctObject);
                    // The same text goes out as both the local-language and the English message,
                    // tagged with DeviceNum by RaiseLogError.
                    RaiseLogError(logErrorCode, errorMessage, errorMessage);

                    if (executionState == ExecutionState.failed)
                    {
                        Debug.LogError(1, errorMessage);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
                RaiseInstrumentFailed();
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Method StartRun starts the run.
        /// </summary>
        public void StartRun()
        {
            Debug.Log(1, string.Empty);
            // Clears a finish flag left over from an earlier run, so SetupIdleMode does not stop
            // this new run because of an old event. Then the module is told that a determination
            // is running.
            EluentPMFinishDetermination = false;
            DeterminationRunning(true);
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Method StopEluentPM stops the EluentProduction module.
        /// </summary>
        /// <param name="logExecutionType">The LogExecutionType with the values User, Sequence, ProgramStart.</param>
        /// <param name="errorMessage">The stop EluentPM message.</param>
        public void StopEluentPM(LogExecutionType logExecutionType, ref string errorMessage)
        {
            Debug.Log(1, "start");

            try
            {
                // InternalStop only queues the stop on a pool thread, so the success message below
                // is built and raised before the stop has run. The state is always succeeded;
                // errorMessage receives the message text.
                InternalStop();

                var executionState = ExecutionState.succeeded;
                var logErrorCode = ELogErrorCodes.LOG_DEBUG_INFO;
                var dctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", configDataObject.DeviceName, "");
                var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.StopEluentProduction, executionState, dctObject, lctObject);
                RaiseLogError(logErrorCode, errorMessage, errorMessage);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
                RaiseInstrumentFailed();
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Stops the EluentProduction.
        /// </summary>
        /// <param name="directCommand">The direct command.</param>
        /// <param name="logExecutionType">The LogExecutionType with the values User, Sequence, ProgramStart.</param>
        public void StopEluentProduction(DirectCommand directCommand, LogExecutionType logExecutionType)
        {
            // Stops the module's production task and logs the stop with the values kept in the
            // addressed state slot.
            Debug.Log(1, "start");
            try
            {
                EluentProductionStop = true;

                // The index only selects which state slot supplies the dilution factor, ejected
                // volume and mode for the message. StopProductionTask takes no index and is sent
                // to the module as a whole.
                int liquidHandlerPosit = directCommand.Index;
                var result = eluentPMControl?.EluentProductionModuleControl?.StopProductionTask();

                var executionState = ExecutionState.succeeded;
                var logErrorCode = ELogErrorCodes.LOG_DEBUG_INFO;
                // A failed or impossible stop, including null from a missing connection, is logged
                // at warning level, while a failed start is logged at error level.
                if (result != ReturnState.Ok)
                {
                    executionState = ExecutionState.failed;
                    logErrorCode = ELogErrorCodes.LOG_WARNING;
                }

                var dctObject = LogHelper.Instance.GetParamList(null, (liquidHandlerPosit + 1).ToString(), EluentPMStateList[liquidHandlerPosit].DilutionFactor, EluentPMStateList[liquidHandlerPosit].EjectedVolume, EluentPMStateList[liquidHandlerPosit].Mode, "", "", "", configDataObject.DeviceName, "");
                var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                var errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.StopEluentProduction, executionState, dctObject, lctObject);
                RaiseLogError(logErrorCode, errorMessage, errorMessage);

                if (executionState == ExecutionState.failed)
                {
                    Debug.LogError(1, errorMessage);
                }
                EluentProductionStop = false;
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
                RaiseInstrumentFailed();
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// The DirectCommand overloads of the Dosino commands follow one pattern. They build a
        /// TimeProgramEntry that carries the command name, index, DeviceNum, device ID and
        /// parameters converted from the command. The TimeProgramEntry overload then finds the
        /// control by index, sets the current connection's InstrumentID and calls the matching
        /// EluentPMDosinoControl method. Error code and message are passed through by reference.
        /// </summary>
        internal void DosinoAspirate(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoAspirate",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };
            DosinoAspirate(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }
        internal void DosinoAspirate(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Dosino dosino;
            // Finds the control and its Dosino by the entry's Index. Both must be found; otherwise
            // only a debug error is written and errorCode and errorMessage are left as the caller
            // passed them.
            var dosinoControl = GetDosinoControl(timeProgramEntry.Index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                // Overwrites any InstrumentID already in the entry with the one of the current
                // connection.
                timeProgramEntry.InstrumentID = eluentPMControl.InstrumentID;
                dosinoControl.Aspirate(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(1, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Builds a port-change entry from the direct command; the port number arrives as a
        /// parameter named "Port".
        /// </summary>
        internal void DosinoChangePort(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoChangePort",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };
            DosinoChangePort(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }
        /// <summary>
        /// Same lookup and InstrumentID handling as DosinoAspirate.
        /// </summary>
        internal void DosinoChangePort(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(timeProgramEntry.Index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = eluentPMControl.InstrumentID;
                dosinoControl.ChangePort(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(1, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Reads the valve position from the device and reports it at once through
        /// DosinoStatusChangedEvent on the calling thread, typed Integer.
        /// </summary>
        internal void DosinoCockPosition(int index)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                // The entry takes its IDs from the Dosino object found, which InitDosinos filled
                // from the connected device, and not from eluentPMControl.
                var timeProgramEntry = new TimeProgramEntry()
                {
                    InstrumentID = dosino.InstrumentID,
                    DeviceID = dosino.DeviceID,
                    Index = dosino.Index
                };

                var position = dosinoControl.CockPosition(timeProgramEntry);
                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.Integer,
                    DeviceId = dosino.DeviceID,
                    Value = position,
                    ItemId = DosinoPropertyEnum.CockPosition
                };
                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DosinoCockPosition", "Dosino control does not exist");
            }
        }


        /// <summary>
        /// Compensate takes no log or error parameters, so a failure inside the control cannot be
        /// passed back through this call.
        /// </summary>
        internal void DosinoCompensate(DirectCommand directCommand)
        {
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoCompensate",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };
            DosinoCompensate(timeProgramEntry);
        }
        internal void DosinoCompensate(TimeProgramEntry timeProgramEntry)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(timeProgramEntry.Index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = eluentPMControl.InstrumentID;
                dosinoControl.Compensate(timeProgramEntry);
            }
            else
            {
                Debug.LogError(1, "Dosino control does not exist");
            }
        }
        /// <summary>
        /// The reported cylinder volume comes from the configured Dosino object and not from a
        /// device query; it is raised on the calling thread.
        /// </summary>
        internal void DosinoCylinderVolume(int index)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                var cylinderVolume = dosino.Volume;
                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.Integer,
                    DeviceId = dosino.DeviceID,
                    Value = cylinderVolume,
                    ItemId = DosinoPropertyEnum.CylinderVolume
                };
                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogError(1, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// The rate parameter of this command is named "DosingRate";
        /// GetDosinoTimeProgramEntryParameters picks that name from the command string
        /// "DosinoDose".
        /// </summary>
        internal void DosinoDose(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoDose",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };
            DosinoDose(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }
        internal void DosinoDose(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(timeProgramEntry.Index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = eluentPMControl.InstrumentID;
                dosinoControl.Dosing(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(1, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Builds an eject entry from the direct command; the TimeProgramEntry overload sends it to
        /// EjectToEnd.
        /// </summary>
        internal void DosinoEject(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoEject",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };
            DosinoEject(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }
        internal void DosinoEject(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(timeProgramEntry.Index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = eluentPMControl.InstrumentID;
                dosinoControl.EjectToEnd(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(1, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Builds an empty entry from the direct command; the TimeProgramEntry overload sends it to
        /// Empty.
        /// </summary>
        internal void DosinoEmpty(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoEmpty",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };
            DosinoEmpty(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }
        internal void DosinoEmpty(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(timeProgramEntry.Index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = eluentPMControl.InstrumentID;
                dosinoControl.Empty(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(1, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Builds a fill entry from the direct command; the TimeProgramEntry overload sends it to
        /// Fill.
        /// </summary>
        internal void DosinoFill(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoFill",
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };
            DosinoFill(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }
        internal void DosinoFill(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(timeProgramEntry.Index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                timeProgramEntry.InstrumentID = eluentPMControl.InstrumentID;
                dosinoControl.Fill(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(1, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Unlike the other commands, this one looks up the control first and builds the entry only
        /// when a control exists, filling InstrumentID at the same time.
        /// </summary>
        internal void DosinoMoveToExchangePosition(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(directCommand.Index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                var timeProgramEntry = new TimeProgramEntry
                {
                    Command = "DosinoMoveToExchangePosition",
                    InstrumentID = eluentPMControl.InstrumentID,
                    Index = directCommand.Index,
                    DeviceNum = DeviceNum,
                    DeviceID = directCommand.DeviceID,
                    Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
                };
                dosinoControl.ExchangePosition(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DosinoMoveToExchangePosition", "Dosino control does not exist");
            }
        }
        /// <summary>
        /// Reads the piston position from the device and raises it as an Integer status on the
        /// calling thread.
        /// </summary>
        internal void DosinoPistonPosition(int index)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                var timeProgramEntry = new TimeProgramEntry()
                {
                    InstrumentID = dosino.InstrumentID,
                    DeviceID = dosino.DeviceID,
                    Index = dosino.Index
                };

                var position = dosinoControl.PistonPosition(timeProgramEntry);
                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.Integer,
                    DeviceId = dosino.DeviceID,
                    Value = position,
                    ItemId = DosinoPropertyEnum.PistonPosition
                };
                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DosinoCockPosition", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Reads eluentPMControl.InstrumentID before any lookup, so this overload needs a
        /// connection to have been made. A null eluentPMControl throws NullReferenceException to
        /// the caller.
        /// </summary>
        internal void DosinoPrepare(DirectCommand directCommand, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            var timeProgramEntry = new TimeProgramEntry
            {
                Command = "DosinoPrepare",
                InstrumentID = eluentPMControl.InstrumentID,
                Index = directCommand.Index,
                DeviceNum = DeviceNum,
                DeviceID = directCommand.DeviceID,
                Parameters = GetDosinoTimeProgramEntryParameters(directCommand)
            };
            DosinoPrepare(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
        }
        /// <summary>
        /// Unlike the other TimeProgramEntry overloads, this one does not overwrite InstrumentID,
        /// so an entry passed in directly keeps its own instrument ID.
        /// </summary>
        internal void DosinoPrepare(TimeProgramEntry timeProgramEntry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(timeProgramEntry.Index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                dosinoControl.Prepare(timeProgramEntry, logExecutionType, logActionType, ref errorCode, ref errorMessage);
            }
            else
            {
                Debug.LogError(1, "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Reports the serial number held on the configured Dosino, which InitDosinos matched to a
        /// connected device by index.
        /// </summary>
        internal void DosinoSerialNumber(int index)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.String,
                    DeviceId = dosino.DeviceID,
                    Value = dosino.SerialNumber,
                    ItemId = DosinoPropertyEnum.SerialNumber
                };
                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DosinoSerialNumber", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Queries the control's status and raises it at once on the calling thread.
        /// </summary>
        internal void DosinoStatus(int index)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                // The raw status integer is reported as a DeviceState with type Enum.
                // DosinoRequestGetPropertyValue reports the same value as Integer.
                DeviceState deviceState = (DeviceState)dosinoControl.Status();
                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.Enum,
                    DeviceId = dosino.DeviceID,
                    Value = deviceState,
                    ItemId = DosinoPropertyEnum.Status
                };
                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DosinoStatus", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// No entry is built; the stop goes to the control found by the command's index, with the
        /// execution type and the message reference passed through.
        /// </summary>
        internal void DosinoStop(DirectCommand directCommand, LogExecutionType logExecutionType, ref string errorMessage)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(directCommand.Index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                dosinoControl.Stop(logExecutionType, ref errorMessage);
            }
            else
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DosinoStop", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Queries the dispensed volume and raises it as a Float on the calling thread. A negative
        /// reading is reported as 0, so for example -0.3 becomes 0.
        /// </summary>
        internal void DosinoVolume(int index)
        {
            Dosino dosino;
            var dosinoControl = GetDosinoControl(index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                var volume = dosinoControl.Volume(1, dosino.DeviceID, dosino.Index);
                if (volume < 0)
                {
                    volume = 0;
                }
                var args = new DosinoStatusChangedEventArgs
                {
                    Index = dosino.Index,
                    Type = ItemValueType.Float,
                    DeviceId = dosino.DeviceID,
                    Value = volume,
                    ItemId = DosinoPropertyEnum.Volume
                };
                RaiseDosinoStatusChanged(args);
            }
            else
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DosinoVolume", "Dosino control does not exist");
            }
        }

        /// <summary>
        /// Matches on both index and device ID; no match gives an empty string.
        /// MSBDevicesDictionary is read from eluentPMControl, so a connection must exist.
        /// </summary>
        internal string GetMSBDeviceSerial(int deviceId, int index)
        {
            var msbDevice = eluentPMControl.MSBDevicesDictionary.Find(dev => dev.Index == index && dev.DeviceID == deviceId);
            if (msbDevice == null)
            {
                return string.Empty;
            }
            return msbDevice.Serial;
        }

        /// <summary>
        /// Fires the <see cref="DosinoStateChangedEvent" /> event.
        /// </summary>
        /// <param name="e">The <see cref="IcStateChangedEventArgs" /> instance containing the event data.</param>
        protected virtual void RaiseDosinoStateChanged(IcStateChangedEventArgs e)
        {
            // Handlers run synchronously on the thread that raises the event; the null-conditional
            // call skips the event when nobody subscribes.
            DosinoStateChangedEvent?.Invoke(this, e);
        }
        /// <summary>
        /// Fires the <see cref="DosinoStatusChangedEvent" /> event.
        /// </summary>
        /// <param name="e">The <see cref="DosinoStatusChangedEventArgs" /> instance containing the event data.</param>
        protected virtual void RaiseDosinoStatusChanged(DosinoStatusChangedEventArgs e)
        {
            DosinoStatusChangedEvent?.Invoke(this, e);
        }
        /// <summary>
        /// Every log message of this class goes through here. DeviceNum is added so that listeners
        /// can tell devices apart; no caller here sets timeout.
        /// </summary>
        protected void RaiseLogError(ELogErrorCodes errorCode, string errorMessageInLocalLanguage, string errorMessageInEnglish, bool timeout = false)
        {
            CustomLogError?.Invoke(errorCode, errorMessageInLocalLanguage, errorMessageInEnglish, DeviceNum, timeout);
        }

        /// <summary>
        /// Fires the <see cref="StateChangedEvent" /> event.
        /// </summary>
        /// <param name="e">The <see cref="IcStateChangedEventArgs" /> instance containing the event data.</param>
        protected virtual void RaiseStateChanged(IcStateChangedEventArgs e)
        {
            StateChangedEvent?.Invoke(this, e);
        }
        /// <summary>
        /// Fires the <see cref="StatusChangedEvent" /> event.
        /// </summary>
        /// <param name="e">The IcStatusChangedEventArgs instance containing the event data.</param>
        protected virtual void RaiseStatusChanged(IcStatusChangedEventArgs e)
        {
            StatusChangedEvent?.Invoke(this, e);
        }
        /// <summary>
        /// Reads the XML with DTD processing set to Ignore and no resolver, so no DTD or external
        /// resource is loaded while reading. Any failure, including malformed XML, is logged and
        /// gives null, which the caller receives in place of an object.
        /// </summary>
        private static object Deserialize(Type sourceData, string xml)
        {
            try
            {
                var serializer = new XmlSerializer(sourceData);

                using (var xmlStream = new StringReader(xml))
                using (var xmlReader = XmlReader.Create(xmlStream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
                {
                    return serializer.Deserialize(xmlReader);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }

            return null;
        }
        /// <summary>
        /// Asks CMain for a description and falls back to the extra info when the description is
        /// empty. An exception gives an empty string, which GetSpecifiedErrors treats as having no
        /// description and leaves out of its result.
        /// </summary>
        private static string GetErrorDescription(string errorCode)
        {
            var errorDescription = string.Empty;
            try
            {
                string errorInfo;
                errorDescription = Velvivel.IC.Control.ErrorResource.CMain.GetErrorDescription(errorCode, out errorInfo);

                if (string.IsNullOrEmpty(errorDescription))
                {
                    errorDescription = errorInfo;
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }

            return errorDescription;
        }

        /// <summary>
        /// Builds the text for one module error entry. Known properties name the module, for
        /// example PumpHeadState at index 2 gives "An error occurred in the pump module of the IC
        /// (index 2)". Other properties also name the property in the message.
        /// </summary>
        private static bool GetNextError(int moduleIndex, DeviceProperty property, ref string message)
        {
            bool isKnownDeviceProperties;
            // Returns true for every valid entry, known or not, so GetModuleErrors keeps reading.
            // Only a negative index or DeviceProperty.Unknown returns false.
            if (moduleIndex > -1 && property != DeviceProperty.Unknown)
            {
                var module = "an unknown";
                var isKnown = true;
                switch (property)
                {
                    case DeviceProperty.ConductivityDetectorState:
                        module = "the conductivity detector";
                        break;
                    case DeviceProperty.DegasserState:
                    case DeviceProperty.DegasserIdentState:
                        module = "the degasser";
                        break;
                    case DeviceProperty.InjectorState:
                    case DeviceProperty.InjectorIdentState:
                        module = "the injector";
                        break;
                    case DeviceProperty.MCSState:
                    case DeviceProperty.MCSIdentState:
                        module = "the MCS";
                        break;
                    case DeviceProperty.MSMState:
                    case DeviceProperty.MSMIdentState:
                        module = "the MSM";
                        break;
                    case DeviceProperty.PeristalticMSMState:
                    case DeviceProperty.PeristalticMSMIdentState:
                        module = "the peristaltic pump";
                        break;
                    case DeviceProperty.PumpState:
                    case DeviceProperty.PumpIdentState:
                    case DeviceProperty.PumpHeadState:
                        module = "the pump";
                        break;
                    case DeviceProperty.VaDetectorInfoStatus:
                        module = "the amperometric detector";
                        break;
                    default:
                        isKnown = false;
                        break;
                }
                var errorMas = $"An error occurred in {module} module of the IC (index {moduleIndex})";
                var errorMasNew = $"An error occurred in {module} module of the IC (index: {moduleIndex}, property: {property})";
                // LeakSensor falls to the default case, so isKnown is false, but the leak text
                // replaces both other messages.
                message = property == DeviceProperty.LeakSensor ? "A leak was detected" : isKnown ? errorMas : errorMasNew;
                Debug.LogErrorFormat(1, message);
                isKnownDeviceProperties = true;
            }
            else
            {
                isKnownDeviceProperties = false;
            }
            return isKnownDeviceProperties;
        }

        /// <summary>
        /// Counts how many modules of one name the configured instrument has. Detector names are
        /// counted from the configured detector list; all other names are counted in the firmware
        /// module list of the main instrument plus each extension module's list. For example, two
        /// "Pump" entries in the main list and one in an extension give 3.
        /// </summary>
        private static int NumberOfModules(ConfigurationObject configDataObject, string moduleName)
        {
            if (moduleName == "Detector" || moduleName == "VADetector")
            {
                var number = default(int);
                foreach (var detector in configDataObject.Instrument.Detectors)
                {
                    if (detector.Name == moduleName)
                    {
                        number++;
                    }
                }
                return number;
            }
            var instrument = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configDataObject.Instrument.FirmwareReplyType);
            var instrumentModules = instrument.Modules.Module;
            var count = instrumentModules.FindAll(mod => mod.Name == moduleName).Count;
            foreach (InstrumentExtensionModule extensionConfiguration in configDataObject.Instrument.ExtensionModules)
            {
                var extension = InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(extensionConfiguration.FirmwareReplyType);
                var extensionModules = extension.Modules.Module;
                count += extensionModules.FindAll(mod => mod.Name == moduleName).Count;
            }
            return count;
        }
        /// <summary>
        /// Queues UpdateDosinoStatusChanged on a pool thread, so the value is converted and the
        /// event raised after this method returns.
        /// </summary>
        private void BroadcastDosinoStatusChanged(int deviceID, int index, DosinoPropertyEnum itemId, object value, ItemValueType type)
        {
            Debug.Log(1, "start");
            ThreadPool.QueueUserWorkItem(
                delegate{UpdateDosinoStatusChanged(deviceID, index, itemId, value, type);}  );
            Debug.Log(1, "end");
        }
        /// <summary>
        /// Makes two thread hops: this queues UpdateEluentPMStatusChanged, which converts the value
        /// to a string and queues the event again. A conversion error is caught and logged on the
        /// first pool thread, so that update is dropped.
        /// </summary>
        private void BroadcastEluentPMStatusChanged(int instrumentID, int deviceID, int index, DeviceProperty itemId, object value, ItemValueType type)
        {
            Debug.Log(1, "start");
            Debug.Log(1, $"itemId:{itemId} , value = {value} , type = {type}");
            try
            {
                ThreadPool.QueueUserWorkItem(
                    delegate
                    {
                        try
                        {
                            UpdateEluentPMStatusChanged(instrumentID, deviceID, index, itemId, value, type);
                        }
                        catch (Exception ex)
                        {
                            Debug.LogErrorFormat(1, "{0}", ex);
                        }
                    });
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }

            Debug.Log(1, "end");
        }
        private void BroadcastStatusChanged(int instrumentID, int deviceID, int index, DeviceProperty itemId, object value, ItemValueType type)
        {
            // Raises the status with its raw value on a pool thread; unlike
            // BroadcastEluentPMStatusChanged, there is no string conversion.
            Debug.Log(5, "start");

            ThreadPool.QueueUserWorkItem(
                delegate
                {
                    RaiseStatusChanged(new IcStatusChangedEventArgs
                    {
                        InstrumentId = instrumentID,
                        DeviceId = deviceID,
                        Index = index,
                        ItemId = itemId,
                        Value = value,
                        Type = type
                    });
                });

            Debug.Log(5, "end");
        }

        /// <summary>
        /// Methods CompareConfiguration checks the configuration of the connected EluentProduction.
        /// </summary>
        /// <param name="configurationObject">The configuration context object.</param>
        /// <param name="errorMessages">The error messages string list.</param>
        /// <returns>A boolean with the valid of the CompareConfiguration.</returns>
        private bool CompareConfiguration(ConfigurationObject configurationObject, out List<string> errorMessages)
        {
            // Combines two checks. It starts from CompareDosUnits and then, if the firmware
            // description says the instrument has a column heater while the connected object
            // reports an empty heater temperature, it adds a column-heater message and returns
            // false. An exception is logged and the value reached so far is returned.
            Debug.Log(1, string.Empty);

            var valid = true;
            errorMessages = new List<string>();

            try
            {
                var icObject = eluentPMControl.GetSystemObject();
                valid = CompareDosUnits(icObject, ref errorMessages);

                var eluentPMObject = eluentPMControl.GetIcObject();
                // The instrument description is looked up by firmware reply type, and the
                // connected object is cast to its configuration type to read the heater info. A
                // cast failure lands in the catch below.
                if (InstrumentConfigurationsHelper.GetInstrumentByFirmwareReplyType(configurationObject.Instrument.FirmwareReplyType).ColumnHeater && ((Velvivel.IC.Configuration.Dictionary.IC.IC)eluentPMObject).ColumnHeater.Info.Temp == string.Empty)
                {
                    var dctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    errorMessages.Add(LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationColumnHeater, ExecutionState.failed, dctObject, lctObject));
                    valid = false;
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");

            return valid;
        }
        /// <summary>
        /// Checks each configured Dosino against the dosing unit the connected system reports at
        /// the same index. A configured type "800" facing a unit of type "0" gives a not-connected
        /// message. A unit with a nonzero type gives a type-mismatch message, or a cylinder-volume
        /// message when the types match but the volumes differ. Messages are appended to
        /// errorMessages.
        /// </summary>
        private bool CompareDosUnits(object sysObject, ref List<string> errorMessages)
        {
            Debug.Log(1, string.Empty);
            var valid = true;

            try
            {
                var dosUnits = ((Velvivel.IC.Configuration.Dictionary.SYS.SYS)sysObject).Info.Assembly.DosUnits;
                // Without a module description from the configuration the check fails with no
                // message, so InitializeDevice returns false with an empty message list.
                if (EluentPModule == null)
                {
                    return false;
                }
                for (var i = 0; i < EluentPModule.Dosinos.Count; i++)
                {
                    var dosinoModule = EluentPModule.Dosinos[i];
                    var sysDosUnit = ((Velvivel.IC.Configuration.Dictionary.SYS.SYS)sysObject).Info.Assembly.DosUnits[dosinoModule.Index];

                    // The not-connected message shows the Dosino's position in the configured list
                    // plus one, while the mismatch messages below show the unit index plus one.
                    // The two numbers can differ for the same Dosino.
                    if (sysDosUnit.type == "0" && dosinoModule.Type == "800")
                    {
                        var dctObject = LogHelper.Instance.GetParamList(null, (i + 1).ToString(), dosinoModule.Type, "", "", "", "", "", configDataObject.DeviceName, "");
                        var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                        errorMessages.Add(LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationMSBDeviceNotConnected, ExecutionState.failed, dctObject, lctObject));
                        valid = false;
                    }

                    // Of all units, only the one at the Dosino's Index is compared. For example, a
                    // Dosino with Index 1, type "800" and Volume 20, facing unit 1 with type "800"
                    // and ExV "10", gives a cylinder-volume message with position 2, "10" and
                    // "20".
                    for (var j = 0; j < dosUnits.Length; j++)
                    {
                        sysDosUnit = ((Velvivel.IC.Configuration.Dictionary.SYS.SYS)sysObject).Info.Assembly.DosUnits[j];
                        if (sysDosUnit.type != "0" && j == dosinoModule.Index)
                        {
                            if (sysDosUnit.type != dosinoModule.Type)
                            {
                                var dctObject = LogHelper.Instance.GetParamList(null, (j + 1).ToString(), sysDosUnit.type, dosinoModule.Type, "", "", "", "", configDataObject.DeviceName, "");
                                var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                                errorMessages.Add(LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationMSBDeviceTypeDoesNotMatch, ExecutionState.failed, dctObject, lctObject));
                                valid = false;
                            }
                            else if (sysDosUnit.ExV != dosinoModule.Volume.ToString())
                            {
                                var dctObject = LogHelper.Instance.GetParamList(null, (j + 1).ToString(), sysDosUnit.ExV, dosinoModule.Volume.ToString(), "", "", "", "", configDataObject.DeviceName, "");
                                var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                                errorMessages.Add(LogHelper.Instance.GetErrorMessage(LogExecutionType.InstrumentInitialization, LogActionType.CompareConfigurationMSBDeviceCylinderVolume, ExecutionState.failed, dctObject, lctObject));
                                valid = false;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            return valid;
        }

        /// <summary>
        /// Method Connect open USB or TCP/IP connection.
        /// </summary>
        /// <param name="errorMessages">The error messages string list.</param>
        /// <returns><c>true</c> if Connect, <c>false</c> otherwise.</returns>
        private bool Connect(out List<string> errorMessages)
        {
            // Runs the whole connection sequence: release the old control, create a new one,
            // connect and check it, and build the dosino controls only when both succeed. An
            // exception is logged and gives false.
            Debug.Log(1, $"start DeviceNum={DeviceNum}");

            var initIc = false;
            errorMessages = new List<string>();
            try
            {
                Debug.Log(1, "Create new instance of icControl");
                // A fresh InstrumentControl is created on every call; the previous one is released
                // first.
                DisposeEluentPM();
                eluentPMControl = new InstrumentControl
                {
                    ConnectionType = ConnectionType.USB_TopDown
                };

                // A failed connection or configuration check leaves dosinoList as it was from an
                // earlier connect, with controls bound to the released InstrumentControl.
                initIc = ConnectEluentPM(configDataObject, out errorMessages);
                if (initIc)
                {
                    InitDosinos(eluentPMControl);
                }
                else
                {
                    foreach (var msg in errorMessages)
                    {
                        Debug.LogError(1, "Connection failed: " + msg);
                    }
                }

                Debug.LogFormat(1, "initIC: {0}", initIc);
                Debug.Log(1, initIc ? "Connected" : " NOT Connected");
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");

            return initIc;
        }

        /// <summary>
        /// Connect EluentPM.
        /// </summary>
        /// <param name="configurationObject">The configuration object.</param>
        /// <param name="errorMessages">The error messages string list.</param>
        /// <returns><c>true</c> if connected OK, <c>false</c> otherwise.</returns>
        private bool ConnectEluentPM(ConfigurationObject configurationObject, out List<string> errorMessages)
        {
            // Connects over USB by the configured serial number and, once connected, runs the
            // configuration check. Its result becomes the return value.
            Debug.Log(1, $"start serial={configurationObject.SerialNumber} DeviceNum={DeviceNum}");

            var connectedOk = false;
            errorMessages = new List<string>();

            try
            {
                if (eluentPMControl != null)
                {
                    // Removing the handlers first keeps each handler from being attached twice to
                    // the same control.
                    eluentPMControl.EluentProductionModuleStatusChanged -= EluentProductionModule_StatusChanged;
                    eluentPMControl.EluentProductionModuleStateChanged -= OnStateChanged;
                    eluentPMControl.EluentProductionModuleConnectionChanged -= EluentProductionModule_ConnectionChanged;


                    // The connection handler is attached before Connect, so connection events
                    // raised while connecting already reach ConnectionChangedEvent. The state and
                    // status handlers are attached only after a successful connect.
                    eluentPMControl.EluentProductionModuleConnectionChanged += EluentProductionModule_ConnectionChanged;
                    connectedOk = eluentPMControl.Connect(ConnectionType.USB_TopDown, configurationObject.SerialNumber, 0);
                    if (connectedOk)
                    {
                        eluentPMControl.EluentProductionModuleStateChanged += OnStateChanged;
                        eluentPMControl.EluentProductionModuleStatusChanged += EluentProductionModule_StatusChanged;
                        // A module that connects but fails the check returns false while staying
                        // connected with its handlers attached, until the next Connect or Dispose
                        // releases it.
                        connectedOk = CompareConfiguration(configurationObject,out errorMessages);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }

            Debug.LogFormat(1, "connectedOk: {0}", connectedOk);
            Debug.Log(1, "end");

            return connectedOk;
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        private void DisposeDevice()
        {
            // Clears and drops the dosino list, then releases the InstrumentControl. It then
            // forces a full garbage collection and waits for pending finalizers, so the call
            // blocks until those finalizers have run.
            if (dosinoList != null)
            {
                dosinoList.Clear();
                dosinoList = null;
            }

            DisposeEluentPM();

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void DisposeEluentPM()
        {
            // The handlers are removed before Dispose, so no module event reaches this object
            // afterwards. The field still refers to the disposed object; the next Connect replaces
            // it.
            if (eluentPMControl != null)
            {
                try
                {
                    eluentPMControl.EluentProductionModuleStateChanged -= OnStateChanged;
                    eluentPMControl.EluentProductionModuleStatusChanged -= EluentProductionModule_StatusChanged;
                    eluentPMControl.EluentProductionModuleConnectionChanged -= EluentProductionModule_ConnectionChanged;
                }
                catch (Exception e)
                {
                    Debug.LogErrorFormat(1, "{0}", e);
                }
                eluentPMControl.Dispose();
            }
        }

        private void DosinoRequestGetPropertyValue(int instrumentID, int deviceId, int index, string serialNumber, int propertyId)
        {
            // Reads one Dosino property on a pool thread and sends it through
            // BroadcastDosinoStatusChanged. The serial number is used only in this log line.
            Debug.LogFormat(1, "[instrumentID={0}] - [deviceID={1}] - [index={2}] - [serialNumber={3}]", instrumentID, deviceId, index, serialNumber);

            Debug.LogFormat(1, "propertyId: {0}", (DosinoPropertyEnum)propertyId);
            Dosino dosino;
            var dosinoControl = GetDosinoControl(index, out dosino);
            if (dosinoControl != null && dosino != null)
            {
                ThreadPool.QueueUserWorkItem(
                    delegate
                    {
                        if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "OnDosinoRequestGetPropertyValue";

                        try
                        {
                            var property = (DosinoPropertyEnum)propertyId;
                            var value = default(object);
                            var type = ItemValueType.String;
                            // Only Volume, Status and PistonPosition are read. Status goes out
                            // here as Integer, while DosinoStatus reports the same value as Enum.
                            // Other properties leave the value null and the type String.
                            switch (property)
                            {                                
                                case DosinoPropertyEnum.Volume:
                                    value = dosinoControl.Volume(instrumentID, deviceId, index);
                                    type = ItemValueType.Float;
                                    break;
                                case DosinoPropertyEnum.Status:
                                    value = dosinoControl.Status();
                                    type = ItemValueType.Integer;
                                    break;
                                case DosinoPropertyEnum.PistonPosition:
                                    value = dosinoControl.PistonPosition(instrumentID, deviceId, index);
                                    type = ItemValueType.Integer;
                                    break;
                            }
                            BroadcastDosinoStatusChanged(deviceId, index, property, value, type);

                        }
                        catch (Exception e)
                        {
                            Debug.LogErrorFormat(1, "{0}", e);
                        }
                    });
            }
        }

        private void EluentPMRequestGetPropertyValue(int instrumentID, int deviceID, int index, int propertyId)
        {
            // A single read with no retry, unlike RequestPropertyValue. A success goes through
            // BroadcastEluentPMStatusChanged, so subscribers receive the value as a string.
            ThreadPool.QueueUserWorkItem(
                delegate
                {
                    if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "EluentPMRequestGetPropertyValue";

                    try
                    {
                        // eluentPMControl itself is not null-checked; before the first Connect
                        // this throws NullReferenceException, which the catch below logs.
                        if (eluentPMControl.EluentProductionModuleControl == null)
                        {
                            return;
                        }

                        var id = (DeviceProperty)propertyId;
                        var returnState = eluentPMControl.EluentProductionModuleControl.GetPropertyValue(deviceID, index, id, out object value, out ItemValueType type);
                        var message = $"{propertyId}[{index}] ({type})= {value} : {returnState}";
                        Debug.LogFormat(1, message);

                        if (returnState != ReturnState.Ok)
                        {
                            Debug.LogError(1, message);
                            RaiseInstrumentFailed();
                        }
                        else
                        {
                            BroadcastEluentPMStatusChanged(instrumentID, deviceID, index, id, value, type);
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogErrorFormat(1, "{0}", e);
                    }
                });
        }

        private void EluentProductionModule_ConnectionChanged(object sender, ConnectionChangedEventArgs e)
        {
            // Passes the module's connection event on unchanged, with this object as sender.
            Debug.LogFormat(1, "Start. error={0}", e.Error);
            ConnectionChangedEvent?.Invoke(this, e);
        }
        private void EluentProductionModule_StatusChanged(object sender, EluentPMStatusChangedEventArgs e)
        {
            // Handles status changes from the module. Events for sensors numbered from 1 update
            // the state slot at Index minus 1 and may trigger monitoring actions and log reports;
            // every event is then broadcast through StatusChangedEvent.
            Debug.Log(1, "start");
            try
            {
                Debug.Log(5, $"instrumentID={e.InstrumentId}, deviceID={e.DeviceId}, index={e.Index}, value={e.Value}");                

                // Index 0 and below skip the slot updates but are still broadcast. An Index above
                // 4 throws in the slot access, and the catch below logs it without broadcasting.
                if (e.Index > 0)
                {
                    switch (e.ItemId)
                    {
                        case DeviceProperty.EluentProductionModuleEluentVolume:
                            // Values are stored as text produced by ToString with the current
                            // culture, for use in later log messages. For example, Index 3 with
                            // value 12 sets slot 2's EluentVolume to "12".
                            EluentPMStateList[e.Index - 1].EluentVolume = e.Value.ToString();
                            break;
                        case DeviceProperty.EluentProductionModuleEjectedVolume:
                            EluentPMStateList[e.Index - 1].EjectedVolume = e.Value.ToString();
                            break;
                        case DeviceProperty.EluentProductionModuleMonitoringActionCancelDetermination:
                            // Logs the cancel and then reports the instrument as failed through an
                            // ERROR state event.
                            ExecuteCancelDeterminationAction(e.Index - 1, e.Value.ToString());
                            RaiseInstrumentFailed();
                            break;
                        case DeviceProperty.EluentProductionModuleMonitoringActionDisplayMessage:
                            // The message text may be null here; unlike the neighbouring cases,
                            // this one tolerates a null value.
                            RaiseMessageEvent(e.Index - 1, e.Value?.ToString());
                            break;
                        case DeviceProperty.EluentProductionModuleMonitoringActionFinishDetermination:
                            // Only sets the finish flag and logs. The module is stopped later,
                            // when SetupIdleMode or StopAll runs ExecuteFinishDetermination.
                            ExecuteFinishDeterminationAction(e.Index - 1, e.Value.ToString());
                            break;
                        case DeviceProperty.EluentProductionModuleMonitoringActionRecordMessage:
                            ReportRecordMessage(e.Index - 1, e.Value.ToString(), e.ProductionMode);
                            break;
                        case DeviceProperty.EluentProductionModuleStateEndProductionStep:
                            // ReportProductionFinished resets the mark to false right after this
                            // when the slot has been initialized, so it stays true only for
                            // uninitialized slots.
                            EluentPMStateList[e.Index - 1].ManualControl = true;
                            ReportProductionFinished(e);
                            break;
                        case DeviceProperty.EluentProductionModulePort:
                            EluentPMStateList[e.Index - 1].Port = e.Value.ToString();
                            break;
                        case DeviceProperty.EluentProductionModuleStateError:
                            ReportProductionAborted(e.Index - 1, ELogErrorCodes.LOG_ERROR);
                            break;
                        case DeviceProperty.EluentProductionModuleStateEjecting:
                            // Logs the start only on the first ejecting event of a cycle.
                            // ReportProductionStarted moves the slot to ProductionStarted, and
                            // ReportProductionFinished and GetMethod reset it to Unknown.
                            if (EluentPMStateList[e.Index - 1].RunningState == EluentPMState.RunningStateEnum.Unknown)
                            {
                                ReportProductionStarted(e.Index - 1);
                            }
                            break;
                    }
                 }

                // Every event is passed on, including the ones handled above, with the value
                // converted to a string on a pool thread.
                BroadcastEluentPMStatusChanged(e.InstrumentId, e.DeviceId, e.Index, e.ItemId, e.Value, e.Type);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);

            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Method ClnEluentProductionModuleSetStartParameters cln eluent production module set start parameters.
        /// </summary>
        /// <param name="method">The cln method.</param>
        private void EluentProductionModuleSetStartParameters(Method.Method method)
        {
            // Sends the method's start parameters to the module. It first clears the record
            // message and the finish flag, then blocks the caller for a fixed two seconds after
            // sending. Nothing is sent when the method has no module part, which GetMethod
            // produces when the configuration has no module XML.
            Debug.Log(1, "start");
            try
            {
                if (eluentPMControl != null && method != null && eluentPMControl.EluentProductionModuleControl != null&& method.EluentProductionModule != null)
                {
                    EluentPMRecordMessage = string.Empty;
                    EluentPMFinishDetermination = false;
                    eluentPMControl.EluentProductionModuleControl.SetStartParameters(method);
                    Thread.Sleep(2000);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
                RaiseInstrumentFailed();
            }
            Debug.Log(1, "end");
        }
        /// <summary>
        /// Method ClnEluentProductionModuleStartProductionTask cln eluent production module start production task.
        /// </summary>
        /// <param name="entry">The time program entry.</param>
        private void EluentProductionModuleStartProductionTask(TimeProgramEntry entry)
        {
            // Starts a production task from a time-program entry. It acts only when the entry's
            // InstrumentID matches the current connection. The entry must hold exactly one
            // parameter named "EluentLevelSensor", whose value is the sensor's XML.
            Debug.Log(1, "start");
            if (eluentPMControl != null && eluentPMControl.InstrumentID == entry.InstrumentID)
            {
                // Single throws InvalidOperationException when no parameter or more than one has
                // that name; nothing here catches it.
                var parameter = entry.Parameters.Single(p => p.Name.Equals("EluentLevelSensor"));
                var sensor = (EluentLevelSensor)Deserialize(typeof(EluentLevelSensor), parameter.Value.ToString());
                eluentPMControl.EluentProductionModuleControl.StartProductionTask(sensor);
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Method ClnEluentProductionModuleStopProductionTask cln eluent production module stop production task.
        /// </summary>
        /// <param name="entry">The time program entry.</param>
        private void EluentProductionModuleStopProductionTask(TimeProgramEntry entry)
        {
            // Stops the production task only for an entry whose InstrumentID matches the current
            // connection; other entries are ignored.
            Debug.Log(1, "start");
            if (eluentPMControl != null && eluentPMControl.InstrumentID == entry.InstrumentID)
            {
                eluentPMControl.EluentProductionModuleControl.StopProductionTask();
            }
            Debug.Log(1, "end");
        }

        private void ExecuteCancelDeterminationAction(int index, string value)
        {
            // Keeps the cancel text for ExecuteFinishDetermination's warning. The log line below
            // prints EluentPMRecordMessage.
            EluentPMErrorMessage = value;
            Debug.Log(5, "EluentPMDeterminationRunning.ExecuteCancelDeterminationAction=" + EluentPMRecordMessage);

            // Uninitialized slots get no log message, but the error text above is still kept.
            if (EluentPMStateList[index].Initialized == false)
            {
                return;
            }
            // Logged at error level with state cancelled, naming the slot's sensor, mode and the
            // device.
            var logErrorCode = ELogErrorCodes.LOG_ERROR;
            var dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode, "", "", "", "", "", configDataObject.DeviceName, "");
            var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.EluentPMMonitoringActionCancelDetermination, ExecutionState.cancelled, dctObject, lctObject);
            RaiseLogError(logErrorCode, errorMessage, errorMessage);
        }

        private void ExecuteFinishDetermination()
        {
            // Carries out a flagged finish-determination: stop everything, log the stored message,
            // report the instrument as failed, then clear the message.
            Debug.Log(1, "start");
            try
            {
                if (EluentPMFinishDetermination)
                {
                    // Clearing the flag before StopAll matters, because StopAll calls this method
                    // again. With the flag already false, that inner call returns without calling
                    // StopAll, which otherwise would recurse without end.
                    EluentPMFinishDetermination = false;

                    StopAll();

                    Debug.LogWarning(1, "Finish Determination reported: EluentPMErrorMessage = " + EluentPMErrorMessage);
                    RaiseInstrumentFailed();
                    EluentPMErrorMessage = string.Empty;


                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }

        private void ExecuteFinishDeterminationAction(int index, string value)
        {
            EluentPMErrorMessage = value;
            // The flag is set even for uninitialized slots, so the stop still happens later.
            EluentPMFinishDetermination = true;
            Debug.Log(5, "EluentPMDeterminationRunning.EluentPMRecordMessage=" + EluentPMRecordMessage);

            if (EluentPMStateList[index].Initialized == false)
            {
                return;
            }
            // Marks the slot so that IsDeviceReadyForInjection looks at this code while production
            // is still running.
            EluentPMStateList[index].LogErrorCodes = ELogErrorCodes.LOG_DEBUG_VERBOSE;
            var dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode, "", "", "", "", "", configDataObject.DeviceName, "");
            var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.EluentPMMonitoringActionFinishDetermination, ExecutionState.cancelled, dctObject, lctObject);
            RaiseLogError(ELogErrorCodes.LOG_DEBUG_VERBOSE, errorMessage, errorMessage);
        }
        private string GetActionType(int action)
        {
            // Turns a method action number into its display text; numbers outside the three
            // actions give an empty string.
            var value = string.Empty;
            switch ((BaseDataObject.Action)action)
            {
                case BaseDataObject.Action.RecordMessage: value = "Record message"; break;
                case BaseDataObject.Action.AbortCurrentRunAndSequence: value = "Abort current run and sequence"; break;
                case BaseDataObject.Action.CompleteCurrentRunAndAbortSequence: value = "Complete current run and abort sequence"; break;
                default: break;
            }
            return value;
        }

        /// <summary>
        /// Gets the array list.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <returns>System.String.</returns>
        private string GetArrayList(IEnumerable<string> list)
        {
            // Ends every item with a period. For example, "a" and "b" give "a.b.", and an empty
            // list gives an empty string.
            var strBuilder = new StringBuilder();
            foreach (var t in list)
            {
                strBuilder.Append(t).Append(".");
            }
            return strBuilder.ToString();
        }

        private EluentPMDosinoControl GetDosinoControl(int index, out Dosino dosino)
        {
            // Returns the first control whose Index matches and, through dosino, the matching
            // Dosino inside it.
            Debug.Log(1, $"index={index}");
            var dosinoControl = default(EluentPMDosinoControl);
            dosino = null;
            try
            {
                dosinoControl = dosinoList.Find(dos => dos.Index == index);
                // A control built without a configured Dosino holds a null entry, so this Find
                // throws. The catch then returns the control with dosino still null, and the
                // callers report that no control exists.
                dosino = dosinoControl?.Dosinos.Find(dos => dos.Index == index);
            }
            catch (Exception e)
            {
                Debug.LogError(1, e.Message);
            }
            return dosinoControl;
        }

        private List<TimeProgramEntryParameter> GetDosinoTimeProgramEntryParameters(DirectCommand directCommand)
        {
            // Converts each direct-command parameter into a named time-program parameter, with
            // numbers written in invariant culture. For example, a DosinoRate of 1.5 becomes
            // "Rate" = "1.5", or "DosingRate" = "1.5" for a DosinoDose command.
            var parameters = new List<TimeProgramEntryParameter>();

            // A null Params list throws here, and the caller's command fails before any lookup.
            foreach (var cPList in directCommand.Params)
            {
                var parameter = new TimeProgramEntryParameter();
                // A parameter with any other ID is still added, as a parameter with no name or
                // value set.
                switch ((EluentPMDeviceProperty)cPList.ID)
                {
                    case EluentPMDeviceProperty.DosinoPort:
                        parameter.Name = "Port";
                        // Port and volume selection must box an int and the rates and volume must
                        // box a double; any other boxed type throws InvalidCastException.
                        parameter.Value = ((int)cPList.Value).ToString();
                        break;
                    case EluentPMDeviceProperty.DosinoRate:
                        parameter.Name = directCommand.Command == "DosinoDose" ? "DosingRate" : "Rate";
                        parameter.Value = ((double)cPList.Value).ToString(CultureInfo.InvariantCulture);
                        break;
                    case EluentPMDeviceProperty.DosinoFillingRate:
                        parameter.Name = "FillingRate";
                        parameter.Value = ((double)cPList.Value).ToString(CultureInfo.InvariantCulture);
                        break;
                    case EluentPMDeviceProperty.DosinoVolumeInput:
                        parameter.Name = "VolumeSelection";
                        parameter.Value = ((int)cPList.Value).ToString();
                        break;
                    case EluentPMDeviceProperty.DosinoVolume:
                        parameter.Name = "Volume";
                        parameter.Value = ((double)cPList.Value).ToString(CultureInfo.InvariantCulture);
                        break;
                }
                parameters.Add(parameter);
            }
            return parameters;
        }

        /// <summary>
        /// Method GetMethod gets a method.
        /// </summary>
        /// <param name="configurationObject">The configuration context object.</param>
        /// <param name="methodDataObject">The method data object.</param>
        /// <returns>The method.</returns>
        private Method.Method GetMethod(ConfigurationObject configurationObject, MethodDataObject methodDataObject)
        {
            // Builds the method for the module from the configuration and the method's sensor
            // settings, and as a side effect refills the state slots of the active sensors. Errors
            // are logged and reported as an ERROR state, and the partly built method is still
            // returned.
            Debug.Log(1, "start");

            var method = new Method.Method();

            try
            {
                method.EluentProductionModule = new Velvivel.IC.Method.Instruments.EluentProductionModule();

                var eluentPModule = default(EluentPModule);
                if (configurationObject.Instrument.InstrumentEluentPM.EluentProductionModule != null)
                {
                    // A fresh copy is parsed from the configuration passed in, so the cached
                    // EluentPModule and its manual settings are not used here.
                    eluentPModule = EluentPModule.FromXml(configurationObject.Instrument.InstrumentEluentPM.EluentProductionModule);
                }

                method.EluentProductionModule = eluentPModule;
                method.Configuration = new Instruments();

                // The configuration part holds a single instrument entry with a fixed connection
                // type, description and type string.
                var instrument = new Velvivel.IC.Configuration.Dictionary.Configuration.Instrument
                {
                    ConnectionType = ConnectionType.USB_TopDown,
                    Description = "EluentPM",
                    Type = "0941.0010"
                };

                method.Configuration.Items.Add(instrument);

                if (method.EluentProductionModule != null)
                {
                    // Loops over the configured sensors. methodDataObject.Sensors needs at least
                    // as many entries, and EluentPMStateList has four slots, so a fifth configured
                    // sensor throws in the state update. The catch then reports failure and
                    // returns the method built so far.
                    for (var i = 0; i < method.EluentProductionModule.EluentLevelSensors.Count; i++)
                    {
                        if (methodDataObject.Sensors[i].Active == false)
                        {
                            // An inactive sensor is removed from the method by nulling its entry.
                            // Its state slot keeps whatever an earlier method or manual start left
                            // in it.
                            method.EluentProductionModule.EluentLevelSensors[i] = null;
                        }
                        else
                        { 
                            method.EluentProductionModule.EluentLevelSensors[i].Active = methodDataObject.Sensors[i].Active;
                            if (eluentPModule != null)
                            {
                                method.EluentProductionModule.EluentLevelSensors[i].Index = eluentPModule.EluentLevelSensors[i].Index;
                                method.EluentProductionModule.EluentLevelSensors[i].DosingDevice = eluentPModule.EluentLevelSensors[i].DosingDevice;
                            }
                            method.EluentProductionModule.EluentLevelSensors[i].WaitingTime = (float)methodDataObject.Sensors[i].WaitingTime;
                            method.EluentProductionModule.EluentLevelSensors[i].Description = methodDataObject.Sensors[i].SensorName;
                            var monitoringAction = EluentLevelSensor.MonitoringAction.RecordMessage;
                            switch ((BaseDataObject.Action)methodDataObject.Sensors[i].ActionType)
                            {
                                // Each action maps one to one onto a monitoring action; an unknown
                                // action gives RecordMessage.
                                case BaseDataObject.Action.RecordMessage: monitoringAction = EluentLevelSensor.MonitoringAction.DisplayMessage; break;
                                case BaseDataObject.Action.AbortCurrentRunAndSequence: monitoringAction = EluentLevelSensor.MonitoringAction.CancelDetermination; break;
                                case BaseDataObject.Action.CompleteCurrentRunAndAbortSequence: monitoringAction = EluentLevelSensor.MonitoringAction.FinishDetermination; break;
                                default: break;
                            }

                            method.EluentProductionModule.EluentLevelSensors[i].Monitoring = monitoringAction;
                            // Same mapping as in StartEluentProduction: only full or empty reaches
                            // the module, and an unknown mode gives Empty.
                            var productionMode = EluentLevelSensor.ProductionMode.Empty;
                            switch ((BaseDataObject.Mode)methodDataObject.Sensors[i].ModeType)
                            {
                                case BaseDataObject.Mode.None: productionMode = EluentLevelSensor.ProductionMode.Empty; break;
                                case BaseDataObject.Mode.MonitoringFull: productionMode = EluentLevelSensor.ProductionMode.Full; break;
                                case BaseDataObject.Mode.MonitoringEmpty: productionMode = EluentLevelSensor.ProductionMode.Empty; break;
                                case BaseDataObject.Mode.ProductionFull: productionMode = EluentLevelSensor.ProductionMode.Full; break;
                                case BaseDataObject.Mode.ProductionEmpty: productionMode = EluentLevelSensor.ProductionMode.Empty; break;
                                default: break;
                            }

                            method.EluentProductionModule.EluentLevelSensors[i].Mode = productionMode;
                            method.EluentProductionModule.EluentLevelSensors[i].ComponentConcentrations = new BindingList<ComponentConcentration>();
                            method.EluentProductionModule.EluentLevelSensors[i].ComponentConcentrations.AddNew();
                            // One concentration entry, holding the dilution factor with a target
                            // of 1.0, as in a manual start.
                            method.EluentProductionModule.EluentLevelSensors[i].ComponentConcentrations[0].Concentration = (float)methodDataObject.Sensors[i].DilutionFactor;
                            method.EluentProductionModule.EluentLevelSensors[i].ComponentConcentrations[0].TargetConcentration = 1.0F;
                            method.EluentProductionModule.EluentLevelSensors[i].EluentVolume = methodDataObject.Sensors[i].EluentVolume;

                            // Marks the slot as initialized and method-driven, and copies the
                            // settings as invariant strings for the later start, finish and abort
                            // messages.
                            EluentPMStateList[i].Initialized = true;
                            EluentPMStateList[i].ManualControl = false;
                            EluentPMStateList[i].Active = methodDataObject.Sensors[i].Active;
                            EluentPMStateList[i].Action = GetActionType(methodDataObject.Sensors[i].ActionType);
                            EluentPMStateList[i].DosingDevice = method.EluentProductionModule.EluentLevelSensors[i].DosingDevice;
                            EluentPMStateList[i].DeviceName = configDataObject.DeviceName;
                            EluentPMStateList[i].SensorName = methodDataObject.Sensors[i].SensorName;
                            EluentPMStateList[i].Mode = productionMode.ToString();
                            // A starting port text; the module's EluentProductionModulePort events
                            // replace it.
                            EluentPMStateList[i].Port = "2";
                            EluentPMStateList[i].DilutionFactor = methodDataObject.Sensors[i].DilutionFactor.ToString(CultureInfo.InvariantCulture);
                            EluentPMStateList[i].EluentVolume = methodDataObject.Sensors[i].EluentVolume.ToString(CultureInfo.InvariantCulture);
                            EluentPMStateList[i].WaitingTime = methodDataObject.Sensors[i].WaitingTime.ToString(CultureInfo.InvariantCulture);
                            EluentPMStateList[i].MonitoringAction = method.EluentProductionModule.EluentLevelSensors[i].Monitoring;
                            // Reset so that the first ejecting event of the coming run logs a
                            // production start.
                            EluentPMStateList[i].RunningState = EluentPMState.RunningStateEnum.Unknown;
                            if(methodDataObject.Sensors[i].Active)
                            { 
                                ReportPMMethodStartParameters(i);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
                RaiseInstrumentFailed();
            }

            Debug.Log(1, "end");

            return method;
        }
        /// <summary>
        /// Method Gets the module errors.
        /// </summary>
        /// <param name="deviceID">Idenitifer for the device.</param>
        /// <param name="index">The moduleIndex.</param>
        /// <returns>The module errors.</returns>
        private string GetModuleErrors(int deviceID, int index)
        {
            // Reads up to ten module error entries from the device, stopping at the first read
            // that is not Ok, and keeps those for the requested module. Module indexes count from
            // 1 relative to index, so index 0 matches moduleIndex 1. The texts are joined by
            // GetArrayList.
            var message = string.Empty;

            try
            {
                if (eluentPMControl?.EluentProductionModuleControl != null)
                {
                    List<string> errors = null;

                    for (var i = 0; i < 10; ++i)
                    {
                        int moduleIndex;
                        DeviceProperty property;
                        var returnState = eluentPMControl.EluentProductionModuleControl.GetModuleError(deviceID, i, out moduleIndex, out property);
                        if (returnState != ReturnState.Ok)
                        {
                            break;
                        }

                        if (index == moduleIndex - 1)
                        {
                            var errorMessage = "";
                            // cont is false for a negative module index or an Unknown property;
                            // the loop then stops even though the device may hold more entries.
                            var cont = GetNextError(moduleIndex, property, ref errorMessage);
                            if (errors == null)
                            {
                                errors = new List<string>();
                            }

                            if (!string.IsNullOrEmpty(errorMessage))
                            {
                                errors.Add(errorMessage);
                            }

                            if (!cont)
                            {
                                break;
                            }
                        }
                    }
                    if (errors != null && errors.Count > 0)
                    {
                        message = GetArrayList(errors);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(1, $"{e}");
            }
            return message;
        }

        /// <summary>
        /// Method Gets the specified errors.
        /// </summary>
        /// <param name="deviceID">Idenitifer for the device.</param>
        /// <returns>The specified errors.</returns>
        private string GetSpecifiedErrors(int deviceID)
        {
            // Collects up to ten general and then up to ten specific error codes from the device;
            // each loop stops at its first read that is not Ok. Empty codes are skipped, and codes
            // without a description are only logged. For example, two described codes give
            // "DeviceID: 3, Error description: A.DeviceID: 3, Error description: B.".
            var message = string.Empty;
            try
            {
                if (eluentPMControl?.EluentProductionModuleControl != null)
                {
                    List<string> errors = null;

                    for (var i = 0; i < 10; ++i)
                    {
                        string errorcode;
                        var returnState = eluentPMControl.EluentProductionModuleControl.GetGeneralError(deviceID, i, out errorcode);
                        if (returnState != ReturnState.Ok)
                        {
                            break;
                        }

                        if (errorcode.Length > 0)
                        {
                            var errorDescription = GetErrorDescription(errorcode);
                            var log = "General error: [Error Code = " + errorcode + "] [Error Description = " + errorDescription + "]";
                            Debug.Log(1, log);
                            if (!string.IsNullOrEmpty(errorDescription))
                            {
                                if (errors == null)
                                {
                                    errors = new List<string>();
                                }
                                errors.Add($"DeviceID: {deviceID}, Error description: {errorDescription}");
                            }
                        }
                    }

                    for (var i = 0; i < 10; ++i)
                    {
                        string errorcode;
                        var returnState = eluentPMControl.EluentProductionModuleControl.GetSpecificError(deviceID, i, out errorcode);
                        if (returnState != ReturnState.Ok)
                        {
                            break;
                        }

                        if (errorcode.Length > 0)
                        {
                            var error = GetErrorDescription(errorcode);
                            var log = "Specific error: [Error Code = " + errorcode + "] [Error Description = " + error + "]";
                            Debug.Log(1, log);
                            if (!string.IsNullOrEmpty(error))
                            {
                                if (errors == null)
                                {
                                    errors = new List<string>();
                                }
                                errors.Add($"DeviceID: {deviceID}, Error description: {error}");
                            }
                        }
                    }

                    if (errors != null && errors.Count > 0)
                    {
                        message = GetArrayList(errors);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(1, $"{e}");
            }
            return message;
        }

        private void InitDosinos(InstrumentControl instrumentControl)
        {
            // Rebuilds the dosino controls from the connected devices. Only devices of type "800"
            // are used, each paired by index with a configured Dosino, which receives the device's
            // ID and index.
            Debug.Log(1, string.Empty);

            if (instrumentControl?.MSBDevicesDictionary != null)
            {
                // The old controls are dropped without removing the handlers attached to them.
                dosinoList.Clear();

                foreach (var msbDevice in instrumentControl.MSBDevicesDictionary)
                {
                   if(msbDevice.Type != "800")
                    {
                        continue;
                    }
                    if (EluentPModule == null)
                    {
                        // Without a module description from the configuration the method returns
                        // at the first type "800" device and leaves the list empty.
                        return;
                    }
                    var dosino = EluentPModule.Dosinos.Find(dos => dos.Index == msbDevice.Index);
                    if (dosino != null)
                    {
                        dosino.DeviceID = msbDevice.DeviceID;
                        dosino.Index = msbDevice.Index;
                    }

                    // When no configured Dosino has this index, the control gets a null config and
                    // a list holding null. GetDosinoControl then finds the control but no Dosino,
                    // and the commands report that no control exists.
                    var dnsDosinoControl = new EluentPMDosinoControl(configDataObject)
                    {
                        InstrumentControl = instrumentControl,
                        DosinoConfig = dosino,
                        Index = msbDevice.Index,
                        DeviceId = msbDevice.DeviceID,
                        Dosinos = new List<Dosino>() { dosino }
                    };
                    dosinoList.Add(dnsDosinoControl);
                    // Status changes are raised on again on the same thread; state changes are
                    // moved to a pool thread with error details added.
                    dnsDosinoControl.DosinoStatusChanged += OnDosinoStatusChanged;
                    dnsDosinoControl.DosinoStateChanged += OnDosinoStateChanged;

                }
            }
            else
                Debug.LogErrorFormat(1, "instrumentControl == null");
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        private void InternalStop()
        {
            // Queues the stop on a pool thread and returns at once. On that thread it clears the
            // ready monitors, stops the module and logs an abort for every active slot. Exceptions
            // there are logged only.
            Debug.Log(1, "start");
            ThreadPool.QueueUserWorkItem(
                delegate (object arg)
                {
                    try
                    {
                        EluentProductionStop = true;
                        // Cleared before the module is stopped, so a readiness check during the
                        // stop does not wait on monitors from the stopped run.
                        ReadyMonitorClear();

                        if (eluentPMControl?.EluentProductionModuleControl != null)
                        {
                            Debug.Log(1, "EluentProductionModule Stop");

                            eluentPMControl?.EluentProductionModuleControl.StopAll();
                            // ReportProductionAborted also skips slots that are uninitialized or
                            // have no dosing device, so only active method sensors with a dosing
                            // device get an abort message, logged as a warning.
                            for (int i = 0; i < 4; i++)
                            {
                                if(EluentPMStateList[i].Active == true)
                                {
                                    ReportProductionAborted(i, ELogErrorCodes.LOG_WARNING);
                                }
                            }
                        }
                        EluentProductionStop = false;
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(1, e.Message);
                    }
                });
            Debug.Log(1, "end");
        }

        private void OnDosinoStateChanged(object sender, IcStateChangedEventArgs e)
        {
            // Moves the dosino state change to a pool thread, adds error details for error states
            // and raises DosinoStateChangedEvent. Events with a negative device ID are dropped.
            Debug.Log(5, "start");

            ThreadPool.QueueUserWorkItem(
                delegate
                {
                    if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = $"OnDosinoStateChanged DeviceNum={DeviceNum}";
                    try
                    {
                        Debug.LogFormat(1, "instrumentID={0}, deviceID={1}, index={2} state={3}", e.InstrumentId, e.DeviceId, e.Index, e.State);

                        if (e.DeviceId >= 0)
                        {
                            if (e.State == DeviceState.ERROR)
                            {
                                // Info is filled on the incoming args object, which is then raised
                                // on; ERROR takes general and specific errors, MODULE_ERROR takes
                                // module errors.
                                e.Info = GetSpecifiedErrors(e.DeviceId);
                            }

                            if (e.State == DeviceState.MODULE_ERROR)
                            {
                                e.Info = GetModuleErrors(e.DeviceId, e.Index);
                            }
                            RaiseDosinoStateChanged(e);
                        }
                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorFormat(1, "{0}", ex);
                    }
                });
            Debug.Log(5, "end");
        }

        private void OnDosinoStatusChanged(DosinoStatus info)
        {
            // Copies the control's status report into event args and raises it at once on the
            // thread that reported it.
            Debug.Log(1, "start");
            try
            {
                var args = new DosinoStatusChangedEventArgs
                {
                    InstrumentId = info.InstrumentID,
                    ConnectionType = info.ConnectionType,
                    Index = info.Index,
                    Type = info.Type,
                    DeviceId = info.DeviceID,
                    Value = info.Value,
                    ItemId = info.Property
                };
                RaiseDosinoStatusChanged(args);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// EluentProduction state changed method. Called if an error, a warning or and unknown event has occurred.
        /// </summary>
        private void OnStateChanged(object sender, IcStateChangedEventArgs e)
        {
            // Moves the module state change to a pool thread, adds error details and raises
            // StateChangedEvent. Events with a negative device ID end here without being raised.
            Debug.Log(5, "start");

            ThreadPool.QueueUserWorkItem(
                delegate
                {
                    if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = $"OnStateChanged DeviceNum={DeviceNum}";
                    try
                    {
                        Debug.LogFormat(1, "instrumentID={0}, deviceID={1}, index={2} state={3}", e.InstrumentId, e.DeviceId, e.Index, e.State);
                        if (e.DeviceId < 0)
                        {
                            return;
                        }
                        if (e.State == DeviceState.ERROR)
                        {
                            e.Info = GetSpecifiedErrors(e.DeviceId);
                        }

                        if (e.State == DeviceState.MODULE_ERROR)
                        {
                            e.Info = GetModuleErrors(e.DeviceId, e.Index);
                        }

                        RaiseStateChanged(e);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorFormat(1, "{0}", ex);
                    }
                });

            Debug.Log(5, "end");
        }

        /// <summary>
        /// Raises the <see cref="StateChangedEvent" /> event on StateChanged.
        /// </summary>
        private void RaiseInstrumentFailed()
        {
            // Raised synchronously on the caller's thread, which is often a pool thread from one
            // of the handlers. Only State is set, so the instrument, device and index fields keep
            // their default values.
            Debug.Log(1, $"DeviceNum={DeviceNum}");

            RaiseStateChanged(
                new IcStateChangedEventArgs
                {
                    State = DeviceState.ERROR
                });
        }

        /// <summary>
        /// Raises the <see cref="StateChangedEvent" /> event on Idle.
        /// </summary>
        private void RaiseInstrumentIdle()
        {
            // Reports the instrument as IDLE with otherwise default event fields, on the caller's
            // thread.
            Debug.Log(1, $"DeviceNum={DeviceNum}");

            RaiseStateChanged(new IcStateChangedEventArgs
            {
                State = DeviceState.IDLE
            });
        }
        private void RaiseMessageEvent(int index, string message)
        {
            // Copying the delegate to a local first means an unsubscribe between the check and the
            // call cannot leave a null to invoke.
            MessageEventHandler handler = MessageEvent;
            if (handler != null)
            {
                Debug.LogFormat(1, "Message: {0}", message);
                handler(message);
            }

            // Subscribers get the message even for uninitialized slots; only the log message
            // depends on the slot being initialized.
            if (EluentPMStateList[index].Initialized == false)
            {
                return;
            }
            var logErrorCode = ELogErrorCodes.LOG_DEBUG_INFO;
            var dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode, "", "", "", "", "", configDataObject.DeviceName, "");
            var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.EluentPMMonitoringActionDisplayMessage, ExecutionState.succeeded, dctObject, lctObject);
            RaiseLogError(logErrorCode, errorMessage, errorMessage);
        }
        private bool ReadyMonitorActive(int index, DeviceProperty id)
        {
            // True while some monitor for this property and index has not yet reached its desired
            // state.
            Debug.Log(1, string.Empty);
            lock (LockReadyMonitorList)
            {
                if (readyMonitorList.Any(readyStateMonitor => readyStateMonitor.Id == id && readyStateMonitor.Index == index && readyStateMonitor.DesiredState != readyStateMonitor.CurrentState))
                {
                    return true;
                }
            }
            return false;
        }

        private void ReadyMonitorAdd(ReadyStateMonitor rsm)
        {
            // rsm is typed as ReadyStateMonitor, so this calls the class's own ToString, which
            // prints index, property and both states.
            Debug.Log(1, rsm.ToString());
            lock (LockReadyMonitorList)
            {
                readyMonitorList.Add(rsm);
            }
        }

        private void ReadyMonitorClear()
        {
            Debug.Log(1, string.Empty);
            lock (LockReadyMonitorList)
            {
                readyMonitorList.Clear();
            }
        }

        /// <summary>
        /// Updates the monitors that match the index and property. For example, a PumpState monitor
        /// with current 0 and desired 1 updated with 2 has its desired state set to 0, the
        /// unchanged current state. It then counts as ready although its current state stays 0.
        /// </summary>
        private void ReadyMonitorUpdate(int index, DeviceProperty id, int current)
        {
            Debug.Log(1, string.Empty);
            lock (LockReadyMonitorList)
            {
                foreach (var rsm in readyMonitorList.Where(readyStateMonitor => readyStateMonitor.Id == id && readyStateMonitor.Index == index))
                {
                    Debug.LogFormat(1, $"updating to {current}, desired: {rsm.DesiredState}");
                    if (rsm.Id == DeviceProperty.PumpState && current > 1)
                    {
                        rsm.DesiredState = rsm.CurrentState;
                    }
                    else
                    {
                        rsm.CurrentState = current;
                    }
                }
            }
        }

        /// <summary>
        /// Logs a sensor's start parameters and resets its LogErrorCodes to LOG_OK. Without a
        /// dosing device the monitoring-mode message with the action text is used; with one, the
        /// Full or Empty message carries the dilution factor, and Empty also carries volume and
        /// waiting time.
        /// </summary>
        private void ReportPMMethodStartParameters(int index)
        {
            EluentPMStateList[index].LogErrorCodes = ELogErrorCodes.LOG_OK;
            var actionType = LogActionType.EluentPMMethodStartParametersMonitoringMode;
            var dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode, EluentPMStateList[index].Action, "", "", "", "", configDataObject.DeviceName, "");

            if (EluentPMStateList[index].DosingDevice != null)
            {
                // The mode strings come from ProductionMode.ToString in GetMethod, so only "Full"
                // and "Empty" are expected here.
                switch (EluentPMStateList[index].Mode) 
                {
                    case "Full":
                        {
                            actionType = LogActionType.EluentPMMethodStartParametersFullMode;
                            dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode, EluentPMStateList[index].DilutionFactor, "", "", "", "", configDataObject.DeviceName, "");
                        } 
                        break;
                    case "Empty":
                        {
                            actionType = LogActionType.EluentPMMethodStartParametersEmptyMode;
                            dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode,EluentPMStateList[index].DilutionFactor,
                                EluentPMStateList[index].EluentVolume, EluentPMStateList[index].WaitingTime, "", "", configDataObject.DeviceName, "");
                        }                      
                        break;
                }
            }
            var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.MethodStartParameters, actionType, ExecutionState.succeeded, dctObject, lctObject);
            RaiseLogError(ELogErrorCodes.LOG_DEBUG_INFO, errorMessage, errorMessage);
        }
        private void ReportProductionAborted(int index, ELogErrorCodes eLogErrorCode)
        {
            // Only slots that are initialized and have a dosing device get an abort message.
            if (EluentPMStateList[index].Initialized == false || EluentPMStateList[index].DosingDevice == null)
            {
                return;
            }
            var logErrorCode = eLogErrorCode;
            var actionType = LogActionType.EluentPMProductionModeFullAborted;
            // Full and Empty differ only in the action type chosen; both messages carry sensor,
            // mode, port, dilution factor and ejected volume. The level comes from the caller: a
            // warning for a user stop and an error for a module error state.
            var dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode, EluentPMStateList[index].Port, EluentPMStateList[index].DilutionFactor, EluentPMStateList[index].EjectedVolume,  "", "", configDataObject.DeviceName, "");
            if (EluentPMStateList[index].Mode == EluentLevelSensor.ProductionMode.Empty.ToString())
            {
                actionType = LogActionType.EluentPMProductionModeEmptyAborted;
                dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode, EluentPMStateList[index].Port, EluentPMStateList[index].DilutionFactor, EluentPMStateList[index].EjectedVolume, "", "",  configDataObject.DeviceName, "");
            }
            var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, actionType, ExecutionState.cancelled, dctObject, lctObject);
            RaiseLogError(logErrorCode, errorMessage, errorMessage);
        }

        private void ReportProductionFinished(EluentPMStatusChangedEventArgs e)
        {
            // Updates the ready monitors before the initialized check, so monitors change even for
            // uninitialized slots. That update runs only for non-null integer values.
            if(e.Type == ItemValueType.Integer && e.Value!= null)
            {
                var state = (int)e.Value;
                ReadyMonitorUpdate(e.Index - 1, e.ItemId, state);
            }
            if (EluentPMStateList[e.Index - 1].Initialized == false)
            {
                return;
            }
            // Resets the slot so that the next ejecting event logs a new start, and clears the
            // manual mark set for this event.
            EluentPMStateList[e.Index - 1].RunningState = EluentPMState.RunningStateEnum.Unknown;
            EluentPMStateList[e.Index - 1].ManualControl = false;
            var logErrorCode = ELogErrorCodes.LOG_DEBUG_INFO;
            var actionType = LogActionType.EluentPMProductionModeFullFinished;
            var dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[e.Index - 1].SensorName, EluentPMStateList[e.Index - 1].Mode, EluentPMStateList[e.Index - 1].Port, EluentPMStateList[e.Index - 1].DilutionFactor, EluentPMStateList[e.Index - 1].EjectedVolume, "", "", configDataObject.DeviceName, "");
            // An Empty slot's message also includes the waiting time; a Full slot's message does
            // not.
            if (EluentPMStateList[e.Index - 1].Mode == EluentLevelSensor.ProductionMode.Empty.ToString())
            {
                actionType = LogActionType.EluentPMProductionModeEmptyFinished;
                dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[e.Index - 1].SensorName, EluentPMStateList[e.Index - 1].Mode, EluentPMStateList[e.Index - 1].Port, EluentPMStateList[e.Index - 1].DilutionFactor, EluentPMStateList[e.Index - 1].EjectedVolume, EluentPMStateList[e.Index - 1].WaitingTime, "", configDataObject.DeviceName, "");
            }
            var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, actionType, ExecutionState.succeeded, dctObject, lctObject);
            RaiseLogError(logErrorCode, errorMessage, errorMessage);
        }

        private void ReportProductionIdle(int index, string value)
        {
            // A negative index is ignored; otherwise the value becomes the record message and an
            // idle message is logged for initialized slots.
            if(index < 0)
            {
                return;
            }
            EluentPMRecordMessage = value;
            Debug.Log(5, "ReportProductionIdle=" + EluentPMRecordMessage);

            if (EluentPMStateList[index].Initialized == false)
            {
                return;
            }
            var logErrorCode = ELogErrorCodes.LOG_DEBUG_INFO;

            var dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, "", "", "", "", "", "", configDataObject.DeviceName, "");
            var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.EluentPMStateProductionIdle, ExecutionState.succeeded, dctObject, lctObject);

            RaiseLogError(logErrorCode, errorMessage, errorMessage);
        }

        private void ReportProductionStarted(int index)
        {
            // Sets the slot to ProductionStarted and logs the start. A slot without a dosing
            // device gets the record-message text, an Empty slot adds volume and waiting time, and
            // any other slot gets the Full text.
            if(EluentPMStateList[index].Initialized == false)
            {
                return;
            }
            EluentPMStateList[index].RunningState = EluentPMState.RunningStateEnum.ProductionStarted;
            var logErrorCode = ELogErrorCodes.LOG_DEBUG_INFO;
            var actionType = LogActionType.EluentPMProductionModeFullStarted;
            var dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode, EluentPMStateList[index].Port, EluentPMStateList[index].DilutionFactor, "", "", "", configDataObject.DeviceName, "");

            if (EluentPMStateList[index].DosingDevice == null)
            {
                actionType = LogActionType.EluentPMProductionModeRecordMessageStarted;
                dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode, "", "", "", "", "", configDataObject.DeviceName, "");
            }
            else if (EluentPMStateList[index].Mode == EluentLevelSensor.ProductionMode.Empty.ToString())
            {
                actionType = LogActionType.EluentPMProductionModeEmptyStarted;
                dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode, EluentPMStateList[index].Port, EluentPMStateList[index].DilutionFactor, EluentPMStateList[index].EluentVolume, EluentPMStateList[index].WaitingTime, "", configDataObject.DeviceName, "");
            }
            var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, actionType, ExecutionState.succeeded, dctObject, lctObject);
            RaiseLogError(logErrorCode, errorMessage, errorMessage);
        }

        private void ReportRecordMessageAction(int index, string value)
        {
            // Stores the value as the record message and, for initialized slots, logs it at
            // warning level.
            EluentPMRecordMessage = value;
            Debug.Log(5, "EluentPMRecordMessage=" + EluentPMRecordMessage);

            if (EluentPMStateList[index].Initialized == false)
            {
                return;
            }
            var logErrorCode = ELogErrorCodes.LOG_WARNING;
            var dctObject = LogHelper.Instance.GetParamList(null, EluentPMStateList[index].SensorName, EluentPMStateList[index].Mode, "", "", "", "", "", configDataObject.DeviceName, "");
            var lctObject = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
            var errorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine, LogActionType.EluentPMMonitoringActionRecordMessage, ExecutionState.succeeded, dctObject, lctObject);

            RaiseLogError(logErrorCode, errorMessage, errorMessage);

        }

        private void ReportRecordMessage(int index, string value, EluentLevelSensor.ProductionMode productionMode)
        {
            // Dispatches a monitoring event by the slot's monitoring action. GetMethod maps the
            // method action "Record message" to DisplayMessage, so such sensors end in
            // ReportRecordMessageAction here.
            EluentPMErrorMessage = value;
            // The finish flag is set only for the abort and complete actions, so the next
            // ExecuteFinishDetermination stops the module for those actions alone.
            if (EluentPMStateList[index].MonitoringAction != EluentLevelSensor.MonitoringAction.DisplayMessage && EluentPMStateList[index].MonitoringAction != EluentLevelSensor.MonitoringAction.RecordMessage)
            {
                EluentPMFinishDetermination = true;
            }
            Debug.Log(5, "EluentPMDeterminationRunning.EluentPMRecordMessage=" + EluentPMRecordMessage);

            if (EluentPMStateList[index].Initialized == false)
            {
                return;
            }
            // Finish and cancel actions act only in Empty mode; in Full mode they only log a
            // record message, although the finish flag above is already set. The RecordMessage
            // action adds nothing beyond storing the text.
            switch (EluentPMStateList[index].MonitoringAction)
            {
                case EluentLevelSensor.MonitoringAction.DisplayMessage: 
                    ReportRecordMessageAction(index, value); 
                    break;
                case EluentLevelSensor.MonitoringAction.FinishDetermination: 
                    if(productionMode == EluentLevelSensor.ProductionMode.Empty)
                    {
                        ExecuteFinishDeterminationAction(index, value);
                    }
                    else
                    {
                        ReportRecordMessageAction(index, value);
                    }
                    break;
                case EluentLevelSensor.MonitoringAction.CancelDetermination: 
                    if (productionMode == EluentLevelSensor.ProductionMode.Empty)
                    {
                        ExecuteCancelDeterminationAction(index, value);
                    }
                    else
                    {
                        ReportRecordMessageAction(index, value);
                    }
                    break;
                case EluentLevelSensor.MonitoringAction.RecordMessage: 
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Method StopAll stops the device
        /// </summary>
        private void StopAll()
        {
            // Order of steps: turn off the determination, carry out a pending
            // finish-determination, queue InternalStop, then stop and shut down the module on this
            // thread. The queued InternalStop may send its own StopAll before or after these
            // direct calls.
            Debug.Log(1, "start");
            DeterminationRunning(false);
            ExecuteFinishDetermination();
            InternalStop();
            eluentPMControl?.EluentProductionModuleControl?.StopAll();
            eluentPMControl?.EluentProductionModuleControl?.Shutdown();
        }

        private void UpdateDosinoStatusChanged(int deviceID, int index, DosinoPropertyEnum itemId, object value, ItemValueType itemValueType)
        {
            // Converts the value to a string and raises the dosino status. Float goes through the
            // current culture into invariant text, so 1.5 becomes "1.5". Any other type throws
            // ArgumentOutOfRangeException on the calling pool thread.
            Debug.Log(1, "start");

            string type = string.Empty;

            switch (itemValueType)
            {
                case ItemValueType.Enum:
                case ItemValueType.Integer:
                case ItemValueType.String:
                    // Integer, String and Enum values are passed on through ToString(), so a null
                    // value throws here.
                    type = value.ToString();
                    break;
                case ItemValueType.Float:
                    type = Convert.ToSingle(value, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture);
                    break;
                default:
                    Debug.LogErrorFormat(1, "Unexpected type={0}. Ignoring", itemValueType);
                    Debug.LogFormat(5, "index: {0}, itemId: {1}, value: {2}, ItemValueType: {3}", index, itemId, value, itemValueType);
                    throw new ArgumentOutOfRangeException("itemValueType");
            }
            var args = new DosinoStatusChangedEventArgs
            {
                Index = index,
                Type = itemValueType,
                DeviceId = deviceID,
                Value = type,
                ItemId = itemId
            };
            RaiseDosinoStatusChanged(args);
            Debug.Log(1, "end");
        }
        /// <summary>
        /// Update status changed.
        /// </summary>
        /// <param name="instrumentID">The instrument ID.</param>
        /// <param name="deviceID">Starting value, now it is the IC object id.</param>
        /// <param name="index">The itme including the index.</param>
        /// <param name="itemId"> The item.</param>
        /// <param name="value">The value.</param>
        /// <param name="itemValueType">The type.</param>
        private void UpdateEluentPMStatusChanged(int instrumentID, int deviceID, int index, DeviceProperty itemId, object value, ItemValueType itemValueType)
        {
            // Converts the value to a string as UpdateDosinoStatusChanged does, then raises
            // StatusChangedEvent on yet another pool thread. The string, not the original object,
            // becomes the event's Value.
            Debug.Log(1, "start");

            string type;
            switch (itemValueType)
            {
                case ItemValueType.Enum:
                case ItemValueType.Integer:
                case ItemValueType.String:
                    type = value.ToString();
                    break;
                case ItemValueType.Float:
                    // The value must convert to a float; for example a boxed 12.25 becomes "12.25"
                    // whatever the machine culture.
                    type = Convert.ToSingle(value, CultureInfo.CurrentCulture).ToString(CultureInfo.InvariantCulture);
                    break;
                default:
                    Debug.LogErrorFormat(1, "Unexpected type={0}. Ignoring", itemValueType);
                    Debug.LogErrorFormat(5, "device: {0}, index: {1}, itemId: {2}, value: {3}, ItemValueType: {4}", deviceID, index, itemId, value, itemValueType);
                    throw new ArgumentOutOfRangeException("itemValueType");
            }

            ThreadPool.QueueUserWorkItem(delegate
            {
                RaiseStatusChanged(new IcStatusChangedEventArgs
                {
                    InstrumentId = instrumentID,
                    DeviceId = deviceID,
                    Index = index,
                    ItemId = itemId,
                    Value = type,
                    Type = itemValueType
                });
            });
            Debug.Log(1, "end");
        }

        #endregion Methods

        #region Nested Types

        /// <summary>
        /// Per-sensor record, mostly strings for log messages, kept in EluentPMStateList. GetMethod
        /// fills it for method runs, StartEluentProduction fills it for manual starts, and module
        /// status events update it.
        /// </summary>
        private class EluentPMState
        {
            /// <summary>
            /// New slots start uninitialized with empty strings, so the report methods return early
            /// for them until a method or manual start fills them.
            /// </summary>
            public EluentPMState()
            {
                Initialized = false;
                Action = string.Empty;
                Active = false;
                DeviceName = string.Empty;
                DilutionFactor = string.Empty;
                DosingDevice = null;
                EjectedVolume = string.Empty;
                EluentVolume = string.Empty;
                ManualControl = false;
                Mode = string.Empty;
                // A new slot defaults to DisplayMessage until GetMethod sets its action.
                MonitoringAction = EluentLevelSensor.MonitoringAction.DisplayMessage;
                Port = string.Empty;
                SensorName = string.Empty;
                WaitingTime = string.Empty;
                RunningState = RunningStateEnum.Unknown;
                LogErrorCodes = ELogErrorCodes.LOG_OK;
            }

            internal enum RunningStateEnum
            {
                Unknown,
                Initialized,
                ProductionStarted,
                Idle
            }

            internal string Action { get; set; }

            internal bool Active { get; set; }

            internal string DeviceName { get; set; }

            internal string DilutionFactor { get; set; }

            /// <summary>
            /// Copied from the method's sensor; a null here selects the record-message variant in
            /// ReportProductionStarted and suppresses abort messages.
            /// </summary>
            internal Dosino DosingDevice { get; set; }

            internal string EjectedVolume { get; set; }

            internal string EluentVolume { get; set; }

            /// <summary>
            /// The gate for almost every log report of the slot; set by GetMethod and
            /// StartEluentProduction and not cleared anywhere in this class.
            /// </summary>
            internal bool Initialized { get; set; }

            internal bool ManualControl { get; set; }

            /// <summary>
            /// Holds ProductionMode text from GetMethod, but a manual start stores the EluentPMMode
            /// name instead. Only the value "Empty" changes which message the report methods
            /// choose.
            /// </summary>
            internal string Mode { get; set; }

            /// <summary>
            /// Decides in ReportRecordMessage whether a monitoring event only logs, stops at the
            /// next finish, or cancels.
            /// </summary>
            internal EluentLevelSensor.MonitoringAction MonitoringAction { get; set; }

            internal string Port { get; set; }

            internal RunningStateEnum RunningState { get; set; }

            internal string SensorName { get; set; }

            internal string WaitingTime { get; set; }

            /// <summary>
            /// Read by IsDeviceReadyForInjection while the module is producing; reset by
            /// ReportPMMethodStartParameters and set by ExecuteFinishDeterminationAction.
            /// </summary>
            internal ELogErrorCodes LogErrorCodes { get; set; }
        }

        private class ICModule
        {
            #region Properties

            public string BaugruppenNr { get; set; }

            public string ExtensionModuleSerial { get; set; }

            public string ExtensionModuleType { get; set; }

            #endregion Properties
        }


        /// <summary>
        /// Pairs a property and index with the state it is waited for; it counts as ready when both
        /// integer states are equal.
        /// </summary>
        private class ReadyStateMonitor
        {
            #region Properties

            public int CurrentState { get; set; }

            public int DesiredState { get; set; }

            public DeviceProperty Id { get; set; }

            public int Index { get; set; }

            #endregion Properties

            #region Methods

            public bool Ready()
            {
                // A plain integer comparison; the descriptions in the log line only help reading.
                var result = CurrentState.Equals(DesiredState);
                Debug.Log(1, $"ID: {Id}, CurrentState: {GetPropertyValueDescription(Id, CurrentState)}, DesiredState: {GetPropertyValueDescription(Id, DesiredState)}, result: {result}");
                return result;
            }

            /// <summary>
            /// Declared without override, so it hides object.ToString. Callers that hold the
            /// monitor as ReadyStateMonitor get this text, while callers that hold it as object get
            /// the default type name.
            /// </summary>
            public string ToString()
            {
                return $"Index: {Index}, DeviceProperty: {Id}, Current State: {GetPropertyValueDescription(Id, CurrentState)}, DesiredState: {GetPropertyValueDescription(Id, DesiredState)}";
            }

            /// <summary>
            /// PumpState and ColumnHeaterTolerance values are shown by their enum names. Enum.Parse
            /// also accepts a number that no member defines and returns it as digits, so for
            /// example state 7 prints "7" when no member has that value. Other defined properties
            /// give an empty string, and an undefined property throws, which also breaks Ready and
            /// ToString.
            /// </summary>
            private static string GetPropertyValueDescription(DeviceProperty deviceProperty, int state)
            {
                var value = string.Empty;

                switch (deviceProperty)
                {
                    case DeviceProperty.PumpState:
                        value = Enum.Parse(typeof(PumpStateValue), state.ToString()).ToString();
                        break;
                    case DeviceProperty.ColumnHeaterTolerance:
                        value = Enum.Parse(typeof(ColumnHeaterToleranceValue), state.ToString()).ToString();
                        break;
                    default:
                        if (!Enum.IsDefined(typeof(DeviceProperty), deviceProperty))
                        {
                            throw new ArgumentOutOfRangeException();
                        }
                        break;
                }

                return value;
            }

            #endregion Methods
        }
        #endregion Nested Types
    }
}
