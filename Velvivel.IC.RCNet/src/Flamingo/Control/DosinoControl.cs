/*
 * Runs dosing-unit steps for one device: aspirate, change port, compensate, dose, eject, empty,
 * exchange, fill and prepare. Progress is reported through two events. Most public steps mark the
 * control panel busy, parse the time-program entry parameters, and send driver commands through
 * InstrumentControl.SampleProcessor.ExecuteAction. On success they wait for idle, stop monitoring
 * and mark the panel idle; all but Compensate and EjectToStop then build a log message through
 * LogHelper. The waits rely on shared state: a System.Timers.Timer polls state, volume, cock
 * position and error stacks on a pool thread and writes mLastStatus, which WaitForIdle reads on
 * the step thread. StartMonitor must run before any WaitForIdle, StopMonitor ends polling, and
 * Stop sets the events that release both waits.
 */
namespace Velvivel.IC.RCNet.Flamingo.Control
{
    using Agilent.RapidControl.Types;
    using Velvivel.IC.Control.ErrorResource;
    using Velvivel.IC.Control.Interfaces;
    using Velvivel.IC.Method.Instruments.MSBDevices;
    using Velvivel.IC.RCNet;
    using Velvivel.IC.RCNet.Communication;
    using Velvivel.IC.RCNet.Helper;
    using Velvivel.IC.RCNet.LogHelpers;
    using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Timers;
    using CockMove = Velvivel.IC.OEMInterface.CockMove;
    using DeviceState = Velvivel.IC.Control.Interfaces.DeviceState;
    using Direction = Velvivel.IC.OEMInterface.Direction;
    using OemDeviceState = Velvivel.IC.OEMInterface.DeviceState;
    using OemReturnState = Velvivel.IC.OEMInterface.ReturnState;
    using static Velvivel.IC.Method.FloatExtensions;
    using ReturnState = Velvivel.IC.Control.Interfaces.ReturnState;

    /// <summary>
    /// Runs time-program steps on one dosing device (DeviceId) and polls its state on a timer; the
    /// Dosinos list holds every configured unit and is used for volume polling and for Stop.
    /// </summary>
    internal class DosinoControl : IDisposable
    {
        /// <summary>
        /// Set after a step's device command succeeds; while set, each poll reads and clears the
        /// device error stacks. StopMonitor resets it.
        /// </summary>
        private readonly ManualResetEvent mGetErrors = new ManualResetEvent(false);

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so every poll runs apart
        /// from the step thread. TimerElapsed switches it off at the start of each poll and decides
        /// at the end whether to switch it back on. StartMonitor and StopMonitor set its interval
        /// back to 1 so that a restart polls at once.
        /// </summary>
        private readonly System.Timers.Timer mPollingTimer = new System.Timers.Timer();
        /// <summary>
        /// Set by Stop so Wait and WaitForIdle return at once; each step resets it at its start.
        /// </summary>
        private readonly ManualResetEvent mStop = new ManualResetEvent(false);
        /// <summary>
        /// Set while monitoring is wanted; TimerElapsed re-enables the timer only while this is
        /// set, which ends polling after StopMonitor.
        /// </summary>
        private readonly ManualResetEvent mTimerEnabled = new ManualResetEvent(false);
        /// <summary>
        /// Set by Stop to wake a thread blocked in Wait before its timeout.
        /// </summary>
        private readonly ManualResetEvent mWait = new ManualResetEvent(false);
        /// <summary>
        /// Supplies only DeviceName, which fills the eighth value slot of every log parameter list
        /// built here, including the stop messages from SpStop.
        /// </summary>
        private readonly ConfigurationObject configDataObject;

        /// <summary>
        /// Last cock position that was reported. It starts at 0, and PollDosinoCockPositionState
        /// drops readings of 0 or below anyway, so the first positive reading is always reported.
        /// It is never reset between steps.
        /// </summary>
        private int mLastCurrentPosition;
        /// <summary>
        /// Last piston position that was reported, compared in GetPistonPosition. It is not reset
        /// by StartMonitor or StopMonitor, so a step that leaves the piston where the previous step
        /// left it raises no PistonPosition event.
        /// </summary>
        private int mLastPistonPosition;

        /// <summary>
        /// Last device state read by PollStatus on the timer thread; WaitForIdle spins until it
        /// reads stIdle.
        /// </summary>
        private int mLastStatus = (int)OemDeviceState.StatUndefined;

        /// <summary>
        /// Last volume reading, compared by PollDosinoVolumeState. It starts at 0.0, so a unit that
        /// reads 0 on the first poll raises no Volume event until its reading moves away from 0.
        /// </summary>
        private float mLastVolume;

        private const string ManualControl = "ManualControl";

        /// <summary>
        /// The constructor sets only the driver, the configuration and the timer wiring. Dosinos,
        /// DosinoConfig, InstrumentControl, Index and DeviceId must be assigned through their
        /// properties before any step, poll or Stop, because nearly every method dereferences them.
        /// </summary>
        public DosinoControl(OEMInterface nativeMethods, ConfigurationObject configurationObject)
        {
            this.configDataObject = configurationObject;
            this.NativeMethods = nativeMethods;
            // Polling stays off until StartMonitor, so no driver reads happen before
            // InstrumentControl and the other properties are assigned.
            this.mPollingTimer.Enabled = false;
            // TimerElapsed is the only Elapsed handler. It reads DeviceId and Dosinos on the timer
            // thread while steps may be running on another thread.
            this.mPollingTimer.Elapsed += TimerElapsed;
            // A 1 ms first interval makes the first poll run right after StartMonitor;
            // TimerElapsed then switches to 250 ms.
            this.mPollingTimer.Interval = 1;
        }

        /// <summary>
        /// Each invocation carries one property change: busy or idle status, dosing rate, piston
        /// position, volume or cock position. InstrumentID, DeviceID and Index identify the unit.
        /// </summary>
        public delegate void DosinoStatusChangedHandler(DosinoStatus info);

        /// <summary>
        /// Used for DosinoStateChanged, which carries ERROR states together with a message text.
        /// </summary>
        public delegate void IcStateChangedEventHandler(object sender, IcStateChangedEventArgs e);

        /// <summary>
        /// Raised from the step thread for busy, idle, dosing-rate and piston-position changes, and
        /// from the timer thread for volume and cock-position changes. Subscribers can therefore be
        /// called on either thread, even during the same step.
        /// </summary>
        public event DosinoStatusChangedHandler DosinoStatusChanged;
        /// <summary>
        /// Raised through RaiseInstrumentFailed for a rejected aspirate volume and for each entry
        /// read from the device error stacks while mGetErrors is set.
        /// </summary>
        public event IcStateChangedEventHandler DosinoStateChanged;

        /// <summary>
        /// Null until it is assigned. Stop and both per-device polls iterate it, so a null list
        /// throws there. In TimerElapsed that exception skips the lines that re-enable the timer,
        /// and polling then stays off until the next StartMonitor.
        /// </summary>
        public List<Dosino> Dosinos { get; set; } = null;

        /// <summary>
        /// Passed to every Sp step except SpExchangePosition. It supplies the valve rotation, the
        /// ValveNotOverPort value, the tubing ports and lengths, and the preparation dosing rates.
        /// </summary>
        public Dosino DosinoConfig { get; set; }

        /// <summary>
        /// Its SampleProcessor.ExecuteAction wraps almost every driver call here; only
        /// GetCockPosition calls the driver directly. Its InstrumentID and DeviceID fill the ERROR
        /// events in RaiseInstrumentFailed.
        /// </summary>
        public InstrumentControl InstrumentControl { get; set; }

        /// <summary>
        /// Read only by RaiseInstrumentFailed as the Index of ERROR events. Status events take
        /// their index from the time-program entry instead.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Device number used for all step commands, for state and volume polling, and for the
        /// error-stack reads. Stop uses each configured unit's own DeviceID instead.
        /// </summary>
        public int DeviceId { get; set; }

        private OEMInterface NativeMethods { get; }

        /// <summary>
        /// Moves the valve to the port, then draws the volume in; this is refused when the volume
        /// exceeds what the piston position allows. Exceptions are only logged, so errorCode and
        /// errorMessage can stay unchanged.
        /// </summary>
        public void Aspirate(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                // Busy is reported before parsing, so the panel shows busy even when the command
                // fails; idle is reported only on the success path below.
                this.SetControlPanelStatusBusy(entry);
                // A Stop from an earlier step leaves mStop set. Without this reset, Wait and
                // WaitForIdle would return at once and the step would skip waiting for the device.
                this.mStop.Reset();
                int port;
                float volume, rate;
                string volumeInput;
                // Missing or unparsable parameters leave port, volume and rate at 0. If the rate
                // parses, GetRateValue also raises a DosingRate event for it.
                this.GetAspirateParams(entry, out port, out volume, out rate, out volumeInput);

                // SpAspirate has already started the monitor, so the waits below rely on the timer
                // updating mLastStatus.
                ReturnState stateOfSpAspirate = this.SpAspirate(port, volume, rate, this.DosinoConfig);

                // Stays failed unless SpAspirate returns Ok. That includes the case where the
                // volume check rejected the request before any command was sent.
                ExecutionState executionState = ExecutionState.failed;
                if (stateOfSpAspirate == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.ControlBase_NoError;
                    // From here on, each poll reads the specific and general error stacks and
                    // raises an ERROR event for each entry, until StopMonitor resets the event.
                    this.mGetErrors.Set();
                    // The 500 ms pause gives the device time to leave idle before WaitForIdle
                    // checks, so a stale idle reading does not end the wait early.
                    this.Wait(500);
                    this.WaitForIdle("after SpAspirate");
                    // StopMonitor runs only after idle, or after Stop; otherwise polling would end
                    // while the piston still moves.
                    this.StopMonitor();
                    // Reads the piston position once after the move and reports it only if it
                    // changed.
                    GetPistonPosition(entry);
                    this.SetControlPanelStatusIdle(entry);
                }
                else
                {
                    // A rejected volume also ends here, because SpAspirate returns CommError in
                    // that case, after it has already raised the aspirate-volume ERROR event.
                    errorCode = ELogErrorCodes.ControlBase_AccessDeviceFailed;
                }

                // The parameter list has nine slots; manual runs log the parsed volume in the
                // fourth value slot.
                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                    null,
                    (entry.Index + 1).ToString(),
                    port.ToString(),
                    rate.ToString(CultureInfo.InvariantCulture),
                    volume.ToString(CultureInfo.InvariantCulture),
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    configDataObject.DeviceName,
                    string.Empty);

                // Time-program runs log the volume-selection name and the parsed volume in
                // separate slots, plus whether the entry runs in parallel.
                if (logExecutionType == LogExecutionType.TimeProgram)
                {
                    paramList = LogHelper.Instance.GetParamList(
                        null,
                        (entry.Index + 1).ToString(),
                        port.ToString(),
                        rate.ToString(CultureInfo.InvariantCulture),
                        volumeInput.ToString(CultureInfo.InvariantCulture),
                        volume.ToString(CultureInfo.InvariantCulture),
                        string.Empty,
                        string.Empty,
                        configDataObject.DeviceName,
                        entry.Parallel ? "Yes" : "No");
                }

                // The used-parameter list is always all empty strings.
                IList<IList<string>> usedParamList = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // Runs on both the success and the failure paths. errorMessage is replaced, not
                // appended, and is left unchanged only if something above throws.
                errorMessage = LogHelper.Instance.GetErrorMessage(
                    logExecutionType,
                    logActionType,
                    executionState,
                    paramList,
                    usedParamList);
            }
            catch (Exception ex)
            {
                // Because errorCode and errorMessage are passed by ref, a throw leaves whatever
                // they held before the call or were set to before the throw, for example NoError
                // set just before a failing wait.
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Only turns the valve to the given port; SpChangePort starts the monitor, and the waits
        /// here hold until the device reports idle.
        /// </summary>
        public void ChangePort(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                // Busy is reported first, as in every step; idle follows only when SpChangePort
                // returns Ok.
                this.SetControlPanelStatusBusy(entry);
                this.mStop.Reset();
                int port;
                // Reads only the Port parameter; a missing or unparsable port gives 0, and the
                // valve command is still sent with it.
                GetChangePortParams(entry, out port);
                // SpChangePort sends only DU_Cock and starts the monitor on success without
                // waiting itself, so the Wait and WaitForIdle below are the only waits for this
                // move.
                var spChangePortState = this.SpChangePort(port, this.DosinoConfig);
                var executionState = ExecutionState.failed;
                if (spChangePortState == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.ControlBase_NoError;
                    // From this point each poll also collects device errors until StopMonitor
                    // clears the event.
                    this.mGetErrors.Set();
                    this.Wait(500);
                    this.WaitForIdle("after SpChangePort");
                    this.StopMonitor();
                    this.SetControlPanelStatusIdle(entry);
                }
                else
                {
                    errorCode = ELogErrorCodes.ControlBase_AccessDeviceFailed;
                }

                // Unlike Aspirate, this step builds the same list for manual and time-program runs
                // and always records the Parallel flag in the last slot.
                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                            null,
                            (entry.Index + 1).ToString(),
                            port.ToString(),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            configDataObject.DeviceName,
                            entry.Parallel ? "Yes" : "No");
                IList<IList<string>> usedParamList = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(
                    logExecutionType,
                    logActionType,
                    executionState,
                    paramList,
                    usedParamList);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Runs a zero-volume backward piston step and then sets the valve. There is no errorCode
        /// or log message, so a failure shows only in the debug log.
        /// </summary>
        public void Compensate(TimeProgramEntry entry)
        {
            Debug.Log(1, "start");
            try
            {
                this.SetControlPanelStatusBusy(entry);
                // Clears any earlier Stop so the waits inside SpCompensate and below actually
                // block.
                this.mStop.Reset();
                int port;
                // Only the port is read; the step moves zero volume and then sets the valve to
                // that port.
                GetCompensateParams(entry, out port);
                // SpCompensate already waits for idle after the piston step and starts the
                // monitor. The waits below cover the valve move that SpCompensate sends last.
                var stateOfSpCompensate = this.SpCompensate(port, this.DosinoConfig);
                if (stateOfSpCompensate == ReturnState.Ok)
                {
                    // Error collection starts only after both device commands were accepted, so
                    // errors raised during the piston step are not read until this point.
                    this.mGetErrors.Set();
                    this.Wait(500);
                    this.WaitForIdle("after SpCompensate");
                    this.StopMonitor();
                    this.SetControlPanelStatusIdle(entry);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Disposes the timer first so no poll starts on an event handle that is already disposed.
        /// </summary>
        public void Dispose()
        {
            // Each handle is disposed in turn; a throw from one of them is logged, and the handles
            // after it in this sequence are left undisposed.
            try
            {
                if (this.mPollingTimer != null)
                {
                    // Disposing the System.Timers.Timer stops further Elapsed events from being
                    // scheduled.
                    this.mPollingTimer.Dispose();
                }

                if (this.mTimerEnabled != null)
                {
                    this.mTimerEnabled.Dispose();
                }

                if (this.mGetErrors != null)
                {
                    this.mGetErrors.Dispose();
                }

                if (this.mWait != null)
                {
                    this.mWait.Dispose();
                }

                if (this.mStop != null)
                {
                    this.mStop.Dispose();
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Dispenses the volume through the port at the dosing rate, refilling at the filling rate.
        /// GetDosingParams also raises a DosingRate status event.
        /// </summary>
        public void Dosing(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                // Busy is raised before GetDosingParams, so subscribers see the Status event
                // before the DosingRate event that parsing raises.
                this.SetControlPanelStatusBusy(entry);
                this.mStop.Reset();
                int port;
                float volume, fillRate, dosingRate;
                string volumeInput;
                // Reads Port, Volume, FillingRate, DosingRate and VolumeSelection. Only the dosing
                // rate is reported as an event, and only when it parses; any missing value stays 0
                // or empty.
                this.GetDosingParams(entry, out port, out volume, out fillRate, out dosingRate, out volumeInput);
                // SpDosing turns the valve to the port, waits for idle, then runs DU_MakeStep in
                // reverse on the configured fill port with both rates.
                var spDosingState = this.SpDosing(port, volume, fillRate, dosingRate, this.DosinoConfig);
                ExecutionState executionState = ExecutionState.failed;
                if (spDosingState == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.ControlBase_NoError;
                    this.mGetErrors.Set();
                    this.Wait(500);
                    this.WaitForIdle("after SpDosing");
                    this.StopMonitor();
                    // Reads the piston position after idle, so the reported position is the one
                    // reached after dispensing.
                    GetPistonPosition(entry);
                    this.SetControlPanelStatusIdle(entry);
                }
                else
                {
                    errorCode = ELogErrorCodes.ControlBase_AccessDeviceFailed;
                }

                // Slot order for dosing is index, port, dosing rate, filling rate, volume; the
                // time-program list below shifts the parsed volume one slot right to make room for
                // the volume-selection name.
                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                            null,
                            (entry.Index + 1).ToString(),
                            port.ToString(),
                            dosingRate.ToString(CultureInfo.InvariantCulture),
                            fillRate.ToString(CultureInfo.InvariantCulture),
                            volume.ToString(CultureInfo.InvariantCulture),
                            string.Empty,
                            string.Empty,
                            configDataObject.DeviceName,
                            string.Empty);
                if (logExecutionType == LogExecutionType.TimeProgram)
                {
                    paramList = LogHelper.Instance.GetParamList(
                        null,
                        (entry.Index + 1).ToString(),
                        port.ToString(),
                        dosingRate.ToString(CultureInfo.InvariantCulture),
                        fillRate.ToString(CultureInfo.InvariantCulture),
                        volumeInput.ToString(CultureInfo.InvariantCulture),
                        volume.ToString(CultureInfo.InvariantCulture),
                        string.Empty,
                        configDataObject.DeviceName,
                        entry.Parallel ? "Yes" : "No");
                }

                IList<IList<string>> usedParamList = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(
                    logExecutionType,
                    logActionType,
                    executionState,
                    paramList,
                    usedParamList);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Sets the valve, then drives the piston to position 10000, the same full scale that
        /// CheckAspirateVolume divides by.
        /// </summary>
        public void EjectToEnd(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                this.SetControlPanelStatusBusy(entry);
                // Clears an earlier Stop so this step's waits block until the device reports idle.
                this.mStop.Reset();
                int port;
                float rate;
                // GetRateValue raises a DosingRate event for the parsed rate, even though this
                // step moves the piston by position rather than by dosing volume.
                this.GetEjectToEndParams(entry, out port, out rate);
                // SpEjectToEnd turns the valve, waits for idle, then sends GoPos to position 10000
                // at the given rate.
                ReturnState stateOfSpDosing = this.SpEjectToEnd(port, rate, this.DosinoConfig);
                ExecutionState executionState = ExecutionState.failed;
                if (stateOfSpDosing == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.ControlBase_NoError;
                    this.mGetErrors.Set();
                    this.Wait(500);
                    this.WaitForIdle("after SpEjectToEnd");
                    this.StopMonitor();
                    this.SetControlPanelStatusIdle(entry);
                }
                else
                {
                    errorCode = ELogErrorCodes.ControlBase_AccessDeviceFailed;
                }

                // The same list is used for manual and time-program runs; the Parallel flag is
                // always recorded.
                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                            null,
                            (entry.Index + 1).ToString(),
                            port.ToString(),
                            rate.ToString(CultureInfo.InvariantCulture),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            configDataObject.DeviceName,
                            entry.Parallel ? "Yes" : "No");
                IList<IList<string>> usedParamList = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(
                    logExecutionType,
                    logActionType,
                    executionState,
                    paramList,
                    usedParamList);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Sets the valve, then runs DU_ToEnd. There is no errorCode or log message, so a failure
        /// shows only in the debug log.
        /// </summary>
        public void EjectToStop(TimeProgramEntry entry)
        {
            Debug.Log(1, "start");
            try
            {
                this.SetControlPanelStatusBusy(entry);
                this.mStop.Reset();
                int port;
                float rate;
                // Parses the port and the rate; the rate parse also raises a DosingRate event when
                // it succeeds.
                this.GetEjectToStopParams(entry, out port, out rate);
                // SpEjectToStop turns the valve, waits for idle, then calls DU_ToEnd with the
                // rate; when either command fails nothing is logged beyond the debug output.
                var spEjectToStopState = this.SpEjectToStop(port, rate, this.DosinoConfig);
                if (spEjectToStopState == ReturnState.Ok)
                {
                    this.mGetErrors.Set();
                    this.Wait(500);
                    this.WaitForIdle("after SpEjectToStop");
                    this.StopMonitor();
                    this.SetControlPanelStatusIdle(entry);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Empties using the tubing ports and rates from DosinoConfig; the time program entry is
        /// used only for its index and the Parallel flag.
        /// </summary>
        public void Empty(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                this.SetControlPanelStatusBusy(entry);
                this.mStop.Reset();
                // All ports, tube volumes and rates come from DosinoConfig. No entry parameter is
                // read, so two Empty entries always do the same thing for the same configuration.
                var spEmptyState = this.SpEmpty(this.DosinoConfig);
                ExecutionState executionState = ExecutionState.failed;
                if (spEmptyState == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.ControlBase_NoError;
                    this.mGetErrors.Set();
                    this.Wait(500);
                    this.WaitForIdle("after SpEmpty");
                    this.StopMonitor();
                    this.SetControlPanelStatusIdle(entry);
                }
                else
                {
                    errorCode = ELogErrorCodes.ControlBase_AccessDeviceFailed;
                }

                // Port and rate slots stay empty because this step takes no entry parameters.
                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                            null,
                            (entry.Index + 1).ToString(),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            configDataObject.DeviceName,
                            string.Empty);
                if (logExecutionType == LogExecutionType.TimeProgram)
                {
                    paramList = LogHelper.Instance.GetParamList(
                        null,
                        (entry.Index + 1).ToString(),
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        configDataObject.DeviceName,
                        entry.Parallel ? "Yes" : "No");
                }

                IList<IList<string>> usedParamList = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(
                    logExecutionType,
                    logActionType,
                    executionState,
                    paramList,
                    usedParamList);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// DU_Exchange does not use DosinoConfig and the valve direction is not set here.
        /// </summary>
        public void ExchangePosition(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                this.SetControlPanelStatusBusy(entry);
                this.mStop.Reset();
                int port;
                float rate;
                // The rate parse raises a DosingRate event, as for the eject steps.
                this.GetExchangePositionParams(entry, out port, out rate);
                // DU_Exchange is sent without a valve move first, and SpExchangePosition starts
                // the monitor at once on success. Only the waits below cover the exchange.
                var stateOfSpExchange = this.SpExchangePosition(port, rate);
                ExecutionState executionState = ExecutionState.failed;
                if (stateOfSpExchange == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.ControlBase_NoError;
                    this.mGetErrors.Set();
                    this.Wait(500);
                    this.WaitForIdle("after SpExchangePosition");
                    this.StopMonitor();
                    this.SetControlPanelStatusIdle(entry);
                }
                else
                {
                    errorCode = ELogErrorCodes.ControlBase_AccessDeviceFailed;
                }

                // Parallel is not recorded here, and the list is the same for every execution
                // type.
                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                            null,
                            (entry.Index + 1).ToString(),
                            port.ToString(),
                            rate.ToString(CultureInfo.InvariantCulture),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            configDataObject.DeviceName,
                            string.Empty);
                IList<IList<string>> usedParamList = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(
                    logExecutionType,
                    logActionType,
                    executionState,
                    paramList,
                    usedParamList);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// A missing or unparsable parameter leaves the out value at 0 and only logs, so the step
        /// still runs with port 0 or rate 0.
        /// </summary>
        private static void GetFillParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            // SingleOrDefault throws when the entry holds two parameters named Port. The throw is
            // caught in the calling step, and the device is then never commanded. Name matching is
            // case-sensitive.
            var portParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            // The null-conditional covers a missing parameter; a present parameter whose Value is
            // null still throws when ToString is called.
            if (!int.TryParse(portParameter?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portParameter?.Value);
            }

            // Unlike GetRateValue, this parse raises no DosingRate event, so Fill never reports
            // its rate as a status change.
            var rateParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Rate"));
            // ReplaceDecimalPoint is applied before parsing, so a value written with either
            // decimal separator is read the same way.
            if (!float.TryParse(Misc.ReplaceDecimalPoint(rateParameter?.Value.ToString()), out rateValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", rateParameter?.Value);
            }
        }
        /// <summary>
        /// Turns the valve to the port, waits for idle, then calls DU_Fill with the same port and
        /// rate. Unlike Aspirate and Dosing, it does not read or report the piston position
        /// afterwards.
        /// </summary>
        public void Fill(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                this.SetControlPanelStatusBusy(entry);
                this.mStop.Reset();
                int port;
                float rate;
                // A missing port or rate leaves 0 and only logs; the device is then commanded with
                // that 0.
                GetFillParams(entry, out port, out rate);

                // SpFill starts the monitor and stops it again only when DU_Fill fails; on success
                // the monitor keeps running until StopMonitor below.
                ReturnState stateOfSpFill = this.SpFill(port, rate, this.DosinoConfig);
                ExecutionState executionState = ExecutionState.failed;
                if (stateOfSpFill == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.ControlBase_NoError;
                    this.mGetErrors.Set();
                    this.Wait(500);
                    this.WaitForIdle("after SpFill");
                    this.StopMonitor();
                    this.SetControlPanelStatusIdle(entry);
                }
                else
                {
                    errorCode = ELogErrorCodes.ControlBase_AccessDeviceFailed;
                }

                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                            null,
                            (entry.Index + 1).ToString(),
                            port.ToString(),
                            rate.ToString(CultureInfo.InvariantCulture),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            configDataObject.DeviceName,
                            string.Empty);
                if (logExecutionType == LogExecutionType.TimeProgram)
                {
                    paramList = LogHelper.Instance.GetParamList(
                        null,
                        (entry.Index + 1).ToString(),
                        port.ToString(),
                        rate.ToString(CultureInfo.InvariantCulture),
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        configDataObject.DeviceName,
                        entry.Parallel ? "Yes" : "No");
                }

                IList<IList<string>> usedParamList = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(
                    logExecutionType,
                    logActionType,
                    executionState,
                    paramList,
                    usedParamList);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Prepares the tubing through the fill and the two dosing ports; tube volumes come from
        /// the configured lengths, as in SpEmpty.
        /// </summary>
        public void Prepare(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                this.SetControlPanelStatusBusy(entry);
                this.mStop.Reset();
                // SpPrepare sets the valve to dosing port 1, waits for idle, then sends DU_Prep
                // with the three ports, tube volumes and rates from DosinoConfig.
                var spPrepareState = this.SpPrepare(this.DosinoConfig);
                ExecutionState executionState = ExecutionState.failed;
                if (spPrepareState == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.ControlBase_NoError;
                    this.mGetErrors.Set();
                    this.Wait(500);
                    this.WaitForIdle("after SpPrepare");
                    this.StopMonitor();
                    this.SetControlPanelStatusIdle(entry);
                }
                else
                {
                    errorCode = ELogErrorCodes.ControlBase_AccessDeviceFailed;
                }

                // Port and rate slots stay empty because all values come from the configuration,
                // not from the entry.
                IList<IList<string>> paramList = LogHelper.Instance.GetParamList(
                            null,
                            (entry.Index + 1).ToString(),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            configDataObject.DeviceName,
                            string.Empty);
                if (logExecutionType == LogExecutionType.TimeProgram)
                {
                    paramList = LogHelper.Instance.GetParamList(
                        null,
                        (entry.Index + 1).ToString(),
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        string.Empty,
                        configDataObject.DeviceName,
                        entry.Parallel ? "Yes" : "No");
                }

                IList<IList<string>> usedParamList = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(
                    logExecutionType,
                    logActionType,
                    executionState,
                    paramList,
                    usedParamList);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Sets mLastStatus to stNone so an old idle reading cannot satisfy WaitForIdle before the
        /// first new poll.
        /// </summary>
        public void StartMonitor()
        {
            Debug.Log(1, "start");
            // mTimerEnabled is set before the timer starts, so the first TimerElapsed finds it set
            // and re-arms the timer at 250 ms.
            this.mTimerEnabled.Set();
            this.mLastStatus = (int)OemDeviceState.StatUndefined;
            // A previous poll leaves the interval at 250. Setting 1 here makes the first poll of
            // this run come almost at once.
            this.mPollingTimer.Interval = 1;
            this.mPollingTimer.Enabled = true;
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Returns -1 when SpState throws. SpState itself retries without limit while the driver
        /// returns CommError.
        /// </summary>
        public int Status()
        {
            Debug.Log(1, "start");
            try
            {
                // When it is called from PollStatus on the timer thread, a -1 from the catch below
                // is stored in mLastStatus and never equals idle, so WaitForIdle keeps waiting.
                return this.SpState();
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
            return -1;
        }

        /// <summary>
        /// Resetting mTimerEnabled before disabling the timer stops a poll that is already running
        /// from turning the timer back on.
        /// </summary>
        public void StopMonitor()
        {
            Debug.Log(1, "start");
            // mGetErrors is reset together with mTimerEnabled, so a poll that runs after this call
            // neither re-arms the timer nor reads error stacks.
            this.mTimerEnabled.Reset();
            this.mGetErrors.Reset();
            this.mPollingTimer.Enabled = false;
            this.mPollingTimer.Stop();
            // Leaves the interval ready for an immediate first poll, although StartMonitor sets it
            // again anyway.
            this.mPollingTimer.Interval = 1;
            Debug.Log(1, "end");
        }

        /// <summary>
        /// instrumentID and index are only logged; only deviceID is used for the reading, and -1 is
        /// returned on an exception.
        /// </summary>
        public double Volume(int instrumentID, int deviceID, int index)
        {
            Debug.Log(1, "start");
            try
            {
                // instrumentID is not logged or used; only deviceID reaches the driver.
                Debug.LogFormat(1, "deviceID = {0}, index = {1}", deviceID, index);
                // SpVolume returns 0 when the driver read fails, so -1 comes only from an
                // exception here.
                return this.SpVolume(deviceID);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
            return -1;
        }


        /// <summary>
        /// The entry is not read; the position always comes from DeviceId. A failed driver read
        /// gives 0, and -1 means an exception was thrown.
        /// </summary>
        public int PistonPosition(TimeProgramEntry entry)
        {
            Debug.Log(1, "start");
            try
            {
                // SpGetPistonPosition goes through ExecuteAction, so a failure there gives 0
                // rather than throwing.
                return this.SpGetPistonPosition(this.DeviceId);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
            return -1;
        }

        /// <summary>
        /// Same read for any device number; used by GetPistonPosition with DeviceId.
        /// </summary>
        internal int PistonPosition(int deviceID)
        {
            Debug.Log(1, "start");
            try
            {
                return this.SpGetPistonPosition(deviceID);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
            return -1;
        }

        /// <summary>
        /// Sets mStop and mWait first to release any step waiting in Wait or WaitForIdle, then
        /// stops every configured unit and joins their log messages.
        /// </summary>
        internal void Stop(LogExecutionType logExecutionType, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                // mStop stays set after Stop returns, so any later Wait or WaitForIdle returns at
                // once until the next step resets it.
                this.mStop.Set();
                // mWait releases a thread already blocked in Wait; mStop makes the WaitForIdle
                // loop condition fail on its next check.
                this.mWait.Set();

                // Every configured unit is stopped, not only DeviceId, and each unit adds its own
                // log line.
                foreach (var dosino in this.Dosinos)
                {
                    string logMessage;
                    // The logged port number is one-based: the unit's Index + 1.
                    this.SpStop(dosino.DeviceID, dosino.Index + 1, logExecutionType, out logMessage);
                    // Messages are joined with nothing in between. An exception from one unit
                    // skips the units after it, but the messages gathered so far are kept.
                    errorMessage += logMessage;
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// The available volume is proportional to the piston position out of 10000. For example,
        /// position 5000 with cylinder volume 20 gives 5000*20/10000 = 10, so volumes up to 10
        /// pass.
        /// </summary>
        private static bool CheckAspirateVolume(int cylinderVolume, float volume, int position)
        {
            Debug.Log(1, "start");
            // Both values are cast to float before multiplying, so a large position times a large
            // cylinder volume cannot overflow int. Position 0 gives 0, so only volumes of 0 or
            // less pass.
            float availableVolume = ((float)position * (float)cylinderVolume) / 10000;
            // The comparison is inclusive: with available volume 10, a request of exactly 10 is
            // allowed and 10.0001 is refused.
            var aspirateVolumeIsSmallerAsAvailableVolume = volume <= availableVolume;
            Debug.LogFormat(1, "volume: {0}, allowedVolume: {1}, compare: {2}", volume, availableVolume, aspirateVolumeIsSmallerAsAvailableVolume);
            Debug.Log(1, "end");
            return aspirateVolumeIsSmallerAsAvailableVolume;
        }

        private static void GetChangePortParams(TimeProgramEntry entry, out int portValue)
        {
            // Same port parsing as the other steps: missing gives 0 with a log line, and a
            // duplicate name throws from SingleOrDefault.
            var portParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portParameter?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portParameter?.Value);
            }
        }
        private static void GetCompensateParams(TimeProgramEntry entry, out int portValue)
        {
            // The port is the only parameter; compensation uses fixed volume and rates.
            var portParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portParameter?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portParameter?.Value);
            }
        }

        private void GetEjectToEndParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            // A port that fails to parse stays 0, and the rate is still read below.
            var portParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portParameter?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portParameter?.Value);
            }

            // Also raises a DosingRate event when the rate parses.
            GetRateValue(entry, out rateValue);
        }

        private void RaiseDosingRate(TimeProgramEntry entry, double rate)
        {
            // The rate is stored as double with Type Float. The unit index comes from the entry,
            // not from the Index property.
            var info = new DosinoStatus
            {
                InstrumentID = entry.InstrumentID,
                DeviceID = this.DeviceId,
                Index = entry.Index,
                Property = DosinoPropertyEnum.DosingRate,
                Value = rate,
                Type = ItemValueType.Float
            };

            this.RaiseDosinoStatusChanged(info);
        }

        private void RaiseDosinoStatusChanged(DosinoStatus info)
        {
            // The handler is copied to a local so an unsubscribe on another thread between the
            // null check and the call cannot cause a null call.
            var tempEvent = this.DosinoStatusChanged;
            if (tempEvent == null)
            {
                return;
            }

            // The log prints Property under the label Id.
            Debug.LogFormat(1, "Index: {0}, Id: {1}, Value {2}", info.Index, info.Property, info.Value);
            tempEvent(info);
        }

        /// <summary>
        /// Reports the piston position only when it differs from the last one reported; the first
        /// reading of 0 is never reported because the field starts at 0.
        /// </summary>
        private void GetPistonPosition(TimeProgramEntry entry)
        {
            // Goes through the overload that catches exceptions, so a throw gives -1, which
            // differs from a real position and is reported as a change.
            var pistonPosition = PistonPosition(this.DeviceId);

            // Exact int comparison. A failed read returns 0, and after a nonzero position that 0
            // is reported as a new position.
            if (this.mLastPistonPosition == pistonPosition)
            {
                return;
            }

            this.mLastPistonPosition = pistonPosition;

            DosinoStatus info = new DosinoStatus
            {
                InstrumentID = entry.InstrumentID,
                DeviceID = this.DeviceId,
                Index = entry.Index,
                Property = DosinoPropertyEnum.PistonPosition,
                Value = pistonPosition,
                Type = ItemValueType.Integer
            };

            this.RaiseDosinoStatusChanged(info);
        }

        private void GetRateValue(TimeProgramEntry entry, out float rateValue)
        {
            // Shared by Aspirate, EjectToEnd, EjectToStop and ExchangePosition. Each of them
            // therefore reports its rate through the DosingRate property, whatever the rate
            // controls.
            var rateParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Rate"));
            // A parse failure returns before the DosingRate event, so only rates that parse are
            // reported.
            if (!float.TryParse(Misc.ReplaceDecimalPoint(rateParameter?.Value.ToString()), out rateValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", rateParameter?.Value);
                return;
            }

            // Called only after a successful parse, so rateValue is the parsed value reported
            // here.
            this.RaiseDosingRate(entry, rateValue);
        }

        private void GetEjectToStopParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            // Port and rate are parsed separately, so one can fail while the other succeeds.
            var portParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portParameter?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portParameter?.Value);
            }

            this.GetRateValue(entry, out rateValue);
        }

        /// <summary>
        /// Uses the default text when no localized description is found; returns empty when the
        /// lookup throws.
        /// </summary>
        private static string GetErrorDescription(string errorCode)
        {
            // Starts empty, so a throw inside the lookup leaves the description empty and the
            // error message shows only the raw code in parentheses.
            string errorDescription = string.Empty;
            try
            {
                string errorDescriptionDefaultValue;
                errorDescription = CMain.GetErrorDescription(errorCode, out errorDescriptionDefaultValue);
                // A null or empty localized text falls back to the default text returned through
                // the out value, which may itself be empty.
                if (string.IsNullOrEmpty(errorDescription))
                {
                    errorDescription = errorDescriptionDefaultValue;
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            return errorDescription;
        }

        private void GetExchangePositionParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            // Same port and rate parsing as the eject steps; a failed port parse still lets the
            // rate parse run.
            var portParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portParameter?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portParameter?.Value);
            }

            this.GetRateValue(entry, out rateValue);
        }

        /// <summary>
        /// Maps the configured direction to the driver's CockMove; any other value gives
        /// CockMove.Auto.
        /// </summary>
        private static CockMove GetSpValveRotation(Dosino dosinoParams)
        {
            // Starts at Auto, so an enum value not listed in the switch gives the shortest-way
            // movement.
            CockMove dosinoRotaion = CockMove.Auto;

            switch (dosinoParams.ValveRotatingDirection)
            {
                case Velvivel.IC.Method.Instruments.MSBDevices.CockMove.ClockWise:
                    // Clockwise maps to Ascending and counterclockwise to Descending in the
                    // driver's terms.
                    dosinoRotaion = CockMove.Ascending;
                    break;

                case Velvivel.IC.Method.Instruments.MSBDevices.CockMove.CounterClockWise:
                    dosinoRotaion = CockMove.Descending;
                    break;

                case Velvivel.IC.Method.Instruments.MSBDevices.CockMove.ShortestWay:
                    dosinoRotaion = CockMove.Auto;
                    break;
            }

            return dosinoRotaion;
        }

        /// <summary>
        /// Volume of a tube with radius 0.1 times length, times 1000. For example, length 100 gives
        /// pi*0.01*100*1000 ≈ 3141.6.
        /// </summary>
        private static float GetTubeVolumeMicroLiter(float length)
        {
            // Math.Pow(0.1, 2) is 0.01, so the result is length times about 31.416. A length of 0
            // gives 0, and a negative length gives a negative volume that is passed on unchanged.
            return ((float)Math.PI * (float)Math.Pow((1f / 10), 2) * length) * 1000;
        }

        private void GetAspirateParams(TimeProgramEntry entry, out int portValue, out float volumeValue, out float rateValue, out string volumeInputValue)
        {
            // Aspirate reads four parameters: Port, Volume, Rate and VolumeSelection. Each missing
            // one leaves its default and only logs.
            var portParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portParameter?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portParameter?.Value);
            }

            var volumeParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));
            // Volume is parsed after ReplaceDecimalPoint like the rates, so the same text gives
            // the same value whichever decimal separator it uses.
            if (!float.TryParse(Misc.ReplaceDecimalPoint(volumeParameter?.Value.ToString()), out volumeValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", volumeParameter?.Value);
            }

            // The rate parse raises a DosingRate event as a side effect.
            this.GetRateValue(entry, out rateValue);

            var volumeSelectionParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));
            int ttDosinoVolumeInput;
            // VolumeSelection is an integer code; a missing or non-numeric value gives an empty
            // name in the time-program log.
            if (!int.TryParse(volumeSelectionParameter?.Value.ToString(), out ttDosinoVolumeInput))
            {
                volumeInputValue = string.Empty;
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", volumeSelectionParameter?.Value);
            }
            else
            {
                // The number is turned into a TTDosinoVolumeInput name. Enum.Parse accepts numbers
                // that are not defined, and then the name is only the number as text.
                volumeInputValue = ((TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), ttDosinoVolumeInput.ToString())).ToString();
            }
        }

        private void GetDosingParams(TimeProgramEntry entry, out int portValue, out float volumeValue,
                                               out float fillingRateValue, out float dosingRateValue, out string volumeInputValue)
        {
            // Dosing reads five parameters: Port, Volume, FillingRate, DosingRate and
            // VolumeSelection.
            var portParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portParameter?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portParameter?.Value);
            }

            var volumeParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));
            if (!float.TryParse(Misc.ReplaceDecimalPoint(volumeParameter?.Value.ToString()), out volumeValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", volumeParameter?.Value);
            }

            var fillingRateParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("FillingRate"));
            // FillingRate is parsed but never reported as an event; only the dosing rate is.
            if (!float.TryParse(Misc.ReplaceDecimalPoint(fillingRateParameter?.Value.ToString()), out fillingRateValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", fillingRateParameter?.Value);
            }

            var dosingRateParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("DosingRate"));
            if (!float.TryParse(Misc.ReplaceDecimalPoint(dosingRateParameter?.Value.ToString()), out dosingRateValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", dosingRateParameter?.Value);
            }
            else
            {
                // The event carries the parsed dosing rate; a failed parse raises nothing and
                // leaves the rate at 0.
                this.RaiseDosingRate(entry, dosingRateValue);
            }

            var volumeSelectionParameter = entry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));
            int ttDosinoVolumeInput;
            if (!int.TryParse(volumeSelectionParameter?.Value.ToString(), out ttDosinoVolumeInput))
            {
                volumeInputValue = string.Empty;
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", volumeSelectionParameter?.Value);
            }
            else
            {
                // Turns the numeric selection into an enum name for the log; an undefined number
                // stays its digits as text.
                volumeInputValue = ((TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), ttDosinoVolumeInput.ToString())).ToString();
            }
        }

        /// <summary>
        /// Compares serial numbers exactly; returns null when none matches.
        /// </summary>
        private Dosino GetDosinoParams(string serial)
        {
            foreach (var dosino in this.Dosinos)
            {
                if (dosino.SerialNumber.Equals(serial))
                {
                    return dosino;
                }
            }

            return null;
        }
        /// <summary>
        /// Clears the error stack only while errors are being collected, meaning mGetErrors is set.
        /// </summary>
        private void ClearErrors()
        {
            // The id is copied to a local before the lambda so the cleared stack belongs to the
            // device this poll read, even if DeviceId changes.
            var deviceID = this.DeviceId;
            string actionDescription;

            // WaitOne(0) only tests the event without blocking.
            if (this.mGetErrors.WaitOne(0) &&
                !this.InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    Debug.LogFormat(1, $"{nameof(this.NativeMethods.ClearErrorStack)}({nameof(this.DeviceId)}={deviceID})");
                    // ExecuteAction returns false when it did not run the action; that case is
                    // only logged and polling goes on.
                    this.NativeMethods.ClearErrorStack(deviceID);
                }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }
        }

        /// <summary>
        /// Reads the specific errors, then the general errors, then clears the stack so the next
        /// poll does not report them again.
        /// </summary>
        private void GetErrors()
        {
            // Captured once so both reads and the clear below address the same device.
            var deviceID = this.DeviceId;

            if (this.mGetErrors.WaitOne(0))
            {
                // Specific errors are read and reported before general errors, so their ERROR
                // events arrive first in each poll.
                this.SpUpdateSpecificErrors(deviceID);
                this.SpUpdateGeneralErrors(deviceID);
                string actionDescription;
                // Clearing follows directly after reading, so entries read in this poll are not
                // reported again by later polls.
                if (!this.InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    Debug.LogFormat(1, $"{nameof(this.NativeMethods.ClearErrorStack)}({nameof(this.DeviceId)}={deviceID})");
                    this.NativeMethods.ClearErrorStack(deviceID);
                }, out actionDescription))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                }
            }
        }

        /// <summary>
        /// Only the unit with this deviceID is read. An event is raised only when the volume
        /// changed exactly since the last reading.
        /// </summary>
        private void PollDosinoVolumeState(int deviceID)
        {
            Debug.Log(1, "start");
            foreach (var dosino in this.Dosinos)
            {
                // Units with another DeviceID are skipped, so normally at most one unit per poll
                // is read and reported.
                if (dosino.DeviceID != deviceID)
                {
                    continue;
                }

                // Volume gives 0 when the read fails and -1 on an exception. Both count as changes
                // against a nonzero last volume and are reported.
                var volume = (float)this.Volume(dosino.InstrumentID, dosino.DeviceID, dosino.Index);
                // A tolerance of 0 makes this check only write a debug line; the event decision is
                // the check below.
                if (!volume.AlmostEquals(this.mLastVolume, 0.0f))
                {
                    Debug.Log(1, "Changed");
                }

                // Any nonzero difference triggers the event. For example, last 1.25 and new 1.2501
                // differ by about 0.0001, so a Volume event is raised and 1.2501 is stored.
                if (Math.Abs(mLastVolume - volume) > 0.0f)
                {
                    mLastVolume = volume;

                    var info = new DosinoStatus
                    {
                        InstrumentID = dosino.InstrumentID,
                        DeviceID = dosino.DeviceID,
                        Index = dosino.Index,
                        Property = DosinoPropertyEnum.Volume,
                        Value = volume,
                        Type = ItemValueType.Float
                    };

                    this.RaiseDosinoStatusChanged(info);
                }
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Positions 0 or below and repeated positions raise no event. GetCockPosition returns 0
        /// for values above 4, so such readings are dropped too.
        /// </summary>
        private void PollDosinoCockPositionState(int deviceID)
        {
            Debug.Log(1, "start");
            foreach (var dosino in this.Dosinos)
            {
                // Only the unit matching this device is read, like the volume poll.
                if (dosino.DeviceID != deviceID)
                {
                    continue;
                }

                // CockPosition returns -1 on an exception and 0 for readings above 4; both are
                // dropped by the check below.
                var currentPosition = this.CockPosition(dosino.InstrumentID, dosino.DeviceID, dosino.Index);
                // Only positive, changed positions are reported. For example, after 2 a reading of
                // 2 is skipped, a reading of 3 is reported, and 0 is skipped without replacing 2.
                if (currentPosition <= 0 ||
                    this.mLastCurrentPosition == currentPosition)
                {
                    continue;
                }

                // Stored before raising, so a repeated reading on the next poll is skipped even if
                // a handler throws.
                this.mLastCurrentPosition = currentPosition;

                var info = new DosinoStatus
                {
                    InstrumentID = dosino.InstrumentID,
                    DeviceID = dosino.DeviceID,
                    Index = dosino.Index,
                    Property = DosinoPropertyEnum.CockPosition,
                    Value = currentPosition,
                    Type = ItemValueType.Integer
                };

                this.RaiseDosinoStatusChanged(info);
            }

            Debug.Log(1, "end");
        }

        private void PollStatus()
        {
            Debug.Log(1, "start");
            // May block inside SpState while the driver keeps returning CommError, which also
            // delays the rest of this poll.
            var status = this.Status();
            Debug.Log(1, "update lastStatus");
            // The write is seen by WaitForIdle on the step thread; a -1 or undefined state keeps
            // that loop running.
            this.mLastStatus = status;
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Shares mLastVolume across all units, so with more than one unit each reading is compared
        /// with the previous unit's volume.
        /// </summary>
        private void PollVolume()
        {
            Debug.Log(1, "start");
            foreach (var disino in this.Dosinos)
            {
                var volume = (float) this.Volume(disino.InstrumentID, disino.DeviceID, disino.Index);
                if (!volume.AlmostEquals(this.mLastVolume, 0.0f))
                {
                    Debug.Log(1, "Changed");
                    var info = new DosinoStatus
                    {
                        InstrumentID = disino.InstrumentID,
                        DeviceID = disino.DeviceID,
                        Index = disino.Index,
                        Property = DosinoPropertyEnum.Volume,
                        Value = volume,
                        Type = ItemValueType.Float
                    };

                    this.RaiseDosinoStatusChanged(info);
                }

                this.mLastVolume = volume;
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// The volume is shown with four decimals, for example 1.5 becomes "1.5000".
        /// </summary>
        private void RaiseAspirateVolumeError(float volume)
        {
            // The volume is formatted with the current culture, so the decimal separator follows
            // the system settings.
            RaiseInstrumentFailed(String.Format("Cannot aspirate {0:F4} ml, please correct the volume.", volume));
        }

        /// <summary>
        /// The instrument and device IDs come from InstrumentControl, but the index comes from this
        /// control.
        /// </summary>
        private void RaiseInstrumentFailed(string msg)
        {
            // State is always ERROR; Info carries the full message text.
            this.RaiseStateChanged(
                new IcStateChangedEventArgs
                {
                    State = DeviceState.ERROR,
                    InstrumentId = InstrumentControl.InstrumentID,
                    DeviceId = InstrumentControl.DeviceID,
                    Index = Index,
                    Info = msg
                });
        }
        private void RaiseStateChanged(IcStateChangedEventArgs info)
        {
            // Copied to a local for the same reason as in RaiseDosinoStatusChanged; with no
            // subscriber the error is dropped after only the debug log.
            var tempEvent = this.DosinoStateChanged;
            if (tempEvent == null)
            {
                return;
            }

            Debug.LogFormat(1, "DeviceId: {0}, State: {1}", info.DeviceId, info.State);
            // The sender is this control, so handlers can tell which unit raised the error.
            tempEvent(this, info);
        }

        private void SetControlPanelStatusBusy(TimeProgramEntry entry)
        {
            // Uses DeviceId from this control but InstrumentID and Index from the entry.
            var info = new DosinoStatus
            {
                InstrumentID = entry.InstrumentID,
                DeviceID = this.DeviceId,
                Index = entry.Index,
                Property = DosinoPropertyEnum.Status,
                Value = (int)DeviceState.DOS_STAT_BUSY,
                Type = ItemValueType.Integer
            };

            this.RaiseDosinoStatusChanged(info);
        }

        private void SetControlPanelStatusIdle(TimeProgramEntry entry)
        {
            // Raised only after a successful step, once WaitForIdle has returned and the monitor
            // has stopped.
            var info = new DosinoStatus
            {
                InstrumentID = entry.InstrumentID,
                DeviceID = this.DeviceId,
                Index = entry.Index,
                Property = DosinoPropertyEnum.Status,
                Value = (int)DeviceState.DOS_STAT_IDLE,
                Type = ItemValueType.Integer
            };

            this.RaiseDosinoStatusChanged(info);
        }

        /// <summary>
        /// If the volume check fails, no device command is sent and CommError is
        /// returned, so the caller records an access failure.
        /// </summary>
        private ReturnState SpAspirate(int port, float volume, float rate, Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, volume: {1}, rate: {2}", port, volume, rate);
            // Starts at CommError, so every path that sends no successful command returns a
            // failure to the caller.
            var result = OemReturnState.CommError;
            // Reads the piston position and cylinder volume from the device before anything moves;
            // either read failing gives 0, which refuses any positive volume.
            if (this.SpCheckAspirateVolume(volume))
            {
                var rot = GetSpValveRotation(dosinoParams);
                string actionDescription;
                // If ExecuteAction fails, the lambda does not run and result stays
                // CommError, which is handled as a failure.
                if (!this.InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    Debug.LogFormat(1, $"{nameof(OEMInterface.DU_Cock)}({nameof(this.DeviceId)}={this.DeviceId}, {nameof(port)}={port}, {nameof(rot)}={rot}, {nameof(dosinoParams.ValveNotOverPort)}={(int)dosinoParams.ValveNotOverPort})");
                    // The valve move uses the configured rotation and ValveNotOverPort value.
                    result = this.NativeMethods.DU_Cock(this.DeviceId, port, rot, (int)dosinoParams.ValveNotOverPort);
                }, out actionDescription))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                }

                if (result != OemReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Cock), result);
                }
                else
                {
                    // The monitor must run before WaitForIdle, because only the timer updates
                    // mLastStatus.
                    this.StartMonitor();
                    // The 500 ms pause lets the valve leave idle before WaitForIdle checks; a Stop
                    // makes both return at once.
                    this.Wait(500);
                    this.WaitForIdle("after DU_Cock");
                    if (!this.InstrumentControl.SampleProcessor.ExecuteAction(() =>
                    {
                        Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_MakeStep)}({nameof(this.DeviceId)}={this.DeviceId}, Port={(int)dosinoParams.TubingFillPort.Port}, {nameof(volume)}={volume}, Forward={Direction.Forward}, dosingRate={0.1f}, fillingRate{rate})");
                        // The aspirate moves the piston forward at a fixed dosing rate of 0.1, and
                        // the given rate is passed as the filling rate.
                        result = this.NativeMethods.DU_MakeStep(this.DeviceId, port, volume, Direction.Forward, 0.1f, rate);
                    }, out actionDescription))
                    {
                        Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                    }

                    if (result != OemReturnState.Ok)
                    {
                        Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_MakeStep), result);
                        // The monitor is stopped only when the second command fails; when it
                        // succeeds, the caller stops it after idle.
                        this.StopMonitor();
                    }
                }
            }
            else
            {
                // No command is sent; the caller receives CommError after this ERROR event has
                // been raised.
                this.RaiseAspirateVolumeError(volume);
            }

            Debug.Log(1, "end");
            // The driver result is cast to the control-side ReturnState by numeric value; callers
            // compare it with ReturnState.Ok.
            return (ReturnState)result;
        }

        private ReturnState SpChangePort(int port, Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}", port);
            // Rotation is computed before the command so the lambda only captures values.
            var spValveRotation = GetSpValveRotation(dosinoParams);
            var result = OemReturnState.CommError;
            string actionDescription;
            if (!this.InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_Cock)}({nameof(this.DeviceId)}={this.DeviceId}, {nameof(port)}={port}, rot={spValveRotation}, {nameof(dosinoParams.ValveNotOverPort)}={(int)dosinoParams.ValveNotOverPort})");
                // One valve command only; the caller performs the waits for this move.
                result = this.NativeMethods.DU_Cock(this.DeviceId, port, spValveRotation, (int)dosinoParams.ValveNotOverPort);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            if (result != OemReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Cock), result);
            }
            else
            {
                // Started only on success, so a failed valve command leaves the timer off and the
                // caller skips WaitForIdle.
                this.StartMonitor();
            }

            Debug.Log(1, "end");
            return (ReturnState)result;
        }

        private bool SpCheckAspirateVolume(float volume)
        {
            Debug.Log(1, "start");
            // Two separate driver reads follow; a failure in either one returns 0 and only logs.
            var position = this.SpGetPistonPosition(this.DeviceId);
            Debug.LogFormat(1, "position: {0}", position);
            // With cylinder volume 20 and position 2500, the available volume is 20*2500/10000 =
            // 5, so 5 passes and 5.5 is refused.
            var checkAspirateVolumeResult = CheckAspirateVolume(this.SpGetCylVolume(this.DeviceId), volume, position);
            Debug.Log(1, "end");
            return checkAspirateVolumeResult;
        }

        private ReturnState SpCompensate(int port, Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            // Starts at CommError, so if ExecuteAction does not run the lambda, the step is a
            // failure and no monitor starts.
            OemReturnState result = OemReturnState.CommError;

            string actionDescription;
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                // Moves zero volume backward with both rates at 0.1, then turns the valve after
                // idle.
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_MakeStep)}({nameof(this.DeviceId)}={this.DeviceId}, Port={port}, volume={0.0f}, Forward={Direction.Reverse}, dosingRate={0.1f}, fillingRate{0.1f})");
                // Zero volume backward with both rates fixed at 0.1, using the same port as the
                // valve move that follows.
                result = this.NativeMethods.DU_MakeStep(this.DeviceId, port, 0.0f, Direction.Reverse, 0.1f, 0.1f);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            if (result != OemReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_MakeStep), result);
            }
            else
            {
                // Monitoring starts after the piston step so WaitForIdle can see it finish before
                // the valve moves.
                this.StartMonitor();
                this.Wait(500);
                this.WaitForIdle("after DU_MakeStep");

                var rot = GetSpValveRotation(dosinoParams);
                if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_Cock)}({nameof(this.DeviceId)}={this.DeviceId}, {nameof(port)}={port}, {nameof(rot)}={rot}, {nameof(dosinoParams.ValveNotOverPort)}={(int)dosinoParams.ValveNotOverPort})");
                    // The valve move follows the piston step; on success the monitor keeps running
                    // for the caller's waits.
                    result = this.NativeMethods.DU_Cock(this.DeviceId, port, rot, (int)dosinoParams.ValveNotOverPort);
                }, out actionDescription))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                }

                if (result != OemReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Cock), result);
                    // Stops polling when the second command fails, so the caller does not wait for
                    // a move that never started.
                    this.StopMonitor();
                }
            }

            Debug.Log(1, "end");
            return (ReturnState)result;
        }

        private ReturnState SpDosing(int port, float volume, float fillingRate, float dosingRate, Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, volume: {1}, fillingRate: {2}, dosingRate: {3}", port, volume, fillingRate, dosingRate);
            OemReturnState result = OemReturnState.CommError;

            // Rotation is computed once and used for the valve move that comes first.
            var rot = GetSpValveRotation(dosinoParams);
            string actionDescription;
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_Cock)}({nameof(this.DeviceId)}={this.DeviceId}, {nameof(port)}={port}, {nameof(rot)}={rot}, {nameof(dosinoParams.ValveNotOverPort)}={(int)dosinoParams.ValveNotOverPort})");
                // The valve is turned to the port parameter before dispensing.
                result = this.NativeMethods.DU_Cock(this.DeviceId, port, rot, (int)dosinoParams.ValveNotOverPort);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            if (result != OemReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Cock), result);
            }
            else
            {
                // Started only after the valve command succeeds, so WaitForIdle below can see the
                // move end.
                this.StartMonitor();
                this.Wait(500);
                this.WaitForIdle("after DU_Cock (in SpDosing)");

                if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    // The step uses the configured fill port, not the port parameter, which was
                    // only used to set the valve.
                    var aspirate = (int)dosinoParams.TubingFillPort.Port;
                    Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_MakeStep)}({nameof(this.DeviceId)}={this.DeviceId}, Port={aspirate}, {nameof(volume)}={volume}, Forward={Direction.Reverse}, {nameof(dosingRate)}={dosingRate}, {nameof(fillingRate)}{fillingRate})");
                    // Reverse direction with both rates from the entry; volume 0 still sends the
                    // command.
                    result = this.NativeMethods.DU_MakeStep(this.DeviceId, aspirate, volume, Direction.Reverse, dosingRate, fillingRate);
                }, out actionDescription))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                }

                if (result != OemReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_MakeStep), result);
                    // The caller sees the non-Ok result and skips its own waits, so stopping here
                    // ends polling for the failed step.
                    this.StopMonitor();
                }
            }

            Debug.Log(1, "end");
            return (ReturnState)result;
        }

        private ReturnState SpEjectToEnd(int port, float rate, Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, rate: {1}", port, rate);
            // Same valve preparation as the other two-stage steps: valve first, then the piston
            // command after idle.
            var rot = GetSpValveRotation(dosinoParams);
            OemReturnState result = OemReturnState.CommError;

            string actionDescription;
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_Cock)}({nameof(this.DeviceId)}={this.DeviceId}, {nameof(port)}={port}, {nameof(rot)}={rot}, {nameof(dosinoParams.ValveNotOverPort)}={(int)dosinoParams.ValveNotOverPort})");
                // A failed valve command returns here with the monitor never started.
                result = this.NativeMethods.DU_Cock(this.DeviceId, port, rot, (int)dosinoParams.ValveNotOverPort);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            if (result != OemReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Cock), result);
            }
            else
            {
                // Monitoring covers both the valve move and the GoPos that follows.
                this.StartMonitor();
                this.Wait(500);
                this.WaitForIdle("after DU_Cock (in SpEjectToEnd)");

                if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    Debug.LogFormat(1, $"{nameof(this.NativeMethods.GoPos)}({nameof(this.DeviceId)}={this.DeviceId}, position={10000}, {nameof(rate)}={rate})");
                    // 10000 is the full-scale piston position, the same scale CheckAspirateVolume
                    // uses.
                    result = this.NativeMethods.GoPos(this.DeviceId, 10000, rate);
                }, out actionDescription))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                }

                if (result != OemReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.GoPos), result);
                    // Ends polling when GoPos fails, since the caller then skips its waits and
                    // StopMonitor.
                    this.StopMonitor();
                }
            }

            Debug.Log(1, "end");
            return (ReturnState)result;
        }

        private ReturnState SpEjectToStop(int port, float rate, Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, rate: {1}", port, rate);
            // Rotation applies only to the valve command; DU_ToEnd takes just the device and the
            // rate.
            var rot = GetSpValveRotation(dosinoParams);
            var result = OemReturnState.CommError;

            string actionDescription;
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_Cock)}({nameof(this.DeviceId)}={this.DeviceId}, {nameof(port)}={port}, {nameof(rot)}={rot}, {nameof(dosinoParams.ValveNotOverPort)}={(int) dosinoParams.ValveNotOverPort})");
                result = this.NativeMethods.DU_Cock(this.DeviceId, port, rot, (int)dosinoParams.ValveNotOverPort);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            if (result != OemReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Cock), result);
            }
            else
            {
                // Started once for both commands; the caller stops it after the final idle.
                this.StartMonitor();
                this.Wait(500);
                this.WaitForIdle("after DU_Cock (in SpEjectToStop)");

                if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_Cock)}({nameof(this.DeviceId)}={this.DeviceId}, rate={rate})");
                    // The end position is left to the driver; unlike SpEjectToEnd, no position is
                    // passed.
                    result = this.NativeMethods.DU_ToEnd(this.DeviceId, rate);
                }, out actionDescription))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                }

                if (result != OemReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_ToEnd), result);
                    // Stops polling on failure because the caller skips its own StopMonitor in
                    // that case.
                    this.StopMonitor();
                }
            }

            Debug.Log(1, "end");
            return (ReturnState)result;
        }

        private ReturnState SpEmpty(Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            // The in, out and spec values come from the fill port and dosing ports 1 and 2; each
            // volume comes from the tube length. For example, length 50 gives about 1570.8.
            var inPort = (int)dosinoParams.TubingFillPort.Port;
            var inVol = GetTubeVolumeMicroLiter(dosinoParams.TubingFillPort.Length);
            var inRate = dosinoParams.PrepDosingRateFillPort;
            var outPort = (int)dosinoParams.TubingDosingPort1.Port;
            var outVol = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort1.Length);
            var outRate = dosinoParams.PrepDosingRateDosingPort1;
            var specPort = (int)dosinoParams.TubingDosingPort2.Port;
            var specVol = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort2.Length);
            var specRate = dosinoParams.PrepDosingRateDosingPort2;
            Debug.LogFormat(1, "inPort: {0}, inVolume: {1}, inRate: {2}", inPort, inVol, inRate);
            Debug.LogFormat(1, "outPort: {0}, outVolume: {1}, outRate: {2}", outPort, outVol, outRate);
            Debug.LogFormat(1, "specPort: {0}, specVolume: {1}, specRate: {2}", specPort, specVol, specRate);
            // Starts at CommError so a skipped ExecuteAction counts as a failure.
            var result = OemReturnState.CommError;
            // The same rotation is used for the first valve move; DU_Empty then takes no rotation.
            var rot = GetSpValveRotation(dosinoParams);

            string actionDescription;
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_Cock)}({nameof(this.DeviceId)}={this.DeviceId}, port={outPort}, {nameof(rot)}={rot}, {nameof(dosinoParams.ValveNotOverPort)}={(int)dosinoParams.ValveNotOverPort})");
                // The valve is first set to dosing port 1 before the empty sequence begins.
                result = this.NativeMethods.DU_Cock(this.DeviceId, outPort, rot, (int)dosinoParams.ValveNotOverPort);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            if (result != OemReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Cock), result);
            }
            else
            {
                // Polling starts after the valve command so both the valve move and the empty
                // sequence are watched.
                this.StartMonitor();
                this.Wait(500);
                this.WaitForIdle("after DU_Cock (in SpEmpty)");

                if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_Cock)}({nameof(this.DeviceId)}={this.DeviceId}, {nameof(inPort)}={inPort}, {nameof(inVol)}={inVol}, {nameof(inRate)}={inRate}, {nameof(outPort)}={outPort}, {nameof(outVol)}={outVol}, {nameof(outRate)}={outRate}, {nameof(specPort)}={specPort}, {nameof(specVol)}={specVol}, {nameof(specRate)}={specRate})");
                    // All nine port, volume and rate values go to the driver in one call; the
                    // device runs the empty sequence itself.
                    result = this.NativeMethods.DU_Empty(this.DeviceId, inPort, inVol, inRate, outPort, outVol, outRate, specPort, specVol, specRate);
                }, out actionDescription))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                }

                if (result != OemReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Empty), result);
                    // Ends polling for a failed empty sequence, since the caller skips its waits
                    // when the result is not Ok.
                    this.StopMonitor();
                }
            }

            Debug.Log(1, "end");
            return (ReturnState)result;
        }

        private ReturnState SpExchangePosition(int port, float rate)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, rate: {1}", port, rate);
            // Starts at CommError so a skipped ExecuteAction is reported as an access failure.
            var result = OemReturnState.CommError;

            string actionDescription;
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"DUExchange({nameof(this.DeviceId)}={this.DeviceId}, {nameof(port)}={port}, {nameof(rate)}={rate})");
                // Neither rotation nor ValveNotOverPort is passed; only the port and the rate
                // reach the driver.
                result = this.NativeMethods.DU_Exchange(this.DeviceId, port, rate);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            if (result != OemReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Exchange), result);
            }
            else
            {
                // Monitoring begins at once, and the caller's Wait and WaitForIdle cover the whole
                // exchange.
                this.StartMonitor();
            }

            Debug.Log(1, "end");
            return (ReturnState)result;
        }

        private ReturnState SpFill(int port, float rate, Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, rate: {1}", port, rate);
            var result = OemReturnState.CommError;

            // Rotation is used for the valve move that comes before DU_Fill.
            var rot = GetSpValveRotation(dosinoParams);
            string actionDescription;
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_Cock)}({nameof(this.DeviceId)}={this.DeviceId}, {nameof(port)}={port}, {nameof(rot)}={rot}, {nameof(dosinoParams.ValveNotOverPort)}={(int)dosinoParams.ValveNotOverPort})");
                // The valve turns to the same port that DU_Fill then uses.
                result = this.NativeMethods.DU_Cock(this.DeviceId, port, rot, (int)dosinoParams.ValveNotOverPort);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            if (result != OemReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Cock), result);
            }
            else
            {
                // Polling starts after the valve command succeeds and runs through the fill.
                this.StartMonitor();
                this.Wait(500);
                this.WaitForIdle("after DU_Cock (in SpFill)");

                if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_Fill)}({nameof(this.DeviceId)}={this.DeviceId}, {nameof(port)}={port}, {nameof(rate)}={rate})");
                    // Fill takes only the port and the rate; the volume is left to the driver.
                    result = this.NativeMethods.DU_Fill(this.DeviceId, port, rate);
                }, out actionDescription))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                }

                if (result != OemReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Fill), result);
                    // Ends polling because the caller skips StopMonitor when the result is not Ok.
                    this.StopMonitor();
                }
            }

            Debug.Log(1, "end");
            return (ReturnState)result;
        }

        private int SpGetCylVolume(int device)
        {
            Debug.Log(1, "start");
            // The volume stays 0 when the read fails, which makes CheckAspirateVolume allow only
            // volumes of 0 or less.
            var vol = 0;
            Debug.LogFormat(1, "device: {0}", device);
            var result = OemReturnState.CommError;

            string actionDescription;
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.GetCylVolume)}({nameof(this.DeviceId)}={this.DeviceId})");
                // The value is written through ref inside the lambda, so it stays 0 when
                // ExecuteAction does not run the action.
                result = this.NativeMethods.GetCylVolume(device, ref vol);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            if (result != OemReturnState.Ok)
            {
                // Only logged; the 0 from a failed read is still returned and used by the volume
                // check.
                Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(OEMInterface.GetCylVolume), device, result);
            }

            Debug.Log(1, "end");
            return vol;
        }

        private int SpGetPistonPosition(int deviceID)
        {
            Debug.Log(1, "start");
            var result = OemReturnState.CommError;
            // The position stays 0 when the read fails; callers cannot tell this apart from a real
            // 0.
            int position = 0;
            string actionDescription;
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.PistonPos)}({nameof(this.DeviceId)}={this.DeviceId})");
                // Written through ref, so a skipped action or a failed read leaves 0.
                result = this.NativeMethods.PistonPos(deviceID, ref position);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            if (result != OemReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.PistonPos), result);
            }

            Debug.Log(1, "end");
            return position;
        }

        private ReturnState SpPrepare(Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            // Computes the same nine values as SpEmpty from the same configuration; only the final
            // driver call differs.
            var inPort = (int)dosinoParams.TubingFillPort.Port;
            var inVol = GetTubeVolumeMicroLiter(dosinoParams.TubingFillPort.Length);
            var inRate = dosinoParams.PrepDosingRateFillPort;
            var outPort = (int)dosinoParams.TubingDosingPort1.Port;
            var outVol = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort1.Length);
            var outRate = dosinoParams.PrepDosingRateDosingPort1;
            var specPort = (int)dosinoParams.TubingDosingPort2.Port;
            var specVol = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort2.Length);
            var specRate = dosinoParams.PrepDosingRateDosingPort2;
            Debug.LogFormat(1, "inPort: {0}, inVolume: {1}, inRate: {2}", inPort, inVol, inRate);
            Debug.LogFormat(1, "outPort: {0}, outVolume: {1}, outRate: {2}", outPort, outVol, outRate);
            Debug.LogFormat(1, "specPort: {0}, specVolume: {1}, specRate: {2}", specPort, specVol, specRate);
            var result = OemReturnState.CommError;
            var rot = GetSpValveRotation(dosinoParams);

            string actionDescription;
            // The valve is set to dosing port 1 first, as in SpEmpty.
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.DU_Cock)}({nameof(this.DeviceId)}={this.DeviceId}, port={outPort}, {nameof(rot)}={rot}, {nameof(dosinoParams.ValveNotOverPort)}={(int)dosinoParams.ValveNotOverPort})");
                result = this.NativeMethods.DU_Cock(this.DeviceId, outPort, rot, (int)dosinoParams.ValveNotOverPort);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }
            if (result != OemReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Cock), result);
            }
            else
            {
                // Monitoring covers both the valve move and the preparation sequence.
                this.StartMonitor();
                this.Wait(500);
                this.WaitForIdle("after DU_Cock (in SpPrepare)");

                if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    Debug.LogFormat(1, $"DUPrep({nameof(this.DeviceId)}={this.DeviceId}, {nameof(inPort)}={inPort}, {nameof(inVol)}={inVol}, {nameof(inRate)}={inRate}, {nameof(outPort)}={outPort}, {nameof(outVol)}={outVol}, {nameof(outRate)}={outRate}, {nameof(specPort)}={specPort}, {nameof(specVol)}={specVol}, {nameof(specRate)}={specRate})");
                    // All three ports with their tube volumes and preparation rates go to the
                    // driver in one call.
                    result = this.NativeMethods.DU_Prep(this.DeviceId, inPort, inVol, inRate, outPort, outVol, outRate, specPort, specVol, specRate);
                }, out actionDescription))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                }

                if (result != OemReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.DU_Prep), result);
                    // Stops polling when preparation fails, since the caller then skips its waits.
                    this.StopMonitor();
                }
            }

            Debug.Log(1, "end");
            return (ReturnState)result;
        }

        /// <summary>
        /// Retries every 50 ms with no limit while the driver returns CommError, so a
        /// device that keeps returning it blocks the caller. Any other failure returns stUnknown.
        /// </summary>
        private int SpState()
        {
            OemDeviceState state;
            OemReturnState result;
            Debug.Log(1, "start");
            do
            {
                // Both values are reset on each attempt, so a retry never returns a state left
                // from an earlier failed try.
                state = OemDeviceState.StatUndefined;
                // Starts at NvAction, so when ExecuteAction does not run the lambda, the result is
                // neither Ok nor CommError and the loop ends, returning StatUndefined.
                result = OemReturnState.NvAction;

                string actionDescription;
                if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    Debug.LogFormat(1, $"{nameof(this.NativeMethods.StateOfDevice)}({nameof(this.DeviceId)}={this.DeviceId})");
                    state = OemDeviceState.StatUndefined;
                    // The device state comes back through ref and is returned as an int for
                    // mLastStatus.
                    result = NativeMethods.StateOfDevice(this.DeviceId, ref state);
                }, out actionDescription))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                }

                if (result == OemReturnState.Ok)
                {
                    break;
                }
                else
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.StateOfDevice), result);
                    // Only CommError retries; for example, a timeout code ends the loop with
                    // whatever state the driver wrote.
                    if (result != OemReturnState.CommError)
                    {
                        break;
                    }
                    else
                    {
                        Debug.LogWarning(1, "retry in 50 ms");
                        // Blocks the calling thread, which is the timer thread when called from a
                        // poll.
                        Thread.Sleep(50);
                    }
                }
            }
            while (true);

            Debug.LogFormat(1, "state: {0}", state);
            Debug.Log(1, "end");
            return (int)state;
        }

        /// <summary>
        /// Queries device 0, not DeviceId, and retries the same way as SpState; the polls in
        /// TimerElapsed run only when it returns true.
        /// </summary>
        private bool SpStatus()
        {
            bool status;
            OemReturnState result;
            Debug.Log(1, "start");
            do
            {
                // Reset on each attempt so a retry cannot return true from an earlier failed call.
                status = false;
                // Unlike SpState, this starts at CommError, so an ExecuteAction that does not run
                // the lambda leads to another retry rather than an exit.
                result = OemReturnState.CommError;

                string actionDescription;
                if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
                {
                    Debug.LogFormat(1, $"{nameof(this.NativeMethods.Status)}({nameof(this.DeviceId)}={this.DeviceId})");
                    status = false;
                    // Device 0 is queried whatever DeviceId is; the log line above shows DeviceId.
                    result = NativeMethods.Status(0, ref status);
                }, out actionDescription))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                }

                if (result == OemReturnState.Ok)
                {
                    break;
                }
                else
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", nameof(OEMInterface.Status), result);

                    // Any result other than Ok or CommError ends the loop with status false, which
                    // skips the polls in that tick.
                    if (result != OemReturnState.CommError)
                    {
                        break;
                    }
                    else
                    {
                        Debug.LogWarning(1, "retry in 50 ms");
                        Thread.Sleep(50);
                    }
                }
            }
            while (true);

            Debug.LogFormat(1, "status: {0}", status);

            Debug.Log(1, "end");
            return status;
        }

        /// <summary>
        /// Always builds a log message, marking the stop as failed when StopDevice does not return
        /// T_OK.
        /// </summary>
        private void SpStop(int deviceID, int msbPort, LogExecutionType logExecutionType, out string errorMessage)
        {
            Debug.Log(1, "start");

            OemReturnState result = OemReturnState.CommError;
            // Starts as succeeded and is set to failed only when StopDevice does not return Ok. A
            // skipped ExecuteAction leaves CommError and so also gives failed.
            ExecutionState MSBStopState = ExecutionState.succeeded;

            string actionDescription;
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.StopDevice)}({nameof(this.DeviceId)}={this.DeviceId})");
                // Stops the given unit, not DeviceId; the log line above shows DeviceId.
                result = this.NativeMethods.StopDevice(deviceID);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            if (result != OemReturnState.Ok)
            {
                MSBStopState = ExecutionState.failed;
                Debug.LogError(1, $"StopDevice failed: deviceID={deviceID}, result={result}");
            }

            // get log lines
            IList<IList<string>> paramListDosing = LogHelper.Instance.GetParamList(
                            null,
                            msbPort.ToString(),
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            string.Empty,
                            configDataObject.DeviceName,
                            string.Empty);
            IList<IList<string>> usedParamList = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            // Always built with LogActionType.DosinoStop, whatever step was running.
            errorMessage = LogHelper.Instance.GetErrorMessage(
                        logExecutionType,
                        LogActionType.DosinoStop,
                        MSBStopState,
                        paramListDosing,
                        usedParamList);

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Reads general errors until an empty string; each one raises ERROR. The lambda
        /// sets the index to 0 on every read, so every call asks for entry 0 while the logged index
        /// still goes up. A failed read ends the loop because moreErrors stays false.
        /// </summary>
        private void SpUpdateGeneralErrors(int deviceId)
        {
            Debug.Log(1, "start");
            try
            {
                int indexError;

                // Stays false when the first read fails, so a failing device ends the loop after
                // one attempt.
                bool moreErrors = false;
                indexError = 0;
                do
                {
                    string errorGeneral = string.Empty;
                    Debug.Log(1, $"{nameof(this.NativeMethods.GetGeneralError)}");
                    OemReturnState result = OemReturnState.CommError;
                    string actionDescription;
                    if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
                    {
                        Debug.LogFormat(1, $"{nameof(this.NativeMethods.GetGeneralError)}({nameof(this.DeviceId)}={this.DeviceId})");
                        indexError = 0;
                        // The error text comes back through ref; an empty string with Ok ends the
                        // loop.
                        result = this.NativeMethods.GetGeneralError(deviceId, indexError, ref errorGeneral);
                    }, out actionDescription))
                    {
                        Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                    }

                    if (result == OemReturnState.Ok)
                    {
                        if (errorGeneral.Length > 0)
                        {
                            moreErrors = true;
                            // Each code gets its own description lookup, which falls back to the
                            // default text or to empty.
                            string errorDescription = GetErrorDescription(errorGeneral);
                            string fullMessage = $"General error ({indexError}): {errorDescription} ({errorGeneral})";
                            Debug.LogErrorFormat(1, fullMessage);
                            // One ERROR event per error read, with the running index, description
                            // and raw code in the text.
                            this.RaiseInstrumentFailed(fullMessage);
                            indexError++;
                        }
                        else
                        {
                            moreErrors = false;
                        }
                    }
                    else
                    {
                        // A failed read is only logged, and moreErrors keeps its last value. After
                        // at least one error was read, the loop therefore tries again.
                        Debug.LogErrorFormat(1, "{0}({2}) result : {1}", nameof(OEMInterface.GetGeneralError), result, indexError);
                    }
                }
                while (moreErrors);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Same loop as the general errors, for processor-specific errors, and with the same reset
        /// of the index to 0 inside the lambda.
        /// </summary>
        private void SpUpdateSpecificErrors(int deviceId)
        {
            Debug.Log(1, "start");
            try
            {
                int indexError;

                // Starts false so the loop ends after one pass unless a non-empty error is read.
                bool moreErrors = false;
                indexError = 0;
                do
                {
                    string errorSpecific = string.Empty;
                    Debug.Log(1, $"{nameof(this.NativeMethods.GetSpecificError)}");
                    OemReturnState result = OemReturnState.CommError;
                    string actionDescription;
                    if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
                    {
                        Debug.LogFormat(1, $"{nameof(this.NativeMethods.GetSpecificError)}({nameof(this.DeviceId)}={this.DeviceId})");
                        indexError = 0;
                        // Reads through ref like the general-error loop; an empty text with Ok
                        // ends it.
                        result = this.NativeMethods.GetSpecificError(deviceId, indexError, ref errorSpecific);
                    }, out actionDescription))
                    {
                        Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
                    }

                    if (result == OemReturnState.Ok)
                    {
                        if (errorSpecific.Length > 0)
                        {
                            moreErrors = true;
                            string errorDescription = GetErrorDescription(errorSpecific);
                            // The message names the processor-specific stack, so subscribers can
                            // tell it from general errors.
                            string fullMessage = $"Dosino processor specific error ({indexError}): {errorDescription} ({errorSpecific})";
                            Debug.LogErrorFormat(1, fullMessage);
                            this.RaiseInstrumentFailed(fullMessage);
                            indexError++;
                        }
                        else
                        {
                            moreErrors = false;
                        }
                    }
                    else
                    {
                        // Only logged; as in the general loop, moreErrors keeps its last value, so
                        // after one error was read a failed read leads to another attempt.
                        Debug.LogErrorFormat(1, "{0}({2}) result : {1}", nameof(OEMInterface.GetSpecificError), result, indexError);
                    }
                }
                while (moreErrors);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Returns 0 when the read fails; the result is only logged.
        /// </summary>
        private double SpVolume(int deviceID)
        {
            Debug.Log(1, "start");
            // Starts at 0, so when ExecuteAction does not run the action or the driver fails, 0 is
            // returned.
            var volume = 0.0f;

            OemReturnState result = OemReturnState.CommError;
            string actionDescription;
            if (!InstrumentControl.SampleProcessor.ExecuteAction(() =>
            {
                Debug.LogFormat(1, $"{nameof(this.NativeMethods.Volume)}({nameof(this.DeviceId)}={this.DeviceId})");
                // The float reading is returned as double; PollDosinoVolumeState casts it back to
                // float.
                result = this.NativeMethods.Volume(deviceID, ref volume);
            }, out actionDescription))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + actionDescription);
            }

            Debug.LogFormat(1, "volume: {0} - Result: {1}", volume, result);
            Debug.Log(1, "end");
            return volume;
        }
        /// <summary>
        /// The timer is disabled while the poll runs so polls do not overlap. It is re-enabled with
        /// a 250 ms interval only while mTimerEnabled is set.
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            Debug.Log(1, "start");
            try
            {
                // Switched off first, so a long poll, for example one stuck in the SpState retry
                // loop, cannot overlap the next tick.
                this.mPollingTimer.Enabled = false;
                Debug.Log(1, " pollingTimer.Enabled = false");
                // When SpStatus returns false, all polls are skipped for this tick, but the timer
                // is still re-armed below.
                if (this.SpStatus())
                {
                    // Status comes first, so WaitForIdle sees the new state before the slower
                    // volume, error and cock-position reads finish.
                    this.PollStatus();
                    this.PollDosinoVolumeState(this.DeviceId);
                    this.GetErrors();
                    this.PollDosinoCockPositionState(this.DeviceId);
                    this.ClearErrors();
                }

                // WaitOne(0) only tests the event; after StopMonitor it is false and the timer
                // stays off.
                var enabled = this.mTimerEnabled.WaitOne(0);
                this.mPollingTimer.Enabled = enabled;
                // Every poll after the first uses 250 ms, which matches the sleep in WaitForIdle.
                this.mPollingTimer.Interval = 250;
                Debug.LogFormat(1, "pollingTimer.Enabled = {0}", enabled);
            }
            catch (Exception ex)
            {
                // An exception before the re-enable lines leaves the timer off until the next
                // StartMonitor.
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        private bool IsStopped()
        {
            // Tests mStop without blocking; it is true from Stop until the next step resets it.
            return this.mStop.WaitOne(0);
        }

        /// <summary>
        /// Returns at once after Stop; otherwise it blocks until the timeout or until Stop sets
        /// mWait.
        /// </summary>
        private void Wait(int milliseconds)
        {
            // After a Stop this returns before touching mWait, so the signal Stop set on mWait is
            // not cleared here.
            if (this.IsStopped())
            {
                return;
            }

            // mWait is reset before waiting, so a signal left from an earlier Stop does not end
            // this wait early.
            this.mWait.Reset();
            // Returns after the timeout or as soon as Stop sets mWait.
            this.mWait.WaitOne(milliseconds, false);
        }

        /// <summary>
        /// Clears mLastStatus so only a new poll that reads idle ends the loop. It returns on Stop,
        /// without reaching idle.
        /// </summary>
        private void WaitForIdle(string actionDescription)
        {
            Debug.Log(1, "start");

            this.mLastStatus = (int)OemDeviceState.StatUndefined;

            // Only a poll or a Stop can end this loop, so the monitor must be running first; every
            // step here starts it before calling.
            while (this.mLastStatus != (int)OemDeviceState.DosStatIdle && !this.IsStopped())
            {
                // Enum.Parse accepts a number that is not defined, so a -1 status from a failed
                // Status call is shown as a number.
                Debug.Log(1, string.Format("Awaiting Idle {0}, lastStatus: {1}", actionDescription, (OemDeviceState)Enum.Parse(typeof(OemDeviceState), this.mLastStatus.ToString())));
                // Each pass sleeps up to 250 ms, so a Stop ends the wait almost at once through
                // mWait.
                this.Wait(250);
            }

            Debug.Log(1, "end");
        }

        internal int CockPosition(int instrumentID, int deviceID, int index)
        {
            Debug.Log(1, "start");
            try
            {
                // instrumentID and index are not used; only deviceID reaches the driver.
                return this.GetCockPosition(deviceID);
            }
            catch (Exception ex)
            {
                // An exception gives -1, which the cock-position poll drops as not positive.
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
            return -1;
        }

        public int CockPosition(TimeProgramEntry entry)
        {
            Debug.Log(1, "start");
            try
            {
                // The entry is not read; the position always comes from DeviceId.
                return this.GetCockPosition(this.DeviceId);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
            return -1;
        }

        /// <summary>
        /// The driver call is not wrapped in ExecuteAction. Values above 4 become 0, which the
        /// cock-position poll then ignores.
        /// </summary>
        private int GetCockPosition(int deviceID)
        {
            Debug.Log(1, "start");
            var cockPosition = 0;
            Debug.Log(1, $"{nameof(this.NativeMethods.PistonPos)}");
            // Called directly rather than through ExecuteAction. A failure is only logged as a
            // warning, and the value left in cockPosition is still returned.
            var result = this.NativeMethods.CockPos(deviceID, ref cockPosition);
            if (result != OemReturnState.Ok)
            {
                Debug.LogWarningFormat(1, "{0}: {1}", nameof(CockPosition), result);
            }

            Debug.Log(1, $"end: CockPosition={cockPosition}");
            // valid cockpositions are from 0..4
            if (cockPosition <= 4)
            {
                // Negative readings pass through unchanged, and the poll then drops them as not
                // positive.
                return cockPosition;
            }

            Debug.Log(1, $"end: CockPosition={cockPosition} if higher than max position [4]");
            // Readings above 4 are turned into 0, which PollDosinoCockPositionState treats as no
            // position.
            return 0;

        }
    }
}
