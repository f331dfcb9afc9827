/*
 * Drives Dosino dosing units through the MainControl of an instrument control. Each public
 * operation reads named parameters from a time program entry, sends valve and piston commands,
 * waits for the device to return to idle, then builds a log message and reports its status. The
 * device calls follow a fixed order: turn the valve, start the status monitor, wait until the
 * device is idle, send the piston command, then wait for idle again and stop the monitor. A
 * System.Timers.Timer polls device state, volume and valve position on a pool thread and stores
 * the last status in a field that the waiting loop reads. Stop sets two ManualResetEvents, which
 * end any wait early and make the running operation skip its next command.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Timers;
using Velvivel.IC.Control;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.RCNet.LogHelpers;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable.UserControls.Dosino;
using Agilent.RapidControl.Types;
using Velvivel.IC.Control.ErrorResource;
using static Velvivel.IC.Method.FloatExtensions;

namespace Velvivel.IC.RCNet.Virgo.Control
{
    /// <summary>
    /// Construction sets up only the polling timer. Dosinos, InstrumentControl, DosinoConfig and
    /// DeviceId are read by the operations and are assigned by the owner afterwards. Dispose
    /// releases the timer, the events and the MainControl of InstrumentControl.
    /// </summary>
    internal class DosinoControl: IDisposable
    {
        #region Properties

        /// <summary>
        /// Every configured dosino. Stop sends a stop to each one, the polling loop reads the
        /// volume and valve position of each one, and GetDosinoParams searches the list by serial
        /// number.
        /// </summary>
        public List<Velvivel.IC.Method.Instruments.MSBDevices.Dosino> Dosinos { get; set; }

        /// <summary>
        /// Its MainControl carries every device call made here, and Dispose disposes that
        /// MainControl as well.
        /// </summary>
        public InstrumentControl InstrumentControl { get; set; }

        /// <summary>
        /// Configuration handed to the Ic operations: the valve rotation direction, the port the
        /// valve must not pass, and the tubing ports, lengths and rates that Prepare, Empty and
        /// Dosing use.
        /// </summary>
        public Velvivel.IC.Method.Instruments.MSBDevices.Dosino DosinoConfig { get; set; }

        /// <summary>
        /// Appears only in raised state and status events. The device commands take their index
        /// from the time program entry instead.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Device address passed to every MainControl command issued for an entry. It is also the
        /// DeviceID reported in most status events.
        /// </summary>
        public int DeviceId { get; set; }

        #endregion

        #region Fields

        private const string ManualControl = "ManualControl";

        /// <summary>
        /// GetErrors event handler
        /// </summary>
        private readonly ManualResetEvent mGetErrors = new ManualResetEvent(false);
        /// <summary>
        /// PollStatus event handler
        /// </summary>
        private readonly System.Timers.Timer mPollingTimer = new System.Timers.Timer();
        /// <summary>
        /// Stop event handler
        /// </summary>
        private readonly ManualResetEvent mStop = new ManualResetEvent(false);
        /// <summary>
        /// PollStatus event handler
        /// </summary>
        private readonly ManualResetEvent mTimerEnabled = new ManualResetEvent(false);
        /// <summary>
        /// Wait event handler
        /// </summary>
        private readonly ManualResetEvent mWait = new ManualResetEvent(false);

        /// <summary>
        /// Last valve position seen by PollDosinoState. A status event is raised only when a newly
        /// read position differs from it.
        /// </summary>
        private int mLastCurrentPosition = 0;
        /// <summary>
        /// Last piston position reported after Aspirate or Dosing, so an unchanged position raises
        /// no event.
        /// </summary>
        private int mLastPistonPosition = 0;
        /// <summary>
        /// Holds last IC status
        /// </summary>
        private int mLastStatus = (int)DeviceState.DOS_STAT_UNDEFINED;
        /// <summary>
        /// Last volume read by PollDosinoState. It is one value for the whole loop and holds the
        /// volume of whichever dosino was polled last.
        /// </summary>
        private float mLastVolume = 0;
        /// <summary>
        /// Supplies the device name placed in the log parameter lists built by the operations and
        /// by IcStop.
        /// </summary>
        private readonly ConfigurationObject configDataObject;
        #endregion

        #region Events

        /// <summary>
        /// Status changed handler
        /// </summary>
        /// <param name="info"></param>
        public delegate void DosinoStatusChangedHandler(DosinoStatus info);

        /// <summary>
        /// IC state changed event
        /// </summary>
        public event DosinoStatusChangedHandler DosinoStatusChanged;

        /// <summary>
        /// IC state changed handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void IcStateChangedEventHandler(object sender, IcStateChangedEventArgs e);

        /// <summary>
        /// IC state changed event
        /// </summary>
        public event IcStateChangedEventHandler DosinoStateChanged;

        #endregion

        #region Public Methods
        /// <summary>
        /// The timer starts disabled. Its 1 ms interval is replaced by StartMonitor (10 ms) before
        /// the first tick and by TimerElapsed (250 ms) after it. Elapsed runs on a pool thread, so
        /// polling runs alongside the operation that blocks in WaitForIdle.
        /// </summary>
        public DosinoControl(ConfigurationObject configurationObject)
        {
            configDataObject = configurationObject;
            // - set up a polling event handler
            mPollingTimer.Enabled = false;
            mPollingTimer.Elapsed += TimerElapsed;
            mPollingTimer.Interval = 1;
        }

        /// <summary>
        /// Aspirate
        /// </summary>
        public void Aspirate(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                // Busy is raised before any parsing, so the panel shows busy even if parsing or
                // the device call fails. Idle is reported only on the Ok path below.
                SetControlPanelStatusBusy(entry);

                // mStop stays set after a Stop until an operation resets it here. Without this
                // reset every Wait and WaitForIdle would return at once, and
                // StoppedWhileValveTurns would abort the new command.
                mStop.Reset();
               
                // A missing or unparsable parameter leaves its value at 0, or the volume selection
                // empty, and is only logged. The command is still sent with those values. A rate
                // that parses raises a DosingRate status event.
                GetAspirateParams(entry, out int portValue, out float volumeValue, out float rateValue, out string volumeInputValue);

                // IcAspirate first compares the volume with what the current piston position
                // allows. If the volume is too large, it raises an error event and returns
                // CommunicationError without sending any command.
                var returnState = IcAspirate(entry, portValue, volumeValue, rateValue, DosinoConfig);
                var state = ExecutionState.failed;
                // Ok means the piston command was accepted. The steps that follow wait for the
                // device to finish.
                if (returnState == ReturnState.Ok)
                {
                    state = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.SUCCESS;
                    mGetErrors.Set();
                    // Wait returns early after a Stop. WaitForIdle then blocks until the poll
                    // stores an idle status or Stop is set.
                    Wait(500);
                    WaitForIdle();
                    // StopMonitor resets mTimerEnabled, so the timer is not re-armed after its
                    // current tick. The piston read below is made directly and does not depend on
                    // polling.
                    StopMonitor();
                    // Raises a PistonPosition event only if the position differs from the last one
                    // reported.
                    GetPistonPosition(entry);
                    SetControlPanelStatusIdle(entry);
                }
                // Default layout: step number (entry index plus one), port, rate, volume in
                // invariant culture, then the device name in the eighth slot. Unused slots get
                // empty strings.
                IList<IList<string>> parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), portValue.ToString(), rateValue.ToString(CultureInfo.InvariantCulture), volumeValue.ToString(CultureInfo.InvariantCulture), "", "", "", configDataObject.DeviceName, "");
                // Time program logging inserts the volume selection before the volume and adds the
                // parallel flag in the last slot, so the slot positions differ from the default
                // layout.
                if (logExecutionType == LogExecutionType.TimeProgram)
                    parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), portValue.ToString(), rateValue.ToString(CultureInfo.InvariantCulture), volumeInputValue.ToString(CultureInfo.InvariantCulture), volumeValue.ToString(CultureInfo.InvariantCulture), "", "", configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");
                
                // No result values are reported, so every result slot is empty.
                IList<IList<string>> resultList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                // errorMessage is built for success and failure alike. errorCode becomes SUCCESS
                // only on the Ok path and otherwise keeps the caller's value.
                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, state, parameters, resultList);
            }
            catch (Exception e)
            {
                // Any exception is only logged, for example one from a null MainControl or from
                // two parameters with the same name. errorMessage and errorCode then keep whatever
                // was assigned before the throw.
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// ChangePort
        /// </summary>
        public void ChangePort(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                SetControlPanelStatusBusy(entry);

                mStop.Reset();

                // Only the Port parameter is read. A missing one gives port 0.
                GetChangePortParams(entry, out int portValue);

                // Only turns the valve. No piston command follows, so no stop check is made
                // between two commands.
                var returnState = IcChangePort(entry, portValue, DosinoConfig);
                var state = ExecutionState.failed;
                if (returnState == ReturnState.Ok)
                {
                    state = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.SUCCESS;
                    mGetErrors.Set();
                    // Same completion sequence as the other operations: a pause of up to 500 ms, a
                    // wait for idle, stop polling, then report idle.
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }

                // The parallel flag is in the third slot here, and the layout is the same for
                // every execution type.
                IList<IList<string>> parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), portValue.ToString(), entry.Parallel ? "Yes" : "No", "", "", "", "", configDataObject.DeviceName, "");
                IList<IList<string>> resultList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, state, parameters, resultList);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Get cock position
        /// </summary>
        /// <returns></returns>
        public int CockPosition(TimeProgramEntry entry)
        {
            Debug.Log(1, "start");
            try
            {
                // Returns the value written by CockPos even when that call reports an error. Only
                // an exception leads to -1.
                return IcGetCockPosition(entry);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
            // Reached only after an exception, which was logged above.
            return -1;
        }

        /// <summary>
        /// Compensate
        /// </summary>
        /// <param name="entry"></param>
        public void Compensate(TimeProgramEntry entry)
        {
            Debug.Log(1, "start");
            try
            {
                // Compensate has no ref error parameters, so a failure shows only in the debug log
                // and in the busy status, which only the Ok path replaces with idle.
                SetControlPanelStatusBusy(entry);

                mStop.Reset();

                GetCompensateParams(entry, out int portValue);

                // IcCompensate sends a zero-volume piston step first and turns the valve
                // afterwards, the reverse of the order the other operations use.
                var returnState = IcCompensate(entry, portValue, DosinoConfig);
                if (returnState == ReturnState.Ok)
                {
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }
        public void Dispose()
        {
            // Releases the timer, then the four events, then MainControl. An exception, for
            // example from a null InstrumentControl, is logged and skips the disposals that follow
            // it.
            try
            {
                if (mPollingTimer != null)
                    mPollingTimer.Dispose();

                if (mTimerEnabled != null)
                    mTimerEnabled.Dispose();

                if (mGetErrors != null)
                    mGetErrors.Dispose();

                if (mWait != null)
                    mWait.Dispose();

                if (mStop != null)
                    mStop.Dispose();

                // The null-conditional skips a null MainControl, but InstrumentControl itself must
                // be set for this line to run.
                InstrumentControl.MainControl?.Dispose();
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
        }

        /// <summary>
        /// Doses a volume. The valve turns to the entry's port, then the piston moves forward with
        /// the dosing and filling rates. Afterwards the piston position and the idle status are
        /// reported.
        /// </summary>
        public void Dosing(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                SetControlPanelStatusBusy(entry);

                mStop.Reset();

                // Parsing DosingRate raises a DosingRate status event before any device command is
                // sent. FillingRate raises no event.
                GetDosingParams(entry, out int portValue, out float volumeValue, out float fillingRateValue, out float dosingRateValue, out string volumeInputValue);

                // IcDosing sends the piston step through the configured fill tubing port, not
                // through the port the valve was turned to.
                var returnState = IcDosing(entry, portValue, volumeValue, fillingRateValue, dosingRateValue, DosinoConfig);

                var state = ExecutionState.failed;
                if (returnState == ReturnState.Ok)
                {
                    state = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.SUCCESS;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    GetPistonPosition(entry);
                    SetControlPanelStatusIdle(entry);
                }

                // Default layout: step number, port, dosing rate, filling rate, volume. The time
                // program layout inserts the volume selection before the volume and adds the
                // parallel flag.
                IList<IList<string>> parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), portValue.ToString(), dosingRateValue.ToString(CultureInfo.InvariantCulture), fillingRateValue.ToString(CultureInfo.InvariantCulture), volumeValue.ToString(CultureInfo.InvariantCulture), "", "", configDataObject.DeviceName, "");

                if (logExecutionType == LogExecutionType.TimeProgram)
                    parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), portValue.ToString(), dosingRateValue.ToString(CultureInfo.InvariantCulture), fillingRateValue.ToString(CultureInfo.InvariantCulture), volumeInputValue.ToString(CultureInfo.InvariantCulture), volumeValue.ToString(CultureInfo.InvariantCulture), "", configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");

                IList<IList<string>> resultList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, state, parameters, resultList);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// EjectToEnd
        /// </summary>
        public void EjectToEnd(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                SetControlPanelStatusBusy(entry);

                mStop.Reset();

                // Rate parsing goes through GetRateValue, which raises a DosingRate event when the
                // rate parses.
                GetEjectToEndParams(entry, out int portValue, out float rateValue);

                // IcEjectToEnd turns the valve, then drives the piston to position 10000 with
                // GoPos at the given rate.
                var returnState = IcEjectToEnd(entry, portValue, rateValue, DosinoConfig);
                var state = ExecutionState.failed;
                if (returnState == ReturnState.Ok)
                {
                    state = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.SUCCESS;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }

                // Includes the parallel flag whatever the execution type.
                IList<IList<string>> parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), portValue.ToString(), rateValue.ToString(CultureInfo.InvariantCulture), "", "", "", "", configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");
                IList<IList<string>> resultList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, state, parameters, resultList);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Empty
        /// </summary>
        public void Empty(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                SetControlPanelStatusBusy(entry);

                mStop.Reset();

                // No entry parameters are read. Ports, tube volumes and rates all come from
                // DosinoConfig, and the entry supplies only the index.
                var returnState = IcEmpty(DosinoConfig, entry);
                var state = ExecutionState.failed;
                if (returnState == ReturnState.Ok)
                {
                    state = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.SUCCESS;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }

                // Outside time programs only the step number is logged. Time programs add the
                // device name and the parallel flag.
                IList<IList<string>> parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), "", "", "", "", "", "", "", "");
                if (logExecutionType == LogExecutionType.TimeProgram)
                    parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), "", "", "", "", "", "", configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");
                IList<IList<string>> resultList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, state, parameters, resultList);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// ExchangePosition
        /// </summary>
        public void ExchangePosition(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                SetControlPanelStatusBusy(entry);

                mStop.Reset();

                // Uses GetRateValue, so a parsed rate also raises a DosingRate event.
                GetExchangePositionParams(entry, out int portValue, out float rateValue);

                // No DosinoConfig is passed. The exchange is a single DU_Exchange call without a
                // preceding valve turn.
                var returnState = IcExchangePosition(entry, portValue, rateValue);
                var state = ExecutionState.failed;
                if (returnState == ReturnState.Ok)
                {
                    state = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.SUCCESS;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }

                IList<IList<string>> parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), portValue.ToString(), rateValue.ToString(CultureInfo.InvariantCulture), "", "", "", "", configDataObject.DeviceName, "");
                IList<IList<string>> resultList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, state, parameters, resultList);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Fill
        /// </summary>
        public void Fill(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                SetControlPanelStatusBusy(entry);

                mStop.Reset();

                // Uses its own Rate parsing, which, unlike GetRateValue, raises no DosingRate
                // event.
                GetFillParams(entry, out int portValue, out float rateValue);

                var returnState = IcFill(entry, portValue, rateValue, DosinoConfig);
                var state = ExecutionState.failed;
                if (returnState == ReturnState.Ok)
                {
                    state = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.SUCCESS;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }

                // The two layouts differ only in the last slot, which holds the parallel flag in
                // time programs.
                IList<IList<string>> parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), portValue.ToString(), rateValue.ToString(CultureInfo.InvariantCulture), "", "", "", "", configDataObject.DeviceName, "");
                if (logExecutionType == LogExecutionType.TimeProgram)
                    parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), portValue.ToString(), rateValue.ToString(CultureInfo.InvariantCulture), "", "", "", "", configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");
                IList<IList<string>> resultList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, state, parameters, resultList);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Get piston position
        /// </summary>
        /// <returns></returns>
        public int PistonPosition(TimeProgramEntry entry)
        {
            Debug.Log(1, "start");
            try
            {
                // Uses DeviceId and the entry index. The value from PistonPos is returned even if
                // that call reported an error.
                return IcGetPistonPosition(entry);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
            return -1;
        }

        /// <summary>
        /// Prepare
        /// </summary>
        public void Prepare(TimeProgramEntry entry, LogExecutionType logExecutionType, LogActionType logActionType, ref ELogErrorCodes errorCode, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                SetControlPanelStatusBusy(entry);

                mStop.Reset();

                // Like Empty, everything but the index comes from DosinoConfig.
                var returnState = IcPrepare(DosinoConfig, entry);
                var state = ExecutionState.failed;
                if (returnState == ReturnState.Ok)
                {
                    state = ExecutionState.succeeded;
                    errorCode = ELogErrorCodes.SUCCESS;
                    mGetErrors.Set();
                    Wait(500);
                    WaitForIdle();
                    StopMonitor();
                    SetControlPanelStatusIdle(entry);
                }

                IList<IList<string>> parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), "", "", "", "", "", "", "", "");
                if (logExecutionType == LogExecutionType.TimeProgram)
                    parameters = LogHelper.Instance.GetParamList(null, (entry.Index + 1).ToString(), "", "", "", "", "", "", configDataObject.DeviceName, entry.Parallel ? "Yes" : "No");
                IList<IList<string>> resultList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

                errorMessage = LogHelper.Instance.GetErrorMessage(logExecutionType, logActionType, state, parameters, resultList);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Starts the monitor timer.
        /// </summary>
        public void StartMonitor()
        {
            Debug.Log(1, "start");

            // Set before enabling the timer, so the first tick finds it set and re-arms itself.
            mTimerEnabled.Set();

            // Cleared so that an idle status from an earlier command cannot end the next wait.
            // WaitForIdle clears it again when it starts.
            mLastStatus = (int)DeviceState.DOS_STAT_UNDEFINED;

            // The first poll comes after 10 ms. TimerElapsed then switches to 250 ms between
            // polls.
            mPollingTimer.Interval = 10;
            mPollingTimer.Enabled = true;

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Status
        /// </summary>
        /// <returns></returns>
        public int Status()
        {
            Debug.Log(1, "start");
            try
            {
                // IcState raises DosinoStateChanged on every successful read, so every poll
                // notifies subscribers whether or not the state changed.
                return IcState();
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
            // -1 marks an exception. PollStatus stores it, and WaitForIdle treats it as not idle.
            return -1;
        }

        /// <summary>
        /// Stops the monitor timer.
        /// </summary>
        public void StopMonitor()
        {
            Debug.Log(1, "start");

            // Resetting mTimerEnabled is what ends polling: a tick that is already running reads
            // it at its end and leaves the timer disabled.
            mTimerEnabled.Reset();
            mGetErrors.Reset();

            mPollingTimer.Enabled = false;
            mPollingTimer.Stop();
            // Restores the constructor's interval. StartMonitor overwrites it before the next
            // enable.
            mPollingTimer.Interval = 1;

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Get volume
        /// </summary>
        /// <returns></returns>
        public double Volume(int instrumentID, int deviceID, int index)
        {
            Debug.Log(1, "start");
            try
            {
                Debug.LogFormat(1, "deviceID = {0}, index = {1}", deviceID, index);
                // Passes deviceID and index to IcVolume, which returns the device value even after
                // a logged error. Only an exception gives -1.
                return IcVolume(deviceID, index);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
            return -1;
        }

        /// <summary>
        /// Get cock position
        /// </summary>
        /// <returns></returns>
        internal int CockPosition(int instrumentID, int deviceID, int index)
        {
            Debug.Log(1, "start");
            try
            {
                // This overload takes explicit IDs, so the poll can address any configured dosino
                // rather than only DeviceId.
                return IcCockPosition(deviceID, index);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
            return -1;
        }

        /// <summary>
        /// Get piston position
        /// </summary>
        /// <returns></returns>
        internal int PistonPosition(int instrumentID, int deviceID, int index)
        {
            Debug.Log(1, "start");
            try
            {
                // Explicit-ID form, used by the poll path and by GetPistonPosition. An exception
                // gives -1, which callers store like a real position.
                return IcGetPistonPosition(deviceID, index);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
            return -1;
        }
        /// <summary>
        /// Stop
        /// </summary>
        internal void Stop(LogExecutionType logExecutionType, ref string errorMessage)
        {
            Debug.Log(1, "start");
            try
            {
                // Setting mStop makes IsStopped true until the next operation resets it. Setting
                // mWait releases a Wait that is already blocking, so a waiting operation sees the
                // stop within its current loop round.
                mStop.Set();
                mWait.Set();

                // Each dosino gets its own stop command even if an earlier one fails. Their
                // messages are appended in list order to whatever errorMessage already held.
                foreach (var dev in Dosinos)
                {
                    // Index plus one is only the step number written to the log. The device is
                    // stopped by DeviceID alone.
                    IcStop(dev.DeviceID, dev.Index + 1, logExecutionType, out string errorMsg);
                    errorMessage += errorMsg;
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Check aspirate volume
        /// </summary>
        /// <param name="cylinderVolume"></param>
        /// <param name="volume"></param>
        /// <param name="position"></param>
        /// <returns></returns>
        private static bool CheckAspirateVolume(int cylinderVolume, float volume, int position)
        {
            Debug.Log(1, "start");
            // Position is treated as parts of 10000 of the cylinder volume. Position 4000 with
            // cylinder volume 10 allows 4000 * 10 / 10000 = 4.0, so 3.5 passes and 4.5 fails. The
            // cast makes the product float arithmetic, so it cannot overflow an int.
            float allowedVolume = (float)position * cylinderVolume / 10000.0f;

            // A volume equal to the limit passes. At position 0 only zero or negative volumes
            // pass.
            bool compare = volume <= allowedVolume;

            Debug.LogFormat(1, "volume: {0}, allowedVolume: {1}, compare: {2}", volume, allowedVolume, compare);
            Debug.Log(1, "end");
            return compare;
        }

        /// <summary>
        /// Reads through the explicit-ID overload. That overload returns -1 on an exception, and -1
        /// is then compared, stored and reported like any other position.
        /// </summary>
        private void GetPistonPosition(TimeProgramEntry entry)
        {
            var pistonPosition = PistonPosition(entry.InstrumentID, this.DeviceId, entry.Index);
            if (mLastPistonPosition == pistonPosition)
                return;
            mLastPistonPosition = pistonPosition;
            RaiseDosinoStatusChanged(new DosinoStatus()
            {
                InstrumentID = entry.InstrumentID,
                DeviceID = this.DeviceId,
                Index = entry.Index,
                Property = DosinoPropertyEnum.PistonPosition,
                Value = pistonPosition,
                Type = ItemValueType.Integer
            });
        }

        private static void GetChangePortParams(TimeProgramEntry entry, out int portValue)
        {
            // SingleOrDefault throws if two parameters share the name and gives null if none has
            // it. Null makes TryParse fail, which leaves portValue at 0.
            var portValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portValueObj?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portValueObj?.Value);
            }
        }

        private static void GetCompensateParams(TimeProgramEntry entry, out int portValue)
        {
            // Same rule as ChangePort: only Port is read, and a missing or unparsable value gives
            // 0.
            var portValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portValueObj?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portValueObj?.Value);
            }
        }

        private static string GetErrorDescription(string errorCode)
        {
            string description = string.Empty;
            try
            {
                string errorType;
                // When the lookup gives no description, the error type is used instead. An
                // exception leaves the result empty.
                description = CMain.GetErrorDescription(errorCode, out errorType);
                if (string.IsNullOrEmpty(description))
                {
                    description = errorType;
                }
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            return description;
        }

        private static void GetFillParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            var portValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portValueObj?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portValueObj?.Value);
            }

            var rateValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Rate"));
            // The rate text passes through Misc.ReplaceDecimalPoint and is then parsed with the
            // current culture. A failure leaves the rate at 0.
            if (!float.TryParse(Misc.ReplaceDecimalPoint(rateValueObj?.Value.ToString()), out rateValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", rateValueObj?.Value);
            }
        }

        /// <summary>
        /// Any direction not listed maps to CK_MV_Auto.
        /// </summary>
        private static Velvivel.IC.Control.Interfaces.CockMove GetIcValveRotation(Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosinoParams)
        {
            var rotation = Velvivel.IC.Control.Interfaces.CockMove.CK_MV_Auto;
            switch (dosinoParams.ValveRotatingDirection)
            {
                case Velvivel.IC.Method.Instruments.MSBDevices.CockMove.ClockWise:
                    rotation = Velvivel.IC.Control.Interfaces.CockMove.CK_MV_Asc;
                    break;
                case Velvivel.IC.Method.Instruments.MSBDevices.CockMove.CounterClockWise:
                    rotation = Velvivel.IC.Control.Interfaces.CockMove.CK_MV_Desc;
                    break;
                case Velvivel.IC.Method.Instruments.MSBDevices.CockMove.ShortestWay:
                    rotation = Velvivel.IC.Control.Interfaces.CockMove.CK_MV_Auto;
                    break;
                case Velvivel.IC.Method.Instruments.MSBDevices.CockMove.ONNONEIGHBOURPOS:
                    rotation = Velvivel.IC.Control.Interfaces.CockMove.CK_MV_NotOver;
                    break;
            }
            return rotation;
        }

        /// <summary>
        /// This mapping has no shortest-path case, so ShortestWay maps to Auto here.
        /// </summary>
        private static Velvivel.IC.OEMInterface.CockMove GetSpValveRotation(Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosinoParams)
        {
            var rotation = Velvivel.IC.OEMInterface.CockMove.Auto;
            switch (dosinoParams.ValveRotatingDirection)
            {
                case Velvivel.IC.Method.Instruments.MSBDevices.CockMove.ClockWise:
                    rotation = Velvivel.IC.OEMInterface.CockMove.Ascending;
                    break;
                case Velvivel.IC.Method.Instruments.MSBDevices.CockMove.CounterClockWise:
                    rotation = Velvivel.IC.OEMInterface.CockMove.Descending;
                    break;
                case Velvivel.IC.Method.Instruments.MSBDevices.CockMove.ONNONEIGHBOURPOS:
                    rotation = Velvivel.IC.OEMInterface.CockMove.NotOverSpecifiedPort;
                    break;
            }
            return rotation;
        }
        private static float GetTubeVolumeMicroLiter(float length)
        {
            // Multiplies the length by pi, by 0.1 squared and by 1000. A length of 50 gives about
            // 3.14159 * 0.01 * 50 * 1000 = 1570.8. The result is linear in length, so a zero
            // length gives zero volume.
            return (float)Math.PI * (float)Math.Pow(0.1f, 2) * length * 1000.0f;
        }
        private void GetAspirateParams(TimeProgramEntry entry, out int portValue, out float volumeValue, out float rateValue, out string volumeInputValue)
        {
            var portValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portValueObj?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portValueObj?.Value);
            }

            var volumeValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));
            // Volume and Rate go through the same ReplaceDecimalPoint parsing. A failed parse
            // sends volume 0, which the aspirate check then accepts at any piston position of 0 or
            // more.
            if (!float.TryParse(Misc.ReplaceDecimalPoint(volumeValueObj?.Value.ToString()), out volumeValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", volumeValueObj?.Value);
            }

            // Shared with EjectToEnd, EjectToStop and ExchangePosition. It raises a DosingRate
            // event when the rate parses.
            GetRateValue(entry, out rateValue);

            var volumeInputValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));
            // The selection is stored as an integer. A missing or non-numeric value leaves the log
            // text empty.
            if (!int.TryParse(volumeInputValueObj?.Value.ToString(), out int volumeInputValueInt))
            {
                volumeInputValue = string.Empty;
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", volumeInputValueObj?.Value);
            }
            else
            {
                // Enum.Parse accepts any integer string, so an undefined number comes back as its
                // digits rather than a name. The result only feeds the log parameter list.
                volumeInputValue = ((TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), volumeInputValueInt.ToString())).ToString();
            }
        }

        private void GetDosingParams(TimeProgramEntry entry, out int portValue, out float volumeValue, out float fillingRateValue,
             out float dosingRateValue, out string volumeInputValue)
        {
            var portValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portValueObj?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portValueObj?.Value);
            }

            var volumeValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Volume"));
            if (!float.TryParse(Misc.ReplaceDecimalPoint(volumeValueObj?.Value.ToString()), out volumeValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", volumeValueObj?.Value);
            }

            var fillingRateValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("FillingRate"));
            if (!float.TryParse(Misc.ReplaceDecimalPoint(fillingRateValueObj?.Value.ToString()), out fillingRateValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", fillingRateValueObj?.Value);
            }

            var dosingRateValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("DosingRate"));
            // DosingRate is parsed with invariant culture and no ReplaceDecimalPoint, so the
            // decimal separator must be a point. The other rates pass through
            // Misc.ReplaceDecimalPoint instead.
            if (!float.TryParse(dosingRateValueObj?.Value.ToString(), NumberStyles.Float, NumberFormatInfo.InvariantInfo, out dosingRateValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", dosingRateValueObj?.Value);
            }
            else
            {
                // Only the dosing rate raises the DosingRate event. The filling rate does not.
                RaiseDosingRate(entry, dosingRateValue);
            }

            var volumeInputValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("VolumeSelection"));
            if (!int.TryParse(volumeInputValueObj?.Value.ToString(), out int volumeInputValueInt))
            {
                volumeInputValue = string.Empty;
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", volumeInputValueObj?.Value);
            }
            else
            {
                volumeInputValue = ((TTDosinoVolumeInput)Enum.Parse(typeof(TTDosinoVolumeInput), volumeInputValueInt.ToString())).ToString();
            }
        }

        private Velvivel.IC.Method.Instruments.MSBDevices.Dosino GetDosinoParams(string serial)
        {
      
            // Linear search that returns the first dosino with an equal serial number, or null if
            // none matches. A dosino whose SerialNumber is null throws at Equals.
            foreach (var dosObj in Dosinos)
            {
                if (dosObj.SerialNumber.Equals(serial))
                {
                    return dosObj;
                }
            }
            return null;
        }

        private void GetEjectToEndParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            var portValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portValueObj?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portValueObj?.Value);
            }

            GetRateValue(entry, out rateValue);
        }

        private void GetEjectToStopParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            // Same parsing as EjectToEnd: the port plus a Rate that raises a DosingRate event.
            var portValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portValueObj?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portValueObj?.Value);
            }

            GetRateValue(entry, out rateValue);
        }

        private void GetExchangePositionParams(TimeProgramEntry entry, out int portValue, out float rateValue)
        {
            var portValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Port"));
            if (!int.TryParse(portValueObj?.Value.ToString(), out portValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a int", portValueObj?.Value);
            }

            GetRateValue(entry, out rateValue);
        }

        private void GetRateValue(TimeProgramEntry entry, out float rateValue)
        {
            // The event is raised only on a successful parse and carries the parsed rate. A
            // failure leaves the rate at 0 and raises nothing.
            var rateValueObj = entry.Parameters.SingleOrDefault(p => p.Name.Equals("Rate"));
            if (!float.TryParse(Misc.ReplaceDecimalPoint(rateValueObj?.Value.ToString()), out rateValue))
            {
                Debug.LogErrorFormat(1, "Unable to parse {0} to a float", rateValueObj?.Value);
            }
            else
            {
                RaiseDosingRate(entry, rateValue);
            }
        }

        /// <summary>
        /// Aspirate
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="port"></param>
        /// <param name="volume"></param>
        /// <param name="rate"></param>
        /// <param name="dosinoParams"></param>
        /// <returns></returns>
        private ReturnState IcAspirate(TimeProgramEntry entry, int port, float volume, float rate, Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, volume: {1}, rate: {2}", port, volume, rate);
            // Starts at CommunicationError, so a rejected volume is reported as a failure without any device
            // command being sent.
            ReturnState state = ReturnState.CommunicationError;

            if (IcCheckAspirateVolume(entry, volume))
            {
                // The valve turns to the requested port before the piston moves. DU_Cock takes the
                // configured rotation and the port the valve must not pass.
                var rotation = GetIcValveRotation(dosinoParams);
                Debug.LogFormat(1, $"DU_Cock(deviceID={DeviceId}, port={port}, rot={rotation}, ValveNotOverPort={(int)dosinoParams.ValveNotOverPort})");
                state = InstrumentControl.MainControl.DU_Cock(DeviceId, entry.Index, port, rotation, (int)dosinoParams.ValveNotOverPort);
                if (state != 0)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", "DU_Cock", state);
                }
                else
                {
                    // Polling must already be running before the wait, because WaitForIdle ends
                    // only when PollStatus stores idle.
                    StartMonitor();
                    // If a Stop arrived during the valve turn, the monitor is already stopped and
                    // no piston step is sent.
                    if (StoppedWhileValveTurns())
                    {
                        Debug.Log(1, "end");
                        return ReturnState.CommunicationError;
                    }
                    Debug.Log(1, "DU_MakeStep");
                    // Moves BACKWARD by the requested volume at the requested rate. The fixed 0.1
                    // sits in the slot where IcDosing passes its dosing rate.
                    state = InstrumentControl.MainControl.DU_MakeStep(DeviceId, entry.Index, port, volume, Direction.BACKWARD, 0.1f, rate);
                    if (state != 0)
                    {
                        Debug.LogErrorFormat(1, "{0}: {1}", "DU_MakeStep", state);
                        // The monitor is stopped here on failure because the caller stops it only
                        // on the Ok path.
                        StopMonitor();
                    }
                }
            }
            else
            {
                // Raises an error state and an error status event, so a rejected volume reaches
                // subscribers and not only the log.
                RaiseAspirateVolumeError(volume);
            }
            Debug.Log(1, "end");
            return state;
        }

        /// <summary>
        /// ChangePort
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="port"></param>
        /// <param name="dosinoParams"></param>
        /// <returns></returns>
        private ReturnState IcChangePort(TimeProgramEntry entry, int port, Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}", port);

            var rotation = GetIcValveRotation(dosinoParams);
            Debug.LogFormat(1, $"DU_Cock(deviceID={DeviceId}, port={port}, rot={rotation}, ValveNotOverPort={(int)dosinoParams.ValveNotOverPort})");
            ReturnState state = InstrumentControl.MainControl.DU_Cock(DeviceId, entry.Index, port, rotation, (int)dosinoParams.ValveNotOverPort);
            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DU_Cock", state);
            }
            else
            {
                // The monitor stays on for the caller's WaitForIdle. On failure it was never
                // started, so nothing needs stopping.
                StartMonitor();
            }

            Debug.Log(1, "end");
            return state;
        }

        /// <summary>
        /// Check aspirate volume
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="volume"></param>
        /// <returns></returns>
        private bool IcCheckAspirateVolume(TimeProgramEntry entry, float volume)
        {
            Debug.Log(1, "start");

            // Reads the piston position and the cylinder volume straight from the device. A value
            // is used even when its read logged an error.
            var position = IcGetPistonPosition(entry);
            Debug.LogFormat(1, "position: {0}", position);

            var allowed = CheckAspirateVolume(IcGetCylVolume(DeviceId, entry.Index), volume, position);

            Debug.Log(1, "end");
            return allowed;
        }

        /// <summary>
        /// IcCockPosition
        /// </summary>
        private int IcCockPosition(int deviceID, int index)
        {
            Debug.Log(1, $"deviceID={deviceID},index={index}");
            ReturnState state;
            int position;
            // The position is returned even when CockPos reports an error. Only the log records
            // the failure.
            state = InstrumentControl.MainControl.CockPos(deviceID, index, out position);

            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "PistonPos", state);
            }

            Debug.Log(1, "end");
            return position;
        }

        /// <summary>
        /// Compensate
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="port"></param>
        /// <param name="dosinoParams"></param>
        /// <returns></returns>
        private ReturnState IcCompensate(TimeProgramEntry entry, int port, Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosinoParams)
        {
            Debug.Log(1, "start");

            Debug.Log(1, "DU_MakeStep");
            // Sends a zero-volume FORWARD step with both rates at 0.1 before the valve turn.
            // StoppedWhileValveTurns therefore waits for this step, not for a valve.
            var state = InstrumentControl.MainControl.DU_MakeStep(DeviceId, entry.Index, port, 0, Direction.FORWARD, 0.1f, 0.1f);
            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DU_MakeStep", state);
            }
            else
            {
                StartMonitor();
                if (StoppedWhileValveTurns())
                {
                    return ReturnState.CommunicationError;
                }
                var rotation = GetIcValveRotation(dosinoParams);
                Debug.LogFormat(1, $"DU_Cock(deviceID={DeviceId}, port={port}, rot={rotation}, ValveNotOverPort={(int)dosinoParams.ValveNotOverPort})");
                // The valve turn is the last command, and the caller's WaitForIdle waits for it.
                state = InstrumentControl.MainControl.DU_Cock(DeviceId, entry.Index, port, rotation, (int)dosinoParams.ValveNotOverPort);
                if (state != 0)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", "DU_Cock", state);
                    StopMonitor();
                }
            }

            Debug.Log(1, "end");
            return state;
        }

        /// <summary>
        /// Dosing
        /// </summary>
        private ReturnState IcDosing(TimeProgramEntry entry, int port, float volume, float fillingRate, float dosingRate, Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, volume: {1}, fillingRate: {2}, dosingRate: {3}", port, volume, fillingRate, dosingRate);

            var rotation = GetIcValveRotation(dosinoParams);
            Debug.LogFormat(1, $"DU_Cock(deviceID={DeviceId}, port={port}, rot={rotation}, ValveNotOverPort={(int)dosinoParams.ValveNotOverPort})");
            ReturnState state = InstrumentControl.MainControl.DU_Cock(DeviceId, entry.Index, port, rotation, (int)dosinoParams.ValveNotOverPort);
            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DU_Cock", state);
            }
            else
            {
                StartMonitor();
                if (StoppedWhileValveTurns())
                {
                    return ReturnState.CommunicationError;
                }
                Debug.Log(1, "DU_MakeStep");
                Debug.LogFormat(1, "DU_MakeStep({0}, {1}, {2}, {3}, {4}, {5})", DeviceId, (int)dosinoParams.TubingFillPort.Port, volume, Direction.FORWARD, dosingRate, fillingRate);
                // The piston step uses the configured fill tubing port, while the valve was turned
                // to the entry's port. The dosing rate and the filling rate are passed in that
                // order.
                state = InstrumentControl.MainControl.DU_MakeStep(DeviceId, entry.Index, (int)dosinoParams.TubingFillPort.Port, volume, Direction.FORWARD, dosingRate, fillingRate);
                if (state != 0)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", "DU_MakeStep", state);
                    StopMonitor();
                }
            }

            Debug.Log(1, "end");
            return state;
        }

        /// <summary>
        /// IcEjectToEnd
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="port"></param>
        /// <param name="rate"></param>
        /// <param name="dosinoParams"></param>
        /// <returns></returns>
        private ReturnState IcEjectToEnd(TimeProgramEntry entry, int port, float rate, Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, rate: {1}", port, rate);

            var rotation = GetIcValveRotation(dosinoParams);
            Debug.Log(1, "DU_Cock");
            Debug.LogFormat(1, $"DU_Cock(deviceID={DeviceId}, port={port}, rot={rotation}, ValveNotOverPort={(int)dosinoParams.ValveNotOverPort})");
            ReturnState state = InstrumentControl.MainControl.DU_Cock(DeviceId, entry.Index, port, rotation, (int)dosinoParams.ValveNotOverPort);
            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DU_Cock", state);
            }
            else
            {
                StartMonitor();
                if (StoppedWhileValveTurns())
                {
                    return ReturnState.CommunicationError;
                }
                Debug.Log(1, "GoPos");
                // 10000 is the same value CheckAspirateVolume divides positions by. The rate is
                // widened to double for GoPos.
                state = InstrumentControl.MainControl.GoPos(DeviceId, entry.Index, 10000, (double)rate);
                if (state != 0)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", "GoPos", state);
                    StopMonitor();
                }
            }
            Debug.Log(1, "end");
            return state;
        }

        private ReturnState IcEjectToStop(TimeProgramEntry entry, int port, float rate, Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, rate: {1}", port, rate);

            var rotation = GetIcValveRotation(dosinoParams);
            Debug.Log(1, "DU_Cock");
            Debug.LogFormat(1, $"DU_Cock(deviceID={DeviceId}, port={port}, rot={rotation}, ValveNotOverPort={(int)dosinoParams.ValveNotOverPort})");
            ReturnState state = InstrumentControl.MainControl.DU_Cock(DeviceId, entry.Index, port, rotation, (int)dosinoParams.ValveNotOverPort);
            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DU_Cock", state);
            }
            else
            {
                StartMonitor();
                if (StoppedWhileValveTurns())
                {
                    return ReturnState.CommunicationError;
                }
                Debug.Log(1, "DU_ToEnd");
                // Drives the piston with DU_ToEnd at the given rate, with no target position.
                state = InstrumentControl.MainControl.DU_ToEnd(DeviceId, entry.Index, rate);
                if (state != 0)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", "DU_ToEnd", state);
                    StopMonitor();
                }
            }
            Debug.Log(1, "end");
            return state;
        }

        /// <summary>
        /// Empty
        /// </summary>
        /// <param name="dosinoParams"></param>
        /// <param name="entry"></param>
        /// <returns></returns>
        private ReturnState IcEmpty(Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosinoParams, TimeProgramEntry entry)
        {
            Debug.Log(1, "start");

            // Each of the three tubes is described by its port, a tube volume computed from its
            // length, and a preparation rate: the fill port, dosing port 1 and dosing port 2.
            int inPortValue = (int)dosinoParams.TubingFillPort.Port;
            float inVolumeValue = GetTubeVolumeMicroLiter(dosinoParams.TubingFillPort.Length/*convert microlieter*/);
            float inRateValue = dosinoParams.PrepDosingRateFillPort;

            int outPortValue = (int)dosinoParams.TubingDosingPort1.Port; //Valve position is on the output port
            float outVolumeValue = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort1.Length);
            float outRateValue = dosinoParams.PrepDosingRateDosingPort1;

            int specPortValue = (int)dosinoParams.TubingDosingPort2.Port;
            float specVolumeValue = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort2.Length);
            float specRateValue = dosinoParams.PrepDosingRateDosingPort2;

            Debug.LogFormat(1, "inPort:   {0}, inVolume:   {1}, inRate:   {2}", inPortValue, inVolumeValue, inRateValue);
            Debug.LogFormat(1, "outPort:  {0}, outVolume:  {1}, outRate:  {2}", outPortValue, outVolumeValue, outRateValue);
            Debug.LogFormat(1, "specPort: {0}, specVolume: {1}, specRate: {2}", specPortValue, specVolumeValue, specRateValue);

            var rotation = GetIcValveRotation(dosinoParams);
            Debug.Log(1, "DU_Cock");
            Debug.Log(1,
                $"DU_Cock(deviceID={DeviceId}, outPort={outPortValue}, rot={rotation}, ValveNotOverPort={(int)dosinoParams.ValveNotOverPort})");
            // The valve goes to dosing port 1 first. Empty then receives all three tube
            // descriptions in one call.
            ReturnState state = InstrumentControl.MainControl.DU_Cock(DeviceId, entry.Index, outPortValue, rotation, (int)dosinoParams.ValveNotOverPort);

            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DU_Cock", state);
            }
            else
            {
                StartMonitor();
                if (StoppedWhileValveTurns())
                {
                    return ReturnState.CommunicationError;
                }
                Debug.Log(1, "DU_Empty");
                state = InstrumentControl.MainControl.Empty(DeviceId, entry.Index,
                    inPortValue, inVolumeValue, inRateValue,
                    outPortValue, outVolumeValue, outRateValue,
                    specPortValue, specVolumeValue, specRateValue);
                if (state != 0)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", "Empty", state);
                    StopMonitor();
                }
            }
            Debug.Log(1, "end");
            return state;
        }

        /// <summary>
        /// ExchangePosition
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="port"></param>
        /// <param name="rate"></param>
        /// <returns></returns>
        private ReturnState IcExchangePosition(TimeProgramEntry entry, int port, float rate)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, rate: {1}", port, rate);
            Debug.Log(1, "DU_Exchange");
            // No valve turn and no stop check come before it. A Stop during the exchange is seen
            // only by the caller's WaitForIdle.
            ReturnState state = InstrumentControl.MainControl.DU_Exchange(DeviceId, entry.Index, port, rate);
            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DU_Exchange", state);
            }
            else
            {
                StartMonitor();
            }
            Debug.Log(1, "end");
            return state;
        }

        /// <summary>
        /// Fill
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="port"></param>
        /// <param name="rate"></param>
        /// <param name="dosinoParams"></param>
        /// <returns></returns>
        private ReturnState IcFill(TimeProgramEntry entry, int port, float rate, Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosinoParams)
        {
            Debug.Log(1, "start");
            Debug.LogFormat(1, "port: {0}, rate: {1}", port, rate);

            var rotation = GetIcValveRotation(dosinoParams);
            Debug.Log(1, "DU_Cock");
            Debug.LogFormat(1, $"DU_Cock(deviceID={DeviceId}, port={port}, rot={rotation}, ValveNotOverPort={(int)dosinoParams.ValveNotOverPort})");
            ReturnState state = InstrumentControl.MainControl.DU_Cock(DeviceId, entry.Index, port, rotation, (int)dosinoParams.ValveNotOverPort);
            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DU_Cock", state);
            }
            else
            {
                StartMonitor();
                if (StoppedWhileValveTurns())
                {
                    return ReturnState.CommunicationError;
                }
                Debug.Log(1, "DU_Fill");
                // The port is passed again with the fill command, although the valve has already
                // turned to it.
                state = InstrumentControl.MainControl.DU_Fill(DeviceId, entry.Index, port, rate);
                if (state != 0)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", "DU_Fill", state);
                    StopMonitor();
                }
            }
            Debug.Log(1, "end");
            return state;
        }

        /// <summary>
        /// IcGetCockPosition
        /// </summary>
        private int IcGetCockPosition(TimeProgramEntry entry)
        {
            Debug.Log(1, "start");
            Debug.Log(1, "PistonPos");
            ReturnState state;
            int position;
            // Reads the valve position with CockPos for DeviceId and the entry index. The value is
            // returned even after a logged error.
            state = InstrumentControl.MainControl.CockPos(DeviceId, entry.Index, out position);

            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "PistonPos", state);
            }
            Debug.Log(1, "end");
            return position;
        }

        /// <summary>
        /// IcGetCylVolume
        /// </summary>
        private int IcGetCylVolume(int device, int index)
        {
            Debug.Log(1, "start");
            ReturnState state;
            int position;
            // Returns the cylinder volume that CheckAspirateVolume scales by position. An error is
            // logged with the device ID, and the value is still returned.
            state = InstrumentControl.MainControl.GetCylVolume(device, index, out position);

            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0} ({1}): {2}", "GetCylVolume", device, state);
            }
            Debug.Log(1, "end");
            return position;
        }

        /// <summary>
        /// IcGetPistonPosition
        /// </summary>
        private int IcGetPistonPosition(int deviceID, int index)
        {
            Debug.Log(1, "start");
            Debug.Log(1, "IcPistonPosition");
            ReturnState state;
            int position;
            // Explicit-ID piston read. A failed result is only logged, and the value written by
            // PistonPos is returned.
            state = InstrumentControl.MainControl.PistonPos(deviceID, index, out position);

            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "PistonPosition", state);
            }
            Debug.Log(1, "end");
            return position;
        }

        /// <summary>
        /// GetPistonPosition
        /// </summary>
        private int IcGetPistonPosition(TimeProgramEntry entry)
        {
            Debug.Log(1, "start");
            Debug.Log(1, "PistonPos");
            ReturnState state;
            int position;
            // Same read for DeviceId and the entry index. It is used by IcCheckAspirateVolume and
            // the public PistonPosition(entry).
            state = InstrumentControl.MainControl.PistonPos(DeviceId, entry.Index, out position);

            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "PistonPos", state);
            }
            Debug.Log(1, "end");
            return position;
        }

        /// <summary>
        /// Prepare
        /// </summary>
        /// <param name="dosinoParams"></param>
        /// <param name="entry"></param>
        /// <returns></returns>
        private ReturnState IcPrepare(Velvivel.IC.Method.Instruments.MSBDevices.Dosino dosinoParams, TimeProgramEntry entry)
        {
            Debug.Log(1, "start");

            int inPortValue = (int)dosinoParams.TubingFillPort.Port;
            float inVolumeValue = GetTubeVolumeMicroLiter(dosinoParams.TubingFillPort.Length/*convert microlieter*/);
            float inRateValue = dosinoParams.PrepDosingRateFillPort;

            int outPortValue = (int)dosinoParams.TubingDosingPort1.Port; //Valve position is on the output port
            float outVolumeValue = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort1.Length);
            float outRateValue = dosinoParams.PrepDosingRateDosingPort1;

            int specPortValue = (int)dosinoParams.TubingDosingPort2.Port;
            float specVolumeValue = GetTubeVolumeMicroLiter(dosinoParams.TubingDosingPort2.Length);
            float specRateValue = dosinoParams.PrepDosingRateDosingPort2;

            Debug.LogFormat(1, "inPort: {0}, inVolume: {1}, inRate: {2}", inPortValue, inVolumeValue, inRateValue);
            Debug.LogFormat(1, "outPort: {0}, outVolume: {1}, outRate: {2}", outPortValue, outVolumeValue, outRateValue);
            Debug.LogFormat(1, "specPort: {0}, specVolume: {1}, specRate: {2}", specPortValue, specVolumeValue, specRateValue);

            var rotation = GetIcValveRotation(dosinoParams);
            Debug.Log(1, "DU_Cock");
            Debug.LogFormat(1, $"DU_Cock(deviceID={DeviceId}, port={outPortValue}, rot={rotation}, ValveNotOverPort={(int)dosinoParams.ValveNotOverPort})");
            // Same sequence as IcEmpty but ends with DU_Prep. Both pass the three tubes in the
            // order fill, dosing port 1, dosing port 2.
            ReturnState state = InstrumentControl.MainControl.DU_Cock(DeviceId, entry.Index, outPortValue, rotation, (int)dosinoParams.ValveNotOverPort);
            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "DU_Cock", state);
            }
            else
            {
                StartMonitor();
                if (StoppedWhileValveTurns())
                {
                    return ReturnState.CommunicationError;
                }
                Debug.Log(1, "DU_Prep");
                state = InstrumentControl.MainControl.DU_Prep(DeviceId, entry.Index,
                    inPortValue, inVolumeValue, inRateValue,
                    outPortValue, outVolumeValue, outRateValue,
                    specPortValue, specVolumeValue, specRateValue);
                if (state != 0)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", "DU_Prep", state);
                    StopMonitor();
                }
            }

            Debug.Log(1, "end");
            return state;
        }

        /// <summary>
        /// Read back the DOSINO state information
        /// </summary>
        /// <returns></returns>
        private int IcState()
        {
            Debug.Log(1, "start");
            DeviceState state = DeviceState.DOS_STAT_UNDEFINED;
            // With no MainControl the method returns DOS_STAT_UNDEFINED and raises nothing.
            if (InstrumentControl.MainControl != null)
            {
                ReturnState retVal = InstrumentControl.MainControl.StateOfDevice(DeviceId, out state);
                if (retVal != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0}: {1}", "StateOfDevice", retVal);
                }
                else
                {
                    // The event carries the Index property, not an entry index, and is raised on
                    // every successful read, changed or not.
                    IcStateChangedEventArgs info = new IcStateChangedEventArgs()
                    {
                        InstrumentId = InstrumentControl.InstrumentID,
                        DeviceId = DeviceId,
                        Index = Index,
                        State = state
                    };
                    RaiseStateChanged(info);
                }
            }
            Debug.LogFormat(1, "StateOfDevice: {0}", state);
            Debug.Log(1, "end");
            return (int)state;
        }

        /// <summary>
        /// Stop
        /// </summary>
        private void IcStop(int deviceID, int msbPort, LogExecutionType type, out string errorMessage)
        {
            Debug.Log(1, "start");

            Debug.Log(1, "Stop");
            // Stop addresses the device by ID only. A non-zero result is logged and makes the log
            // message a failure entry.
            var result = InstrumentControl.MainControl.Stop(deviceID);
            var state = ExecutionState.succeeded;
            if (result != 0)
            {
                state = ExecutionState.failed;
                Debug.LogErrorFormat(1, "{0}: {1}", "Stop", result);
            }
            // msbPort fills the step slot of the log, and the device name takes the eighth slot as
            // in the operations.
            IList<IList<string>> parameters = LogHelper.Instance.GetParamList(null, msbPort.ToString(), "", "", "", "", "", "", configDataObject.DeviceName, "");
            IList<IList<string>> resultList = LogHelper.Instance.GetParamList(null, "", "", "", "", "", "", "", "", "");

            errorMessage = LogHelper.Instance.GetErrorMessage(type, LogActionType.DosinoStop, state, parameters, resultList);
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Update general errors
        /// </summary>
        private void IcUpdateGeneralErrors(int deviceId)
        {
            Debug.Log(1, "start");
            try
            {
                int errorIndex = 0;
                bool getAgain = false;
                // Reads errors at index 0, 1, 2 and so on. Each non-empty string is described,
                // logged and raised as an instrument failure, and an empty string ends the loop.
                // Three stored errors therefore cause four calls and three failure events.
                do
                {
                    Debug.Log(1, "GetGeneralError");
                    ReturnState retVal;
                    String errorString;
                    retVal = InstrumentControl.MainControl.GetGeneralError(deviceId, errorIndex, out errorString);
                    if (retVal == ReturnState.Ok)
                    {
                        if (errorString.Length > 0)
                        {
                            getAgain = true;
                            // new error
                            string description = GetErrorDescription(errorString);
                            // The description comes first, then the raw code, then the index:
                            // error index 2 reads "General error (2): description (code)".
                            string error = string.Format("General error ({2}): {0} ({1})", description, errorString, errorIndex);
                            Debug.LogErrorFormat(1, error);
                            RaiseInstrumentFailed(error);
                            ++errorIndex;
                        }
                        else
                        {
                            // no more errors
                            getAgain = false;
                        }
                    }
                    else
                    {
                        Debug.LogErrorFormat(1, "GetGeneralError({1}) result : {0}", retVal, errorIndex);
                    }
                } while (getAgain);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Update specific errors
        /// </summary>
        private void IcUpdateSpecificErrors(int deviceId)
        {
            Debug.Log(1, "start");
            try
            {
                int errorIndex = 0;
                bool getAgain = false;
                // Same loop as the general errors, but it reads GetSpecificError and uses the
                // processor-specific message text.
                do
                {
                    Debug.Log(1, "GetSpecificError");
                    ReturnState retVal;
                    String errorString;
                    retVal = InstrumentControl.MainControl.GetSpecificError(deviceId, errorIndex, out errorString);
                    if (retVal == ReturnState.Ok)
                    {
                        if (errorString.Length > 0)
                        {
                            getAgain = true;
                            // new error
                            string description = GetErrorDescription(errorString);
                            string error = string.Format("Dosino processor specific error ({2}): {0} ({1})", description, errorString, errorIndex);
                            Debug.LogErrorFormat(1, error);
                            RaiseInstrumentFailed(error);
                            ++errorIndex;
                        }
                        else
                        {
                            // no more errors
                            getAgain = false;
                        }
                    }
                    else
                    {
                        Debug.LogErrorFormat(1, "GetSpecificError({1}) result : {0}", retVal, errorIndex);
                    }
                } while (getAgain);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat(1, "{0}", e);
            }
            Debug.Log(1, "end");
        }
        /// <summary>
        /// Volume
        /// </summary>
        /// <returns></returns>
        private double IcVolume(int deviceID, int index)
        {
            Debug.Log(1, "start");
            ReturnState state;
            double volume;
            // The volume is logged and returned even after an error result.
            state = InstrumentControl.MainControl.Volume(deviceID, index, out volume);

            if (state != 0)
            {
                Debug.LogErrorFormat(1, "{0}: {1}", "Volume", state);
            }
            Debug.LogFormat(1, "volume: {0}", volume);
            Debug.Log(1, "end");
            return volume;
        }

        /// <summary>
        /// Waits until the valve has turned and the device is Idle again. After a Stop during the wait the
        /// monitor is stopped and true is returned, so the caller sends no further step.
        /// </summary>
        private bool StoppedWhileValveTurns()
        {
            Wait(500);
            WaitForIdle();
            // Checked after the waits because a Stop makes both of them return early. The monitor
            // is stopped here because the caller returns before reaching its own StopMonitor.
            if (!IsStopped())
            {
                return false;
            }

            StopMonitor();
            return true;
        }

        private bool IsStopped()
        {
            // WaitOne(0) tests the event without blocking. mStop is manual-reset, so it stays
            // signalled until an operation calls Reset.
            return mStop.WaitOne(0);
        }

        /// <summary>
        /// Poll for state of instrument
        /// </summary>
        private void PollDosinoState()
        {
            Debug.Log(1, "start");
            // Runs on the timer thread for every configured dosino, not only for DeviceId.
            foreach (var dosino in Dosinos)
            {
                // Volume returns -1 after an exception, and that value is compared and reported
                // like any other volume.
                var volume = (float)Volume(dosino.InstrumentID, dosino.DeviceID, dosino.Index);
                // AlmostEquals only adds a log line. Whether the event is raised depends on the
                // exact comparison below.
                if (!volume.AlmostEquals(mLastVolume, 0))
                    Debug.Log(1, "Changed");
                if (mLastVolume != volume)
                {
                    mLastVolume = volume;
                    RaiseDosinoStatusChanged(new DosinoStatus()
                    {
                        InstrumentID = dosino.InstrumentID,
                        DeviceID = dosino.DeviceID,
                        Index = dosino.Index,
                        Property = DosinoPropertyEnum.Volume,
                        Value = volume,
                        Type = ItemValueType.Float
                    });
                }

                // Compared against the last position this loop read, whichever dosino that
                // position came from.
                var cockPosition = CockPosition(dosino.InstrumentID, dosino.DeviceID, dosino.Index);
                if (mLastCurrentPosition != cockPosition)
                {
                    mLastCurrentPosition = cockPosition;
                    RaiseDosinoStatusChanged(new DosinoStatus()
                    {
                        InstrumentID = dosino.InstrumentID,
                        DeviceID = dosino.DeviceID,
                        Index = dosino.Index,
                        Property = DosinoPropertyEnum.CockPosition,
                        Value = cockPosition,
                        Type = ItemValueType.Integer
                    });
                }
            }
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Poll for state of instrument
        /// </summary>
        private void PollStatus()
        {
            Debug.Log(1, "start");

            // Status raises DosinoStateChanged through IcState. The stored value is the one
            // WaitForIdle watches for DOS_STAT_IDLE. A -1 from an exception is stored too and
            // counts as not idle.
            int stateOfDevice = Status();

            // - update laststate

            Debug.Log(1, "update lastStatus");

            mLastStatus = stateOfDevice;
            Debug.Log(1, "end");
        }

        private void RaiseAspirateVolumeError(float volume)
        {
            // F4 prints four decimals, so a volume of 12.5 appears as 12.5000.
            RaiseInstrumentFailed(string.Format("Cannot aspirate {0:F4} ml, please correct the volume.", volume));
        }

        private void RaiseDosingRate(TimeProgramEntry entry, double rate)
        {
            // The rate is stored as a double in Value and reported with ItemValueType.Float.
            RaiseDosinoStatusChanged(new DosinoStatus()
            {
                InstrumentID = entry.InstrumentID,
                DeviceID = this.DeviceId,
                Index = entry.Index,
                Property = DosinoPropertyEnum.DosingRate,
                Value = rate,
                Type = ItemValueType.Float
            });
        }

        /// <summary>
        /// Notifies all subscribers about state change.
        /// </summary>
        /// <param name="info">New status of the device</param>
        private void RaiseDosinoStatusChanged(DosinoStatus info)
        {
            // Copying the event to a local means the null check and the call use the same delegate
            // even if a subscriber leaves in between. Handlers run on the calling thread, which
            // for polled values is the timer thread.
            var handler = DosinoStatusChanged;
            if (handler == null) return;

            Debug.LogFormat(1, "Index: {0}, Id: {1}, Value {2}", info.Index, info.Property, info.Value);

            handler(info);
        }

        /// <summary>
        /// Notifies all subscribers about instrument failures.
        /// </summary>
        /// <param name="msg">Failure message</param>
        private void RaiseInstrumentFailed(string msg)
        {
            // The state event takes its device ID from InstrumentControl.DeviceID, while the
            // status event below uses this control's DeviceId and Index.
            RaiseStateChanged(new IcStateChangedEventArgs()
            {
                State = DeviceState.ERROR,
                InstrumentId = InstrumentControl.InstrumentID,
                DeviceId = InstrumentControl.DeviceID,
                Info = msg
            });

            // Both events carry ERROR, so listeners of either event see the failure.
            RaiseDosinoStatusChanged(new DosinoStatus()
            {
                InstrumentID = InstrumentControl.InstrumentID,
                DeviceID = DeviceId,
                Index = Index,
                Property = DosinoPropertyEnum.Status,
                Value = (int)DeviceState.ERROR,
                Type = ItemValueType.Integer
            });
        }

        /// <summary>
        /// Notifies all subscribers about state change.
        /// </summary>
        /// <param name="info">New state of instrument</param>
        private void RaiseStateChanged(IcStateChangedEventArgs info)
        {
            var handler = DosinoStateChanged;
            if (handler == null) return;

            Debug.LogFormat(1, "DeviceId: {0}, State: {1}", info.DeviceId, info.State);

            // This control is passed as the sender.
            handler(this, info);
        }

        private void SetControlPanelStatusBusy(TimeProgramEntry entry)
        {
            // Busy takes its device ID from the entry, while SetControlPanelStatusIdle uses
            // DeviceId.
            RaiseDosinoStatusChanged(new DosinoStatus()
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
            RaiseDosinoStatusChanged(new DosinoStatus()
            {
                InstrumentID = entry.InstrumentID,
                DeviceID = DeviceId,
                Index = entry.Index,
                Property = DosinoPropertyEnum.Status,
                Value = (int)DeviceState.DOS_STAT_IDLE,
                Type = ItemValueType.Integer
            });
        }

        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            Debug.Log(1, "start");
            try
            {
                // Disabling first keeps ticks from overlapping while a poll is slow. The timer is
                // re-enabled only at the end of this tick.
                mPollingTimer.Enabled = false;
                Debug.Log(1, " pollingTimer.Enabled = false");

                PollStatus();
                PollDosinoState();

                // Re-arms only while mTimerEnabled is set, so a StopMonitor during the poll ends
                // the cycle after this tick.
                bool timerEnabled = mTimerEnabled.WaitOne(0);
                mPollingTimer.Enabled = timerEnabled;
                // Later polls run every 250 ms. StartMonitor sets 10 ms only for the first one.
                mPollingTimer.Interval = 250;
                Debug.LogFormat(1, "pollingTimer.Enabled = {0}", timerEnabled);
            }
            catch (Exception ex)
            {
                // An exception skips the re-arm, so polling stays off until StartMonitor is called
                // again. WaitForIdle then waits until a Stop.
                Debug.LogErrorFormat(1, "{0}", ex);
            }
            Debug.Log(1, "end");
        }


        /// <summary>
        /// Wait
        /// </summary>
        /// <param name="milliseconds">Delay in ms</param>
        private void Wait(int milliseconds)
        {
            // Returns at once after a Stop, so the waits in an operation cost nothing once it is
            // stopped.
            if (IsStopped()) return;

            // reset waitTimeEnd event
            mWait.Reset();

            // wait for result
            mWait.WaitOne(milliseconds, false);
        }
        
        /// <summary>
        /// Waits till the device is in Idle state.
        /// </summary>
        private void WaitForIdle()
        {
            Debug.Log(1, "start");

            // Clearing the status first means only an idle read taken after this point can end the
            // loop.
            mLastStatus = (int)DeviceState.DOS_STAT_UNDEFINED;
            // There is no timeout: the loop ends only when PollStatus stores DOS_STAT_IDLE or Stop
            // is set. StartMonitor must have run, or nothing updates mLastStatus. Each round waits
            // 100 ms, and a Stop cuts that wait short.
            while (mLastStatus != (int)DeviceState.DOS_STAT_IDLE & !IsStopped())
            {
                Debug.LogFormat(1, "lastStatus: {0}", (Velvivel.IC.OEMInterface.DeviceState)mLastStatus);
                Wait(100);
            }

            Debug.Log(1, "end");
        }

        #endregion Private Methods
    }
}
