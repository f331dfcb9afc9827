/*
 * Runs one dosino unit's valve and piston actions through
 * InstrumentControl.EluentProductionModuleControl and reports progress through two events. Each
 * public action follows the same path: parse the time-program entry's parameters, call a private
 * Ic* method, block until the device reports idle, then build a log message. Each Ic* method that
 * moves the valve first sends DU_Cock, calls StartMonitor, waits for idle, and only then sends its
 * main command. While monitoring, a System.Timers.Timer polls the device state into mLastStatus,
 * which WaitForIdle spins on, and raises volume and cock-position changes. Stop sets mStop and
 * mWait so that blocked waits return early.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Agilent.RapidControl.Types;
using IC.SampleCenter;
using Velvivel.IC.Method;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Constants;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;
using Velvivel.IC.Control.Interfaces;
using Timer = System.Timers.Timer;
using TimerElapsedEventArgs = System.Timers.ElapsedEventArgs;
using CockMove = Velvivel.IC.Control.Interfaces.CockMove;
using Velvivel.IC.Configuration;
namespace Velvivel.IC.RCNet.EluentPM.Control
{
    /// <summary>
    /// Owns a polling timer and four ManualResetEvents, which Dispose releases together with the
    /// module control reached through InstrumentControl. The action thread and the timer thread
    /// share mLastStatus, the cached last values and the events. DeviceId, DosinoConfig, Dosinos,
    /// Index and InstrumentControl are plain settable properties, and the actions and the poller
    /// dereference them without checks, so they must be assigned before any action runs or
    /// StartMonitor is called.
    /// </summary>
    internal class EluentPMDosinoControl : IDisposable
    {
        #region Constants

        private const string ManualControl = "ManualControl";

        /// <summary>
        /// Piston position at full travel. CheckAspirateVolume divides by this value to turn a
        /// position into a share of the cylinder volume, and IcEjectToEnd drives the piston to it.
        /// </summary>
        private const int MaxDosinoPistonPosition = 10000;

        /// <summary>
        /// Tubing inner radius in cm (2 mm inner diameter) used in GetTubeVolumeMicroLiter. The
        /// same 0.1 is also passed as the forward rate of DU_MakeStep.
        /// </summary>
        private const float DosinoTubingId = 0.1f;

        /// <summary>
        /// Rate passed to the zero-volume DU_MakeStep in IcCompensate.
        /// </summary>
        private const float MinDosinoRate = 0.1f;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Supplies DeviceName, which every action and IcStop place in the device-name slot of the
        /// log parameter list.
        /// </summary>
        private readonly ConfigurationObject configDataObject;
        /// <summary>
        /// block keeping getting generalError and specificError before completion of an operation
        /// </summary>
        private readonly ManualResetEvent mGetErrors = new ManualResetEvent(false);

        /// <summary>
        /// Polling timer
        /// </summary>
        private readonly Timer mPollingTimer = new Timer();

        /// <summary>
        /// Stop the actual action
        /// </summary>
        private readonly ManualResetEvent mStop = new ManualResetEvent(false);

        /// <summary>
        /// signal to start/stop the timer
        /// </summary>
        private readonly ManualResetEvent mTimerEnabled = new ManualResetEvent(false);

        /// <summary>
        /// Wait mechanism
        /// </summary>
        private readonly ManualResetEvent mWait = new ManualResetEvent(false);
        /// <summary>
        /// Last cock position reported by PollDosinoState. It starts at 0, so a first poll that
        /// reads 0 raises no CockPosition event.
        /// </summary>
        private int mLastCurrentPosition;
        /// <summary>
        /// Last piston position reported by GetPistonPosition. It starts at 0, so a first reading
        /// of 0 is not sent to the control panel.
        /// </summary>
        private int mLastPistonPosition;

        /// <summary>
        /// Status value that means "not yet reported". WaitForIdle resets to it so that only a
        /// fresh DOS_STAT_IDLE poll ends the wait.
        /// </summary>
        private int mLastStatus = 22; // DeviceState.DOS_STAT_UNDEFINED = 22
        /// <summary>
        /// Last volume reported by PollDosinoState, starting at 0f. The exact float comparison in
        /// PollDosinoState decides whether a new value is reported.
        /// </summary>
        private float mLastVolume;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Only stores the configuration and wires the timer. Polling does not start here, because
        /// Enabled stays false until StartMonitor sets it.
        /// </summary>
        public EluentPMDosinoControl(ConfigurationObject configurationObject)
        {
            configDataObject = configurationObject;
            mPollingTimer.Enabled = false;
            mPollingTimer.Elapsed += TimerElapsed;
            // A 1 ms interval while idle. StartMonitor replaces it with 10 ms before enabling the
            // timer.
            mPollingTimer.Interval = 1;
        }

        #endregion Constructors

        #region Delegates

        public delegate void IcStateChangedEventHandler(object sender, IcStateChangedEventArgs e);

        /// <summary>
        /// Handlers receive one property update at a time, identified by its DosinoPropertyEnum
        /// value.
        /// </summary>
        public delegate void DosinoStatusChangedHandler(DosinoStatus info);

        #endregion Delegates

        #region Events

        /// <summary>
        /// Raised by IcState after every successful state query and by RaiseInstrumentFailed with
        /// DeviceState.ERROR. A poll raises it on the timer thread.
        /// </summary>
        public event IcStateChangedEventHandler DosinoStateChanged;

        /// <summary>
        /// Carries the status, volume, cock position, piston position and dosing rate updates sent
        /// to the control panel, one DosinoStatus per change.
        /// </summary>
        public event DosinoStatusChangedHandler DosinoStatusChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Get/set the DeviceId
        /// </summary>
        public int DeviceId { get; set; }

        /// <summary>
        /// Get/set the dosinoConfig
        /// </summary>
        public Dosino DosinoConfig { get; set; }

        /// <summary>
        /// Get/Set the Dosino list
        /// </summary>
        public List<Dosino> Dosinos { get; set; }

        /// <summary>
        /// Get/set the dosino index
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Every device command and query goes through its EluentProductionModuleControl. When it
        /// is null, those calls throw, and the public actions catch the exception and only log it.
        /// </summary>
        public InstrumentControl InstrumentControl { get; set; }
        #endregion Properties

        #region Public methods
        /// <summary>
        /// Aspirate
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="logExecutionType"></param>
        /// <param name="logActionType"></param>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        public void Aspirate(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Shared action flow: report busy, clear a pending stop, parse the entry, send the
            // command, and on success wait for idle, stop polling, report the piston position and
            // report idle. The log message is built whatever the result. An exception skips it,
            // and then errorMessage and errorCode keep the caller's values.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                SetControlPanelStatusBusy(entry);
                // Clears a stop left over from an earlier Stop call. Without this, Wait and
                // WaitForIdle would return at once and the action would not wait for the device.
                mStop.Reset();

                int port;
                float volume;
                float rate;
                string volumeInputValue;
                // Failed parses only log, and TryParse leaves 0 in the out value. For example, a
                // missing Volume parameter sends an aspiration of 0 with the parsed port and rate.
                // A missing VolumeSelection leaves the volume input text empty.
                GetAspirateParams(entry, out port, out volume, out rate, out volumeInputValue);
                // IcAspirate checks the requested volume against the piston position before moving
                // anything. A refused volume returns InvalidAction and raises an instrument
                // failure instead of a device command.
                var result = IcAspirate(entry, port, volume, rate, DosinoConfig);

                // A failed command leaves errorCode unchanged, and the panel status stays busy.
                var executionState = ExecutionState.failed;
                if (result == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.LOG_ERR_NONE;
                    // Sets an event that no shown code waits on. StopMonitor resets it again.
                    mGetErrors.Set();
                    // After a successful command the device gets 500 ms to leave idle before the
                    // idle wait, so a stale DOS_STAT_IDLE from before the move cannot end the wait early.
                    Wait(500);
                    WaitForIdle();
                    // Polling is stopped only after idle is reached, so the control panel gets the
                    // final volume and valve position.
                    StopMonitor();
                    // Reports the new piston position, since an aspiration moves the piston.
                    GetPistonPosition(entry);
                    // Sets the panel status back to idle only on success. The busy status sent at
                    // the start stays visible after a failure.
                    SetControlPanelStatusIdle(entry);
                }

                // The log index is 1-based. In time-program mode the entry also logs the volume
                // input mode and whether it is parallel.
                var SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(CultureInfo.InvariantCulture), port.ToString(CultureInfo.InvariantCulture), rate.ToString(CultureInfo.InvariantCulture), volume.ToString(CultureInfo.InvariantCulture), string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, string.Empty);

                // The time-program list moves volume one slot to the right, puts the volume input
                // name before it, and ends with the parallel flag as Yes or No. The manual list
                // leaves those slots empty.
                if (logExecutionType == LogExecutionType.TimeProgram)
                {
                    SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(CultureInfo.InvariantCulture), port.ToString(), rate.ToString(CultureInfo.InvariantCulture), volumeInputValue.ToString(), volume.ToString(CultureInfo.InvariantCulture), string.Empty, string.Empty, configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");
                }

                // Every action in this class passes a second parameter list made only of empty
                // strings.
                var subMethodName1 = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // GetErrorMessage builds the text from the execution type, the action type and the
                // outcome together with both parameter lists, and that text replaces errorMessage.
                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, executionState, SubMethodName0, subMethodName1);
            }
            catch (Exception ex)
            {
                // Exceptions, for example from a null DosinoConfig while reading the valve
                // direction, are logged here and not passed on to the caller.
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// ChangePort
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="logExecutionType"></param>
        /// <param name="logActionType"></param>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        public void ChangePort(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Follows the same flow as Aspirate, but only the valve moves, so no piston position
            // is read after idle.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                SetControlPanelStatusBusy(entry);
                mStop.Reset();

                int port;
                // Only the Port parameter is read. A missing or unparsable value sends the valve
                // to port 0.
                GetChangePortParams(entry, out port);
                // IcChangePort sends DU_Cock and starts polling without waiting. The Wait and
                // WaitForIdle below are what block until the valve move ends.
                var result = IcChangePort(entry, port, DosinoConfig);

                var executionState = ExecutionState.failed;
                if (result == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.LOG_ERR_NONE;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }

                // Builds one list for both execution types, with the parallel flag logged as True
                // or False in the third slot rather than as Yes or No in the last slot.
                var SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), port.ToString(), entry.Parallel.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, string.Empty);
                var subMethodName1 = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, executionState, SubMethodName0, subMethodName1);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// CockPosition for Control Panel
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public int CockPosition(TimeProgramEntry entry)
        {
            // Reads the cock position for this control's DeviceId at entry.Index. If the device
            // query fails but does not throw, the position value it produced is still returned.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                return IcGetCockPosition(entry);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            // The end log runs only after an exception, because the try block returns directly on
            // the normal path. The same holds for PistonPosition, Status, Volume and the polling
            // overloads.
            Debug.Log(DebugLevel.Enter, Constant.End);
            // A return of -1 marks an exception. A failed device query still returns the device's
            // position value.
            return -1;
        }

        /// <summary>
        /// Compensate
        /// </summary>
        /// <param name="entry"></param>
        public void Compensate(TimeProgramEntry entry)
        {
            // Has no log or error-code parameters. A failed command only leaves the panel status
            // busy and is visible only in the debug log.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                SetControlPanelStatusBusy(entry);
                mStop.Reset();

                int port;
                // Only the Port parameter is parsed. A missing value gives port 0 for both the
                // zero-volume step and the valve move.
                GetCompensateParams(entry, out port);
                // IcCompensate makes a zero-volume forward step, waits for idle, and then moves
                // the valve. The wait below covers the valve move.
                var result = IcCompensate(entry, port, DosinoConfig);
                if (result == ReturnState.Ok)
                {
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Releases the timer and events through null-conditional calls. An exception from any
            // of them, or from a null InstrumentControl, is caught and logged, and the remaining
            // disposals in the block are skipped.
            try
            {
                // Timer and events are disposed first. The module control is disposed last because
                // it is shared through InstrumentControl, and a null InstrumentControl throws
                // here.
                mPollingTimer?.Dispose();
                mTimerEnabled?.Dispose();
                mGetErrors?.Dispose();
                mWait?.Dispose();
                mStop?.Dispose();
                InstrumentControl.EluentProductionModuleControl?.Dispose();
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", e);
            }
        }

        /// <summary>
        /// Dosing
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="logExecutionType"></param>
        /// <param name="logActionType"></param>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        public void Dosing(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Follows the same flow as Aspirate, except that no volume check runs before the
            // piston step. Two separate rates are parsed for filling and dosing.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                SetControlPanelStatusBusy(entry);
                mStop.Reset();

                int port;
                float volume;
                float fillingRate;
                float dosingRate;
                string volumeInputValue;
                // Successfully parsing DosingRate raises a DosingRate status update as a side
                // effect. FillingRate raises none.
                GetDosingParams(entry, out port, out volume, out fillingRate, out dosingRate, out volumeInputValue);
                // IcDosing moves the valve to the parsed port but sends the piston step through
                // the configured fill-port tubing port.
                var result = IcDosing(entry, port, volume, fillingRate, dosingRate, DosinoConfig);

                var executionState = ExecutionState.failed;
                if (result == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.LOG_ERR_NONE;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    GetPistonPosition(entry);
                    SetControlPanelStatusIdle(entry);
                }

                // In the manual list, slot two is the dosing rate, slot three the filling rate and
                // slot four the volume. The time-program list inserts the volume input name before
                // the volume and adds the parallel flag.
                var SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), port.ToString(), dosingRate.ToString(CultureInfo.InvariantCulture), fillingRate.ToString(CultureInfo.InvariantCulture), volume.ToString(CultureInfo.InvariantCulture), string.Empty, string.Empty, configDataObject.DeviceName, string.Empty);

                if (logExecutionType == LogExecutionType.TimeProgram)
                {
                    SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(CultureInfo.InvariantCulture), port.ToString(CultureInfo.InvariantCulture), dosingRate.ToString(CultureInfo.InvariantCulture), fillingRate.ToString(CultureInfo.InvariantCulture), volumeInputValue.ToString(CultureInfo.InvariantCulture), volume.ToString(CultureInfo.InvariantCulture), string.Empty, configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");
                }

                var subMethodName1 = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, executionState, SubMethodName0, subMethodName1);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// EjectToEnd
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="logExecutionType"></param>
        /// <param name="logActionType"></param>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        public void EjectToEnd(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Moves the valve to the parsed port and then drives the piston to
            // MaxDosinoPistonPosition at the parsed rate.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                SetControlPanelStatusBusy(entry);
                mStop.Reset();

                int port;
                float rate;
                // The rate comes from GetRateValue, so a successful parse also pushes the rate to
                // the panel as a DosingRate update.
                GetEjectToEndParams(entry, out port, out rate);
                var result = IcEjectToEnd(entry, port, rate, DosinoConfig);

                var executionState = ExecutionState.failed;
                if (result == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.LOG_ERR_NONE;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    // Unlike Aspirate and Dosing, no piston position is read after the eject
                    // finishes.
                    SetControlPanelStatusIdle(entry);
                }

                // The parallel flag is logged as Yes or No for both manual and time-program runs,
                // because there is only one list here.
                var SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), port.ToString(), rate.ToString(CultureInfo.InvariantCulture), string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");
                var subMethodName1 = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, executionState, SubMethodName0, subMethodName1);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// Empty
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="logExecutionType"></param>
        /// <param name="logActionType"></param>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        public void Empty(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Reads nothing from the entry parameters. Ports, tubing volumes and rates all come
            // from DosinoConfig, and entry.Index selects the unit.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                SetControlPanelStatusBusy(entry);
                mStop.Reset();

                // IcEmpty moves the valve to the first dosing port, waits for idle, and then sends
                // a single Empty command carrying all three port, volume and rate triples.
                var result = IcEmpty(DosinoConfig, entry);

                var executionState = ExecutionState.failed;
                if (result == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.LOG_ERR_NONE;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }

                // The manual list holds only the 1-based index. The time-program list adds the
                // device name and the parallel flag.
                var SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                if (logExecutionType == LogExecutionType.TimeProgram)
                {
                    SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");
                }

                var subMethodName1 = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, executionState, SubMethodName0, subMethodName1);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// ExchangePosition
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="logExecutionType"></param>
        /// <param name="logActionType"></param>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        public void ExchangePosition(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Unlike the other movements, this action sends DU_Exchange directly, with no valve
            // move first and no use of DosinoConfig.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                SetControlPanelStatusBusy(entry);
                mStop.Reset();

                int port;
                float rate;
                // The rate goes through GetRateValue, so a successful parse also raises a
                // DosingRate update before the command is sent.
                GetExchangePositionParams(entry, out port, out rate);
                var result = IcExchangePosition(entry, port, rate);

                var executionState = ExecutionState.failed;
                if (result == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.LOG_ERR_NONE;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }

                var SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), port.ToString(), rate.ToString(CultureInfo.InvariantCulture), string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, string.Empty);
                var subMethodName1 = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, executionState, SubMethodName0, subMethodName1);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// Fill
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="logExecutionType"></param>
        /// <param name="logActionType"></param>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        public void Fill(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Moves the valve to the parsed port and then fills the cylinder through that same
            // port.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                SetControlPanelStatusBusy(entry);
                mStop.Reset();

                int port;
                float rate;
                // GetFillParams parses Rate itself instead of calling GetRateValue, so Fill raises
                // no DosingRate status update.
                GetFillParams(entry, out port, out rate);
                // IcFill sends DU_Cock, waits for idle, and then sends DU_Fill with the same port
                // and the parsed rate.
                var result = IcFill(entry, port, rate, DosinoConfig);

                var executionState = ExecutionState.failed;
                if (result == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.LOG_ERR_NONE;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }

                // Both lists hold the index, port and rate with the device name. The time-program
                // list only adds the parallel flag.
                var SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), port.ToString(), rate.ToString(CultureInfo.InvariantCulture), string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, string.Empty);

                if (logExecutionType == LogExecutionType.TimeProgram)
                {
                    SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), port.ToString(), rate.ToString(CultureInfo.InvariantCulture), string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");
                }

                var subMethodName1 = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, executionState, SubMethodName0, subMethodName1);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// PistonPosition for Control Panel
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        public int PistonPosition(TimeProgramEntry entry)
        {
            // Reads the piston position directly, with no comparison against mLastPistonPosition
            // and no status event. GetPistonPosition is the path that reports changes.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                return IcGetPistonPosition(entry);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
            return -1;
        }

        /// <summary>
        /// Prepare
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="logExecutionType"></param>
        /// <param name="logActionType"></param>
        /// <param name="errorCode"></param>
        /// <param name="errorMessage"></param>
        public void Prepare(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            // Follows the same steps as Empty, but the device receives DU_Prep with the same
            // tubing-derived ports, volumes and rates.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                SetControlPanelStatusBusy(entry);
                mStop.Reset();

                // IcPrepare also moves the valve to the first dosing port before preparation.
                var result = IcPrepare(DosinoConfig, entry);

                var executionState = ExecutionState.failed;
                if (result == ReturnState.Ok)
                {
                    executionState = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.LOG_ERR_NONE;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }

                var SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                if (logExecutionType == LogExecutionType.TimeProgram)
                {
                    SubMethodName0 = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");
                }

                var subMethodName1 = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, executionState, SubMethodName0, subMethodName1);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// Startup of monitor mode
        /// </summary>
        public void StartMonitor()
        {
            // Each Ic* method that starts a device operation calls this once its first command has
            // been accepted. Calling it again while polling only resets the cached status and the
            // interval.
            Debug.Log(DebugLevel.Enter, Constant.Start);
            // Sets the signal before enabling the timer so the first tick keeps polling.
            mTimerEnabled.Set();
            // Resets the cached status so that a WaitForIdle already running does not stop on an
            // old DOS_STAT_IDLE.
            mLastStatus = 22; // DeviceState.DOS_STAT_UNDEFINED = 22
            mPollingTimer.Interval = 10;
            mPollingTimer.Enabled = true;
            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// GetState
        /// </summary>
        /// <returns></returns>
        public int Status()
        {
            // Returns the device state cast to int. A failed query returns the DOS_STAT_UNDEFINED
            // value, and only an exception returns -1. PollStatus stores whichever value comes
            // back.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                return IcState();
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
            return -1;
        }

        /// <summary>
        /// Stop the monitoring of the actual action
        /// </summary>
        public void StopMonitor()
        {
            // The public actions call this after idle is reached, and the Ic* methods call it when
            // their second command fails. It only resets events and changes timer settings, so a
            // repeated call leaves the same state.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            // Clears the signal before disabling the timer, so a tick already running leaves the
            // timer disabled.
            mTimerEnabled.Reset();
            // Clears mGetErrors, which each successful action sets before waiting for idle.
            mGetErrors.Reset();
            mPollingTimer.Enabled = false;
            mPollingTimer.Stop();
            // Restores the idle interval set in the constructor.
            mPollingTimer.Interval = 1;

            Debug.Log(DebugLevel.Enter, Constant.End);

        }

        /// <summary>
        /// Volume 
        /// </summary>
        /// <param name="instrumentID"></param>
        /// <param name="deviceID"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public double Volume(int instrumentID, int deviceID, int index)
        {
            // Reads the current volume for the given device and index. The polling loop calls it
            // for each dosino. A thrown query returns -1, which PollDosinoState then reports as a
            // new volume.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                Debug.LogFormat(DebugLevel.Enter, "deviceID = {0}, index = {1}", deviceID, index);
                var volume = IcVolume(deviceID, index);
                return volume;
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
            return -1;
        }

        #endregion Public methods

        #region Internal methods

        /// <summary>
        /// CockPosition for Polling
        /// </summary>
        /// <param name="instrumentID"></param>
        /// <param name="deviceID"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        internal int CockPosition(int instrumentID, int deviceID, int index)
        {
            // Polling counterpart of the public CockPosition. It takes the device and index from
            // each configured dosino instead of from a time-program entry.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                return IcCockPosition(deviceID, index);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
            return -1;
        }

        /// <summary>
        /// PistonPosition for Polling
        /// </summary>
        /// <param name="instrumentID"></param>
        /// <param name="deviceID"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        internal int PistonPosition(int instrumentID, int deviceID, int index)
        {
            // Used by GetPistonPosition with this control's DeviceId and the entry index. -1 marks
            // an exception.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                return IcGetPistonPosition(deviceID, index);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
            return -1;
        }

        /// <summary>
        /// Stop
        /// </summary>
        /// <param name="logExecutionType"></param>
        /// <param name="errorMessage"></param>
        internal void Stop(LogExecutionType logExecutionType, ref string errorMessage)
        {
            // When another thread calls this while an action is blocked, the set events release
            // Wait at once and end the WaitForIdle loop at its next check. mStop stays set until
            // the next action calls mStop.Reset().
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                // Sets the stop flag first so that any running WaitForIdle loop ends, then wakes a
                // pending Wait at once.
                mStop.Set();
                mWait.Set();

                // Stops every configured dosino and appends each log message to errorMessage.
                // Throws if Dosinos is null, and the exception is only logged.
                foreach (var dosino in Dosinos)
                {
                    // Receives the log message built by IcStop for this dosino, which is appended
                    // to the caller's errorMessage without a separator.
                    string dosinoErrorMessage;
                    // The log reports a 1-based port number derived from the dosino index.
                    IcStop(dosino.DeviceID, (dosino.Index + 1), logExecutionType, out dosinoErrorMessage);
                    errorMessage += dosinoErrorMessage;
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        #endregion Internal methods

        #region Private methods

        /// <summary>
        /// Check the volume against the position of the piston
        /// The volume may not surpass the position
        /// </summary>
        /// <param name="cylinderVolume"></param>
        /// <param name="volume"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        private static bool CheckAspirateVolume(int cylinderVolume, float volume, int position)
        {
            // Pure arithmetic with no device access. IcCheckAspirateVolume reads the cylinder
            // volume and piston position from the device and passes them in.
            Debug.Log(DebugLevel.Enter, Constant.Start);

            // Scales the piston position to a volume. For example, position 5000 on a 20 ml
            // cylinder gives 5000 * 20 / 10000 = 10 ml allowed. The float cast keeps the division
            // from truncating as integer division.
            var allowedVolume = (float)position * cylinderVolume / MaxDosinoPistonPosition;
            // An equal volume passes. With position 0 only a volume of 0 or less passes.
            var compare = volume <= allowedVolume;

            Debug.LogFormat(DebugLevel.Enter, "volume: {0}, allowedVolume: {1}, compare: {2}", volume, allowedVolume, compare);
            Debug.Log(DebugLevel.Enter, Constant.End);

            return compare;
        }

        private static void GetChangePortParams(TimeProgramEntry entry, out int portValue)
        {
            // Matching uses string.Equals, so it is exact and case-sensitive. For example, a
            // parameter named "port" is not found, and the port stays 0.
            var xportValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            // A missing parameter or a failed parse leaves the port at 0 and only logs the
            // problem. SingleOrDefault throws when the parameter name appears more than once.
            if (!int.TryParse(xportValue?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a int", xportValue?.Value);
            }
        }

        private static void GetCompensateParams(TimeProgramEntry entry, out int portValue)
        {
            // Parses the same way as GetChangePortParams, so a missing Port parameter gives port 0
            // and only a log entry.
            var xportValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(xportValue?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a int", xportValue?.Value);
            }
        }

        /// <summary>
        /// get error description
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        private static string GetErrorDescription(string errorCode)
        {
            // Returns the looked-up description, or the comment from the same lookup when the
            // description is empty. An exception leaves the empty string.
            string errorText = string.Empty;

            try
            {
                var comment = string.Empty;
                errorText = Velvivel.IC.Control.ErrorResource.CMain.GetErrorDescription(errorCode, out comment);
                if (string.IsNullOrEmpty(errorText))
                {
                    errorText = comment;
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            return errorText;
        }

        /// <summary>
        /// GetFillParams
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="portValue"></param>
        /// <param name="rateValue"></param>
        private static void GetFillParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            // Parses Port and Rate the same way as the other helpers, but raises no status update
            // for the rate.
            var xportValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(xportValue?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a int", xportValue?.Value);
            }

            var xrateValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Rate"));
            // The value goes through ReplaceDecimalPoint before a culture-dependent parse.
            // DosingRate is instead parsed with the invariant culture.
            if (!float.TryParse(xrateValue?.Value.ToString().ReplaceDecimalPoint(), out rateValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a float", xrateValue?.Value);
            }
        }

        /// <summary>
        /// convert value into ICValveRotation value
        /// </summary>
        /// <param name="dosinoParams"></param>
        /// <returns></returns>
        private static CockMove GetIcValveRotation(Dosino dosinoParams)
        {
            var rotationValue = CockMove.CK_MV_Auto;
            // Maps the method's direction to the device's valve move. Any value not listed,
            // including ShortestWay, maps to CK_MV_Auto.
            switch (dosinoParams.ValveRotatingDirection)
            {
                case Method.Instruments.MSBDevices.CockMove.ClockWise:
                    rotationValue = CockMove.CK_MV_Asc;
                    break;

                case Method.Instruments.MSBDevices.CockMove.CounterClockWise:
                    rotationValue = CockMove.CK_MV_Desc;
                    break;

                case Method.Instruments.MSBDevices.CockMove.ShortestWay:
                    rotationValue = CockMove.CK_MV_Auto;
                    break;

                case Method.Instruments.MSBDevices.CockMove.ONNONEIGHBOURPOS:
                    rotationValue = CockMove.CK_MV_NotOver;
                    break;
            }

            return rotationValue;
        }

        /// <summary>
        /// convert value into SPValveRotation value
        /// </summary>
        /// <param name="dosinoParams"></param>
        /// <returns></returns>
        private static OEMInterface.CockMove GetSpValveRotation(Dosino dosinoParams)
        {
            // Has no ShortestWay case, so both ShortestWay and unlisted values fall to Auto.
            var rotationValue = OEMInterface.CockMove.Auto;
            switch (dosinoParams.ValveRotatingDirection)
            {
                case Method.Instruments.MSBDevices.CockMove.ClockWise:
                    rotationValue = OEMInterface.CockMove.Ascending;
                    break;

                case Method.Instruments.MSBDevices.CockMove.CounterClockWise:
                    rotationValue = OEMInterface.CockMove.Descending;
                    break;

                case Method.Instruments.MSBDevices.CockMove.ONNONEIGHBOURPOS:
                    rotationValue = OEMInterface.CockMove.NotOverSpecifiedPort;
                    break;
            }

            return rotationValue;
        }

        /// <summary>
        /// A tubing length of 0 gives 0 µL, and IcEmpty and IcPrepare pass that volume to the
        /// device unchanged.
        /// </summary>
        private static float GetTubeVolumeMicroLiter(float length)
        {
            // Cylinder volume pi * r² * length, with r and length in cm, times 1000 for µL.
            // For a length of 10 this gives pi * 0.01 * 10 * 1000, about 314.16.
            return (float)Math.PI * (float)Math.Pow(DosinoTubingId, 2) * length * 1000;
        }

        /// <summary>
        /// Instance method because GetRateValue raises a DosingRate status update through this
        /// control's events.
        /// </summary>
        private void GetAspirateParams(TimeProgramEntry entry, out int portValue, out float volumeValue, out float rateValue, out string volumeInputValue)
        {
            var xportValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(xportValue?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a int", xportValue?.Value);
            }

            var xvolumeValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));
            // Volume is normalized by ReplaceDecimalPoint and then parsed with the current
            // culture, the same as Rate and FillingRate.
            if (!float.TryParse(xvolumeValue?.Value.ToString().ReplaceDecimalPoint(), out volumeValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a float", xvolumeValue?.Value);
            }

            GetRateValue(entry, out rateValue);
            // The selection is stored as an enum index and turned into the enum name for the log.
            // A missing value or a value that does not parse leaves it empty.
            var xTTDosinoVolumeInput = entry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));

            int Indexxx;
            // Enum.Parse accepts any numeric string. A stored index that matches a
            // TTDosinoVolumeInput member becomes that member's name, and an undefined number comes
            // back as the number itself in text.
            if (!int.TryParse(xTTDosinoVolumeInput?.Value.ToString(), out Indexxx))
            {
                volumeInputValue = String.Empty;
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a float", xTTDosinoVolumeInput?.Value);
            }
            else
            {
                volumeInputValue = ((TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), Indexxx.ToString())).ToString();
            }


        }

        private void GetDosingParams(TimeProgramEntry entry, out int portValue, out float volumeValue, out float fillingRateValue, out float dosingRateValue, out string volumeInputValue)
        {
            var xportValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(xportValue?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a int", xportValue?.Value);
            }

            var xvolumeValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));
            if (!float.TryParse(xvolumeValue?.Value.ToString().ReplaceDecimalPoint(), out volumeValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a float", xvolumeValue?.Value);
            }

            // FillingRate is parsed like Volume and raises no status update, unlike DosingRate
            // below.
            var xFillingRateValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("FillingRate"));
            if (!float.TryParse(xFillingRateValue?.Value.ToString().ReplaceDecimalPoint(), out fillingRateValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a float", xFillingRateValue?.Value);
            }

            var xDosingRateValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("DosingRate"));
            if (!float.TryParse(xDosingRateValue?.Value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out dosingRateValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a float", xDosingRateValue?.Value);
            }
            else
            {
                // Reports the rate to the control panel only when parsing succeeds.
                RaiseDosingRate(entry, dosingRateValue);
            }

            // Turns the VolumeSelection index into the enum name the same way as in
            // GetAspirateParams. A missing value leaves the text empty.
            var xVolumeSelectionValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));
            int Indexxx;
            if (!int.TryParse(xVolumeSelectionValue?.Value.ToString(), out Indexxx))
            {
                volumeInputValue = String.Empty;
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a float", xVolumeSelectionValue?.Value);
            }
            else
            {
                volumeInputValue = ((TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), Indexxx.ToString())).ToString();
            }
        }

        /// <summary>
        /// Returns the first dosino whose serial number matches, or null if none does.
        /// </summary>
        private Dosino GetDosinoParams(string serial)
        {
            foreach (var dosino in Dosinos)
            {
                if (dosino.SerialNumber.Equals(serial))
                {
                    return dosino;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the Port parameter and the rate through GetRateValue, which reports a successful
        /// rate to the panel.
        /// </summary>
        private void GetEjectToEndParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            var xportValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(xportValue?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a int", xportValue?.Value);
            }

            GetRateValue(entry, out rateValue);
        }

        private void GetEjectToStopParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            var xportValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(xportValue?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a int", xportValue?.Value);
            }

            GetRateValue(entry, out rateValue);
        }

        private void GetExchangePositionParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            var xportValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(xportValue?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a int", xportValue?.Value);
            }

            GetRateValue(entry, out rateValue);
        }

        private void GetPistonPosition(TimeProgramEntry entry)
        {
            // Goes through the internal PistonPosition, so a thrown query yields -1. Because -1
            // differs from the cached value, it is reported as a new position.
            var position = PistonPosition(entry.InstrumentID, DeviceId, entry.Index);

            // update only when the position has changed
            if (mLastPistonPosition == position)
            {
                return;
            }

            // Stores the value before raising the event, so a second call with the same position
            // raises nothing.
            mLastPistonPosition = position;

            RaiseDosinoStatusChanged(new DosinoStatus
            {
                InstrumentID = entry.InstrumentID,
                DeviceID = DeviceId,
                Index = entry.Index,
                Property = DosinoPropertyEnum.PistonPosition,
                Value = position,
                Type = ItemValueType.Integer
            });
        }

        /// <summary>
        /// Shared by the Aspirate, EjectToEnd and ExchangePosition parameter helpers. A successful
        /// parse also pushes the rate to the control panel as a DosingRate update.
        /// </summary>
        private void GetRateValue(TimeProgramEntry entry, out float rateValue)
        {
            var xrateValue = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Rate"));
            if (!float.TryParse(xrateValue?.Value.ToString().ReplaceDecimalPoint(), out rateValue))
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "Unable to parse {0} to a float", xrateValue?.Value);
            }
            else
            {
                RaiseDosingRate(entry, rateValue);
            }
        }

        private ReturnState IcAspirate(TimeProgramEntry entry, int port, float volume, float rate, Dosino dosinoParams)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.LogFormat(DebugLevel.Enter, "port: {0}, volume: {1}, rate: {2}", port, volume, rate);

            // This initial value is what the method returns when the volume check refuses the
            // request, so the public Aspirate logs the action as failed.
            ReturnState result = ReturnState.InvalidAction;

            // The valve is not moved and no step is made when the requested volume exceeds what
            // the current piston position allows. The result then stays sPiD2UnknownError, and the
            // failure is reported through a state change.
            if (IcCheckAspirateVolume(entry, volume))
            {
                // The valve moves to the requested port first. The piston step is sent only after
                // that move has reached idle.
                CockMove valveRotationValue = GetIcValveRotation(dosinoParams);
                Debug.LogFormat(DebugLevel.Enter, string.Format("DU_Cock(deviceID={0}, port={1}, rot={2}, ValveNotOverPort={3})", DeviceId, port, valveRotationValue, (int)dosinoParams.ValveNotOverPort));
                result = InstrumentControl.EluentProductionModuleControl.DU_Cock(DeviceId, entry.Index, port, valveRotationValue, (int)dosinoParams.ValveNotOverPort);
                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Cock", result);
                }
                else
                {
                    // Monitoring starts only after the valve command is accepted, so WaitForIdle
                    // can see the timer report DOS_STAT_IDLE before the piston step is sent.
                    StartMonitor();

                    Wait(500);
                    WaitForIdle();

                    Debug.Log(DebugLevel.Enter, "DU_MakeStep");
                    // Sends the step BACKWARD, the opposite of the FORWARD step used by Dosing and
                    // Compensate, with DosinoTubingId in the slot after the direction and the
                    // parsed rate last.
                    result = InstrumentControl.EluentProductionModuleControl.DU_MakeStep(DeviceId, entry.Index, port, volume, Direction.BACKWARD, DosinoTubingId, rate);
                    if (result != ReturnState.Ok)
                    {
                        Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_MakeStep", result);
                        // Polling stops on a failed step, because the public caller runs
                        // StopMonitor only on success.
                        StopMonitor();
                    }
                }
            }
            else
            {
                RaiseAspirateVolumeError(volume);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return result;
        }

        private ReturnState IcChangePort(TimeProgramEntry entry, int port, Dosino dosinoParams)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.LogFormat(DebugLevel.Enter, "port: {0}", port);

            // Uses the configured ValveRotatingDirection mapped by GetIcValveRotation, together
            // with the configured ValveNotOverPort as an int.
            CockMove valveRotationValue = GetIcValveRotation(dosinoParams);
            Debug.LogFormat(DebugLevel.Enter, string.Format("DU_Cock(deviceID={0}, port={1}, rot={2}, ValveNotOverPort={3})", DeviceId, port, valveRotationValue, (int)dosinoParams.ValveNotOverPort));
            ReturnState result = InstrumentControl.EluentProductionModuleControl.DU_Cock(DeviceId, entry.Index, port, valveRotationValue, (int)dosinoParams.ValveNotOverPort);
            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Cock", result);
            }
            else
            {
                // Only starts monitoring. ChangePort itself waits for the valve move to finish.
                StartMonitor();
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return result;
        }

        private bool IcCheckAspirateVolume(TimeProgramEntry entry, float volume)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            // Both the piston position and the cylinder volume are read from the device. A failed
            // read only logs and still passes its out value into the check.
            int position = IcGetPistonPosition(entry);

            Debug.LogFormat(DebugLevel.Enter, "position: {0}", position);

            // For example, with a cylinder volume of 10 and a position of 2500, the allowed volume
            // is 2500 * 10 / 10000 = 2.5, so 2.5 passes and 2.6 is refused.
            var result = CheckAspirateVolume(IcGetCylVolume(DeviceId, entry.Index), volume, position);
            Debug.Log(DebugLevel.Enter, Constant.End);

            return result;
        }

        private int IcCockPosition(int deviceID, int index)
        {
            Debug.Log(DebugLevel.Enter, string.Format("deviceID={0},index={1}", deviceID, index));
            ReturnState returnState;

            // Returns the position value whatever the call result, so a failed query yields
            // whatever the device call left in the out value.
            returnState = InstrumentControl.EluentProductionModuleControl.CockPos(deviceID, index, out var position);
            if (returnState != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "PistonPos", returnState);
            }
            Debug.Log(DebugLevel.Enter, Constant.End);

            return position;
        }

        private ReturnState IcCompensate(TimeProgramEntry entry, int port, Dosino dosinoParams)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.Log(DebugLevel.Enter, "DU_MakeStep");
            // Makes a zero-volume dosing step before the valve move. Its port differs from the one
            // used by the later DU_Cock only if the device interprets them differently.
            ReturnState result = InstrumentControl.EluentProductionModuleControl.DU_MakeStep(DeviceId, entry.Index, port, 0, Direction.FORWARD, DosinoTubingId, MinDosinoRate);
            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_MakeStep", result);
            }
            else
            {
                // Polling starts after the step is accepted, so WaitForIdle can see idle before
                // the valve command is sent.
                StartMonitor();

                Wait(500);
                WaitForIdle();

                CockMove valveRotationValue = GetIcValveRotation(dosinoParams);

                Debug.LogFormat(DebugLevel.Enter, string.Format("DU_Cock(deviceID={0}, port={1}, rot={2}, ValveNotOverPort={3})", DeviceId, port, valveRotationValue, (int)dosinoParams.ValveNotOverPort));
                // The valve move uses the same port as the zero-volume step. A failure here stops
                // polling, and the public Compensate then leaves the panel busy.
                result = InstrumentControl.EluentProductionModuleControl.DU_Cock(DeviceId, entry.Index, port, valveRotationValue, (int)dosinoParams.ValveNotOverPort);
                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Cock", result);
                    StopMonitor();
                }
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return result;
        }

        private ReturnState IcDosing(TimeProgramEntry entry, int port, float volume, float fillingRate, float dosingRate, Dosino dosinoParams)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.LogFormat(DebugLevel.Enter, "port: {0}, volume: {1}, fillingRate: {2}, dosingRate: {3}", port, volume, fillingRate, dosingRate);

            CockMove valveRotationValue = GetIcValveRotation(dosinoParams);
            Debug.LogFormat(DebugLevel.Enter, string.Format("DU_Cock(deviceID={0}, port={1}, rot={2}, ValveNotOverPort={3})", DeviceId, port, valveRotationValue, (int)dosinoParams.ValveNotOverPort));
            // The valve moves to the parsed port before the step. If this fails, nothing else is
            // sent and polling never starts.
            ReturnState result = InstrumentControl.EluentProductionModuleControl.DU_Cock(DeviceId, entry.Index, port, valveRotationValue, (int)dosinoParams.ValveNotOverPort);
            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Cock", result);
            }
            else
            {
                StartMonitor();

                Wait(500);
                WaitForIdle();

                Debug.Log(DebugLevel.Enter, "DU_MakeStep");
                Debug.LogFormat(DebugLevel.Enter, "DU_MakeStep({0}, {1}, {2}, {3}, {4}, {5})", DeviceId, (int)dosinoParams.TubingFillPort.Port,
                                volume, Direction.FORWARD, dosingRate, fillingRate);
                // Sends the configured fill-port tubing port rather than the port argument, and
                // passes dosingRate and fillingRate in the tubing and rate positions.
                result = InstrumentControl.EluentProductionModuleControl.DU_MakeStep(DeviceId, entry.Index, (int)dosinoParams.TubingFillPort.Port,
                                volume, Direction.FORWARD, dosingRate, fillingRate);
                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_MakeStep", result);
                    StopMonitor();
                }
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return result;
        }

        private ReturnState IcEjectToEnd(TimeProgramEntry entry, int port, float rate, Dosino dosinoParams)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.LogFormat(DebugLevel.Enter, "port: {0}, rate: {1}", port, rate);

            CockMove InstapRot = GetIcValveRotation(dosinoParams);

            Debug.Log(DebugLevel.Enter, "DU_Cock");
            Debug.LogFormat(DebugLevel.Enter, string.Format("DU_Cock(deviceID={0}, port={1}, rot={2}, ValveNotOverPort={3})", DeviceId, port, InstapRot, (int)dosinoParams.ValveNotOverPort));
            // The valve moves to the parsed port. The piston is driven to full travel only after
            // this move has reached idle.
            ReturnState result = InstrumentControl.EluentProductionModuleControl.DU_Cock(DeviceId, entry.Index, port, InstapRot, (int)dosinoParams.ValveNotOverPort);
            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Cock", result);
            }
            else
            {
                StartMonitor();

                Wait(500);
                WaitForIdle();

                Debug.Log(DebugLevel.Enter, "GoPos");
                // Drives the piston to full travel at the given rate.
                result = InstrumentControl.EluentProductionModuleControl.GoPos(DeviceId, entry.Index, MaxDosinoPistonPosition, rate);
                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "GoPos", result);
                    StopMonitor();
                }
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return result;
        }

        private ReturnState IcEjectToStop(TimeProgramEntry entry, int port, float rate, Dosino dosinoParams)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.LogFormat(DebugLevel.Enter, "port: {0}, rate: {1}", port, rate);

            CockMove InstapRot = GetIcValveRotation(dosinoParams);

            Debug.Log(DebugLevel.Enter, "DU_Cock");
            Debug.LogFormat(DebugLevel.Enter, string.Format("DU_Cock(deviceID={0}, port={1}, rot={2}, ValveNotOverPort={3})", DeviceId, port, InstapRot, (int)dosinoParams.ValveNotOverPort));
            ReturnState result = InstrumentControl.EluentProductionModuleControl.DU_Cock(DeviceId, entry.Index, port, InstapRot, (int)dosinoParams.ValveNotOverPort);
            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Cock", result);
            }
            else
            {
                StartMonitor();

                Wait(500);
                WaitForIdle();

                Debug.Log(DebugLevel.Enter, "DU_ToEnd");
                result = InstrumentControl.EluentProductionModuleControl.DU_ToEnd(DeviceId, entry.Index, rate);
                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_ToEnd", result);
                    StopMonitor();
                }
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return result;
        }

        private ReturnState IcEmpty(Dosino dosinoParams, TimeProgramEntry entry)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            // Empty and Prepare both use tubing volumes derived from the configured lengths of the
            // fill port and the two dosing ports, together with their preparation rates.
            int inPort = (int)dosinoParams.TubingFillPort.Port;
            // For example, a fill tubing length of 50 gives pi * 0.01 * 50 * 1000, about 1570.8
            // µL.
            float inVolume = GetTubeVolumeMicroLiter(dosinoParams.TubingFillPort.Length);
            float inRate = dosinoParams.PrepDosingRateFillPort;

            int outPort = (int)dosinoParams.TubingDosingPort1.Port;
            float outVolume = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort1.Length);
            float outRate = dosinoParams.PrepDosingRateDosingPort1;

            int specPort = (int)dosinoParams.TubingDosingPort2.Port;
            float specVolume = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort2.Length);
            float specRate = dosinoParams.PrepDosingRateDosingPort2;

            Debug.LogFormat(DebugLevel.Enter, "inPort:   {0}, inVolume:   {1}, inRate:   {2}", inPort, inVolume, inRate);
            Debug.LogFormat(DebugLevel.Enter, "outPort:  {0}, outVolume:  {1}, outRate:  {2}", outPort, outVolume, outRate);
            Debug.LogFormat(DebugLevel.Enter, "specPort: {0}, specVolume: {1}, specRate: {2}", specPort, specVolume, specRate);

            // The valve move for emptying uses the same configured rotation mapping as every other
            // valve command in this class.
            CockMove valveRotationValue = GetIcValveRotation(dosinoParams);

            Debug.Log(DebugLevel.Enter, "DU_Cock");
            Debug.Log(DebugLevel.Enter, string.Format("DU_Cock(deviceID={0}, outPort={1}, rot={2}, ValveNotOverPort={3})", DeviceId, outPort, valveRotationValue, (int)dosinoParams.ValveNotOverPort));
            // Switches the valve to the first dosing port before the empty command is sent.
            ReturnState result = InstrumentControl.EluentProductionModuleControl.DU_Cock(DeviceId, entry.Index, outPort, valveRotationValue, (int)dosinoParams.ValveNotOverPort);
            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Cock", result);
            }
            else
            {
                StartMonitor();

                Wait(500);
                WaitForIdle();

                Debug.Log(DebugLevel.Enter, "DU_Empty");
                // One device call carries all three port, volume and rate triples. Waiting for it
                // to finish is left to the public Empty.
                result = InstrumentControl.EluentProductionModuleControl.Empty(DeviceId, entry.Index,
                    inPort, inVolume, inRate,
                    outPort, outVolume, outRate,
                    specPort, specVolume, specRate);
                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "Empty", result);
                    StopMonitor();
                }
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return result;
        }

        private ReturnState IcExchangePosition(TimeProgramEntry entry, int port, float rate)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.LogFormat(DebugLevel.Enter, "port: {0}, rate: {1}", port, rate);

            Debug.Log(DebugLevel.Enter, "DU_Exchange");
            // Takes the parsed port and rate directly, without a valve move first.
            ReturnState result = InstrumentControl.EluentProductionModuleControl.DU_Exchange(DeviceId, entry.Index, port, rate);
            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Exchange", result);
            }
            else
            {
                // The exchange command starts monitoring with no wait. The public ExchangePosition
                // then waits 500 ms and waits for idle.
                StartMonitor();
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return result;
        }

        private ReturnState IcFill(TimeProgramEntry entry, int port, float rate, Dosino dosinoParams)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.LogFormat(DebugLevel.Enter, "port: {0}, rate: {1}", port, rate);

            CockMove InstapRot = GetIcValveRotation(dosinoParams);
            Debug.Log(DebugLevel.Enter, "DU_Cock");
            Debug.LogFormat(DebugLevel.Enter, string.Format("DU_Cock(deviceID={0}, port={1}, rot={2}, ValveNotOverPort={3})", DeviceId, port, InstapRot, (int)dosinoParams.ValveNotOverPort));
            // The valve moves to the parsed port, and DU_Fill below fills through that same port.
            ReturnState result = InstrumentControl.EluentProductionModuleControl.DU_Cock(DeviceId, entry.Index, port, InstapRot, (int)dosinoParams.ValveNotOverPort);
            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Cock", result);
            }
            else
            {
                StartMonitor();

                Wait(500);
                WaitForIdle();

                Debug.Log(DebugLevel.Enter, "DU_Fill");
                // Sent only after the valve has reached idle. A failure stops polling, and the
                // public Fill then logs the action as failed.
                result = InstrumentControl.EluentProductionModuleControl.DU_Fill(DeviceId, entry.Index, port, rate);
                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Fill", result);
                    StopMonitor();
                }
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return result;
        }

        private int IcGetCockPosition(TimeProgramEntry entry)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.Log(DebugLevel.Enter, "PistonPos");
            // Uses this control's DeviceId and entry.Index. The out position is returned whatever
            // the result.
            var returnState = InstrumentControl.EluentProductionModuleControl.CockPos(DeviceId, entry.Index, out var position);
            if (returnState != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "PistonPos", returnState);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return position;
        }

        private int IcGetCylVolume(int device, int index)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            // A failed call is only logged. Its out volume is still returned and used as the
            // cylinder volume in the aspiration check.
            var returnState = InstrumentControl.EluentProductionModuleControl.GetCylVolume(device, index, out var volume);
            if (returnState != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0} ({1}): {2}", "GetCylVolume", device, returnState);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return volume;
        }

        private int IcGetPistonPosition(int deviceID, int index)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.Log(DebugLevel.Enter, "IcPistonPosition");
            ReturnState returnState;

            // Same query as the entry overload, but the device id and index are passed in
            // explicitly.
            returnState = InstrumentControl.EluentProductionModuleControl.PistonPos(deviceID, index, out var position);
            if (returnState != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "PistonPosition", returnState);
            }
            Debug.Log(DebugLevel.Enter, Constant.End);

            return position;
        }

        private int IcGetPistonPosition(TimeProgramEntry entry)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.Log(DebugLevel.Enter, "PistonPos");
            var returnState = InstrumentControl.EluentProductionModuleControl.PistonPos(DeviceId, entry.Index, out var position);
            if (returnState != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "PistonPos", returnState);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return position;
        }

        private ReturnState IcPrepare(Dosino dosinoParams, TimeProgramEntry entry)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            // Uses the same tubing-derived triples as IcEmpty, so a tubing length change in
            // DosinoConfig affects both actions.
            int inPort = (int)dosinoParams.TubingFillPort.Port;
            float inVolume = GetTubeVolumeMicroLiter(dosinoParams.TubingFillPort.Length);
            float inRate = dosinoParams.PrepDosingRateFillPort;

            int outPort = (int)dosinoParams.TubingDosingPort1.Port;
            float outVolume = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort1.Length);
            float outRate = dosinoParams.PrepDosingRateDosingPort1;

            int specPort = (int)dosinoParams.TubingDosingPort2.Port;
            float specVolume = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort2.Length);
            float specRate = dosinoParams.PrepDosingRateDosingPort2;

            Debug.LogFormat(DebugLevel.Enter, "inPort: {0}, inVolume: {1}, inRate: {2}", inPort, inVolume, inRate);
            Debug.LogFormat(DebugLevel.Enter, "outPort: {0}, outVolume: {1}, outRate: {2}", outPort, outVolume, outRate);
            Debug.LogFormat(DebugLevel.Enter, "specPort: {0}, specVolume: {1}, specRate: {2}", specPort, specVolume, specRate);

            CockMove valveRotationValue = GetIcValveRotation(dosinoParams);
            Debug.Log(DebugLevel.Enter, "DU_Cock");
            Debug.LogFormat(DebugLevel.Enter, string.Format("DU_Cock(deviceID={0}, port={1}, rot={2}, ValveNotOverPort={3})", DeviceId, outPort, valveRotationValue, (int)dosinoParams.ValveNotOverPort));
            // The valve moves to the first dosing port before the preparation command, as in
            // IcEmpty.
            ReturnState result = InstrumentControl.EluentProductionModuleControl.DU_Cock(DeviceId, entry.Index, outPort, valveRotationValue, (int)dosinoParams.ValveNotOverPort);
            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Cock", result);
            }
            else
            {
                StartMonitor();

                Wait(500);
                WaitForIdle();

                Debug.Log(DebugLevel.Enter, "DU_Prep");
                // Sent only after the valve has reached idle. A failure stops polling, and the
                // public Prepare then logs a failure.
                result = InstrumentControl.EluentProductionModuleControl.DU_Prep(
                    DeviceId, entry.Index,
                    inPort, inVolume, inRate,
                    outPort, outVolume, outRate,
                    specPort, specVolume, specRate);
                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "DU_Prep", result);
                    StopMonitor();
                }
            }

            Debug.Log(DebugLevel.Enter, Constant.End);

            return result;
        }

        private int IcState()
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            // Returns DOS_STAT_UNDEFINED when no module control is present or the query fails. A
            // state-changed event is raised only on a successful query.
            DeviceState state = DeviceState.DOS_STAT_UNDEFINED;
            if (InstrumentControl.EluentProductionModuleControl != null)
            {
                // Queries the state by DeviceId alone. The event that follows carries this
                // control's Index.
                var result = InstrumentControl.EluentProductionModuleControl.StateOfDevice(DeviceId, out state);
                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "StateOfDevice", result);
                }
                else
                {
                    // The event is raised on every successful query, including repeated polls with
                    // the same state.
                    var eventArgs = new IcStateChangedEventArgs
                    {
                        InstrumentId = InstrumentControl.InstrumentID,
                        DeviceId = DeviceId,
                        Index = Index,
                        State = state
                    };

                    RaiseStateChanged(eventArgs);
                }
            }

            Debug.LogFormat(DebugLevel.Enter, "StateOfDevice: {0}", state);
            Debug.Log(DebugLevel.Enter, Constant.End);
            return (int)state;
        }

        private void IcStop(int deviceID, int msbPort, LogExecutionType logExecutionType, out string errorMessage)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            Debug.Log(DebugLevel.Enter, "Stop");
            // The stop is sent per device and does not take the dosino index.
            ReturnState returnState = InstrumentControl.EluentProductionModuleControl.Stop(deviceID);

            // Starts as succeeded, so only a non-Ok stop result is logged as failed.
            var executionState = ExecutionState.succeeded;
            if (returnState != ReturnState.Ok)
            {
                executionState = ExecutionState.failed;
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "Stop", returnState);
            }

            // msbPort is the 1-based index passed in by Stop. It is used only as the first slot of
            // the log list.
            var SubMethodName0 = LogHelper.Instance.GetParamList(null, msbPort.ToString(), string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, configDataObject.DeviceName, string.Empty);
            var subMethodName1 = LogHelper.Instance.GetParamList(null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
            // The action type is fixed to DosinoStop, whatever action was running when Stop was
            // called.
            errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, LogActionType.DosinoStop, executionState, SubMethodName0, subMethodName1);

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        private void IcUpdateGeneralErrors(int deviceId)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                var index = 0;
                var hasError = false;
                // Reads errors at increasing indices until one comes back empty, and reports each
                // one as a failure. A failed read leaves hasError as it was: on the first read it
                // ends the loop, and after an error it retries the same index.
                do
                {
                    Debug.Log(DebugLevel.Enter, "GetGeneralError");
                    var result = InstrumentControl.EluentProductionModuleControl.GetGeneralError(deviceId, index, out var error);
                    if (result == ReturnState.Ok)
                    {
                        if (error.Length > 0)
                        {
                            hasError = true;

                            var errorText = GetErrorDescription(error);

                            var text = string.Format("General error ({2}): {0} ({1})", errorText, error, index);
                            Debug.LogErrorFormat(DebugLevel.Enter, text);
                            RaiseInstrumentFailed(text);

                            index++;
                        }
                        else
                        {
                            hasError = false;
                        }
                    }
                    else
                    {
                        Debug.LogErrorFormat(DebugLevel.Enter, "GetGeneralError({1}) result : {0}", result, index);
                    }

                } while (hasError);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        private void IcUpdateSpecificErrors(int deviceId)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                var index = 0;
                var hasError = false;
                // Uses the same index walk as the general-error loop, but over device-specific
                // errors.
                do
                {
                    Debug.Log(DebugLevel.Enter, "GetSpecificError");
                    var result = InstrumentControl.EluentProductionModuleControl.GetSpecificError(deviceId, index, out var error);
                    if (result == ReturnState.Ok)
                    {
                        if (error.Length > 0)
                        {
                            hasError = true;

                            var errorText = GetErrorDescription(error);

                            var text = string.Format("Dosino processor specific error ({2}): {0} ({1})", errorText, error, index);
                            Debug.LogErrorFormat(DebugLevel.Enter, text);
                            RaiseInstrumentFailed(text);

                            index++;
                        }
                        else
                        {
                            hasError = false;
                        }
                    }
                    else
                    {
                        Debug.LogErrorFormat(DebugLevel.Enter, "GetSpecificError({1}) result : {0}", result, index);
                    }

                } while (hasError);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        private double IcVolume(int deviceID, int index)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            // A failure is only logged. The out value is returned anyway.
            var returnState = InstrumentControl.EluentProductionModuleControl.Volume(deviceID, index, out var volume);
            if (returnState != ReturnState.Ok)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}: {1}", "Volume", returnState);
            }

            Debug.LogFormat(DebugLevel.Enter, "volume: {0}", volume);
            Debug.Log(DebugLevel.Enter, Constant.End);

            return volume;
        }

        /// <summary>
        /// Non-blocking check of the stop flag. The flag stays set until the next operation calls
        /// mStop.Reset().
        /// </summary>
        private bool IsStopped()
        {
            return mStop.WaitOne(0);
        }

        private void PollDosinoState()
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            // The last volume and valve position are shared across all dosinos, so with more than
            // one unit each unit's value is compared against the previous unit's value.
            foreach (var dosino in Dosinos)
            {
                // Volume returns a double. The float cast matches the type of mLastVolume and of
                // the value sent in the event.
                var actVolume = (float)Volume(dosino.InstrumentID, dosino.DeviceID, dosino.Index);
                // A comparison with zero tolerance only logs the change. The exact comparison
                // below decides whether to raise an event.
                if (!actVolume.AlmostEquals(mLastVolume, 0f))
                {
                    Debug.Log(DebugLevel.Enter, "Changed");
                }
                if (mLastVolume != actVolume)
                {
                    mLastVolume = actVolume;
                    RaiseDosinoStatusChanged(new DosinoStatus
                    {
                        InstrumentID = dosino.InstrumentID,
                        DeviceID = dosino.DeviceID,
                        Index = dosino.Index,
                        Property = DosinoPropertyEnum.Volume,
                        Value = actVolume,
                        Type = ItemValueType.Float
                    });
                }

                // Goes through the internal CockPosition, so a thrown query returns -1, which then
                // counts as a change and is reported.
                var actCockPositio = CockPosition(dosino.InstrumentID, dosino.DeviceID, dosino.Index);
                if (mLastCurrentPosition != actCockPositio)
                {
                    mLastCurrentPosition = actCockPositio;
                    RaiseDosinoStatusChanged(new DosinoStatus
                    {
                        InstrumentID = dosino.InstrumentID,
                        DeviceID = dosino.DeviceID,
                        Index = dosino.Index,
                        Property = DosinoPropertyEnum.CockPosition,
                        Value = actCockPositio,
                        Type = ItemValueType.Integer
                    });
                }
            }
            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// status poller for polling the status
        /// </summary>
        private void PollStatus()
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            // Status() raises a state-changed event on every successful poll, whether or not the
            // state has changed.
            int status = Status();
            Debug.Log(DebugLevel.Enter, "update lastStatus");
            // Written on the timer thread and read by WaitForIdle on the action thread. A -1 from
            // an exception in Status is stored as well.
            mLastStatus = status;

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        private void RaiseAspirateVolumeError(float volume)
        {
            // F4 formats the volume with four decimals, for example 2.5 becomes 2.5000, using the
            // current culture's decimal separator.
            RaiseInstrumentFailed(string.Format("Cannot aspirate {0:F4} ml, please correct the volume.", volume));
        }

        private void RaiseDosingRate(TimeProgramEntry entry, double rate)
        {
            // The float rate widens to double and is sent as a Float-typed DosingRate update.
            RaiseDosinoStatusChanged(new DosinoStatus
            {
                InstrumentID = entry.InstrumentID,
                DeviceID = DeviceId,
                Index = entry.Index,
                Property = DosinoPropertyEnum.DosingRate,
                Value = rate,
                Type = ItemValueType.Float
            });
        }

        private void RaiseDosinoStatusChanged(DosinoStatus info)
        {
            // Returns early when there is no subscriber. Handlers run on the calling thread, which
            // is the timer thread for polling updates.
            if (DosinoStatusChanged == null)
            {
                return;
            }

            Debug.LogFormat(DebugLevel.Enter, "Index: {0}, Id: {1}, Value {2}", info.Index, info.Property, info.Value);
            DosinoStatusChanged(info);
        }

        private void RaiseInstrumentFailed(string msg)
        {
            // Sends the failure under the instrument's DeviceID. The status update below uses this
            // control's DeviceId and Index instead.
            RaiseStateChanged(new IcStateChangedEventArgs
            {
                State = DeviceState.ERROR,
                InstrumentId = InstrumentControl.InstrumentID,
                DeviceId = InstrumentControl.DeviceID,
                Info = msg
            });

            // set ProcessorStatus
            RaiseDosinoStatusChanged(new DosinoStatus
            {
                InstrumentID = InstrumentControl.InstrumentID,
                DeviceID = DeviceId,
                Index = Index,
                Property = DosinoPropertyEnum.Status,
                Value = (int)DeviceState.ERROR,
                Type = ItemValueType.Integer
            });
        }

        private void RaiseStateChanged(IcStateChangedEventArgs info)
        {
            // Returns early when there is no subscriber. Otherwise the handler receives this
            // control as the sender.
            if (DosinoStateChanged == null)
            {
                return;
            }

            Debug.LogFormat(DebugLevel.Enter, "DeviceId: {0}, State: {1}", info.DeviceId, info.State);
            DosinoStateChanged(this, info);
        }

        /// <summary>
        /// Uses entry.DeviceID, while SetControlPanelStatusIdle uses this control's DeviceId, so
        /// both must name the same device for the panel to pair busy and idle.
        /// </summary>
        private void SetControlPanelStatusBusy(TimeProgramEntry entry)
        {
            //update Control Panel
            RaiseDosinoStatusChanged(new DosinoStatus
            {
                InstrumentID = entry.InstrumentID,
                DeviceID = entry.DeviceID,
                Index = entry.Index,
                Property = DosinoPropertyEnum.Status,
                Value = (int)DeviceState.DOS_STAT_BUSY,
                Type = ItemValueType.Integer
            });
        }

        private void SetControlPanelStatusIdle(TimeProgramEntry entry)
        {
            //update Control Panel
            RaiseDosinoStatusChanged(new DosinoStatus
            {
                InstrumentID = entry.InstrumentID,
                DeviceID = DeviceId,
                Index = entry.Index,
                Property = DosinoPropertyEnum.Status,
                Value = (int)DeviceState.DOS_STAT_IDLE,
                Type = ItemValueType.Integer
            });
        }

        /// <summary>
        /// Timer callback that runs on a thread-pool thread. The timer is disabled while a poll
        /// runs, so polls never overlap. It is re-enabled only while mTimerEnabled is still set, so
        /// a StopMonitor call during a poll ends the polling cycle.
        /// </summary>
        private void TimerElapsed(object sender, TimerElapsedEventArgs e)
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            try
            {
                mPollingTimer.Enabled = false;
                Debug.Log(DebugLevel.Enter, " pollingTimer.Enabled = false");

                // Get Events for all Dosinos
                PollStatus();
                // Status is polled first, so mLastStatus is refreshed before the volume and
                // cock-position events of the same tick are raised.
                PollDosinoState();

                // get start/stop timer enabled
                var timerEnabled = mTimerEnabled.WaitOne(0);
                mPollingTimer.Enabled = timerEnabled;
                // The first tick after StartMonitor fires after 10 ms, and every later tick fires
                // after 250 ms.
                mPollingTimer.Interval = 250;
                Debug.LogFormat(DebugLevel.Enter, "pollingTimer.Enabled = {0}", timerEnabled);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(DebugLevel.Enter, "{0}", ex);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        /// <summary>
        /// Blocks for up to the given time. Stop sets mWait to cut the wait short, and the call
        /// returns at once if a stop is already pending.
        /// </summary>
        private void Wait(int milliseconds)
        {
            if (IsStopped())
            {
                return;
            }

            // Clears any earlier Stop signal so that this wait runs its full time unless Stop is
            // called again while it waits.
            mWait.Reset();
            // The second argument is the exitContext flag of WaitHandle.WaitOne. The wait ends
            // either at the timeout or when mWait is set.
            mWait.WaitOne(milliseconds, false);
        }

        private void WaitForIdle()
        {
            Debug.Log(DebugLevel.Enter, Constant.Start);

            // Resets the cached status so that an DOS_STAT_IDLE status left over from an earlier poll
            // cannot end the wait before the device has reported its current state.
            mLastStatus = 22; // DeviceState.DOS_STAT_UNDEFINED = 22
            // Loops until the polling timer has stored DOS_STAT_IDLE in mLastStatus or Stop has been
            // called. Without StartMonitor the timer never updates mLastStatus, so this loop ends
            // only through Stop. The non-short-circuit '&' evaluates both sides on every pass.
            while ((mLastStatus != (int)DeviceState.DOS_STAT_IDLE) & !IsStopped())
            {
                Debug.LogFormat(DebugLevel.Enter, "lastStatus: {0}", (OEMInterface.DeviceState)mLastStatus);
                // Checks every 100 ms. After its first tick, the timer updates mLastStatus only
                // every 250 ms, so a few passes may see the same value.
                Wait(100);
            }

            Debug.Log(DebugLevel.Enter, Constant.End);
        }

        #endregion Private methods
    }
}
