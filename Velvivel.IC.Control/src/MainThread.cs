/*
 * Connects callers to an instrument over a MainComm USB link. The instrument has an optional IC
 * module, burets and remote boxes. Callers queue single commands, through blocking GetItem and
 * SetItem, and packets of commands with pre- and post-conditions. A worker thread started by Start
 * advances the head command and the head packet one step per pass, so only one sent command is in
 * flight at a time, and a finished command releases the blocked caller through an AutoResetEvent.
 * MainComm callbacks complete waiting commands, refresh the item cache that conditions read, and
 * queue device states, property changes and samples timed by per-node DetectorTime trackers, which
 * a second thread drains into the reporter events. Start must run first, because it opens the
 * device and builds the device list that every lookup depends on; Dispose clears the buffers,
 * stops the threads and detaches from MainComm.
 */
#region Using Directives

using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Devices;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Utility;

using Velvivel.IC.UsbIO;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Velvivel.IC.Method;

#endregion Using Directives

namespace Velvivel.IC.Control
{
    /// <summary>
    /// Class <see cref="MainThread"/> runs as a separate thread.
    /// </summary>
    internal class MainThread : IPacket, IDisposable
    {
        #region Delegates

        /// <summary>
        /// Raised from ProcessChannelDataBuffers on the data thread while lockChannelBuffer is
        /// held. device and index are those of the buffer, not of the report that produced the
        /// value. The point's Time has already had the buffer's first sample time subtracted, so
        /// the first point of a recording arrives with time 0.
        /// </summary>
        internal delegate void ChannelDataChangedEventHandler(int device, int index, Velvivel.IC.Method.ChannelData.IDataPoint dataPoint);

        /// <param name="info">connectionEventArgs with error Code.</param>
        public delegate void ConnectionChangedHandler(ConnectionEventArgs info);

        /// <summary>
        /// Called by ReportPacketCompleted once for each subscribed handler, with this MainThread
        /// as sender. It fires when the head packet ends as COMPLETED or FAILED in
        /// ProcessPacketBuffer. StopProcesses also fires it, for the head packet only, and the
        /// packet then keeps whatever state it had at that moment.
        /// </summary>
        internal delegate void PacketCompletedEventHandler(object sender, Packet packet);

        /// <summary>
        /// Delivered by ProcessDeviceStateBuffer, one queued state per pass of the data thread. The
        /// state has already gone through CorrectStateValue inside UpdateDeviceState, so a buret
        /// can report a DOS_STAT value instead of the plain IDLE or BUSY that the device itself
        /// sent.
        /// </summary>
        internal delegate void StateEventHandler(int device, DeviceState state);

        /// <summary>
        /// Delivered by ProcessDeviceItemsBuffer, one item per pass. itemID carries the
        /// DeviceProperty number that StoreItemValue mapped from the node ID, not the raw node ID.
        /// value has already been converted to the type passed in type, so a handler does not need
        /// to parse text.
        /// </summary>
        internal delegate void StatusEventHandler(int device, int index, DeviceProperty itemID, object value,
                                                  ItemValueType type);

        #endregion Delegates

        #region Fields

        /// <summary>
        /// Tracks one instrument time counter per device, index and node, and turns its wrapping
        /// raw values into a continuous, non-decreasing time line for the measured samples.
        /// </summary>
        private class DetectorTime
        {
            /// <summary>
            /// Last accepted continuous time. It starts at 0 and never decreases: the setter stores
            /// a new value only when it is larger than this one, or when both are 0, which happens
            /// for the very first sample.
            /// </summary>
            private long time;
            /// <summary>
            /// DeviceID, Index and NodeId together form the lookup key. BufferDetectorTime and
            /// BufferData both search by all three, so a detector time and a pump pressure time on
            /// the same device and index are tracked as separate time lines.
            /// </summary>
            public int DeviceID { get; set; }
            public int Index { get; set; }
            public int NodeId { get; set; }
            /// <summary>
            /// Host wall-clock milliseconds since the Unix epoch, in UTC. The setter only uses
            /// differences between readings of this value and the stored origin, so the choice of
            /// epoch has no effect on the computed times.
            /// </summary>
            private static long CurrentTimeMillis()
            {
                return (long)(DateTime.UtcNow - Jan1St1970).TotalMilliseconds;
            }
            /// <summary>
            /// Raw values above MaxTimeValue are logged and dropped. Duplicate and older results
            /// are logged and not stored, so Time never goes backwards.
            /// </summary>
            public long Time
            {
                // Reads 0 until a second valid sample has been accepted, because the first sample
                // always maps to 0.
                get { return this.time; }
                set
                {
                    // The code treats these numbers as milliseconds, because they are compared
                    // with and added to system milliseconds. MaxTimeValue is then just under 5
                    // days (429496730 ms ≈ 4 d 23 h 18 min).
                    const int MinTimeValue = 0;
                    const int MaxTimeValue = 429496730;
                    // Time values are between 0 and 429496730
                    if (value > MaxTimeValue || this.time < MinTimeValue)
                    {
                        // Rejected input changes nothing. The stored time, the origin stamp and
                        // the offset all keep their values, and the raw value is only logged
                        // together with the tracker's key.
                        Debug.GetInstance().LogError(1, String.Format("Invalid detector-time. Current DetectorTime={0}, New DetectorTime={1}, DeviceID={2}, Index={3}, Nid={4}", this.time, value, this.DeviceID, this.Index, this.NodeId));
                    }
                    else
                    {
                        // Wall-clock time is what tells how many times the counter has wrapped.
                        // The raw value alone cannot show that.
                        long systemTimeMilliseconds = CurrentTimeMillis();

                        // The desired behaviour is to reset the offset after a zero-cross of the instrument's time counter...

                        if (this.firstZeroCrossingTimeStamp < 0) // If this is the first time, the repeat counter can be set to zero.
                        {
                            // The first value becomes the origin. For example, at now = 1,000,000
                            // and value = 5,000 the stamp is 995,000, the offset is 5,000, and
                            // this first sample maps to time 0.
                            this.firstZeroCrossingTimeStamp = systemTimeMilliseconds - value;
                            this.offsetTimeValue = value;
                        }

                        // Milliseconds elapsed on the host since the counter would have read zero.
                        // Dividing by MaxTimeValue gives how many full ranges have passed.
                        long currentTimestampAfterFirstZeroCrossing = systemTimeMilliseconds - this.firstZeroCrossingTimeStamp;
                        // Integer division truncates. For example, 429,496,729 ms elapsed still
                        // gives 0 full ranges, and exactly 429,496,730 ms gives 1.
                        int repeatCount = (int)(currentTimestampAfterFirstZeroCrossing / MaxTimeValue);
                        // This is the position inside the current range, from 0 to 1. For example,
                        // elapsed 644,245,095 gives repeatCount 1 and a fraction of 0.5.
                        double rangeFractionAfterFirstZeroCrossing = (currentTimestampAfterFirstZeroCrossing / (double)MaxTimeValue) - repeatCount;
                        // Percent of the current range, rounded to one decimal. For example, a
                        // fraction of 0.1234 gives 12.3 and a fraction of 0.5 gives 50.0.
                        double rangePercentage = Math.Round(rangeFractionAfterFirstZeroCrossing * 100, 1);
                        // Whole percent used by the log check below. For example, 12.3 gives 12
                        // and 12.7 gives 13. The check compares this with the unrounded value, so
                        // the log fires only near a whole percent.
                        double roundedRangePercentage = Math.Round(rangePercentage);

                        // Logs at most once per whole percent: only when the rounded percent
                        // changes and the unrounded value is within 0.1 of it.
                        if (Math.Abs(this.currentRoundedRangePercentage - roundedRangePercentage) > 0 && Math.Abs(roundedRangePercentage - rangePercentage) < 0.1)
                        {
                            // Time left before the next expected wrap of the counter. For example,
                            // at a fraction of 0.5 this is 214,748,365 ms, which the log shows as
                            // 2 days, 11 hrs, 39 min, 8 sec.
                            TimeSpan timeRemaining = TimeSpan.FromMilliseconds((1 - rangeFractionAfterFirstZeroCrossing) * MaxTimeValue);
                            Debug.GetInstance().Log(1, String.Format("Detector time is at {0}% of it's range. Time remaining: {1} days, {2} hrs, {3} min, {4} sec", roundedRangePercentage, timeRemaining.Days, timeRemaining.Hours, timeRemaining.Minutes, timeRemaining.Seconds));
                            // Remembered so that the following samples, which mostly fall within
                            // the same whole percent, do not log the same message again.
                            this.currentRoundedRangePercentage = roundedRangePercentage;
                        }
                        // Check for zero crossings of the instrument's time counter to sort the values in the right order.
                        if (rangeFractionAfterFirstZeroCrossing < 0.1 && value > (0.9 * MaxTimeValue))
                        {
                            // The new time was taken before the instrument's time counter wrapped, so it belongs to the previous range.
                            repeatCount--;
                        }
                        else if (rangeFractionAfterFirstZeroCrossing > 0.9 && value < (0.1 * MaxTimeValue))
                        {
                            // The instrument's time counter already wrapped, so the new time belongs to the next range.
                            repeatCount++;
                            // For example, with offset 0, an elapsed time of 420,000,000 ms (a
                            // fraction of about 0.978) and a raw value of 1,000, repeatCount goes
                            // from 0 to 1. The sample then maps to 429,497,730 instead of 1,000,
                            // so it stays after the samples taken just before the wrap.
                            Debug.GetInstance().Log(1, String.Format("Detector time was reset to zero. Occurrence nr. {0}", repeatCount));
                        }

                        // Continuous time = raw value minus the first raw value, plus the whole
                        // ranges passed. For example, raw 1,000 with offset 5,000 and repeatCount
                        // 1 gives 429,492,730.
                        long newTime = value - this.offsetTimeValue + (repeatCount * (long)MaxTimeValue);

                        // Adjust our time-out-check timepoint based on the actual value of the instruments time counter so far (to maintain equilibrium)
                        this.firstZeroCrossingTimeStamp = systemTimeMilliseconds - newTime - this.offsetTimeValue;

                        // A value of 0 is let through. The first sample always maps to 0 while the
                        // field still holds its initial 0, and it must not be reported as a
                        // duplicate.
                        if (newTime == time && newTime != 0)
                        {
                            // Found duplicate.
                            Debug.GetInstance().LogError(1, String.Format("Duplicate detector-time: Current DetectorTime={0}, New DetectorTime={1}, DeviceID={2}, Index={3}, Nid={4}", this.time, newTime, this.DeviceID, this.Index, this.NodeId));
                        }
                        else if (newTime < this.time)
                        {
                            // Found stale value.
                            Debug.GetInstance().LogError(1, String.Format("Stale detector-time:     Current DetectorTime={0}, New DetectorTime={1}, DeviceID={2}, Index={3}, Nid={4}", this.time, newTime, this.DeviceID, this.Index, this.NodeId));
                        }
                        else
                        {
                            // Reached only when the new time is larger than the stored one, or
                            // when both are 0. This is what keeps Time non-decreasing for
                            // BufferData, which relies on growing times to accept samples.
                            this.time = newTime;
                        }
                    }
                }
            }

            /// <summary>
            /// Starts outside 0..100 so that the first percent reached is always logged.
            /// </summary>
            private double currentRoundedRangePercentage = 1000; // (value above valid range to have the initial value updated)

            /// <summary>
            /// Raw value of the first sample. It is subtracted from each later raw value, so the
            /// first sample becomes the zero of the time line whatever the instrument counter read
            /// then.
            /// </summary>
            private long offsetTimeValue;

            /// <summary>
            /// Fixed UTC epoch used by CurrentTimeMillis.
            /// </summary>
            private static readonly DateTime Jan1St1970 = new DateTime
                                        (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            /// <summary>
            /// Host time, in milliseconds, at which the instrument counter is taken to have read
            /// zero. It is recomputed from every in-range sample, including duplicates and stale
            /// ones, so the wrap count keeps following the instrument's own counter rather than
            /// drifting with the host clock alone.
            /// </summary>
            private long firstZeroCrossingTimeStamp;

            /// <summary>
            /// A new tracker has offset 0 and an origin of -1. Time starts at 0 and the stored
            /// percent at 1000, so the first valid sample sets the origin and the first whole
            /// percent reached is always logged.
            /// </summary>
            public DetectorTime()
            {
                this.offsetTimeValue = 0;
                // A negative value marks that no sample has been seen yet. The setter uses it to
                // take the first value as the origin.
                this.firstZeroCrossingTimeStamp = -1; // Mark un-initialized
            }
        }

        /// <summary>
        /// Milliseconds slept between passes of both worker loops.
        /// </summary>
        private const int ProcessJobTimeout = 2;

        // Service and process identifiers of the USB-IO.
        private const int SystemServiceID = 0;
        /// <summary>
        /// System pair. InitializeUsbDevices gives it to the first list entry, and Start uses it
        /// for the first state query when there is no IC module.
        /// </summary>
        private const int SystemProcessID = 0;
        /// <summary>
        /// IC module pair. InitializeUsbDevices gives these to the opened IC device, and Start uses
        /// them for the first state query when HasIC is true.
        /// </summary>
        private const int ICServiceID = 8;
        private const int ICProcessID = 1;
        /// <summary>
        /// Pump pair. GetDeviceID maps it straight to device 0 without searching the list, and
        /// SendCommand forces PumpProcessID onto any command addressed to PumpServiceID.
        /// </summary>
        private const int PumpServiceID = 9;
        private const int PumpProcessID = 2;

        // Service identifiers of the dosino system modes.
        private const int DosinoSystemModeDis = 2;
        /// <summary>
        /// Service ID that ChangeDosinoSystemMode sends for BURET mode, and also for any mode its
        /// switch does not list. After the send it is stored on the buret as its service.
        /// </summary>
        private const int DosinoSystemModeBuret = 3;

        // Item identifiers
        private const int RemoteBoxItemID = 8003;
        /// <summary>
        /// Conditions on this item are checked against the scan-line pattern, not against a stored
        /// value. They time out even when their TimeOut is zero.
        /// </summary>
        private const int RemoteBoxScanLinesItemID = 8004;
        /// <summary>
        /// Node ID of the pump gradient state. ParseTraceItemValue passes it to
        /// ParsePumpGradientState and also queues it as a property change.
        /// </summary>
        private const int PumpGradientStateNID = 11147;
        /// <summary>
        /// Node ID of the VA detector conductance. Its samples go into the same Conductance buffer
        /// as DETECTOR_INFO_CONDUCTANCE, and BufferData then picks the time node by which detector
        /// the configuration shows.
        /// </summary>
        private const int VaDetectorConductanceNID = 11560;
        /// <summary>
        /// Node ID of the optical current. Its samples go into the OpticalCurrent buffer and are
        /// timed by the VA detector time node.
        /// </summary>
        private const int OpticalCurrentNID = 11629;

        /// <summary>
        /// Object used for the communication with the usb powerboard.
        /// </summary>
        private readonly MainComm mainComm;
        /// <summary>
        /// Auto-reset, so each Set releases exactly one WaitOne and then resets itself.
        /// RemoveCommand sets it when the pending GET leaves the command buffer, and Dispose sets
        /// it so that a GetItem still blocked during shutdown returns.
        /// </summary>
        private readonly AutoResetEvent mWaitHandleGetItem;
        /// <summary>
        /// Same scheme for sets. RemoveCommand sets it when the pending SET leaves the command
        /// buffer, and Dispose sets it during shutdown. ExecuteSetItemCommand clears
        /// mSetItemCommand after its wait, so a late finish does not signal this handle.
        /// </summary>
        private readonly AutoResetEvent mWaitHandleSetItem;
        /// <summary>
        /// List for channelDataBuffer
        /// </summary>
        private List<ChannelDataBuffer> channelDataBuffers;
        /// <summary>
        /// Guarded by lockDetectorTime. Holds at most one entry per device, index and node, because
        /// BufferDetectorTime creates an entry only when SingleOrDefault finds none.
        /// </summary>
        private readonly List<DetectorTime> detectorTimes = new List<DetectorTime>();

        /// <summary>
        /// Buffer array to store commands to be sent to the USB-IO
        /// </summary>
        private ArrayList commandArray;

        /// <summary>
        /// Creates the main thread for the given configuration.
        /// </summary>
        /// <param name="configurationName">a valid config name load </param>
        internal MainThread(string configurationName)
        {
            // All failures here are only logged. If MainComm cannot be built, the object still
            // exists but without communication.
            try
            {
                // Stored before MainComm is built, which receives the same name.
                ConfigurationName = configurationName;
                ShouldStop = false;
                // Both handles start unsignalled, so the first GetItem or SetItem waits until
                // RemoveCommand or Dispose sets its handle.
                this.mWaitHandleGetItem = new AutoResetEvent(false);
                this.mWaitHandleSetItem = new AutoResetEvent(false);
                // MainComm is the only link to the hardware in this class. All sending goes
                // through it, and all replies come back through the five events subscribed just
                // below.
                this.mainComm = new MainComm(ConfigurationName);
                // Subscribed here, before Start opens the device, so replies to the first commands
                // already reach the parse methods.
                this.mainComm.ConnectionChanged += OnConnectionChanged;
                // Item and trace reports carry service, process, item type, node, index, value and
                // origin value. Query reports carry only a text, and status reports carry a
                // service, a process and a number.
                this.mainComm.ItemStatusChangedReporter += OnItemStatusChanged;
                this.mainComm.QueryStatusChangedReporter += OnQueryStatusChanged;
                this.mainComm.StatusChangedReporter += OnStatusChanged;
                this.mainComm.TraceItemStatusChangedReporter += OnTraceItemStatusChanged;

                // Initialize buffers
                InitializeBuffers();
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", e);
            }
        }

        /// <summary>
        /// Only passed to the MainComm constructor.
        /// </summary>
        private string                ConfigurationName { get; }
        /// <summary>
        /// Each buffer has its own lock, so the worker threads and the USB callbacks only block on
        /// the buffer they touch. lockGeneralObject serializes the blocking Get/Set calls, which
        /// share the single getItemCommand and mSetItemCommand fields.
        /// </summary>
        private readonly object       lockChannelBuffer = new object();
        /// <summary>
        /// Guards detectorTimes. BufferData takes it while already holding lockChannelBuffer. Any
        /// other code that needs both locks should take them in that same order.
        /// </summary>
        private readonly object       lockDetectorTime = new object();
        /// <summary>
        /// Guards commandArray. ParseQueryValue and ParseGetMemoryValue keep holding it while
        /// ParseItemValue goes on into lockPacketArray.
        /// </summary>
        private readonly object       lockCommandArray = new object();
        /// <summary>
        /// Guards deviceItemStateArray, which StoreItemValue fills and ProcessDeviceItemsBuffer
        /// drains.
        /// </summary>
        private readonly object       lockDeviceItemStateArray = new object();
        /// <summary>
        /// Guards deviceStateArray, which StoreDeviceState fills and ProcessDeviceStateBuffer
        /// drains.
        /// </summary>
        private readonly object       lockDeviceStateArray = new object();
        /// <summary>
        /// Guards generalErrorBufferArray in AddErrorToGeneralBuffer and GetGeneralErrorCode.
        /// </summary>
        private readonly object       lockGeneralErrorBufferArray = new object();
        /// <summary>
        /// Taken by the Get and Set methods, ClearErrorBuffer, StateOfDevice and Start. Nested
        /// calls, such as Start into StateOfDevice into GetItem, re-enter it on the same thread,
        /// which a Monitor lock allows. Nothing the worker thread runs in this class takes it, so a
        /// caller waiting inside it does not stall the command loop that must answer it.
        /// </summary>
        private readonly object       lockGeneralObject = new object();
        /// <summary>
        /// Guards itemStateArray, the value cache that UpdateItemStatus writes and GetItemValue
        /// reads during condition checks.
        /// </summary>
        private readonly object       lockItemStateArray = new object();
        /// <summary>
        /// Guards moduleErrorList in AddErrorToModuleErrorBuffer and GetModuleError.
        /// </summary>
        private readonly object       lockModuleErrorList = new object();
        /// <summary>
        /// Guards mPacketArray. ProcessPacketBuffer holds it for a whole pass, including the
        /// packet-completed callbacks, and CorrectStateValue takes it to look at the head packet.
        /// </summary>
        private readonly object       lockPacketArray = new object();
        /// <summary>
        /// Guards remoteBoxScanLinesDictionary. UpdateRemoteScanLinesData calls
        /// IsRemoteScanLinesDataEqual while holding it, which works because the lock is reentrant
        /// on the same thread.
        /// </summary>
        private readonly object       lockRemoteScanLinesData = new object();
        /// <summary>
        /// Guards icStatusArray in UpdateActualStatus.
        /// </summary>
        private readonly object       lockStatusArray = new object();
        /// <summary>
        /// Guards mUsbDevicesArray together with the burets and remote boxes held inside each
        /// entry.
        /// </summary>
        private readonly object       lockUsbDevicesArray = new object();

        /// <summary>
        /// Module errors of all devices, in arrival order. GetModuleError reads them by position.
        /// The same module and property are added again each time the error state is reported.
        /// </summary>
        private readonly List<ModuleError> moduleErrorList = new List<ModuleError>();

        /// <summary>
        /// Buffer array to store nid state
        /// </summary>
        private ArrayList deviceItemStateArray;

        /// <summary>
        /// Buffer array to store device state
        /// </summary>
        private ArrayList deviceStateArray;

        /// <summary>
        /// Ten-slot list created by AddErrorToGeneralBuffer on the first general error. It is null
        /// until then, so readers check for null and return 0.
        /// </summary>
        private ArrayList generalErrorBufferArray;

        /// <summary>
        /// Command to retrieve item.
        /// </summary>
        private Command getItemCommand;

        /// <summary>
        /// Latest state per item, device and service. UpdateActualStatus keeps it and creates it on
        /// first use.
        /// </summary>
        private ArrayList icStatusArray;

        /// <summary>
        /// Filled by MainComm.OpenDevice through ref in InitializeUsbDevices. HasIC and the
        /// detector checks search this text.
        /// </summary>
        private string instrumentConfiguration;

        /// <summary>
        /// Buffer array to store io states
        /// </summary>
        private ArrayList itemStateArray;
        /// <summary>
        /// Packet queue. Only the head packet runs, and ProcessPacketBuffer removes it once it is
        /// COMPLETED or FAILED. The parse methods only ever complete the first command of the head
        /// packet.
        /// </summary>
        private ArrayList                                       mPacketArray;

        /// <summary>
        /// Thread for processing data
        /// </summary>
        private Thread mProcessDataThread;

        /// <summary>
        /// Command to set item.
        /// </summary>
        private Command mSetItemCommand;

        /// <summary>
        /// Filled by OpenDevice through ref. CreateUsbDevices then extends it with one line per
        /// recognized buret.
        /// </summary>
        private string mSystemConfiguration;

        /// <summary>
        /// USB devices array
        /// </summary>
        private ArrayList mUsbDevicesArray;

        /// <summary>
        /// Match state per remote box index. An entry is created when a scan-lines packet is queued
        /// or when the first scan-line value for that index arrives. Entries are never removed.
        /// </summary>
        private readonly Dictionary<int, RemoteBoxScanLinesData> remoteBoxScanLinesDictionary = new Dictionary<int, RemoteBoxScanLinesData>();

        /// <summary>
        /// Background worker thread
        /// </summary>
        private Thread mWorkingThread;

        /// <summary>
        /// Forwarded from MainComm.ConnectionChanged through RaiseConnectionChanged, on whatever
        /// thread MainComm raises it.
        /// </summary>
        public event ConnectionChangedHandler ConnectionChanged;

        /// <summary>
        /// Raised on the data thread while lockChannelBuffer is held.
        /// </summary>
        internal event ChannelDataChangedEventHandler ChannelDataChangedReporter;

        /// <summary>
        /// Raised while lockPacketArray is held: from ProcessPacketBuffer on the worker thread, or
        /// from StopProcesses on the caller's thread.
        /// </summary>
        internal event PacketCompletedEventHandler PacketCompletedReporter;

        /// <summary>
        /// Raised on the data thread, one state per pass. While nobody is subscribed, the states
        /// stay queued.
        /// </summary>
        internal event StateEventHandler StateChangedReporter;

        /// <summary>
        /// Raised on the data thread, one item per pass.
        /// </summary>
        internal event StatusEventHandler StatusChangedReporter;

        /// <summary>
        /// Property to know whether a conductivity detector is connected.
        /// </summary>
        public bool HasConductivityDetector
        {
            get
            {
                // Detector type is read from the configuration text that OpenDevice returns. An
                // empty or null configuration means no detector.
                return (instrumentConfiguration != null && (instrumentConfiguration.Contains("18509010") ||
                        instrumentConfiguration.Contains("38501040")));
            }
        }

        /// <summary>
        /// Property to know the marixcard or instrument is connected to a IC module.
        /// </summary>
        public bool HasIC
        {
            get
            {
                // True whenever OpenDevice returned any instrument configuration text. This
                // decides whether the second USB entry is an IC module or replaces the system
                // device.
                return (instrumentConfiguration != null && !string.IsNullOrEmpty(instrumentConfiguration));
            }
        }

        /// <summary>
        /// Property to know whether a VA detector is connected.
        /// </summary>
        public bool HasVADetector
        {
            get
            {
                // Same text search as HasConductivityDetector, with two other codes. Both
                // properties can be true at once if the text holds codes of both kinds.
                return (instrumentConfiguration != null && (instrumentConfiguration.Contains("38501060") ||
                        instrumentConfiguration.Contains("28509110")));
            }
        }

        /// <summary>
        /// The setter only replaces the text. HasIC and the detector checks change at once, while
        /// the device list stays as InitializeUsbDevices built it.
        /// </summary>
        internal string InstrumentConfiguration
        {
            get { return instrumentConfiguration; }
            set { instrumentConfiguration = value; }
        }

        internal int RemoteBoxesCount
        {
            // The count comes from MainComm, not from the remote boxes listed in mUsbDevicesArray.
            get { return mainComm.AvailableRemoteBoxesCount(); }
        }

        /// <summary>
        /// Read by both worker loops and by ReportPacketCompleted. Start clears it and KillThreads
        /// sets it.
        /// </summary>
        internal bool ShouldStop { get; set; }

        /// <summary>
        /// Returned by GetConfiguration for the entry with process 0.
        /// </summary>
        internal string SystemConfiguration
        {
            get { return mSystemConfiguration; }
            set { mSystemConfiguration = value; }
        }

        /// <summary>
        /// Add a packet to the packet buffer
        /// </summary>
        /// <param name="packet"></param>
        public void AddPacket(Packet packet)
        {
            // Ignored after DisposeBuffers has set the packet array to null.
            try
            {
                // The scan-line baseline is recorded inside the packet lock, before the worker
                // thread can see the packet.
                lock (this.lockPacketArray)
                {
                    if (mPacketArray != null)
                    {
                        // The scan-line baseline must be captured when the packet is queued.
                        // Otherwise an input change that happens before the packet runs would be
                        // missed.
                        if (packet.Type == Packet.PACKET_TYPE.REMOTEBOX_SCANLINES)
                        {
                            InitializeRemoteScanLinesData(packet);
                        }
                        // Appended at the tail, so packets run strictly in the order they were
                        // added.
                        mPacketArray.Add(packet);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Order matters. Waiters are released before the handles are disposed, so a blocked
        /// GetItem or SetItem returns instead of throwing. Buffers are nulled before the threads
        /// stop, so the loops find nothing left to do.
        /// </summary>
        public void Dispose()
        {
            // An empty log entry marks the start of shutdown.
            Debug.GetInstance().Log(1, String.Empty);

            try
            {
                // First signal all WaitOne() to stop waiting
                try
                {
                    // Wakes any thread still blocked in WaitOne. Otherwise it would sit out its
                    // full timeout during shutdown.
                    this.mWaitHandleGetItem.Set();
                    // Setting an already disposed handle throws ObjectDisposedException, which is
                    // swallowed here. The rest of a second Dispose call therefore still runs.
                    this.mWaitHandleSetItem.Set();
                }
                catch (ObjectDisposedException)
                {
                }

                // Clear buffers
                DisposeBuffers();
                // Dispose handles
                this.mWaitHandleGetItem.Dispose();
                this.mWaitHandleSetItem.Dispose();
                // Kill threads and abort them.
                KillThreads();

                // Detached only after the buffers are null and the threads are stopped. A report
                // that arrives before this finds null buffers and is dropped by the null checks.
                this.mainComm.ItemStatusChangedReporter -= OnItemStatusChanged;
                this.mainComm.QueryStatusChangedReporter -= OnQueryStatusChanged;
                this.mainComm.StatusChangedReporter -= OnStatusChanged;
                this.mainComm.TraceItemStatusChangedReporter -= OnTraceItemStatusChanged;
                this.mainComm.ConnectionChanged -= OnConnectionChanged;
                // Disposed last, once none of its events point at this object any more.
                mainComm.Dispose();
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// The list grows without limit until ClearErrorBuffer removes the entries for a device.
        /// </summary>
        internal void AddErrorToModuleErrorBuffer(int deviceId, int moduleIndex, DeviceProperty property)
        {
            Debug.GetInstance().Log(1, "start");

            try
            {
                lock (this.lockModuleErrorList)
                {
                    // Add a new ModuleError to the list in memory
                    this.moduleErrorList.Add(new ModuleError(){DeviceID = deviceId, ModuleIndex = moduleIndex, Property = property});
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end");
        }

        /// <summary>
        /// Errors are cleared only when the device still answers a state query on service 8. If the
        /// query fails, nothing is cleared and InvalidAction is returned.
        /// </summary>
        internal ReturnState ClearErrorBuffer(int device)
        {
            Debug.GetInstance().Log(1, "start");

            // Without an IC module nothing is queried or cleared, and the result stays
            // InvalidAction.
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                lock (this.lockGeneralObject)
                {
                    // Clear errors
                    if (HasIC)
                    {
                        // Service 8 is the IC service. The call blocks like GetItem, for up to 50
                        // s, while the state is requested. Only the return code is used here,
                        // though ParseSystemState also stores and reports the state it reads.
                        result = StateOfDevice(device, 8, out DeviceState state, out object originValue);

                        if (result == ReturnState.Ok)
                        {
                            // The general buffer is shared by all devices, so it is cleared
                            // whatever device is given.
                            this.generalErrorBufferArray?.Clear();
                            // Empties the device's list rather than zeroing its slots.
                            // GetSpecificErrorCode then returns 0 for every index of that device.
                            ClearSpecificBufferArray(device);

                            // This runs under lockGeneralObject, not lockModuleErrorList, so it is
                            // not serialized with AddErrorToModuleErrorBuffer.
                            this.moduleErrorList.RemoveAll((error) => error.DeviceID == device);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end");
            return result;
        }

        /// <summary>
        /// Switches a buret between dispensing and buret mode. A buret already in the requested
        /// mode returns Ok without sending anything.
        /// </summary>
        internal ReturnState ChangeDosinoSystemMode(int deviceID, int index, Buret.DosinoSystemMode mode)
        {
            Debug.GetInstance().Log(1, "start");
            // Stays InvalidAction when no buret has this ID and index.
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                // The search, the send and the update of the cached mode all run under
                // lockUsbDevicesArray. Device lookups on other threads wait until the MainComm
                // call returns.
                lock (this.lockUsbDevicesArray)
                {
                    if (this.mUsbDevicesArray != null)
                    {
                        // Null entries are filtered out here, and entries without burets are
                        // skipped just below.
                        foreach (var item in this.mUsbDevicesArray.Cast<UsbDevice>().Where(usbDevice => usbDevice != null))
                        {
                            if (!(item.BuretList?.Count > 0))
                            {
                                continue;
                            }

                            // Check if item can found is one of burets
                            foreach (var buret in item.BuretList.Where(buret => buret.DeviceID == deviceID))
                            {
                                // The filter has already matched the ID, so in practice only the
                                // index decides here.
                                if ((buret.DeviceID != deviceID) || (buret.Index != index))
                                {
                                    continue;
                                }

                                // Nothing is sent when the cached mode already matches. The mode
                                // is read from the buret object, not from the device.
                                if (buret.Mode == mode)
                                {
                                    return ReturnState.Ok;
                                }

                                // BURET is the fallback service ID for any mode not listed below.
                                int serviceID = DosinoSystemModeBuret;
                                switch (mode)
                                {
                                    case Buret.DosinoSystemMode.DIS:
                                        serviceID = DosinoSystemModeDis;
                                        break;
                                    case Buret.DosinoSystemMode.BURET:
                                        serviceID = DosinoSystemModeBuret;
                                        break;
                                    // The mode of an unknown type cannot be set. It returns at
                                    // once, without sending and without changing the buret.
                                    case Buret.DosinoSystemMode.UNKNOWN:
                                        Debug.GetInstance().Log(1, "end - Result:" + result);

                                        return ReturnState.InvalidAction;
                                }

                                // The buret's own process ID addresses it, together with the
                                // chosen service.
                                var processId = buret.ProcessID;
                                if (this.mainComm != null)
                                {
                                    // MainComm receives the chosen service, the buret's process
                                    // and the buret itself, and its return code becomes the
                                    // result.
                                    result = this.mainComm.ChangeDosinoSystemMode(serviceID, processId, buret);
                                }

                                // The buret's cached mode and service are updated whatever the
                                // send returned, and even when mainComm is null.
                                buret.ServiceID = serviceID;
                                buret.Mode = mode;
                                // Leaves only the buret loop. The outer loop goes on through the
                                // remaining USB entries.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end - Result:" + result);
            return result;
        }

        /// <summary>
        /// Process 0 is the system device and process 1 is the IC module. Any other device gets an
        /// empty string and InvalidAction.
        /// </summary>
        internal ReturnState GetConfiguration(int deviceID, out string configuration)
        {
            Debug.GetInstance().Log(1, "start");
            ReturnState result = ReturnState.InvalidAction;
            // Empty, not null, when no device matches or its process is neither 0 nor 1.
            configuration = string.Empty;

            try
            {
                lock (this.lockUsbDevicesArray)
                {
                    if (this.mUsbDevicesArray != null)
                    {
                        // Entries are cast without a type check. A null entry gives a null info,
                        // and the ?. comparison below then skips it.
                        foreach (var item in this.mUsbDevicesArray)
                        {
                            var info = (UsbDevice)item;
                            if (info?.DeviceID != deviceID)
                            {
                                continue;
                            }

                            // System
                            if (info.ProcessID == 0)
                            {
                                // Process 0 is the ID that InitializeUsbDevices gives the system
                                // entry it builds.
                                configuration = this.SystemConfiguration;
                                result = ReturnState.Ok;
                                break;
                            }

                            // IC
                            if (info.ProcessID == 1)
                            {
                                // Process 1 is what InitializeUsbDevices assigns to the IC module.
                                configuration = this.InstrumentConfiguration;
                                result = ReturnState.Ok;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Looks a property up by name through reflection on the USB device, buret or remote box
        /// that has this ID, and returns it as text. An unknown name leaves InvalidAction and an
        /// empty string.
        /// </summary>
        internal ReturnState GetDevicePropertyValue(int deviceID, string propName, out object value)
        {
            ReturnState result = ReturnState.InvalidAction;
            value = string.Empty;

            try
            {
                lock (this.lockUsbDevicesArray)
                {
                    if (this.mUsbDevicesArray != null)
                    {
                        foreach (var item in this.mUsbDevicesArray)
                        {
                            // Null entries and entries of any other type are skipped by the
                            // pattern match.
                            if (!(item is UsbDevice info))
                            {
                                continue;
                            }

                            // Step1:Search in communicationclass for 'UsbDevice's.
                            //       DeviceId equals usbdevice.DeviceId?
                            if (info.DeviceID == deviceID)
                            {
                                // Get UsbDevice info and check the Device.info (is a)
                                PropertyInfo pi = info.GetType().GetProperty(propName);
                                if (pi != null)
                                {
                                    // ToString throws on a null property value. The catch below
                                    // turns that into InvalidAction.
                                    value = pi.GetValue(info, null).ToString();
                                    Debug.GetInstance()
                                         .LogFormat(1, "Device.{0}[{1}] found (USBDevice.ID[{2}] = DeviceID[{3}])",
                                                    propName, value, info.DeviceID, deviceID);
                                    result = ReturnState.Ok;
                                }

                                // A matching USB device stops the whole search, so its burets and
                                // remote boxes are not searched.
                                break;
                            }

                            // Check if item can found is one of burets
                            if (info.BuretList?.Count > 0)
                            {
                                // The first buret with this ID is used, and the buret loop stops
                                // there.
                                foreach (var buret in info.BuretList)
                                {
                                    if (buret.DeviceID == deviceID)
                                    {
                                        // The property is looked up on the runtime type, so
                                        // properties declared on a derived type are found too.
                                        PropertyInfo pi = buret.GetType().GetProperty(propName);
                                        if (pi != null)
                                        {
                                            value = pi.GetValue(buret, null).ToString();
                                            Debug.GetInstance()
                                                 .LogFormat(1, "Device.{0}[{1}] found (BURET.ID[{2}] = DeviceID[{3}])",
                                                            propName, value, info.DeviceID, deviceID);
                                            result = ReturnState.Ok;
                                        }

                                        // This break only leaves the buret loop. The remote boxes
                                        // of the same device are still searched and can overwrite
                                        // value.
                                        break;
                                    }
                                }
                            }

                            if (info.RemoteBoxsList?.Count > 0)
                            {
                                foreach (var remoteBox in info.RemoteBoxsList)
                                {
                                    if (remoteBox.DeviceID == deviceID)
                                    {
                                        PropertyInfo pi = remoteBox.GetType().GetProperty(propName);
                                        if (pi != null)
                                        {
                                            // All three kinds return the value as text.
                                            // SendCommand parses that text back to an int for
                                            // ServiceID, ProcessID and Index.
                                            value = pi.GetValue(remoteBox, null).ToString();
                                            Debug.GetInstance()
                                                 .LogFormat(1, "Device.{0}[{1}] found (BURET.ID[{2}] = DeviceID[{3}])",
                                                            propName, value, info.DeviceID, deviceID);
                                            result = ReturnState.Ok;
                                        }

                                        // Leaves only the remote-box loop. The outer loop goes on
                                        // to the next USB entry, which can overwrite value again
                                        // if it holds the same ID.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// errorIndex is 1-based. Index 0, a negative index or one past the end returns 0 rather
        /// than throwing.
        /// </summary>
        internal int GetGeneralErrorCode(int errorIndex)
        {
            // An unused slot also holds 0, so a caller cannot tell an empty slot from an index out
            // of range.
            int result = 0;
            try
            {
                lock (this.lockGeneralErrorBufferArray)
                {
                    if ((this.generalErrorBufferArray != null) && (this.generalErrorBufferArray.Count >= errorIndex) &&
                        (errorIndex > 0))
                    {
                        // For example, errorIndex 3 reads slot 2, which ReportError fills through
                        // AddErrorToGeneralBuffer with index 2.
                        result = (int)this.generalErrorBufferArray[errorIndex - 1];
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Get item from the USBDevice (As read from the device, without converting to ml or C or whatever)
        /// </summary>
        /// <param name="deviceID">Index of USBDevice, i.e. 0 for the IC-module</param>
        /// <param name="index">for entities that come in multiple instances like the suppressor module 1..x</param>
        /// <param name="itemID">item of interest</param>
        /// <param name="setType"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        internal ReturnState GetItem(int deviceID, int index, int itemID, int setType, List<CommonDecl.Condition> preConditions,
                                     List<CommonDecl.Condition> postConditions, out object value, out object originValue)
        {
            // Same as the full overload, with the service taken from the device entry by
            // SendCommand.
            return GetItem(-1, deviceID, index, itemID, setType, preConditions, postConditions, out value, out originValue);
        }

        /// <summary>
        /// Blocking read. It queues a GET command, waits for the worker thread to finish it, and
        /// converts the response to the property's own value type. serviceId -1 lets SendCommand
        /// look the service up from the device.
        /// </summary>
        internal ReturnState GetItem(int serviceId, int deviceID, int index, int itemID, int setType, List<CommonDecl.Condition> preConditions,
                                     List<CommonDecl.Condition> postConditions, out object value, out object originValue)
        {
            Debug.GetInstance().Log(1, "start");
            // Stays InvalidAction unless the command came back as RESPONSE_RECEIVED with a
            // response.
            ReturnState result = ReturnState.InvalidAction;
            value = null;
            originValue = null;

            try
            {
                lock (this.lockGeneralObject)
                {
                    // The command goes into the shared getItemCommand field. lockGeneralObject
                    // makes sure only one GET is waiting at a time.
                    if (AddCommand(serviceId, deviceID, index, itemID, null, Command.COMMAND_STATE.READY_TO_SEND, setType, Command.COMMAND_TYPE.GET, preConditions, postConditions,
                                   out this.getItemCommand))
                    {
                        // do command
                        if (this.getItemCommand != null)
                        {
                            // Released by RemoveCommand when the command leaves the buffer. After
                            // 50 s the state is checked anyway, and anything but RESPONSE_RECEIVED
                            // gives InvalidAction.
                            bool done = this.mWaitHandleGetItem.WaitOne(50000);
                            if (!done)
                            {
                                Debug.GetInstance().LogError(1, "Timeout of mWaitHandleGetItem.WaitOne(10000)");
                            }

                            // RemoveCommand stores the finished command back into this field
                            // before it signals, so the state and response read here are final.
                            if (this.getItemCommand != null)
                            {
                                if (this.getItemCommand.State == Command.COMMAND_STATE.RESPONSE_RECEIVED)
                                {
                                    if (this.getItemCommand.Response != null)
                                    {
                                        // Get the DeviceProperty
                                        DeviceProperty prop = CommonDecl.GetDevicePropertyID(itemID);
                                        // The value type comes from the property map for itemID,
                                        // so the same item always converts the same way.
                                        ItemValueType type = CommonDecl.GetDevicePropertyItemValueType(prop);
                                        // Response may be any object the reply set. ToString gives
                                        // its text for the conversion.
                                        value = CommonDecl.GetItemValue(type, this.getItemCommand.Response.ToString());
                                        if (this.getItemCommand.OriginValue != null)
                                        {
                                            // Query and memory replies set only Response, so for
                                            // them OriginValue stays null and only the log below
                                            // runs.
                                            originValue = CommonDecl.GetItemValue(type, this.getItemCommand.OriginValue.ToString());
                                        }
                                        else
                                        {
                                            Debug.GetInstance().Log(1, "mGetItemCommand.OriginValue=null");
                                        }
                                        // Ok even when the origin is missing. StateOfDevice is
                                        // stricter and needs both values.
                                        result = ReturnState.Ok;
                                    }
                                    else
                                    {
                                        Debug.GetInstance().Log(1, "mGetItemCommand.Response = null");
                                    }
                                }

                                Debug.GetInstance().Log(1, "mSentCommand = null");
                                // Cleared so that a late RemoveCommand for this Guid no longer
                                // signals the handle.
                                this.getItemCommand = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end");
            return result;
        }

        /// <summary>
        /// index is 0-based, unlike the error-code getters. Count &gt;= index still lets index ==
        /// Count through, and that case ends in ArgumentError from the catch. An entry for another
        /// device returns InvalidAction.
        /// </summary>
        internal ReturnState GetModuleError(int device, int index, out int moduleIndex, out DeviceProperty property)
        {
            ReturnState result = ReturnState.InvalidAction;
            moduleIndex = -1;
            property = DeviceProperty.Unknown;

            lock (this.lockModuleErrorList)
            {
                // A negative index also passes this check and throws ArgumentOutOfRangeException
                // below, which returns ArgumentError.
                if (this.moduleErrorList != null && this.moduleErrorList.Count > 0 && this.moduleErrorList.Count >= index)
                {
                    try
                    {
                        // Positions count the entries of all devices together, so index is not a
                        // count within one device.
                        if (this.moduleErrorList[index].DeviceID == device)
                        {
                            moduleIndex = this.moduleErrorList[index].ModuleIndex;
                            property = this.moduleErrorList[index].Property;
                            result = ReturnState.Ok;
                        }
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        return ReturnState.ArgumentError;
                    }
                    catch (ArgumentException)
                    {
                        return ReturnState.ArgumentError;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Counts addressable devices: the USB entries minus the system device, plus burets and
        /// remote boxes with a valid ID. Unknown types carry -99 and are not counted. For example,
        /// system + IC + 2 burets gives 2 - 1 + 2 = 3.
        /// </summary>
        internal ReturnState GetNumberOfDevices(out int count)
        {
            ReturnState result = ReturnState.InvalidAction;
            count = 0;

            try
            {
                lock (this.lockUsbDevicesArray)
                {
                    if (this.mUsbDevicesArray != null)
                    {
                        int totalCount = 0;
                        foreach (var item in this.mUsbDevicesArray)
                        {
                            var info = (UsbDevice)item;

                            // Get Burets count
                            if (info.BuretList != null)
                            {
                                var buretCount = info.BuretList.Count(buret => buret.DeviceID >= 0);
                                totalCount = totalCount + buretCount;
                            }

                            // Get RemoteBoxes count
                            if (info.RemoteBoxsList != null)
                            {
                                var remoteBoxCount = info.RemoteBoxsList.Count(remotetBox => remotetBox.DeviceID >= 0);
                                totalCount = totalCount + remoteBoxCount;
                            }
                        }

                        // The minus one drops the system entry. For example, with only the system
                        // entry and no burets the count is 0, which is reported as InvalidAction
                        // below.
                        count = this.mUsbDevicesArray.Count - 1 + totalCount;
                    }

                    // Zero devices is reported as InvalidAction, not as Ok with 0.
                    if (count > 0)
                    {
                        result = ReturnState.Ok;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// errorIndex is 1-based, as in GetGeneralErrorCode. It returns 0 when the device is not
        /// found or the index is out of range.
        /// </summary>
        internal int GetSpecificErrorCode(int deviceID, int errorIndex)
        {
            int result = 0;
            try
            {
                lock (this.lockUsbDevicesArray)
                {
                    if (this.mUsbDevicesArray != null)
                    {
                        foreach (var item in this.mUsbDevicesArray)
                        {
                            var info = (UsbDevice)item;
                            if (info != null)
                            {
                                if (info.DeviceID == deviceID)
                                {
                                    if ((info.SpecificErrorBufferArray != null) &&
                                        (info.SpecificErrorBufferArray.Count >= errorIndex) && (errorIndex > 0))
                                    {
                                        result = (int)info.SpecificErrorBufferArray[errorIndex - 1];
                                    }

                                    // A matching USB device ends the search, whether or not the
                                    // index was valid.
                                    break;
                                }

                                // Burets are searched only inside USB entries whose own ID did not
                                // match.
                                if (info.BuretList?.Count > 0)
                                {
                                    // Check if item can found is one of burets
                                    foreach (var buret in info.BuretList)
                                    {
                                        if (buret.DeviceID == deviceID)
                                        {
                                            if ((buret.SpecificErrorBufferArray != null) &&
                                                (buret.SpecificErrorBufferArray.Count >= errorIndex) &&
                                                (errorIndex > 0))
                                            {
                                                result = (int)buret.SpecificErrorBufferArray[errorIndex - 1];
                                            }

                                            // Leaves only the buret loop. The outer loop
                                            // continues, and a later match can overwrite result.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Asks MainComm directly. The device list here is not consulted.
        /// </summary>
        internal bool RemoteBoxAvailable(int index)
        {
            return this.mainComm.RemoteBoxAvailable(index);
        }

        /// <summary>
        /// Only the buffer's own Reset is called. Stored detector times are kept, see
        /// ClearDetectorTimes.
        /// </summary>
        internal void ResetDataBuffer(int deviceID, int index, MeasurementType measurementType)
        {
            try
            {
                lock (this.lockChannelBuffer)
                {
                    // FirstOrDefault, unlike the SingleOrDefault in BufferData, does not throw on
                    // duplicate keys and resets only the first match.
                    ChannelDataBuffer dataBuffer = this.channelDataBuffers?.FirstOrDefault(buffer => (buffer.DeviceID == deviceID) && (buffer.Index == index) && (buffer.MeasurementType == measurementType));

                    // A key with no buffer is ignored without a log.
                    dataBuffer?.Reset();
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// This overload is never synchronized. Service -1 lets SendCommand read ServiceID from the
        /// device entry.
        /// </summary>
        internal ReturnState SetItem(int deviceID, int index, int itemID, COMMONid.SET_TYPE setType, string value,
                                     ItemValueType type)
        {
            return SetItem(-1, deviceID, index, itemID, setType, value, type);
        }

        /// <summary>
        /// Sends a textual value. An empty value, or a null command array, returns InvalidAction
        /// without sending.
        /// </summary>
        internal ReturnState SetItem(int serviceId, int deviceID, int index, int itemID, COMMONid.SET_TYPE setType, string value,
                                     ItemValueType type, bool isSynchronized = false)
        {
            Debug.GetInstance().Log(1, "start");
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                lock (this.lockGeneralObject)
                {
                    Debug.GetInstance()
                         .LogFormat(1,
                                    "SetItem [ServiceID={0} - DeviceID ={1}] - [Index ={2}] - [ItemID ={3}({4})] - [SetType ={5}] - [Value ={6}]",
                                    serviceId, deviceID, index, itemID, CommonDecl.GetDevicePropertyID(itemID), setType, value);

                    // Set XMLConfig file by default.
                    if (!string.IsNullOrEmpty(value) & (this.commandArray != null))
                    {
                        // When setType is unknown then try to find it.
                        if (setType == COMMONid.SET_TYPE.UNKNOWN)
                        {
                            // An UNKNOWN set type is taken from the value's text. If it still
                            // cannot be found, the item is logged and skipped.
                            setType = GetValueType(value, type);
                        }

                        // Add command to be set.
                        if ((int)setType != 0)
                        {
                            // Blocks for up to 10 s in ExecuteSetItemCommand while
                            // lockGeneralObject stays held, so other Get and Set calls wait as
                            // long.
                            result = ExecuteSetItemCommand(serviceId, deviceID, index, itemID, setType, value, isSynchronized);
                        }
                        else
                        {
                            Debug.GetInstance().LogErrorFormat(1, "Item ignored: setType == COMMONid.SET_TYPE.UNKNOWN, device: {0}, index: {1}, item: {2}, settype: {3}, value: {4}", deviceID, index, itemID, setType, value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end");
            return result;
        }

        /// <summary>
        /// Binary overload. It is always sent to device 0 with service 0, because its AddCommand
        /// overload fixes them, and serviceId is only logged.
        /// </summary>
        internal ReturnState SetItem(int serviceId, int index, int itemID, COMMONid.SET_TYPE setType, byte[] value,
                                     ItemValueType type, bool isSynchronized = false)
        {
            Debug.GetInstance().Log(1, "start");
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                lock (this.lockGeneralObject)
                {
                    Debug.GetInstance()
                        .LogFormat(1,
                            "SetItem [[serviceId ={0}] - [Index ={1}] - [ItemID ={2}({3})] - [SetType ={4}] - [Value ={5}]",
                            serviceId, index, itemID, CommonDecl.GetDevicePropertyID(itemID), setType, value);

                    // Set XMLConfig file by default.
                    if (this.commandArray != null)
                    {
                        // Add command to be set.
                        if ((int)setType != 0)
                        {
                            // serviceId still reaches ExecuteSetItemCommand, where it sets the
                            // service of the synchronized post-condition. The command itself goes
                            // to service 0.
                            result = ExecuteSetItemCommand(serviceId, index, itemID, setType, value, isSynchronized);
                        }
                        else
                        {
                            Debug.GetInstance().LogErrorFormat(1, "Item ignored: setType == COMMONid.SET_TYPE.UNKNOWN, serviceId: {0}, index: {1}, item: {2}, settype: {3}, value: {4}", serviceId, index, itemID, setType, value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end");

            return result;
        }

        /// <summary>
        /// Always uses SET_STRING, so no type is guessed from the value.
        /// </summary>
        internal ReturnState SetStringItem(int serviceId, int deviceId, int index, int itemID, string value, bool isSynchronized = false)
        {
            Debug.GetInstance().Log(1, "start");
            // Unlike the textual SetItem, an empty or null value is not refused here and is queued
            // as a string.
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                lock (this.lockGeneralObject)
                {
                    Debug.GetInstance()
                        .LogFormat(1,
                            "SetItem [ServiceID={0}] - [DeviceID ={1}] - [Index ={2}] - [ItemID ={3}({4})] - [Value ={5}]",
                            serviceId, deviceId, index, itemID, CommonDecl.GetDevicePropertyID(itemID), value);

                    // Set XMLConfig file by default.
                    if (this.commandArray != null)
                    {
                        // Add command to be set.
                        result = ExecuteSetItemCommand(serviceId, deviceId, index, itemID, COMMONid.SET_TYPE.SET_STRING, value, isSynchronized);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end");
            return result;
        }

        /// <summary>
        /// Start thread.
        /// </summary>
        /// <returns></returns>
        internal bool Start(string serialNumber)
        {
            Debug.GetInstance().LogFormat(1, "Start. serialNumber={0}", serialNumber);
            bool result = false;

            try
            {
                lock (this.lockGeneralObject)
                {
                    // Cleared first, so threads started after an earlier KillThreads keep looping.
                    ShouldStop = false;

                    // Start the thread for BackgroundCollectStatus
                    if (this.mWorkingThread == null)
                    {
                        // Created once and reused until it has stopped. A stopped thread cannot be
                        // started again, so the Stopped case builds a new one.
                        this.mWorkingThread = new Thread(DoWork) { Name = "ThreadBackgroundWorker" };
                    }

                    // States not listed, such as WaitSleepJoin while the loop sleeps, start
                    // nothing, because the thread is already alive then.
                    switch (this.mWorkingThread.ThreadState)
                    {
                        case ThreadState.Running:
                            Debug.GetInstance().Log(1, "ThreadBackgroundWorker is Running");
                            break;
                        case ThreadState.Stopped:
                            this.mWorkingThread = new Thread(DoWork) { Priority = ThreadPriority.Normal };

                            this.mWorkingThread.Start();
                            break;
                        case ThreadState.Unstarted:
                            this.mWorkingThread.Priority = ThreadPriority.Normal;
                            this.mWorkingThread.Start();
                            break;
                    }

                    // Busy-waits until the thread has really started, so that the command loop is
                    // running before InitializeUsbDevices and the state query rely on it.
                    while (!this.mWorkingThread.IsAlive)
                    {
                        //Just wait
                    }
                    // Returns false when the device cannot be opened. The data thread is then not
                    // started and no state is requested.
                    result = InitializeUsbDevices(serialNumber);
                    if (result)
                    {
                        // Start the thread for ProcessData
                        if (this.mProcessDataThread == null)
                        {
                            this.mProcessDataThread = new Thread(ProcessData) { Name = "ThreadProcessData" };
                        }

                        switch (this.mProcessDataThread.ThreadState)
                        {
                            case ThreadState.Running:
                                Debug.GetInstance().Log(1, "ThreadProcessData is Running");
                                break;
                            case ThreadState.Stopped:
                                // As with the worker, a stopped data thread is replaced by a new
                                // thread, which gets no name.
                                this.mProcessDataThread = new Thread(ProcessData) { Priority = ThreadPriority.Normal };
                                this.mProcessDataThread.Start();
                                break;
                            case ThreadState.Unstarted:
                                this.mProcessDataThread.Priority = ThreadPriority.Normal;
                                this.mProcessDataThread.Start();
                                break;
                        }

                        while (!this.mProcessDataThread.IsAlive)
                        {
                            // Just wait a little bit
                        }

                        // Get the state of the instrument
                        if (this.mainComm != null)
                        {
                            // With an IC module the state is read from the IC service and process,
                            // otherwise from the system service.
                            int sid = HasIC ? ICServiceID : SystemServiceID;
                            int pid = HasIC ? ICProcessID : SystemProcessID;
                            // With an IC module this finds the entry that InitializeUsbDevices
                            // gave service 8 and process 1.
                            int deviceID = GetDeviceID(sid, pid);
                            // -2 means not found. -1 is a valid ID: it belongs to the system
                            // device entry.
                            if (deviceID > -2)
                            {
                                // GetItem blocks here for up to 50 s while the worker thread sends
                                // the query. Nothing the worker runs in this class takes
                                // lockGeneralObject, so holding it does not stall the reply.
                                if (StateOfDevice(deviceID, sid, out DeviceState state, out object originValue) == ReturnState.Ok)
                                {
                                    // The state is stored a second time here. StateOfDevice →
                                    // ParseSystemState already stored it once.
                                    if (originValue != null)
                                    {
                                        StoreDeviceState(deviceID, (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_STATE, sid, state);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Collecting starts for all matching buffers. Samples that arrive while a buffer is not
        /// collecting are dropped in BufferData.
        /// </summary>
        internal void StartBufferingChannelData(int deviceID, int index, MeasurementType measurementType)
        {
            Debug.GetInstance().Log(1, "start");
            try
            {
                lock (this.lockChannelBuffer)
                {
                    if (this.channelDataBuffers != null)
                    {
                        var dataBuffers = this.channelDataBuffers.FindAll((buffer) => (buffer.DeviceID == deviceID) && (buffer.Index == index) && (buffer.MeasurementType == measurementType));
                        foreach (var dataBuffer in dataBuffers)
                        {
                            // Only buffers with this device, index and type change. Other
                            // measurement types on the same index keep their own state.
                            dataBuffer.StartCollecting();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            Debug.GetInstance().Log(1, "end");
        }

        /// <summary>
        /// Get the current state of the device based on the service identification!
        /// </summary>
        /// <param name="device"></param>
        /// <param name="deviceState"></param>
        /// <returns></returns>
        internal ReturnState StateOfDevice(int device, int sid, out DeviceState deviceState, out object originValue)
        {
            ReturnState result = ReturnState.InvalidAction;
            // UNDEFINED unless the device answered with both a value and an origin.
            deviceState = DeviceState.UNDEFINED;
            originValue = null;

            try
            {
                lock (this.lockGeneralObject)
                {
                    // Index -1 lets SendCommand take the index from the device's Index property.
                    if (GetItem(sid, device, -1, (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_STATE, 2816, null, null,
                                out object value, out originValue) == ReturnState.Ok)
                    {
                        // Both must be present. Replies that come as a query or memory answer
                        // leave the origin null, so they give InvalidAction here even though
                        // GetItem returned Ok.
                        if ((value != null) && (originValue != null))
                        {
                            // The converted value is turned back into text, and ParseSystemState
                            // parses it as an integer again.
                            deviceState = ParseSystemState(device,
                                                           (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_STATE, sid,
                                                           value.ToString());

                            result = ReturnState.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Stopped buffers drop new samples in BufferData, but points already stored are still
        /// delivered by the data thread.
        /// </summary>
        internal void StopBufferingChannelData(int deviceID, int index, MeasurementType measurementType)
        {
            Debug.GetInstance().Log(1, "start");
            try
            {
                lock (this.lockChannelBuffer)
                {
                    if (this.channelDataBuffers != null)
                    {
                        var dataBuffers = this.channelDataBuffers.FindAll((buffer) => (buffer.DeviceID == deviceID) && (buffer.Index == index) && (buffer.MeasurementType == measurementType));
                        foreach (var dataBuffer in dataBuffers)
                        {
                            dataBuffer.StopCollecting();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            Debug.GetInstance().Log(1, "end");
        }

        /// <summary>
        /// Stop the processes to be done
        /// </summary>
        /// <returns></returns>
        internal ReturnState StopProcesses()
        {
            Debug.GetInstance().Log(1, "start");
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                // Only the head packet is reported. The rest are cleared without any callback.
                lock (this.lockPacketArray)
                {
                    if ((this.mPacketArray != null) && (this.mPacketArray.Count > 0))
                    {
                        var packet = (Packet)this.mPacketArray[0];
                        // Reported with whatever state the packet has at this moment. It is not
                        // set to FAILED first.
                        ReportPacketCompleted(packet);

                        // Commands in the command buffer are left alone; only packets are dropped.
                        this.mPacketArray.Clear();
                    }
                }
                // Ok even when there was nothing to stop.
                result = ReturnState.Ok;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);
            return result;
        }

        /// <summary>
        /// Store device state in buffer
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="nid"></param>
        /// <param name="sid"></param>
        /// <param name="state"></param>
        internal void StoreDeviceState(int deviceID, int nid, int sid, DeviceState state)
        {
            Debug.GetInstance().Log(1, "start");
            try
            {
                // After DisposeBuffers nothing is stored. The state is then also not corrected or
                // written to the device list.
                if (this.deviceStateArray != null)
                {
                    Debug.GetInstance().LogFormat(1, "deviceID: {0}, nid: {1}, sid: {2}, state: {3}", deviceID, nid, sid, state);

                    // Get device state - Get it from either USB device or flow unit.
                    DeviceState deviceState = UpdateDeviceState(deviceID, nid, sid, state);

                    // Index keeps its default value. ProcessDeviceStateBuffer reads only DeviceID
                    // and ItemValue.
                    ItemStatus itemStatus = new ItemStatus();
                    itemStatus.DeviceID = deviceID;
                    itemStatus.ItemValue = deviceState;
                    itemStatus.ItemID = nid;
                    itemStatus.ServiceID = sid;
                    Debug.GetInstance().LogFormat(1, "itemStatus.DeviceID: {0},  itemStatus.Index: {1}, itemStatus.ItemID: {2}, itemStatus.ItemValue: {3}@ itemStatus.ServiceID: {4}, ", itemStatus.DeviceID, itemStatus.Index, itemStatus.ItemID, itemStatus.ItemValue, itemStatus.ServiceID);

                    // Every call adds an entry, even when the state has not changed, and states
                    // are delivered in that order.
                    lock (this.lockDeviceStateArray)
                    {
                        // Add to buffer
                        this.deviceStateArray.Add(itemStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end");
        }

        /// <summary>
        /// Queues a property change for StatusChangedReporter, converted to the type that property
        /// expects. A node with no property mapping (0 or below) is only logged.
        /// </summary>
        internal void StoreItemValue(int deviceID, int nid, int index, string value, int type)
        {
            try
            {
                // To which property does this nid refer to?
                DeviceProperty deviceProperty = CommonDecl.GetDevicePropertyID(nid);

                // Check of the nodeId refers to a property name (value > 0)
                if ((int)deviceProperty > 0)
                {
                    // Retrieve the expected type for this kind of device property
                    ItemValueType itemValueType = CommonDecl.GetDevicePropertyItemValueType(deviceProperty);
                    // Converted once here, so the data thread delivers a typed value without
                    // parsing again.
                    object convertedValue = CommonDecl.GetItemValue( itemValueType, value);

                    if (deviceProperty == DeviceProperty.PumpOverPressure ||
                        deviceProperty == DeviceProperty.PumpUnderPressure)
                    {
                        // Pressure alarms are only traced in the log. They are queued like every
                        // other property.
                        Debug.GetInstance().Log(1, "deviceProperty =" + deviceProperty.ToString());
                    }

                    lock (this.lockDeviceItemStateArray)
                    {
                        if (this.deviceItemStateArray != null)
                        {
                            // ItemID holds the DeviceProperty number, which
                            // ProcessDeviceItemsBuffer casts back to DeviceProperty.
                            ItemStatus itemStatus = new ItemStatus
                            {
                                DeviceID = deviceID,
                                Index = index,
                                ItemID = (int)deviceProperty,
                                ItemValue = convertedValue,
                                ValueType = itemValueType
                            };

                            // Nothing is queued once DisposeBuffers has nulled the array.
                            this.deviceItemStateArray.Add(itemStatus);
                        }
                    }
                }
                else
                {
                    Debug.GetInstance().Log(1, string.Format("Can not convert item to DevicePropertyID [DeviceID={0}, Index={1}, ItemID={2}, Value ={3}", deviceID, index, nid, value));
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Check the command state if the command timed out or not.
        /// </summary>
        /// <param name="command"></param>
        private static void CheckCommandState(Command command)
        {
            try
            {
                // SendTime is stored in UTC, so the comparison must use UTC as well.
                DateTime now = DateTime.Now.ToUniversalTime();
                // AddCommand sets SendTime when it queues the command, and nothing in this class
                // updates it on sending. The 60 s therefore also counts the time spent in the
                // queue and on pre-conditions.
                TimeSpan diffDateTime = now.Subtract(command.SendTime);

                // Check for timeout
                if (diffDateTime.TotalSeconds > command.TimeOut)
                {
                    Debug.GetInstance().LogError(1, string.Format("Conditions TIMEOUT [command.Index={0}] - [condition.NID={1}] - [command.SendTime={2}] - [DateTime.Now={3}]  - [condition.TimeOut={4}]", command.Index, command.NID, command.SendTime, DateTime.Now.ToUniversalTime(), command.TimeOut));
                    // ProcessCommand removes a TIME_OUT command on its next pass. A blocked
                    // GetItem or SetItem is then released without a response.
                    command.State = Command.COMMAND_STATE.TIME_OUT;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Equal and NotEqual allow a tolerance of 1e-5, while Less and Greater are strict.
        /// Operators not listed return false.
        /// </summary>
        private static bool CheckValues(CommonDecl.CompareOperator compareOperator, float conditionValue,
                                        float currentvalue)
        {
            bool result = false;

            try
            {
                switch (compareOperator)
                {
                    case CommonDecl.CompareOperator.Equal:
                        // Float equality with a tolerance of 1e-5. For example, 1.000001 equals
                        // 1.0, but 1.0001 does not.
                        if (Math.Abs(conditionValue - currentvalue) < 0.00001)
                        {
                            result = true;
                        }

                        break;
                    case CommonDecl.CompareOperator.NotEqual:
                        // A difference of exactly 1e-5 counts as neither equal nor not equal.
                        if (Math.Abs(conditionValue - currentvalue) > 0.00001)
                        {
                            result = true;
                        }

                        break;
                    case CommonDecl.CompareOperator.Less:
                        // The current value is compared against the condition. For example,
                        // condition 5 with current 3 is Less and gives true.
                        if (currentvalue < conditionValue)
                        {
                            result = true;
                        }

                        break;
                    case CommonDecl.CompareOperator.Greater:
                        // For example, condition 5 with current 7 is Greater and gives true, while
                        // current 5 gives false.
                        if (currentvalue > conditionValue)
                        {
                            result = true;
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Integer version with exact comparisons. Operators not listed return false.
        /// </summary>
        private static bool CheckValues(CommonDecl.CompareOperator compareOperator, int conditionValue,
                                        int currentvalue)
        {
            bool result = false;

            try
            {
                switch (compareOperator)
                {
                    case CommonDecl.CompareOperator.Equal:
                        if (currentvalue == conditionValue)
                        {
                            result = true;
                        }

                        break;
                    case CommonDecl.CompareOperator.NotEqual:
                        if (currentvalue != conditionValue)
                        {
                            result = true;
                        }

                        break;
                    case CommonDecl.CompareOperator.Less:
                        // Same direction as the float version: condition 5 with current 3 gives
                        // true.
                        if (currentvalue < conditionValue)
                        {
                            result = true;
                        }

                        break;
                    case CommonDecl.CompareOperator.Greater:
                        if (currentvalue > conditionValue)
                        {
                            result = true;
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Returns eight '0'/'1' characters with bit 7 first. For example, 5 gives "00000101". -1
        /// gives "--------".
        /// </summary>
        private static string GetInputSignals(int value)
        {
            // The 8 input signals, most significant bit first.
            string result = string.Empty;
            try
            {
                for (var bit = 0; bit < 8; bit++)
                {
                    // Prepending puts bit 7 on the left. For 129 the string grows as "1", "01",
                    // "001" and ends as "10000001".
                    result = HasBitSet(value, bit) + result;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Finds the set type from the value's text. Enum and Integer become SET_SELECT only if the
        /// value is an integer. String tries integer first, then float. Other types, or unparsable
        /// text, give UNKNOWN.
        /// </summary>
        private static COMMONid.SET_TYPE GetValueType(string value, ItemValueType type)
        {
            Debug.GetInstance().Log(1, "start");
            COMMONid.SET_TYPE result = COMMONid.SET_TYPE.UNKNOWN;
            // Any type not listed keeps UNKNOWN, which the textual SetItem logs and skips.
            switch (type)
            {
                case ItemValueType.Enum:
                    Debug.GetInstance().Log(5, "ItemValueType.Enum");

                    // An enum value must be sent as its number. A name such as "READY" gives
                    // UNKNOWN.
                    if (int.TryParse(value, out _))
                    {
                        Debug.GetInstance()
                             .Log(5, "setType = COMMONid.SET_TYPE.SET_SELECT");
                        result = COMMONid.SET_TYPE.SET_SELECT;
                    }

                    break;
                case ItemValueType.Float:
                    Debug.GetInstance().Log(5, "ItemValueType.Float");

                    if (float.TryParse(Misc.ReplaceDecimalPoint(value), out _))
                    {
                        Debug.GetInstance().Log(5, "setType = COMMONid.SET_TYPE.SET_FLOAT");
                        result = COMMONid.SET_TYPE.SET_FLOAT;
                    }

                    break;
                case ItemValueType.Integer:
                    Debug.GetInstance().Log(5, "ItemValueType.Integer");

                    if (int.TryParse(value, out _))
                    {
                        Debug.GetInstance()
                             .Log(5, "setType = COMMONid.SET_TYPE.SET_SELECT");
                        result = COMMONid.SET_TYPE.SET_SELECT;
                    }

                    break;
                case ItemValueType.String:
                    Debug.GetInstance().Log(5, "ItemValueType.String");

                    // For example, "5" gives SET_SELECT and "abc" gives UNKNOWN. A whole number is
                    // sent as a select, not as a string.
                    if (int.TryParse(value, out _))
                    {
                        Debug.GetInstance()
                             .Log(5, "setType = COMMONid.SET_TYPE.SET_SELECT");
                        result = COMMONid.SET_TYPE.SET_SELECT;
                    }
                    else if (float.TryParse(Misc.ReplaceDecimalPoint(value), out _))
                    {
                        Debug.GetInstance().Log(5, "setType = COMMONid.SET_TYPE.SET_FLOAT");
                        result = COMMONid.SET_TYPE.SET_FLOAT;
                    }
                    else
                    {
                        Debug.GetInstance()
                             .Log(5, "setType = COMMONid.SET_TYPE.UNKNOWN");
                        result = COMMONid.SET_TYPE.UNKNOWN;
                    }

                    break;
                case ItemValueType.Action:
                    Debug.GetInstance().Log(5, "ItemValueType.Action");
                    Debug.GetInstance().Log(5, "setType = COMMONid.SET_TYPE.SET_ACTION");
                    // Action and Memory take the value text without checking it.
                    result = COMMONid.SET_TYPE.SET_ACTION;
                    break;
                case ItemValueType.Memory:
                    Debug.GetInstance().Log(5, "ItemValueType.Memory");
                    Debug.GetInstance().Log(5, "setType = COMMONid.SET_TYPE.SET_MEMORY");
                    result = COMMONid.SET_TYPE.SET_MEMORY;
                    break;
            }

            Debug.GetInstance().Log(1, "end");
            return result;
        }

        /// <summary>
        /// -1 means no report yet. Every bit then shows as '-', which no '0' or '1' in a scan
        /// pattern matches.
        /// </summary>
        private static string HasBitSet(int value, int bit)
        {
            if (value == -1)
            {
                return "-";
            }

            // For example, value 5 gives "1" for bit 2 and "0" for bit 1.
            return (value & (1 << bit)) != 0 ? "1" : "0";
        }

        /// <summary>
        /// Queues a command at the end of the command buffer. PID -1 tells SendCommand to look the
        /// process up. TimeOut 60 s is what CheckCommandState uses once the command has been sent.
        /// </summary>
        private bool AddCommand(int serviceId, int deviceID, int index, int itemID, string value, Command.COMMAND_STATE state, int setType, Command.COMMAND_TYPE commandType, List<CommonDecl.Condition> preConditions, List<CommonDecl.Condition> postConditions, out Command command)
        {
            bool result = false;
            command = null;

            try
            {
                // Fails only when the command buffer is null, as after DisposeBuffers. The out
                // command is then null too.
                if (this.commandArray != null)
                {
                    // Guid is how RemoveCommand and SendCommand recognise the command behind
                    // getItemCommand and mSetItemCommand.
                    command = new Command
                    {
                        Guid = Guid.NewGuid(),
                        DeviceID = deviceID,
                        Index = index,
                        NID = itemID,
                        PID = -1,
                        PreConditions = preConditions,
                        PostConditions = postConditions,
                        Response = null,
                        SID = serviceId,
                        SendTime = DateTime.Now.ToUniversalTime(),
                        SetType = setType,
                        State = state,
                        Type = commandType,
                        TimeOut = 60,
                        Value = value
                    };
                    lock (this.lockCommandArray)
                    {
                        this.commandArray.Add(command);
                    }

                    // True means queued, not sent. The worker sends the command once it reaches
                    // the head and any pre-conditions have passed.
                    result = true;
                }
                else
                {
                    Debug.GetInstance().LogError(1, "mCommandArray == null");
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Binary version used by the byte[] SetItem. Index is kept as given, and PID -1 is
        /// resolved by SendCommand as in the textual version.
        /// </summary>
        private bool AddCommand(int index, int itemID, byte[] value, Command.COMMAND_STATE state, int setType, Command.COMMAND_TYPE commandType, List<CommonDecl.Condition> preConditions, List<CommonDecl.Condition> postConditions, out Command command)
        {
            bool result = false;
            command = null;

            try
            {
                if (this.commandArray != null)
                {
                    // Binary commands always target device 0 and service 0. Value is left empty
                    // and the payload goes in BinaryValue.
                    command = new Command
                    {
                        Guid = Guid.NewGuid(),
                        DeviceID = 0,
                        Index = index,
                        NID = itemID,
                        PID = -1,
                        PreConditions = preConditions,
                        PostConditions = postConditions,
                        Response = null,
                        SID = 0,
                        SendTime = DateTime.Now.ToUniversalTime(),
                        SetType = setType,
                        State = state,
                        Type = commandType,
                        TimeOut = 60,
                        Value = string.Empty,
                        BinaryValue = value
                    };
                    lock (this.lockCommandArray)
                    {
                        this.commandArray.Add(command);
                    }

                    result = true;
                }
                else
                {
                    Debug.GetInstance().LogError(1, "mCommandArray == null");
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// The buffer is created lazily with 10 zero slots. Indexes outside 0..9 are ignored. The
        /// slot index is 0-based here, while GetGeneralErrorCode reads it 1-based.
        /// </summary>
        private void AddErrorToGeneralBuffer(int index, int value)
        {
            try
            {
                lock (this.lockGeneralErrorBufferArray)
                {
                    if (this.generalErrorBufferArray == null)
                    {
                        this.generalErrorBufferArray = new ArrayList();
                        ArrayList.Synchronized(this.generalErrorBufferArray);
                        for (var i = 0; i < 10; i++)
                        {
                            this.generalErrorBufferArray.Add(0);
                        }
                    }

                    if (index < this.generalErrorBufferArray.Count)
                    {
                        // Slots are overwritten, so each slot keeps only the last error. For
                        // example, two errors for index 3 leave only the second.
                        this.generalErrorBufferArray[index] = value;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Same 10-slot scheme as the general buffer, but per USB device or buret. An ID that
        /// matches no device writes nothing.
        /// </summary>
        private void AddErrorToSpecifiekBuffer(int deviceID, int index, int value)
        {
            try
            {
                lock (this.lockUsbDevicesArray)
                {
                    if (this.mUsbDevicesArray != null)
                    {
                        foreach (var item in this.mUsbDevicesArray)
                        {
                            var info = (UsbDevice)item;
                            if (info != null)
                            {
                                // A USB device match ends the search before its burets are looked
                                // at.
                                if (info.DeviceID == deviceID)
                                {
                                    if (info.SpecificErrorBufferArray == null)
                                    {
                                        info.SpecificErrorBufferArray = new ArrayList();
                                        ArrayList.Synchronized(info.SpecificErrorBufferArray);
                                        for (var i = 0; i < 10; i++)
                                        {
                                            info.SpecificErrorBufferArray.Add(0);
                                        }
                                    }

                                    if (index < info.SpecificErrorBufferArray.Count)
                                    {
                                        info.SpecificErrorBufferArray[index] = value;
                                    }

                                    break;
                                }

                                if (info.BuretList?.Count > 0)
                                {
                                    // Check if item can found is one of burets
                                    foreach (var buret in info.BuretList)
                                    {
                                        if (buret.DeviceID == deviceID)
                                        {
                                            if (buret.SpecificErrorBufferArray == null)
                                            {
                                                buret.SpecificErrorBufferArray = new ArrayList();
                                                ArrayList.Synchronized(buret.SpecificErrorBufferArray);
                                                for (var i = 0; i < 10; i++)
                                                {
                                                    buret.SpecificErrorBufferArray.Add(0);
                                                }
                                            }

                                            if (index < buret.SpecificErrorBufferArray.Count)
                                            {
                                                buret.SpecificErrorBufferArray[index] = value;
                                            }

                                            // Leaves only the buret loop; the outer loop keeps
                                            // going.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        /// <summary>
        /// Stamps a measured value with the latest time of the node that belongs to that
        /// measurement. The point is buffered only while the matching buffer is collecting.
        /// </summary>
        private void BufferData(int deviceID, int index, string value, int type, MeasurementType measurementType)
        {
            try
            {
                // CommonDecl judges validity from the text and the reported type. Invalid samples
                // are dropped without a log.
                if (CommonDecl.IsValidData(value, type))
                {
                    lock (this.lockChannelBuffer)
                    {
                        if (this.channelDataBuffers != null)
                        {
                            // SingleOrDefault throws if two buffers match. InitializeBuffers
                            // creates exactly one per device, index and type.
                            var dataBuffer = this.channelDataBuffers.SingleOrDefault((buffer) => (buffer.DeviceID == deviceID) && (buffer.Index == index) && (buffer.MeasurementType == measurementType));

                            // A buffer that is not collecting drops the sample, so nothing is kept
                            // before StartBufferingChannelData.
                            if ((dataBuffer != null) && dataBuffer.IsCollecting)
                            {
                                if (float.TryParse(Misc.ReplaceDecimalPoint(value), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out float floatValue))
                                {
                                    // The node of the time that belongs to the measured value.
                                    var nodeId = 0;
                                    switch (measurementType)
                                    {
                                        case MeasurementType.Conductivity:
                                            // Zero conductivity is logged as an error, but the
                                            // sample is still buffered.
                                            nodeId = (int)DetectorCommon.DetectorInfoNID.DETECTOR_INFO_TIME;
                                            // Both checks hold only for exactly 0 (and -0). This
                                            // is an exact zero test without a float == comparison.
                                            if ((floatValue <= 0) && (floatValue >= 0))
                                            {
                                                Debug.GetInstance().LogError(1, "Conductivity is zero");
                                            }
                                            break;
                                        case MeasurementType.Current:
                                            nodeId = (int)VaDetectorCommon.VaDetectorInfoNID.VADETECTOR_INFO_TIME;
                                            if ((floatValue <= 0) && (floatValue >= 0))
                                            {
                                                // Zero current and zero charge only warn. The sample
                                                // is still buffered.
                                                Debug.GetInstance().LogWarning(1, "Current is zero");
                                            }
                                            break;
                                        case MeasurementType.Charge:
                                            nodeId = (int)VaDetectorCommon.VaDetectorInfoNID.VADETECTOR_INFO_TIME;
                                            if ((floatValue <= 0) && (floatValue >= 0))
                                            {
                                                Debug.GetInstance().LogWarning(1, "Charge is zero");
                                            }
                                            break;
                                        // Temperature samples come from PUMP_INFO_PRESSURE and are
                                        // timed by the pump pressure-time node.
                                        case MeasurementType.Temperature:
                                            nodeId = (int)PumpCommon.PumpInfoNID.PUMP_INFO_PRESSURETIME;
                                            break;
                                        case MeasurementType.OpticalCurrent:
                                            // Optical current shares the VA detector time node.
                                            nodeId = (int)VaDetectorCommon.VaDetectorInfoNID.VADETECTOR_INFO_TIME;
                                            break;
                                        case MeasurementType.Conductance:
                                            // Conductance takes its time from whichever detector
                                            // is present. With a conductivity detector that is
                                            // DETECTOR_INFO_TIME, even when the value came from
                                            // the VA conductance node.
                                            nodeId = HasConductivityDetector ? (int)DetectorCommon.DetectorInfoNID.DETECTOR_INFO_TIME : (int)VaDetectorCommon.VaDetectorInfoNID.VADETECTOR_INFO_TIME;
                                            break;
                                    }

                                    // Taken inside lockChannelBuffer. This is the only place where
                                    // both locks are held together.
                                    lock (this.lockDetectorTime)
                                    {
                                        // The time used is the latest one received for that node,
                                        // not a time sent with the value. A value is therefore
                                        // paired with whatever time arrived before it.
                                        var time = detectorTimes.SingleOrDefault(t => t.DeviceID == deviceID && t.Index == index && t.NodeId == nodeId);
                                        // With no time received yet for this node, the sample is
                                        // dropped without a log.
                                        if (time != null)
                                        {
                                            // Ignore the sample if it's time is before the previous sample.
                                            if (dataBuffer.DataPoints.Count == 0 || time.Time > dataBuffer.DataPoints[dataBuffer.DataPoints.Count - 1].Time)
                                            {
                                                // Points carry the continuous tracker time.
                                                // ProcessChannelDataBuffers later subtracts the
                                                // buffer's first time, so for example times 1,000
                                                // and 1,500 go out as 0 and 500.
                                                dataBuffer.DataPoints.Add(Devices.DataPoint.CreateNew(measurementType, time.Time, floatValue));
                                            }
                                            else
                                            {
                                                // Two values that arrive before the next time report
                                                // share one time, so the second of them is skipped
                                                // here.
                                                Debug.GetInstance().LogError(1, "Datapoint skipped because time is not sequential");
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    Debug.GetInstance().LogErrorFormat(1, "Unable to parse float value={0}", value);
                                }
                            }
                            else
                            {
                                Debug.GetInstance().LogWarningFormat(3, dataBuffer == null ? "No databuffer for this data available: DeviceId={0}, Index={1}, MeasurementType={2}" : "this databuffer not collecting (yet): DeviceId={0}, Index={1}, MeasurementType={2}", deviceID, index, measurementType);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Creates the time tracker on the first value, then feeds it. An invalid value still
        /// creates the entry but leaves its time at 0.
        /// </summary>
        private void BufferDetectorTime(int deviceID, int index, string value, int type, int nid)
        {
            try
            {
                lock (this.lockDetectorTime)
                {
                    //Find the right time_entry.
                    string nidDesription = String.Empty;
                    // The description is only for the log. Any other node ID still gets a tracker,
                    // with an empty description.
                    switch (nid)
                    {
                        case (int)DetectorCommon.DetectorInfoNID.DETECTOR_INFO_TIME:
                            nidDesription = "DETECTOR_INFO_TIME";
                            break;
                        case (int)VaDetectorCommon.VaDetectorInfoNID.VADETECTOR_INFO_TIME:
                            nidDesription = "VADETECTOR_INFO_TIME";
                            break;
                        case (int)PumpCommon.PumpInfoNID.PUMP_INFO_PRESSURETIME:
                            nidDesription = "PUMP_INFO_PRESSURETIME";
                            break;
                    }

                    // SingleOrDefault would throw on two trackers with one key. The creation below
                    // only happens when none is found.
                    var time = detectorTimes.SingleOrDefault(t => t.DeviceID == deviceID && t.Index == index && t.NodeId == nid);
                    if (time == null)
                    {
                        // A new tracker has no origin yet. The value is applied just below, so the
                        // first valid value becomes the origin.
                        time = new DetectorTime { DeviceID = deviceID, Index = index, NodeId = nid };
                        detectorTimes.Add(time);
                        Debug.GetInstance().Log(1, String.Format("First detector-time. New DetectorTime={0}, DeviceID={1}, Index={2}, Nid={3}", value, deviceID, index, nidDesription));
                    }

                    // Only valid values reach the setter, which then drops out-of-range, duplicate
                    // and older times.
                    if (CommonDecl.IsValidData(value, type))
                    {
                        // Int64.Parse throws on non-numeric text. The catch below logs it, and the
                        // sample is lost.
                        time.Time = Int64.Parse(value);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Post-conditions are dropped once they are met or have timed out. With null
        /// PostConditions, the next pass of ProcessCommand removes the command.
        /// </summary>
        private void CheckCommandPostConditions(Command command)
        {
            try
            {
                // Called once per pass for a command in ACK_RECEIVED or RESPONSE_RECEIVED, until
                // this returns true.
                if (CheckConditions(command.DeviceID, command.PostConditions, out bool timeOut))
                {
                    // Nulling PostConditions is what moves the command on. ProcessCommand only
                    // removes commands whose PostConditions are null.
                    command.PostConditions.Clear();
                    command.PostConditions = null;

                    if (timeOut)
                    {
                        // Without a timeout the command keeps its ACK or response state and is
                        // removed as a success on the next pass.
                        command.State = Command.COMMAND_STATE.POST_CONDITIONS_FAILED;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Called on each pass while a READY_TO_SEND command still has pre-conditions. The command
        /// is not sent until they pass or time out.
        /// </summary>
        private void CheckCommandPreConditions(Command command)
        {
            try
            {
                // On success the conditions are dropped, but the state stays READY_TO_SEND. The
                // next pass then sends the command.
                if (CheckConditions(command.DeviceID, command.PreConditions, out bool timeOut))
                {
                    command.PreConditions.Clear();
                    command.PreConditions = null;

                    if (timeOut)
                    {
                        // PRE_CONDITIONS_FAILED makes the next ProcessCommand pass remove the
                        // command unsent.
                        command.State = Command.COMMAND_STATE.PRE_CONDITIONS_FAILED;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Moves each condition one step: Unknown starts its clock, and Waiting compares the stored
        /// item value. result is overwritten on every condition, so it reflects the last one in the
        /// list. An empty list returns true at once.
        /// </summary>
        private bool CheckConditions(int deviceID, IList<CommonDecl.Condition> conditions, out bool timeOut)
        {
            bool result = true;
            timeOut = false;

            try
            {
                for (var index = 0; index < conditions.Count; index++)
                {
                    CommonDecl.Condition condition = conditions[index];
                    switch (condition.State)
                    {
                        // The first pass only starts the clock. The value is first compared on a
                        // later pass, at least ProcessJobTimeout ms afterwards.
                        case CommonDecl.ConditionState.Unknown:
                            // Start new condition
                            condition.StartTime = DateTime.Now.ToUniversalTime();
                            // WaitingForReturnValue makes the next pass compare the cached value.
                            condition.State = CommonDecl.ConditionState.WaitingForReturnValue;
                            // Update condition in buffer
                            conditions[index] = condition;

                            result = false;
                            break;
                        case CommonDecl.ConditionState.WaitingForReturnValue:
                            // Check the current value with the desired value
                            result = false;
                            // The value comes from itemStateArray, the cache filled by incoming
                            // item reports. Nothing is queried here.
                            string value = this.GetItemValue(deviceID, condition.Index, condition.ItemID, condition.ServiceID);

                            // Pump-state conditions are traced in the log but are checked like any
                            // other.
                            if (condition.ItemID == (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_STATE && condition.ServiceID == PumpServiceID)
                            {
                                Debug.GetInstance().LogFormat(1, "INFO_STATUS has value={0}", value);
                            }
                            if (IsConditionCompleted(condition, value))
                            {
                                if (condition.ItemID == (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_STATE && condition.ServiceID == PumpServiceID)
                                {
                                    Debug.GetInstance().LogFormat(1, "INFO_STATUS checked and ready. Value={0}", value);
                                }
                                // Update condition in buffer
                                condition.State = CommonDecl.ConditionState.Completed;
                                conditions[index] = condition;

                                // Completed conditions match no case on later passes, so they
                                // leave result as it is. For example, with the first condition
                                // still waiting and the second completed, result follows the
                                // first.
                                result = true;
                            }
                            else
                            {
                                // A timeout counts only when TimeOut is positive. A zero TimeOut
                                // waits forever, except for scan-line conditions, which time out
                                // at once when they do not match.
                                if (((DateTime.Now.ToUniversalTime().Subtract(condition.StartTime)).TotalSeconds > condition.TimeOut) && ((condition.TimeOut > 0) || (condition.ItemID == RemoteBoxScanLinesItemID)))
                                {
                                    Debug.GetInstance().LogErrorFormat(1, "Conditions TIMEOUT [condition.Index={0}] - [condition.ItemID={1}] - [condition.ServiceID={2}] - [condition.ItemValue={3}] - [condition.StartTime={4}]  - [DateTime.Now = {5}] - [condition.TimeOut={6}] - [RESULT={7}] - [condition.SignType={8}]", condition.Index, condition.ItemID, condition.ServiceID, condition.DesiredValue, condition.StartTime.ToUniversalTime(), DateTime.Now.ToUniversalTime(), condition.TimeOut, value, condition.CompareOperator);
                                    // A timeout also returns true, so that the caller clears the
                                    // conditions. The failure is passed out through timeOut.
                                    result = true;
                                    // timeOut is never reset within the loop, so it stays true
                                    // even if a later condition completes.
                                    timeOut = true;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }
        /// <summary>
        /// Packet post-conditions run only after every command of the packet has been removed.
        /// </summary>
        private void CheckPacketPostConditions(Packet packet)
        {
            try
            {
                // A timed-out post-condition fails the packet. If the conditions are met, the
                // packet completes on a later pass.
                if (CheckConditions(packet.DeviceID, packet.PostConditions, out bool timeOut))
                {
                    packet.PostConditions.Clear();
                    packet.PostConditions = null;

                    if (timeOut)
                    {
                        packet.State = Packet.PACKET_STATE.FAILED;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Run before the packet's first command. The commands wait until this list is cleared.
        /// </summary>
        private void CheckPacketPreConditions(Packet packet)
        {
            try
            {
                if (CheckConditions(packet.DeviceID, packet.PreConditions, out bool timeOut))
                {
                    packet.PreConditions.Clear();
                    packet.PreConditions = null;

                    if (timeOut)
                    {
                        // A failed packet is reported and removed in the same pass, with none of
                        // its commands sent.
                        packet.State = Packet.PACKET_STATE.FAILED;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Only the first match is cleared. A matching USB device stops the search before its
        /// burets are checked.
        /// </summary>
        private void ClearSpecificBufferArray(int deviceID)
        {
            try
            {
                lock (this.lockUsbDevicesArray)
                {
                    if (this.mUsbDevicesArray != null)
                    {
                        foreach (var item in this.mUsbDevicesArray.Cast<UsbDevice>().Where(usbDevice => usbDevice != null))
                        {
                            if (item.DeviceID == deviceID)
                            {
                                item.SpecificErrorBufferArray?.Clear();
                                break;
                            }

                            if (item.BuretList?.Count > 0)
                            {
                                // Check if item can found is one of burets
                                foreach (var buret in item.BuretList.Where( buret =>buret.DeviceID == deviceID))
                                {
                                    buret.SpecificErrorBufferArray?.Clear();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Refines a generic state into a dosing-unit state. BUSY/HOLD becomes the state of the
        /// operation in the head packet, but only when that packet's first command uses the same
        /// service. With no packet queued, a buret gets the DOS_STAT form of its idle, busy,
        /// timeout or undefined state.
        /// </summary>
        private DeviceState CorrectStateValue(int sid, int deviceID, DeviceState state)
        {
            Debug.GetInstance().Log(1, "start");
            var result = state;

            try
            {
                lock (this.lockPacketArray)
                {
                    // With any packet queued, the buret mapping in the else branch is skipped,
                    // even when the packet is for another service.
                    if ((this.mPacketArray != null) && (this.mPacketArray.Count > 0))
                    {
                        // Only the head packet is considered, since it is the one being run.
                        Packet packet = (Packet)this.mPacketArray[0];
                        if (packet != null)
                        {
                            if ((packet.Commands != null) && (packet.Commands.Count > 0))
                            {
                                // A packet sent to another service leaves the state unchanged.
                                if (packet.Commands[0].SID == sid)
                                {
                                    // Only the dosing packet types change the state. Every other
                                    // type returns it unchanged.
                                    switch (packet.Type)
                                    {
                                        case Packet.PACKET_TYPE.UNKNOWN:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.COL_HEATER_OFF:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.COL_HEATER_ON:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.DET_SET_TEMP:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.DET_START_ACQ:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.DET_STOP_ACQ:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.DET_SET_CELL:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.DEGASSER_OFF:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.DEGASSER_ON:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.DOS_ADJUST:
                                            // For example, BUSY during DOS_ADJUST gives
                                            // DOS_STAT_ADJUST and HOLD gives DOS_STAT_HOLD_ADJUST.
                                            // Any other state, such as IDLE, stays as it is.
                                            switch (state)
                                            {
                                                case DeviceState.BUSY:
                                                    result = DeviceState.DOS_STAT_ADJUST;
                                                    break;
                                                case DeviceState.HOLD:
                                                    result = DeviceState.DOS_STAT_HOLD_ADJUST;
                                                    break;
                                            }
                                            break;
                                        case Packet.PACKET_TYPE.DOS_DU_COCK:
                                            switch (state)
                                            {
                                                case DeviceState.BUSY:
                                                    result = DeviceState.DOS_STAT_COCK;
                                                    break;
                                                case DeviceState.HOLD:
                                                    // DOS_DU_COCK has no hold form, so HOLD stays HOLD.
                                                    result = state;
                                                    break;
                                            }
                                            break;
                                        case Packet.PACKET_TYPE.DOS_DU_EXCHANGE:
                                            switch (state)
                                            {
                                                case DeviceState.BUSY:
                                                    result = DeviceState.DOS_STAT_EXCHANGE;
                                                    break;
                                                case DeviceState.HOLD:
                                                    result = DeviceState.DOS_STAT_HOLD_EXCHANGE;
                                                    break;
                                            }
                                            break;
                                        case Packet.PACKET_TYPE.DOS_DU_FILL:
                                            switch (state)
                                            {
                                                case DeviceState.BUSY:
                                                    result = DeviceState.DOS_STAT_FILL;
                                                    break;
                                                case DeviceState.HOLD:
                                                    result = DeviceState.DOS_STAT_HOLD_FILL;
                                                    break;
                                            }
                                            break;
                                        case Packet.PACKET_TYPE.DOS_DU_INIT:
                                            switch (state)
                                            {
                                                case DeviceState.BUSY:
                                                    result = DeviceState.DOS_STAT_INIT;
                                                    break;
                                                case DeviceState.HOLD:
                                                    result = DeviceState.DOS_STAT_HOLD_INIT;
                                                    break;
                                            }
                                            break;
                                        case Packet.PACKET_TYPE.DOS_DU_MAKESTEP:
                                            switch (state)
                                            {
                                                case DeviceState.BUSY:
                                                    result = DeviceState.DOS_STAT_DOS;
                                                    break;
                                                case DeviceState.HOLD:
                                                    result = DeviceState.DOS_STAT_HOLD_DOS;
                                                    break;
                                            }
                                            break;
                                        case Packet.PACKET_TYPE.DOS_DU_PREP:
                                            switch (state)
                                            {
                                                case DeviceState.BUSY:
                                                    result = DeviceState.DOS_STAT_PREPAR;
                                                    break;
                                                case DeviceState.HOLD:
                                                    result = DeviceState.DOS_STAT_HOLD_PREPAR;
                                                    break;
                                            }
                                            break;
                                        case Packet.PACKET_TYPE.DOS_DU_TOEND:
                                            switch (state)
                                            {
                                                case DeviceState.BUSY:
                                                    result = DeviceState.DOS_STAT_TOENDDOS;
                                                    break;
                                                case DeviceState.HOLD:
                                                    result = DeviceState.DOS_STAT_HOLD_TOENDDOS;
                                                    break;
                                            }
                                            break;
                                        case Packet.PACKET_TYPE.DOS_GOPOS:
                                            switch (state)
                                            {
                                                case DeviceState.BUSY:
                                                    result = DeviceState.DOS_STAT_POSITION;
                                                    break;
                                                case DeviceState.HOLD:
                                                    result = DeviceState.DOS_STAT_HOLD_POSITION;
                                                    break;
                                            }
                                            break;
                                        case Packet.PACKET_TYPE.DOS_EMPTY:
                                            switch (state)
                                            {
                                                case DeviceState.BUSY:
                                                    result = DeviceState.DOS_STAT_EMPTY;
                                                    break;
                                                case DeviceState.HOLD:
                                                    result = DeviceState.DOS_STAT_HOLD_EMPTY;
                                                    break;
                                            }
                                            break;
                                        case Packet.PACKET_TYPE.DOS_ZEROADJUST:
                                            switch (state)
                                            {
                                                case DeviceState.BUSY:
                                                    result = DeviceState.DOS_STAT_ZEROADJUST;
                                                    break;
                                                case DeviceState.HOLD:
                                                    result = DeviceState.DOS_STAT_HOLD_ZEROADJUST;
                                                    break;
                                            }
                                            break;
                                        case Packet.PACKET_TYPE.INJ_FILL:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.INJ_INJECT:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.MCS_OFF:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.MCS_ON:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.MSM_OFF:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.MSM_ON:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.PER_MSM_OFF:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.PER_MSM_ON:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.PUMP_OFF:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.PUMP_ON:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.PUMP_GRADIENT_OFF:
                                            result = state;
                                            break;
                                        case Packet.PACKET_TYPE.PUMP_GRADIENT_ON:
                                            result = state;
                                            break;
                                        default:
                                            result = state;
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    else if (IsDeviceTypeBuret(sid, deviceID))
                    {
                        // Find current device, test if it is a buret.
                        // Update buret state.
                        switch (state)
                        {
                            // States not listed here, such as HOLD and ERROR, keep their generic
                            // value.
                            case DeviceState.IDLE:
                                result = DeviceState.DOS_STAT_IDLE;
                                break;
                            case DeviceState.BUSY:
                                result = DeviceState.DOS_STAT_BUSY;
                                break;
                            case DeviceState.TIMEOUT:
                                result = DeviceState.DOS_STAT_TIMEOUT;
                                break;
                            case DeviceState.UNDEFINED:
                                result = DeviceState.DOS_STAT_UNDEFINED;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(1, "result: {0}", result);
            Debug.GetInstance().Log(1, "end");

            return result;
        }

        /// <summary>
        /// Gives the found burets and remote boxes consecutive device IDs that follow the USB
        /// entries. Unknown types get -99, so they are never counted or addressed. For example,
        /// system + IC with two "800" burets gives IDs 1 and 2.
        /// </summary>
        private void CreateUsbDevices(UsbDevice usbDevice, IEnumerable<Buret> listOfBurets, IEnumerable<RemoteBox> listOfRemoteBoxes, bool add)
        {
            try
            {
                // Normally the constructor has already built it. It is only created here if it is
                // null.
                if (this.mUsbDevicesArray == null)
                {
                    this.mUsbDevicesArray = new ArrayList();
                    ArrayList.Synchronized(this.mUsbDevicesArray);
                }

                // Found items are appended to these lists, so every device ends up with non-null
                // lists.
                if (usbDevice.BuretList == null)
                {
                    usbDevice.BuretList = new List<Buret>();
                }

                if (usbDevice.RemoteBoxsList == null)
                {
                    usbDevice.RemoteBoxsList = new List<RemoteBox>();
                }

                // With add, counting starts from the last existing ID. Without add, the last entry
                // is replaced, so counting starts one lower. Burets then start at 0 when only the
                // system entry exists.
                var count = add ? this.mUsbDevicesArray.Count - 1 : this.mUsbDevicesArray.Count - 2;
                if (listOfBurets != null)
                {
                    foreach (var buret in listOfBurets)
                    {
                        // Only type "800" gets an ID, the next one in the count. Its mode is set
                        // to BURET without asking the device.
                        if (buret.Type == "800")
                        {
                            count++;
                            buret.DeviceID = count;
                            buret.Mode = Buret.DosinoSystemMode.BURET;

                            // Each buret's device ID is appended to the system configuration text,
                            // so that callers reading the configuration can find it.
                            var configLine = $"{Environment.NewLine}0.SYS.Info.Assembly.DosUnits.{buret.IDx}.DeviceID={buret.DeviceID}";

                            // Every buret also adds a leading new line in front of the whole text.
                            SystemConfiguration = Environment.NewLine + SystemConfiguration + configLine;
                        }
                        else
                        {
                            // Set unknown device to default deviceID -> -99
                            buret.DeviceID = -99;
                            // Unrecognized burets stay in the list, with mode UNKNOWN and ID -99.
                            buret.Mode = Buret.DosinoSystemMode.UNKNOWN;
                        }

                        usbDevice.BuretList.Add(buret);
                    }
                }

                if (listOfRemoteBoxes != null)
                {
                    foreach (var remoteBox in listOfRemoteBoxes)
                    {
                        // Only type "770" gets an ID, continuing the same count as the burets.
                        if (remoteBox.Type == "770")
                        {
                            count++;
                            // Recognized remote boxes always get this fixed serial number,
                            // whatever the device reported.
                            remoteBox.SerialNumber = "2148.010";
                            // For example, after two burets with IDs 1 and 2, the first remote box
                            // gets 3.
                            remoteBox.DeviceID = count;
                        }
                        else
                        {
                            // Set unknown device to default deviceID -> -99
                            remoteBox.DeviceID = -99;
                        }

                        usbDevice.RemoteBoxsList.Add(remoteBox);
                    }
                }

                if (add)
                {
                    // Appended after the system entry, so the IC module sits at position 1.
                    this.mUsbDevicesArray.Add(usbDevice);
                }
                else if (this.mUsbDevicesArray.Count > 0)
                {
                    // Replaces the system entry. Without an IC module, the opened device takes the
                    // system's place.
                    this.mUsbDevicesArray[this.mUsbDevicesArray.Count - 1] = usbDevice;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Each buffer is cleared and nulled, so every later use sees null and does nothing.
        /// </summary>
        private void DisposeBuffers()
        {
            try
            {
                // Each null check runs before its lock. A second call finds every field null and
                // does nothing.
                if (this.mUsbDevicesArray != null)
                {
                    lock (this.lockUsbDevicesArray)
                    {
                        this.mUsbDevicesArray.Clear();
                        this.mUsbDevicesArray = null;
                    }
                }

                if (this.commandArray != null)
                {
                    lock (this.lockCommandArray)
                    {
                        this.commandArray.Clear();
                        this.commandArray = null;
                    }
                }

                if (this.icStatusArray != null)
                {
                    this.icStatusArray.Clear();
                    this.icStatusArray = null;
                }

                if (this.deviceStateArray != null)
                {
                    lock (this.lockDeviceStateArray)
                    {
                        this.deviceStateArray.Clear();
                        this.deviceStateArray = null;
                    }
                }

                if (this.deviceItemStateArray != null)
                {
                    lock (this.lockDeviceItemStateArray)
                    {
                        this.deviceItemStateArray.Clear();
                        this.deviceItemStateArray = null;
                    }
                }

                if (this.channelDataBuffers != null)
                {
                    lock (this.lockChannelBuffer)
                    {
                        this.channelDataBuffers.Clear();
                        this.channelDataBuffers = null;
                    }
                }

                if (this.generalErrorBufferArray != null)
                {
                    lock (this.lockGeneralErrorBufferArray)
                    {
                        this.generalErrorBufferArray.Clear();
                        this.generalErrorBufferArray = null;
                    }
                }

                if (this.itemStateArray != null)
                {
                    lock (this.lockItemStateArray)
                    {
                        this.itemStateArray.Clear();
                        this.itemStateArray = null;
                    }
                }

                // Packets are dropped without a completion report, unlike in StopProcesses.
                if (this.mPacketArray != null)
                {
                    lock (this.lockPacketArray)
                    {
                        this.mPacketArray.Clear();
                        this.mPacketArray = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Command loop: it runs until ShouldStop and sleeps ProcessJobTimeout ms between passes.
        /// </summary>
        private void DoWork()
        {
            try
            {
                // ShouldStop is checked once per pass. KillThreads waits up to 5 s for this loop
                // to see it.
                while (!ShouldStop)
                {
                    ProcessJob();
                    // The short sleep keeps the loop from spinning. Each pass moves the head
                    // command and the head packet at most one step each.
                    Thread.Sleep(ProcessJobTimeout);
                }

                Debug.GetInstance().Log(1, "[Terminated = true]");
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Blocking set. It queues the command and waits up to 10 s for RemoveCommand. It returns
        /// Ok only when the device answered "0" and the state is ACK_RECEIVED.
        /// </summary>
        private ReturnState ExecuteSetItemCommand(int serviceId, int index, int itemID, COMMONid.SET_TYPE setType, byte[] value, bool isSynchronized = false)
        {
            Debug.GetInstance().Log(1, "start");
            ReturnState result = ReturnState.InvalidAction;
            List<CommonDecl.Condition> postConditions = null;

            // Synchronized sets add a post-condition. The command is only released when the
            // service reports READY again, or after its 10 s timeout.
            if (isSynchronized)
            {
                postConditions = new List<CommonDecl.Condition>()
                                       {
                                           new CommonDecl.Condition()
                                           {
                                               Index = index,
                                               ItemID = (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_STATE,
                                               DesiredValue = ((int)SystemCommon.SystemInfoState.READY).ToString(),
                                               ServiceID = serviceId,
                                               CompareOperator = CommonDecl.CompareOperator.Equal,
                                               TimeOut = 10,
                                               ValueType = CommonDecl.Valuetype.Integer
                                           }
                                       };
            }

            if (AddCommand(index, itemID, value, Command.COMMAND_STATE.READY_TO_SEND, (int)setType, Command.COMMAND_TYPE.SET, null, postConditions, out this.mSetItemCommand))
            {
                if (this.mSetItemCommand != null)
                {
                    // Wait for response from the IO
                    bool done = this.mWaitHandleSetItem.WaitOne(10000);
                    // The wait is 10 s, while the command may stay queued for 60 s, so a slow
                    // command can finish after this method has already returned.
                    if (!done)
                    {
                        Debug.GetInstance().LogError(1, "Timeout of mWaitHandleSetItem.WaitOne(10000)");
                    }

                    // A missed wait is not an error in itself. A response that arrived late still
                    // counts.
                    if (this.mSetItemCommand.Response != null)
                    {
                        // The state is checked too: a command that failed or timed out may still
                        // carry a stale response.
                        if ((this.mSetItemCommand.Response.ToString() == "0") & (this.mSetItemCommand.State == Command.COMMAND_STATE.ACK_RECEIVED))
                        {
                            // For example, a response of 0 with ACK_RECEIVED gives Ok. A response
                            // of 3, or a response of 0 with TIME_OUT, gives InvalidAction.
                            result = ReturnState.Ok;
                        }
                    }
                    else
                    {
                        Debug.GetInstance().LogError(1, "mSentCommand.Response == null");
                    }

                    Debug.GetInstance().Log(1, "mSentCommand = null");
                    // Cleared so that RemoveCommand no longer matches this Guid, and a late finish
                    // does not signal the handle for the next set.
                    this.mSetItemCommand = null;
                }
            }

            Debug.GetInstance().Log(1, "end");
            return result;
        }
        /// <summary>
        /// Textual version with the same wait and success rule, but the command keeps the given
        /// service and device.
        /// </summary>
        private ReturnState ExecuteSetItemCommand(int serviceId, int deviceID, int index, int itemID, COMMONid.SET_TYPE setType, string value, bool isSynchronized = false)
        {
            Debug.GetInstance().Log(1, "start");
            ReturnState result = ReturnState.InvalidAction;
            List<CommonDecl.Condition> postConditions = null;

            // With serviceId -1 no cache entry has that service. GetItemValue then returns empty,
            // and the post-condition counts as met on its first check.
            if (isSynchronized)
            {
                postConditions = new List<CommonDecl.Condition>()
                                       {
                                           new CommonDecl.Condition()
                                           {
                                               Index = index,
                                               ItemID = (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_STATE,
                                               DesiredValue = ((int)SystemCommon.SystemInfoState.READY).ToString(),
                                               ServiceID = serviceId,
                                               CompareOperator = CommonDecl.CompareOperator.Equal,
                                               TimeOut = 10,
                                               ValueType = CommonDecl.Valuetype.Integer
                                           }
                                       };
            }

            // The command goes into mSetItemCommand, which is shared with the binary version.
            // Callers hold lockGeneralObject, so only one set waits at a time.
            if (AddCommand(serviceId, deviceID, index, itemID, value, Command.COMMAND_STATE.READY_TO_SEND, (int)setType, Command.COMMAND_TYPE.SET, null, postConditions, out this.mSetItemCommand))
            {
                if (this.mSetItemCommand != null)
                {
                    // Wait for response from the IO
                    bool done = this.mWaitHandleSetItem.WaitOne(10000);
                    if (!done)
                    {
                        Debug.GetInstance().LogError(1, "Timeout of mWaitHandleSetItem.WaitOne(10000)");
                    }

                    if (this.mSetItemCommand.Response != null)
                    {
                        if ((this.mSetItemCommand.Response.ToString() == "0") & (this.mSetItemCommand.State == Command.COMMAND_STATE.ACK_RECEIVED))
                        {
                            result = ReturnState.Ok;
                        }
                    }
                    else
                    {
                        Debug.GetInstance().LogError(1, "mSentCommand.Response == null");
                    }

                    Debug.GetInstance().Log(1, "mSentCommand = null");
                    this.mSetItemCommand = null;
                }
            }

            Debug.GetInstance().Log(1, "end");
            return result;
        }

        /// <summary>
        /// Maps a USB service and process pair to a device ID. It returns -2 when none matches. The
        /// pump pair is always device 0, and the system entry has ID -1.
        /// </summary>
        private int GetDeviceID(int sid, int pid)
        {
            // -2 is the not-found marker, because -1 belongs to the system entry.
            int result = -2;

            try
            {
                // Info from USB-IO2 ICD:
                // USB-IO service ID SID     USB-IO process ID PID
                // 0 USB-IO                     0               USB-IO service
                //                              n               USB-IO process n corresponding to the device index n
                // 8 IC USB                     0               Flash programming
                //                              1               IC USB process
                // 9 IC Pump                    2               Pump process
                //10 IC Pump gradient           1               Pump gradient process

                if ((sid == PumpServiceID) && (pid == PumpProcessID))
                {
                    // Checked before the list, so the pump pair resolves even when no entry has
                    // those IDs.
                    result = 0;
                }
                else
                {
                    lock (this.lockUsbDevicesArray)
                    {
                        if (this.mUsbDevicesArray != null)
                        {
                            foreach (var item in this.mUsbDevicesArray)
                            {
                                var info = (UsbDevice)item;
                                if (info != null)
                                {
                                    // The first match wins, and each USB entry is checked before
                                    // its own burets.
                                    if ((info.ServiceID == sid) && (info.ProcessID == pid))
                                    {
                                        result = info.DeviceID;
                                        break;
                                    }

                                    if (info.BuretList?.Count > 0)
                                    {
                                        // Check if item can found is one of burets
                                        foreach (var buret in info.BuretList)
                                        {
                                            if ((buret.ServiceID == sid) && (buret.ProcessID == pid))
                                            {
                                                result = buret.DeviceID;
                                                // Leaves only the buret loop. The outer loop
                                                // continues, and a later match can overwrite result.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (result == -1)
                        {
                            Debug.GetInstance().LogFormat(1, "DeviceID from [SID = {0}] and [PID = {1}] not found.",
                                                          sid, pid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Reads the cached item value as text. An entry stored with Index -1 matches any requested
        /// index. A missing item gives an empty string, which IsConditionCompleted treats as met.
        /// </summary>
        private string GetItemValue(int deviceID, int index, int itemID, int serviceID)
        {
            string result = string.Empty;
            try
            {
                lock (this.lockItemStateArray)
                {
                    if (this.itemStateArray != null)
                    {
                        foreach (var item in this.itemStateArray)
                        {
                            var info = (ItemStatus)item;
                            if (info != null)
                            {
                                // A request for index -1 only matches entries stored with -1,
                                // because the stored index decides which test is used.
                                var getblock = (info.Index == -1)
                                                   ? (info.ItemID == itemID) && (info.DeviceID == deviceID) && (info.ServiceID == serviceID)
                                                   : (info.ItemID == itemID) && (info.Index == index) && (info.DeviceID == deviceID) && (info.ServiceID == serviceID);

                                if (getblock)
                                {
                                    if (info.ItemValue != null)
                                    {
                                        result = info.ItemValue.ToString();
                                    }
                                    // The first match wins even when its value is null. A null
                                    // value gives an empty result.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            // Empty covers both a missing entry and an entry with a null value. Both are logged at
            // level 2.
            if (string.IsNullOrEmpty(result))
            {
                Debug.GetInstance().Log(2, string.Format("[deviceID = {0}] -  [index = {1}] - [itemID = {2}] not found", deviceID, index, itemID));
            }

            return result;
        }

        /// <summary>
        /// Creates every buffer once. Each is created only when null, so calling this again keeps
        /// existing contents.
        /// </summary>
        private void InitializeBuffers()
        {
            try
            {
                #region Usb device array

                // Runs in the constructor, before any thread exists.
                if (this.mUsbDevicesArray == null)
                {
                    lock (this.lockUsbDevicesArray)
                    {
                        this.mUsbDevicesArray = new ArrayList();
                    }
                    ArrayList.Synchronized(this.mUsbDevicesArray);
                }

                #endregion

                #region Command Array

                if (this.commandArray == null)
                {
                    lock (this.lockCommandArray)
                    {
                        this.commandArray = new ArrayList();
                    }

                    ArrayList.Synchronized(this.commandArray);
                }

                #endregion

                #region Channel data buffers

                if (this.channelDataBuffers == null)
                {
                    this.channelDataBuffers = new List<ChannelDataBuffer>();
                    // Six channel buffers per index 0..3, all for device 0. Data for any other
                    // device or index finds no buffer and is dropped.
                    for (var i = 0; i < 4; i++)
                    {
                        var buf = new ChannelDataBuffer
                        {
                            DeviceID = 0,
                            Index = i,
                            MeasurementType = MeasurementType.Conductivity
                        };
                        this.channelDataBuffers.Add(buf);

                        buf = new ChannelDataBuffer
                        {
                            DeviceID = 0,
                            Index = i,
                            MeasurementType = MeasurementType.Conductance
                        };
                        this.channelDataBuffers.Add(buf);

                        buf = new ChannelDataBuffer
                        {
                            DeviceID = 0,
                            Index = i,
                            MeasurementType = MeasurementType.Charge
                        };
                        this.channelDataBuffers.Add(buf);

                        buf = new ChannelDataBuffer
                        {
                            DeviceID = 0,
                            Index = i,
                            MeasurementType = MeasurementType.Current
                        };
                        this.channelDataBuffers.Add(buf);

                        buf = new ChannelDataBuffer
                        {
                            DeviceID = 0,
                            Index = i,
                            MeasurementType = MeasurementType.OpticalCurrent
                        };
                        this.channelDataBuffers.Add(buf);

                        buf = new ChannelDataBuffer
                        {
                            DeviceID = 0,
                            Index = i,
                            MeasurementType = MeasurementType.Temperature
                        };
                        this.channelDataBuffers.Add(buf);
                    }

                    ArrayList.Synchronized(this.channelDataBuffers);
                }

                #endregion

                #region Device State Array

                if (this.deviceStateArray == null)
                {
                    lock (this.lockDeviceStateArray)
                    {
                        this.deviceStateArray = new ArrayList();
                    }
                    ArrayList.Synchronized(this.deviceStateArray);
                }

                #endregion

                #region Device Item State Array

                if (this.deviceItemStateArray == null)
                {
                    lock (this.lockDeviceItemStateArray)
                    {
                        this.deviceItemStateArray = new ArrayList();
                    }
                    ArrayList.Synchronized(this.deviceItemStateArray);
                }

                #endregion

                #region Item State Array

                if (this.itemStateArray == null)
                {
                    lock (this.lockItemStateArray)
                    {
                        this.itemStateArray = new ArrayList();
                    }
                    ArrayList.Synchronized(this.itemStateArray);
                }

                #endregion

                #region Packet Buffer Array

                if (this.mPacketArray == null)
                {
                    lock (this.lockPacketArray)
                    {
                        this.mPacketArray = new ArrayList();
                    }

                    ArrayList.Synchronized(this.mPacketArray);
                }

                #endregion
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Records, when a scan-lines packet is queued, the line pattern to wait for (from its
        /// first post-condition) and the current input state as the baseline.
        /// </summary>
        private void InitializeRemoteScanLinesData(Packet packet)
        {
            try
            {
                lock (this.lockRemoteScanLinesData)
                {
                    // A packet without post-conditions records nothing, so an earlier pattern for
                    // that index stays in place.
                    if ((packet.PostConditions != null) && (packet.PostConditions.Count > 0))
                    {
                        if (this.remoteBoxScanLinesDictionary != null)
                        {
                            if (this.remoteBoxScanLinesDictionary.ContainsKey(packet.Index))
                            {
                                // Equal is reset so that a match from the previous packet does not
                                // carry over.
                                this.remoteBoxScanLinesDictionary[packet.Index].Equal = false;
                                // The latest reported lines become the baseline that the new
                                // pattern is compared with.
                                this.remoteBoxScanLinesDictionary[packet.Index].CurrentValue = this.remoteBoxScanLinesDictionary[packet.Index].LatestValue;
                                this.remoteBoxScanLinesDictionary[packet.Index].ScanValue = packet.PostConditions[0].DesiredValue;
                            }
                            else
                            {
                                var data = new RemoteBoxScanLinesData { Equal = false };
                                // A new entry has LatestValue -1, so its baseline is -1 until the
                                // first scan-line report.
                                data.CurrentValue = data.LatestValue;
                                data.ScanValue = packet.PostConditions[0].DesiredValue;
                                this.remoteBoxScanLinesDictionary.Add(packet.Index, data);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Rebuilds the device list. The system device comes first, then the opened IC module (or
        /// the opened device in the system's place), then its burets and remote boxes.
        /// </summary>
        private bool InitializeUsbDevices(string serialNumber)
        {
            bool result = false;
            try
            {
                var convertedSerialNumber = string.Empty;
                // The serial number is passed on as 8 hex digits. For example, 255 becomes
                // "000000FF". Non-numeric input sends an empty serial number.
                if (int.TryParse(serialNumber, out int number))
                {
                    convertedSerialNumber = number.ToString("X8");
                }

                var message = "Open Device [" + convertedSerialNumber + "(" + serialNumber + ")]";
                Debug.GetInstance().Log(1, message);

                // When MainComm could not be built nothing is opened, and result stays false.
                if ((this.mainComm != null) && (this.mUsbDevicesArray != null))
                {
                    // The first device will be the system device.
                    this.mUsbDevicesArray.Clear();
                    // The list was just cleared, so Count - 1 gives -1, the ID that GetDeviceID
                    // returns for the system pair.
                    UsbDevice systemUsbDevice = new UsbDevice
                    {
                        DeviceID = this.mUsbDevicesArray.Count - 1,
                        DeviceType = UsbDevice.DEVICE_TYPE.SYSTEM,
                        ProcessID = SystemProcessID,
                        ServiceID = SystemServiceID,
                        Index = 0,
                        Type = "SYSTEM"
                    };
                    // The system entry is added before the open, so CreateUsbDevices can either
                    // append after it or replace it.
                    this.mUsbDevicesArray.Add(systemUsbDevice);

                    // Open device to get device id.
                    UsbDevice usbDevice = new UsbDevice();
                    List<Buret> burets = new List<Buret>();
                    List<RemoteBox> remoteBoxes = new List<RemoteBox>();
                    // Both texts are reset, so HasIC and the detector checks reflect only this
                    // open.
                    this.mSystemConfiguration = string.Empty;
                    this.instrumentConfiguration = string.Empty;
                    // OpenDevice fills the device, its burets, its remote boxes and both
                    // configuration texts through ref.
                    result = this.mainComm.OpenDevice(convertedSerialNumber, ref usbDevice, ref burets, ref remoteBoxes, ref this.mSystemConfiguration, ref this.instrumentConfiguration);
                    if (result)
                    {
                        // The second device will be the IC module.
                        if (HasIC)
                        {
                            // With only the system entry present, this gives the IC module ID 0.
                            usbDevice.DeviceID = this.mUsbDevicesArray.Count - 1;
                            usbDevice.DeviceType = UsbDevice.DEVICE_TYPE.IC;
                            usbDevice.ProcessID = ICProcessID;
                            usbDevice.ServiceID = ICServiceID;
                            // Index 1 is what SendCommand reads when a command for this device
                            // leaves Index at -1.
                            usbDevice.Index = 1;
                            // true appends the IC module after the system entry.
                            CreateUsbDevices(usbDevice, burets, remoteBoxes, true); // Add to array
                        }
                        else
                        {
                            // Without an IC module the opened device takes the system entry's
                            // place, with whatever IDs it came back with. None are assigned here.
                            systemUsbDevice = usbDevice;
                            // false replaces the last entry, which at this point is the system
                            // entry.
                            CreateUsbDevices(systemUsbDevice, burets, remoteBoxes, false); // Set into array
                        }
                    }
                    else
                    {
                        // Report device is not opened
                        if ((this.mUsbDevicesArray != null) && (this.mUsbDevicesArray.Count > 0))
                        {
                            // A failed open leaves the device list empty, so every device lookup
                            // then fails.
                            this.mUsbDevicesArray.Clear();
                        }

                        message = "Can't connect to any USB devices";
                        Debug.GetInstance().LogError(1, message);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// An empty current value, meaning nothing cached yet, counts as met. The only exception is
        /// scan lines, which must match the pattern.
        /// </summary>
        private bool IsConditionCompleted(CommonDecl.Condition conditionValue, string currentValue)
        {
            bool result = false;

            try
            {
                if (string.IsNullOrEmpty(currentValue) && (conditionValue.ItemID != RemoteBoxScanLinesItemID))
                {
                    // For example, a condition on an item that has never been reported passes at
                    // once.
                    result = true;
                }
                else
                {
                    if (conditionValue.ItemID == RemoteBoxScanLinesItemID)
                    {
                        // reset is true here, so a match clears the pattern. The next check with
                        // the same pattern then fails.
                        result = IsRemoteScanLinesDataEqual(conditionValue.Index, true);
                    }
                    else
                    {
                        // Value types not listed leave the condition unmet.
                        switch (conditionValue.ValueType)
                        {
                            case CommonDecl.Valuetype.Integer:
                                // Both texts must parse. If either does not, the condition stays
                                // unmet and can only end by timeout.
                                if (int.TryParse(conditionValue.DesiredValue, out int condition) && int.TryParse(currentValue, out int current))
                                {
                                    result = CheckValues(conditionValue.CompareOperator, condition, current);
                                }

                                break;
                            case CommonDecl.Valuetype.Float:
                                if (float.TryParse(Misc.ReplaceDecimalPoint(conditionValue.DesiredValue), out float conditionFloat) && float.TryParse(Misc.ReplaceDecimalPoint(currentValue), out float currentFloat))
                                {
                                    result = CheckValues(conditionValue.CompareOperator, conditionFloat, currentFloat);
                                }
                                break;
                            case CommonDecl.Valuetype.String:
                                if (conditionValue.CompareOperator == CommonDecl.CompareOperator.Equal)
                                {
                                    // Any operator other than Equal is treated as not-equal for
                                    // strings.
                                    result = conditionValue.DesiredValue.Equals(currentValue);
                                }
                                else
                                {
                                    result = !conditionValue.DesiredValue.Equals(currentValue);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Asks GetDevicePropertyValue for DeviceType, so it takes lockUsbDevicesArray.
        /// CorrectStateValue calls it while holding lockPacketArray.
        /// </summary>
        private bool IsDeviceTypeBuret(int sid, int device)
        {
            bool result = false;

            try
            {
                // Services 8 and 0 are the IC module and the system, so they are never burets.
                if ((sid != 8) && (sid != 0))
                {
                    // A device that is not found leaves value empty, so the comparison below is
                    // false.
                    if (GetDevicePropertyValue(device, "DeviceType", out object value) == ReturnState.Ok)
                    {
                        if (value != null)
                        {
                            // Compared as enum name text, because the property value comes back as
                            // a string.
                            result = value.ToString() == UsbDevice.DEVICE_TYPE.BURET.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Compares the stored input state with the pattern character by character. '*' matches
        /// anything. A pattern whose length differs from 8 is not compared and counts as equal.
        /// </summary>
        private bool IsRemoteScanLinesDataEqual(int index, bool reset)
        {
            var result = false;

            try
            {
                lock (this.lockRemoteScanLinesData)
                {
                    if ((this.remoteBoxScanLinesDictionary != null) && this.remoteBoxScanLinesDictionary.ContainsKey(index))
                    {
                        // A missing entry or an empty pattern returns false, so a pattern cleared
                        // after a match no longer matches.
                        if ((this.remoteBoxScanLinesDictionary[index] != null) && !string.IsNullOrEmpty(this.remoteBoxScanLinesDictionary[index].ScanValue))
                        {
                            // Starts true, so only a differing character can make it false.
                            result = true;
                            char[] scanValue = this.remoteBoxScanLinesDictionary[index].ScanValue.ToCharArray();
                            char[] currentValue = GetInputSignals(this.remoteBoxScanLinesDictionary[index].CurrentValue).ToCharArray();
                            if (scanValue.Length == currentValue.Length)
                            {
                                for (var count = 0; count < scanValue.Length; count++)
                                {
                                    if (scanValue[count].ToString(System.Globalization.CultureInfo.InvariantCulture) == "*")
                                    {
                                        continue;
                                    }

                                    if (scanValue[count] != currentValue[count])
                                    {
                                        result = false;
                                        break;
                                    }
                                }
                            }

                            // Equal is written on every check, whether it matched or not.
                            this.remoteBoxScanLinesDictionary[index].Equal = result;
                            // Clearing the pattern after a match stops it from matching again
                            // until a new packet sets one.
                            if (result & reset)
                            {
                                this.remoteBoxScanLinesDictionary[index].ScanValue = string.Empty;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Kill the thread and wait until the resources have been clean up or thread has been ended.
        /// </summary>
        private void KillThreads()
        {
            try
            {
                // Set before joining, so both loops leave at their next check. Only the worker
                // thread is joined here.
                ShouldStop = true;

                if (this.mWorkingThread != null)
                {
                    if (this.mWorkingThread.IsAlive)
                    {
                        Debug.GetInstance().Log(1, " -  mCollectStatus.Join(5000)");
                        // Waits up to 5 s for the loop to notice ShouldStop before aborting it.
                        this.mWorkingThread.Join(5000);
                        if (this.mWorkingThread.IsAlive)
                        {
                            Debug.GetInstance().Log(1, " -  mCollectStatus.Abort()");
                            // Only reached when the loop did not end within 5 s.
                            this.mWorkingThread.Abort();
                        }
                        else
                        {
                            Debug.GetInstance().Log(1, " - mCollectStatus.Join()");
                            // The thread has already ended, so this Join returns at once.
                            this.mWorkingThread.Join();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        private void OnConnectionChanged(ConnectionEventArgs info)
        {
            // Passes MainComm's connection change on to ConnectionChanged subscribers without
            // handling it here.
            RaiseConnectionChanged(info);
        }

        /// <summary>
        /// Item reports are parsed fully. SYSTEM_INFO_STATE is then parsed once more, so the state
        /// can be acknowledged and corrected.
        /// </summary>
        private void OnItemStatusChanged(int sid, int pid, int type, int nid, int index, string value, string originValue)
        {
            try
            {
                // For devices 0 and above, ParseItemValue can already reach ParseSystemState
                // through ParseTraceItemValue, so the state may be queued twice. The system device
                // -1 gets it only from here.
                ParseItemValue(sid, pid, type, nid, index, value, originValue);
                if (nid == (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_STATE)
                {
                    var deviceID = GetDeviceID(sid, pid);
                    if (deviceID > -2)
                    {
                        ParseSystemState(deviceID, nid, sid, value);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        private void OnQueryStatusChanged(string value)
        {
            try
            {
                // Every query reply is logged as received.
                Debug.GetInstance().Log(1, value);
                // A "name=value" reply is a query answer, and the text after the first '=' is
                // used. Text without '=' is taken as a memory read.
                var result = value.Split(Convert.ToChar("="));
                if (result.Length > 1)
                {
                    // Only the part between the first and second '=' is used. For example,
                    // "STATE=2" gives "2" and "a=b=c" gives "b".
                    var state = result[1];
                    ParseQueryValue(state);
                }
                else
                {

                    // The whole text becomes the value.
                    ParseGetMemoryValue(value);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// For a known device, a non-zero state is an error. For an unknown service and process
        /// pair, the number is taken as the acknowledgement of the waiting command.
        /// </summary>
        private void OnStatusChanged(int sid, int pid, int state)
        {
            try
            {
                // A known device means the service and process pair is in the device list or is
                // the pump pair.
                int deviceID = GetDeviceID(sid, pid);
                if (deviceID > -2)
                {
                    // A zero state from a known device does nothing. It is neither stored nor used
                    // as an acknowledgement.
                    if (state != 0)
                    {
                        StoreDeviceState(deviceID, (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_STATE, sid, DeviceState.ERROR);
                        // Index 0 is passed, so for device 0 the code goes into slot 0 of the
                        // general buffer.
                        ReportError(sid, deviceID, 0, state.ToString());
                    }
                }
                else
                {
                    // Acknowledges the waiting head commands of both buffers, with no device
                    // check.
                    ParseStateValue(state);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        private void OnTraceItemStatusChanged(int sid, int pid, int type, int nid, int index, string value,
                                              string originValue)
        {
            try
            {
                // Unknown devices (-2) are ignored. Trace items skip the GET matching that
                // ParseItemValue does.
                var deviceID = GetDeviceID(sid, pid);
                if (deviceID > -2)
                {
                    // The cache is updated first, so conditions see the value whether or not it is
                    // queued as a property.
                    UpdateItemStatus(deviceID, index, nid, sid, value, type);
                    // Trace values are routed even when they answer a pending GET, because
                    // ParseTraceItem is not consulted here.
                    ParseTraceItemValue(deviceID, nid, sid, index, value, type);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Maps the CO2 suppressor status to a DeviceState and stores it. ERROR also records a
        /// module error.
        /// </summary>
        private void ParseCO2SuppressorState(int deviceID, int index, int nid, string value)
        {
            try
            {
                string valueInfo;
                DeviceState state;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        // BUSY
                        case (int)CO2SuppressorCommon.CO2_STATUS.BUSY:
                            valueInfo = CO2SuppressorCommon.CO2_STATUS.BUSY.ToString();
                            state = DeviceState.BUSY;
                            break;
                        // ERROR
                        case (int)CO2SuppressorCommon.CO2_STATUS.ERROR:
                            valueInfo = CO2SuppressorCommon.CO2_STATUS.ERROR.ToString();
                            state = DeviceState.MODULE_ERROR;
                            AddErrorToModuleErrorBuffer(deviceID, index,
                                                        CommonDecl.GetDevicePropertyID(nid));
                            break;
                        // NOTAVAILABLE
                        case (int)CO2SuppressorCommon.CO2_STATUS.NOTAVAILABLE:
                            valueInfo = CO2SuppressorCommon.CO2_STATUS.NOTAVAILABLE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                        // READY
                        case (int)CO2SuppressorCommon.CO2_STATUS.READY:
                            valueInfo = CO2SuppressorCommon.CO2_STATUS.READY.ToString();
                            state = DeviceState.IDLE;
                            break;
                        default:
                            valueInfo = CO2SuppressorCommon.CO2_STATUS.NOTAVAILABLE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                    }
                }
                else
                {
                    valueInfo = "Can not parse CO2 state respone";
                    state = DeviceState.ERROR;
                }

                Debug.GetInstance().Log(1, valueInfo);
                // Stored under ICServiceID whatever service reported it, as in the other module
                // parsers.
                StoreDeviceState(deviceID, nid, ICServiceID, state);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Column heater version of the same mapping. I2CERROR is its module error.
        /// </summary>
        private void ParseColumnHeaterState(int deviceID, int index, int nid, string value)
        {
            try
            {
                string valueInfo;
                DeviceState state;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        // BUSY
                        case (int)ColumnHeaterCommon.COLUMNHEATER_STATUS.BUSY:
                            valueInfo = ColumnHeaterCommon.COLUMNHEATER_STATUS.BUSY.ToString();
                            state = DeviceState.BUSY;
                            break;
                        // I2CERROR
                        case (int)ColumnHeaterCommon.COLUMNHEATER_STATUS.I2CERROR:
                            valueInfo = ColumnHeaterCommon.COLUMNHEATER_STATUS.I2CERROR.ToString();
                            state = DeviceState.MODULE_ERROR;
                            AddErrorToModuleErrorBuffer(deviceID, index,
                                                        CommonDecl.GetDevicePropertyID(nid));
                            break;
                        // READY
                        case (int)ColumnHeaterCommon.COLUMNHEATER_STATUS.READY:
                            valueInfo = ColumnHeaterCommon.COLUMNHEATER_STATUS.READY.ToString();
                            state = DeviceState.IDLE;
                            break;
                        default:
                            valueInfo = CO2SuppressorCommon.CO2_STATUS.NOTAVAILABLE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                    }
                }
                else
                {
                    valueInfo = "Can not parse column heater state respone";
                    state = DeviceState.ERROR;
                }

                Debug.GetInstance().Log(1, valueInfo);
                StoreDeviceState(deviceID, nid, ICServiceID, state);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Degasser version of the same mapping.
        /// </summary>
        private void ParseDegasserState(int deviceID, int index, int nid, string value)
        {
            try
            {
                string valueInfo;
                DeviceState state;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        // BUSY
                        case (int)DegasserCommon.DEGASSER_STATUS.BUSY:
                            valueInfo = DegasserCommon.DEGASSER_STATUS.BUSY.ToString();
                            state = DeviceState.BUSY;
                            break;
                        // ERROR
                        case (int)DegasserCommon.DEGASSER_STATUS.ERROR:
                            valueInfo = DegasserCommon.DEGASSER_STATUS.ERROR.ToString();
                            state = DeviceState.MODULE_ERROR;
                            AddErrorToModuleErrorBuffer(deviceID, index,
                                                        CommonDecl.GetDevicePropertyID(nid));
                            break;
                        // NOTAVAILABLE
                        case (int)DegasserCommon.DEGASSER_STATUS.NOTAVAILABLE:
                            valueInfo = DegasserCommon.DEGASSER_STATUS.NOTAVAILABLE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                        // READY
                        case (int)DegasserCommon.DEGASSER_STATUS.READY:
                            valueInfo = DegasserCommon.DEGASSER_STATUS.READY.ToString();
                            state = DeviceState.IDLE;
                            break;
                        default:
                            valueInfo = CO2SuppressorCommon.CO2_STATUS.NOTAVAILABLE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                    }
                }
                else
                {
                    valueInfo = "Can not parse degasser state respone";
                    state = DeviceState.ERROR;
                }

                Debug.GetInstance().Log(1, valueInfo);
                StoreDeviceState(deviceID, nid, ICServiceID, state);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        /// <summary>
        /// Only detector errors 1 to 8 are recorded. 0 and other values are ignored.
        /// </summary>
        private void ParseDetectorErrorValue(int deviceID, int index, int nid, string value)
        {
            try
            {
                Debug.GetInstance().LogFormat(1, "deviceID: {0}, index: {1}, nid: {2}, value: {3}", deviceID, index, nid,
                                              value);
                // Parsed with the invariant culture, unlike the state parsers.
                if (int.TryParse(value, System.Globalization.NumberStyles.Integer,
                                 System.Globalization.CultureInfo.InvariantCulture, out int result))
                {
                    // Errors from the detector are from 1 to 8
                    if ((result > 0) && (result < 9))
                    {
                        AddErrorToModuleErrorBuffer(deviceID, index,
                                                    CommonDecl.GetDevicePropertyID(nid));
                        StoreDeviceState(deviceID, nid, ICServiceID, DeviceState.MODULE_ERROR);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// There is no module-error case here. ERROR maps to ERROR, and nothing is added to the
        /// module error list.
        /// </summary>
        private void ParseDetectorState(int deviceID, int nid, string value)
        {
            try
            {
                string valueInfo;
                DeviceState state;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        // NOTAVAILABLE
                        case (int)DetectorCommon.DETECTOR_INFO_STATE2.NOTAVAILABLE:
                            valueInfo = DetectorCommon.DETECTOR_INFO_STATE2.NOTAVAILABLE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                        // POWERUP
                        case (int)DetectorCommon.DETECTOR_INFO_STATE2.POWERUP:
                            valueInfo = DetectorCommon.DETECTOR_INFO_STATE2.POWERUP.ToString();
                            state = DeviceState.BUSY;
                            break;
                        // READY
                        case (int)DetectorCommon.DETECTOR_INFO_STATE2.READY:
                            valueInfo = DetectorCommon.DETECTOR_INFO_STATE2.READY.ToString();
                            state = DeviceState.IDLE;
                            break;
                        // BUSY
                        case (int)DetectorCommon.DETECTOR_INFO_STATE2.BUSY:
                            valueInfo = DetectorCommon.DETECTOR_INFO_STATE2.BUSY.ToString();
                            state = DeviceState.BUSY;
                            break;
                        // DOWNLOAD
                        case (int)DetectorCommon.DETECTOR_INFO_STATE2.DOWNLOAD:
                            valueInfo = DetectorCommon.DETECTOR_INFO_STATE2.DOWNLOAD.ToString();
                            state = DeviceState.BUSY;
                            break;
                        // ERROR
                        case (int)DetectorCommon.DETECTOR_INFO_STATE2.ERROR:
                            valueInfo = DetectorCommon.DETECTOR_INFO_STATE2.ERROR.ToString();
                            state = DeviceState.ERROR;
                            break;
                        // IGNORE
                        case (int)DetectorCommon.DETECTOR_INFO_STATE2.IGNORE:
                            valueInfo = DetectorCommon.DETECTOR_INFO_STATE2.IGNORE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                        default:
                            valueInfo = DetectorCommon.DETECTOR_INFO_STATE2.NOTAVAILABLE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                    }

                    Debug.GetInstance().Log(1, valueInfo);
                }
                else
                {
                    valueInfo = "Can not parse detector state respone";
                    Debug.GetInstance().Log(1, valueInfo);
                    state = DeviceState.ERROR;
                }

                StoreDeviceState(deviceID, nid, ICServiceID, state);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Hands a memory reply to the head of the command buffer and to the head packet's first
        /// command, without checking device or node.
        /// </summary>
        private void ParseGetMemoryValue(string value)
        {
            try
            {
                Debug.GetInstance().LogFormat(1, "[DeviceState = {0}]", value);
                lock (this.lockCommandArray)
                {
                    if ((this.commandArray != null) && (this.commandArray.Count > 0))
                    {
                        // Only the head command is looked at. Commands further back are never
                        // completed here.
                        Command command = (Command)this.commandArray[0];
                        if (command.State == Command.COMMAND_STATE.WAITING_FOR_RESPONSE)
                        {
                            Debug.GetInstance()
                                 .Log(1, "ParseQueryValue [command.State = Command.COMMAND_STATE.WAITING_FOR_RESPONSE]");
                            command.Response = value;
                            // The state is set before ParseItemValue runs, so that call caches and
                            // routes the value but does not complete this command again.
                            command.State = Command.COMMAND_STATE.RESPONSE_RECEIVED;
                            // 0x2400 is the item type reported for memory reads, passed on to
                            // ParseItemValue with the value as its own origin.
                            this.ParseItemValue(command.SID, command.PID, 0x2400, command.NID, command.Index, value, value);
                        }
                    }
                }

                lock (this.lockPacketArray)
                {
                    if ((this.mPacketArray != null) && (this.mPacketArray.Count > 0))
                    {
                        var packet = (Packet)this.mPacketArray[0];
                        if ((packet.Commands != null) && (packet.Commands.Count > 0))
                        {
                            var command = packet.Commands[0];
                            // The packet's head command gets the same text, so one reply can
                            // complete a command in each buffer.
                            if (command.State == Command.COMMAND_STATE.WAITING_FOR_RESPONSE)
                            {
                                Debug.GetInstance().Log(1,
                                                        "ParseQueryValue [command.State = Command.COMMAND_STATE.WAITING_FOR_RESPONSE]");
                                command.Response = value;
                                command.State = Command.COMMAND_STATE.RESPONSE_RECEIVED;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Only ERROR is mapped. Every other parsed value stores UNDEFINED.
        /// </summary>
        private void ParseInjectorState(int deviceID, int index, int nid, string value)
        {
            try
            {
                string state;
                DeviceState deviceState = DeviceState.UNDEFINED;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        // ERROR
                        case (int)ICid.IC_INJECTOR_INFO_STATE.ERROR:
                            state = ICid.IC_INJECTOR_INFO_STATE.ERROR.ToString();
                            Debug.GetInstance().LogError(1, state);
                            deviceState = DeviceState.MODULE_ERROR;
                            AddErrorToModuleErrorBuffer(deviceID, index,
                                                        CommonDecl.GetDevicePropertyID(nid));
                            break;
                    }
                }
                else
                {
                    state = "Can not parse injector state respone";
                    Debug.GetInstance().LogError(1, state);
                    deviceState = DeviceState.ERROR;
                }

                // Stored on every call, so any value other than ERROR queues UNDEFINED for the
                // injector.
                StoreDeviceState(deviceID, nid, ICServiceID, deviceState);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Stores the value, buffers trace data unless it answers a pending GET, and completes a
        /// head command that waits on this device and node.
        /// </summary>
        private void ParseItemValue(int sid, int pid, int type, int nid, int index, string sValue, string sOriginValue)
        {
            try
            {
                // -2 means an unknown pair. Such a report is only logged; it is neither cached nor
                // used to complete a command.
                int deviceID = GetDeviceID(sid, pid);
                Debug.GetInstance().LogFormat(1, "ParseItemValue [SID = {0}] - [PID = {1}] - [DeviceID= {2}] - [TYPE = {3}] - [NID = {4}] - [INDEX = {5}] - [VALUE = {6}] - [ORIGIN_VALUE = {7}]", sid, pid, deviceID, type, nid, index, sValue, sOriginValue);
                if (deviceID > -2)
                {
                    UpdateItemStatus(deviceID, index, nid, sid, sValue, type);

                    // The system device (-1) is cached and can complete commands, but its values
                    // are not parsed as trace data.
                    if (deviceID > -1)
                    {
                        // Buffer the state of the device.
                        if (ParseTraceItem(deviceID, nid))
                        {
                            // A value that answers a pending GET is not routed, so it is neither
                            // buffered as a sample nor queued as a property.
                            ParseTraceItemValue(deviceID, nid, sid, index, sValue, type);
                        }
                    }

                    lock (this.lockCommandArray)
                    {
                        if ((this.commandArray != null) && (this.commandArray.Count > 0))
                        {
                            Command command = (Command)this.commandArray[0];
                            if (command.State == Command.COMMAND_STATE.WAITING_FOR_RESPONSE)
                            {
                                // Device and node must match. The index is not compared.
                                if ((command.DeviceID == deviceID) && (command.NID == nid))
                                {
                                    Debug.GetInstance()
                                         .Log(1,
                                              "ParseItemValue [command.State = Command.COMMAND_STATE.WAITING_FOR_RESPONSE]");
                                    command.OriginValue = sOriginValue;
                                    command.Response = sValue;
                                    command.State = Command.COMMAND_STATE.RESPONSE_RECEIVED;
                                    if (command.NID == RemoteBoxScanLinesItemID)
                                    {
                                        // A GET on the scan-lines item also updates the remote-box
                                        // lines from its answer.
                                        UpdateRemoteScanLinesData(index, sValue);
                                    }
                                }
                            }
                        }
                    }

                    // The head command of the head packet is completed separately from the command
                    // buffer. One report can complete both.
                    lock (this.lockPacketArray)
                    {
                        if ((this.mPacketArray != null) && (this.mPacketArray.Count > 0))
                        {
                            var packet = (Packet)this.mPacketArray[0];
                            if ((packet.Commands != null) && (packet.Commands.Count > 0))
                            {
                                var command = packet.Commands[0];
                                if (command.State == Command.COMMAND_STATE.WAITING_FOR_RESPONSE)
                                {
                                    // Device and node must match here too, and the index is not
                                    // compared.
                                    if ((command.DeviceID == deviceID) && (command.NID == nid))
                                    {
                                        Debug.GetInstance()
                                             .Log(1,
                                                  "ParseItemValue [command.State = Command.COMMAND_STATE.WAITING_FOR_RESPONSE]");
                                        command.OriginValue = sOriginValue;
                                        command.Response = sValue;
                                        command.State = Command.COMMAND_STATE.RESPONSE_RECEIVED;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Only LEAK is mapped. Every other parsed value stores UNDEFINED.
        /// </summary>
        private void ParseLeakDetectorState(int deviceID, int index, int nid, string value)
        {
            try
            {
                string state;
                DeviceState deviceState = DeviceState.UNDEFINED;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        // LEAK
                        case (int)ICid.IC_LEAKDETECTOR_STATE.LEAK:
                            state = ICid.IC_LEAKDETECTOR_STATE.LEAK.ToString();
                            Debug.GetInstance().Log(1, state);
                            deviceState = DeviceState.MODULE_ERROR;
                            AddErrorToModuleErrorBuffer(deviceID, index,
                                                        CommonDecl.GetDevicePropertyID(nid));
                            break;
                    }
                }
                else
                {
                    state = "Can not parse injector state response. value=" + value;
                    Debug.GetInstance().LogError(1, state);
                    deviceState = DeviceState.ERROR;
                }

                StoreDeviceState(deviceID, nid, ICServiceID, deviceState);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        private void ParsePerPumpState(int deviceID, int index, int nid, string value)
        {
            try
            {
                string valueInfo;
                DeviceState state;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        // ERROR
                        case (int)PeristalticPumpCommon.PERISTALTICPUMP_STATUS.ERROR:
                            valueInfo = PeristalticPumpCommon.PERISTALTICPUMP_STATUS.ERROR.ToString();
                            state = DeviceState.MODULE_ERROR;
                            AddErrorToModuleErrorBuffer(deviceID, index,
                                                        CommonDecl.GetDevicePropertyID(nid));
                            break;
                        // NOTAVAILABLE
                        case (int)PeristalticPumpCommon.PERISTALTICPUMP_STATUS.NOTAVAILABLE:
                            valueInfo = PeristalticPumpCommon.PERISTALTICPUMP_STATUS.NOTAVAILABLE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                        // START
                        case (int)PeristalticPumpCommon.PERISTALTICPUMP_STATUS.START:
                            valueInfo = PeristalticPumpCommon.PERISTALTICPUMP_STATUS.START.ToString();
                            state = DeviceState.BUSY;
                            break;
                        // STOP
                        case (int)PeristalticPumpCommon.PERISTALTICPUMP_STATUS.STOP:
                            valueInfo = PeristalticPumpCommon.PERISTALTICPUMP_STATUS.STOP.ToString();
                            state = DeviceState.IDLE;
                            break;
                        default:
                            valueInfo = DegasserCommon.DEGASSER_STATUS.NOTAVAILABLE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                    }
                }
                else
                {
                    valueInfo = "Can not parse per pump state respone";
                    state = DeviceState.ERROR;
                }

                Debug.GetInstance().Log(1, valueInfo);
                StoreDeviceState(deviceID, nid, ICServiceID, state);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Only I2CERROR is mapped. Every parsed value is also logged as an error, even when empty.
        /// </summary>
        private void ParsePowerSupplyState(int deviceID, int index, int nid, string value)
        {
            try
            {
                string state = string.Empty;
                DeviceState deviceState = DeviceState.UNDEFINED;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        //I2CERROR
                        case (int)ICid.IC_POWERSUPPLY_INFO_STATE.I2CERROR:
                            state = ICid.IC_POWERSUPPLY_INFO_STATE.I2CERROR.ToString();
                            deviceState = DeviceState.MODULE_ERROR;
                            AddErrorToModuleErrorBuffer(deviceID, index,
                                                        CommonDecl.GetDevicePropertyID(nid));
                            break;
                    }
                }
                else
                {
                    state = "Can not parse power supply state respone";
                    deviceState = DeviceState.ERROR;
                }

                Debug.GetInstance().LogError(1, state);
                StoreDeviceState(deviceID, nid, ICServiceID, deviceState);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Only READY and RAMP are known. Every other number stores UNDEFINED.
        /// </summary>
        private void ParsePumpGradientState(int deviceID, int nid, string value)
        {
            try
            {
                string state;
                DeviceState deviceState;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        // READY
                        case (int)BuretCommon.ICPumpGradientState.READY:
                            state = BuretCommon.ICPumpGradientState.READY.ToString();
                            deviceState = DeviceState.IDLE;
                            break;
                        // RAMP
                        case (int)BuretCommon.ICPumpGradientState.RAMP:
                            state = BuretCommon.ICPumpGradientState.RAMP.ToString();
                            deviceState = DeviceState.BUSY;
                            break;
                        // NOTAVAILABLE
                        default:
                            state = BuretCommon.ICPumpGradientState.NOTAVAILABLE.ToString();
                            deviceState = DeviceState.UNDEFINED;
                            break;
                    }
                }
                else
                {
                    state = "Can not parse pump state response";
                    deviceState = DeviceState.ERROR;
                }

                Debug.GetInstance().Log(1, state);
                StoreDeviceState(deviceID, nid, ICServiceID, deviceState);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Only ERROR is mapped. Every other parsed value stores UNDEFINED.
        /// </summary>
        private void ParsePumpHeadState(int deviceID, int index, int nid, string value)
        {
            try
            {
                string state = string.Empty;
                DeviceState deviceState = DeviceState.UNDEFINED;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        // ERROR
                        case (int)ICid.IC_PUMP_HEAD_STATE.ERROR:
                            state = ICid.IC_PUMP_HEAD_STATE.ERROR.ToString();
                            Debug.GetInstance().LogError(1, state);
                            deviceState = DeviceState.MODULE_ERROR;
                            AddErrorToModuleErrorBuffer(deviceID, index,
                                                        CommonDecl.GetDevicePropertyID(nid));
                            break;
                    }
                }
                else
                {
                    state = "Can not parse injector state respone";
                    Debug.GetInstance().LogError(1, state);
                    deviceState = DeviceState.ERROR;
                }

                Debug.GetInstance().Log(1, state);
                StoreDeviceState(deviceID, nid, ICServiceID, deviceState);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// GO, RAMP, FLOWKORR and SETDELAY all count as BUSY.
        /// </summary>
        private void ParsePumpState(int deviceID, int nid, string value)
        {
            try
            {
                string state;
                DeviceState deviceState;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        // NOTAVAILABLE
                        case (int)BuretCommon.ICPumpState.NOTAVAILABLE:
                            state = BuretCommon.ICPumpState.NOTAVAILABLE.ToString();
                            deviceState = DeviceState.UNDEFINED;
                            break;
                        // STOP
                        case (int)BuretCommon.ICPumpState.STOP:
                            state = BuretCommon.ICPumpState.STOP.ToString();
                            deviceState = DeviceState.IDLE;
                            break;
                        // GO
                        case (int)BuretCommon.ICPumpState.GO:
                            state = BuretCommon.ICPumpState.GO.ToString();
                            deviceState = DeviceState.BUSY;
                            break;
                        // RAMP
                        case (int)BuretCommon.ICPumpState.RAMP:
                            state = BuretCommon.ICPumpState.RAMP.ToString();
                            deviceState = DeviceState.BUSY;
                            break;
                        // FLOWKORR
                        case (int)BuretCommon.ICPumpState.FLOWKORR:
                            state = BuretCommon.ICPumpState.FLOWKORR.ToString();
                            deviceState = DeviceState.BUSY;
                            break;
                        // SETDELAY
                        case (int)BuretCommon.ICPumpState.SETDELAY:
                            state = BuretCommon.ICPumpState.SETDELAY.ToString();
                            deviceState = DeviceState.BUSY;
                            break;
                        // NOTAVAILABLE
                        default:
                            state = BuretCommon.ICPumpState.NOTAVAILABLE.ToString();
                            deviceState = DeviceState.UNDEFINED;
                            break;
                    }
                }
                else
                {
                    state = "Can not parse pump state respone";
                    deviceState = DeviceState.ERROR;
                }

                Debug.GetInstance().Log(1, state);
                StoreDeviceState(deviceID, nid, ICServiceID, deviceState);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Same pattern as ParseGetMemoryValue. The head commands of both buffers take the reply,
        /// whatever device or node they wait on.
        /// </summary>
        private void ParseQueryValue(string value)
        {
            try
            {
                Debug.GetInstance().LogFormat(1, "ParseQueryValue [DeviceState = {0}]", value);
                lock (this.lockCommandArray)
                {
                    if ((this.commandArray != null) && (this.commandArray.Count > 0))
                    {
                        Command command = (Command)this.commandArray[0];
                        if (command.State == Command.COMMAND_STATE.WAITING_FOR_RESPONSE)
                        {
                            Debug.GetInstance()
                                 .Log(1, "ParseQueryValue [command.State = Command.COMMAND_STATE.WAITING_FOR_RESPONSE]");
                            command.Response = value;
                            command.State = Command.COMMAND_STATE.RESPONSE_RECEIVED;
                            // 0x2100 is the item type reported for query answers. The value is
                            // cached like any other item.
                            this.ParseItemValue(command.SID, command.PID, 0x2100, command.NID, command.Index, value, value);
                        }
                    }
                }

                lock (this.lockPacketArray)
                {
                    if ((this.mPacketArray != null) && (this.mPacketArray.Count > 0))
                    {
                        var packet = (Packet)this.mPacketArray[0];
                        if ((packet.Commands != null) && (packet.Commands.Count > 0))
                        {
                            var command = packet.Commands[0];
                            if (command.State == Command.COMMAND_STATE.WAITING_FOR_RESPONSE)
                            {
                                Debug.GetInstance().Log(1,
                                                        "ParseQueryValue [command.State = Command.COMMAND_STATE.WAITING_FOR_RESPONSE]");
                                command.Response = value;
                                command.State = Command.COMMAND_STATE.RESPONSE_RECEIVED;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Acknowledges the head commands without checking the device, because the service and
        /// process pair was not known.
        /// </summary>
        private void ParseStateValue(int state)
        {
            try
            {
                Debug.GetInstance().LogFormat(1, "ParseStateValue [DeviceState = {0}]", state);
                lock (this.lockCommandArray)
                {
                    if ((this.commandArray != null) && (this.commandArray.Count > 0))
                    {
                        Command command = (Command)this.commandArray[0];
                        // Only a command waiting for an ACK takes the number. One waiting for a
                        // response is left alone.
                        if (command.State == Command.COMMAND_STATE.WAITING_FOR_ACK)
                        {
                            Debug.GetInstance()
                                 .Log(1, "ParseItemValue [command.State = Command.COMMAND_STATE.WAITING_FOR_ACK]");
                            // The state number is boxed into Response. ExecuteSetItemCommand reads
                            // it back as text, so 0 becomes "0".
                            command.Response = state;
                            command.State = Command.COMMAND_STATE.ACK_RECEIVED;
                        }
                    }
                }

                lock (this.lockPacketArray)
                {
                    if ((this.mPacketArray != null) && (this.mPacketArray.Count > 0))
                    {
                        var packet = (Packet)this.mPacketArray[0];
                        if ((packet.Commands != null) && (packet.Commands.Count > 0))
                        {
                            var command = packet.Commands[0];
                            if (command.State == Command.COMMAND_STATE.WAITING_FOR_ACK)
                            {
                                Debug.GetInstance()
                                     .Log(1, "ParseItemValue [command.State = Command.COMMAND_STATE.WAITING_FOR_ACK]");
                                command.Response = state;
                                command.State = Command.COMMAND_STATE.ACK_RECEIVED;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Acknowledges only a waiting command for the given device. The state number becomes the
        /// response.
        /// </summary>
        private void ParseStateValue(int deviceID, int state)
        {
            try
            {
                Debug.GetInstance().LogFormat(1, "ParseStateValue [DeviceState = {0}]", state);
                lock (this.lockCommandArray)
                {
                    if ((this.commandArray != null) && (this.commandArray.Count > 0))
                    {
                        Command command = (Command)this.commandArray[0];
                        // GET commands wait for a response, not an ACK, so they are never
                        // completed here.
                        if ((command.State == Command.COMMAND_STATE.WAITING_FOR_ACK) && (command.DeviceID == deviceID))
                        {
                            Debug.GetInstance()
                                 .Log(1, "ParseItemValue [command.State = Command.COMMAND_STATE.WAITING_FOR_ACK]");
                            command.Response = state;
                            command.State = Command.COMMAND_STATE.ACK_RECEIVED;
                        }
                    }
                }

                lock (this.lockPacketArray)
                {
                    if ((this.mPacketArray != null) && (this.mPacketArray.Count > 0))
                    {
                        var packet = (Packet)this.mPacketArray[0];
                        if ((packet.Commands != null) && (packet.Commands.Count > 0))
                        {
                            var command = packet.Commands[0];
                            if ((command.State == Command.COMMAND_STATE.WAITING_FOR_ACK) && (command.DeviceID == deviceID))
                            {
                                Debug.GetInstance()
                                     .Log(1, "ParseItemValue [command.State = Command.COMMAND_STATE.WAITING_FOR_ACK]");
                                command.Response = state;
                                command.State = Command.COMMAND_STATE.ACK_RECEIVED;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Suppressor version of the same mapping.
        /// </summary>
        private void ParseSuppressorState(int deviceID, int index, int nid, string value)
        {
            try
            {
                string valueInfo;
                DeviceState state;
                if (int.TryParse(value, out int result))
                {
                    switch (result)
                    {
                        // BUSY
                        case (int)SuppressorCommon.SUPPRESSOR_STATUS.BUSY:
                            valueInfo = SuppressorCommon.SUPPRESSOR_STATUS.BUSY.ToString();
                            state = DeviceState.BUSY;
                            break;
                        // ERROR
                        case (int)SuppressorCommon.SUPPRESSOR_STATUS.ERROR:
                            valueInfo = SuppressorCommon.SUPPRESSOR_STATUS.ERROR.ToString();
                            state = DeviceState.MODULE_ERROR;
                            AddErrorToModuleErrorBuffer(deviceID, index,
                                                        CommonDecl.GetDevicePropertyID(nid));
                            break;
                        // NOTAVAILABLE
                        case (int)SuppressorCommon.SUPPRESSOR_STATUS.NOTAVAILABLE:
                            valueInfo = SuppressorCommon.SUPPRESSOR_STATUS.NOTAVAILABLE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                        // READY
                        case (int)SuppressorCommon.SUPPRESSOR_STATUS.READY:
                            valueInfo = SuppressorCommon.SUPPRESSOR_STATUS.READY.ToString();
                            state = DeviceState.IDLE;
                            break;
                        default:
                            valueInfo = SuppressorCommon.SUPPRESSOR_STATUS.NOTAVAILABLE.ToString();
                            state = DeviceState.UNDEFINED;
                            break;
                    }
                }
                else
                {
                    valueInfo = "Can not parse suppressor state respone";
                    state = DeviceState.ERROR;
                }

                Debug.GetInstance().Log(1, valueInfo);
                StoreDeviceState(deviceID, nid, ICServiceID, state);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Maps the raw system state to a DeviceState. It stores it, then corrects it for dosing
        /// units, then acknowledges a waiting command with the corrected value as a number.
        /// </summary>
        private DeviceState ParseSystemState(int deviceID, int nid, int sid, string value)
        {
            DeviceState result = DeviceState.UNDEFINED;
            try
            {
                string valueInfo;
                // For example, text that parses to READY gives IDLE, and text that is not a number
                // gives ERROR.
                if (int.TryParse(value, out int state))
                {
                    switch (state)
                    {
                        // NOTAVAILABLE
                        case (int)SystemCommon.SystemInfoState.NOTAVAILABLE:
                            valueInfo = SystemCommon.SystemInfoState.NOTAVAILABLE.ToString();
                            result = DeviceState.UNDEFINED;
                            break;
                        // READY
                        case (int)SystemCommon.SystemInfoState.READY:
                            valueInfo = SystemCommon.SystemInfoState.READY.ToString();
                            result = DeviceState.IDLE;
                            break;
                        // GO
                        case (int)SystemCommon.SystemInfoState.GO:
                            valueInfo = SystemCommon.SystemInfoState.GO.ToString();
                            result = DeviceState.BUSY;
                            break;
                        // HOLD
                        case (int)SystemCommon.SystemInfoState.HOLD:
                            valueInfo = SystemCommon.SystemInfoState.HOLD.ToString();
                            result = DeviceState.HOLD;
                            break;
                        default:
                            result = DeviceState.UNDEFINED;
                            valueInfo = SystemCommon.SystemInfoState.NOTAVAILABLE.ToString();
                            break;
                    }
                }
                else
                {
                    valueInfo = "Can not parse system state respone";
                    result = DeviceState.ERROR;
                }

                Debug.GetInstance().Log(1, valueInfo);
                // Parse device state: Get it from either USB device or flow unit.
                StoreDeviceState(deviceID, nid, sid, result);
                // StoreDeviceState already stored a corrected copy. This corrects the raw result
                // again, so the caller and the acknowledgement get the same corrected state.
                result = CorrectStateValue(sid, deviceID, result);
                Debug.GetInstance().Log(1, "Result = " + result.ToString());

                // The corrected state, as a number, becomes the response of a SET that waits on
                // this device.
                ParseStateValue(deviceID, (int)result);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Returns false only while the head command is a GET waiting on this device and node. That
        /// value is the answer, not a sample.
        /// </summary>
        private bool ParseTraceItem(int deviceID, int nid)
        {
            // Defaults to true, so a value is routed unless it answers a pending GET.
            var bufferingCommand = true;

            try
            {
                lock (this.lockCommandArray)
                {
                    if ((this.commandArray != null) && (this.commandArray.Count > 0))
                    {
                        Command command = (Command)this.commandArray[0];
                        if (command.State == Command.COMMAND_STATE.WAITING_FOR_RESPONSE)
                        {
                            if ((command.DeviceID == deviceID) && (command.NID == nid))
                            {
                                // A SET waiting on the same node does not block routing; only a
                                // GET does.
                                if (command.Type == Command.COMMAND_TYPE.GET)
                                {
                                    bufferingCommand = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
                // On an exception the value is treated as a sample.
                bufferingCommand = true;
            }
            return bufferingCommand;
        }

        /// <summary>
        /// Routes an incoming value to its parser by node ID. parseValue decides whether it is also
        /// queued as a property change. Time, system state, system error and detector error nodes
        /// are not queued.
        /// </summary>
        private void ParseTraceItemValue(int deviceID, int nid, int sid, int index, string value, int type)
        {
            try
            {
                // Starts false, so a case that does not set it keeps the value out of the property
                // queue.
                var parseValue = false;
                switch (nid)
                {
                    #region Buret

                    // Column heater state
                    case ColumnHeaterCommon.COLUMNHEATER_INFO_STATE:
                        parseValue = true;
                        ParseColumnHeaterState(deviceID, index, nid, value);
                        break;
                    // CO2 supressor state
                    case CO2SuppressorCommon.CO2_INFO_STATE:
                        parseValue = true;
                        ParseCO2SuppressorState(deviceID, index, nid, value);
                        break;
                    // Degasser
                    case DegasserCommon.DEGASSER_INFO_STATE:
                        parseValue = true;
                        ParseDegasserState(deviceID, index, nid, value);
                        break;
                    // Detector state 1
                    case (int)DetectorCommon.DetectorInfoNID.DETECTOR_INFO_STATE1:
                        // STATE1 is only logged and not stored.
                        Debug.GetInstance().Log(1, "DETECTOR_INFO_STATE1 = " + value);
                        break;
                    // Detector state
                    case (int)DetectorCommon.DetectorInfoNID.DETECTOR_INFO_STATE2:
                        parseValue = true;
                        ParseDetectorState(deviceID, nid, value);
                        break;
                    // Peristaltic pump
                    case PeristalticPumpCommon.PER_PUMP_INFO_STATE:
                        parseValue = true;
                        ParsePerPumpState(deviceID, index, nid, value);
                        break;
                    // Suppressor state
                    case SuppressorCommon.SUPPRESSOR_INFO_STATE:
                        parseValue = true;
                        ParseSuppressorState(deviceID, index, nid, value);
                        break;
                    // IC pump
                    case (int)PumpCommon.PumpInfoNID.PUMP_INFO_STATE:
                        parseValue = true;
                        ParsePumpState(deviceID, nid, value);
                        break;
                    // Pump head
                    case PumpCommon.PUMP_INFO_STATE_HEAD:
                        parseValue = true;
                        ParsePumpHeadState(deviceID, index, nid, value);
                        break;
                    // Detector time
                    case (int)DetectorCommon.DetectorInfoNID.DETECTOR_INFO_TIME:
                        // Time nodes feed the trackers and are not queued as properties.
                        BufferDetectorTime(deviceID, index, value, type, nid);
                        break;
                    // Pressure time
                    case (int)PumpCommon.PumpInfoNID.PUMP_INFO_PRESSURETIME:
                        BufferDetectorTime(deviceID, index, value, type, nid);
                        break;
                    // Pressure
                    case (int)PumpCommon.PumpInfoNID.PUMP_INFO_PRESSURE:
                        parseValue = true;
                        BufferData(deviceID, index, value, type, MeasurementType.Temperature);
                        break;
                    // Conductivity
                    case (int)DetectorCommon.DetectorInfoNID.DETECTOR_INFO_CONDUCTIVITY:
                        parseValue = true;
                        BufferData(deviceID, index, value, type, MeasurementType.Conductivity);
                        break;
                    // Conductance
                    case (int)DetectorCommon.DetectorInfoNID.DETECTOR_INFO_CONDUCTANCE:
                        parseValue = true;
                        BufferData(deviceID, index, value, type, MeasurementType.Conductance);
                        break;
                    // Current
                    case (int)VaDetectorCommon.VaDetectorInfoNID.VADETECTOR_INFO_CURRENT:
                        parseValue = true;
                        BufferData(deviceID, index, value, type, MeasurementType.Current);
                        break;
                    // Charge
                    case (int)VaDetectorCommon.VaDetectorInfoNID.VADETECTOR_INFO_CONDUCTIVITY_CHARGE:
                        parseValue = true;
                        BufferData(deviceID, index, value, type, MeasurementType.Charge);
                        break;
                    // Optical current
                    case OpticalCurrentNID:
                        parseValue = true;
                        BufferData(deviceID, index, value, type, MeasurementType.OpticalCurrent);
                        break;
                    // Conductance of the VA detector
                    case VaDetectorConductanceNID:
                        parseValue = true;
                        BufferData(deviceID, index, value, type, MeasurementType.Conductance);
                        break;
                    // Curent time
                    case (int)VaDetectorCommon.VaDetectorInfoNID.VADETECTOR_INFO_TIME:
                        BufferDetectorTime(deviceID, index, value, type, nid);
                        break;
                    // System State
                    case (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_STATE:
                        // System state queues a device state through ParseSystemState, but no
                        // property change.
                        ParseSystemState(deviceID, nid, sid, value);
                        break;
                    // System Error
                    case (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_ERROR:
                        // System errors go to the error buffers and mark the device ERROR.
                        ReportError(sid, deviceID, index, value);
                        break;
                    // Detecter Error
                    case (int)DetectorCommon.DetectorInfoNID.DETECTOR_INFO_ERROR:
                        // Detector errors 1 to 8 are recorded as module errors. The error node
                        // itself is not queued.
                        ParseDetectorErrorValue(deviceID, index, nid, value);
                        break;
                    // Leak detector noise
                    case (int)BuretCommon.ICNid.IC_LEAKDETECTOR_NOISE:
                        parseValue = true;
                        break;
                    // Leak detector offset SIGNED char
                    case (int)BuretCommon.ICNid.IC_LEAKDETECTOR_OFFSET:
                        parseValue = true;
                        break;
                    // Leak detector state
                    case (int)BuretCommon.ICNid.IC_LEAKDETECTOR_STATE:
                        // The leak state is stored as a device state and also queued as a
                        // property.
                        ParseLeakDetectorState(deviceID, index, nid, value);
                        parseValue = true;
                        break;
                    // Power supply state
                    case (int)BuretCommon.ICNid.IC_POWERSUPPLY_INFO_STATE:
                        // Power supply state is stored as a device state but not queued as a
                        // property.
                        ParsePowerSupplyState(deviceID, index, nid, value);
                        break;
                    // Injector state
                    case (int)BuretCommon.ICNid.IC_INJECTOR_INFO_STATE:
                        parseValue = true;
                        ParseInjectorState(deviceID, index, nid, value);
                        break;
                    // Injector state checksum
                    case (int)BuretCommon.ICNid.IC_INJECTOR_INFO_STATE_CHECKSUM:
                        // These nodes are only queued as properties; nothing else is done with
                        // them.
                        parseValue = true;
                        // Do nothing!
                        break;
                    // Injector state debug code
                    case (int)BuretCommon.ICNid.IC_INJECTOR_INFO_STATE_DEBUG:
                        parseValue = true;
                        // Do nothing!
                        break;
                    // Pump head type
                    case (int)BuretCommon.ICNid.IC_PUMP_HEAD_TYPE:
                        parseValue = true;
                        // Do nothing!
                        break;
                    // Injector status
                    case (int)BuretCommon.ICNid.IC_INJECTOR_INFO_STATUS1:
                        parseValue = true;
                        // Do nothing!
                        break;
                    // Remote box
                    case RemoteBoxItemID:
                        // The remote-box values are stored as device -1, whatever device reported
                        // them.
                        deviceID = -1;
                        parseValue = true;
                        break;
                    // Remote box scan lines
                    case RemoteBoxScanLinesItemID:
                        deviceID = -1;
                        parseValue = true;
                        // Scan lines also update the remote-box match state.
                        UpdateRemoteScanLinesData(index, value);
                        break;
                    // Pump gradient state
                    case PumpGradientStateNID:
                        parseValue = true;
                        ParsePumpGradientState(deviceID, nid, value);
                        break;
                    // Nodes not listed are still queued. StoreItemValue drops them if they have no
                    // property mapping.
                    default:
                        parseValue = true;
                        break;

                    #endregion Buret
                }

                // Store the value of the item
                if (parseValue)
                {
                    // StoreItemValue maps the node to a property and drops nodes that have none.
                    StoreItemValue(deviceID, nid, index, value, type);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Runs only once the device list exists. It delivers one state, one item and all channel
        /// data per pass.
        /// </summary>
        private void ProcessBuffers()
        {
            try
            {
                // The device list is built in the constructor and nulled by DisposeBuffers, so
                // after disposal the data thread does nothing.
                if (this.mUsbDevicesArray != null)
                {
                    ProcessDeviceStateBuffer();
                    ProcessDeviceItemsBuffer();
                    ProcessChannelDataBuffers();
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Delivers every buffered sample, with times made relative to the first sample of each
        /// buffer.
        /// </summary>
        private void ProcessChannelDataBuffers()
        {
            try
            {
                lock (this.lockChannelBuffer)
                {
                    if (this.channelDataBuffers != null)
                    {
                        foreach (var buffer in this.channelDataBuffers)
                        {
                            // Drains every point of every buffer in one pass while holding
                            // lockChannelBuffer, so BufferData waits meanwhile.
                            while (buffer.DataPoints.Count > 0)
                            {
                                var dataPoint = buffer.DataPoints[0];
                                if (dataPoint != null)
                                {
                                    if (buffer.DeviceID > -1)
                                    {
                                        // 0 means no reference yet. A first sample whose time is
                                        // exactly 0 leaves it at 0, and the next sample becomes
                                        // the reference.
                                        if (buffer.TimeDiff == 0)
                                        {
                                            // Assumption is made that the first sample represents device time 0, the device is reset when it's powered on.
                                            buffer.TimeDiff = dataPoint.Time;
                                            Debug.GetInstance().LogFormat(1, "Timediff was set to {0}", buffer.TimeDiff);
                                        }

                                        var timeBeforeNormalization = dataPoint.Time;
                                        // Time is changed in place on the point object that is
                                        // then handed to the handler.
                                        dataPoint.Time -= buffer.TimeDiff;

                                        // A negative result means the point is older than the
                                        // reference. It is logged as an error but still delivered.
                                        if (dataPoint.Time < 0)
                                        {
                                            Debug.GetInstance().LogErrorFormat(1, "dataPoint.Time Before correction={0}, dataBuffer.TimeDiff={1}, dataPoint.Time After Correction={2}", timeBeforeNormalization, buffer.TimeDiff, dataPoint.Time);
                                        }
                                        else
                                        {
                                            Debug.GetInstance().LogFormat(5, "dataPoint.Time Before correction={0}, dataBuffer.TimeDiff={1}, dataPoint.Time After Correction={2}", timeBeforeNormalization, buffer.TimeDiff, dataPoint.Time);
                                        }
                                        // Copied to a local, so the null check and the call use
                                        // the same delegate list.
                                        ChannelDataChangedEventHandler handler = ChannelDataChangedReporter;
                                        handler?.Invoke(buffer.DeviceID, buffer.Index, dataPoint);
                                        // The point is removed only after delivery. A null point
                                        // is never removed, so the while loop repeats on it.
                                        buffer.DataPoints.RemoveAt(0);
                                    }
                                    else
                                    {
                                        // A buffer with a negative device would loop here without
                                        // end, because its point is never removed.
                                        // InitializeBuffers only creates device 0.
                                        Debug.GetInstance().Log(1, "deviceID <= -1");
                                    }
                                }
                                else
                                {
                                    Debug.GetInstance().LogWarning(1, "detector==null");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Moves a command one step through its states. Sets remove when the command is finished in
        /// any way. ACK, response, failure and timeout states set remove, and the caller removes the
        /// command from its own buffer.
        /// </summary>
        private void ProcessCommand(Command command, out bool remove)
        {
            remove = false;
            try
            {
                string message;
                switch (command.State)
                {
                    // UNKNOWN commands are left as they are and are not removed.
                    case Command.COMMAND_STATE.UNKNOWN:
                        // Do nothing!
                        break;

                    case Command.COMMAND_STATE.ACK_RECEIVED:
                        // Check the post conditions
                        if (command.PostConditions != null)
                        {
                            CheckCommandPostConditions(command);
                        }
                        else
                        {
                            // Without postconditions the command is complete.
                            message =
                                $"[ACK_RECEIVED] - Execution of command complete successfully. Command ({command.NID}) can be removed from buffer.";
                            Debug.GetInstance().Log(1, message);
                            remove = true;
                        }
                        break;

                    case Command.COMMAND_STATE.FAILED:
                        message = $"[FAILED] - Execution of command did not complete successfully. Command ({command.NID}) can be removed from buffer.";
                        Debug.GetInstance().Log(1, message);
                        remove = true;
                        break;

                    case Command.COMMAND_STATE.PRE_CONDITIONS_FAILED:
                        message = $"[PRE_CONDITIONS_FAILED] - Execution of command did not complete successfully. Command ({command.NID}) can be removed from buffer.";
                        Debug.GetInstance().Log(1, message);
                        remove = true;
                        break;

                    case Command.COMMAND_STATE.POST_CONDITIONS_FAILED:
                        message = $"[PRE_CONDITIONS_FAILED] - Execution of command did not complete successfully. Command ({command.NID}) can be removed from buffer.";
                        Debug.GetInstance().Log(1, message);
                        remove = true;
                        break;

                    case Command.COMMAND_STATE.READY_TO_SEND:
                        // Check the pre conditions
                        if (command.PreConditions != null)
                        {
                            CheckCommandPreConditions(command);
                        }
                        else
                        {
                            // GETs wait for a response and SETs wait for an ACK. The state is set
                            // before sending so that a very fast reply is not missed.
                            command.State = command.Type == Command.COMMAND_TYPE.GET ? Command.COMMAND_STATE.WAITING_FOR_RESPONSE : Command.COMMAND_STATE.WAITING_FOR_ACK;
                            this.SendCommand(command);
                        }
                        break;

                    case Command.COMMAND_STATE.RESPONSE_RECEIVED:
                        // Check the post conditions
                        if (command.PostConditions != null)
                        {
                            CheckCommandPostConditions(command);
                        }
                        else
                        {
                            // The caller removes the command from the buffer it came from.
                            remove = true;

                            message = $"[RESPONSE_RECEIVED] - Set command complete successfully. Command ({command.NID}) is removed from buffer.";
                            Debug.GetInstance().Log(1, message);
                        }
                        break;

                    case Command.COMMAND_STATE.TIME_OUT:
                        message = $"[TIME_OUT] - Execution of command did not complete successfully. Command ({command.NID}) can be removed from buffer.";
                        Debug.GetInstance().Log(1, message);
                        remove = true;
                        break;

                    case Command.COMMAND_STATE.WAITING_FOR_ACK:
                        // Check for timeout
                        CheckCommandState(command);
                        // Only sent commands are timed here. A READY_TO_SEND command waiting on
                        // pre-conditions is timed by those conditions.
                        break;

                    case Command.COMMAND_STATE.WAITING_FOR_RESPONSE:
                        // Check for timeout
                        CheckCommandState(command);
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Advances the head of the command buffer one step and removes it once it is finished.
        /// </summary>
        private void ProcessCommandBuffer()
        {
            try
            {
                Command command;
                lock (this.lockCommandArray)
                {
                    // Throws if the buffer was emptied in the meantime. The catch below logs it.
                    command = (Command)this.commandArray[0];
                }

                // Runs outside lockCommandArray. Replies change the command's state meanwhile, and
                // the next pass picks that up.
                ProcessCommand(command, out bool remove);

                if (remove)
                {
                    RemoveCommand(command);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{ 0}", ex);
            }
        }

        /// <summary>
        /// Data loop. It delivers the buffered states and samples on a thread separate from the
        /// command loop.
        /// </summary>
        private void ProcessData()
        {
            try
            {
                // Stops at its next check once ShouldStop is set.
                while (!ShouldStop)
                {
                    ProcessBuffers();
                    Thread.Sleep(ProcessJobTimeout);
                }

                Debug.GetInstance().Log(1, "[Terminated = true]");
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Only one item per pass. While nobody is subscribed, items pile up and are not discarded.
        /// </summary>
        private void ProcessDeviceItemsBuffer()
        {
            try
            {
                var handler = StatusChangedReporter;
                if (handler != null)
                {
                    lock (this.lockDeviceItemStateArray)
                    {
                        if ((this.deviceItemStateArray != null) && (this.deviceItemStateArray.Count > 0))
                        {
                            ItemStatus itemStatus = (ItemStatus)this.deviceItemStateArray[0];
                            if (itemStatus != null)
                            {
                                handler(itemStatus.DeviceID, itemStatus.Index, (DeviceProperty)itemStatus.ItemID,
                                        itemStatus.ItemValue, itemStatus.ValueType);
                            }
                            // A null entry is removed without being delivered.
                            this.deviceItemStateArray.RemoveAt(0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        private void ProcessDeviceStateBuffer()
        {
            try
            {
                var handler = StateChangedReporter;
                if (handler != null)
                {
                    // Count is read before the lock is taken. DisposeBuffers may null the array in
                    // between, and the catch handles that.
                    if ((this.deviceStateArray != null) && (this.deviceStateArray.Count > 0))
                    {
                        lock (this.lockDeviceStateArray)
                        {
                            ItemStatus itemStatus = (ItemStatus)this.deviceStateArray[0];
                            if (itemStatus != null)
                            {
                                var deviceId = itemStatus.DeviceID;
                                var state = (DeviceState)itemStatus.ItemValue;
                                Debug.GetInstance().Log(1, $"deviceId: {deviceId}, state: {state}");
                                // Called with the buffer lock held, so StoreDeviceState on another
                                // thread waits until the handler returns.
                                handler(itemStatus.DeviceID, (DeviceState)itemStatus.ItemValue);
                            }

                            // Removed only after the handler returns. A handler that throws leaves
                            // the entry at the head, and the next pass delivers it again.
                            this.deviceStateArray.RemoveAt(0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// The command buffer and the packet buffer take turns. Each one only moves on while the
        /// other's head command is still READY_TO_SEND, so only one command is in flight at a time.
        /// </summary>
        private void ProcessJob()
        {
            try
            {
                if (this.mUsbDevicesArray != null)
                {
                    // With commands queued, the command buffer goes first in each pass. The packet
                    // buffer follows only when the head command is still unsent.
                    if ((this.commandArray != null) && (this.commandArray.Count > 0))
                    {
                        // The command buffer moves only while the head packet's first command is
                        // unsent, so a sent packet command is not overtaken.
                        if (CanProcessCommandBuffer())
                        {
                            ProcessCommandBuffer();
                        }

                        if ((this.mPacketArray != null) && (this.mPacketArray.Count > 0) && CanProcessPacketBuffer())
                        {
                            Debug.GetInstance().Log(1, "ProcessPacketBuffer");
                            ProcessPacketBuffer();
                        }
                    }
                    else
                    {
                        // With no queued commands, the packet buffer runs without that check.
                        if ((this.mPacketArray != null) && (this.mPacketArray.Count > 0))
                        {
                            ProcessPacketBuffer();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// False while the head packet's first command has been sent and is waiting.
        /// </summary>
        private bool CanProcessCommandBuffer()
        {
            bool result = true;
            try
            {
                lock (this.lockPacketArray)
                {
                    if (this.mPacketArray?.Count > 0)
                    {
                        Packet packet = (Packet)this.mPacketArray[0];
                        if (packet != null)
                        {
                            if ((packet.Commands != null) && (packet.Commands.Count > 0))
                            {
                                Command command = packet.Commands[0];
                                // For example, a packet command in WAITING_FOR_ACK blocks the
                                // command buffer until its ACK arrives or it times out.
                                if (command.State != Command.COMMAND_STATE.READY_TO_SEND)
                                {
                                    result = false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// False while the head command has been sent and is waiting.
        /// </summary>
        private bool CanProcessPacketBuffer()
        {
            bool result = true;
            try
            {
                lock (this.lockCommandArray)
                {
                    if ((this.commandArray != null) && (this.commandArray.Count > 0))
                    {
                        Command command = (Command)this.commandArray[0];
                        // The packet buffer also waits while a finished command has not yet been
                        // removed, because its state is then no longer READY_TO_SEND.
                        if (command.State != Command.COMMAND_STATE.READY_TO_SEND)
                        {
                            result = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        /// <summary>
        /// Runs the head packet in order: pre-conditions, then its commands one by one, then
        /// post-conditions. The packet is removed once it is COMPLETED or FAILED.
        /// </summary>
        private void ProcessPacketBuffer()
        {
            try
            {
                lock (this.lockPacketArray)
                {
                    if (this.mPacketArray?.Count > 0)
                    {
                        Packet packet = (Packet)this.mPacketArray[0];
                        if (packet != null)
                        {
                            // Pre-conditions come first. The commands are not touched until this
                            // list is cleared.
                            if ((packet.PreConditions != null) && (packet.PreConditions.Count > 0))
                            {
                                // Check packetconditons
                                Debug.GetInstance().Log(5, "CheckPacketPreConditions.packet.ID=" + packet.ID.ToString());
                                CheckPacketPreConditions(packet);
                            }
                            else
                            {
                                if ((packet.Commands != null) && (packet.Commands.Count > 0))
                                {
                                    // Get command has to be always before Set command.
                                    Command command = packet.Commands[0];

                                    // Same state machine as the command buffer. Here the packet
                                    // removes the command itself when remove is set.
                                    ProcessCommand(command, out bool remove);

                                    // A FAILED command is removed without failing the packet. Only
                                    // condition failures and timeouts fail it.
                                    if ((command.State == Command.COMMAND_STATE.PRE_CONDITIONS_FAILED) || (command.State == Command.COMMAND_STATE.POST_CONDITIONS_FAILED) || (command.State == Command.COMMAND_STATE.TIME_OUT))
                                    {
                                        Debug.GetInstance().Log(5, "packet.State = Packet.PACKET_STATE.FAILED.packet.ID=" + packet.ID.ToString());
                                        packet.State = Packet.PACKET_STATE.FAILED;
                                    }

                                    if (remove)
                                    {
                                        string message = $"Command ({command.NID}) removed from buffer";
                                        Debug.GetInstance().Log(1, message);

                                        // The next command starts on a later pass.
                                        packet.Commands.RemoveAt(0);
                                        message = $"Packet.Commands.Count = {packet.Commands.Count}";
                                        Debug.GetInstance().Log(1, message);
                                    }
                                }
                                else
                                {
                                    if ((packet.PostConditions != null) && (packet.PostConditions.Count > 0))
                                    {
                                        Debug.GetInstance().Log(5, "CheckPacketPostConditions.packet.ID=" + packet.ID.ToString());
                                        CheckPacketPostConditions(packet);
                                    }
                                    else if (packet.State == Packet.PACKET_STATE.BUSY)
                                    {
                                        Debug.GetInstance().Log(1, "packet.State = Packet.PACKET_STATE.COMPLETED - packet.ID=" + packet.ID.ToString());
                                        // Only a BUSY packet is marked COMPLETED here.
                                        packet.State = Packet.PACKET_STATE.COMPLETED;
                                    }
                                }
                            }

                            if ((packet.State == Packet.PACKET_STATE.COMPLETED) || (packet.State == Packet.PACKET_STATE.FAILED))
                            {
                                // Report packet is completed.
                                Debug.GetInstance().Log(1, "ReportPacketCompleted.packet.ID=" + packet.ID.ToString());
                                // Reported with lockPacketArray held, so a handler that calls
                                // AddPacket re-enters the lock on this thread.
                                ReportPacketCompleted(packet);

                                // Remove packet from buffer if packet is complete or failed.
                                this.mPacketArray.RemoveAt(0);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{ 0}", ex);
            }
        }

        private void RaiseConnectionChanged(ConnectionEventArgs info)
        {
            ConnectionChangedHandler handler = ConnectionChanged;
            if (handler != null)
            {
                Debug.GetInstance().LogFormat(1, "error: {0}", info.ErrorCode);
                handler(info);
            }
        }

        /// <summary>
        /// Releases a blocked GetItem or SetItem whose command this is, then drops the head of the
        /// command buffer. It always removes index 0, whatever command was passed in.
        /// </summary>
        private void RemoveCommand(Command command)
        {
            try
            {
                // Matched by Guid, not by reference, so the field is recognised even if it holds
                // another instance of the same command.
                if ((this.getItemCommand != null) && (this.getItemCommand.Guid == command.Guid))
                {
                    // The finished command is stored back, so the waiting GetItem reads its final
                    // state and response.
                    this.getItemCommand = command;
                    this.mWaitHandleGetItem.Set();
                }

                if ((this.mSetItemCommand != null) && (this.mSetItemCommand.Guid == command.Guid))
                {
                    this.mSetItemCommand = command;
                    this.mWaitHandleSetItem.Set();
                }

                lock (this.lockCommandArray)
                {
                    string message = $"Command ({command.NID}) is removed from buffer.";
                    Debug.GetInstance().Log(1, message);
                    // Only called from ProcessCommandBuffer for the head command, so index 0 is
                    // that command.
                    this.commandArray.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// A positive error code marks the device ERROR and records it. Device 0 goes to the
        /// general buffer, other devices to their own buffer. 0 and negative codes are ignored.
        /// </summary>
        private void ReportError(int sid, int deviceID, int index, string value)
        {
            try
            {
                int result;
                if (int.TryParse(value, out result))
                {
                    if (result > 0)
                    {
                        Debug.GetInstance().LogError(1, "Error = " + result.ToString());
                        // Stored as ERROR under SYSTEM_INFO_STATE for the reporting service.
                        StoreDeviceState(deviceID, (int)SystemCommon.SystemInfoNID.SYSTEM_INFO_STATE, sid,
                                         DeviceState.ERROR);

                        if (deviceID == 0)
                        {
                            // For example, index 2 and code 7 on device 0 write 7 into slot 2,
                            // which GetGeneralErrorCode reads as errorIndex 3.
                            AddErrorToGeneralBuffer(index, result);
                        }
                        else
                        {
                            // Other devices, burets included, get the code in their own ten-slot
                            // buffer at this index.
                            AddErrorToSpecifiekBuffer(deviceID, index, result);
                        }
                    }
                }
                else
                {
                    Debug.GetInstance().Log(1, "Can not  parse system state response");
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Each handler is called separately. Once ShouldStop is set, the remaining handlers are
        /// skipped.
        /// </summary>
        private void ReportPacketCompleted(Packet packet)
        {
            try
            {
                var handler = PacketCompletedReporter;
                if (handler != null)
                {
                    // Handlers are called one at a time, so ShouldStop can be checked between
                    // them.
                    var handlerList = handler.GetInvocationList();
                    foreach (Delegate singleHandler in handlerList)
                    {
                        if (ShouldStop)
                        {
                            break;
                        }

                        // DynamicInvoke wraps a handler's exception. The catch then also stops the
                        // remaining handlers.
                        singleHandler.DynamicInvoke(this, packet);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Fills in the service, process and index left at -1 from the device's properties, then
        /// sends the command as a query or as numeric data. Any missing part marks the command
        /// FAILED, and it is removed on the next pass.
        /// </summary>
        private void SendCommand(Command command)
        {
            Debug.GetInstance().Log(1, "start");
            try
            {
                bool result = false;
                string message = "MainComm not intialized";
                // Without MainComm nothing is sent, and the command fails with the message set
                // above.
                if (this.mainComm != null)
                {
                    // Commands for the pump service are sent to the pump process.
                    if (command.SID == PumpServiceID)
                    {
                        command.PID = PumpProcessID;
                    }
                    // o holds the service as an object, so it can take either the int or the text
                    // returned by GetDevicePropertyValue.
                    object o = command.SID;
                    if (command.SID == -1)
                    {
                        // An unknown device leaves o as an empty string, which fails to parse and
                        // so fails the command.
                        this.GetDevicePropertyValue(command.DeviceID, "ServiceID", out o);
                    }

                    if (int.TryParse(o.ToString(), out int number))
                    {
                        command.SID = number;
                        o = command.PID;
                        if (command.PID == -1)
                        {
                            this.GetDevicePropertyValue(command.DeviceID, "ProcessID", out o);
                        }

                        if (int.TryParse(o.ToString(), out number))
                        {
                            command.PID = number;
                            if (command.Index == -1)
                            {
                                this.GetDevicePropertyValue(command.DeviceID, "Index", out o);
                                Debug.GetInstance()
                                        .LogFormat(1, "[command.DeviceID={0}] - [command.Index={1}] - [command.NID={2}]",
                                                command.DeviceID, command.Index, command.NID);
                                // If Index cannot be read it stays -1, and the check below fails
                                // the command.
                                if (int.TryParse(o.ToString(), out number))
                                {
                                    command.Index = number;
                                }
                            }

                            // An index of 0 or more is needed; -1 means none could be found.
                            if (command.Index > -1)
                            {
                                Command.COMMAND_WRITE_TYPE type = Command.COMMAND_WRITE_TYPE.NUMERIC;
                                // GetServiceItem builds the text to send and can change type
                                // through ref.
                                string content = command.GetServiceItem(ref type);
                                if (!string.IsNullOrEmpty(content))
                                {
                                    message = $"Send command [SID = {command.SID}] - [NID = {command.NID}] - [Command = {content}]";
                                    Debug.GetInstance().Log(1, message);

                                    if ((this.getItemCommand != null) && (this.getItemCommand.Guid == command.Guid))
                                    {
                                        // Rebinds the pending field to this object before sending,
                                        // so RemoveCommand and GetItem see the instance that
                                        // receives the reply.
                                        this.getItemCommand = command;
                                    }

                                    if ((this.mSetItemCommand != null) && (this.mSetItemCommand.Guid == command.Guid))
                                    {
                                        this.mSetItemCommand = command;
                                    }

                                    if (type == Command.COMMAND_WRITE_TYPE.QUERY)
                                    {
                                        this.mainComm.SendQuery(command, content);
                                    }
                                    else if (type == Command.COMMAND_WRITE_TYPE.NUMERIC)
                                    {
                                        this.mainComm.SendCommand(command, content);
                                    }

                                    // true means handed to MainComm. The reply arrives later
                                    // through the event handlers.
                                    result = true;
                                }
                                else
                                {
                                    message = $"Send command [NID = {command.NID}] - [Command = {content}] failed. Command string is null or empty";
                                }
                            }
                            else
                            {
                                message = $"Send command [NID = {command.NID}] - [INDEX = {command.Index}] failed, INDEX for dit DeviceID({command.DeviceID}) does not exist";
                            }
                        }
                        else
                        {
                            message = $"Send command [NID = {command.NID}] - [PID = {command.PID}] failed, PID for dit DeviceID({command.DeviceID}) does not exist";
                        }
                    }
                    else
                    {
                        message = $"Send command [NID = {command.NID}] - [SID = {command.SID}] failed, SID for dit DeviceID({command.DeviceID}) does not exist";
                    }
                }

                if (!result)
                {
                    // FAILED is removed on the next pass. A waiting GetItem or SetItem is then
                    // released without a response.
                    command.State = Command.COMMAND_STATE.FAILED;
                    Debug.GetInstance().Log(1, message);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().Log(1, "end");
        }

        /// <summary>
        /// Keeps one cached state per item, device and service. An existing entry is updated in
        /// place.
        /// </summary>
        private void UpdateActualStatus(int deviceID, int itemID, int sid, DeviceState state)
        {
            try
            {
                lock (this.lockStatusArray)
                {
                    if (this.icStatusArray == null)
                    {
                        this.icStatusArray = new ArrayList();
                        ArrayList.Synchronized(this.icStatusArray);
                    }

                    var itemFound = false;
                    foreach (var item in this.icStatusArray)
                    {
                        var info = (ItemStatus)item;
                        // The ?. checks skip null entries without throwing.
                        if ((info?.ItemID == itemID) && (info?.DeviceID == deviceID) && (info?.ServiceID == sid))
                        {
                            itemFound = true;
                            // Existing entries are updated in place, so no second entry is added
                            // for the same key.
                            info.ItemValue = state;
                            break;
                        }
                    }

                    if (!itemFound)
                    {
                        var itemStatus = new ItemStatus
                        {
                            DeviceID = deviceID,
                            ItemID = itemID,
                            ItemValue = state,
                            ServiceID = sid
                        };

                        this.icStatusArray.Add(itemStatus);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Updates the cache, corrects the state for dosing units, and writes it to the matching
        /// USB device or buret. It returns the corrected state.
        /// </summary>
        private DeviceState UpdateDeviceState(int deviceID, int nid, int sid, DeviceState state)
        {
            Debug.GetInstance().Log(1, "start");
            var result = state;

            try
            {
                // Update Actual State
                UpdateActualStatus(deviceID, nid, sid, state);

                // Correct Actual Stae
                result = CorrectStateValue(sid, deviceID, result);

                // Update stat to USBDevice
                lock (this.lockUsbDevicesArray)
                {
                    if (this.mUsbDevicesArray != null)
                    {
                        for (var i = 0; i < this.mUsbDevicesArray.Count; i++)
                        {
                            var item = this.mUsbDevicesArray[i];
                            UsbDevice info = (UsbDevice)item;
                            if (info != null)
                            {
                                // A USB device must also match the service. A buret matches on its
                                // ID alone.
                                if ((info.DeviceID == deviceID) && (info.ServiceID == sid))
                                {
                                    // The corrected state is written, so an entry can hold a
                                    // DOS_STAT value.
                                    info.State = result;
                                    Debug.GetInstance()
                                            .LogFormat(1, "Device.State[{0}] found (USBDevice.ID[{1}] = DeviceID[{2}])",
                                                    result, info.DeviceID, deviceID);
                                    this.mUsbDevicesArray[i] = info;
                                    break;
                                }

                                if (info.BuretList?.Count > 0)
                                {
                                    // Check if item can found is one of burets
                                    for (var j = 0; j < info.BuretList.Count; j++)
                                    {
                                        var buret = info.BuretList[j];
                                        if (buret.DeviceID == deviceID)
                                        {
                                            buret.State = result;
                                            Debug.GetInstance()
                                                    .LogFormat(3, "Device.State[{0}] found (BURET.DeviceID[{1}] = DeviceID[{2}])",
                                                            result, buret.DeviceID, deviceID);
                                            info.BuretList[j] = buret;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(1, "result: {0}", result);
            Debug.GetInstance().Log(1, "end");

            return result;
        }

        /// <summary>
        /// Item cache used by condition checks. Only the value of an existing entry is replaced, so
        /// its ValueType stays as first seen.
        /// </summary>
        private void UpdateItemStatus(int deviceID, int index, int itemID, int serviceID, string itemValue, int type)
        {
            try
            {
                lock (this.lockItemStateArray)
                {
                    if (this.itemStateArray != null)
                    {
                        var itemFound = false;
                        foreach (var item in this.itemStateArray)
                        {
                            var info = (ItemStatus)item;
                            // Index is part of the key here, so entries for index -1 and index 2
                            // of one item are kept apart.
                            if ((info?.ItemID == itemID) && (info?.Index == index) && (info?.DeviceID == deviceID) && (info?.ServiceID == serviceID))
                            {
                                itemFound = true;
                                info.ItemValue = itemValue;
                                break;
                            }
                        }

                        if (!itemFound)
                        {
                            var itemStatus = new ItemStatus
                            {
                                DeviceID = deviceID,
                                Index = index,
                                ItemID = itemID,
                                ItemValue = itemValue,
                                ServiceID = serviceID,
                                ValueType = CommonDecl.GetItemValueType(type)
                            };

                            this.itemStateArray.Add(itemStatus);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Records the latest input lines. CurrentValue follows them only while the pattern is not
        /// matched, so a match stays in place until it has been checked.
        /// </summary>
        private void UpdateRemoteScanLinesData(int index, string scanValue)
        {
            try
            {
                lock (this.lockRemoteScanLinesData)
                {
                    // Non-numeric reports are ignored, so the last good value stays in place.
                    if (!string.IsNullOrEmpty(scanValue) && int.TryParse(scanValue, out int value))
                    {
                        if (this.remoteBoxScanLinesDictionary != null)
                        {
                            if (this.remoteBoxScanLinesDictionary.ContainsKey(index))
                            {
                                this.remoteBoxScanLinesDictionary[index].LatestValue = value;
                            }
                            else
                            {
                                // A new entry has no pattern, so the check below is false and
                                // CurrentValue takes the value.
                                var data = new RemoteBoxScanLinesData { LatestValue = value };

                                this.remoteBoxScanLinesDictionary.Add(index, data);
                            }

                            if (!IsRemoteScanLinesDataEqual(index, false))
                            {
                                this.remoteBoxScanLinesDictionary[index].CurrentValue = value;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        #endregion Methods

        /// <summary>
        /// State per remote box index. ScanValue is the pattern awaited, LatestValue the last
        /// reported lines, CurrentValue the lines compared, and -1 means not yet reported.
        /// </summary>
        internal class RemoteBoxScanLinesData
        {
            #region Constructors

            public RemoteBoxScanLinesData()
            {
                this.Equal = false;
                this.ScanValue = string.Empty;
                this.CurrentValue = -1;
                this.LatestValue = -1;
            }

            #endregion

            #region Properties

            public int CurrentValue { get; set; }

            /// <summary>
            /// Set by each comparison. InitializeRemoteScanLinesData resets it to false.
            /// </summary>
            public bool Equal { get; set; }

            public int LatestValue { get; set; }

            public string ScanValue { get; set; }

            #endregion Properties
        }

        /// <summary>
        /// Forgetting a tracker lets its next sample start a new time origin at 0.
        /// </summary>
        public void ClearDetectorTimes(int deviceId, int index, int nid)
        {
            lock (this.lockDetectorTime)
            {
                // Only the tracker for this node is removed. Other nodes of the device keep their
                // time lines.
                detectorTimes.RemoveAll(time => time.DeviceID == deviceId && time.Index == index && time.NodeId == nid);
            }
        }

        /// <summary>
        /// Clears the trackers of every node for this device and index at once.
        /// </summary>
        public void ClearDetectorTimes(int deviceId, int index)
        {
            lock (this.lockDetectorTime)
            {
                detectorTimes.RemoveAll(time => time.DeviceID == deviceId && time.Index == index);
            }
        }
    }
}
