/*
 * Wraps one spectrometer device, reached through LumenDevice, behind properties, lamp and mode
 * commands, and measure, auto-adjust and shutdown sequences. Each device exchange is a text
 * command sent with WriteDataSync while holding one exclusive reservation: an AutoResetEvent
 * paired with the name of the owning method, so helpers called by the owner skip requesting it
 * again. The status worker feeds lamp and mode reports into StatusWorker_StatusReceived, which
 * sets or resets ManualResetEvents; the wait-for helpers block on those events, so commands learn
 * that the device reached a state only through later reports. Long sequences count themselves on a
 * countdown that ShutdownAsync waits for, and they watch the shuttingDown event so they can end
 * early. Outward events are raised through BeginInvoke on the thread pool, so worker and sequence
 * threads do not wait for subscribers.
 */
namespace Velvivel.IC.Lumen
{
    using Velvivel.IC.Lumen.Data;
    using Velvivel.IC.Lumen.Functions;
    using Velvivel.IC.Lumen.Status;
    using Velvivel.IC.Lumen.Utility;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Threading;
    using System.Threading.Tasks;
    using Debug = Velvivel.IC.Lumen.Utility.Debug;
    using CountdownEvent = Velvivel.IC.Lumen.Utility.CountdownEvent;

    /// <summary>
    /// Connect must succeed before use: the properties and most commands first check IsConnected
    /// and return a default (0, false or an empty string) when it is false. Dispose runs
    /// Disconnect, which runs the shutdown sequence, and only then releases the wait handles and
    /// the device.
    /// </summary>
    public class UvVisDetector : IDisposable
    {
        #region Events
        /// <summary>
        /// Raised for each spectrum the spectrum worker reports, after its fields are logged. Like
        /// the other events here, it is invoked with BeginInvoke on a thread-pool thread, so
        /// handlers run concurrently with this object's threads, and nothing here enforces an order
        /// between successive raises.
        /// </summary>
        public event SpectrumReceivedEventHandler SpectrumReceived;
        /// <summary>
        /// Raised only by GetSpectrum. It carries a spectrum read on request, not one streamed by
        /// the spectrum worker.
        /// </summary>
        public event SpectrumReceivedEventHandler OnDemandSpectrumReceived;
        /// <summary>
        /// Raised only when the UV lamp, VIS lamp or mode state in a status report differs from the
        /// current Status; repeated identical reports raise nothing.
        /// </summary>
        public event StatusChangedEventHandler StatusChanged;
        /// <summary>
        /// Forwards each error the status worker reports, passing on the same event arguments
        /// object.
        /// </summary>
        public event ErrorReceivedEventHandler ErrorReceived;
        public event ConnectionChangedEventHandler ConnectionChanged;
        public delegate void AutoAdjustStateChangedEventHandler(object sender, AutoAdjustStateChangedEventArgs e);
        /// <summary>
        /// Raised at the start and at the end of an auto-adjust run. IsAutoAdjusting is read from
        /// waitForAutoAdjusting as the event is raised, so subscribers see true at the start and
        /// false at the end.
        /// </summary>
        public event AutoAdjustStateChangedEventHandler AutoAdjustStateChanged;
        public delegate void ShutdownStateChangedEventHandler(object sender, ShutdownStateChangedEventArgs e);
        /// <summary>
        /// Raised twice per shutdown: once after ShutdownAsync sets shuttingDown and again after it
        /// resets it. IsShuttingDown is read at each of those moments.
        /// </summary>
        public event ShutdownStateChangedEventHandler ShutdownStateChanged;
        #endregion Events

        #region Lumen members
        private readonly LumenDevice lumenDevice;
        /// <summary>
        /// Both workers share lumenDevice with the command methods. The constructor creates them, a
        /// successful Connect starts them and Disconnect stops them.
        /// </summary>
        private readonly SpectrumWorker spectrumWorker;
        private readonly StatusWorker statusWorker;
        /// <summary>
        /// Dot-free product string, recorded only by the two-argument Connect. It stays null after
        /// the one-argument Connect, and AutoAdjust then does nothing.
        /// </summary>
        private string instrumentType;
        #endregion Lumen members

        #region Status members
        /// <summary>
        /// Last status report that changed a lamp or mode state. StatusWorker_StatusReceived
        /// replaces it as a whole, and the lamp and mode commands read it without locking to decide
        /// what to send.
        /// </summary>
        public Status.Status Status { get; private set; }
        #endregion Status members

        #region Reservation (exclusive lock) members
        /// <summary>
        /// Name of the method holding the exclusive reservation, or empty when it is free. It is
        /// volatile because the thread that wins the lock writes it, and every caller checking
        /// whether it already owns the lock reads it.
        /// </summary>
        private volatile string reservationOwner;
        /// <summary>
        /// Milliseconds that property accessors and single commands wait for the reservation before
        /// RequestExclusive throws. The long-running sequences wait 1000 ms instead.
        /// </summary>
        private const int WaitForReservation = 200;
        #endregion Reservation (exclusive lock) members

        #region Timeout members
        /// <summary>
        /// Limit in milliseconds for the device to report a requested mode after a start or stop
        /// command. Used by StartMeasurementMode and StopMeasurementMode when they are asked to
        /// wait.
        /// </summary>
        private const int WaitForModeTimeout = 4000;
        // normal timeout waiting for UVLamp to turn off
        private const int WaitForUVLampOffTimeout = 3000;
        // normal timeout waiting for VISLamp to turn off
        private const int WaitForVISLampOffTimeout = 3000;
        // normal timeout waiting for UVLamp to turn on
        private const int WaitForUVLampOnTimeout = 24000;
        // normal timeout waiting for UVLamp to adjust
        private const int WaitForUVLampAdjustTimeout = 40000;
        // normal timeout waiting for VISLamp to turn on
        private const int WaitForVISLampOnTimeout = 3000;
        // normal timeout waiting for VISLamp to adjust
        private const int WaitForVISLampAdjustTimeout = 10000;
        // lamp statuses are a little delayed after Abs mode, so using a slower polling interval
        private const int ModeAbsStatusPollingInterval = 1200;
        // normal timeout waiting for all threads to exit. Force shutdown after this time elapses.
        private const int WaitForAllThreadToFinishTimeout = 2000;
        #endregion Timeout members

        #region Measurement mode signals
        /// <summary>
        /// After each changed report with a known mode, StatusWorker_StatusReceived leaves exactly
        /// one mode event set, matching Status.ModeState. The ModeNone event starts set, so
        /// MeasureAsync, which requires it, can start a measurement before the first report
        /// arrives.
        /// </summary>
        private readonly ManualResetEvent waitForModeNoneResetEvent = new ManualResetEvent(true);
        private readonly ManualResetEvent waitForMode4LResetEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent waitForMode100LResetEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent waitForModeDADResetEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent waitForModeAbsResetEvent = new ManualResetEvent(false);
        #endregion Measurement mode signals

        #region Lamp state signals
        /// <summary>
        /// Number format for every parsed reply. Only digits and a decimal point are accepted, so a
        /// reply with a sign, spaces or thousands separators fails to parse and the accessor
        /// returns 0. For int targets a nonzero fraction such as 12.5 also fails, while 12.0 parses
        /// as 12.
        /// </summary>
        private const NumberStyles Style = NumberStyles.AllowDecimalPoint;

        /// <summary>
        /// For each lamp, StatusWorker_StatusReceived sets at most one of the Off, On and Error
        /// events, and resets all three while the lamp reports TurnOn. All start reset, so a wait
        /// issued before the first changed report lasts until that report or the timeout.
        /// </summary>
        private readonly ManualResetEvent waitForUVLampOffResetEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent waitForUVLampErrorResetEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent waitForVISLampOffResetEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent waitForVISLampErrorResetEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent waitForUVLampOnResetEvent = new ManualResetEvent(false);
        private readonly ManualResetEvent waitForVISLampOnResetEvent = new ManualResetEvent(false);
        #endregion Lamp state signals

        #region System state signals
        /// <summary>
        /// Starts signalled, which means the instrument is free. A successful WaitOne consumes the
        /// signal, so one thread holds the reservation until ReleaseExclusive sets it again. The
        /// event is not re-entrant: a second wait from the same holder blocks like any other.
        /// </summary>
        private readonly AutoResetEvent waitForExclusiveAccess = new AutoResetEvent(true);
        /// <summary>
        /// Set for the whole run of ShutdownAsync and reset in its finally. The sequences poll it
        /// to stop early, and the lamp waits include it so they return as soon as shutdown begins.
        /// </summary>
        private readonly ManualResetEvent shuttingDown = new ManualResetEvent(false);
        /// <summary>
        /// Set while no auto-adjust runs. An auto-adjust resets it for its duration;
        /// IsAutoAdjusting, the lamp-wait timeouts and ShutdownAsync all read it.
        /// </summary>
        private readonly ManualResetEvent waitForAutoAdjusting = new ManualResetEvent(true);
        /// <summary>
        /// Counts running measure and auto-adjust sequences. Each adds one after taking the
        /// reservation and signals in its finally; ShutdownAsync waits for the count to finish
        /// before touching the lamps.
        /// </summary>
        private readonly CountdownEvent waitForAllThreadsToFinish = new CountdownEvent(0);
        #endregion System state signals

        #region constructor/destructor
        /// <summary>
        /// Builds the device and the workers and subscribes to their events, but opens nothing;
        /// Connect opens the device and starts the workers. Status starts as a fresh Status object,
        /// and the first status report is compared against it.
        /// </summary>
        public UvVisDetector(string configurationName)
        {
            this.ConfigurationName = configurationName;
            Debug.GetInstance(this.ConfigurationName).Log(Debug.SeverityLevel.INFO, "start");

            // Status
            this.Status = new Status.Status();

            // DateTime.MinValue marks that no measurement has been started; Measure replaces it.
            this.MeasurementStartTime = DateTime.MinValue;

            // init
            this.lumenDevice = new LumenDevice();
            this.lumenDevice.ConnectionChanged += this.LumenDevice_ConnectionChanged;

            // Data worker
            this.spectrumWorker = new SpectrumWorker(this.lumenDevice);
            this.spectrumWorker.SpectrumReceived += this.SpectrumWorker_SpectrumReceived;

            // Status worker
            this.statusWorker = new StatusWorker(this.lumenDevice);
            this.statusWorker.StatusReceived += this.StatusWorker_StatusReceived;
            this.statusWorker.ErrorReceived += this.StatusWorker_ErrorReceived;

            //Reservation
            this.reservationOwner = string.Empty;
        }
        #endregion constructor/destructor

        #region reservation methods
        /// <summary>
        /// Release exclusive lock.
        /// </summary>
        private void ReleaseExclusive()
        {
            // Release is keyed by method name. The name from Misc.GetCallingMethod must equal the
            // owner stored by RequestExclusive; otherwise the reservation stays held and only a
            // warning is logged. Methods that skipped RequestExclusive, because their caller
            // already owned the lock, still reach this check in their finally, and the reservation
            // stays with the owner unless the names match.
            string callingMethod = Misc.GetCallingMethod();
            Debug.GetInstance().Log(Debug.SeverityLevel.DEBUG, "start. callingMethod=" + callingMethod);
            try
            {
                if (callingMethod == this.reservationOwner)
                {
                    // The owner is cleared before Set. Clearing it after Set could overwrite the
                    // name just stored by the next thread to acquire the event with an empty
                    // string.
                    this.reservationOwner = string.Empty;
                    this.waitForExclusiveAccess.Set();
                    Debug.GetInstance().LogFormat(Debug.SeverityLevel.DEBUG, "Instrument is now released by {0}", callingMethod);
                }
                else
                {
                    Debug.GetInstance().LogWarning(Debug.SeverityLevel.INFO, "Calling method (" + callingMethod + ") is not reservation owner (" + this.reservationOwner + ")");
                }
            }
            catch (Exception e)
            {
                // Exceptions are only logged, so a failing release cannot replace the exception
                // already propagating through the finally block that called it.
                Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
            }
            Debug.GetInstance().Log(Debug.SeverityLevel.DEBUG, "end");
        }

        /// <summary>
        /// Request exclusive lock.
        /// </summary>
        /// <param name="requestor"></param>
        /// <param name="timeout"></param>
        private void RequestExclusive(string requestor, int timeout = 0)
        {
            // The timeout is in milliseconds; the default 0 tries once without blocking. On
            // success the requestor name becomes the owner that ReleaseExclusive checks. On
            // timeout an exception naming the current owner is thrown, and there is nothing to
            // release.
            Debug.GetInstance().Log(Debug.SeverityLevel.DEBUG, "start. requestor=" + requestor);

            // wait
            if (this.waitForExclusiveAccess.WaitOne(timeout))
            {
                // The owner is written only after WaitOne succeeds, so it names the method whose
                // thread actually holds the event.
                this.reservationOwner = requestor;
                Debug.GetInstance().LogFormat(Debug.SeverityLevel.DEBUG, "Instrument is now locked by {0}", requestor);
            }
            else
            {
                // For example, while MeasureAsync holds the lock, a property getter with a 200 ms
                // timeout gets a message saying the instrument is reserved by MeasureAsync and the
                // request timed out after 200 ms.
                var exceptionMessage = string.Format("Instrument reserved exclusively by {0}. Request from {1} timed out waiting for instrument release after {2} ms", this.reservationOwner, Misc.GetCallingMethod(), timeout);
                Debug.GetInstance().LogError(Debug.SeverityLevel.DEBUG, exceptionMessage);
                throw new Exception(exceptionMessage);
            }
            Debug.GetInstance().Log(Debug.SeverityLevel.DEBUG, "end");
        }
        #endregion reservation methods

        #region event handlers
        /// <summary>
        /// Status error received event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StatusWorker_ErrorReceived(object sender, ErrorEventArgs e)
        {
            // Task.Factory.FromAsync wraps BeginInvoke and EndInvoke, so subscribers run on a
            // thread-pool thread and the status worker's thread continues at once. The returned
            // task is not awaited, so subscriber exceptions surface only through that task.
            if (this.ErrorReceived != null)
            {
                Task.Factory.FromAsync(
                    (asyncCallback, @object) => this.ErrorReceived.BeginInvoke(this, e, asyncCallback, @object),
                    this.ErrorReceived.EndInvoke,
                    null);
            }
        }

        /// <summary>
        /// Status received event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StatusWorker_StatusReceived(object sender, StatusEventArgs e)
        {
            // propagate
            if (this.Status.UVLampState != e.Status.UVLampState
                || this.Status.VISLampState != e.Status.VISLampState
                || this.Status.ModeState != e.Status.ModeState)
            {
                // Only a report that changes one of the three states gets past the check above, so
                // the events below change only then. A report with the same states keeps the old
                // Status object, including any other fields the new report carries.
                Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("UVLampState:  {0}", e.Status.UVLampState));
                Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("VISLampState: {0}", e.Status.VISLampState));
                Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("ModeState:    {0}", e.Status.ModeState));
                // mode
                switch (e.Status.ModeState)
                {
                    // Each mode case sets its own event and resets the other four, so WaitForMode
                    // on any mode reflects only the latest reported mode. An unlisted mode value
                    // leaves all five events as they were.
                    case MeasureMode.ModeNone:
                        this.waitForModeNoneResetEvent.Set();
                        this.waitForMode100LResetEvent.Reset();
                        this.waitForMode4LResetEvent.Reset();
                        this.waitForModeAbsResetEvent.Reset();
                        this.waitForModeDADResetEvent.Reset();
                        break;
                    case MeasureMode.Mode4L:
                        this.waitForModeNoneResetEvent.Reset();
                        this.waitForMode100LResetEvent.Reset();
                        this.waitForMode4LResetEvent.Set();
                        this.waitForModeAbsResetEvent.Reset();
                        this.waitForModeDADResetEvent.Reset();
                        break;
                    case MeasureMode.Mode100L:
                        this.waitForModeNoneResetEvent.Reset();
                        this.waitForMode100LResetEvent.Set();
                        this.waitForMode4LResetEvent.Reset();
                        this.waitForModeAbsResetEvent.Reset();
                        this.waitForModeDADResetEvent.Reset();
                        break;
                    case MeasureMode.ModeDAD:
                        this.waitForModeNoneResetEvent.Reset();
                        this.waitForMode100LResetEvent.Reset();
                        this.waitForMode4LResetEvent.Reset();
                        this.waitForModeAbsResetEvent.Reset();
                        this.waitForModeDADResetEvent.Set();
                        break;
                    case MeasureMode.ModeAbs:
                        this.waitForModeNoneResetEvent.Reset();
                        this.waitForMode100LResetEvent.Reset();
                        this.waitForMode4LResetEvent.Reset();
                        this.waitForModeAbsResetEvent.Set();
                        this.waitForModeDADResetEvent.Reset();
                        break;
                    default:
                        break;
                }

                // uv lamp
                switch (e.Status.UVLampState)
                {
                    case LampState.Off:
                        this.waitForUVLampOffResetEvent.Set();
                        this.waitForUVLampOnResetEvent.Reset();
                        this.waitForUVLampErrorResetEvent.Reset();
                        break;
                    // While a lamp is starting, all three of its events are reset, so a thread
                    // waiting for On, Off or Error keeps blocking until the lamp reports a settled
                    // state.
                    case LampState.TurnOn:
                        this.waitForUVLampOffResetEvent.Reset();
                        this.waitForUVLampOnResetEvent.Reset();
                        this.waitForUVLampErrorResetEvent.Reset();
                        break;
                    case LampState.On:
                        this.waitForUVLampOffResetEvent.Reset();
                        this.waitForUVLampOnResetEvent.Set();
                        this.waitForUVLampErrorResetEvent.Reset();
                        break;
                    // Error has its own event, and the lamp waits include it, so a failing lamp
                    // ends the wait without a timeout exception.
                    case LampState.Error:
                        this.waitForUVLampOffResetEvent.Reset();
                        this.waitForUVLampOnResetEvent.Reset();
                        this.waitForUVLampErrorResetEvent.Set();
                        break;
                    default:
                        break;
                }

                // vis lamp
                switch (e.Status.VISLampState)
                {
                    // Same mapping as for the UV lamp, applied to the VIS events.
                    case LampState.Off:
                        this.waitForVISLampOffResetEvent.Set();
                        this.waitForVISLampOnResetEvent.Reset();
                        this.waitForVISLampErrorResetEvent.Reset();
                        break;
                    case LampState.TurnOn:
                        this.waitForVISLampOffResetEvent.Reset();
                        this.waitForVISLampOnResetEvent.Reset();
                        this.waitForVISLampErrorResetEvent.Reset();
                        break;
                    case LampState.On:
                        this.waitForVISLampOffResetEvent.Reset();
                        this.waitForVISLampOnResetEvent.Set();
                        this.waitForVISLampErrorResetEvent.Reset();
                        break;
                    case LampState.Error:
                        this.waitForVISLampOffResetEvent.Reset();
                        this.waitForVISLampOnResetEvent.Reset();
                        this.waitForVISLampErrorResetEvent.Set();
                        break;
                    default:
                        break;
                }

                // propagate event
                this.Status = e.Status;
                // StatusChanged gets a new StatusEventArgs around the same Status object, raised
                // asynchronously like the other events.
                if (this.StatusChanged != null)
                {
                    Task.Factory.FromAsync(
                        (asyncCallback, @object) => this.StatusChanged?.BeginInvoke(this,
                            new StatusEventArgs() { Status = e.Status }, asyncCallback, @object),
                        this.StatusChanged.EndInvoke,
                        null);
                }
            }
        }

        /// <summary>
        /// Connection changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LumenDevice_ConnectionChanged(object sender, ConnectionEventArgs e)
        {
            // Passes the device's arguments through unchanged, on a thread-pool thread.
            if (this.ConnectionChanged != null)
            {
                Task.Factory.FromAsync(
                    (asyncCallback, @object) => this.ConnectionChanged?.BeginInvoke(this, e, asyncCallback, @object),
                    this.ConnectionChanged.EndInvoke,
                    null);
            }
        }

        /// <summary>
        /// Spectrum received event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SpectrumWorker_SpectrumReceived(object sender, SpectrumReceivedEventArgs e)
        {
          // propagate event
          Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("Format:          {0}", e.Spectrum.Format));
          // The spectrum's fields are logged on the spectrum worker's raising thread before the
          // spectrum is forwarded in a new SpectrumReceivedEventArgs.
          Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("IntensityFactor: {0}", e.Spectrum.IntensityFactor));
          Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("FirstWavelength: {0}", e.Spectrum.FirstWavelength));
          Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("LastWavelength:  {0}", e.Spectrum.LastWavelength));
          Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("RawValues.Count: {0}", e.Spectrum.RawValues.Count));
          Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("Values.Count:    {0}", e.Spectrum.Values.Count));
          Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("Timestamp:       {0}", e.Spectrum.Timestamp));
          Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("stateStartInput: {0}", e.Spectrum.stateStartInput));
          Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("stateZeroInput:  {0}", e.Spectrum.stateZeroInput));

          // propagate event
          if (this.SpectrumReceived != null)
          {
            // The forwarded arguments wrap the same spectrum object, so a handler that changes it
            // changes what other handlers see.
            Task.Factory.FromAsync(
                (asyncCallback, @object) => this.SpectrumReceived?.BeginInvoke(this,
                    new SpectrumReceivedEventArgs() { Spectrum = e.Spectrum }, asyncCallback, @object),
                this.SpectrumReceived.EndInvoke,
                null);
            }
        }
        #endregion event handlers

        #region IDisposable Support

        private void ReleaseUnmanagedResources()
        {
            // unmanaged resource clean-up code
        }

        /// <summary>
        /// Disconnect runs in both paths, so the finalizer also attempts the shutdown sequence and
        /// closes the device. Only an explicit Dispose releases the wait handles and the device
        /// object.
        /// </summary>
        private void Dispose(bool disposing)
        {
            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("Start. disposing={0}", disposing));
            this.Disconnect();
            this.ReleaseUnmanagedResources();
            // Each event is set before it is disposed, so a thread still blocked on it in WaitOne
            // or WaitAny returns instead of waiting on a handle about to be closed. shuttingDown
            // is reset instead of set, which matches its idle state.
            if (disposing)
            {
                // managed resource clean-up code
                this.waitForModeNoneResetEvent.Set();
                this.waitForModeNoneResetEvent.Dispose();
                this.waitForMode4LResetEvent.Set();
                this.waitForMode4LResetEvent.Dispose();
                this.waitForMode100LResetEvent.Set();
                this.waitForMode100LResetEvent.Dispose();
                this.waitForModeDADResetEvent.Set();
                this.waitForModeDADResetEvent.Dispose();
                this.waitForModeAbsResetEvent.Set();
                this.waitForModeAbsResetEvent.Dispose();
                this.waitForUVLampOffResetEvent.Set();
                this.waitForUVLampOffResetEvent.Dispose();
                this.waitForVISLampOffResetEvent.Set();
                this.waitForVISLampOffResetEvent.Dispose();
                this.waitForUVLampOnResetEvent.Set();
                this.waitForUVLampOnResetEvent.Dispose();
                this.waitForVISLampOnResetEvent.Set();
                this.waitForVISLampOnResetEvent.Dispose();
                this.waitForUVLampErrorResetEvent.Set();
                this.waitForUVLampErrorResetEvent.Dispose();
                this.waitForVISLampErrorResetEvent.Set();
                this.waitForVISLampErrorResetEvent.Dispose();
                this.waitForExclusiveAccess.Set();
                this.waitForExclusiveAccess.Dispose();
                this.waitForAutoAdjusting.Set();
                this.waitForAutoAdjusting.Dispose();
                this.shuttingDown.Reset();
                this.shuttingDown.Dispose();
                this.waitForAllThreadsToFinish.Dispose();

                // The device is disposed after Disconnect has finished its last use of it.
                if (this.lumenDevice != null)
                {
                    this.lumenDevice.Dispose();
                }
            }
        }

        /// <summary>
        /// SuppressFinalize after a full dispose keeps the finalizer from running Disconnect a
        /// second time.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) is true cleanup both managed and unmanaged resources
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when Dispose was never called. It passes false, so the wait handles are left
        /// to their own finalization.
        /// </summary>
        ~UvVisDetector()
        {
            // do not re-create Dispose clean-up code here.
            // Calling Dispose(false) is optimal in terms of readability
            // and maintainability.
            this.Dispose(false);
        }
        #endregion IDisposable Support

        #region Top-level public methods and properties
        /// <summary>
        /// Is the configuration currently auto adjusting.
        /// </summary>
        public bool IsAutoAdjusting => !this.waitForAutoAdjusting.WaitOne(0);

        /// <summary>
        /// Is the configuration currently shutting down.
        /// </summary>
        public bool IsShuttingDown => this.shuttingDown.WaitOne(0);

        /// <summary>
        /// Is the underlying device connected
        /// </summary>
        public bool IsConnected => this.lumenDevice.IsConnected;

        /// <summary>
        /// Get/set the integration duration
        /// </summary>
        public float IntegrationDuration
        {
            get
            {
                // 0 is returned when disconnected, when the reservation cannot be had within 200
                // ms, when the exchange throws, or when the reply does not parse. Callers cannot
                // tell these cases apart from a real 0.
                float value = 0;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        // The reservation is requested only when the method that called this
                        // getter does not already own it. A method already holding the lock would
                        // otherwise wait on the non-re-entrant AutoResetEvent for itself and time
                        // out after 200 ms.
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            var response = this.lumenDevice.WriteDataSync(ReadWriteFunctions.IntegrationTime.ToString());
                            // CR, LF and double quotes are stripped before parsing; a quoted reply
                            // such as 12.5 followed by CR LF becomes plain 12.5.
                            response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            // A failed parse leaves value at 0, because TryParse writes its
                            // default on failure; the boolean result is not checked.
                            float.TryParse(response, Style, CultureInfo.InvariantCulture, out value);
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }
                return value;
            }

            set
            {
                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var currentMethod = Misc.GetCurrentMethod();
                        // Setters always request the reservation, without the owner check the
                        // getters use. A setter called from a method that holds the lock therefore
                        // waits 200 ms, throws inside RequestExclusive and is only logged, leaving
                        // the device unchanged.
                        this.RequestExclusive(currentMethod, WaitForReservation);

                        try
                        {
                            // The float is widened to double for the command. The integration time
                            // write and the following SetupSave start command share one
                            // reservation, so no other command can come between them.
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.IntegrationTime.ToString(Convert.ToDouble(value)));
                            this.lumenDevice.WriteDataSync(ActionFunctions.SetupSave.ToString(StartStopParameter.Start));
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Get/set intensity level
        /// </summary>
        public float IntensityLevel
        {
            get
            {
                float value = 0;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            // The command depends on the VIS lamp: with its On event set the live
                            // VISVoltage is read, otherwise VISSavedVoltage.
                            var response = this.lumenDevice.WriteDataSync(this.waitForVISLampOnResetEvent.WaitOne(0) ? ReadWriteFunctions.VISVoltage.ToString() : ReadWriteFunctions.VISSavedVoltage.ToString());
                            response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            float.TryParse(response, Style, CultureInfo.InvariantCulture, out value);
                            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("{0}", value));
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }

            set
            {
                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var currentMethod = Misc.GetCurrentMethod();
                        this.RequestExclusive(currentMethod, WaitForReservation);

                        try
                        {
                            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("{0}", value));
                            // The live and the saved voltage both receive the same value. Then
                            // Diagnosis is stopped and SetupSave is started, in this order and
                            // under one reservation.
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.VISVoltage.ToString(Convert.ToDouble(value)));
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.VISSavedVoltage.ToString(Convert.ToDouble(value)));
                            this.lumenDevice.WriteDataSync(ActionFunctions.Diagnosis.ToString(StartStopParameter.Stop));
                            this.lumenDevice.WriteDataSync(ActionFunctions.SetupSave.ToString(StartStopParameter.Start));
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Get/set measuring duration in milliseconds
        /// </summary>
        public int MeasuringDuration
        {
            get
            {
                int value = 0;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            var response = this.lumenDevice.WriteDataSync(ReadFunctions.Datarate.ToString());
                            response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            float parsedRate;
                            float.TryParse(response, Style, CultureInfo.InvariantCulture, out parsedRate);
                            // The parsed float is truncated toward zero, so a reply of 2.7 yields
                            // 2 and a failed parse yields 0.
                            value = (int)parsedRate;
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }

            set
            {
                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var currentMethod = Misc.GetCurrentMethod();
                        this.RequestExclusive(currentMethod, WaitForReservation);

                        try
                        {
                            // Milliseconds become seconds before sending: 1500 gives 1.5 and 250
                            // gives 0.25. The float cast keeps the fraction that integer division
                            // by 1000 would drop.
                            var seconds = (float)value / 1000;
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.OutputDataRate.ToString(Convert.ToDouble(seconds)));
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }
            }
        }

        public int ReferenceChannelWavelength
        {
            get
            {
                int value = 0;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            var response = this.lumenDevice.WriteDataSync(ReadWriteFunctions.ReferenceChLambda.ToString());
                            response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            // With the decimal-point style, a reply of 250.0 parses as 250, but
                            // 250.5 fails and the getter returns 0.
                            int.TryParse(response, Style, CultureInfo.InvariantCulture, out value);
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }

            set
            {
                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var currentMethod = Misc.GetCurrentMethod();
                        this.RequestExclusive(currentMethod, WaitForReservation);

                        try
                        {
                            // Written as given; no range check is made here.
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.ReferenceChLambda.ToString(value));
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Get/set ReferenceChannelBandwidth
        /// </summary>
        public int ReferenceChannelBandwidth
        {
            get
            {
                int value = 0;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            var response = this.lumenDevice.WriteDataSync(ReadWriteFunctions.ReferenceChDelta.ToString());
                            response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            int.TryParse(response, Style, CultureInfo.InvariantCulture, out value);
                            // A device value v maps to (v - 1) / 2 with integer division: a reply
                            // of 9 gives 4, an even reply of 8 gives 3, and a failed parse (0)
                            // gives (0 - 1) / 2 = 0.
                            value = (value - 1) / 2;
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }

            set
            {
                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var currentMethod = Misc.GetCurrentMethod();
                        this.RequestExclusive(currentMethod, WaitForReservation);

                        try
                        {
                            // Inverse of the getter: 4 is sent as 4 * 2 + 1 = 9, so the device
                            // always receives an odd number. Values near int.MaxValue wrap around
                            // silently in the default unchecked context.
                            value = value * 2 + 1;
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.ReferenceChDelta.ToString(value));
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }
            }
        }

        public int SpectrumFirstWavelength
        {
            get
            {
                int value = 0;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            // The low spectrum limit is read with the same stripping and integer
                            // parsing as the reference channel wavelength.
                            var response = this.lumenDevice.WriteDataSync(ReadWriteFunctions.SpectrumLow.ToString());
                            response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            int.TryParse(response, Style, CultureInfo.InvariantCulture, out value);
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }

            set
            {
                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var currentMethod = Misc.GetCurrentMethod();
                        this.RequestExclusive(currentMethod, WaitForReservation);

                        try
                        {
                            // Sent as given, with no check against SpectrumLastWavelength.
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.SpectrumLow.ToString(value));
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }
            }
        }

        /// <summary>
        ///  in nm
        /// </summary>
        public int SpectrumLastWavelength
        {
            get
            {
                int value = 0;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            // The high spectrum limit is read and parsed like
                            // SpectrumFirstWavelength.
                            var response = this.lumenDevice.WriteDataSync(ReadWriteFunctions.SpectrumHigh.ToString());
                            response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            int.TryParse(response, Style, CultureInfo.InvariantCulture, out value);
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }

            set
            {
                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var currentMethod = Misc.GetCurrentMethod();
                        this.RequestExclusive(currentMethod, WaitForReservation);

                        try
                        {
                            // Sent as given, with no check against SpectrumFirstWavelength.
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.SpectrumHigh.ToString(value));
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Measure sets this to DateTime.Now for any request other than Stop and to
        /// DateTime.MinValue for Stop, before the sequence runs, so it changes even when the start
        /// later fails.
        /// </summary>
        public DateTime MeasurementStartTime { get; set; }
        #endregion Top-level public methods and properties

        #region helper methods
        /// <summary>
        /// Used only to pick the Debug instance in the constructor and in both Connect overloads;
        /// the other log calls use the default instance.
        /// </summary>
        private string ConfigurationName { get; set; }

        /// <summary>
        /// Stop the current mode on the Lumen instrument.
        /// </summary>
        /// <param name="wait"></param>
        private void StopMeasurementMode(bool wait = false)
        {
            if (this.IsConnected)
            {
                // The mode to stop comes from the last reported Status, and the stop command is
                // built for that mode. When Status already says ModeNone, nothing is sent and the
                // reservation is not touched.
                var measureModeState = this.Status.ModeState;
                if (measureModeState != MeasureMode.ModeNone)
                {
                    // gain exclusive lock
                    var callingMethod = Misc.GetCallingMethod();
                    var currentMethod = Misc.GetCurrentMethod();
                    if (callingMethod != this.reservationOwner)
                    {
                        // Unlike the property accessors, RequestExclusive sits outside the try
                        // here, so a lock timeout throws straight to the caller and no
                        // ReleaseExclusive runs.
                        this.RequestExclusive(currentMethod, WaitForReservation);
                    }
                    try
                    {
                        this.lumenDevice.WriteDataSync(ActionFunctions.GetAction(measureModeState, StartStopParameter.Stop));
                        if (wait)
                        {
                            // With wait, the call blocks up to 4000 ms for a status report of
                            // ModeNone and throws on timeout. The throw reaches the caller,
                            // because this method, unlike the lamp commands, has no catch.
                            if (this.WaitForMode(MeasureMode.ModeNone, WaitForModeTimeout))
                            {
                                Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("Measurement mode {0} deactivated.", measureModeState));
                            }
                            else
                            {
                                throw new Exception(string.Format("Timeout waiting for measurement mode {0} for {1} ms.", MeasureMode.ModeNone, WaitForModeTimeout));
                            }
                        }
                    }
                    finally
                    {
                        // release exclusive lock
                        this.ReleaseExclusive();
                    }
                }
                else
                {
                    Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Instrument is not measuring.");
                }
            }
        }

        /// <summary>
        /// Start a mode on the Lumen instrument.
        /// </summary>
        /// <param name="measureMode"></param>
        /// <param name="wait"></param>
        private void StartMeasurementMode(MeasureMode measureMode, bool wait = false)
        {
            // No check of the current mode is made here. MeasureAsync checks that the ModeNone
            // event is set before calling, and the auto-adjust sequences stop the mode first.
            if (this.IsConnected)
            {
                // gain exclusive lock
                var callingMethod = Misc.GetCallingMethod();
                var currentMethod = Misc.GetCurrentMethod();
                if (callingMethod != this.reservationOwner)
                {
                    this.RequestExclusive(currentMethod, WaitForReservation);
                }
                try
                {
                    // The start command is sent for the requested mode. With wait, success means
                    // the matching mode event was set by a later status report within 4000 ms;
                    // otherwise an exception is thrown.
                    this.lumenDevice.WriteDataSync(ActionFunctions.GetAction(measureMode, StartStopParameter.Start));
                    if (wait)
                    {
                        if (this.WaitForMode(measureMode, WaitForModeTimeout))
                        {
                            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("Measurement mode {0} activated.", measureMode));
                        }
                        else
                        {
                            throw new Exception(string.Format("Timeout waiting for measurement mode {0} for {1} ms.", measureMode, WaitForModeTimeout));
                        }
                    }
                }
                finally
                {
                    // release exclusive lock
                    this.ReleaseExclusive();
                }
            }
        }

        /// <summary>
        /// Measure asynchronously
        /// </summary>
        /// <param name="data"></param>
        private void MeasureAsync(object data)
        {
            // Runs either on the caller's thread (Measure with wait) or on a thread of its own. It
            // takes the reservation for 1000 ms under its own name, and the lamp and mode helpers
            // it calls skip RequestExclusive when their caller's name equals that owner.
            var currentMethod = Misc.GetCurrentMethod();

            try
            {
                // gain exclusive lock
                this.RequestExclusive(currentMethod, 1000);

                // increment thread counter
                this.waitForAllThreadsToFinish.AddCount();

                // This try starts only after the reservation and the counter increment have
                // succeeded, so the release and Signal in its finally always pair with them. A
                // failed RequestExclusive throws to the outer catch with the counter unchanged.
                try
                {
                    // cast parameter to local concrete type
                    var measurementParameters = (MeasurementParameters)data;

                    // start sequence
                    if (measurementParameters.StartStopParameter == StartStopParameter.Start)
                    {
                        // first Lamp visible
                        if (measurementParameters.TurnLampsOn)
                        {
                            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Turning on Vis-Lamp");
                            // The VIS lamp goes on first, then the UV lamp, each waiting for its
                            // On report. Lamp timeouts are caught and logged inside VISLampOnOff
                            // and UVLampOnOff, so the sequence goes on to the mode step even if a
                            // lamp did not come on.
                            this.VISLampOnOff(WriteParameter.On, true);
                            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Turning on UV-Lamp");
                            this.UVLampOnOff(WriteParameter.On, true);
                        }

                        // second Measuring
                        var systemIsShuttingDown = this.shuttingDown.WaitOne(0);
                        // Both flags are sampled once. Starting requires that no shutdown is in
                        // progress and that the ModeNone event is set, meaning the last report
                        // showed no running mode.
                        var modeIsNone = this.waitForModeNoneResetEvent.WaitOne(0);
                        if (systemIsShuttingDown == false && modeIsNone)
                        {
                            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Setting Measurement Mode");
                            // Abs mode slows status polling to 1200 ms before the mode starts; the
                            // stop branch resets the interval.
                            if (measurementParameters.MeasureMode == MeasureMode.ModeAbs)
                                StatusWorker.StatusPollInterval.Set(ModeAbsStatusPollingInterval);
                            // Starting waits up to 4000 ms for the mode report and throws on
                            // timeout, which ends this sequence through the outer catch.
                            StartMeasurementMode(measurementParameters.MeasureMode, true);
                        }
                        else
                        {
                            // Message suffix: shutting down with ModeNone set gives "system is
                            // shutting down"; not shutting down but still measuring gives ",
                            // system is still measuring"; both together give "system is shutting
                            // down, system is still measuring".
                            var exceptionMessageAdd = systemIsShuttingDown ? "system is shutting down" : "";
                            exceptionMessageAdd = modeIsNone ? exceptionMessageAdd : exceptionMessageAdd + ", system is still measuring";
                            var exceptionMessage = "Unable to start measurement at this time. " + exceptionMessageAdd;
                            throw new Exception(exceptionMessage);
                        }
                    }
                    // stop sequence
                    else
                    {
                        // The stop branch restores the default poll interval first, then stops
                        // whatever mode Status reports and waits up to 4000 ms for ModeNone.
                        StatusWorker.StatusPollInterval.Reset();

                        // first measuring
                        this.StopMeasurementMode(true);
                    }
                }
                finally
                {
                    // release exclusive lock
                    this.ReleaseExclusive();

                    // Signal comes after the release, so ShutdownAsync, once its wait on the
                    // counter succeeds, finds the reservation already free.
                    this.waitForAllThreadsToFinish.Signal();
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                // The exception is logged and rethrown. With wait it reaches the caller of
                // Measure; otherwise the thread lambda in Measure swallows it.
                throw;
            }
        }

        #region Private class MeasurementParameters
        /// <summary>
        /// Immutable bundle passed as the single object argument of Thread.Start; MeasureAsync
        /// casts it back.
        /// </summary>
        private class MeasurementParameters
        {
            public MeasureMode MeasureMode { get; }

            public StartStopParameter StartStopParameter { get; }

            public bool TurnLampsOn { get; }

            public MeasurementParameters(MeasureMode measureMode, StartStopParameter startStopParameter, bool turnLampsOn = false)
            {
                this.MeasureMode = measureMode;
                this.StartStopParameter = startStopParameter;
                this.TurnLampsOn = turnLampsOn;
            }
        }
        #endregion Private class MeasurementParameters

        /// <summary>
        /// AutoAdjust asynchronously
        /// </summary>
        private void AutoAdjustAsync944()
        {
            // Runs on the thread AutoAdjust starts. The reservation, the reset of
            // waitForAutoAdjusting and the counter increment all happen before the try, so its
            // finally undoes all three.
            var currentMethod = Misc.GetCurrentMethod();

            try
            {
                // lampsWereOn is set at the top of the loop body, so the loop runs at most once.
                // The shutdown check in the loop condition skips the whole sequence if shutdown
                // began before it.
                var lampsWereOn = false;

                // gain exclusive lock
                this.RequestExclusive(currentMethod, 1000);

                // signal we are adjusting
                this.waitForAutoAdjusting.Reset();

                // increment thread counter
                this.waitForAllThreadsToFinish.AddCount();

                try
                {
                    while (!this.shuttingDown.WaitOne(0) && !lampsWereOn)
                    {
                        lampsWereOn = true;

                        // propagate event
                        if (this.AutoAdjustStateChanged != null)
                        {
                            // Raised while waitForAutoAdjusting is reset, so subscribers receive
                            // IsAutoAdjusting true.
                            Task.Factory.FromAsync(
                                (asyncCallback, @object) => this.AutoAdjustStateChanged?.BeginInvoke(this,
                                    new AutoAdjustStateChangedEventArgs() { IsAutoAdjusting = !this.waitForAutoAdjusting.WaitOne(0) }, asyncCallback, @object),
                                this.AutoAdjustStateChanged.EndInvoke,
                                null);
                        }

                        // Sequence for products containing 944: any running mode is stopped, DAD
                        // is started, and both lamps go off and are waited for. Integration time
                        // keeping is then switched off around turning the UV lamp and then the VIS
                        // lamp back on. The lamp waits use the longer adjust timeouts (40000 ms
                        // UV, 10000 ms VIS) because waitForAutoAdjusting is reset.
                        this.StopMeasurementMode(true);
                        this.StartMeasurementMode(MeasureMode.ModeDAD, true);
                        this.VISLampOnOff(WriteParameter.Off, true);
                        this.UVLampOnOff(WriteParameter.Off, true);
                        // Each later step checks shuttingDown first. Once ShutdownAsync has set
                        // it, the lamp waits return early and the lamps are not switched back on,
                        // which leaves ShutdownAsync to switch them off.
                        if (!this.shuttingDown.WaitOne(0))
                        {
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.KeepIntegrationTime.ToString(WriteParameter.Off));
                        }
                        if (!this.shuttingDown.WaitOne(0))
                        {
                            this.UVLampOnOff(WriteParameter.On, true);
                        }
                        if (!this.shuttingDown.WaitOne(0))
                        {
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.KeepIntegrationTime.ToString(WriteParameter.Off));
                        }
                        if (!this.shuttingDown.WaitOne(0))
                        {
                            this.VISLampOnOff(WriteParameter.On, true);
                        }
                        // These three commands run even during shutdown: they re-enable
                        // integration time keeping, stop Diagnosis and start SetupSave.
                        this.lumenDevice.WriteDataSync(ReadWriteFunctions.KeepIntegrationTime.ToString(WriteParameter.On));
                        this.lumenDevice.WriteDataSync(ActionFunctions.Diagnosis.ToString(ActionType.Stop));
                        this.lumenDevice.WriteDataSync(ActionFunctions.SetupSave.ToString(ActionType.Start));
                    }
                }
                finally
                {
                    // release exclusive lock
                    this.ReleaseExclusive();

                    // signal we are done adjusting
                    this.waitForAutoAdjusting.Set();

                    // decrement thread counter
                    this.waitForAllThreadsToFinish.Signal();


                    // propagate event
                    if (this.AutoAdjustStateChanged != null)
                    {
                        // Raised after waitForAutoAdjusting is set again, so subscribers receive
                        // IsAutoAdjusting false. By then the counter is already signalled, so a
                        // waiting ShutdownAsync can proceed.
                        Task.Factory.FromAsync(
                            (asyncCallback, @object) => this.AutoAdjustStateChanged?.BeginInvoke(this,
                                new AutoAdjustStateChangedEventArgs() { IsAutoAdjusting = !this.waitForAutoAdjusting.WaitOne(0) }, asyncCallback, @object),
                            this.AutoAdjustStateChanged.EndInvoke,
                            null);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                // Rethrown after logging; the lambda in AutoAdjust catches it, so the exception
                // does not end the process.
                throw;
            }
        }

        /// <summary>
        /// Same structure, lock handling and events as AutoAdjustAsync944, for products containing
        /// 947.
        /// </summary>
        private void AutoAdjustAsync947()
        {
            var currentMethod = Misc.GetCurrentMethod();

            try
            {
                var lampsWereOn = false;

                // gain exclusive lock
                this.RequestExclusive(currentMethod, 1000);

                // signal we are adjusting
                this.waitForAutoAdjusting.Reset();

                // increment thread counter
                this.waitForAllThreadsToFinish.AddCount();

                try
                {
                    while (!this.shuttingDown.WaitOne(0) && !lampsWereOn)
                    {
                        lampsWereOn = true;

                        // propagate event
                        if (this.AutoAdjustStateChanged != null)
                        {
                            Task.Factory.FromAsync(
                                (asyncCallback, @object) => this.AutoAdjustStateChanged?.BeginInvoke(this,
                                    new AutoAdjustStateChangedEventArgs() { IsAutoAdjusting = !this.waitForAutoAdjusting.WaitOne(0) }, asyncCallback, @object),
                                this.AutoAdjustStateChanged.EndInvoke,
                                null);
                        }

                        this.StopMeasurementMode(true);
                        this.StartMeasurementMode(MeasureMode.ModeDAD, true);
                        // Unlike the 944 sequence, only the VIS lamp is switched off here. The UV
                        // lamp is not turned off first, so the later UVLampOnOff sends nothing if
                        // UV already reports On.
                        this.VISLampOnOff(WriteParameter.Off, true);
                        if (!this.shuttingDown.WaitOne(0))
                        {
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.KeepIntegrationTime.ToString(WriteParameter.Off));
                        }
                        if (!this.shuttingDown.WaitOne(0))
                        {
                            this.UVLampOnOff(WriteParameter.On, true);
                        }
                        if (!this.shuttingDown.WaitOne(0))
                        {
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.KeepIntegrationTime.ToString(WriteParameter.Off));
                        }
                        if (!this.shuttingDown.WaitOne(0))
                        {
                            this.VISLampOnOff(WriteParameter.On, true);
                        }
                        // Same closing commands as the 944 sequence, also run without a shutdown
                        // check.
                        this.lumenDevice.WriteDataSync(ReadWriteFunctions.KeepIntegrationTime.ToString(WriteParameter.On));
                        this.lumenDevice.WriteDataSync(ActionFunctions.Diagnosis.ToString(ActionType.Stop));
                        this.lumenDevice.WriteDataSync(ActionFunctions.SetupSave.ToString(ActionType.Start));
                    }
                }
                finally
                {
                    // release exclusive lock
                    this.ReleaseExclusive();

                    // signal we are done adjusting
                    this.waitForAutoAdjusting.Set();

                    // decrement thread counter
                    this.waitForAllThreadsToFinish.Signal();


                    // propagate event
                    if (this.AutoAdjustStateChanged != null)
                    {
                        Task.Factory.FromAsync(
                            (asyncCallback, @object) => this.AutoAdjustStateChanged?.BeginInvoke(this,
                                new AutoAdjustStateChangedEventArgs() { IsAutoAdjusting = !this.waitForAutoAdjusting.WaitOne(0) }, asyncCallback, @object),
                            this.AutoAdjustStateChanged.EndInvoke,
                            null);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                throw;
            }
        }
        #region wait-for methods
        /// <summary>
        /// Wait for a mode state change event.
        /// </summary>
        /// <param name="measurementParametersMeasureMode"></param>
        /// <param name="waitForModeTimeout"></param>
        /// <returns></returns>
        private bool WaitForMode(MeasureMode measurementParametersMeasureMode, int waitForModeTimeout)
        {
            // Blocks on the event that StatusWorker_StatusReceived sets for the requested mode. It
            // returns true at once if that event is already set, false on timeout, and false
            // without waiting for an unlisted mode value.
            switch (measurementParametersMeasureMode)
            {
                case MeasureMode.ModeNone:
                    return this.waitForModeNoneResetEvent.WaitOne(waitForModeTimeout);
                case MeasureMode.Mode4L:
                    return this.waitForMode4LResetEvent.WaitOne(waitForModeTimeout);
                case MeasureMode.Mode100L:
                    return this.waitForMode100LResetEvent.WaitOne(waitForModeTimeout);
                case MeasureMode.ModeDAD:
                    return this.waitForModeDADResetEvent.WaitOne(waitForModeTimeout);
                case MeasureMode.ModeAbs:
                    return this.waitForModeAbsResetEvent.WaitOne(waitForModeTimeout);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Wait for UV lamp to switch wait handler.
        /// </summary>
        /// <param name="writeParameter"></param>
        private void WaitForUVLampStateChange(WriteParameter writeParameter)
        {
            // The error event is always index 0 in the handle array, so an Error report ends
            // either kind of wait without an exception.
            var waitHandlers = new List<WaitHandle> { this.waitForUVLampErrorResetEvent };

            // not when called from shutdown
            if (!Misc.FindCallingMethod("ShutdownAsync"))
            {
                // Left out when called under ShutdownAsync. Shutdown sets shuttingDown before
                // switching the lamps off, so including it would end this wait immediately.
                waitHandlers.Add(this.shuttingDown);
            }

            if (writeParameter == WriteParameter.On)
            {
                // waitForAutoAdjusting being set means no auto-adjust is running, which gives
                // 24000 ms. During an auto-adjust it is reset, and the wait allows 40000 ms.
                var timeout = this.waitForAutoAdjusting.WaitOne(0) ? WaitForUVLampOnTimeout : WaitForUVLampAdjustTimeout;
                waitHandlers.Add(this.waitForUVLampOnResetEvent);
                // WaitAny returns the index of the first signalled handle, or
                // WaitHandle.WaitTimeout (258) on timeout. With two or three handles, any index
                // below Count means a handle fired, while 258 falls into the throwing branch.
                var signalReceivedIndex = WaitHandle.WaitAny(waitHandlers.ToArray(), timeout);

                if (signalReceivedIndex < waitHandlers.Count)
                {
                    // A wake-up by the error or shutdown handle is logged with its position, for
                    // example 1/3 for the error event, and then treated as finished; no exception
                    // is thrown.
                    if (this.Status.UVLampState != LampState.On)
                    {
                        Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("WaitAny was signalled by event {0}/{1}.", signalReceivedIndex + 1, waitHandlers.Count));
                    }

                    Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("Uv-Lamp state changed to {0}.", this.Status.UVLampState));
                }
                else
                {
                    throw new Exception(string.Format("Timeout waiting for Uv-Lamp state to change to {0} for {1} ms.", writeParameter, timeout));
                }
            }
            else
            {
                waitHandlers.Add(this.waitForUVLampOffResetEvent);
                // Switching off always uses the fixed 3000 ms limit, whether or not an auto-adjust
                // is running.
                var signalReceivedIndex = WaitHandle.WaitAny(waitHandlers.ToArray(), WaitForUVLampOffTimeout);

                if (signalReceivedIndex < waitHandlers.Count)
                {
                    if (this.Status.UVLampState != LampState.Off)
                    {
                        Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("WaitAny was signalled by event {0}/{1}.", signalReceivedIndex + 1, waitHandlers.Count));
                    }

                    Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("Uv-Lamp state changed to {0}.", this.Status.UVLampState));
                }
                else
                {
                    throw new Exception(string.Format("Timeout waiting for Uv-Lamp state to change to {0} for {1} ms.", writeParameter, WaitForUVLampOffTimeout));
                }
            }
        }

        /// <summary>
        /// Wait for VIS lamp to switch wait handler.
        /// </summary>
        /// <param name="writeParameter"></param>
        private void WaitForVISLampStateChange(WriteParameter writeParameter)
        {
            // Same handle order and shutdown rule as the UV wait, using the VIS events and
            // timeouts.
            var waitHandlers = new List<WaitHandle> { this.waitForVISLampErrorResetEvent };

            // not when called from shutdown
            if (!Misc.FindCallingMethod("ShutdownAsync"))
            {
                waitHandlers.Add(this.shuttingDown);
            }

            if (writeParameter == WriteParameter.On)
            {
                waitHandlers.Add(this.waitForVISLampOnResetEvent);
                // 3000 ms normally and 10000 ms during an auto-adjust. Unlike the UV wait, a
                // wake-up by error or shutdown is not logged separately.
                var timeout = this.waitForAutoAdjusting.WaitOne(0) ? WaitForVISLampOnTimeout : WaitForVISLampAdjustTimeout;
                var signalReceivedIndex = WaitHandle.WaitAny(waitHandlers.ToArray(), timeout);
                if (signalReceivedIndex < waitHandlers.Count)
                {
                    Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("Vis-Lamp state changed to {0}.", this.Status.VISLampState));
                }
                else
                {
                    throw new Exception(string.Format("Timeout waiting for Vis-Lamp state to change to {0} for {1} ms.", writeParameter, timeout));
                }
            }
            else
            {
                waitHandlers.Add(this.waitForVISLampOffResetEvent);
                var signalReceivedIndex = WaitHandle.WaitAny(waitHandlers.ToArray(), WaitForVISLampOffTimeout);

                if (signalReceivedIndex < waitHandlers.Count)
                {
                    Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("Vis-Lamp state changed to {0}.", this.Status.VISLampState));
                }
                else
                {
                    throw new Exception(string.Format("Timeout waiting for Vis-Lamp state to change to {0} for {1} ms.", writeParameter, WaitForVISLampOffTimeout));
                }
            }
        }
        #endregion wait-for methods

        /// <summary>
        /// connect to the Lumen device with the given serial number.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <returns></returns>
        public bool Connect(string serialNumber)
        {
            Debug.GetInstance(this.ConfigurationName).Log(Debug.SeverityLevel.INFO, "serialNumber=" + serialNumber);
            // The workers start only when the device opened, so a failed open leaves nothing
            // running and returns false.
            var connected = this.lumenDevice.OpenDevice(serialNumber);
            if (connected)
            {
                this.spectrumWorker.Start();
                this.statusWorker.Start();
            }

            return connected;
        }

        /// <summary>
        /// connect to the Lumen device with the given serial number and product identifier.
        /// </summary>
        /// <param name="serialNumber"></param>
        /// <param name="product"></param>
        /// <returns></returns>
        public bool Connect(string serialNumber, string product)
        {
            Debug.GetInstance(this.ConfigurationName).Log(Debug.SeverityLevel.INFO, "serialNumber=" + serialNumber + ", product=" + product);
            var connected = this.lumenDevice.OpenDevice(serialNumber);
            if (connected)
            {
                // Both sides lose their dots before comparing, so a requested A.B matches a
                // reported AB. Product has already stripped its dots, so the second Replace has no
                // effect.
                var targetedProduct = product.Replace(".", "");
                var connectedProduct = this.Product.Replace(".", "");
                // instrumentType is recorded even on a mismatch. In that case the device stays
                // open, the workers stay stopped, and false is returned.
                this.instrumentType = connectedProduct;
                if (targetedProduct == connectedProduct)
                {
                    this.spectrumWorker.Start();
                    this.statusWorker.Start();
                }
                else
                {
                    Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, "targetedProduct=" + targetedProduct + " and connectedProduct=" + connectedProduct + " do not match");
                    connected = false;
                }
            }

            return connected;
        }

        /// <summary>
        /// disconnect from the Lumen device.
        /// </summary>
        public void Disconnect()
        {
            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "");
            try
            {
                // Shutdown runs before the workers stop, because its lamp and mode waits are
                // released only by status reports from statusWorker. Shutdown(1000) throws when
                // the sequence takes longer than 1000 ms; the workers then keep running until
                // the sequence has ended.
                if (this.lumenDevice.IsConnected)
                {
                    try
                    {
                        this.Shutdown(1000);
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                    // Polls every 100 ms, with no upper bound, until ShutdownAsync resets
                    // shuttingDown in its finally, even when Shutdown(1000) has already thrown.
                    while (this.shuttingDown.WaitOne(0))
                    {
                        Thread.Sleep(100);
                    }
                }
                // The workers are stopped before the device is closed, so neither is reading from
                // it while it closes.
                this.spectrumWorker.Stop();
                this.statusWorker.Stop();
                if (this.lumenDevice.IsConnected)
                {
                    this.lumenDevice.CloseDevice(true);
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
            }
        }

        /// <summary>
        /// write a command to the Lumen device.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string WriteCommandSync(string data)
        {
            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "data=" + data);
            // Sends the raw text and returns the raw reply, without the CR, LF and quote stripping
            // the properties apply. An empty string comes back when disconnected or when the
            // reservation cannot be had within 200 ms.
            var response = string.Empty;
            if (this.IsConnected)
            {
                var callingMethod = Misc.GetCallingMethod();
                if (callingMethod != this.reservationOwner)
                {
                    try
                    {
                        var currentMethod = Misc.GetCurrentMethod();

                        // gain exclusive lock
                        this.RequestExclusive(currentMethod, WaitForReservation);

                        try
                        {
                            response = this.lumenDevice.WriteDataSync(data);
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }
            }

            return response;
        }

        /// <summary>
        /// Start/stop measurement asynchronously
        /// </summary>
        /// <param name="startStopParameter"></param>
        /// <param name="measureMode"></param>
        /// <param name="turnLampsOn"></param>
        /// <param name="wait"></param>
        public void Measure(StartStopParameter startStopParameter, MeasureMode measureMode = MeasureMode.ModeNone, bool turnLampsOn = false, bool wait = false)
        {
            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("startStopParameter={0}, measureMode={1}, turnLampsOn={2}, wait={3}", startStopParameter, measureMode, turnLampsOn, wait));
            if (this.IsConnected)
            {
                this.MeasurementStartTime = startStopParameter == StartStopParameter.Stop ? DateTime.MinValue : DateTime.Now;
                // With wait, the sequence runs on this thread and its exceptions reach the caller.
                // Otherwise a new thread runs it, and the lambda swallows exceptions, since an
                // unhandled exception on that thread would terminate the process.
                if (wait)
                {
                    this.MeasureAsync(new MeasurementParameters(measureMode, startStopParameter, turnLampsOn));
                }
                else
                {
                    // A new Thread is a foreground thread by default, so it keeps the process
                    // alive until the sequence ends.
                    Thread startMeasurementThread = new Thread(data =>
                    {
                        try
                        {
                            this.MeasureAsync(data);
                        }
                        catch (Exception)
                        {
                            // already logged by MeasureAsync
                        }
                    });
                    startMeasurementThread.Start(new MeasurementParameters(measureMode, startStopParameter, turnLampsOn));
                }
            }
        }

        /// <summary>
        /// Start adjusting asynchronously
        /// </summary>
        public void AutoAdjust()
        {
            // Does nothing unless connected through the two-argument Connect, which records
            // instrumentType. A product containing 944 runs AutoAdjustAsync944, else one
            // containing 947 runs AutoAdjustAsync947; any other product runs nothing.
            if (this.IsConnected && this.instrumentType != null)
            {
                   if (this.instrumentType.Contains("944"))
                   {
                    Thread adjustMeasurementThread = new Thread(() =>
                    {
                        try
                        {
                            this.AutoAdjustAsync944();
                        }
                        catch (Exception)
                        {
                            // already logged by AutoAdjustAsync944
                        }
                    });
                    adjustMeasurementThread.Start();
                   }
                   else if (this.instrumentType.Contains("947"))
                   {
                    Thread adjustMeasurementThread = new Thread(() =>
                    {
                        try
                        {
                            this.AutoAdjustAsync947();
                        }
                        catch (Exception)
                        {
                            // already logged by AutoAdjustAsync947
                        }
                    });
                    adjustMeasurementThread.Start();
                }
            }
        }

        /// <summary>
        /// write VIS-lamp state
        /// </summary>
        /// <param name="writeParameter"></param>
        /// <param name="wait"></param>
        public void VISLampOnOff(WriteParameter writeParameter, bool wait = false)
        {
            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("writeParameter={0}, wait={1}", writeParameter, wait));
            if (this.IsConnected)
            {
                // A command is sent only for a change the last Status allows: On from Off, Error
                // or TurnOn, and Off from On, TurnOn or Error. Asking for On while On, or Off
                // while Off, only logs, and any other lamp state value also takes the log branch.
                if ((writeParameter == WriteParameter.On && (this.Status.VISLampState == LampState.Off || this.Status.VISLampState == LampState.Error || this.Status.VISLampState == LampState.TurnOn))
                    || (writeParameter == WriteParameter.Off && (this.Status.VISLampState == LampState.On || this.Status.VISLampState == LampState.TurnOn || this.Status.VISLampState == LampState.Error)))
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.VISLamp.ToString(writeParameter));
                            if (wait)
                            {
                                // Timeouts from the wait are thrown inside this try, caught below
                                // and only logged, so callers continue as if the lamp had
                                // switched; ReleaseExclusive runs in the finally either way.
                                this.WaitForVISLampStateChange(writeParameter);
                            }
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }
                else
                {
                    Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("Vis-Lamp is already in state {0}", this.Status.VISLampState));
                }
            }
        }

        /// <summary>
        /// write UV-lamp state
        /// </summary>
        /// <param name="writeParameter"></param>
        /// <param name="wait"></param>
        public void UVLampOnOff(WriteParameter writeParameter, bool wait = false)
        {
            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("writeParameter={0}, wait={1}", writeParameter, wait));
            if (this.IsConnected)
            {
                // Same transition rule as VISLampOnOff, applied to the UV lamp state.
                if ((writeParameter == WriteParameter.On && (this.Status.UVLampState == LampState.Off || this.Status.UVLampState == LampState.Error || this.Status.UVLampState == LampState.TurnOn))
                    || (writeParameter == WriteParameter.Off && (this.Status.UVLampState == LampState.On || this.Status.UVLampState == LampState.TurnOn || this.Status.UVLampState == LampState.Error)))
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            this.lumenDevice.WriteDataSync(ReadWriteFunctions.UVLamp.ToString(writeParameter));

                            if (wait)
                            {
                                // A wait timeout ends in the catch below and does not reach the
                                // caller.
                                this.WaitForUVLampStateChange(writeParameter);

                            }
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }
                else
                {
                    Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("UV-Lamp is already in state {0}", this.Status.UVLampState));
                }
            }
        }

        /// <summary>
        /// Read the device firmware revision
        /// </summary>
        public string Revision
        {
            get
            {
                var value = string.Empty;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            var response = this.lumenDevice.WriteDataSync(ReadFunctions.Firmware.ToString());
                            // Unlike Product, dots are kept, so the firmware string keeps its
                            // separators.
                            value = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }
        }

        /// <summary>
        ///  Get the device product identifier.
        /// </summary>
        public string Product
        {
            get
            {
                var value = string.Empty;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            var response = this.lumenDevice.WriteDataSync(ReadFunctions.Product.ToString());
                            // Dots are removed here, together with quotes and line ends, so the
                            // value already has the dot-free form Connect compares. An empty
                            // string is returned on any failure.
                            value = response.Replace("\r", "").Replace("\n", "").Replace("\"", "").Replace(".", "");
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }
        }

        /// <summary>
        /// Read the device UV lamp life in hours.
        /// </summary>
        public float UVLampLife
        {
            get
            {
                float value = 0;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            var response = this.lumenDevice.WriteDataSync(ReadFunctions.UVLamplife.ToString());
                            response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            // Parsed with the decimal-point style; any failure yields 0.
                            float.TryParse(response, Style, CultureInfo.InvariantCulture, out value);
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }
        }

        /// <summary>
        /// Read the device VIS lamp life in hours.
        /// </summary>
        public float VISLampLife
        {
            get
            {
                float value = 0;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            var response = this.lumenDevice.WriteDataSync(ReadFunctions.VISLamplife.ToString());
                            response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            // Same parsing as UVLampLife; any failure yields 0.
                            float.TryParse(response, Style, CultureInfo.InvariantCulture, out value);
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }
        }

        /// <summary>
        /// Determine if the device support VIS lamp.
        /// </summary>
        public bool IsVISLampAvailable
        {
            get
            {
                var value = false;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            var response = this.lumenDevice.WriteDataSync(ReadFunctions.VISLampAvailable.ToString());
                            // Only a reply equal to "yes", apart from case, carriage returns,
                            // line feeds and quotes, counts as available.
                            response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            value = (response.ToLower() == "yes");
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }
        }

        /// <summary>
        /// Determine if the device support UV lamp.
        /// </summary>
        public bool IsUVLampAvailable
        {
            get
            {
                var value = false;

                if (this.IsConnected)
                {
                    try
                    {
                        // gain exclusive lock
                        var callingMethod = Misc.GetCallingMethod();
                        var currentMethod = Misc.GetCurrentMethod();
                        if (callingMethod != this.reservationOwner)
                        {
                            this.RequestExclusive(currentMethod, WaitForReservation);
                        }

                        try
                        {
                            var response = this.lumenDevice.WriteDataSync(ReadFunctions.UVLampAvailable.ToString());
                            response = response.Replace("\r", "").Replace("\n", "").Replace("\"", "");
                            // A reply of YES or Yes counts as available. No, an empty reply or any
                            // other text gives false, and so does any failure.
                            value = (response.ToLower() == "yes");
                        }
                        finally
                        {
                            // release exclusive lock
                            this.ReleaseExclusive();
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                    }
                }

                return value;
            }
        }

        /// <summary>
        /// Reset UV lamp life on device.
        /// </summary>
        public void ResetUVLampLife()
        {
            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "");
            if (this.IsConnected)
            {
                try
                {
                    // gain exclusive lock
                    var callingMethod = Misc.GetCallingMethod();
                    var currentMethod = Misc.GetCurrentMethod();
                    if (callingMethod != this.reservationOwner)
                    {
                        this.RequestExclusive(currentMethod, WaitForReservation);
                    }

                    try
                    {
                        // Sends only the UvResetLife start command. The reply is not checked, and
                        // failures are logged, not thrown.
                        this.lumenDevice.WriteDataSync(ActionFunctions.UvResetLife.ToString(StartStopParameter.Start));
                    }
                    finally
                    {
                        // release exclusive lock
                        this.ReleaseExclusive();
                    }
                }
                catch (Exception e)
                {
                    Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                }
            }
        }

        /// <summary>
        /// Reset VIS lamp life on device.
        /// </summary>
        public void ResetVISLampLife()
        {
            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "");
            if (this.IsConnected)
            {
                try
                {
                    // gain exclusive lock
                    var callingMethod = Misc.GetCallingMethod();
                    var currentMethod = Misc.GetCurrentMethod();
                    if (callingMethod != this.reservationOwner)
                    {
                        this.RequestExclusive(currentMethod, WaitForReservation);
                    }

                    try
                    {
                        // Sends only the VisResetLife start command; failures are logged, not
                        // thrown.
                        this.lumenDevice.WriteDataSync(ActionFunctions.VisResetLife.ToString(StartStopParameter.Start));
                    }
                    finally
                    {
                        // release exclusive lock
                        this.ReleaseExclusive();
                    }
                }
                catch (Exception e)
                {
                    Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
                }
            }
        }

        /// <summary>
        /// Reset the reference to reference/zero to allow for absorbance spectra calculations
        /// </summary>
        public void ResetBaseLine(int timeout = 0)
        {
            // Unlike most commands, no connection check is made, and the timeout parameter goes
            // straight to RequestExclusive. The default 0 fails at once when another method holds
            // the reservation, and that failure is only logged.
            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("timeout={0}", timeout));
            try
            {
                // gain exclusive lock
                var callingMethod = Misc.GetCallingMethod();
                var currentMethod = Misc.GetCurrentMethod();
                if (callingMethod != this.reservationOwner)
                {
                    this.RequestExclusive(currentMethod, timeout);
                }

                try
                {
                    this.lumenDevice.WriteDataSync(ActionFunctions.MeasureModeZero.ToString(StartStopParameter.Start));
                }
                finally
                {
                    // release exclusive lock
                    this.ReleaseExclusive();
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
            }
        }

        /// <summary>
        /// Read a spectrum of the given type and propagate it
        /// </summary>
        public bool GetSpectrum(SpectrumType spectrumType, int retry = 1)
        {
            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, string.Format("spectrumType={0}", spectrumType));
            // Returns true only when a spectrum was read and forwarded to
            // OnDemandSpectrumReceived. Every failure, including a reservation timeout, is logged
            // and yields false, and an unlisted spectrum type yields false without any read.
            var success = false;
            try
            {
                // gain exclusive lock
                var callingMethod = Misc.GetCallingMethod();
                var currentMethod = Misc.GetCurrentMethod();
                if (callingMethod != this.reservationOwner)
                {
                    this.RequestExclusive(currentMethod, WaitForReservation);
                }

                try
                {
                    ISpectrum intensitySpectrum = null;
                    ISpectrum zeroIntensitySpectrum = null;

                    switch (spectrumType)
                    {
                        case SpectrumType.Baseline:
                            {
                                // Baseline reads repeat until one returns non-null: retry 3 allows
                                // up to three reads, while retry 0 or less allows none and goes
                                // straight to the exception.
                                var currentRetry = retry;
                                while (zeroIntensitySpectrum == null && currentRetry > 0)
                                {
                                    currentRetry--;
                                    zeroIntensitySpectrum = this.lumenDevice.GetSpectrumSync(ReadSpectrumFunctions.SpectrumZero.ToString(ActionType.Start));
                                }
                                if (zeroIntensitySpectrum != null)
                                {
                                    zeroIntensitySpectrum.SpectrumType = spectrumType;
                                    // propagate event
                                    if (this.OnDemandSpectrumReceived != null)
                                    {
                                        Task.Factory.FromAsync(
                                            (asyncCallback, @object) => this.OnDemandSpectrumReceived.BeginInvoke(this,
                                                new SpectrumReceivedEventArgs() { Spectrum = zeroIntensitySpectrum }, asyncCallback, @object),
                                            this.OnDemandSpectrumReceived.EndInvoke,
                                            null);
                                    }
                                    success = true;
                                }
                                else
                                {
                                    throw new Exception(string.Format("zeroIntensitySpectrum is empty after {0} attempts.", retry));
                                }
                            }
                            break;
                        case SpectrumType.Absorbance:
                            // Absorbance needs two reads, zero then intensity, with no retry. The
                            // intensity spectrum is typed Absorbance, CalculateAbsorbance is
                            // applied to it with the zero spectrum, and that same object is
                            // forwarded.
                            zeroIntensitySpectrum = this.lumenDevice.GetSpectrumSync(ReadSpectrumFunctions.SpectrumZero.ToString(ActionType.Start));
                            intensitySpectrum = this.lumenDevice.GetSpectrumSync(ReadSpectrumFunctions.SpectrumIntensity.ToString(ActionType.Start));
                            if (intensitySpectrum != null && zeroIntensitySpectrum != null)
                            {
                                intensitySpectrum.SpectrumType = spectrumType;
                                intensitySpectrum.CalculateAbsorbance(zeroIntensitySpectrum);
                                // propagate event
                                if (this.OnDemandSpectrumReceived != null)
                                {
                                    Task.Factory.FromAsync(
                                        (asyncCallback, @object) => this.OnDemandSpectrumReceived.BeginInvoke(this,
                                            new SpectrumReceivedEventArgs() { Spectrum = intensitySpectrum }, asyncCallback, @object),
                                        this.OnDemandSpectrumReceived.EndInvoke,
                                        null);
                                }
                                success = true;
                            }
                            else
                            {
                                throw new Exception("zeroIntensitySpectrum or intensitySpectrum is empty.");
                            }
                            break;
                        case SpectrumType.Intensity:
                            // Intensity is a single read with no retry, forwarded as read apart
                            // from its SpectrumType.
                            intensitySpectrum = this.lumenDevice.GetSpectrumSync(ReadSpectrumFunctions.SpectrumIntensity.ToString(ActionType.Start));
                            if (intensitySpectrum != null)
                            {
                                intensitySpectrum.SpectrumType = spectrumType;
                                // propagate event
                                if (this.OnDemandSpectrumReceived != null)
                                {
                                    Task.Factory.FromAsync(
                                        (asyncCallback, @object) => this.OnDemandSpectrumReceived.BeginInvoke(this,
                                            new SpectrumReceivedEventArgs() { Spectrum = intensitySpectrum }, asyncCallback, @object),
                                        this.OnDemandSpectrumReceived.EndInvoke,
                                        null);
                                }
                                success = true;
                            }
                            else
                            {
                                throw new Exception("intensitySpectrum is empty.");
                            }
                            break;
                        default:
                            break;
                    }
                }
                finally
                {
                    // release exclusive lock
                    this.ReleaseExclusive();
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
            }

            return success;
        }

        #region Shutdown method
        /// <summary>
        /// Shutdown detector to a ready-to-be-unplugged state.
        /// </summary>
        private void ShutdownAsync()
        {
            // Runs on the thread Shutdown starts. The steps are ordered: set shuttingDown so
            // running sequences stop, wait for them to leave, take the reservation, stop the mode,
            // switch off VIS then UV, and finally reset shuttingDown whether or not a step failed.
            Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Shutdown initiated");

            try
            {
                // signal system shutdown has been invoked
                this.shuttingDown.Set();

                // propagate event
                if (this.ShutdownStateChanged != null)
                {
                    Task.Factory.FromAsync(
                        (asyncCallback, @object) => this.ShutdownStateChanged?.BeginInvoke(this,
                            new ShutdownStateChangedEventArgs() { IsShuttingDown = this.IsShuttingDown }, asyncCallback, @object),
                        this.ShutdownStateChanged.EndInvoke,
                        null);
                }

                // Read before waiting for the other threads, because an auto-adjust thread sets
                // waitForAutoAdjusting in its finally when it exits, after which this would read
                // false.
                var autoAdjusting = !this.waitForAutoAdjusting.WaitOne(0);

                try
                {
                    // NOTE: any thread which goes beyond this point should "re-acquire" this IC.Lumen library next time it accesses it.Otherwise, an exception will be thrown.

                    // wait for threads to stop otherwise acquisition still runs on background and prevents app from partial shutdown
                    if (this.waitForAllThreadsToFinish.Wait(WaitForAllThreadToFinishTimeout))
                    {
                        // Reached only when the counter finished within 2000 ms. When
                        // disconnected, nothing is sent, but the finally still resets
                        // shuttingDown.
                        if (this.IsConnected)
                        {
                            // gain exclusive lock
                            var currentMethod = Misc.GetCurrentMethod();
                            // Taken under ShutdownAsync's own name for 1000 ms. A timeout throws
                            // before the try, so no ReleaseExclusive runs.
                            this.RequestExclusive(currentMethod, 1000);

                            try
                            {
                                // stop measuring
                                Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Stopping Measurement");
                                // Stopping waits up to 4000 ms for ModeNone; a timeout throws and
                                // skips all lamp steps.
                                this.StopMeasurementMode(true);

                                //wait for lamps on if update mode
                                if (!autoAdjusting && this.Status.VISLampState == LampState.TurnOn)
                                {
                                    // Outside an auto-adjust, a VIS lamp that is still starting is
                                    // first allowed up to 3000 ms to reach On, and only then
                                    // switched off.
                                    if (!this.waitForVISLampOnResetEvent.WaitOne(WaitForVISLampOnTimeout))
                                    {
                                        throw new Exception(string.Format("Timeout waiting for Vis-Lamp state to change to {0} for {1} ms.", LampState.TurnOn, WaitForVISLampOnTimeout));
                                    }
                                }

                                // switch off VIS lamp and wait for it
                                Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Turning Off VIS-Lamp");
                                // This off wait leaves shuttingDown out of its handles, because
                                // Misc.FindCallingMethod finds ShutdownAsync in this call, so it
                                // really waits for the Off or Error report.
                                this.VISLampOnOff(WriteParameter.Off, true);

                                //wait for lamps on if update mode
                                if (!autoAdjusting && this.Status.UVLampState == LampState.TurnOn)
                                {
                                    // Same rule for the UV lamp, with up to 24000 ms to reach On.
                                    if (!this.waitForUVLampOnResetEvent.WaitOne(WaitForUVLampOnTimeout))
                                    {
                                        throw new Exception(string.Format("Timeout waiting for Uv-Lamp state to change to {0} for {1} ms.", LampState.TurnOn, WaitForUVLampOnTimeout));
                                    }
                                }

                                // switch off UV lamp and wait for it
                                Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Turning Off UV-Lamp");
                                this.UVLampOnOff(WriteParameter.Off, true);

                                // After an interrupted auto-adjust, the UV lamp is turned on
                                // without waiting, left for 400 ms, then turned off again with a
                                // wait.
                                if (autoAdjusting)
                                {
                                    Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Instrument was Auto Adjusting");
                                    Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Turning On UV-Lamp");
                                    this.UVLampOnOff(WriteParameter.On, false);
                                    Thread.Sleep(400);

                                    Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Turning Off UV-Lamp");
                                    this.UVLampOnOff(WriteParameter.Off, true); 
                                }
                            }
                            finally
                            {
                                // release exclusive lock
                                this.ReleaseExclusive();
                            }
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("Timeout waiting for all threads to finish after {0} ms", WaitForAllThreadToFinishTimeout));
                    }
                }
                finally
                {
                    // allow for next shutdown
                    this.shuttingDown.Reset();

                    // propagate event
                    if (this.ShutdownStateChanged != null)
                    {
                        // Raised after the reset, so subscribers receive IsShuttingDown false.
                        Task.Factory.FromAsync(
                            (asyncCallback, @object) => this.ShutdownStateChanged?.BeginInvoke(this,
                            new ShutdownStateChangedEventArgs() { IsShuttingDown = this.IsShuttingDown }, asyncCallback, @object),
                        this.ShutdownStateChanged.EndInvoke,
                        null);
                    }

                    Debug.GetInstance().Log(Debug.SeverityLevel.INFO, "Shutdown ended");
                }
            }
            catch (Exception e)
            {
                // Errors in the sequence are only logged; the caller of Shutdown notices them only
                // through its own timeout.
                Debug.GetInstance().LogError(Debug.SeverityLevel.INFO, e.Message);
            }
        }

        /// <summary>
        /// shutdown the Lumen device to get it in a safe state until power can be turned off.
        /// </summary>
        /// <param name="waitForMilliSeconds"></param>
        public void Shutdown(int waitForMilliSeconds = 0)
        {
            // Starts ShutdownAsync on a new thread. With a positive wait it then polls for the
            // end; with 0 it returns at once and the sequence continues in the background.
            Thread shutdownThread = new Thread(this.ShutdownAsync);
            shutdownThread.Start();

            if (waitForMilliSeconds > 0)
            {
                //  give handler a little time to catch up with the siganling to uncblock LampState waiters
                Thread.Sleep(100);
                var isShuttingDown = false;
                var startTime = DateTime.Now;
                // Polls every tenth of the wait until shuttingDown is no longer set.
                // Shutdown(1000) checks about every 100 ms for up to 1000 ms after the initial 100
                // ms sleep; with a wait below 10 the sleep is 0 and the loop spins.
                while (!isShuttingDown && DateTime.Now < startTime.AddMilliseconds(waitForMilliSeconds))
                {
                    // isShuttingDown becomes true once shuttingDown has been reset, which
                    // ShutdownAsync does in its finally.
                    isShuttingDown = !this.shuttingDown.WaitOne(0);
                    Thread.Sleep(waitForMilliSeconds / 10);
                }

                if (!isShuttingDown)
                {
                    // The timeout is thrown while ShutdownAsync keeps running; Disconnect catches
                    // it and then waits for the reset itself.
                    throw new Exception(string.Format("Timed out waiting for shutdown to finish after {0} ms", waitForMilliSeconds));
                }
            }
        }
        #endregion Shutdown method
        #endregion helper methods
    }
}
