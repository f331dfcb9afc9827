/*
 * Reacts to the autosampler's status-change events, drives washes, and answers the container
 * queries of the autoconfiguration interface. UpdateStatusData copies each event into the first
 * module entry of the status data object. When a run's time program is waiting, it also sets the
 * injection, wash or syringe wait handles on specific status transitions. Wash(CancellationToken)
 * starts a time-program wash and then blocks on one of those handles. Wash(DirectCommand) switches
 * a wash on or off by hand and sets the flag UpdateStatusData uses to track WashInProgress. The
 * upload methods build the container and container-device descriptions lazily on first request and
 * return them as XML.
 */
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using IC.SampleCenter;
using IC.SampleCenter.SparkClasses;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Lumen;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.Method.StatusPanel;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.XML.SampleContainer;
using Velvivel.IC.RCNet.XML.SampleContainerDevice;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Velvivel.IC.RCNet.Alias
{
    /// <summary>
    ///	Implements the ControlIF class.
    /// </summary>
    public partial class ControlIF : IRCControlAutosampler, IRCControlIFBase, IRCControlIFBaseEvents, Agilent.RapidControl.IRCIFBase,
        IRCControlDeviceStatus, IRCControlDeviceActivityState, IRCControlRun, IRCControlBasicRunStatesEvents, IRCControlDeviceControl,
        IRCControlPreSequencePhase, IRCControlPostSequencePhase, IRCControlExtendRun, IRCControlPretreatUpload, IRCControlMethodUpload,
        IRCControlBasicStates, IRCControlBasicStateInfoEvents, IRCControlInjectionInfo, IRCResourcesProvider, IRCControlDeviceGroupRuntime,
        IRCAutoConfigControlIF, IRCAutoConfigControlIFBaseEvents, IRCPostAutoConfigIF, IRCControlIFSampleExtension, IDisposable,
        ICustomEvents, ICustomControl, IRCControlAnalyticalResults, IRCControlSampleContainerDevice, IRCControlSampleContainerDeviceEvents,
        Agilent.RapidControl.ContainerConfig.IRCSampleContainerDeviceConsumer
    {
        #region IRCControlIF Members

        /// <summary>
        /// These lock objects are static, so every ControlIF instance in the process shares them
        /// rather than each device having its own. In this file DataObjectLock guards the
        /// aborted/runStarted pair and manual wash commands.
        /// </summary>
        private static readonly object BasicStateInfoLock = new object();
        private static readonly object BasicStateLock = new object();
        private static readonly object ConfigurationObjectLock = new object();
        private static readonly object ConnectionStateLock = new object();
        private static readonly object DataObjectLock = new object();
        private static readonly object MethodDataObjectLock = new object();
        private static readonly object ResourceProviderLock = new object();
        private static readonly object StatusDataObjectLock = new object();
        private static readonly object ThreadStateUpdateLock = new object();

        #endregion IRCControlIF Members

        #region ---------- Methods ----------

        /// <summary>
        /// Handles one status-change event: the raw value is parsed according to the event's
        /// declared type, then dispatched on the property. Only one of valueInt, valueDouble and
        /// valueString is filled; the others keep 0 or empty. A case that reads the wrong one
        /// therefore sees a default, for example an Integer-typed event leaves valueString empty.
        /// </summary>
        private void UpdateStatusData(ScStatusChangedEventArgs e)
        {
            Debug.Log(1, string.Format("{0} = {1}", e.Property, e.Value));
            try
            {
                int valueInt = 0;
                double valueDouble = 0;
                string valueString = string.Empty;
                switch (e.Type)
                {
                    // TryParse leaves the target at 0 when parsing fails, so an unparsable Integer
                    // or Float value becomes 0 rather than an error.
                    case ItemValueType.Integer:
                        int.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out valueInt);
                        break;

                    case ItemValueType.Float:
                        double.TryParse(e.Value.ToString().ReplaceDecimalPoint(), out valueDouble);
                        break;

                    case ItemValueType.String:
                    case ItemValueType.Enum:
                        valueString = e.Value.ToString();
                        break;
                }

                //is a request for a status pending?
                if ((mStatusRequest != null) && (mStatusRequest.Index == e.Index))
                {
                    // Releases a caller blocked in Wait once the event for the requested index
                    // arrives. Clearing mStatusRequest first means a later event with the same
                    // index no longer matches.
                    Debug.Log(1, "Wait for Status ready - mWait.Set");
                    mStatusRequest = null;
                    mWait.Set();
                }
                // Refreshed on every event whatever its property, so cooling availability tracks
                // the device even between cooling events.
                SafeStatusDataObject.AliasModuleStatusList[0].CoolingAvailable = aliasDevice.CoolingIsAvailable;
                bool localAborted;
                bool localRunStarted;
                Status deviceStatus;
                Status localDeviceStatus;
                switch (e.Property)
                {
                    case SCStatusProperty.Status:
                        // Both run flags are copied under DataObjectLock, so the checks below see
                        // one consistent pair even if another thread changes them meanwhile.
                        lock (DataObjectLock)
                        {
                            localAborted = aborted;
                            localRunStarted = runStarted;
                        }
                        // deviceStatus is the new state from the event. A Status event whose type
                        // is neither String nor Enum leaves valueString empty, so Enum.Parse
                        // throws and the catch below only logs it.
                        deviceStatus = (Status)Enum.Parse(typeof(Status), valueString);
                        // The previous state is still stored as an int in the status list; its
                        // digit string is accepted by Enum.Parse as a numeric value.
                        localDeviceStatus = (Status)Enum.Parse(typeof(Status), SafeStatusDataObject.AliasModuleStatusList[0].Status.ToString());
                        Debug.Log(1, string.Format("Status is changed from ({0}) to ({1}) ", localDeviceStatus, deviceStatus));
                        Debug.Log(1, string.Format("injectionTimeProgramExecuted={0}, injectionTimeProgramWithWashExecuted ={1}, localRunStarted ={2},localAborted = {3}", injectionTimeProgramExecuted, injectionTimeProgramWithWashExecuted, localRunStarted, localAborted));
                        // Injection completion is detected as a transition back to IDLE. With
                        // wash, leaving either RUN_INJECT_WASH or RUN_INJECT counts. Without wash
                        // only RUN_INJECT to IDLE counts, so RUN_INJECT_WASH to IDLE is ignored in
                        // that mode.
                        if (injectionTimeProgramExecuted && localRunStarted && !localAborted)
                        {
                            if (injectionTimeProgramWithWashExecuted)
                            {//Inject with wash
                                if ((localDeviceStatus == Status.RUN_INJECT_WASH || localDeviceStatus == Status.RUN_INJECT) && deviceStatus == Status.IDLE)
                                {
                                    Debug.Log(1, "Trigger injectorSwitchedToInjectPositionIsCompleted signal");
                                    injectorSwitchedToInjectPositionIsCompleted.Set();
                                }
                            }
                            else
                            {//only Inject
                                if (localDeviceStatus == Status.RUN_INJECT && deviceStatus == Status.IDLE)
                                {
                                    Debug.Log(1, "Trigger injectorSwitchedToInjectPositionIsCompleted signal");
                                    injectorSwitchedToInjectPositionIsCompleted.Set();
                                }
                            }
                        }
                        // When injectorSwitchToInjectTimeProgramExecuted is set, the same handle
                        // is set on RUN_INJECT to IDLE only.
                        if (injectorSwitchToInjectTimeProgramExecuted && localRunStarted && !localAborted)
                        {
                            if (localDeviceStatus == Status.RUN_INJECT && deviceStatus == Status.IDLE)
                            {
                                Debug.Log(1, "Trigger injectorSwitchedToInjectPositionIsCompleted signal");
                                injectorSwitchedToInjectPositionIsCompleted.Set();
                            }
                        }

                        // A manual wash is tracked by transitions. Example: after a manual wash
                        // On, IDLE to RUN_WASH sets WashInProgress here; a later RUN_WASH to IDLE
                        // matches the second clause below and clears it.
                        if(directControlWashStarted && localDeviceStatus == Status.IDLE && deviceStatus == Status.RUN_WASH)
                        {
                            SafeStatusDataObject.AliasModuleStatusList[0].WashInProgress = true;
                        }

                        // WashInProgress is forced false whenever no manual wash is active;
                        // otherwise it is cleared once the device reports IDLE while the flag is
                        // set.
                        if ((!directControlWashStarted) ||
                            (directControlWashStarted & SafeStatusDataObject.AliasModuleStatusList[0].WashInProgress & deviceStatus == Status.IDLE))
                        {
                            SafeStatusDataObject.AliasModuleStatusList[0].WashInProgress = false;
                        }

                        // Wakes Wash(CancellationToken), which waits on washActionIsCompleted,
                        // when the time-program wash ends with RUN_WASH to IDLE during a started,
                        // unaborted run.
                        if (washTimeProgramExecuted && localRunStarted && !localAborted && localDeviceStatus == Status.RUN_WASH && deviceStatus == Status.IDLE)
                        {
                            Debug.Log(1, "Trigger washActionIsCompleted signal");
                            washActionIsCompleted.Set();
                        }
                        // The new status is stored only after all transition checks, because they
                        // compare against the stored old value. Writing it earlier would make old
                        // and new equal, and no handle would ever be set.
                        SafeStatusDataObject.AliasModuleStatusList[0].Status = (int)deviceStatus;
                        break;
                    case SCStatusProperty.RackPosition:
                        // Rack position is only logged; nothing in the status data changes.
                        Debug.Log(1, "aliasDevice.CurrentRackLocation = " + aliasDevice.CurrentRackLocation + ", sValue = " + valueString);
                        break;
                    case SCStatusProperty.LeftRackType:
                        // A tray flagged as none overrides whatever rack type the device reports.
                        SafeStatusDataObject.AliasModuleStatusList[0].RackLeftType = leftTrayIsNone?RackType.None.ToString():TrayTypeReFormat(valueString);
                        break;
                    case SCStatusProperty.RightRackType:
                        SafeStatusDataObject.AliasModuleStatusList[0].RackRightType = rightTrayIsNone ? RackType.None.ToString() : TrayTypeReFormat(valueString);
                        break;
                    case SCStatusProperty.ValvePosition:
                        lock (DataObjectLock)
                        {
                            localAborted = aborted;
                            localRunStarted = runStarted;
                        }
                        if (localRunStarted)
                        {
                            // Injection Performed is raised only for a real valve switch into
                            // Inject from Fill or MaintainCurrent. The run must be started and
                            // unaborted, an injection program flag must be set, and the
                            // time-program engine must be neither Finished nor Cancelled. Example:
                            // stored Fill, event Inject raises it; stored Inject, event Inject
                            // does not.
                            if (injectionTimeProgramExecuted || injectorSwitchToInjectTimeProgramExecuted)
                            {
                                if (!localAborted)
                                {
                                    if (timeProgramEngineState != TimeProgramEngineState.Finished &&
                                        timeProgramEngineState != TimeProgramEngineState.Cancelled)
                                    {
                                        if (SafeStatusDataObject.AliasModuleStatusList[0].InjectorPosition == InjectorStartPosition.Fill.ToString() ||
                                            SafeStatusDataObject.AliasModuleStatusList[0].InjectorPosition == InjectorStartPosition.MaintainCurrent.ToString())
                                        {
                                            if (valueString == InjectorStartPosition.Inject.ToString())
                                            {
                                                Debug.Log(1, "Valve is switched " + SafeStatusDataObject.AliasModuleStatusList[0].InjectorPosition + " => Inject, SetTimeProgramEvent event triggered");
                                                SetTimeProgramEvent?.Invoke("Injection Performed", TimeProgramEntry.EventState.Set);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Stored after the check above, which has to read the previous position.
                        SafeStatusDataObject.AliasModuleStatusList[0].InjectorPosition = valueString;
                        break;
                    case SCStatusProperty.NeedlePosition:
                        SafeStatusDataObject.AliasModuleStatusList[0].NeedlePosition = ConvertNeedlePosition(valueString);
                        break;
                    case SCStatusProperty.CoolingOnOff:
                        // Only an integer value of exactly 1 means on; 0, any other number or an
                        // unparsed value gives off.
                        SafeStatusDataObject.AliasModuleStatusList[0].CoolingIsOn = valueInt == 1 ? true : false;
                        SafeStatusDataObject.AliasCoolerState = valueInt == 1 ? "on" : "off";
                        break;
                    case SCStatusProperty.CoolingSetPoint:
                        // Cooling values come from valueInt, so they are filled only by
                        // Integer-typed events; a Float-typed event stores 0 here. The set point
                        // is also kept in coolingSetPoint.
                        SafeStatusDataObject.AliasModuleStatusList[0].CoolingSetPoint = valueInt;
                        coolingSetPoint = valueInt;
                        break;
                    case SCStatusProperty.CoolingTemperature:
                        SafeStatusDataObject.AliasModuleStatusList[0].CoolingTemperature = valueInt;
                        SafeStatusDataObject.AliasCoolTemperature = valueInt;
                        break;
                    case SCStatusProperty.SyringeValvePosition:
                        SafeStatusDataObject.AliasModuleStatusList[0].SyringePosition = valueString;
                        break;
                    case SCStatusProperty.SyringeVolume://Efective syringe position in [µL]
                        int sValueSyringePositiveInt = valueInt;
                        lock (DataObjectLock)
                        {
                            localAborted = aborted;
                            localRunStarted = runStarted;
                        }
                        // The syringe handle needs an exact match with the target volume, so
                        // intermediate volumes reported while the syringe moves are ignored.
                        // Example: target 100 with reports 40, 80, 100 sets the handle only on the
                        // last.
                        if (localRunStarted && !localAborted && syringeTimeProgramExecuted && (sValueSyringePositiveInt == syringeTargetVolumeInTimeProgram))
                        {
                            Debug.Log(1, "Trigger currentSyringeActionIsCompleted signal");
                            syringeActionIsCompleted.Set();
                        }
                        break;
                    case SCStatusProperty.CompressorOnOff:
                        SafeStatusDataObject.AliasModuleStatusList[0].CompressorIsOn = valueInt == 1 ? true : false;
                        break;
                    // Needle height events are accepted and ignored.
                    case SCStatusProperty.NeedleHeight:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The exception is wrapped only to build the message. It is logged, not thrown, so
                // a failing event never propagates to the event source.
                RCFatalException rcExcep = new RCFatalException(string.Format("UpdateStatusData failed. Exception ({0}) {1}", ex.GetType(), ex), ex);
                Debug.LogError(1, rcExcep.Message);
            }
        }

        /// <summary>
        /// Blocks for up to the given time, or until UpdateStatusData sets mWait for the pending
        /// status request. It returns at once when the run is aborted. Reset comes first so that an
        /// earlier Set does not end the wait immediately.
        /// </summary>
        private void Wait(int milliseconds)
        {
            if (!aborted)
            {
                mWait.Reset();
                mWait.WaitOne(milliseconds, false);
            }
        }

        /// <summary>
        /// Wash performed through TimeProgram entry
        /// </summary>
        private void Wash(CancellationToken cancellationToken)
        {
            Debug.Log(1, string.Empty);
            bool result = false;
            // A failed instrument skips the wash without raising a run error or touching the wash
            // handle.
            if (aliasDevice.IsInstrumentFailed)
            {
                Debug.LogError(1, string.Format("IsInstrumentFailed ={0}", aliasDevice.IsInstrumentFailed));
                return;
            }
            try
            {
                // The wash needs the injection information of the current run. If it does not
                // arrive within WaitForInjectionInfoTimeout, the current run is aborted with an
                // error that carries the device name, and no wash is started.
                if (!setInjectionInformationCompleted.WaitOne(WaitForInjectionInfoTimeout))
                {
                    var messageParams = LogHelper.Instance.GetParamList(null,
                                                                        string.Empty,
                                                                        string.Empty,
                                                                        string.Empty,
                                                                        string.Empty,
                                                                        string.Empty,
                                                                        string.Empty,
                                                                        string.Empty,
                                                                        configDataObject.DeviceName,
                                                                        string.Empty);

                    var logParams = LogHelper.Instance.GetParamList(null,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    string.Empty);

                    var detailErrorMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl,
                                                                                LogActionType.AliasWrongInjectionSource,
                                                                                ExecutionState.failed,
                                                                                messageParams,
                                                                                logParams);
                    RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly,
                                  detailErrorMessage,
                                  detailErrorMessage,
                                  false);
                    return;
                }
                Debug.Log(1, "Wait InjectionInformationCompleted passed");
                // The flag and the reset must come before the wash command. UpdateStatusData
                // checks the flag on RUN_WASH to IDLE, and the reset drops a signal left over from
                // an earlier wash so the wait below does not return early.
                washTimeProgramExecuted = true;
                washActionIsCompleted.Reset();


                // The list holds a single action. Cancellation is checked before it runs and again
                // before the wait.
                List<Action> actionList = new List<Action>();
                if (!cancellationToken.IsCancellationRequested)
                {
                    actionList.Add(new Action(() =>
                    {
                        result = aliasDevice.Wash(OnOff.On);
                    }));

                    foreach (Action action in actionList)
                    {
                        if (cancellationToken.IsCancellationRequested)
                        {
                            Debug.Log(1, "Execution of actionList was canceled");
                            break;
                        }
                        action();

                        // Each action's result is reported right after it runs; an action skipped
                        // by cancellation is neither run nor reported.
                        ReportWash(result, LogExecutionType.TimeProgram, LogActionType.AliasWashStart);
                    }

                    if (!cancellationToken.IsCancellationRequested)
                    {
                        // A timeout is only logged and the method returns normally, so the caller
                        // cannot tell completion from timeout.
                        if (!washActionIsCompleted.WaitOne(WaitForInjectionToCompleteTimeout))
                        {//Timeout exiting non-cancelled Wash operation
                            Debug.LogError(1, "Timeout washActionIsCompleted");
                        }
                        Debug.LogError(1, "Finished waiting for washActionIsCompleted signal");
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown to the caller.
                Debug.LogError(1, ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Handles a manual wash command; a null or empty parameter list does nothing. Otherwise
        /// the wash is switched Off unless a parameter carrying the Wash property ID gives another
        /// value, and the last such parameter wins.
        /// </summary>
        private void Wash(DirectCommand directCommand)
        {
            Debug.Log(1, string.Empty);
            if (aliasDevice == null)
            {
                return;
            }
            // Holding DataObjectLock serializes manual wash commands with each other and with the
            // run-flag snapshots taken in UpdateStatusData.
            lock (DataObjectLock)
            {
                if (directCommand.Params?.Count > 0)//Simulator sends empty paramater list
                {
                    OnOff washOnOff = OnOff.Off;
                    foreach (CommandParam commandParam in directCommand.Params)
                    {
                        if (commandParam.ID == (int)AliasDevicePropertySet.Wash)
                        {
                            washOnOff = (Velvivel.IC.Control.Interfaces.OnOff)commandParam.Value;
                        }
                    }
                    bool result = aliasDevice.Wash(washOnOff);
                    // directControlWashStarted is set or cleared whether or not the device call
                    // succeeded. UpdateStatusData reads it to track WashInProgress.
                    if (washOnOff == OnOff.On)
                    {
                        ReportWash(result, LogExecutionType.DirectControl, LogActionType.AliasWashStart);
                        directControlWashStarted = true;
                    }
                    else
                    {
                        ReportWash(result, LogExecutionType.DirectControl, LogActionType.AliasWashStop);
                        directControlWashStarted = false;
                    }
                }
            }
        }

        #endregion ---------- Methods ----------

        //
        // IRCAutoConfigControlIF Members
        #region ---------- Autoconfiguration database methods ----------

        /// <summary>
        /// Called when autoconfig process is about to begin. You should reset your variables.
        /// </summary>
        public void BeginConfiguration() {
            // Only logs; no state is reset here, and the callbacks that follow up to
            // UploadSampleContainer likewise only log what they receive.
            Debug.Log(1, string.Empty);
        }

        /// <summary>
        /// Called when the container definitions have arrived to be stored in the simulator database.
        /// This event is obsolete and will be removed in the future.
        /// </summary>
        /// <param name="definitions">An array of instrument specific definitions in XML format.</param>
        public void DownloadSampleContainers(string[] definitions) {
            // The definitions are joined into the log line, not stored.
            Debug.Log(1, "definitions=" + string.Join(",", definitions));
        }

        /// <summary>
        /// Called when autoconfig process has ended.
        /// </summary>
        public void EndConfiguration() {
            Debug.Log(1, string.Empty);
        }

        /// <summary>
        /// Called when the definition of a sample container has been transmitted.
        /// This event is obsolete and will be removed in the future.
        /// </summary>
        /// <param name="containerLocationAddress">The address of the rack or sample container and slot or sample location (Example: "1/0" is rack 1 or container w/ id 1 and slot/location 0).</param>
        /// <param name="container">The sample container description.</param>
        public void SetSampleContainer(string containerLocationAddress, IRCSampleContainerDesciption container) {
            Debug.Log(1, "containerLocationAddress= " + containerLocationAddress + " , container.ContainerID=" + container.ContainerID);
        }

        /// <summary>
        /// Called when the definition of the sample container device has been transmitted.
        /// </summary>
        /// <param name="containerDevice">The xml description of the sample container device.</param>
        public void SetSampleContainerDevice(string containerDevice) {
            // The device description is only logged; UploadSampleContainerDevice does not return
            // it.
            Debug.Log(1, "containerDevice= " + containerDevice);
        }

        /// <summary>
        /// Called when the sample container definitions have been transmitted.
        /// </summary>
        /// <param name="containerDefinitions">The xml descriptions of all sample containers that can be used in an injection.</param>
        public void SetSampleContainers(string[] containerDefinitions) {
            // Not stored; UploadSampleContainer keeps returning its own fixed description.
            Debug.Log(1, "containerDefinitions= " + string.Join(",", containerDefinitions));
        }

        /// <summary>
        /// Called when RCMS needs all sample containers.
        /// </summary>
        /// <param name="containerId">The type/id number of the sample container</param>
        /// <returns>a sample container</returns>
        public string UploadSampleContainer(string containerId) {
            // The requested id is only logged. Every call returns the same container, built once
            // on first request and serialized again on each call.
            Debug.Log(1, "containerDevice= " + containerId);
            if(sampleContainer==null)
            {
                sampleContainer = new SampleContainer();
                InitializeSampleContainer();
            }
            Debug.Log(1, string.Empty);
            string xmlSampleContainer = sampleContainer.Serialize();
            Debug.Log(1, xmlSampleContainer);
            return xmlSampleContainer;
        }

        /// <summary>
        /// Fills sampleContainer with a fixed, read-only ten-location description. The location
        /// count appears in three places that must agree: Common.NumLocation, the grid's NumRows
        /// times NumCols (10 x 1), and the addressing block's NumLocations.
        /// </summary>
        private void InitializeSampleContainer()
        {
            sampleContainer.Common = new Velvivel.IC.RCNet.XML.SampleContainer.CommonType()
            {
                Identifier = "**10Vials**",
                DisplayName = "**10Vials**",
                NumLocation = 10,
                Readonly = true
            };

            sampleContainer.Rendering = new SampleContainerRendering()
            {
                XML = "This is a string BLOB"
            };

            sampleContainer.Version = "1.0.0";

            // One grid unit holds all ten wells in a single column. Its AddressingBlockId links it
            // to the addressing block with the same Id defined below.
            List<GridUnitType> gridUnits = new List<GridUnitType>()
			{
				new GridUnitType()
				{
					Identifier = "", //CartesianUnitId
					RowOffset = 12.39,
					ColumnOffset = 11.85,
					RowDistance = 16.98,
					ColumnShift = 0,
					NumRows = 10,
					NumCols = 1,
					XWellDiameter = 9.2,
					YWellDiameter = 9.2,
					WellBottomSizeFactor = 1,
					WellIsSquare = false,
					WellHeight = 34,
					WellDepth = 29,
					WellVolume = 1500,
					IsSealed = false,
					AddressingBlockId = "**10Vials**"
				}
			};
            CartesianContainerType cartesianContainer = new CartesianContainerType()
            {
                Units = gridUnits,
                XSize = 22.35,
                YSize = 174.1
            };
            sampleContainer.Geometry = new SampleContainerGeometry()
            {
                CartesianContainer = cartesianContainer
            };

            // Numbering starts at 1 and follows the col_linear pattern from the left lower edge.
            LinearAddressingType linearAddressing = new LinearAddressingType()
            {
                Start = 1,
                DistributionPattern = DistributionPatternType.col_linear,
                Origin11 = Origin11Enum.LeftLowerEdge
            };
            sampleContainer.Addressing = new List<SampleContainerBlock>()
            {
                new SampleContainerBlock()
                {
                    Id = "**10Vials**",
                    NumLocations = 10,
                    Item = linearAddressing
                }
            };
        }

        /// <summary>
        /// Called when RCMS needs all sample container devices.
        /// </summary>
        /// <returns>a sample container device</returns>
        public string UploadSampleContainerDevice() {
            // Unlike UploadSampleContainer, no properties are filled: a new device object is
            // serialized with its defaults, and the same instance is reused on later calls.
            Debug.Log(1, string.Empty);
            if (sampleContainerDevice == null)
            {
                sampleContainerDevice = new SampleContainerDevice();
            }
            string xmlSampleContainerDevice = sampleContainerDevice.Serialize();
            Debug.Log(1, xmlSampleContainerDevice);
            return xmlSampleContainerDevice;
        }

        #endregion ---------- Autoconfiguration database methods ----------

        #region Nested type: SequencePhase

        /// <summary>
        /// Unused is 0, so a default-valued field starts there; the other members take 1 to 4 in
        /// declaration order.
        /// </summary>
        private enum SequencePhase
        {
            Unused = 0,
            Initializing,
            Initialized,
            Starting,
            Completed
        }

        #endregion
    }
}
