/*
 * Handles events from the Virgo control device and turns them into connection, ready and error
 * notifications and into updates of the shared status object that describes each dosino. Device
 * state events are handled on the raising thread. Dosino status, dosino state and control-mode
 * updates are queued to the thread pool, where SafeStatusDataObject.ICMSBStatusList is written by
 * index. A group of small helpers records pump over- and under-pressure and leak conditions, and
 * each of them raises the device error state. GetAnalyticalResultData gathers MSB devices, column
 * holders and an optional amperometric detector into one set of key/value pairs for the analytical
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Xml.Serialization;
using Agilent.RapidControl;
using Agilent.RapidControl.AnalyticalResults;
using Agilent.RapidControl.ControlInterfaces;
using Agilent.RapidControl.DataInterfaces;
using Agilent.RapidControl.KeyValueInterfaces;
using Agilent.RapidControl.Types;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.Method.Instruments.Modules;
using Velvivel.IC.RCNet.Attributes;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Generic;
using Velvivel.IC.RCNet.Generic.ManualControlUI.DataSource;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.ResourceProvider;
using Velvivel.IC.RCNet.Virgo.DoseIn;
using System.Collections.Concurrent;

namespace Velvivel.IC.RCNet.Virgo
{
    /// <summary>
    ///     Virgo Control Interface implements drive of Virgo
    /// </summary>
    public partial class ControlIF : IRCControlAutosampler
    {
        #region Public

        /// <summary>
        ///     List of request response commands supported by driver
        /// </summary>
        public static readonly IList<string> ReqRespCmds = new List<string>
        {
            "GetStateOfPump"
        };

        /// <summary>
        /// Because it is static, this one lock object is shared by every ControlIF instance in the
        /// process, not just by one device.
        /// </summary>
        private static readonly object DataObjectLock = new object();

        /// <summary>
        /// A shared zero-length array, so callers that need an empty result can reuse it instead of
        /// allocating a new one.
        /// </summary>
        private static readonly double[] EmptyDoubleArray = new double[0];

        #endregion

        #region Private

        /// <summary>
        /// Static like the locks above, so a lock taken on either object serializes work across all
        /// ControlIF instances.
        /// </summary>
        private static readonly object ThreadStateUpdateLock = new object();
        private static readonly object StatusDataObjectLock = new object();

        #endregion

        #region utility

        /// <summary>
        /// Unused is the first member and so has the value 0, which makes it the default for any
        /// field of this type that is never assigned.
        /// </summary>
        private enum SequencePhase
        {
            Unused,
            Initializing,
            Initialized,
            Starting,
            Completed
        }

        /// <summary>
        /// Pairs a fixed resource id with a reference to the owning control interface.
        /// </summary>
        private class ControllingWrapper : IResourceMethodProvider
        {
            private readonly ControlIF controlInterface;

            public ControllingWrapper(ControlIF controlInterface)
            {
                this.controlInterface = controlInterface;
                // The id is a constant string and does not depend on the wrapped instance, so
                // every wrapper reports the same ResourceId.
                ResourceId = "controling";
            }

            [DriverResourceIgnore]
            public string ResourceId { get; }
        }
        #endregion

        /// <summary>
        ///     State changed event handling from the underlying Virgo Control Device.
        ///     This event is used to determine if any of the devices is in the Connected, NotInitialized,
        ///     Initializing, Ready, InRun or Error condition.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Contains the device identification and device state readback information</param>
        private void VirgoControlDevice_StateChangedEvent(object sender, IcStateChangedEventArgs e)
        {
            // Logs every field of the event at verbose level before it is dispatched, including
            // the states this handler ignores.
            Debug.Log(Debug.Level.Verbose, string.Format("DeviceNum={0}, e.InstrumentId={1}, e.DeviceId={2}, e.State={3}, e.Info={4}", DeviceNum, e.InstrumentId, e.DeviceId, e.State, e.Info));

            // Only IDLE, ERROR and MODULE_ERROR lead to an action here; any other state reaching
            // this handler is dropped silently.
            switch (e.State)
            {
                case DeviceState.IDLE:
                    // Connection is reported before readiness, so a listener never sees the device
                    // as ready while it is still shown as disconnected.
                    RaiseSetDeviceConnectionState(EDeviceConnectionStates.Connected);
                    RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
                    break;
                case DeviceState.ERROR:
                    //log error
                    IList<IList<string>> logExecution = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    IList<IList<string>> logDiagnostic = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    string error = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, LogActionType.UnknownHardwareError, ExecutionState.failed, logExecution, logDiagnostic);

                    //raise device error
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    // The same text is passed as both messages, and the code asks for only the
                    // current run to be aborted, not the whole sequence.
                    RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, error, error);
                    break;
                case DeviceState.MODULE_ERROR:
                    logExecution = LogHelper.Instance.GetParamList(null, e.Info, "", "", "", "", "", "", "", "");
                    logDiagnostic = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    error = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, LogActionType.ModuleError, ExecutionState.failed, logExecution, logDiagnostic);

                    //raise device error
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, error, error);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        ///     Function to transfer dosino events to instruments
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Information about device state changed event</param>
        private void VirgoControlDevice_DosinoStateChangedEvent(object sender, IcStateChangedEventArgs e)
        {
            Debug.Log(Debug.Level.Verbose, string.Format("DeviceNum={0}, e.InstrumentId={1}, e.DeviceId={2}, e.State={3}, e.Info={4}", DeviceNum, e.InstrumentId, e.DeviceId, e.State, e.Info));

            // Nearly every dosino state is forwarded to UpdateDosinoState. TIMEOUT and ERROR also
            // raise a device error, and PumpStroking also requests the idle run state. ERROR is
            // not forwarded, so it never reaches the status list through this path.
            switch (e.State)
            {
                case DeviceState.DOS_STAT_IDLE:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoPumpFlushAct:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoPumpFlushCompleted:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoDoseInAct:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoDoseInCompleted:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoPumpAspirateAct:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoPumpAspirateCompleted:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoDilutorTransferAct:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoDilutorTransferCompleted:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoEluentTransferAct:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoEluentTransferCompleted:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoPumpRegeneratActive:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoPumpRegeneratCompleted:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoDEDosing:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoDEWaiting:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoDEDilutorTransferAct:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoDEDilutorTransferCompleted:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoDEEluentTransferAct:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoDEEluentTransferCompleted:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DosinoDECompleted:
                    UpdateDosinoState(e);
                    break;
                case DeviceState.DOS_STAT_TIMEOUT:
                    UpdateDosinoState(e);
                    //log error
                    var logExecution = LogHelper.Instance.GetParamList(null, (e.Index + 1).ToString(), configDataObject.DeviceName, "", "", "", "", "", "", "");
                    var logDiagnostic = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    var error = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, LogActionType.DosinoTimeout, ExecutionState.failed, logExecution, logDiagnostic);

                    //raise device error
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, error, error);
                    break;
                case DeviceState.DosinoPumpStroking:
                    UpdateDosinoState(e);
                    // The idle run state is requested after the state update has been queued.
                    // Because that update runs on the thread pool, it may not be written yet when
                    // the run state changes.
                    RequestRunStateChange(EDeviceRunStates.eRIdle);
                    break;
                case DeviceState.ERROR:
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    ELogErrorCodes errorCode;
                    LogActionType errorActionType;
                    // string.Contains compares ordinally and is case-sensitive, so only info text
                    // with exactly this casing is reported as a piston-position error during
                    // aspiration.
                    if (e.Info.Contains("Cannot aspirate"))
                    {
                        errorCode = ELogErrorCodes.eLogAndAbortCurrentRunOnly;
                        errorActionType = LogActionType.DosinoPistonPosition;
                        logExecution = LogHelper.Instance.GetParamList(null, (e.Index + 1).ToString(), "aspirate", configDataObject.DeviceName, "", "", "", "", "", "");
                    }
                    else
                    {
                        // Both branches use the same abort code; they differ only in the log
                        // action and in the parameters passed to the message.
                        errorCode = ELogErrorCodes.eLogAndAbortCurrentRunOnly;
                        errorActionType = LogActionType.UnknownHardwareError;
                        logExecution = LogHelper.Instance.GetParamList(null, e.Info, "", "", "", "", "", "", "", "");
                    }

                    logDiagnostic = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    error = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, errorActionType, ExecutionState.failed, logExecution, logDiagnostic);

                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    RaiseLogError(errorCode, error, error);
                    break;
                // Inside this handler, dosino initialization is treated like device idle: it
                // reports the device as connected and ready.
                case DeviceState.DOS_STAT_INIT:
                    RaiseSetDeviceConnectionState(EDeviceConnectionStates.Connected);
                    RaiseSetDeviceReadyState(EDeviceReadyStates.eReady);
                    break;
                case DeviceState.MODULE_ERROR:
                    logExecution = LogHelper.Instance.GetParamList(null, e.Info, "", "", "", "", "", "", "", "");
                    logDiagnostic = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");
                    error = LogHelper.Instance.GetErrorMessage(LogExecutionType.UpdateState, LogActionType.ModuleError, ExecutionState.failed, logExecution, logDiagnostic);

                    //raise device error
                    RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
                    RaiseLogError(ELogErrorCodes.eLogAndAbortCurrentRunOnly, error, error);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        ///     Function to transfer dosino events to instruments
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Information about device status changed event</param>
        private void VirgoControlDevice_DosinoStatusChangedEvent(object sender, DosinoStatusChangedEventArgs e)
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);
            // The work is queued so that the device's event thread returns at once. Thread-pool
            // items carry no ordering guarantee, so two quick status events may be applied in
            // either order.
            ThreadPool.QueueUserWorkItem(memento =>
            {
                // Pool threads are reused, and a thread's Name can be set only once, so the null
                // check prevents an exception. The name left on a thread is whichever handler
                // named it first.
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = string.Format("VirgoControlDevice_StatusChangedEvent DeviceNum={0}", DeviceNum);
                // Exceptions are caught and logged because an unhandled exception on a thread-pool
                // thread ends the process.
                try
                {
                    UpdateDosinoStatusData(e);
                }
                catch (Exception exp)
                {
                    Debug.LogErrorFormat(Debug.Level.Error, "{0}", exp);
                }
            });
        }

        /// <summary>
        ///     Function to transfer dosino events to instruments
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Information about device status changed event</param>
        private void VirgoControlDevice_StatusChangedEvent(object sender, IcStatusChangedEventArgs e)
        {
            Debug.Log(Debug.Level.Debug, string.Empty);
            ThreadPool.QueueUserWorkItem(memento =>
            {
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = string.Format("VirgoControlDevice_StatusChangedEvent DeviceNum={0}", DeviceNum);
                try
                {
                    // Runs on a pool thread, so UpdateStatusData can overlap with other queued
                    // updates to the same status object.
                    UpdateStatusData(e);
                }
                catch (Exception exp)
                {
                    Debug.LogErrorFormat(Debug.Level.Error, "{0}", exp);
                }
            });
        }

        /// <summary>
        /// Update the dosino state
        /// </summary>
        /// <param name="e"></param>
        private void UpdateDosinoState(IcStateChangedEventArgs e)
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);
            ThreadPool.QueueUserWorkItem(memento =>
            {
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "UpdateDosinoState";
                try
                {
                    // e.Index selects the slot in ICMSBStatusList. An index outside the list
                    // throws, and the catch below only logs it.
                    var index = e.Index;
                    // The raw device state is stored as an int, so readers must cast it back to
                    // DeviceState to interpret it.
                    SafeStatusDataObject.ICMSBStatusList[index].DosinoStatus = (int)e.State;
                    switch (e.State)
                    {
                        // Both idle variants write the plain IDLE value into the gradient and
                        // regeneration statuses; ERROR writes ERROR to both; any other state
                        // leaves those two fields unchanged.
                        case DeviceState.DOS_STAT_IDLE:
                        case DeviceState.IDLE:
                            SafeStatusDataObject.ICMSBStatusList[index].DosinoDoseInGradientStatus = (int)DeviceState.IDLE;
                            SafeStatusDataObject.ICMSBStatusList[index].DosinoRegenerationStatus = (int)DeviceState.IDLE;
                            break;
                        case DeviceState.ERROR:
                            SafeStatusDataObject.ICMSBStatusList[index].DosinoDoseInGradientStatus = (int)DeviceState.ERROR;
                            SafeStatusDataObject.ICMSBStatusList[index].DosinoRegenerationStatus = (int)DeviceState.ERROR;
                            break;
                    }
                }
                catch (Exception exp)
                {
                    Debug.LogErrorFormat(Debug.Level.Error, "{0}", exp);
                }
            });
        }

        /// <summary>
        /// Initialize Dosino ControlMode state
        /// </summary>
        private void InitializeDosinoControlModeState()
        {
            // Resets control modes for slots 0 to 3. Each slot is queued as its own work item, so
            // the four updates can finish in any order.
            for (int i = 0; i < 4; i++)
            {
                UpdateDosinoControlModeState(i, DosinoDataSource.ControlModeEnum.UnKnown);
            }
        }

        /// <summary>
        /// Update the dosino Control Mode State
        /// </summary>
        /// <param name="index"></param>
        /// <param name="state"></param>
        private void UpdateDosinoControlModeState(int index, DosinoDataSource.ControlModeEnum state)
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);

            ThreadPool.QueueUserWorkItem(memento =>
            {
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "UpdateDosinoControlModeState";
                try
                {
                    // Each call writes a single slot; an index beyond the status list throws and
                    // is only logged.
                    SafeStatusDataObject.ICMSBStatusList[index].DosinoControlMode = state;

                    // The dosed volume is cleared only for dosinos used by dose-in gradient or
                    // regeneration; other dosinos keep their volume when their mode changes.
                    if (IsPartOfDoseInGradient(index) || IsPartOfRegeneration(index))
                    {
                        SafeStatusDataObject.ICMSBStatusList[index].DosedVolume = 0;
                    }
                }
                catch (Exception exp)
                {
                    Debug.LogErrorFormat(Debug.Level.Error, "{0}", exp);
                }
            });
        }

        /// <summary>
        /// handling of overpressure
        /// </summary>
        private void PumpOverPressureResetToIdle()
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);

            // Clears the flag that ReportOverPressure sets, but it still raises the same Error
            // state as the report does.
            PumpOverPressure = false;

            //send notification to resource
            RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
        }

        /// <summary>
        /// handling of underpressure
        /// </summary>
        private void PumpUnderPressureResetToIdle()
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);

            // Mirrors ReportUnderPressure: it clears the flag, and the Error state is raised in
            // both cases.
            PumpUnderPressure = false;

            //send notification to resource
            RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
        }

        /// <summary>
        /// Raise an alarm on error of dosino
        /// </summary>
        private void ReportLeakAlarm()
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);

            //send notification to resource
            RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
        }

        /// <summary>
        /// Leak alarm on resource
        /// </summary>
        private void ReportLeakAlarmResetToIdle()
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);

            //send notification to resource
            RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
        }

        /// <summary>
        /// Notification to resource for over pressure
        /// </summary>
        private void ReportOverPressure()
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);

            // The flag is set before the notification, so a handler that reads PumpOverPressure
            // while it reacts already sees true.
            PumpOverPressure = true;

            //send notification to resource
            RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
        }

        /// <summary>
        /// Notification to resource for under pressure
        /// </summary>
        private void ReportUnderPressure()
        {
            Debug.Log(Debug.Level.Verbose, string.Empty);

            PumpUnderPressure = true;

            //send notification to resource
            RaiseSetDeviceErrorState(EDeviceErrorStates.Error);
        }

        /// <summary>
        /// Wait for number of milliseconds
        /// </summary>
        /// <param name="milliseconds"></param>
        private void Wait(int milliseconds)
        {
            // Once aborted is set, Wait returns at once without blocking.
            if (!aborted)
            {
                // Reset comes first so that an earlier Set on mWait cannot end this wait
                // immediately; a Set from another thread during the wait ends it early.
                mWait.Reset();
                // The boolean result is discarded, so the caller cannot tell a full timeout from
                // an early signal.
                mWait.WaitOne(milliseconds, false);
            }
        }

        /// <summary>
        /// Get number of momentary analytical result value
        /// </summary>
        /// <param name="resultNumber"></param>
        /// <param name="resultData"></param>
        /// <param name="resultDataInfo"></param>
        public void GetAnalyticalResultData(int resultNumber, out IRCAnalyticalResultData[] resultData, out IRCAnalyticalResultDataInfo resultDataInfo)
        {
            // resultNumber is only logged and does not change the output.
            Debug.Log(Debug.Level.Verbose, String.Format("resultNumber={0}", resultNumber));
            try
            {
                var index = 0;
                // Names are picked by column position, so they cover positions 0 to 3 of the list
                // returned by GetColumns.
                string[] columnNames = { "Column Holder A", "Column Holder B", "Column Holder C", "Column Holder D" };
                var columns = virgoControlDevice.GetColumns();

                var detectorAmpereMetric = ConfigDataObject.Instrument.Detectors.Find(det => det.Name == "VADetector");
                // Acts as a 0/1 multiplier: a detector named "VADetector" adds two slots to the
                // array below, for cell type and cell state.
                var detectorValue = detectorAmpereMetric != null ? 1 : 0;
                // The array is sized for every column, but columns with no serial number are
                // skipped. Example: 3 MSB devices, 4 columns of which 2 have serials, and a
                // detector give 3+4+2=9 slots, of which 7 are filled and the last 2 stay null.
                var keyValueInterfaces = new IRCKeyValue[configDataObject.Instrument.MsbDevices.Count + columns.Count + detectorValue * 2];

                foreach (var item in configDataObject.Instrument.MsbDevices)
                {
                    // A null description becomes an empty key, so the entry is still added.
                    var key = item.Description ?? "";
                    // Type "800" gives, for example, "Dosino 123; Dosing unit 10 ml"; any other
                    // type gives "Remotebox <serial>".
                    var value = item.Type == "800" ? "Dosino " + item.Serial + "; Dosing unit " + item.Volume + " ml" : "Remotebox " + item.Serial;
                    keyValueInterfaces[index++] = new KeyValueString(key, key, value);
                }

                for (var idx = 0; idx < columns.Count; idx++)
                {
                    if (!string.IsNullOrEmpty(columns[idx].SerialNumber))
                    {
                        // idx still counts skipped columns, so holder C keeps its name even when
                        // holder B has no serial.
                        var key = columnNames[idx];
                        var value = "Type " + columns[idx].Type + "; " + columns[idx].SerialNumber;
                        keyValueInterfaces[index++] = new KeyValueString(key, key, value);
                    }
                }

                if (detectorAmpereMetric != null)
                {
                    var key = "Amp.Detector Cell Type";
                    // The detector's own Index is passed so that the cell type of that specific
                    // detector is read.
                    var value = virgoControlDevice.GetCellType(detectorAmpereMetric.Index);
                    keyValueInterfaces[index++] = new KeyValueString(key, key, value);

                    key = "Amp.Detector Cell State";
                    // The boolean cell state is shown with the driver's on/off response strings.
                    value = virgoControlDevice.GetCellState() ? ResponseValueOn : ResponseValueOff;
                    // index is not incremented here because this is the final entry written.
                    keyValueInterfaces[index] = new KeyValueString(key, key, value);
                }

                // All key/value pairs are wrapped in a single result data item.
                resultData = new IRCAnalyticalResultData[] { new AnalyticalResultData(keyValueInterfaces) };
                resultDataInfo = new AnalyticalResultDataInfo(true);
            }
            catch (Exception ex)
            {
                // Logs the exception and rethrows it with a bare throw, so the original stack
                // trace is kept; on this path the out parameters are never assigned.
                Debug.LogError(Debug.Level.Error, String.Format("{0}", ex));
                throw;
            }
        }
    }
}
