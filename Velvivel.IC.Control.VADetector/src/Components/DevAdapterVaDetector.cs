/*
 * Connects one voltammetric detector channel, selected by the adapter's index (0 or 1), to the
 * device control through node writes, actions and memory transfers. To parametrize, sendParameter
 * clones the given mode parameter and stores it ahead of an end command. It then fetches adjust
 * data and visits each command, which fills the device's sequence slots and tables before the
 * sequence is started. start enables USB data output and sets the potentiostat running. From then
 * on, USB items arriving through handleUSBServiceItem update cached current, charge, potential and
 * temperature values, and each raw measurement word turns those values into one measurement-point
 * event. Every operation that writes to hardware takes a static lock shared by all adapters and
 * selects the channel, so the two detectors' write sequences never interleave. Event requests
 * either queue an INFO_EVENT message built from cached values or start a short worker thread that
 * reads the device.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Messaging;
using System.Threading;
using Velvivel.IC.Control.VADetector.Utilities;
using Velvivel.IC.Control.VADetector.mireria.device.mdevices;
namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// The HAL Adapter of the voltammetric detector.
    /// </summary>
    public class DevAdapterVaDetector : DevAdapterVaDetectorAbs, VisitorVaIF, DevAdapterVaDetectorIF, DevAdapterIF
    {
        // logical unit which handled all the hardware details

        private readonly CMainControl myDeviceControl;

        // Data common to all paramter types sent to the analyzer e.g. adjust data        
        private readonly VaCommonDataDetector commonData;

        /// <summary>
        /// Holds the parametrized commands: the cloned measurement command at position 0, followed
        /// by the end command. getMeasCommand, getVoltage and processRaw all rely on position 0
        /// holding the measurement command.
        /// </summary>
        private readonly List<VaCommandIF> commands = new List<VaCommandIF>();
        /// <summary>
        /// Text copied into every measurement log line; getErrors sets it to "LEAK" or "NO-LEAK"
        /// each time it decodes an error word.
        /// </summary>
        private string leakState = "Leak State Not Initaliced";
        /// <summary>
        /// Log text that becomes "STABLE" or "INSTABLE" whenever a tolerance item arrives or
        /// runStateInfo reads the tolerance node.
        /// </summary>
        private string heaterToleranceState = "Heater State Not Initaliced";

        /// <summary>
        /// Next free slot in the device's sequence buffer. paramDevice resets it to 0, and each
        /// sequence-writing visit takes the current slot and then advances it.
        /// </summary>
        private int sequenzIndex;

        public delegate void TimeEventHandler(int time, int maxtime);

        private TimeEventHandler timeEventHandler;

        /// <summary>
        /// Counts measurement points since start. It is used to look up the potential, cycle number
        /// and time value for the current point in the measurement command, and is incremented
        /// after each point event.
        /// </summary>
        protected int measIndex;
        // Body types of the internal INFO_EVENT messages: the run loop hands a message to
        // handleInfoEvent under the AdapterMsgEnum whose number is its body type.
        private const int POTENTIOSTAT_STATE_CHANGE = (int)AdapterMsgEnum.DEVADAPTER_VADETECTOR_POTENTIOSTAT_INFO_EVENT;
        private const int POTENTIAL_STATE_CHANGE = (int)AdapterMsgEnum.DEVADAPTER_VADETECTOR_POTENTIAL_INFO_EVENT;
        private const int CUR_STATE_CHANGE = (int)AdapterMsgEnum.DEVADAPTER_VADETECTOR_CURRENT_INFO_EVENT;
        private const int CHARGE_STATE_CHANGE = (int)AdapterMsgEnum.DEVADAPTER_VADETECTOR_CHARGE_INFO_EVENT;
        private const int TEMP_STATE_CHANGE = (int)AdapterMsgEnum.DEVADAPTER_VADETECTOR_TEMP_INFO_EVENT;
        private const int TEST_POT_STATE_CHANGE = (int)AdapterMsgEnum.DEVADAPTER_VADETECTOR_TESTPOTENTIAL_INFO_EVENT;
        private const int CELL_STATE_CHANGE = (int)AdapterMsgEnum.DEVADAPTER_VADETECTOR_CELL_INFO_EVENT;
        private const int ERROR_EVENT = (int)AdapterMsgEnum.DEVADAPTER_VADETECTOR_ERROR_EVENT;

        /// <summary>
        /// Latest values received from the device. sendMeasPointEvent combines them into each point
        /// event, and the get...Event methods report them without reading the device again.
        /// </summary>
        protected double potential;
        protected long measTime;
        protected double measCurrent;
        protected double measCharge;
        protected double measTemperatur;
        protected int cycleNumber;
        protected double testPotential;

        private static int MIN_TIMEVALUE = 0;
        private static int MAX_TIMEVALUE = 429496730;

        /// <summary>
        /// Static, so one lock is shared by every adapter instance; a channel selection and the
        /// writes that follow it stay together.
        /// </summary>
        private static readonly object lockObject = new object();

        private bool ELCD_PARAM_TESTMODE = false;

        /// <summary>
        /// Both state flags start false, and commonData stays empty until setAdjustData fills it
        /// during sendParameter. Any index other than 0 or 1 is rejected later, the first time
        /// enterDetectorAccess runs.
        /// </summary>
        public DevAdapterVaDetector(string deviceId, int index, CMainControl deviceControl) : base(deviceId, index)
        {
            isPotentiostatActive = false;
            isCellOn = false;
            myDeviceControl = deviceControl;
            commonData = new VaCommonDataDetector();
        }
        /// <summary>
        /// A subscription to measurement points also registers internalSubscriber for the raw,
        /// current, charge, temperature, time, potential and test-potential items that a point is
        /// built from. An error subscription adds the FPGA and heater error items. Any other type
        /// registers nothing here.
        /// </summary>
        protected void subscribeInternal(AdapterMsgIF msgType)
        {
            if (msgType.Equals(AdapterMsgEnum.DEVADAPTER_VADETECTOR_MEASPOINT_INFO_EVENT))
            {
                subscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_RAW_INFO_EVENT, internalSubscriber);
                subscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_CURRENT_INFO_EVENT, internalSubscriber);
                subscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_CHARGE_INFO_EVENT, internalSubscriber);
                subscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_TEMP_INFO_EVENT, internalSubscriber);
                subscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_TIME_INFO_EVENT, internalSubscriber);
                subscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_POTENTIAL_INFO_EVENT, internalSubscriber);
                subscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_TESTPOTENTIAL_INFO_EVENT, internalSubscriber);
            }
            else if (msgType.Equals(AdapterMsgEnum.DEVADAPTER_VADETECTOR_ERROR_EVENT))
            {
                subscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_FPGA_ERROR_EVENT, internalSubscriber);
                subscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_HEATER_ERROR_EVENT, internalSubscriber);
            }
        }

        /// <summary>
        /// Mirrors subscribeInternal exactly, so a type must be removed with the same message type
        /// it was added with for the internal registrations to be dropped.
        /// </summary>
        protected void unsubscribeInternal(AdapterMsgIF msgType)
        {
            if (msgType.Equals(AdapterMsgEnum.DEVADAPTER_VADETECTOR_MEASPOINT_INFO_EVENT))
            {
                unsubscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_RAW_INFO_EVENT, internalSubscriber);
                unsubscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_CURRENT_INFO_EVENT, internalSubscriber);
                unsubscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_CHARGE_INFO_EVENT, internalSubscriber);
                unsubscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_TEMP_INFO_EVENT, internalSubscriber);
                unsubscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_TIME_INFO_EVENT, internalSubscriber);
                unsubscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_POTENTIAL_INFO_EVENT, internalSubscriber);
                unsubscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_TESTPOTENTIAL_INFO_EVENT, internalSubscriber);
            }
            else if (msgType.Equals(AdapterMsgEnum.DEVADAPTER_VADETECTOR_ERROR_EVENT))
            {
                unsubscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_FPGA_ERROR_EVENT, internalSubscriber);
                unsubscribe(AdapterMsgEnum.DEVADAPTER_VADETECTOR_HEATER_ERROR_EVENT, internalSubscriber);
            }
        }

        protected override int getServiceType()
        {
            return ServiceConstantsIF.TYPE_VADETECTOR;
        }

        /// <summary>
        /// Builds a new array on each call, so callers may change the returned array without
        /// affecting the adapter.
        /// </summary>
        protected override AdapterMsgEnum[] getSupportedMsgTypes()
        {
            return new[]
                       {
                           AdapterMsgEnum.DEVICE_EVENT_CTRL_ERROR, AdapterMsgEnum.DEVICE_EVENT_CTRL_STATUS,
                           AdapterMsgEnum.DEVADAPTER_VADETECTOR_ERROR_EVENT,
                           AdapterMsgEnum.DEVADAPTER_VADETECTOR_CELL_INFO_EVENT,
                           AdapterMsgEnum.DEVADAPTER_VADETECTOR_POTENTIOSTAT_INFO_EVENT,
                           AdapterMsgEnum.DEVADAPTER_VADETECTOR_HEATER_STATE_INFO_EVENT,
                           AdapterMsgEnum.DEVADAPTER_VADETECTOR_HEATER_TOLERANCE_INFO_EVENT,
                           AdapterMsgEnum.DEVADAPTER_VADETECTOR_POTENTIAL_INFO_EVENT,
                           AdapterMsgEnum.DEVADAPTER_VADETECTOR_CURRENT_INFO_EVENT,
                           AdapterMsgEnum.DEVADAPTER_VADETECTOR_CHARGE_INFO_EVENT,
                           AdapterMsgEnum.DEVADAPTER_VADETECTOR_TEMP_INFO_EVENT,
                           AdapterMsgEnum.DEVADAPTER_VADETECTOR_MEASPOINT_INFO_EVENT,
                           AdapterMsgEnum.DEVADAPTER_VADETECTOR_TESTPOTENTIAL_INFO_EVENT
                       };
        }

        /// <summary>
        /// Notifications for other device ids are ignored. Losing the connection only drops the
        /// time event handler; the potentiostat and cell flags are left unchanged.
        /// </summary>
        public void devStateChanged(string deviceId, DevStateIF.State newState)
        {
            if (!this.deviceId.Equals(deviceId))
                return;
            if (newState.Equals(DevStateIF.State.NOT_CONNECTED))
            {
                timeEventHandler = null;
            }
        }

        /// <summary>
        /// Drops the time event handler and reports success with true in every case.
        /// </summary>
        public bool release()
        {
            bool res = true;
            timeEventHandler = null;
            return res;
        }

        /// <summary>
        /// Dispatches one incoming USB item by node id. Current, charge, test value, potential and
        /// raw measurement items count only while the potentiostat is running, whereas temperature,
        /// status, error and heater items are handled at any time. Any exception is logged as a
        /// warning and not rethrown.
        /// </summary>
        protected void handleUSBServiceItem(USBServiceItem item)
        {
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "start");
            try
            {
                // Items that carry another index (other than the one isEventIndexValid accepts) or
                // another device id are dropped.
                if (!isEventIndexValid(item.getIndex()) || !item.getId().Equals(deviceId))
                    return;

                long nodeID = item.getNodeId();

                if (nodeID == NodeConstantIF.STR_VA_RAW_DATA_MEAS_POINT)
                {
                    if (isPotentiostatActive)
                    {
                        // The raw word decides whether a measurement point is emitted, using
                        // whatever current, charge and potential values were cached before it
                        // arrived.
                        processRaw(item.getInt());
                    }
                }
                else if (nodeID == NodeConstantIF.STR_VA_POINT_TIME)
                {
                    // time information is not evaluated
                }
                else if (nodeID == NodeConstantIF.STR_VA_POT_ADC)
                {
                    if (isPotentiostatActive)
                    {
                        // The potential comes from the measurement command's voltage table at the
                        // current point index, not from the item's value. The call throws if no
                        // measurement command is parametrized, and that exception is caught below.
                        potential = (getMeasCommand()).getVoltageValue(measIndex);
                        processPotential();
                    }
                }
                else if (nodeID == NodeConstantIF.STR_VA_MEASVALUE)
                {
                    if (isPotentiostatActive)
                    {
                        // Cached before the item is passed on, so the next measurement point built
                        // from a raw word carries this value.
                        measCurrent = item.getFloat();
                        base.handleUSBServiceItem(item);
                    }
                }
                else if (nodeID == NodeConstantIF.STR_VA_CHARGEVALUE)
                {
                    if (isPotentiostatActive)
                    {
                        measCharge = item.getFloat();
                        base.handleUSBServiceItem(item);
                    }
                }
                else if (nodeID == NodeConstantIF.STR_VA_TESTVALUE)
                {
                    if (isPotentiostatActive)
                    {
                        testPotential = item.getFloat();
                        base.handleUSBServiceItem(item);
                    }
                }
                else if (nodeID == NodeConstantIF.STR_VA_TEMP_VALUE)
                {
                    // Cached even while stopped, so a point emitted right after start already has
                    // a temperature.
                    measTemperatur = item.getFloat();
                    base.handleUSBServiceItem(item);
                }
                else if (nodeID == NodeConstantIF.STR_VA_DETECTOR_STATUS)
                {
                    // Status words mark the start or end of a sequence and are turned into
                    // potentiostat events.
                    processStatusPotentiostat(item.getInt());
                }
                else if (nodeID == NodeConstantIF.STR_VA_FGA_ERROR)
                {
                    // One error event is produced per error bit found; an error word with no known
                    // bit gives a single NONE event.
                    processFgaError(item.getInt());
                }
                else if (nodeID == NodeConstantIF.STR_VA_HEATING_ERROR)
                {
                    processHeaterError(item.getInt());
                }
                else if (nodeID == NodeConstantIF.STR_VA_TEMP_CONTROL_CONDITION)
                {
                    base.handleUSBServiceItem(item);
                }
                else if (nodeID == NodeConstantIF.STR_VA_TEMP_TOLERANCE_STABLE)
                {
                    // Any value other than the stable constant is logged as "INSTABLE".
                    heaterToleranceState = item.getInt() ==
                                           NodeConstantIF.STR_VAL_VA_TEMP_TOLERANCE_STABLE ? "STABLE" : "INSTABLE";
                    base.handleUSBServiceItem(item);
                }
                else
                {
                    Debug.GetInstance()
                        .LogWarning(ServiceConstantsIF.TYPE_VADETECTOR,
                                    "Ungültiges Item empfangen: " + item.getNodeId());
                }
            }
            catch (Exception e) // catch SONAR
            {
                // Logging here keeps one bad item from ending the caller's item delivery.
                Debug.GetInstance().LogWarning(ServiceConstantsIF.TYPE_VADETECTOR, e.Message);
            }
        }

        /// <summary>
        /// Refused while the potentiostat runs. The date argument is written to the
        /// target-temperature node, then the adjust action runs synchronously. The result is true
        /// only when the result node reads exactly STR_ACTION_OK; any other value gives false.
        /// </summary>
        public bool doAdjust(int date)
        {
            if (isPotentiostatActive)
            {
                string msg = "Abgleich nicht Möglich, der Adapter muss vorher gestoppt werden";
                Debug.GetInstance().LogWarning(ServiceConstantsIF.TYPE_VADETECTOR, msg);
                throw new VaDetectorParamException(VaDetectorParamException.Reason.ADJUST_NOT_VALID, msg);
            }
            bool ok = false;
            try
            {
                // Takes the static lock and selects this channel. The finally block releases the
                // lock even when a write throws.
                enterDetectorAccess();
                Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "--AdjustDevice [" + index + "] --");
                //set Halbleiter-Temperatur
                setValueVa(NodeConstantIF.STR_VA_TGT_TEMP_SEMI, date);
                //set Adjust Go
                long past = Environment.TickCount;
                // The elapsed milliseconds around this action are logged; Environment.TickCount
                // has millisecond resolution.
                setSynchActionGoVa(NodeConstantIF.STR_VA_ACT_ADJ_PARAM, 40000); // 40sec max      
                long future = Environment.TickCount;
                Debug.GetInstance().Log(3, "Abgleichszeit =  " + (future - past) +
                                           "msec");

                // The result node is read while the lock is still held, so it belongs to this
                // channel's adjustment.
                if (getIntVa(NodeConstantIF.STR_VA_RESULT_ADJ_PARAM, NO_INDEX) == ServiceConstantsIF.STR_ACTION_OK)
                {
                    ok = true;
                }
                else
                {
                    ok = false;
                }
            }
            finally
            {
                exitDetectorAccess();
            }
            return ok;
        }

        /// <summary>
        /// Returns a new, unsent parameter object bound to the shared commonData. The options
        /// interface and the plain interface of a mode map to the same command type. Any other type
        /// is logged and rejected with IllegalArgumentException.
        /// </summary>
        public VaDetectorParamIF getModeParameter(Type interfaceClass)
        {
            if (interfaceClass == typeof (VaDetectorParamFlexOptionsIF) ||
                interfaceClass == typeof (VaDetectorParamFlexIF))
            {
                return new VaCommandDetectorFlex(commonData);
            }
            if (interfaceClass == typeof (VaDetectorParamScan2OptionsIF) ||
                interfaceClass == typeof (VaDetectorParamScan2IF))
            {
                return new VaCommandDetectorScan2(commonData);
            }
            Debug.GetInstance().LogError(ServiceConstantsIF.TYPE_VADETECTOR, "Ungültige Klassentyp: " + interfaceClass);

            throw new IllegalArgumentException("Ungültige Klassentyp: " + interfaceClass);
        }

        /// <summary>
        /// Refused while running. The given parameter is cast to VaCommandIF after cloning, so a
        /// parameter not built by getModeParameter fails with a cast exception before the command
        /// list is touched.
        /// </summary>
        public void sendParameter(VaDetectorParamIF parameter)
        {
            if (isPotentiostatActive)
            {
                string msg = "Parametrierung nicht Möglich, der Adapter muss vor dem neuen Parametrieren gestoppt werden";
                Debug.GetInstance().LogWarning(ServiceConstantsIF.TYPE_VADETECTOR, msg);
                throw new VaDetectorParamException(VaDetectorParamException.Reason.PARAM_NOT_VALID, msg);
            }
            VaCommandIF cloned = null;

            if (cloned == null)
            {
                // beide Objekte, damit es in die Kommandosequenz gelegt werden kann und die ursprünlglichen Werte nicht verändert werden
                cloned = (VaCommandIF) UtilVaDetectorParam.seriaClone(parameter);
            }

            // The previous commands are replaced only after the clone succeeded. From here on,
            // getMeasCommand sees the new measurement command.
            commands.Clear();
            commands.Add(cloned);
            commands.Add(new VaCommandEnd()); // always last

            try
            {
                enterDetectorAccess();
                Debug.GetInstance()
                    .Log(ServiceConstantsIF.TYPE_VADETECTOR, "--ParamToDevice [" + index + "] --");

                long past = Environment.TickCount;
                // Adjust data must be read first because paramDevice hands commonData to every
                // accept call.
                setAdjustData(commonData);
                paramDevice();
                long future = Environment.TickCount;
                Debug.GetInstance().Log(3, "Parametrierzeit =  " + (future - past) +
                                           "msec");
            }
            finally
            {
                exitDetectorAccess();
            }
        }

        /// <summary>
        /// Refused when already running. Under the lock it resets the point counter, marks the
        /// potentiostat and the cell as on, and sends the start writes. After that a worker thread
        /// refreshes the leak and heater-tolerance log texts.
        /// </summary>
        public void start()
        {
            if (isPotentiostatActive)
            {
                string msg = "Start nicht Möglich, der Potentiostat läuft bereits";
                Debug.GetInstance().LogWarning(ServiceConstantsIF.TYPE_VADETECTOR, msg);
                throw new VaDetectorParamException(VaDetectorParamException.Reason.START_NOT_VALID, msg);
            }

            try
            {
                enterDetectorAccess();
                Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "--Start Detector [" + index + "] --");
                // Resetting here makes the first point after start read index 0 of the command's
                // voltage, cycle and time tables.
                measIndex = 0;
                isPotentiostatActive = true;
                // Only the flag is set here; no switch settings are written, unlike in
                // switchCellOn.
                if (!isCellOn)
                {
                    isCellOn = true;
                }
                // If a write in paramStart throws, the flag set above stays true, so a later start
                // is refused until stop runs.
                paramStart();
                // Runs on its own thread, so start returns without waiting for those reads.
                getStateInfos();
            }
            finally
            {
                exitDetectorAccess();
            }
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "--> START_MEASDATA");
        }

        // setzte Daten in VA-Area
        protected void setMemoryVa(int nodeId, byte[] data)
        {
            myDeviceControl.VaDetectorSetValue(nodeId, NO_INDEX, data);
        }

        /// <summary>
        /// Writes without an index by passing NO_INDEX.
        /// </summary>
        protected void setValueVa(int nodeId, int value)
        {
            setValueVa(nodeId, NO_INDEX, value);
        }

        protected void setValueVa(int nodeId, int index, double value)
        {
            myDeviceControl.VaDetectorSetValue(nodeId, index, value);
        }

        protected void setValueVa(int nodeId, int index, int value)
        {
            myDeviceControl.VaDetectorSetValue(nodeId, index, value);
        }

        protected void setValueIc(int nodeId, int index, string value)
        {
            myDeviceControl.IcSetValue(nodeId, index, value);
        }

        protected void setValueIc(int nodeId, int index, int value)
        {
            myDeviceControl.IcSetValue(nodeId, index, value);
        }

        protected void setValueIc(int nodeId, int index, double value)
        {
            myDeviceControl.IcSetValue(nodeId, index, value);
        }

        // setzte Aktions-Commandos in VA-Area
        protected void setSynchActionGoVa(int nodeId)
        {
            setSynchActionGoVa(nodeId, 10000);
        }

        /// <summary>
        /// Issues GO on the node for this adapter's index with the last argument true, whereas
        /// setActionVa passes false.
        /// </summary>
        protected void setSynchActionGoVa(int nodeId, int timeout)
        {
            myDeviceControl.VaDetectorSetAction(nodeId, index, ServiceConstantsIF.STR_ACTION_GO, true);
        }

        /// <summary>
        /// Writes the given action value without an index, with the last argument false.
        /// </summary>
        public void setActionVa(int nodeId, int action)
        {
            myDeviceControl.VaDetectorSetAction(nodeId, NO_INDEX, action, false);
        }

        /// <summary>
        /// Returns 0 in every case.
        /// </summary>
        protected int setActionVa(int nodeId, int index, int action)
        {
            myDeviceControl.VaDetectorSetAction(nodeId, index, action, false);
            return 0;
        }

        protected string getValueIc(int nodeId, int index)
        {
            return myDeviceControl.IcGetString(nodeId, index);
        }

        protected int getIntIc(int nodeId, int index)
        {
            return myDeviceControl.IcGetInt(nodeId, index);
        }

        protected double getDoubleIc(int nodeId, int index)
        {
            return myDeviceControl.IcGetDouble(nodeId, index);
        }

        protected byte[] getMemoryVa(int nodeId, int index)
        {
            return myDeviceControl.VaGetMemory(nodeId, index);
        }

        /// <summary>
        /// Refused when not running. The flag is cleared before the stop action is written, so USB
        /// items that arrive while the lock is held are already ignored as measurement data.
        /// </summary>
        public void stop()
        {
            if (!isPotentiostatActive)
            {
                string msg = "Stopp nicht Möglich, der Potentiostat läuft nicht";
                Debug.GetInstance().LogWarning(ServiceConstantsIF.TYPE_VADETECTOR, msg);
                throw new VaDetectorParamException(VaDetectorParamException.Reason.STOP_NOT_VALID, msg);
            }
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "--> END_MEASDATA");
            try
            {
                enterDetectorAccess();
                Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "--Stop [" + index + "] --");
                isPotentiostatActive = false;

                setActionVa(NodeConstantIF.STR_VA_ACT_DET_PARAMSTOP, ServiceConstantsIF.STR_ACTION_STOP);
            }
            finally
            {
                exitDetectorAccess();
            }
            return;
        }

        /// <summary>
        /// Writes two switch registers under the lock: the analog settings OR'ed into one word, and
        /// the mux word split into two bytes by setSwitchMux.
        /// </summary>
        public void switchCellOn()
        {
            try
            {
                enterDetectorAccess();
                Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "--Cell On [" + index + "] --");
                int[] settings = new int[2];

                settings[0] = ServiceConstantsIF.STR_VAL_VA_SET_AN_EXT_CELL;
                settings[1] = ServiceConstantsIF.STR_VAL_VA_SET_AN_POT;
                // The two constants are combined by bitwise OR, so settings that share bits merge
                // rather than add.
                setSwitchRv(settings);
                settings = new int[]
                               {
                                   20,
                                   3,
                                   2080,
                                   1600,
                               };
                // Only the low 16 bits of the OR'ed mux settings reach the device, as two separate
                // byte writes.
                setSwitchMux(settings);
            }
            finally
            {
                exitDetectorAccess();
            }
            // The flag changes only after every write succeeded; an exception skips this step.
            if (!isCellOn)
            {
                isCellOn = true;
            }
        }

        /// <summary>
        /// Mirrors switchCellOn, writing RESET_AN in place of the potentiostat setting and 0 in
        /// place of 3 in the second mux entry; the other mux entries match.
        /// </summary>
        public void switchCellOff()
        {
            try
            {
                enterDetectorAccess();
                Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "--Cell Off [" + index + "] --");
                int[] settings = new int[2];
                settings[0] = ServiceConstantsIF.STR_VAL_VA_SET_AN_EXT_CELL;
                settings[1] = ServiceConstantsIF.STR_VAL_VA_RESET_AN;
                setSwitchRv(settings);
                settings = new int[]
                               {
                                   20,
                                   0,
                                   2080,
                                   1600,
                               };

                setSwitchMux(settings);
            }
            finally
            {
                exitDetectorAccess();
            }
            if (isCellOn)
            {
                isCellOn = false;
            }
        }

        public void setTargetTemperature(double value)
        {
            // Mod.IC_TempControl.Ta  
            setValueIc(NodeConstantIF.STR_IC_TGT_TEMP_AUX, index, value);
        }

        /// <summary>
        /// Case-insensitive match on "BUSY"; any other text, including an empty string, gives
        /// false.
        /// </summary>
        public bool isTempControllerOn()
        {
            //Mod.IC_TempControl.Cond == BUSY
            string temperatureControl = getValueIc(NodeConstantIF.STR_IC_TEMP_CONTROL_CONDITION, index);

            return temperatureControl.ToUpper().Equals("BUSY");
        }

        /// <summary>
        /// Writes the text "ON" or "OFF" to this channel's index; any state other than OFF counts
        /// as on.
        /// </summary>
        public void setTempController(OnOff state)
        {
            if (state == OnOff.OFF)
            {
                //Mod.IC_TempControl.SetCond == OFF
                setValueIc(NodeConstantIF.STR_IC_TEMP_CONTROL_SETTING, index, "OFF");
            }
            else
            {
                setValueIc(NodeConstantIF.STR_IC_TEMP_CONTROL_SETTING, index, "ON");
            }
        }

        /// <summary>
        /// Same mapping as setTempController but on the manual node, so any state other than OFF
        /// writes "ON".
        /// </summary>
        public void setTempActuator(OnOff state)
        {
            if (state == OnOff.OFF)
            {
                //Mod.IC_TempControl.SetCont= OFF
                setValueIc(NodeConstantIF.STR_IC_TEMP_CONTROL_MANUAL, index, "OFF");
            }
            else
            {
                setValueIc(NodeConstantIF.STR_IC_TEMP_CONTROL_MANUAL, index, "ON");
            }
        }

        /// <summary>
        /// These three gains are written with NO_INDEX, not with the channel index used by the
        /// other temperature calls.
        /// </summary>
        public void setTempKr(double kr)
        {
            //Mod.IC_TempControl.Kr
            setValueIc(NodeConstantIF.STR_IC_TEMP_KR, NO_INDEX, kr);
        }

        public void setTempTn(double tn)
        {
            //Mod.IC_TempControl.Tn
            setValueIc(NodeConstantIF.STR_IC_TEMP_TN, NO_INDEX, tn);
        }

        public void setTempTv(double tv)
        {
            //Mod.IC_TempControl.Tv 
            setValueIc(NodeConstantIF.STR_IC_TEMP_TV, NO_INDEX, tv);
        }

        /// <summary>
        /// Reads the time value at point index 1 of the measurement command. Returns NaN when no
        /// measurement command is parametrized, because getMeasCommand then throws
        /// IllegalStateException.
        /// </summary>
        public double getMeasInterval()
        {
            try
            {
                return getMeasCommand().getTimeValue(1);
            }
            catch (IllegalStateException)
            {
                return Double.NaN;
            }
        }

        public double TempKr { get; set; }
        public double TempTn { get; set; }
        public double TempTv { get; set; }
        public bool isPotentiostatActive { get; set; }
        public bool isCellOn { get; set; }

        public bool isPotentiostatActiveX()
        {
            return isPotentiostatActive;
        }

        /// <summary>
        /// Reads the cell state from the device instead of the cached flag. It runs the status
        /// action, parses the status memory, stores the result in isCellOn and returns it. Any
        /// failure is rethrown as INVALID_STATE_DATA, and the lock is released in every case.
        /// </summary>
        public bool isCellOnX()
        {
            try
            {
                try
                {
                    enterDetectorAccess();
                    // get status VA
                    setSynchActionGoVa(NodeConstantIF.STR_VA_ACT_DET_STATUS);
                    VaStateValueVAD stateValue = new VaStateValueVAD();

                    // The status memory must be read after the synchronous status action so it
                    // holds fresh data.
                    stateValue.processStateData(getMemoryVa(NodeConstantIF.STR_VA_SC_DET_STATUS, NO_INDEX));
                    isCellOn = stateValue.isCellOn();
                    Debug.GetInstance().LogFormat(ServiceConstantsIF.TYPE_VADETECTOR, "isCellOn={0}", isCellOn);
                }
                catch (Exception ex)
                {
                    // Only the message text of the original exception is kept.
                    throw new VaDetectorParamException(VaDetectorParamException.Reason.INVALID_STATE_DATA,
                                                       ex.Message);
                }
            }
            finally
            {
                exitDetectorAccess();
            }
            return isCellOn;
        }


        /// <summary>
        /// Runs isCellOnX on a new thread, so the caller does not wait. Its effect is the refreshed
        /// isCellOn property; failures are reported through sendErrorEvent.
        /// </summary>
        public void getCellEvent()
        {
            Thread myThread = new Thread(runGetCell);
            myThread.Start();
        }

        private void runGetCell()
        {
            try
            {
                bool res = isCellOnX();
            }
            catch (Exception exc) // catch SONAR
            {
                sendErrorEvent(exc);
            }
        }

        /// <summary>
        /// Reports the cached running flag without asking the device. The BodyType selects the
        /// handler for the queued message.
        /// </summary>
        public void getPotentiostatEvent()
        {
            System.Messaging.Message mq = new System.Messaging.Message(DevAdapterBase.InternalMsgTypes.INFO_EVENT);
            mq.BodyType = POTENTIOSTAT_STATE_CHANGE;
            mq.Body = new VaDetectorPotentiostatEvent(deviceId, index, isPotentiostatActive);
            putMsg(mq);
        }

        /// <summary>
        /// Both heater requests go through eventTrigger with the matching IC node.
        /// </summary>
        public void getHeaterStateEvent()
        {
            eventTrigger(NodeConstantIF.STR_IC_TEMP_CONTROL_CONDITION);
        }

        public void getHeaterToleranceEvent()
        {
            eventTrigger(NodeConstantIF.STR_IC_TEMP_TOLERANCE_STABLE);
        }

        /// <summary>
        /// Reads the error word on a new thread so the caller does not wait.
        /// </summary>
        public void getErrorEvent()
        {
            Thread myThread = new Thread(runGetError);
            myThread.Start();
        }

        public void runGetError()
        {
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "start");
            try
            {
                // Each decoded error type becomes its own queued message, so an error word with
                // two known bits produces two messages.
                int error = getIntIc(NodeConstantIF.STR_IC_FGA, index);
                List<VaDetectorErrorEvent.ErrorType> errors = getErrors(error);
                foreach (VaDetectorErrorEvent.ErrorType errorType in errors)
                {
                    System.Messaging.Message mq = new System.Messaging.Message(DevAdapterBase.InternalMsgTypes.INFO_EVENT);
                    mq.BodyType = ERROR_EVENT;
                    mq.Body = new VaDetectorErrorEvent(deviceId, index, errorType);
                    putMsg(mq);
                }
            }
            catch (Exception exc) // catch SONAR
            {
                sendErrorEvent(exc);
            }
        }

        /// <summary>
        /// These four methods each queue one message holding the last cached value, which is 0
        /// until an item has arrived.
        /// </summary>
        public void getPotentialEvent()
        {
            System.Messaging.Message mq = new System.Messaging.Message(DevAdapterBase.InternalMsgTypes.INFO_EVENT);
            mq.BodyType = POTENTIAL_STATE_CHANGE;
            mq.Body = new VaDetectorPotentialEvent(deviceId, index, potential);
            putMsg(mq);
        }

        public void getCurrentEvent()
        {
            System.Messaging.Message mq = new System.Messaging.Message(DevAdapterBase.InternalMsgTypes.INFO_EVENT);
            mq.BodyType = CUR_STATE_CHANGE;
            mq.Body = new VaDetectorCurrentEvent(deviceId, index, measCurrent);
            putMsg(mq);
        }

        public void getChargeEvent()
        {
            System.Messaging.Message mq = new System.Messaging.Message(DevAdapterBase.InternalMsgTypes.INFO_EVENT);
            mq.BodyType = CHARGE_STATE_CHANGE;
            mq.Body = new VaDetectorChargeEvent(deviceId, index, measCharge);
            putMsg(mq);
        }

        public void getTempEvent()
        {
            System.Messaging.Message mq = new System.Messaging.Message(DevAdapterBase.InternalMsgTypes.INFO_EVENT);
            mq.BodyType = TEMP_STATE_CHANGE;
            mq.Body = new DetectorTempEvent(deviceId, index, measTemperatur);
            putMsg(mq);
        }

        public void getTestPotentialEvent()
        {
            System.Messaging.Message mq = new System.Messaging.Message(DevAdapterBase.InternalMsgTypes.INFO_EVENT);
            mq.BodyType = TEST_POT_STATE_CHANGE;
            mq.Body = new VaDetectorTestPotentialEvent(deviceId, index, testPotential);
            putMsg(mq);
        }

        /// <summary>
        /// Writes one sequence slot in mode POT and then advances the slot counter. It throws
        /// SEQUENCEBUFFER_FULL without writing anything when every slot is used.
        /// </summary>
        public void visitMode(VaSequenceModeIF data)
        {
            enterSequenceParametrization();

            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "-- Sequenz Potmode --");
            // Sequenz-Command set *.SCmd[]
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE, sequenzIndex,
                       ServiceConstantsIF.STR_VAL_VA_SCMD_MODE_POT);
            // hier steht der scan number falls der scan benutzt wird
            setValueVa(NodeConstantIF.STR_VA_SCAN_NUMBER, sequenzIndex, 0);
            // The two OR's with 0 leave the flags word at 1.
            int tmpValue = 1;
            tmpValue |= 0; //SN
            tmpValue |= 0;
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_FLAGS, sequenzIndex, tmpValue);
            // Mode and gain are OR'ed into one parameter word, so their bits must not overlap, or
            // the fields merge.
            tmpValue = data.getModeRvMode();
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "(ModeRV = " + String.Format("{0:X}", data.getModeRvMode()) + ")");
            tmpValue |= data.getModeRvGain();
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "(rvGain = " + String.Format("{0:X}", data.getModeRvGain()) + ")");
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE_PARAM1, sequenzIndex, tmpValue);

            // Channel, test electrode, dummy and configuration mode share one word in the same
            // way; the hex log lines show each part before it is merged.
            tmpValue = data.getModeMuxChanel();
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "(Chanel = " + String.Format("{0:X}", data.getModeMuxChanel()) + ")");
            tmpValue |= data.getModeMuxTestElectrode();
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "(TestElectrode = " + String.Format("{0:X}", data.getModeMuxTestElectrode()) + ")");
            tmpValue |= data.getModeMuxTestDummy();
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "(TestDummy = " + String.Format("{0:X}", data.getModeMuxTestDummy()) + ")");
            tmpValue |= data.getModeMuxKonfigMode();
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "(KonfigMode = " + String.Format("{0:X}", data.getModeMuxKonfigMode()) + ")");
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE_PARAM2, sequenzIndex, tmpValue);
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE_PARAM3, sequenzIndex, 0);
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE_PARAM4, sequenzIndex,
                       ServiceConstantsIF.STR_VAL_VA_CLOCK_100MHZ);

            // Bit 64 is always added to the info number; for example, info number 3 gives 67.
            tmpValue = data.getModeInfoNumber();
            tmpValue |= 64;
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_DATA, sequenzIndex, tmpValue);

            exitSequenceParametrization();
        }

        /// <summary>
        /// Writes one fixed-potential sequence slot: the repeat state in the scan-number node, the
        /// potential in PARAM2 and the time increment in PARAM4, then advances the slot.
        /// </summary>
        public void visitPot(VaSequencePotentialIF data)
        {
            enterSequenceParametrization();

            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "-- Sequenz Potfix --");
            // Sequenz-Command set *.SCmd[]
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE, sequenzIndex, ServiceConstantsIF.STR_VAL_VA_SCMD_MODE_POT);
            // Unlike visitMode and visitRamp, the scan-number node here takes the repeat state
            // from data.
            setValueVa(NodeConstantIF.STR_VA_SCAN_NUMBER, sequenzIndex, data.getPotRepeatState());

            int tmpValue = 0; //No wait for GO;
            tmpValue |= ServiceConstantsIF.STR_VAL_VA_RESET_KEEP_PARAM; //No wait for GO
            tmpValue |= 0; // später add Voltmeter
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_FLAGS, sequenzIndex, tmpValue);

            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE_PARAM2, sequenzIndex, data.getPotPotential());
            // The time base, the 0 V switch value from data and the constant STR_VAL_VA_SET_0V are
            // OR'ed into PARAM3, so the constant's bits are set whatever data supplies.
            tmpValue = data.getPotTimeBase();
            tmpValue |= data.getSwitchSet0V();
            tmpValue |= ServiceConstantsIF.STR_VAL_VA_SET_0V;
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE_PARAM3, sequenzIndex, tmpValue);
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE_PARAM4, sequenzIndex, data.getPotTimeInc());

            // Written by its numeric node id, since no named constant is used for this node.
            setValueVa(100042, sequenzIndex,
                       UtilVaParamConst.DEFAULT_LIVE_CLOCK_VALUE.param);

            tmpValue = 0;
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_DATA, sequenzIndex, tmpValue);

            exitSequenceParametrization();
        }

        /// <summary>
        /// Writes one ramp sequence slot and advances the slot. Steps and time increment are
        /// written one lower than the values data reports.
        /// </summary>
        public void visitRamp(VaSequenceRampIF data)
        {
            enterSequenceParametrization();

            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "-- Sequenz Ramp --");
            // Sequenz-Command set *.SCmd[]
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE, sequenzIndex, ServiceConstantsIF.STR_VAL_VA_SCMD_MODE_RAMP);
            setValueVa(NodeConstantIF.STR_VA_SCAN_NUMBER, sequenzIndex, 0);
            // The slope value and the reset flag share the flags word through OR.
            int tmpValue = data.getRampSlope();
            tmpValue |= ServiceConstantsIF.STR_VAL_VA_RESET_EC;

            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_FLAGS, sequenzIndex, tmpValue);
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE_PARAM1, sequenzIndex, 1); // must be 1!!
            // A ramp of 100 steps is written as 99; a step count of 0 would write -1.
            setValueVa(100036, sequenzIndex, data.getRampSteps() - 1);
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE_PARAM2, sequenzIndex, data.getRampStartVoltage());

            // A time increment of 10 is written as 9.
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE_PARAM4, sequenzIndex, data.getRampTimeInc() - 1);
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE_PARAM3, sequenzIndex, data.getRampVoltageInc());

            // The data word is the OR of all six status constants, set for every ramp slot.
            tmpValue = ServiceConstantsIF.STR_VAL_VA_STAT_MEAS_READY;
            tmpValue |= ServiceConstantsIF.STR_VAL_VA_STAT_OVFLW_HW;
            tmpValue |= ServiceConstantsIF.STR_VAL_VA_STAT_OVFLW_SW;
            tmpValue |= ServiceConstantsIF.STR_VAL_VA_STAT_PARAM_CHANGED;
            tmpValue |= ServiceConstantsIF.STR_VAL_VA_STAT_INVALID_STEP;
            tmpValue |= ServiceConstantsIF.STR_VAL_VA_STAT_STEP_OUT_OF_RANGE;

            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_DATA, sequenzIndex, tmpValue);
            exitSequenceParametrization();
        }

        /// <summary>
        /// Sweep control values are written without an index and then built by a synchronous
        /// action. No sequence slot is taken, so the slot counter does not change.
        /// </summary>
        public void visitSweep(VaSweepControllerIF data)
        {
            // Sequenz-Command set up Scan 2.0

            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "-- Sweepcontrol --");

            setValueVa(NodeConstantIF.STR_VA_PAR_SWCTRL_REPEAT, data.getNumSeqRepeat());

            setValueVa(NodeConstantIF.STR_VA_SWCTRL_FLAGS, 0);
            setValueVa(NodeConstantIF.STR_VA_SWCTRL_MODE_PARAM1, data.getStartVoltage());
            setValueVa(NodeConstantIF.STR_VA_SWCTRL_MODE_PARAM2, data.getIncDec());
            setValueVa(NodeConstantIF.STR_VA_SWCTRL_MODE_PARAM3, data.getSlope());
            setValueVa(NodeConstantIF.STR_VA_SWCTRL_RAMP1, data.getSweepRamp1());
            setValueVa(NodeConstantIF.STR_VA_SWCTRL_RAMP2, data.getSweepRamp2());
            setValueVa(NodeConstantIF.STR_VA_SWCTRL_RAMP3, data.getSweepRamp3());

            setSynchActionGoVa(NodeConstantIF.STR_VA_ACT_BUILD_CTRL);
        }

        /// <summary>
        /// The array must be loaded and built before the slot that refers to it is written.
        /// </summary>
        public void visitFg(VaSequenceFgIF data)
        {
            setFgArray(data);
            setFgSequence(data);
        }

        /// <summary>
        /// Writes the array settings, applies them, loads the waveform into device memory and then
        /// builds the array. The memory write comes after the apply action and before the build
        /// action.
        /// </summary>
        protected void setFgArray(VaSequenceFgIF data)
        {
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "-- FG Array --");
            setValueVa(NodeConstantIF.STR_VA_PAR_ARRAY_CLOCKS_PER_POINT, NO_INDEX, data.getFgNumMeanValues());
            setValueVa(NodeConstantIF.STR_VA_PAR_ARRAY_CONFIG, NO_INDEX, data.getFgArrayConfig());
            setValueVa(NodeConstantIF.STR_VA_PAR_ARRAY_VPP_WINDOW, NO_INDEX, 0);
            setValueVa(NodeConstantIF.STR_VA_PAR_ARRAY_FREQ, NO_INDEX, data.getFgArrayFrequency());
            setValueVa(NodeConstantIF.STR_VA_PAR_ARRAY_VOFFSET, NO_INDEX, 0);
            // Size and stretch are written one lower: a 256-sample array is written as 255 and a
            // stretch of 1 as 0.
            setValueVa(NodeConstantIF.STR_VA_PAR_ARRAY_NUM_STEPS, NO_INDEX, data.getFgArraySize() - 1);
            setValueVa(NodeConstantIF.STR_VA_PAR_ARRAY_NUM_CYCLES, NO_INDEX, data.getFgArrayCycles());
            setValueVa(NodeConstantIF.STR_VA_PAR_ARRAY_STRETCH,  NO_INDEX , data.getFgArrayStrech() -1);
            setValueVa(NodeConstantIF.STR_VA_PAR_ARRAY_WAVE_MODE,NO_INDEX, 0);
            // Applies the scalar settings before the waveform memory is written.
            setSynchActionGoVa(NodeConstantIF.STR_VA_ACT_ARRAY_APPLY);
            setMemoryVa(NodeConstantIF.STR_VA_PAR_ARRAY_FUNCTION, data.getFgArray());
            setSynchActionGoVa(NodeConstantIF.STR_VA_ACT_BUILD_ARRAY);
        }

        /// <summary>
        /// Takes one sequence slot in mode FG, carrying the repeat state from data, then advances
        /// the slot.
        /// </summary>
        private void setFgSequence(VaSequenceFgIF data)
        {
            enterSequenceParametrization();
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "-- Sequenz Fg --");
            // Sequenz-Command set *.SCmd[]
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_MODE, sequenzIndex, ServiceConstantsIF.STR_VAL_VA_SCMD_MODE_FG);
            setValueVa(NodeConstantIF.STR_VA_SCAN_NUMBER, sequenzIndex, data.getFgRepeatState());
            setValueVa(NodeConstantIF.STR_VA_PAR_SCMD_DATA, sequenzIndex, 0);
            exitSequenceParametrization();
        }

        /// <summary>
        /// Writes measurement settings to IC nodes at this channel's index. No device action is
        /// triggered and no sequence slot is taken.
        /// </summary>
        public void visitMeasValue(VaMeasValueIF data)
        {
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "-- Meas --");
            setValueIc(NodeConstantIF.STR_IC_MEAS_TYPE, index, data.getMeasValueType());
            setValueIc(NodeConstantIF.STR_IC_MEAS_COUNT, index, data.getNumMeasValues());
            setValueIc(NodeConstantIF.STR_IC_MEAS_TIME, index, data.getMeasTime());
            setValueIc(NodeConstantIF.STR_IC_INTERP_DEFORM, index, data.getNumInterpolValuesDeformation());
            setValueIc(NodeConstantIF.STR_IC_INTERP_RANGE, index, data.getNumInterpolValuesRangeChanged());
        }

        /// <summary>
        /// First writes the range-finder limits and mux settings and applies them. Then it writes
        /// one table row per range and builds the range table. No sequence slot is taken.
        /// </summary>
        public void visitRange(VaRangeIF data)
        {
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "-- Range --");
            // Setting the Range finder
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_LOW_LIM, data.getRangefinderMinLimit()); // lower limit for right range
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_HIGH_LIM, data.getRangefinderMaxLimit()); // higher limit for the right range
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_USE_RIGHT, data.getRangefinderStart());
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_FINAL_RANGE, data.getRangefinderPark());
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_WAIT, data.getRangefinderEnableWait());
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_MUX_UFI_A, data.getRangefinderUfiA());
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_MUX_UFI_B, data.getRangefinderUfiB());
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_MUX_UFI_C, data.getRangefinderUfiC());
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_MUX_UFI_D, data.getRangefinderUfiD());
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_MUX_RE_A, data.getRangefinderMuxA());
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_MUX_RE_B, data.getRangefinderMuxB());
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_MUX_RE_C, data.getRangefinderMuxC());
            setValueVa(NodeConstantIF.STR_VA_PAR_RFIND_MUX_RE_D, data.getRangefinderMuxD());
            // The range-finder settings are applied before the per-range rows are written.
            setSynchActionGoVa(NodeConstantIF.STR_VA_ACT_RANGEF_APPLY);

            int i = 0;
            int parVar;
            // Rows are numbered 0, 1, 2 … in the order getRangeParameters yields them. Each row's
            // two parameter words get the shared filter values OR'ed into them.
            foreach (UtilVaRange r in data.getRangeParameters())
            {
                parVar = r.ResistorPar | data.getRangefinderFilterSpez();
                setValueVa(NodeConstantIF.STR_VA_PAR_RANGE_UFI_PAR, i, parVar);
                parVar = r.SensePar | data.getRangefinderFilter();
                setValueVa(NodeConstantIF.STR_VA_PAR_RANGE_PARAM, i, parVar);
                // The post-increment takes effect only after this write, so all three writes of a
                // range use the same row.
                setValueVa(NodeConstantIF.STR_VA_PAR_RANGE_WAIT, i++, r.WaitPar);
            }
            setSynchActionGoVa(NodeConstantIF.STR_VA_ACT_BUILD_RANGES);
        }

        /// <summary>
        /// Checks for a free slot; with a maximum of N, only slots 0 to N-1 can be written.
        /// </summary>
        private void enterSequenceParametrization()
        {
            if (sequenzIndex >= ServiceConstantsIF.STR_VAL_VA_SEQUENCE_MAX)
            {
                throw new VaDetectorParamException(VaDetectorParamException.Reason.SEQUENCEBUFFER_FULL,
                                                   "Sequenzbuffer vom FPGA ist voll");
            }
        }

        /// <summary>
        /// Must follow each slot write, or the next visit would overwrite the same slot.
        /// </summary>
        private void exitSequenceParametrization()
        {
            sequenzIndex++;
        }

        /// <summary>
        /// Reads this channel's DAC offset and slope from IC nodes and sets the coarse increment. A
        /// ServiceException is passed to throwConvertedServiceException; other exceptions propagate
        /// unchanged.
        /// </summary>
        protected void setAdjustData(VaCommonDataDetector commonData)
        {
            try
            {
                // Holen der Abgleichs-Daten jeden Device und liefern diese an alle Kommandos, so dass diese
                // bevor diese parametriert werden verfügbar ist
                commonData.OffsetDac = myDeviceControl.IcGetDouble(NodeConstantIF.STR_IC_ADJ_POT_UPOT_OFFSET, index);
                commonData.SlopeDac = myDeviceControl.IcGetDouble(NodeConstantIF.STR_IC_ADJ_POT_GROB_SLOPE, index);
                commonData.IncDac = UtilVaParamConst.DA_COARSE_INC();

                Debug.GetInstance()
                    .Log(ServiceConstantsIF.TYPE_VADETECTOR,
                         "Abgleichsdaten: OpUpotOffset + OpUfiOffset = " + commonData.OffsetDac +
                         ", PotGrobSlope = " + commonData.SlopeDac);
            }
            catch (ServiceException e)
            {
                // commonData may already hold the offset when the slope read fails.
                throwConvertedServiceException(e);
            }
        }

        /// <summary>
        /// Clears the device sequence buffer and starts slot numbering again at 0. It then lets
        /// each command write itself in list order, with the end command last, and finally starts
        /// the sequence.
        /// </summary>
        private void paramDevice()
        {
            // Ring-Puffer löschen     
            setSynchActionGoVa(NodeConstantIF.STR_VA_ACT_DET_CLR_SEQ);
            // The counter is reset together with the device buffer so slot numbers match the
            // cleared buffer.
            sequenzIndex = 0;
            foreach (VaCommandIF command in commands)
            {
                // alle Paramter der Kommandos setzen
                command.accept(this, commonData);
            }
            // Runs only after every command has written its slots and tables.
            setSynchActionGoVa(NodeConstantIF.STR_VA_ACT_DET_START_SEQ);
        }

        /// <summary>
        /// Sets the USB data format and enables USB output before the GO, so data can be sent as
        /// soon as measuring begins. GO goes to the same node that stop later writes STOP to.
        /// </summary>
        private void paramStart()
        {
            setValueVa(NodeConstantIF.STR_VA_PAR_USB_INFO, NO_INDEX, ServiceConstantsIF.STR_VAL_VA_FREQ_PLAIN_DATA);
            setValueVa(NodeConstantIF.STR_VA_PAR_USB_ENABLE, NO_INDEX, ServiceConstantsIF.STR_VAL_VA_USB_MODE_ON);
            // Messung starten
            setActionVa(NodeConstantIF.STR_VA_ACT_DET_PARAMSTOP, ServiceConstantsIF.STR_ACTION_GO);
        }

        /// <summary>
        /// paramLedFlashing writes 0 and paramLedOn writes 1 before running the same action, unlike
        /// most hardware writes, without the channel lock.
        /// </summary>
        public void paramLedFlashing()
        {
            setValueVa(NodeConstantIF.STR_VA_SET_LED_BLINK, 0);
            setSynchActionGoVa(NodeConstantIF.STR_VA_ACT_LED_BLINK);
        }

        public void paramLedOn()
        {
            setValueVa(NodeConstantIF.STR_VA_SET_LED_BLINK, 1);
            setSynchActionGoVa(NodeConstantIF.STR_VA_ACT_LED_BLINK);
        }

        /// <summary>
        /// ORs every entry into one word; an empty array writes 0.
        /// </summary>
        private void setSwitchRv(int[] settings)
        {
            int switches = 0;
            for (int i = 0; i < settings.Length; i++)
            {
                switches |= settings[i];
            }
            setValueVa(NodeConstantIF.STR_VA_PAR_SW_SET_AN, switches);
        }

        /// <summary>
        /// ORs the entries, then sends bits 0–7 to the IO node and bits 8–15 to the cell node. Bits
        /// above 15 are dropped.
        /// </summary>
        private void setSwitchMux(int[] settings)
        {
            int switches = 0;
            for (int i = 0; i < settings.Length; i++)
            {
                switches |= settings[i];
            }
            // For entries 0x12 and 0x340, the OR is 0x352, so the IO node gets 0x52 and the cell
            // node gets 0x03.
            int switch0 = switches & 0xFF;
            int switch1 = (switches >> 8) & 0xFF;
            setValueVa(NodeConstantIF.STR_VA_PAR_SW_SET_IO, switch0);
            setValueVa(NodeConstantIF.STR_VA_PAR_SW_SET_CELL, switch1);
        }

        /// <summary>
        /// Callers must call this inside a try block whose finally calls exitDetectorAccess. The
        /// lock is taken before the index check, so an invalid index throws while the lock is held.
        /// </summary>
        protected void enterDetectorAccess()
        {
            // The static lock is taken here and held until exitDetectorAccess, so one adapter's
            // selection and subsequent writes do not interleave with another's.
            Monitor.Enter(lockObject);
            {
                // Channel index 0 is selected by writing 1 to the index node and channel index 1
                // by writing 2.
                if (index == 0)
                {
                    setValueVa(NodeConstantIF.STR_VA_PAR_CURIDX, 1);
                }
                else if (index == 1)
                {
                    setValueVa(NodeConstantIF.STR_VA_PAR_CURIDX, 2);
                }
                else
                {
                    string msg = "Ungültiger Detector Index: " + index;
                    Debug.GetInstance().LogWarning(ServiceConstantsIF.TYPE_VADETECTOR, msg);
                    throw new IllegalArgumentException(msg);
                }
            }
        }

        /// <summary>
        /// Each call must pair with exactly one earlier enterDetectorAccess on the same thread, or
        /// Monitor.Exit throws.
        /// </summary>
        protected void exitDetectorAccess()
        {
            Monitor.Exit(lockObject);
        }

        /// <summary>
        /// Sends the potential just taken from the command table as a potential info event.
        /// </summary>
        private void processPotential()
        {
            var potentialEvent = new VaDetectorPotentialEvent(deviceId, index, potential);
            handleInfoEvent(AdapterMsgEnum.DEVADAPTER_VADETECTOR_POTENTIAL_INFO_EVENT, potentialEvent);
        }

        /// <summary>
        /// Only measurement words produce a point event. Status and live-data words are logged, and
        /// any other event type is ignored.
        /// </summary>
        private void processRaw(int rawValue)
        {
            switch (UtilVaMeas.evalEventType(rawValue))
            {
                case VaMeasEventType.MEASDATA:
                    VaCommandIF command = getMeasCommand(); // current parametrized command
                    sendMeasPointEvent(command, rawValue);
                    break;
                case VaMeasEventType.STATUS:
                    Debug.GetInstance()
                        .LogWarning(ServiceConstantsIF.TYPE_VADETECTOR, "--> RAW Status: " + rawValue + " empfangen");
                    break;
                case VaMeasEventType.LIVEDATA:
                    Debug.GetInstance().LogWarning(ServiceConstantsIF.TYPE_VADETECTOR,
                                                   "--> RAW Livedaten: " + rawValue + " empfangen");
                    break;
            }
        }

        /// <summary>
        /// Throws IllegalStateException when nothing is parametrized or when position 0 is not
        /// exactly one of the two measurement command types; a derived type is also rejected by the
        /// GetType comparison.
        /// </summary>
        public VaCommandIF getMeasCommand()
        {
            if (commands.Count == 0)
            {
                throw new IllegalStateException("Kein Meas-Command parametriert");
            }
            VaCommandIF command = commands[0];
            if (command.GetType() != typeof (VaCommandDetectorFlex) &&
                command.GetType() != typeof (VaCommandDetectorScan2))
            {
                throw new IllegalStateException("Kein Meas-Command parametriert");
            }
            return command;
        }

        /// <summary>
        /// Same check as getMeasCommand, but it returns 0 instead of throwing, and otherwise the
        /// voltage at point index 0.
        /// </summary>
        public double getVoltage()
        {
            if (commands.Count == 0)
            {
                return 0;
            }
            VaCommandIF command = commands[0];
            if (command.GetType() != typeof (VaCommandDetectorFlex) &&
                command.GetType() != typeof (VaCommandDetectorScan2))
            {
                return 0;
            }
            return command.getVoltageValue(0);
        }

        /// <summary>
        /// Builds one measurement-point event from the raw word and the cached values, logs it,
        /// hands it to handleInfoEvent and advances the point counter. The cycle number is looked
        /// up for the point index before the increment.
        /// </summary>
        protected void sendMeasPointEvent(VaCommandIF command, int rawValue)
        {
            cycleNumber = command.getCycleNumber(measIndex);
           
              // The ADC scale factor is the reciprocal of the command's ADC value count; with 4
              // values it is 0.25.
              UtilVaMeas.VadData p = UtilVaMeas.evalVadData(rawValue, 1.0/command.getNumMeasAdcValues(),command.getRanges());
              VaDetectorMeaspointEvent.Info info;
              // When the decoded info has no entry in the mapping, TryGetValue leaves info at the
              // default value of its type.
              DevAdapterVaDetectorMapping.MEAS_POINT_INFO.TryGetValue(p.info, out info);
              VaDetectorMeaspointEvent mpenentEvent = new VaDetectorMeaspointEvent(deviceId, index,
                                                                                 info,
                                                                                 measTime, 
                                                                                 potential, 
                                                                                 measCurrent,
                                                                                 measCharge, 
                                                                                 measTemperatur, 
                                                                                 testPotential, 
                                                                                 cycleNumber);
            logMeasPoint(command,p);
            handleInfoEvent(AdapterMsgEnum.DEVADAPTER_VADETECTOR_MEASPOINT_INFO_EVENT, mpenentEvent);
            // Incremented last, so the log line above shows the index of the point just sent.
            measIndex++;
        }
        /// <summary>
        /// Writes one log line per point, holding the command's time value for the current index,
        /// the cached values and the decoded raw fields, followed by the heater-tolerance and leak
        /// texts.
        /// </summary>
        protected void logMeasPoint(VaCommandIF command,UtilVaMeas.VadData detailData)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(""+measTime + "ms ");
            sb.Append("-->" +
                      " [" + index + "/" + measIndex + "/" + cycleNumber + "] " +  
                      String.Format("{0,11:F8}", command.getTimeValue(measIndex)) + " s ; ");
            sb.Append(String.Format("{0:E12}", measCurrent) + " A ; ");
            sb.Append(String.Format("{0:E12}", measCharge) + " C ; " );
            sb.Append(String.Format("{0:F8}", potential) + " V ; ");
            sb.Append("TEST: " + String.Format("{0:F8}", testPotential) + " V ; ");
            sb.Append("ADC: " + String.Format("{0:F6}", detailData.adcVoltageValue) + " V ; ");
            sb.Append("0x" + String.Format("{0:X}", detailData.message) + " ; ");
            sb.Append("R: " + detailData.range + " ; ");
            sb.Append(detailData.info + "; ");
            sb.Append("t: " + String.Format("{0:F6}",measTemperatur) + " Grad ; ");
            sb.Append(heaterToleranceState +" ; ");
            sb.Append(leakState);
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, sb.ToString());
        }

        /// <summary>
        /// Watches status items for one device id and index and sets isEnded when a sequence-end
        /// info number arrives. waitUntilDone polls that flag.
        /// </summary>
        private class EndStatusListener : ServiceListener
        {
            private bool isEnded;
            private readonly string deviceId;
            private readonly int index;

            public EndStatusListener(string deviceId, int index)
            {
                this.deviceId = deviceId;
                this.index = index;
            }

            /// <summary>
            /// Accepts this listener's own index or INDEX_NA.
            /// </summary>
            protected bool isEventIndexValid(int index)
            {
                return index == this.index || index == ServiceConstantsIF.INDEX_NA;
            }

            /// <summary>
            /// Only status items are examined; a start status is logged as invalid, as are unknown
            /// codes, and neither changes isEnded.
            /// </summary>
            public void processItem(USBServiceItem item)
            {
                if (!isEventIndexValid(item.getIndex()) || !item.getId().Equals(deviceId))
                    return;

                long nodeID = item.getNodeId();

                if (nodeID == NodeConstantIF.STR_VA_DETECTOR_STATUS)
                {
                    try
                    {
                        int kod = UtilVaMeas.evalInfoNumber(item.getInt());
                        if (kod == ServiceConstantsIF.STR_VAL_VA_SEQUENCE_INFO_END)
                        {
                            isEnded = true;
                        }
                        else if (kod == ServiceConstantsIF.STR_VAL_VA_SEQUENCE_INFO_START)
                        {
                            Debug.GetInstance()
                                .LogWarning(ServiceConstantsIF.TYPE_VADETECTOR,
                                            "Ungültiger Status: " + "SEQUENCE_INFO_START nach Stop erhalten");
                        }
                        else
                        {
                            Debug.GetInstance().LogWarning(ServiceConstantsIF.TYPE_VADETECTOR,
                                                           "Unbekanter Status erhalten: " + item.getInt());
                        }
                    }
                    catch (Exception e) // catch SONAR 
                    {
                        Debug.GetInstance().LogWarning(ServiceConstantsIF.TYPE_VADETECTOR,
                                                       "--> Invalid Value NodeId: " + item.getNodeId() + e.Message);
                    }
                }
            }

            /// <summary>
            /// Polls every 10 ms and gives up without error once the counter passes 100, so it
            /// returns after roughly 102 sleeps (about one second) even if no end status arrived.
            /// </summary>
            public void waitUntilDone()
            {
                int i = 0;
                while (!isEnded)
                {
                    try
                    {
                        Thread.Sleep(10);
                    }
                    catch (InterruptedException e)
                    {
                        Debug.GetInstance()
                            .LogWarning(ServiceConstantsIF.TYPE_VADETECTOR, "InterruptedException: " + e.Message);
                    }
                    // The counter is checked before it is incremented, so the loop returns on the
                    // pass where i is 101.
                    if (i++ > 100)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Converts a status word into a potentiostat event: end gives false and start gives true.
        /// Any other code is logged. The isPotentiostatActive flag is not changed here.
        /// </summary>
        private void processStatusPotentiostat(int status)
        {
            int infoNumber = UtilVaMeas.evalInfoNumber(status);

            if (infoNumber == ServiceConstantsIF.STR_VAL_VA_SEQUENCE_INFO_END)
            {
                sendEvent(new VaDetectorPotentiostatEvent(deviceId, index, false),
                          AdapterMsgEnum.DEVADAPTER_VADETECTOR_POTENTIOSTAT_INFO_EVENT);
            }
            else if (infoNumber == ServiceConstantsIF.STR_VAL_VA_SEQUENCE_INFO_START)
            {
                sendEvent(new VaDetectorPotentiostatEvent(deviceId, index, true),
                          AdapterMsgEnum.DEVADAPTER_VADETECTOR_POTENTIOSTAT_INFO_EVENT);
            }
            else
            {
                Debug.GetInstance().LogWarning(ServiceConstantsIF.TYPE_VADETECTOR,
                                               "Unbekanter Status vom Gerät empfangen: " + status);
            }
        }

        /// <summary>
        /// Emits one error event per decoded type; a word with no known bit emits a single NONE
        /// event.
        /// </summary>
        private void processFgaError(int error)
        {
            List<VaDetectorErrorEvent.ErrorType> errors = getErrors(error);
            foreach (VaDetectorErrorEvent.ErrorType errorType in errors)
            {
                var errorEvent = new VaDetectorErrorEvent(deviceId, getIndex(), errorType);
                handleInfoEvent(AdapterMsgEnum.DEVADAPTER_VADETECTOR_ERROR_EVENT, errorEvent);
            }
        }

        /// <summary>
        /// Each constant is tested as a full mask, so all of its bits must be set. An error word
        /// with both the FIFO and the leak bits gives DATABUFFER_OVERFLOW_FPGA then LEAK and sets
        /// the leak text to "LEAK". An error word of 0 gives only NONE and sets "NO-LEAK".
        /// </summary>
        private List<VaDetectorErrorEvent.ErrorType> getErrors(int error)
        {
            List<VaDetectorErrorEvent.ErrorType> result = new List<VaDetectorErrorEvent.ErrorType>();
            if ((error & ServiceConstantsIF.STR_VAL_VA_FGA_PWR_ERROR) == ServiceConstantsIF.STR_VAL_VA_FGA_PWR_ERROR)
            {
                result.Add(VaDetectorErrorEvent.ErrorType.FAILER_POWER_SUPPLY);
            }
            if ((error & ServiceConstantsIF.STR_VAL_VA_FIFO_FULL) == ServiceConstantsIF.STR_VAL_VA_FIFO_FULL)
            {
                result.Add(VaDetectorErrorEvent.ErrorType.DATABUFFER_OVERFLOW_FPGA);
            }
            if ((error & ServiceConstantsIF.STR_VAL_VA_LEAK_ERROR) == ServiceConstantsIF.STR_VAL_VA_LEAK_ERROR)
            {
                leakState = "LEAK";
                result.Add(VaDetectorErrorEvent.ErrorType.LEAK);
            }
            else
            {
                leakState = "NO-LEAK";
            }
            // NONE is added only when no other type matched, so it never appears together with a
            // real error.
            if (result.Count == 0)
            {
                result.Add(VaDetectorErrorEvent.ErrorType.NONE);
            }
            return result;
        }

        /// <summary>
        /// Only an exact match with the measuring-heater value produces an event; every other value
        /// is ignored without a log entry.
        /// </summary>
        private void processHeaterError(int error)
        {
            if (error == NodeConstantIF.STR_VAL_VA_MEASURING_HEATER_ERROR)
            {
                var errorEvent = new VaDetectorErrorEvent(deviceId, getIndex(), VaDetectorErrorEvent.ErrorType.HEATER_ERROR_MEAS);
                handleInfoEvent(AdapterMsgEnum.DEVADAPTER_VADETECTOR_ERROR_EVENT, errorEvent);
            }
        }

        /// <summary>
        /// Queues a cell event with the given state under the cell body type.
        /// </summary>
        private void sendCellEvent(bool cellState)
        {
            System.Messaging.Message mq = new System.Messaging.Message(DevAdapterBase.InternalMsgTypes.INFO_EVENT);
            mq.BodyType = CELL_STATE_CHANGE;
            mq.Body = new VaDetectorCellEvent(deviceId, index, cellState);
            putMsg(mq);
        }

        /// <summary>
        /// Starts a worker thread so the caller does not wait for the IC reads.
        /// </summary>
        private void getStateInfos()
        {
            Thread myThread = new Thread(runStateInfo);
            myThread.Start();
        }

        /// <summary>
        /// Refreshes the two log texts that logMeasPoint appends. A read failure is reported
        /// through sendErrorEvent.
        /// </summary>
        private void runStateInfo()
        {
            Debug.GetInstance().Log(ServiceConstantsIF.TYPE_VADETECTOR, "start");
            try
            {
                // The returned list is not used; the call is made for its side effect of setting
                // leakState.
                getErrors(getIntIc(NodeConstantIF.STR_IC_FGA, index));
                heaterToleranceState = getIntIc(NodeConstantIF.STR_IC_TEMP_TOLERANCE_STABLE, index) == NodeConstantIF.STR_VAL_VA_TEMP_TOLERANCE_STABLE ? "STABLE" : "INSTABLE";
            }
            catch (Exception exc) // catch SONAR
            {
                sendErrorEvent(exc);
            }
        }
    }
}
