/*
 * Handles the host's run lifecycle calls (start run, terminate, end of post-run), returns method
 * and pretreat settings as XML, asks the host for driver decisions, and turns device connection
 * and dosino state events into host state changes and log entries. Direct-control commands and
 * status-table writes are queued to the thread pool, so each call returns before the work is done
 * and queued items have no guaranteed order. The aborted and runStarted flags are read and written
 * under DataObjectLock, and the connection state under connectionStateLock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.AutoConfigControlInterfaces;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.ResourceInterfaces;
using Agilent.RapidControl.SampleExtensionInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.EluentProductionModule;
using Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.PlugIn;
using Velvivel.IC.RCNet.Properties;
using Velvivel.IC.Control;

namespace Velvivel.IC.RCNet.Flamingo
{
    public partial class ControlIF :
        IRCControlAutosampler,
        IRCControlIFBase,
        IRCControlIFBaseEvents,
        IRCIFBase,
        IRCControlDeviceStatus,
        IRCControlDeviceActivityState,
        IRCControlRun,
        IRCControlBasicRunStatesEvents,
        IRCControlDeviceControl,
        IRCControlPreSequencePhase,
        IRCControlPostSequencePhase,
        IRCControlExtendRun,
        IRCControlPretreatUpload,
        IRCControlMethodUpload,
        IRCControlBasicStates,
        IRCControlBasicStateInfoEvents,
        IRCControlInjectionInfo,
        IRCResourcesProvider,
        IRCControlDeviceGroupRuntime,
        IRCAutoConfigControlIF,
        IRCAutoConfigControlIFBaseEvents,
        IRCPostAutoConfigIF,
        IRCControlIFSampleExtension,
        IDisposable,
        ICustomEvents,
        ICustomControl,
        IRCControlAnalyticalResults
    {
        #region Internal Members (48) 

        /// <summary>
        ///     calculates the device runtime of the entire run
        /// </summary>
        /// <param name="deviceRuntime"> in seconds </param>
        public void SetDeviceRuntime(double deviceRuntime)
        {
            // The runtime is stored unchanged in seconds. Zero or negative values are not
            // rejected.
            Debug.Log(Debug.Level.Verbose, string.Format("deviceRuntime={0}", deviceRuntime));
            // Nothing else reads the value here; it is kept for later use through
            // DeviceRunTimeInSeconds.
            DeviceRunTimeInSeconds = deviceRuntime;
        }

        /// <summary>
        ///     Sets the instrument's information.
        /// </summary>
        /// <param name="instId"> Instrument-ID \n </param>
        /// <param name="tempPath"> temporary directory path </param>
        public void SetInstrumentInfo(string tempPath, string instId)
        {
            // Only writes an empty verbose entry; tempPath and instId are neither stored nor
            // checked.
            Debug.Log(Debug.Level.Verbose, string.Empty);
        }

        /// <summary>
        ///     Forwards SampleExtension values to the device
        /// </summary>
        /// <param name="sampleExtensionValues"></param>
        public void SetSampleExtensionValues(IRCKeyValue[] sampleExtensionValues)
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);

            // An empty array logs nothing beyond the entry above. A null array would throw when
            // the foreach starts enumerating it.
            foreach (IRCKeyValue sampleExtensionValue in sampleExtensionValues)
            {
                // The second placeholder receives the IRCKeyValue object itself, so the logged
                // text is whatever its ToString returns.
                Debug.Log(Debug.Level.Verbose, string.Format("{0}={1}", sampleExtensionValue.ID, sampleExtensionValue));
            }
        }

        /// <summary>
        ///     Starts the run.
        /// </summary>
        public void StartRun()
        {
            Debug.Log(Debug.Level.Verbose, string.Format("DeviceNum={0}", DeviceNum));

            // The local copy shadows the field. Taking it under DataObjectLock means the log
            // decision below uses the state as it was when the run started.
            bool aborted;
            lock (DataObjectLock)
            {
                aborted = this.aborted;
            }

            // The start time is local time, taken before the device is switched into running mode.
            startOfRun = DateTime.Now;

            // The device is put into running mode first. Only then is runStarted set and the eRRun
            // state requested from the host.
            flamingoDevice.SetupRunningMode();

            lock (DataObjectLock)
            {
                this.runStarted = true;
            }

            // The run state change is requested even when aborted is true. Only the information
            // log entry below is skipped.
            this.RequestRunStateChange(EDeviceRunStates.eRRun);

            if(!aborted)
            {
                // The first info parameter is the device name and every other slot is blank. The
                // solution list is entirely blank.
                IList<IList<string>> infoParamsList =
                    LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");

                IList<IList<string>> solutionParamsList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                string logMessage =
                    LogHelper.Instance.GetErrorMessage(
                        LogExecutionType.RunningEngine, LogActionType.RunStarted,
                        ExecutionState.succeeded, infoParamsList, solutionParamsList);
                // The same text is passed as both message arguments, with the information-only
                // code, so the current run is not aborted.
                RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage, false);
            }
        }

        /// <summary>
        ///     Indicates that the system is now ready for the run.
        /// </summary>
        public void SystemIsReadyForRun()
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);
        }

        /// <summary>
        ///     Terminates the device.
        /// </summary>
        public void TerminateDevice()
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);

            // The stop flag is written under ThreadStateUpdateLock, so readers that take the same
            // lock see it.
            lock (ThreadStateUpdateLock)
            {
                stopProcessRunStateThread = true;
            }
            // While aborted is true, later StartRun and EndPostRun calls skip their information
            // log entries.
            aborted = true;

            // When no device exists, closing and unsubscribing are skipped, but the host
            // notifications and log entry below still happen.
            if(flamingoDevice != null)
            {
                // Close(true) runs before the seven handlers are removed, so events the device
                // raises while closing still reach this class.
                flamingoDevice.Close(true);
                flamingoDevice.ConnectionChanged -= FlamingoDevice_ConnectionChanged;
                flamingoDevice.StateChangedEvent -= FlamingoDevice_StateChangedEvent;
                flamingoDevice.StatusChangedEvent -= FlamingoDevice_StatusChanged;
                flamingoDevice.ManualControlStatusChangedEvent -= FlamingoDevice_ManualControlStatusChanged;
                flamingoDevice.DosinoStatusChangedEvent -= FlamingoDevice_DosinoStatusChangedEvent;
                flamingoDevice.DosinoStateChangedEvent -= FlamingoDevice_DosinoStateChangedEvent;
                flamingoDevice.CustomLogError -= FlamingoDevice_CustomLogError;
            }

            // The host is told, in this order: not ready, no error, disconnected and unknown run
            // state. This clears any error left from earlier events.
            RaiseSetDeviceReadyState(EDeviceReadyStates.eNotReady);
            RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);
            RaiseSetDeviceConnectionState(EDeviceConnectionStates.Disconnected);
            RaiseSetDeviceRunState(EDeviceRunStates.eUnknown);

            // The info list carries the device name, as in StartRun, for the device-terminated
            // message.
            IList<IList<string>> infoParamsList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "",
                                                                      "",
                                                                      "", "");

            IList<IList<string>> solutionParamsList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

            string logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.RunningEngine,
                                                            LogActionType.DeviceTerminated,
                                                            ExecutionState.succeeded, infoParamsList, solutionParamsList);
            RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage, false);

            // Initialized is cleared and reportedInitialized is reset only after the device is
            // closed and the host has been notified.
            Initialized = false;
            reportedInitialized.Reset();
        }

        /// <summary>
        ///     Uploads the pretreat settings.
        /// </summary>
        /// <param name="xmlPretreat">The XML pretreat.</param>
        public void UploadPretreatSettings(out string xmlPretreat)
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);
            // PretreatDataObject is serialized into the out string; the caller gets whatever
            // GetXml writes.
            SerializableHelper.GetXml(PretreatDataObject, out xmlPretreat);
        }

        /// <summary>
        ///     Uploads the settings.
        /// </summary>
        /// <param name="xmlMethod">The XML method.</param>
        public void UploadSettings(out string xmlMethod)
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);
            // MethodDataObject is serialized the same way as the pretreat object.
            SerializableHelper.GetXml(MethodDataObject, out xmlMethod);
        }

        /// <summary>
        ///     Requests the driver.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <returns> </returns>
        private bool RequestDriver(DriverRequestIdentifier identifier)
        {
            // Returns true only when a subscriber fills in exactly one answer of type
            // IRCDriverRequestBoolean whose RequestValue is true. Every other outcome returns
            // false.
            Debug.Log(Debug.Level.Verbose, "identifier=" + identifier);
            // This starts false, and no path other than the single-answer branch changes it.
            bool driverConfigRequested = false;

            try
            {
                // The identifier is sent as its numeric enum value in a one-element string array;
                // an identifier whose value is 3 is sent as {"3"}.
                string[] strReqData = new string[1] {((int) identifier).ToString()};
                IRCDriverRequest[] driverRequestList = null;

                // With no subscriber the method logs a warning and returns false.
                if (CustomDriverRequest != null)
                {
                    // driverRequestList is passed by ref, so a subscriber supplies the answers by
                    // assigning it.
                    this.CustomDriverRequest(strReqData, ref driverRequestList, DeviceNum);

                    if (driverRequestList != null)
                    {
                        // Zero answers or more than one answer are only logged; the result stays
                        // false.
                        if (driverRequestList.Length == 1)
                        {
                            // If the answer is not an IRCDriverRequestBoolean, the cast throws
                            // before the assignment, so the catch below logs it and false is
                            // returned.
                            driverConfigRequested = ((IRCDriverRequestBoolean) driverRequestList[0]).RequestValue;
                        }
                        else
                        {
                            Debug.LogWarning(Debug.Level.Verbose,
                                             string.Format("driverRequestList.Length == {0}", driverRequestList.Length));
                        }
                    }
                    else
                    {
                        Debug.LogWarning(Debug.Level.Verbose, "driverRequestList == null");
                    }
                }
                else
                {
                    Debug.LogWarning(Debug.Level.Verbose, "DriverRequest: no subscribers");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one thrown by a subscriber, is logged and swallowed, so
                // callers never see it.
                Debug.LogError(Debug.Level.Verbose, ex.Message);
            }

            return driverConfigRequested;
        }

        private void BasicStateInfosPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);
            // Whichever property changed, the whole BasicStateInfos object is passed on.
            this.StateInfoChanged(this.BasicStateInfos);
        }

        /// <summary>
        ///     Event handler of the basic state property changed event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void BasicStatePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only ConnectionState changes are checked: the four known values do nothing, and
            // ErrorState, ReadyState, RunState or unknown names are ignored.
            Debug.Log(Debug.Level.Verbose, string.Empty);
            // BasicState is read once, so all checks below use the same snapshot.
            BasicState state = this.BasicState;
            switch (e.PropertyName)
            {
                case "ConnectionState":
                    switch (state.ConnectionState)
                    {
                        case EDeviceConnectionStates.Connected:
                            break;
                        case EDeviceConnectionStates.Connecting:
                            break;
                        case EDeviceConnectionStates.Disconnected:
                            break;
                        case EDeviceConnectionStates.Disconnecting:
                            break;
                        default:
                            // Any connection value outside the four cases becomes a fatal
                            // exception, raised on whichever thread fired PropertyChanged.
                            throw new RCFatalException(new ArgumentOutOfRangeException("ConnectionState"));
                    }
                    break;
                case "ErrorState":
                case "ReadyState":
                case "RunState":
                    break;
            }
        }

        /// <summary>
        ///     config provider changed
        /// </summary>
        private void ConfigProviderChanged()
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);
            string configXML;
            // The current configuration is serialized so the host receives the full XML, not only
            // the changed field.
            SerializableHelper.GetXml(ConfigDataObject, out configXML);
            // Called from UpdateConfigurationFromInstrument only when the firmware revision text
            // has actually changed.
            RaiseDeviceNotification(EDeviceNotification.eConfigChanged, configXML);
        }

        /// <summary>
        ///     Process Move command
        /// </summary>
        /// <param name="directCommand"> </param>
        private void DirectControlMove(DirectCommand directCommand)
        {

            // The command is marked executed and then Move is queued, so this method returns
            // before the move finishes.
            Debug.Log(Debug.Level.Verbose, "start");
            try
            {
                // The flag is set before the move runs. An Index outside manualControlExecutedList
                // throws here and is logged, and nothing is queued.
                manualControlExecutedList[directCommand.Index] = true;
                // The try only covers the flag write and the queueing; exceptions thrown inside
                // Move occur later on a pool thread, outside this catch.
                System.Threading.ThreadPool.QueueUserWorkItem(
                    delegate(object data)
                    {
                        Move(directCommand);
                    });
            }

            catch (Exception e)
            {
                Debug.LogErrorFormat(Debug.Level.Verbose, "{0}", e);
            }

            Debug.Log(Debug.Level.Verbose, "end");
        }

        /// <summary>
        ///     Process Swing command
        /// </summary>
        /// <param name="directCommand"> </param>
        private void DirectControlSwing(DirectCommand directCommand)
        {
            // Same pattern as DirectControlMove: the command is marked executed, then Swing is
            // queued on the thread pool.
            Debug.Log(Debug.Level.Verbose, "start");
            try
            {
                manualControlExecutedList[directCommand.Index] = true;
                System.Threading.ThreadPool.QueueUserWorkItem(
                    delegate(object data)
                    {
                        Swing(directCommand);
                    });
            }

            catch (Exception e)
            {
                Debug.LogErrorFormat(Debug.Level.Verbose, "{0}", e);
            }
            Debug.Log(Debug.Level.Verbose, "end");
        }

        /// <summary>
        ///     Process Lift command
        /// </summary>
        /// <param name="directCommand"> </param>
        private void DirectControlLift(DirectCommand directCommand)
        {
            // Same pattern as DirectControlMove, but the queued call is Lift.
            Debug.Log(Debug.Level.Verbose, "start");
            try
            {
                manualControlExecutedList[directCommand.Index] = true;
                System.Threading.ThreadPool.QueueUserWorkItem(
                    delegate(object data)
                    {
                        Lift(directCommand);
                    });
            }

            catch (Exception e)
            {
                Debug.LogErrorFormat(Debug.Level.Verbose, "{0}", e);
            }
            Debug.Log(Debug.Level.Verbose, "end");
        }

        /// <summary>
        ///     Initializes the rack.
        /// </summary>
        /// <param name="directCommand"> </param>
        private void DirectControlRackInitialize(DirectCommand directCommand)
        {
            // Marks the command executed and queues rack initialization, followed by a success log
            // entry on the same pool thread.
            Debug.Log(Debug.Level.Verbose, "start");
            try
            {
                manualControlExecutedList[directCommand.Index] = true;
                System.Threading.ThreadPool.QueueUserWorkItem(
                    delegate(object data)
                        {
                            // directCommand.Index is passed as the rack argument. When
                            // flamingoDevice is null the call is skipped, but the success message
                            // below is still logged.
                            flamingoDevice?.RackInitialize(directCommand.Index);

                            // Both parameter lists are entirely blank for the initialize-rack
                            // message.
                            IList<IList<string>> infoParamsList =
                                LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                            IList<IList<string>> solutionParamsList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "",
                                                                                       "",
                                                                                       "");
                            string logMessage =
                                LogHelper.Instance.GetErrorMessage(LogExecutionType.DirectControl,
                                                                   LogActionType.InitializeRack,
                                                                   ExecutionState.succeeded, infoParamsList, solutionParamsList);

                            // The entry is logged only after RackInitialize returns, because both
                            // run in sequence on the pool thread.
                            RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage, false);
                        });
            }

            catch (Exception e)
            {
                Debug.LogErrorFormat(Debug.Level.Verbose, "{0}", e);
            }

            Debug.Log(Debug.Level.Verbose, "end");
        }

        /// <summary>
        /// End function 
        /// </summary>
        private void EndPostRun()
        {
            // Ends the post-run phase: logs completion unless aborted, returns the device to idle
            // and ready, then clears the run markers.
            Debug.Log(Debug.Level.Verbose, string.Empty);
            // As in StartRun, the aborted flag is copied under DataObjectLock into a local that
            // shadows the field.
            bool aborted;
            lock (DataObjectLock)
            {
                aborted = this.aborted;
            }

            if(!aborted)
            {
                IList<IList<string>> infoParamsList =
                    LogHelper.Instance.GetParamList(null, configDataObject.DeviceName, "", "", "", "", "", "", "", "");

                IList<IList<string>> solutionParamsList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                string logMessage =
                    LogHelper.Instance.GetErrorMessage(
                        LogExecutionType.RunningEngine, LogActionType.PostRunComplete,
                        ExecutionState.succeeded, infoParamsList, solutionParamsList);
                RaiseLogError(ELogErrorCodes.eLogInformationMessage, logMessage, logMessage, false);
            }
            // SetupIdleAndReady is called whether or not the run was aborted, and before
            // runStarted is cleared.
            this.SetupIdleAndReady();

            lock (DataObjectLock)
            {
                // runStarted and postRunStartTime are reset together under the same lock, so
                // readers holding the lock never see one changed without the other.
                runStarted = false;
                postRunStartTime = DateTime.MinValue;
            }
        }

        /// <summary>
        ///     Handles the ConnectionChanged event of the _eventHandler control.
        /// </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e"> The   EventArgs  instance containing the event data. </param>
        private void FlamingoDevice_ConnectionChanged(object sender, ConnectionChangedEventArgs e)
        {
            // Decides what to report from both the previous and the new state. For example,
            // Connected to Disconnected logs a lost connection, while Connecting to Disconnected
            // only reports the disconnect.
            Debug.Log(Debug.Level.Verbose,
                      string.Format("e.Error={0}, e.ConnectionState={1}", e.Error, e.ConnectionState));

            // The whole decision and the state update run under connectionStateLock, so two
            // connection events cannot interleave.
            lock (connectionStateLock)
            {
                // While connecting, only Disconnected and Connected are acted on; any other new
                // state is just recorded below.
                if(currentConnectionState == RunTimeEventsArgs.ConnectionState.Connecting)
                {
                    switch(e.ConnectionState)
                    {
                        case RunTimeEventsArgs.ConnectionState.Disconnected:
                            RaiseSetDeviceConnectionState(EDeviceConnectionStates.Disconnected);
                            break;
                        case RunTimeEventsArgs.ConnectionState.Connected:
                            RaiseSetDeviceConnectionState(EDeviceConnectionStates.Connected);
                            RaiseSetDeviceErrorState(EDeviceErrorStates.NoError);
                            // After a successful connection the device is set idle and ready
                            // first. Then the MSB serial numbers are read into the configuration.
                            this.SetupIdleAndReady();
                            UpdateConfigSettings();
                            break;
                    }
                }
                else if(e.ConnectionState == RunTimeEventsArgs.ConnectionState.Disconnected)
                {
                    // The info parameters are the device name, type ID and serial number from the
                    // configuration.
                    IList<IList<string>> infoParamsList = LogHelper.Instance.GetParamList(null, configDataObject.DeviceName,
                                                                              configDataObject.TypeId,
                                                                              configDataObject.SerialNumber, "", "",
                                                                              "",
                                                                              "", "", "");
                    IList<IList<string>> solutionParamsList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string logMessage =
                        LogHelper.Instance.GetErrorMessage(
                            LogExecutionType.UpdateState,
                            LogActionType.InstrumentConnectionLost,
                            ExecutionState.failed,
                            infoParamsList,
                            solutionParamsList);

                    // The code eLogAndAbortCurrentRunOnly logs the loss and aborts only the
                    // current run.
                    RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, logMessage, logMessage, false);

                    // inform about lost connection 
                    RaiseSetDeviceConnectionState(EDeviceConnectionStates.Disconnected);
                }
                // The new state is stored in every case, so the next event is compared against it.
                currentConnectionState = e.ConnectionState;
            }
        }

        /// <summary>
        ///     Update SerialNumbers for MSB boards in config
        /// </summary>
        private void UpdateConfigSettings()
        {
            // For each MSB device in the configuration, asks the instrument for that device's
            // serial number by its DeviceId.
            foreach(InstrumentMsbDevice msbDevice in configDataObject.Instrument.MsbDevices)
            {
                string serial = flamingoDevice.GetMSBDeviceSerial(msbDevice.DeviceId);

                // An empty result leaves the stored serial unchanged. A null result is not equal
                // to string.Empty, so it would replace the serial.
                if(serial != string.Empty)
                {
                    msbDevice.Serial = serial;
                }
            }
        }

        /// <summary>
        ///     Handles the DosinoStatus event of the _device control.
        /// </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e"> The   EventArgs  instance containing the event data. </param>
        private void FlamingoDevice_DosinoStatusChangedEvent(object sender, DosinoStatusChangedEventArgs e)
        {
            // The handler only queues the update, so the device's event thread is released at
            // once; the work runs later on a pool thread.
            Debug.Log(Debug.Level.Verbose, string.Empty);
            System.Threading.ThreadPool.QueueUserWorkItem(
                delegate(object data)
                    {
                        // A name is set only on an unnamed thread. Pool threads are reused, so a
                        // thread may still carry a name set by an earlier work item.
                        if (System.Threading.Thread.CurrentThread.Name == null) System.Threading.Thread.CurrentThread.Name = string.Format(
                            "FlamingoDevice_DosinoStatusChangedEvent DeviceNum={0}", DeviceNum);

                        try
                        {
                            // Any exception from the update is logged and swallowed on the pool
                            // thread.
                            this.UpdateDosinoStatusData(e);
                        }
                        catch (Exception ex)
                        {
                            Debug.LogErrorFormat(Debug.Level.Verbose, "{0}", ex);
                        }
                    });
        }

        /// <summary>
        ///     Handles the DosinoState event of the _device control.
        /// </summary>
        /// <param name="sender"> The source of the event. </param>
        /// <param name="e"> The   EventArgs  instance containing the event data. </param>
        private void FlamingoDevice_DosinoStateChangedEvent(object sender, IcStateChangedEventArgs e)
        {
            // Every listed dosino state updates the status table. TIMEOUT, TOENDDOS, ERROR and
            // MODULE_ERROR also report errors or a run state, and states not listed are ignored.
            Debug.Log(Debug.Level.Verbose,
                      string.Format("DeviceNum={0}, e.InstrumentId={1}, e.DeviceId={2}, e.State={3}", DeviceNum,
                                    e.InstrumentId, e.DeviceId, e.State));
            switch(e.State)
            {
                // These plain states need no action beyond recording e.State in the MSB status
                // table through UpdateDosinoState.
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_INIT:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_HOLD_INIT:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_ZEROADJUST:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_ADJUST:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_DOS:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_BUSY:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_COCK:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_HOLD_PREPAR:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_IDLE:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_PREPAR:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_HOLD_FILL:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_HOLD_EXCHANGE:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_HOLD_POSITION:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_HOLD_DOS:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_EXCHANGE:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_POSITION:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_HOLD_ZEROADJUST:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_FILL:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_EMPTY:
                    UpdateDosinoState(e);
                    break;
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_HOLD_EMPTY:
                    UpdateDosinoState(e);
                    break;
                // A timeout records the state, logs a dosino timeout, sets the error state and
                // aborts the current run.
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_TIMEOUT:
                    UpdateDosinoState(e);

                    // These locals belong to the whole switch block, so the ERROR and MODULE_ERROR
                    // sections reuse them after assigning them; moving this declaration would
                    // break those sections.
                    IList<IList<string>> infoParamsList =
                        LogHelper.Instance.GetParamList(null, (e.Index + 1).ToString(),
                                                        configDataObject.DeviceName, "", "", "", "", "",
                                                        "", "");

                    IList<IList<string>> solutionParamsList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                    string logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState,
                                                                    LogActionType.DosinoTimeout,
                                                                    ExecutionState.failed, infoParamsList, solutionParamsList);

                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, logMessage, logMessage, false);

                    break;

                // Besides recording the state, the end-of-dosing state asks the host to move the
                // run state to idle.
                case Velvivel.IC.Control.Interfaces.DeviceState.DOS_STAT_TOENDDOS:
                    UpdateDosinoState(e);
                    RequestRunStateChange(EDeviceRunStates.eRIdle);
                    break;

                // ERROR and MODULE_ERROR do not call UpdateDosinoState, so the status table keeps
                // the previous dosino state.
                case Velvivel.IC.Control.Interfaces.DeviceState.ERROR:
                {
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    ELogErrorCodes messageCode;
                    LogActionType actionType;
                    // string.Contains is an ordinal, case-sensitive match, and e.Info must not be
                    // null here.
                    if(e.Info.Contains("Cannot aspirate"))
                    {
                        messageCode = ELogErrorCodes.eLogAndAbortCurrentRunOnly;
                        actionType = LogActionType.DosinoPistonPosition;
                        // The info parameters are the 1-based dosino number, the literal
                        // "aspirate" and the device name.
                        infoParamsList = LogHelper.Instance.GetParamList(null, (e.Index + 1).ToString(), "aspirate", configDataObject.DeviceName, "", "", "", "",
                                                            "", "");
                    }
                    else
                    {
                        messageCode = ELogErrorCodes.eLogAndAbortCurrentRunOnly;
                        actionType = LogActionType.UnknownHardwareError;
                        // For any other error, the raw e.Info text becomes the first info
                        // parameter of an unknown-hardware message.
                        infoParamsList = LogHelper.Instance.GetParamList(null, e.Info, "", "", "", "", "", "",
                                                            "", "");
                    }

                    solutionParamsList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                    logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState,
                                                             actionType,
                                                             ExecutionState.failed, infoParamsList, solutionParamsList);

                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    // Both error branches use the code that aborts only the current run.
                    RaiseLogError(messageCode, logMessage, logMessage, false);
                    break;
                }

                case Velvivel.IC.Control.Interfaces.DeviceState.MODULE_ERROR:

                    // The module error text from e.Info is passed unchanged as the first info
                    // parameter.
                    infoParamsList = LogHelper.Instance.GetParamList(null, e.Info, "", "", "", "", "", "", "", "");

                    solutionParamsList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                    logMessage = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, LogActionType.ModuleError,
                                                             ExecutionState.failed, infoParamsList, solutionParamsList);

                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, logMessage, logMessage, false);
                    break;

                case Velvivel.IC.Control.Interfaces.DeviceState.UNDEFINED:
                    // An undefined state is reported to the host as connecting and ready, without
                    // an error.
                    this.RaiseSetDeviceConnectionState(EDeviceConnectionStates.Connecting);
                    this.RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
                    break;
            }
        }

        /// <summary>
        ///     Updates the configuration from the instrument.
        /// </summary>
        private void UpdateConfigurationFromInstrument()
        {
            // Reads the firmware version from the instrument, stores it as dotted text and
            // notifies the host only when that text differs from the stored value.
            Debug.Log(Debug.Level.Verbose, string.Empty);

            try
            {
                bool configChanged = false;

                lock (configurationObjectLock)
                {
                    int firmwareRevision;
                    // When the version is not a whole number, nothing is changed and no
                    // notification is raised.
                    if (int.TryParse(flamingoDevice.GetProgramVersion(), out firmwareRevision))
                    {
                        // The digits are grouped by the custom format and the dashes become dots;
                        // for example, 12345678 becomes "1-234-5678" and then "1.234.5678".
                        string firmwareRevisionString = $"{firmwareRevision:#-###-####}".Replace("-", ".");
                        
                        // The comparison is made before the assignment, so configChanged records
                        // whether the text really changed.
                        configChanged = configDataObject.FirmwareRevision != firmwareRevisionString;

                        // FIRMWAREREVISION
                        configDataObject.FirmwareRevision = firmwareRevisionString;
                    }
                }

                // check _config object changed
                if(configChanged)
                {
                    // The notification is raised after configurationObjectLock is released, so
                    // serialization and the host call run without holding it.
                    ConfigProviderChanged();
                }
            }
            catch (Exception e)
            {
                // Any failure, including from GetProgramVersion or the notification, is logged and
                // not rethrown.
                Debug.LogError(Debug.Level.Verbose, string.Format("{0}", e));
            }
        }
        /// <summary>
        ///     Updates the state of the dosino.
        /// </summary>
        /// <param name="e"> The   EventArgs  instance containing the event data. </param>
        private void UpdateDosinoState(IcStateChangedEventArgs e)
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);
            // The write is queued, so the caller returns before the status table changes; two
            // quick events may be applied in either order.
            System.Threading.ThreadPool.QueueUserWorkItem(
                delegate
                    {
                        if (System.Threading.Thread.CurrentThread.Name == null) System.Threading.Thread.CurrentThread.Name = "UpdateDosinoState";

                        try
                        {
                            int k = e.Index;
                            // e.Index selects the ICMSBStatusList entry, and the enum is stored as
                            // its integer value. An index outside the list throws and is logged
                            // below.
                            SafeStatusDataObject.ICMSBStatusList[k].DosinoStatus = (int)e.State;
                        }
                        catch (Exception ex)
                        {
                            Debug.LogErrorFormat(Debug.Level.Verbose, "{0}", ex);
                        }
                    });
        }

        /// <summary>
        /// Inits the control mode state.
        /// </summary>
        private void InitializeDosinoControlModeState()
        {
            // Four entries, indexes 0 to 3, are each set to UnKnown by separate queued work items.
            for(int i = 0; i < 4; i++)
            {
                // i is passed by value as a parameter, so each queued item keeps its own index and
                // does not share the loop variable.
                this.UpdateDosinoControlModeState(i, Generic.ManualControlUI.DataSource.DosinoDataSource.ControlModeEnum.UnKnown);
            }
        }

        /// <summary>
        /// Update the state of the Dosino state
        /// </summary>
        /// <param name="index"></param>
        /// <param name="state"></param>
        private void UpdateDosinoControlModeState(int index,
            Generic.ManualControlUI.DataSource.DosinoDataSource.ControlModeEnum state)
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);
            // Writes to FlamingoMSBStatusList, not ICMSBStatusList, so the control mode and the
            // dosino status are kept in different tables.
            System.Threading.ThreadPool.QueueUserWorkItem(
                delegate
                {
                    if (System.Threading.Thread.CurrentThread.Name == null) System.Threading.Thread.CurrentThread.Name = "UpdateDosinoControlModeState";

                    try
                    {
                        // index and state are this call's parameters captured by the delegate, so
                        // each work item writes its own pair. An index out of range is caught and
                        // logged.
                        SafeStatusDataObject.FlamingoMSBStatusList[index].DosinoControlMode = state;
                    }
                    catch (Exception ex)
                    {
                        Debug.LogErrorFormat(Debug.Level.Verbose, "{0}", ex);
                    }
                });
        }

        #endregion Internal Members 


    }
}
