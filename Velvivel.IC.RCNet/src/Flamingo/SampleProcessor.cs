/*
 * Drives one sample changer through a native interface wrapper. Init runs on a thread-pool thread
 * and finds the changer by its padded serial number. It disconnects other changers, records MSB
 * device serials, resets the changer, loads a rack definition and reports each step through
 * ConnectionChanged, which also sets the handles WaitForConnect waits on. ExecuteAction runs a
 * native call while holding NativeMethodsLock, and the RemoteBox line methods take the same lock
 * directly, so calls from timer threads and caller threads don't overlap. Three timers poll: the
 * status watchdog after connecting, the motion monitor that feeds WaitForIdle through mLastStatus,
 * and the RemoteBox input scan. Motion commands run InitializeAction, the command, WaitForIdle,
 * StopMonitor and FinalizeAction in that order, and Stop sets the events that end those waits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Xml.Linq;
using Velvivel.IC.Control.ErrorResource;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.OEMInterface;
using Velvivel.IC.RCNet.Communication;
using Velvivel.IC.RCNet.Helper;
using Velvivel.IC.Control;
using DeviceState = Velvivel.IC.OEMInterface.DeviceState;
using FloatExtensions = Velvivel.IC.Method.FloatExtensions;
using ReturnState = Velvivel.IC.OEMInterface.ReturnState;

namespace Velvivel.IC.RCNet.Flamingo
{
    public sealed class SampleProcessor : IDisposable
    {
        private const int StirrerDeviceID = 1;
        private const int RemoteBoxDeviceID = 3;
        /// <summary>
        /// Tower 0 is the only tower addressed here. StopAllDevices also passes TowerIndex to the
        /// one-argument TowerStirrer overload, so there it acts as a rate of 0.
        /// </summary>
        private const int TowerIndex = 0;
        /// <summary>
        /// Default rates and direction passed to Move, Swing and Lift. DefaultSwingRate is also the
        /// exclusive upper bound, in seconds, of Init's random reconnect delay.
        /// </summary>
        private const int DefaultShiftRate = 14;
        private const int DefaultDirection = 2;
        private const int DefaultSwingRate = 20;
        private const int DefaultLiftRate = 14;
        /// <summary>
        /// ExecuteAction waits this long for NativeMethodsLock, then gives up and returns false
        /// without running its action.
        /// </summary>
        private const int LockTimeoutInSeconds = 60;

        /// <summary>
        /// Device type strings compared with GetDeviceType replies. In StopAllDevices, a
        /// non-changer device carrying one of these five types makes the changer's tower stirrer go
        /// to rate 0.
        /// </summary>
        private const string DEVICE_722 = "722";
        private const string DEVICE_801 = "801";
        private const string DEVICE_802 = "802";
        private const string DEVICE_803 = "803";
        private const string DEVICE_804 = "804";
        /// <summary>
        /// Type reported for a RemoteBox, both by GetDeviceType in Init and by the RemBox assembly
        /// query in GetMSBDevices. MsbDevices entries with this Type are the ones the RemoteBox
        /// pollers read.
        /// </summary>
        private const string DEVICE_REMOTE_BOX = "770";
        /// <summary>
        /// Milliseconds slept after a Lift, Move or Swing command before monitoring starts, and
        /// before the wait that precedes a swing.
        /// </summary>
        private const int SamplerPollDelay = 1000;
        /// <summary>
        /// Last RemoteBox input and output bitmaps reported, both -1 until a read succeeds. A poll
        /// raises StatusChanged only when its value differs from these.
        /// </summary>
        private long lastRemoteBoxDigitalInputs;
        private long lastRemoteBoxDigitalOutputs;
        /// <summary>
        /// True while RemoteBoxScanLines is waiting. It makes TimerScanLinesElapsed skip its work
        /// and lets PollRemoteBoxDigitalInputs write levels into remoteBoxScanLinesInfo.
        /// </summary>
        private bool remoteBoxScanLines;
        /// <summary>
        /// Target of a scan-lines wait: the device and index to match, and the latest level read.
        /// Created on the first RemoteBoxScanLines call and reused afterwards.
        /// </summary>
        private RemoteBoxScanLinesInfo remoteBoxScanLinesInfo;

        /// <summary>
        /// Monitor object that serializes native calls. ExecuteAction acquires it with a timeout,
        /// and the RemoteBox line methods lock it directly. Monitor locks are reentrant, so
        /// RemoteBoxScanLines can reach ExecuteAction through its poll while it already holds the
        /// lock.
        /// </summary>
        public Object NativeMethodsLock { get; }

        public delegate void ConnectionChangedHandler(object sender, RunTimeEventsArgs.ConnectionChangedEventArgs e);

        /// <summary>
        /// Raised by OnConnectionChanged on the thread that reports the change. During Init that is
        /// the pool thread; after a failed status check it is the status timer's thread.
        /// </summary>
        public event ConnectionChangedHandler ConnectionChanged;

        public struct InstrSampleInjection
        {
            public string sampleLocation;
            public float volume;
        }

        /// <summary>
        /// Index of the matched changer among the interface's devices, 0 until Init finds it.
        /// Init's second scan assigns it again because disconnecting other devices shifts the
        /// indices.
        /// </summary>
        private int ChangerDeviceID { get; set; }
        /// <summary>
        /// Set by StartMonitor and reset by StopMonitor and StopScanLines. GetErrors reads the
        /// error stacks only while it is set. Motion methods call StopMonitor before
        /// FinalizeAction, so their failures come from errors that the monitor's ticks already
        /// read.
        /// </summary>
        private readonly System.Threading.ManualResetEvent trapErrors = new System.Threading.ManualResetEvent(false);

        public delegate void InstrumentStateChangedHandler(object sender, RunTimeEventsArgs.StateNotificationEventArgs e);

        public event InstrumentStateChangedHandler InstrumentStateChanged;

        /// <summary>
        /// Motion monitor timer. Each tick switches it off, polls status, positions and errors, and
        /// turns it back on only while timerEnabled is set. The first tick comes after 1 ms, later
        /// ticks every 250 ms.
        /// </summary>
        private readonly System.Timers.Timer pollingTimer = new System.Timers.Timer();

        /// <summary>
        /// Connection watchdog started once Init reports Connected. It ticks first after 1 ms and
        /// then every 500 ms, and a failed Status call makes it run Disconnect.
        /// </summary>
        private readonly System.Timers.Timer statusPollingTimer = new System.Timers.Timer();

        /// <summary>
        /// Polls RemoteBox inputs every 250 ms between StartScanLines and StopScanLines. It skips
        /// its work while RemoteBoxScanLines is polling on its own.
        /// </summary>
        private readonly System.Timers.Timer scanLinesTimer = new System.Timers.Timer();

        /// <summary>
        /// Set by Stop and reset by InitializeAction at the start of each action. IsStopped reads
        /// it so that Wait and WaitForIdle end early.
        /// </summary>
        private readonly System.Threading.ManualResetEvent stop = new System.Threading.ManualResetEvent(false);

        /// <summary>
        /// Set when Connected is reported and reset by Disconnect; IsConnected and WaitForConnect
        /// read it. systemFailed is set by any connection report that carries an error.
        /// </summary>
        private readonly System.Threading.ManualResetEvent systemConnected = new System.Threading.ManualResetEvent(false);
        private readonly System.Threading.ManualResetEvent systemFailed = new System.Threading.ManualResetEvent(false);

        public delegate void StatusChangedHandler(object sender, RunTimeEventsArgs.SpStatusChangedEventArgs e);

        /// <summary>
        /// Raised through RaiseStatusChanged for property updates. Handlers run on the timer, Init
        /// or caller thread that produced the change. Some of them run while NativeMethodsLock is
        /// held, for example from RemoteBoxSetLines and RemoteBoxScanLines.
        /// </summary>
        public event StatusChangedHandler StatusChanged;

        /// <summary>
        /// Tell a running tick whether to turn its timer back on. The elapsed handlers switch their
        /// timer off while they work and restore Enabled from these events in finally, so a
        /// StopMonitor or StopStatusPolling made during a tick is kept.
        /// </summary>
        private readonly System.Threading.ManualResetEvent timerEnabled = new System.Threading.ManualResetEvent(false);
        private readonly System.Threading.ManualResetEvent statusTimerEnabled = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Sleep handle for Wait. Wait resets it and then waits on it, and Stop sets it to cut the
        /// current wait short.
        /// </summary>
        private readonly System.Threading.ManualResetEvent mWait = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Set by the error-stack readers when they read a non-empty error and cleared by
        /// InitializeAction. FinalizeAction turns an Ok result into CommError while it is set.
        /// </summary>
        private readonly System.Threading.ManualResetEvent errorOccurred = new System.Threading.ManualResetEvent(false);
        /// <summary>
        /// Last reported positions. A poll raises StatusChanged only when its reading differs; arm
        /// angles are compared with a tolerance of 0.00001.
        /// </summary>
        private float mLastArmPosition = -9999;
        private int mLastLiftPosition = -1;
        private int mLastRackPosition = -1;
        /// <summary>
        /// Written by PollStatus from the timer thread and reset to StatUndefined before each
        /// WaitForIdle, so a stale idle cannot end the wait early.
        /// </summary>
        private DeviceState mLastStatus = DeviceState.StatUndefined;

        public int DeviceCount { get; set; }

        /// <summary>
        /// Maps an interface device index to its serial text, for devices typed 800 or the
        /// RemoteBox type. Init's second scan fills it, and GetDeviceIdFromSerialNumber searches it
        /// by serial.
        /// </summary>
        internal readonly Dictionary<int, string> msbDeviceIdDictionary = new Dictionary<int, string>();

        /// <summary>
        /// Dosino and RemoteBox slots that GetMSBDevices finds after InitPos. The RemoteBox pollers
        /// walk this list.
        /// </summary>
        internal List<InstrumentMsbDevice> MsbDevices { get; private set; }

        /// <summary>
        /// Native interface wrapper. Dispose sets it to null, so a native call made after Dispose
        /// throws NullReferenceException.
        /// </summary>
        public Communication.OEMInterface NativeMethods { get; set; }

        /// <summary>
        /// Set by ApplyRack from the changer's rack code. RequestRackName and RaiseRackCodeChanged
        /// map it to a rack name through the embedded XML.
        /// </summary>
        public int RackCode { get; set; }

        /// <summary>
        /// Only creates objects and wires the timer handlers; all timers start disabled and no
        /// native call is made before Init.
        /// </summary>
        public SampleProcessor()
        {
            NativeMethodsLock = new object();
            // Replaced by the real interface only through InitVelvivelOEMInterface in Init; until
            // then no device is selected.
            NativeMethods = new Communication.OEMInterface(string.Empty);
            MsbDevices = new List<InstrumentMsbDevice>();
            lastRemoteBoxDigitalInputs = -1;
            lastRemoteBoxDigitalOutputs = -1;
            remoteBoxScanLines = false;

            Debug.Log(1, "start");

            pollingTimer.Enabled = false;
            pollingTimer.Elapsed += TimerElapsed;
            // An interval of 1 ms makes the first tick follow right after the timer is enabled.
            // The handlers raise it to 250 or 500 ms after each tick.
            pollingTimer.Interval = 1;

            statusPollingTimer.Enabled = false;
            statusPollingTimer.Elapsed += StatusTimerElapsed;
            statusPollingTimer.Interval = 1;

            scanLinesTimer.Enabled = false;
            scanLinesTimer.Elapsed += TimerScanLinesElapsed;
            scanLinesTimer.Interval = 250;

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Clears NativeMethods and disposes the listed handles and timers. Any exception is logged
        /// and not rethrown.
        /// </summary>
        public void Dispose()
        {
            Debug.Log(1, string.Empty);

            try
            {
                NativeMethods = null;

                stop?.Dispose();
                systemConnected?.Dispose();
                pollingTimer?.Dispose();
                timerEnabled?.Dispose();
                scanLinesTimer?.Dispose();
                trapErrors?.Dispose();
                mWait?.Dispose();
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }
        }

        /// <summary>
        /// Sends a raw query string to the changer. response holds whatever the interface wrote, or
        /// stays empty when the lock could not be taken, and in that case the method returns
        /// CommError.
        /// </summary>
        public ReturnState GetConfiguration(string query, out string response)
        {
            var result = ReturnState.CommError;
            string queryResponse = string.Empty;

            // If the lock cannot be taken, result stays CommError and response stays empty.
            if (!ExecuteAction(() => { result = NativeMethods.Query(ChangerDeviceID, query, ref queryResponse); }, out string action))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + action);
            }

            response = queryResponse;

            if (result != ReturnState.Ok)
            {
                Debug.LogError(1, $"GetDeviceType : {result}");
            }

            return result;
        }

        /// <summary>
        /// Builds the MSB list by querying each slot through the changer. A Dosino entry needs a
        /// serial other than "0" and a volume other than "0". A RemoteBox entry needs the slot's
        /// RemBox type to equal DEVICE_REMOTE_BOX, so one index can add both kinds. Replies have
        /// the form name=value, which is why each one is checked for '=' before ExtractReplyValue.
        /// </summary>
        private List<InstrumentMsbDevice> GetMSBDevices()
        {
            List<InstrumentMsbDevice> lst = new List<InstrumentMsbDevice>();

            // At most three MSB slots are probed, indices 0 to 2, for a Dosino and for a RemoteBox.
            for (int indx = 0; indx < 3; indx++)
            {
                string serial = string.Empty;
                string version = string.Format("0.SYS.Info.Assembly.DosUnits.{0}.Serial=$Q", indx);

                if ((NativeMethods.Query(ChangerDeviceID, version, ref serial) == ReturnState.Ok) && (serial != string.Empty) && (serial.Contains("=")))
                {
                    // The extracted serial must already be a value in msbDeviceIdDictionary, or
                    // GetDeviceIdFromSerialNumber throws. That exception leaves GetMSBDevices, and
                    // Init's catch then reports Disconnected with an Unknown error.
                    string serialno = ExtractReplyValue(serial);
                    serialno = CleanupReply(serialno);

                    if (serialno != "0")
                    {
                        serial = string.Empty;
                        version = string.Format("0.SYS.Info.Assembly.DosUnits.{0}.ExV=$Q", indx);

                        if ((NativeMethods.Query(ChangerDeviceID, version, ref serial) == ReturnState.Ok) && (serial != string.Empty) && (serial.Contains("=")))
                        {
                            string syrvolume = ExtractReplyValue(serial);

                            if (syrvolume != "0")
                            {
                                lst.Add(new InstrumentMsbDevice
                                {
                                    Index = indx,
                                    Type = "800",
                                    Description = string.Format("Dosino(MSB {0})", indx + 1),
                                    Name = "DosUnits",
                                    DeviceId = GetDeviceIdFromSerialNumber(serialno),
                                    Serial = serialno,
                                    Volume = syrvolume
                                });
                            }
                        }
                        else
                        {
                            Debug.Log(1, $"No valid response. query={version}, response={serial}");
                        }
                    }
                }
                else
                {
                    Debug.Log(1, $"No valid response. query={version}, response={serial}");
                }

                // A RemoteBox slot is listed from its type and tagged RemoteBoxDeviceID; every RemoteBox call reaches the box through the changer.
                string boxType = string.Empty;
                if ((NativeMethods.Query(ChangerDeviceID, string.Format("0.SYS.Info.Assembly.RemBox.{0}.Type=$Q", indx), ref boxType) == ReturnState.Ok)
                    && boxType.Contains("=") && CleanupReply(ExtractReplyValue(boxType)) == DEVICE_REMOTE_BOX)
                {
                    lst.Add(new InstrumentMsbDevice
                    {
                        Index = indx,
                        Type = DEVICE_REMOTE_BOX,
                        Description = string.Format("Remote Box (MSB {0})", indx + 1),
                        Name = "RemBox",
                        DeviceId = RemoteBoxDeviceID
                    });
                }
            }
            return lst;
        }

        /// <summary>
        /// Reverse lookup over the index-to-serial map. With duplicate serials, FirstOrDefault
        /// returns the first entry in enumeration order. An unknown serial throws.
        /// </summary>
        private int GetDeviceIdFromSerialNumber(string serialNumber)
        {
            if (msbDeviceIdDictionary.ContainsValue(serialNumber))
            {
                return msbDeviceIdDictionary.FirstOrDefault(x => x.Value == serialNumber).Key;
            }

            throw new Exception("No deviceId for serial number " + serialNumber);
        }

        /// <summary>
        /// Reads the type of stirrer 0 through a query. stirrerType is empty when the lock times
        /// out or when the reply has no '=', because ExtractReplyValue then yields empty text.
        /// </summary>
        public ReturnState GetStirrerType(out string stirrerType)
        {
            var result = ReturnState.CommError;
            string localStirrerType = string.Empty;

            if (!ExecuteAction(() =>
            {
                string query = "0.SYS.Info.Assembly.Stirrer.0.Type=$Q";
                string type = string.Empty;
                result = NativeMethods.Query(ChangerDeviceID, query, ref type);
                localStirrerType = ExtractReplyValue(type);
                localStirrerType = CleanupReply(localStirrerType);
            }, out string action))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + action);
            }

            stirrerType = localStirrerType;

            if (result != ReturnState.Ok)
            {
                Debug.LogError(1, $"result={result}");
            }
            else
            {
                Debug.Log(1, "stirrerType=" + stirrerType);
            }

            return result;
        }

        /// <summary>
        /// Returns the type text for an interface device index, or empty text when the call fails
        /// or the lock times out. Init compares it with "858", "800" and the RemoteBox type.
        /// </summary>
        private string GetDeviceType(int deviceID)
        {
            string type = string.Empty;
            var result = ReturnState.CommError;

            if (!ExecuteAction(() => { result = NativeMethods.GetDeviceType(deviceID, ref type); }, out string action))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + action);
            }

            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(GetDeviceType), deviceID, result);
            }

            return type;
        }

        /// <summary>
        /// Returns the changer's assembly device type after cleanup. StopAllDevices compares it
        /// with "0858.0020" to decide whether to set the pump to 0. If the lock times out, result
        /// stays Ok, and the empty reply goes to ExtractReplyValue, which yields empty text.
        /// </summary>
        public string GetDeviceTypeAssembly()
        {
            Debug.Log(1, "start");

            string deviceType = string.Empty;

            try
            {
                string reply = string.Empty;
                var result = ReturnState.Ok;

                if (!ExecuteAction(() => { result = NativeMethods.Query(ChangerDeviceID, "0.SYS.Info.Assembly.DeviceType=$Q", ref reply); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(NativeMethods.Query), ChangerDeviceID, result);
                }
                else
                {
                    Debug.LogFormat(1, "response: {0}", reply);

                    deviceType = ExtractReplyValue(reply);

                    Debug.LogFormat(1, "type: {0}", deviceType);
                }
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");

            return CleanupReply(deviceType);
        }

        /// <summary>
        /// Returns the changer's program version text, or empty text when the lock times out.
        /// </summary>
        public string GetProgramVersion()
        {
            var programVersion = string.Empty;
            var result = ReturnState.Ok;

            if (!ExecuteAction(() => { result = NativeMethods.GetProgramVersion(ChangerDeviceID, ref programVersion); }, out string action))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + action);
            }

            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(NativeMethods.GetProgramVersion), ChangerDeviceID, result);
            }

            return programVersion;
        }

        /// <summary>
        /// Returns 0 when the native call fails or the lock times out. ApplyRack then looks 0 up in
        /// the rack mapping like any other code.
        /// </summary>
        private int GetRackCode()
        {
            Debug.Log(1, "start");

            var code = 0;
            var result = ReturnState.CommError;

            if (!ExecuteAction(() => { result = NativeMethods.RackCode(ChangerDeviceID, ref code); }, out string action))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + action);
            }

            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(NativeMethods.RackCode), ChangerDeviceID, result);
            }

            Debug.LogFormat(1, "code: {0}", code);
            Debug.Log(1, "end");
            return code;
        }

        /// <summary>
        /// Returns at once, because the work runs on a thread-pool thread; callers learn the
        /// outcome from ConnectionChanged or WaitForConnect. Once the changer is found, the steps
        /// run in this order: wait for idle, config read/write, rack reset, a 5 s wait, wait for
        /// idle, load the rack, wait for idle, InitPos, MSB scan, report Connected, start status
        /// polling.
        /// </summary>
        public void Init(int serialNumber)
        {
            Debug.Log(1, $"serialNumber={serialNumber}");

            ThreadPool.QueueUserWorkItem(delegate
            {
                // The name is set only when the pooled thread has none yet, since pool threads are
                // reused between work items.
                if (Thread.CurrentThread.Name == null) Thread.CurrentThread.Name = "InitSP";
                // Connecting is reported with NoError, so it sets neither systemConnected nor
                // systemFailed.
                OnConnectionChanged(RunTimeEventsArgs.ConnectionError.NoError, RunTimeEventsArgs.ConnectionState.Connecting);

                Debug.Log(1, "start");

                try
                {
                    // The counter drops on every attempt, so with 4 there are up to five; a failed
                    // interface init retries at once.
                    var retries = 4;
                    var result = false;

                    while (!result && retries >= 0)
                    {
                        Debug.Log(1, $"{nameof(NativeMethods.InitVelvivelOEMInterface)}()");
                        bool initInterfaceRetVal = NativeMethods.InitVelvivelOEMInterface();
                        retries--;

                        if (initInterfaceRetVal)
                        {
                            // Both serials are padded to five characters with zeros. For example,
                            // 42 becomes "00042" and matches a native serial "42". PadLeft never
                            // shortens a string, so longer serials are compared unchanged.
                            var serial = serialNumber.ToString().PadLeft(5, '0');
                            var devicesToDisconnect = new List<int>();

                            var numberOfDevices = NativeMethods.GetNumberOfDevices();

                            for (var id = 0; id < numberOfDevices; id++)
                            {
                                var serialNumberFromNative = GetDeviceSerialNumber(id);
                                var type = GetDeviceType(id);

                                Debug.Log(1, string.Format("GetDeviceSerialNumber({0})={1}", id, serialNumberFromNative));
                                Debug.Log(1, string.Format("GetDeviceType({0})={1}", id, type));

                                var serialNumberFromNativePadded = serialNumberFromNative.PadLeft(5, '0');

                                Debug.LogFormat(1, "sp serial: " + serialNumberFromNativePadded + ", user serial: " + serial);

                                // Only type 858 devices are sample changers. Other changers with
                                // the wrong serial are disconnected so they are not left open,
                                // highest id first, because a disconnect moves the later devices
                                // down.
                                if (type == "858")
                                {
                                    if (serialNumberFromNativePadded.Equals(serial, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        ChangerDeviceID = id;
                                        result = true;
                                    }
                                    else
                                    {
                                        devicesToDisconnect.Insert(0, id);
                                    }
                                }
                            }

                            foreach (int id in devicesToDisconnect)
                            {
                                NativeMethods.Disconnect(id);
                                Debug.Log(1, $"-----------  Disconnecting device {id}  -----------------");
                            }

                            //connect to msb devices, get serial number and add to the dictionary.
                            numberOfDevices = NativeMethods.GetNumberOfDevices();
                            // Second scan after the disconnects. Indices may have shifted, so the
                            // changer id is found again and the serials of MSB devices are
                            // recorded under their new indices.
                            for (var id = 0; id < numberOfDevices; id++)
                            {
                                var serialNumberFromNative = GetDeviceSerialNumber(id);
                                var type = GetDeviceType(id);

                                Debug.Log(1, string.Format("GetDeviceSerialNumber({0})={1}", id, serialNumberFromNative));
                                Debug.Log(1, string.Format("GetDeviceType({0})={1}", id, type));

                                var serialNumberFromNativePadded = serialNumberFromNative.PadLeft(5, '0');

                                Debug.LogFormat(1, "sp serial: " + serialNumberFromNativePadded + ", user serial: " + serial);

                                if (type == "858")
                                {
                                    if (serialNumberFromNativePadded.Equals(serial, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        ChangerDeviceID = id;
                                    }
                                }
                                else if ((type == "800") || (type == DEVICE_REMOTE_BOX))
                                {
                                    msbDeviceIdDictionary[id] = serialNumberFromNative;
                                }
                            }


                            // Runs only after an attempt that got through interface init but found
                            // no matching changer. It sleeps a random 0 to 19 seconds before the
                            // next attempt, because Random.Next excludes its upper bound of 20.
                            if (!result && retries >= 0)
                            {
                                var random = new Random();
                                var delayToReconnectInSeconds = random.Next(0, DefaultSwingRate);
                                Debug.Log(1, string.Format("Sleeping for {0} seconds before reconnecting ...", delayToReconnectInSeconds));
                                Thread.Sleep(TimeSpan.FromSeconds(delayToReconnectInSeconds));
                            }
                        }
                    }

                    if (result)
                    {
                        // WaitForSamplerIdle has no timeout and ignores Stop, so this thread stays
                        // here until the changer reports idle.
                        WaitForSamplerIdle();
                        ConfigReadWrite();

                        Debug.Log(1, "Resetting...");

                        var state = NativeMethods.RackReset(ChangerDeviceID);

                        // A failed reset or InitPos reports Disconnected with an Unknown error,
                        // which sets systemFailed and ends WaitForConnect with false.
                        if (state == ReturnState.Ok)
                        {
                            Debug.Log(1, "Reset done OK");

                            Debug.Log(1, "wait 5000 ms");
                            Wait(5000);
                            Debug.Log(1, "wait done");

                            Debug.Log(1, "wait for idle ...");
                            WaitForSamplerIdle();
                            Debug.Log(1, "wait for idle done");

                            ApplyRack();

                            WaitForSamplerIdle();

                            state = NativeMethods.InitPos(ChangerDeviceID);

                            if (state == ReturnState.Ok)
                            {
                                // The MSB scan needs msbDeviceIdDictionary from the second device
                                // scan, since it looks up each Dosino serial there.
                                MsbDevices = GetMSBDevices();

                                Thread.Sleep(2000);
                                // systemConnected is set inside this call, before status polling
                                // starts, so WaitForConnect can return before the first watchdog
                                // tick.
                                OnConnectionChanged(RunTimeEventsArgs.ConnectionError.NoError, RunTimeEventsArgs.ConnectionState.Connected);
                                StartStatusPolling();
                                Debug.Log(1, "Connected OK");
                            }
                            else
                            {
                                Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(NativeMethods.InitPos), ChangerDeviceID, state);
                                OnConnectionChanged(RunTimeEventsArgs.ConnectionError.Unknown, RunTimeEventsArgs.ConnectionState.Disconnected);
                            }
                        }
                        else
                        {
                            Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(NativeMethods.RackReset), ChangerDeviceID, state);
                            OnConnectionChanged(RunTimeEventsArgs.ConnectionError.Unknown, RunTimeEventsArgs.ConnectionState.Disconnected);
                        }
                    }
                    else
                    {
                        // NoDevicesFound sets systemFailed, so WaitForConnect returns false
                        // without waiting out its timeout.
                        Debug.LogWarning(1, $"Unable to find sample processor with serial number {serialNumber}");
                        OnConnectionChanged(RunTimeEventsArgs.ConnectionError.NoDevicesFound, RunTimeEventsArgs.ConnectionState.Disconnected);
                    }
                }
                catch (Exception exception)
                {
                    Debug.LogErrorFormat(1, "{0}", exception);
                    // Any exception here is reported as a disconnect with an error, which sets
                    // systemFailed and so ends WaitForConnect.
                    OnConnectionChanged(RunTimeEventsArgs.ConnectionError.Unknown, RunTimeEventsArgs.ConnectionState.Disconnected);
                }

                Debug.Log(1, "end");
            });

            Debug.Log(1, "end");
        }

        /// <summary>
        /// The event is set before the timer is enabled, so the first tick's finally block keeps
        /// the timer running.
        /// </summary>
        private void StartStatusPolling()
        {
            Debug.Log(1, string.Empty);

            statusTimerEnabled.Set();
            statusPollingTimer.Enabled = true;
        }

        /// <summary>
        /// The event is reset first, so a tick already running reads it in finally and leaves the
        /// timer off.
        /// </summary>
        private void StopStatusPolling()
        {
            Debug.Log(1, string.Empty);

            statusTimerEnabled.Reset();
            statusPollingTimer.Enabled = false;
        }

        /// <summary>
        /// Sends InitPos under the lock and returns its result, or CommError when the lock times
        /// out. It neither resets the changer nor reloads the rack.
        /// </summary>
        public ReturnState InitializeRackPosition()
        {
            Debug.Log(1, "start");

            Debug.Log(1, "Initializing Rack Position...");
            var result = ReturnState.CommError;

            if (!ExecuteAction(() =>
            {
                result = NativeMethods.InitPos(ChangerDeviceID);

                if (result == ReturnState.Ok)
                {
                    Debug.Log(1, "Initialize Rack Position done and succeeded");
                }
            }, out string action))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + action);
            }

            Debug.Log(1, "end");

            return result;
        }

        public bool IsConnected()
        {
            // A zero timeout only reads the event. Disconnect, also on a lost device, resets it.
            return systemConnected.WaitOne(0);
        }

        /// <summary>
        /// Repeats Init's post-connect sequence: reset, a 5 s wait that Stop can cut short, wait
        /// for idle, InitPos, wait for idle, then reload the rack definition. Each step runs only
        /// if the previous one returned Ok. Failures are only logged, since nothing is returned or
        /// raised.
        /// </summary>
        public void RackInitialize()
        {
            Debug.Log(1, "start");

            Debug.Log(1, "Resetting...");
            var result = ReturnState.CommError;

            if (!ExecuteAction(() => { result = NativeMethods.RackReset(ChangerDeviceID); }, out string action))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + action);
            }

            if (result == ReturnState.Ok)
            {
                Debug.Log(1, "Reset done OK");

                Debug.Log(1, "wait 5000 ms");
                Wait(5000);
                Debug.Log(1, "wait done");

                Debug.Log(1, "wait for idle ...");
                WaitForSamplerIdle();
                Debug.Log(1, "wait for idle done");

                Debug.Log(1, "InitPos ...");

                if (!ExecuteAction(() => { result = NativeMethods.InitPos(ChangerDeviceID); }, out action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result == ReturnState.Ok)
                {
                    Debug.Log(1, "wait for idle ...");
                    WaitForSamplerIdle();
                    Debug.Log(1, "wait for idle done");

                    ApplyRack();
                }
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Holds NativeMethodsLock for the whole wait. It polls the inputs every 250 ms until the
        /// masked level matches, timeOut seconds pass, or the token is cancelled. Meanwhile other
        /// ExecuteAction callers wait up to 60 s for the lock and then give up without running.
        /// </summary>
        public bool RemoteBoxScanLines(CancellationToken cancellationToken, int index, string inputSignal, int timeOut)
        {
            var result = false;

            try
            {
                lock (NativeMethodsLock)
                {
                    // Lines marked * match any level, so "1*0" waits for the lines 101 in binary
                    // (mask 5) to read 100, which is 4.
                    var bitMapStr = inputSignal.Replace('*', '0');
                    var levelToBeChecked = (int)Convert.ToInt64(bitMapStr, 2);
                    // Characters other than 0, 1 and * make Convert throw FormatException. The
                    // catch below handles it and the method returns false.
                    var linesToBeChecked = (int)Convert.ToInt64(inputSignal.Replace('0', '1').Replace('*', '0'), 2);
                    // A level of -1 has not been read yet and matches nothing.
                    bool LinesMatch() => remoteBoxScanLinesInfo.Level >= 0 && (remoteBoxScanLinesInfo.Level & linesToBeChecked) == levelToBeChecked;
                    Debug.LogFormat(1, "DeviceID  = {0}. Index = {1}, bitMapString = {2})", RemoteBoxDeviceID, index, bitMapStr);

                    // Set before the first poll, so PollRemoteBoxDigitalInputs writes the level
                    // into remoteBoxScanLinesInfo and the scan-lines timer skips its ticks during
                    // this wait.
                    remoteBoxScanLines = true;
                    var maxTimeOutinMilliSeconds = Convert.ToInt32(TimeSpan.FromSeconds(timeOut).TotalMilliseconds);

                    if (remoteBoxScanLinesInfo == null)
                    {
                        remoteBoxScanLinesInfo = new RemoteBoxScanLinesInfo();
                    }

                    // Uses RemoteBoxDeviceID, the same DeviceId that GetMSBDevices gives RemoteBox
                    // entries, so the poller's DeviceID and Index test can match.
                    remoteBoxScanLinesInfo.DeviceID = RemoteBoxDeviceID;
                    remoteBoxScanLinesInfo.Index = index;
                    // Cleared so that a level left from an earlier wait cannot satisfy this one.
                    remoteBoxScanLinesInfo.Level = -1;

                    var startTime = DateTime.Now;

                    var autoResetEvent = new AutoResetEvent(false);

                    while (!cancellationToken.IsCancellationRequested)
                    {
                        // Time left before the timeout. With a timeOut of 0 or less, the loop
                        // breaks on its first pass before any poll, and the method returns false.
                        var diff = TimeSpan.FromMilliseconds(maxTimeOutinMilliSeconds - (DateTime.Now - startTime).TotalMilliseconds);

                        if (LinesMatch() || (diff.TotalMilliseconds <= 0))
                        {
                            break;
                        }

                        PollRemoteBoxDigitalInputs();

                        // A local event that nothing sets, used as a 250 ms sleep, so a
                        // cancellation is seen at most one interval late.
                        autoResetEvent.WaitOne(250, false);
                    }

                    if (LinesMatch())
                    {
                        result = true;
                    }
                }
            }
            catch (Exception exception)
            {
                remoteBoxScanLines = false;
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            remoteBoxScanLines = false;

            return result;
        }

        public void RemoteBoxSetLines(int index, int mask, int level, int pulse)
        {
            try
            {
                lock (NativeMethodsLock)
                {
                    string initialBitMapString = string.Empty;
                    var result = NativeMethods.GetDigitalOutputs(ChangerDeviceID, index, ref initialBitMapString);

                    if (result == ReturnState.Ok)
                    {
                        result = NativeMethods.SetDigitalOutputs(ChangerDeviceID, mask, level);

                        if (result == ReturnState.Ok)
                        {
                            // Passing true forces a StatusChanged for the outputs even when the
                            // bitmap equals the last one reported.
                            PollRemoteBoxDigitalOutputs(true);

                            if (pulse > 0)
                            {
                                Thread.Sleep(pulse);

                                // The saved bitmap is restored only when the read returned text.
                                // An empty reply leaves the pulsed level in place.
                                if (!string.IsNullOrEmpty(initialBitMapString))
                                {
                                    var value = Convert.ToInt64(initialBitMapString, 2);

                                    result = NativeMethods.SetDigitalOutputs(ChangerDeviceID, mask, (int)value);

                                    if (result == ReturnState.Ok)
                                    {
                                        PollRemoteBoxDigitalOutputs(true);
                                    }
                                }
                            }
                        }
                        else
                        {
                            Debug.LogError(1, $"SetDigitalOutputs: index={index}, mask={mask}, level={level}, pulse={pulse}, result={result}");
                        }
                    }
                    else
                    {
                        Debug.LogError(1, $"GetDigitalOutputs: index={index}, mask={mask}, level={level}, pulse={pulse}, result={result}");
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }
        }

        /// <summary>
        /// Shuts the native interface down under the lock. It does not stop status polling or
        /// report a connection change; Disconnect does both.
        /// </summary>
        public void Shutdown()
        {
            Debug.Log(1, string.Empty);

            if (!ExecuteAction(() => { NativeMethods.Shutdown(); }, out string action))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + action);
            }
        }

        /// <summary>
        /// Stops status polling and resets systemConnected before the native disconnect. It reports
        /// Disconnected with NoError, which leaves systemFailed alone. When StatusTimerElapsed
        /// calls it, the reset statusTimerEnabled makes that tick's finally leave the timer off.
        /// Returns CommError when the lock times out.
        /// </summary>
        public ReturnState Disconnect()
        {
            Debug.Log(1, string.Empty);

            var result = ReturnState.CommError;

            StopStatusPolling();
            systemConnected.Reset();
            OnConnectionChanged(RunTimeEventsArgs.ConnectionError.NoError, RunTimeEventsArgs.ConnectionState.Disconnected);

            if (!ExecuteAction(() =>
            {
                result = NativeMethods.Disconnect(ChangerDeviceID);
                NativeMethods.Shutdown();
            }, out string action))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + action);
            }

            return result;
        }

        /// <summary>
        /// The events are set before the timer starts, so the first tick's finally keeps the timer
        /// running. mLastStatus is cleared so that a stale idle cannot satisfy the next
        /// WaitForIdle.
        /// </summary>
        private void StartMonitor()
        {
            Debug.Log(1, "start");

            timerEnabled.Set();
            trapErrors.Set();
            mLastStatus = DeviceState.StatUndefined;

            pollingTimer.Interval = 1;
            pollingTimer.Enabled = true;
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Reports the current RemoteBox outputs once, then starts the 250 ms input poll.
        /// </summary>
        public void StartScanLines()
        {
            Debug.Log(1, "start");

            mLastStatus = DeviceState.StatUndefined;

            PollRemoteBoxDigitalOutputs();

            scanLinesTimer.Interval = 250;
            scanLinesTimer.Enabled = true;
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Sets mWait to end the current Wait and sets stop so the Wait and WaitForIdle loops exit,
        /// then stops the devices. stop stays set until the next InitializeAction, so until then
        /// Wait returns at once, including RackInitialize's 5 s wait.
        /// </summary>
        public void Stop()
        {
            Debug.Log(1, "start");

            mWait.Set();
            stop.Set();
            var result = StopAllDevices();

            if (result != ReturnState.Ok)
            {
                Debug.LogErrorFormat(1, "{0}({2}): {1}", nameof(NativeMethods.StopDevice), result, ChangerDeviceID);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// The events are reset before the timer is disabled, so a tick running now leaves the
        /// timer off in its finally. The interval goes back to 1 ms for the next StartMonitor.
        /// </summary>
        private void StopMonitor()
        {
            Debug.Log(1, "start");

            timerEnabled.Reset();
            trapErrors.Reset();
            pollingTimer.Enabled = false;
            pollingTimer.Stop();
            pollingTimer.Interval = 1;

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Resets trapErrors as StopMonitor does, so GetErrors stops reading the error stacks until
        /// the next StartMonitor.
        /// </summary>
        public void StopScanLines()
        {
            Debug.Log(1, "start");

            trapErrors.Reset();
            scanLinesTimer.Enabled = false;
            scanLinesTimer.Stop();
            scanLinesTimer.Interval = 250;
            Debug.Log(1, "end");
        }

        /// <summary>
        /// Blocks the caller until Init reports Connected (true), reports an error (false), or
        /// seconds pass (false). The index follows the array order, and WaitAny returns the lowest
        /// index when both handles are set.
        /// </summary>
        public bool WaitForConnect(int seconds)
        {
            var eventIndex = WaitHandle.WaitAny(new WaitHandle[]{ systemConnected, systemFailed }, TimeSpan.FromSeconds(seconds));

            switch (eventIndex)
            {
                case 0:
                    return true;
                case 1:
                    //failed immediately
                    Debug.LogError(1, "System failed connecting immediately.");
                    return false;
                case WaitHandle.WaitTimeout:
                    Debug.LogError(1, "Timeout waiting for connection.");
                    return false;
                default:
                    Debug.LogError(1, $"Invalid eventIndex={eventIndex}");
                    return false;
            }
        }

        /// <summary>
        /// Returns empty text when the call fails. It rethrows exceptions after logging them, and
        /// Init's catch then reports a failed connection.
        /// </summary>
        private string GetDeviceSerialNumber(int deviceID)
        {
            Debug.Log(1, $"id={deviceID}");

            var serialNumber = string.Empty;

            try
            {
                var result = ReturnState.CommError;

                if (!ExecuteAction(() => { result = NativeMethods.GetDeviceSerialNumber(deviceID, ref serialNumber); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(NativeMethods.GetDeviceSerialNumber), deviceID, result);
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
                throw;
            }

            Debug.Log(1, "end");
            return serialNumber;
        }

        /// <summary>
        /// Returns 0 when the lock times out.
        /// </summary>
        private int GetNumberOfDevices()
        {
            var result = 0;

            if (!ExecuteAction(() => { result = NativeMethods.GetNumberOfDevices(); }, out string action))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + action);
            }
            return result;
        }

        /// <summary>
        /// Raises the event before setting the wait handles, so ConnectionChanged handlers run
        /// before WaitForConnect can return. Connected sets systemConnected whatever the error. Any
        /// other state sets systemFailed only when error is not NoError, so Connecting and a plain
        /// Disconnect set neither handle.
        /// </summary>
        private void OnConnectionChanged(RunTimeEventsArgs.ConnectionError error, RunTimeEventsArgs.ConnectionState connectionState)
        {
            Debug.Log(1, $"error={error}, connectionState={connectionState}");

            ConnectionChanged?.Invoke(this, new RunTimeEventsArgs.ConnectionChangedEventArgs()
            {
                Error = error,
                ConnectionState = connectionState
            });

            if (connectionState == RunTimeEventsArgs.ConnectionState.Connected)
            {
                systemConnected.Set();
            }
            else if (error != RunTimeEventsArgs.ConnectionError.NoError)
            {
                systemFailed.Set();
            }
        }

        /// <summary>
        /// Off sends rate 0; for example on=false with rate=30 sends 0. Unlike PeristalticPumpRate,
        /// it does no busy/idle reporting and no error collection around the pump call.
        /// </summary>
        internal ReturnState PeristalticPumpOnOff(bool on, int rate)
        {
            Debug.Log(1, "start");

            var result = ReturnState.ArgError;

            try
            {
                rate = on ? rate : 0;
                result = PerPump(rate);
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");

            return result;
        }

        /// <summary>
        /// Errors found by GetErrors turn an OK result into CommError; errorOccurred is cleared
        /// by InitializeAction.
        /// </summary>
        private void FinalizeAction(ref ReturnState result)
        {
            Debug.Log(1, string.Empty);

            // Idle is reported before errors are read, so StatusChanged handlers see idle even for
            // an action that then fails.
            SetControlPanelStatusIdle();

            // GetErrors reads only while trapErrors is set. The motion methods stop the monitor
            // first, so for them errorOccurred reflects what the monitor's ticks already found.
            GetErrors();

            if (errorOccurred.WaitOne(0))
            {
                result = ReturnState.CommError;
            }
        }

        /// <summary>
        /// Wraps the pump call in InitializeAction and FinalizeAction. Busy is reported, stop and
        /// errorOccurred are cleared, and errors found afterwards turn Ok into CommError.
        /// </summary>
        internal ReturnState PeristalticPumpRate(int rate)
        {
            Debug.Log(1, "start");

            var result = ReturnState.CommError;

            try
            {
                InitializeAction();

                result = PerPump(rate);

                FinalizeAction(ref result);
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");

            return result;
        }

        /// <summary>
        /// Sends the rate under the lock and, on Ok, reports it as the PeristalticPumpRate
        /// property. If the lock times out, result keeps its preset value ArgError.
        /// </summary>
        private ReturnState PerPump(int rate)
        {
            Debug.Log(1, $"rate={rate}, ChangerDeviceID={ChangerDeviceID}");

            var result = ReturnState.ArgError;

            try
            {
                if (!ExecuteAction(() => { result = NativeMethods.PerPump(ChangerDeviceID, rate); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogError(1, $"PerPump ({ChangerDeviceID}): {result}");
                }
                else
                {
                    RaiseStatusChanged(new RunTimeEventsArgs.SpStatusChangedEventArgs()
                    {
                        Index = 0,
                        SPProperty = RunTimeEventsArgs.SPProperty.PeristalticPumpRate,
                        Value = rate,
                        Type = ItemValueType.Integer
                    });
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            return result;
        }

        /// <summary>
        /// One-argument overload that wraps TowerStirrer(TowerIndex, rate) in ExecuteAction and
        /// reports the rate on Ok. The inner method takes the lock again through its own
        /// ExecuteAction; Monitor is reentrant, so this nests and does not deadlock.
        /// </summary>
        private void TowerStirrer(int rate)
        {
            Debug.Log(1, "start");

            try
            {
                var result = ReturnState.CommError;

                if (!ExecuteAction(() => { result = TowerStirrer(TowerIndex, rate); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(TowerStirrer), ChangerDeviceID, result);
                }
                else
                {
                    RaiseStatusChanged(new RunTimeEventsArgs.SpStatusChangedEventArgs()
                    {
                        Index = 0,
                        SPProperty = RunTimeEventsArgs.SPProperty.TowerStirrerRate,
                        Value = rate,
                        Type = ItemValueType.Integer
                    });
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Reads the swing angle. On failure pos stays 0f, and that 0 is still returned as a float,
        /// so PollArmPosition compares it like a real reading.
        /// </summary>
        internal void RequestArmPosition(ref object propertyValue, out int itemValueType)
        {
            Debug.Log(1, "start");

            itemValueType = (int)ItemValueType.Float;

            try
            {
                float pos = 0f;
                var result = ReturnState.CommError;

                if (!ExecuteAction(() => { result = NativeMethods.SwingAngle(ChangerDeviceID, TowerIndex, ref pos); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(RequestArmPosition), ChangerDeviceID, result);
                }

                Debug.LogFormat(1, "RequestArmPosition: {0}", pos);

                propertyValue = pos;
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// The native float position is cast to int, which truncates toward zero: 12.7 becomes 12.
        /// Failures give 0.
        /// </summary>
        internal void RequestLiftPosition(ref object propertyValue, out int itemValueType)
        {
            Debug.Log(1, "start");

            itemValueType = (int)ItemValueType.Integer;

            try
            {
                float pos = 0;
                var result = ReturnState.CommError;

                if (!ExecuteAction(() => { result = NativeMethods.LiftPos(ChangerDeviceID, TowerIndex, ref pos); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(RequestLiftPosition), ChangerDeviceID, result);
                }

                Debug.LogFormat(1, "RequestLiftPosition: {0}", pos);

                propertyValue = (int) pos;
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Answers 0 without a native call. A null propertyValue throws even though the value is
        /// then replaced.
        /// </summary>
        internal void RequestPeristalticPumpRate(ref object propertyValue, out int itemValueType)
        {
            if (propertyValue == null)
                throw new ArgumentNullException(nameof(propertyValue));

            itemValueType = (int)ItemValueType.Float;
            propertyValue = 0;
        }

        /// <summary>
        /// Maps the cached RackCode to a name from the embedded XML, or empty text when no Rack
        /// element matches.
        /// </summary>
        internal void RequestRackName(ref object propertyValue, out int itemValueType)
        {
            Debug.Log(1, "start");

            itemValueType = (int)ItemValueType.String;

            try
            {
                propertyValue = GetNameFromRackCode(RackCode);
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Boxes the rack position as an int, 0 when the call fails or the lock times out.
        /// </summary>
        internal void RequestRackPosition(ref object propertyValue, out int itemValueType)
        {
            Debug.Log(1, "start");

            itemValueType = (int)ItemValueType.Integer;

            try
            {
                var pos = 0;
                var result = ReturnState.CommError;

                if (!ExecuteAction(() =>
                {
                    Debug.Log(1, "RequestRackPosition");
                    result = NativeMethods.RackPos(ChangerDeviceID, TowerIndex, ref pos);
                }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(RequestRackPosition), ChangerDeviceID, result);
                }

                Debug.LogFormat(1, "RackPos: {0}", pos);

                propertyValue = pos;
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        internal void RequestRemoteBoxDigitalInputs(int index, ref int propertyValue, out int itemValueType)
        {
            Debug.Log(1, "start");

            itemValueType = (int)ItemValueType.Integer;

            // Queries the changer, not RemoteBoxDeviceID; the changer answers with its first
            // RemoteBox. The index argument is not used.
            var remoteboxDeviceID = ChangerDeviceID;

            try
            {
                var bitMapString = string.Empty;
                var result = ReturnState.CommError;

                if (!ExecuteAction(() => { result = NativeMethods.GetDigitalInputs(remoteboxDeviceID, ref bitMapString); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(bitMapString), remoteboxDeviceID, bitMapString);
                }
                else
                {
                    Debug.LogFormat(1, "RequestRemoteBoxDigitalInputs({1}): {0}", remoteboxDeviceID, bitMapString);
                    // The inputs arrive as base 2 text, so "101" gives 5. Text that doesn't parse
                    // throws FormatException, which is caught below and leaves propertyValue
                    // unchanged.
                    propertyValue = Convert.ToInt32(bitMapString, 2);
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Like RequestRemoteBoxDigitalInputs it addresses the changer, but it passes index on to
        /// GetDigitalOutputs. propertyValue stays unchanged on any failure.
        /// </summary>
        internal void RequestRemoteBoxDigitalOutputs(int index, ref long propertyValue, out int itemValueType)
        {
            Debug.Log(1, "start");

            itemValueType = (int)ItemValueType.Integer;

            var remoteboxDeviceID = ChangerDeviceID;

            try
            {
                var bitMapString = string.Empty;
                var result = ReturnState.CommError;

                if (!ExecuteAction(() => { result = NativeMethods.GetDigitalOutputs(remoteboxDeviceID, index, ref bitMapString); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(bitMapString), remoteboxDeviceID, bitMapString);
                }
                else
                {
                    Debug.LogFormat(1, "RequestRemoteBoxDigitalInputs({1}): {0}", remoteboxDeviceID, bitMapString);
                    propertyValue = Convert.ToInt32(bitMapString, 2);
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Boxes the DeviceState read, or StatUndefined when the call fails or the lock times out.
        /// </summary>
        internal void RequestStatus(ref object propertyValue, out int itemValueType)
        {
            Debug.Log(1, "start");

            itemValueType = (int)ItemValueType.Integer;

            try
            {
                var state = DeviceState.StatUndefined;
                var result = ReturnState.CommError;

                if (!ExecuteAction(() => { result = NativeMethods.StateOfDevice(ChangerDeviceID, ref state); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(RequestStatus), ChangerDeviceID, result);
                }

                Debug.LogFormat(1, "RequestStatus({1}): {0}", state, ChangerDeviceID);

                propertyValue = state;
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        internal void RequestTowerStirrerRate(ref object propertyValue, out int itemValueType)
        {
            if (propertyValue == null)
                throw new ArgumentNullException(nameof(propertyValue));

            itemValueType = (int)ItemValueType.Float;
            propertyValue = 0;
        }

        /// <summary>
        /// Lift starts the monitor only on Ok, and only then does this method wait for idle, stop
        /// the monitor and finalize. A failed Lift returns its error at once.
        /// </summary>
        internal ReturnState TowerLift(int depth)
        {
            Debug.Log(1, "start");

            var result = ReturnState.CommError;

            try
            {
                InitializeAction();

                result = Lift(TowerIndex, depth, DefaultLiftRate);

                if (result == ReturnState.Ok)
                {
                    // WaitForIdle ends when the monitor's PollStatus stores idle or when Stop is
                    // called; it has no timeout.
                    WaitForIdle($"after Lift(TowerIndex={TowerIndex}), (depth={depth}), (DefaultLiftRate={DefaultLiftRate})");
                    StopMonitor();
                    FinalizeAction(ref result);
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
            return result;
        }

        /// <summary>
        /// Follows the same pattern as TowerLift, moving to rackPosition with the default shift
        /// rate, direction and swing rate.
        /// </summary>
        internal ReturnState TowerMove(int rackPosition)
        {
            Debug.Log(1, "start");

            var result = ReturnState.CommError;

            try
            {
                InitializeAction();

                result = Move(TowerIndex, rackPosition, DefaultShiftRate, DefaultDirection, DefaultSwingRate);

                if (result == ReturnState.Ok)
                {
                    WaitForIdle($"after Move(TowerIndex={TowerIndex}), (rackPosition={rackPosition}), (DefaultShiftRate={DefaultShiftRate}), (DefaultDirection={DefaultDirection}), (DefaultSwingRate={DefaultSwingRate})");
                    StopMonitor();
                    FinalizeAction(ref result);
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");

            return result;
        }

        /// <summary>
        /// Sends StirTower to the changer for the given tower. Rate 0 is what the Off path and
        /// StopAllDevices use to stop it.
        /// </summary>
        private ReturnState TowerStirrer(int towerIndex, int rate)
        {
            Debug.Log(1, $"towerIndex={towerIndex}, rate{rate}");

            var result = ReturnState.CommError;

            try
            {
                if (!ExecuteAction(() =>
                {
                    Debug.Log(1, $"StirTower [rate={rate}]");
                    result = NativeMethods.StirTower(ChangerDeviceID, towerIndex, rate);
                }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogError(1, $"result={result}");
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");

            return result;
        }

        /// <summary>
        /// Off maps to rate 0. Unlike TowerStirrer(int), it does not raise TowerStirrerRate.
        /// </summary>
        internal ReturnState TowerStirrerOnOff(bool on, int rate)
        {
            Debug.Log(1, $"on={on}, rate{rate}");

            var result = ReturnState.CommError;

            try
            {
                rate = on ? rate : 0;
                result = TowerStirrer(TowerIndex, rate);
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");

            return result;
        }

        internal ReturnState TowerStirrerRate(int rate)
        {
            Debug.Log(1, "start");

            var result = ReturnState.CommError;

            try
            {
                result = TowerStirrer(TowerIndex, rate);
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");

            return result;
        }

        /// <summary>
        /// Starts an action: it reports busy, clears stop so an earlier Stop doesn't end this
        /// action's waits, and clears errorOccurred so FinalizeAction sees errors read from this
        /// point on.
        /// </summary>
        private void InitializeAction()
        {
            SetControlPanelStatusBusy();
            stop.Reset();
            errorOccurred.Reset();
        }

        /// <summary>
        /// Starts the monitor itself before commanding, because WaitForIdle ends only on an idle
        /// seen by the monitor's PollStatus. The same monitor then covers the swing, and a 1 s
        /// sleep precedes each wait.
        /// </summary>
        internal ReturnState TowerSwing(double angle)
        {
            Debug.Log(1, $"angle={angle}");

            var result = ReturnState.CommError;

            try
            {
                InitializeAction();
                Thread.Sleep(SamplerPollDelay);

                StartMonitor();
                // Waits for the unit to be idle before the swing, unlike Lift and Move. A Stop
                // during this wait ends the action without the swing.
                WaitForIdle($"before Swing(ChangerDeviceID={ChangerDeviceID}), (TowerIndex={TowerIndex}), (angle={angle}), (DefaultSwingRate={DefaultSwingRate})");

                // result still holds CommError here, so a stopped swing returns CommError.
                if (IsStopped())
                {
                    StopMonitor();
                    FinalizeAction(ref result);
                    return result;
                }

                if (!ExecuteAction(() =>
                {
                    Debug.Log(1, "Swing");
                    result = NativeMethods.Swing(ChangerDeviceID, TowerIndex, (float) angle, DefaultSwingRate);
                }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}, {2}): {3}", nameof(NativeMethods.Swing), TowerIndex, TowerIndex, result);
                    StopMonitor();
                    FinalizeAction(ref result);
                }
                else
                {
                    Thread.Sleep(SamplerPollDelay);
                    WaitForIdle($"after Swing(ChangerDeviceID={ChangerDeviceID}), (TowerIndex={TowerIndex}), (angle={angle}), (DefaultSwingRate={DefaultSwingRate})");
                    StopMonitor();
                    FinalizeAction(ref result);
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");

            return result;
        }

        /// <summary>
        /// Splits on the escaped text sequences \r\n and \n (backslash characters, not line breaks)
        /// and returns the text after the first '=' of the first part. For example, a reply
        /// "A=5\r\nB=6" in escaped text gives "5". With no '=', the index 1 access throws, and the
        /// catch yields empty text. Text after a second '=' is dropped.
        /// </summary>
        private static string ExtractReplyValue(string reply)
        {
            string deviceValue = string.Empty;

            try
            {
                var splits = reply.Split(new[] { "\\r\\n", "\\n" }, StringSplitOptions.None);
                if (splits.Any())
                {
                    var valueSplits = splits[0].Split(new[] { "=" }, StringSplitOptions.None);
                    if (valueSplits.Any())
                    {
                        deviceValue = valueSplits[1];
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogError(1, "Exception=" + exception.Message + ", reply=" + reply);
            }
            return CleanupReply(deviceValue);
        }

        /// <summary>
        /// Removes each real CR LF followed by '0'; for example "12\r\n0" becomes "12". Other line
        /// breaks stay.
        /// </summary>
        private static string CleanupReply(string reply)
        {
            return reply.Replace("\r\n0", "");
        }

        /// <summary>
        /// Falls back to the global description when the specific one is empty. Returns empty text
        /// when the lookup throws.
        /// </summary>
        private static string GetErrorDescription(string errorCode)
        {
            var strErrDescription = string.Empty;

            try
            {
                strErrDescription = CMain.GetErrorDescription(errorCode, out string globalErrorDescription);
                if (string.IsNullOrEmpty(strErrDescription))
                {
                    strErrDescription = globalErrorDescription;
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            return strErrDescription;
        }

        /// <summary>
        /// Parses the embedded mapping on every call and scans all Rack elements, so when several
        /// match, the last match's name wins. Codes compare as invariant decimal text: 7 matches
        /// rackCode="7" but not "07".
        /// </summary>
        private static string GetNameFromRackCode(int rackCode)
        {
            Debug.Log(1, "start");

            var name = string.Empty;

            try
            {
                var xdoc = LoadRackCodeMapping();

                if(xdoc != null)
                {
                    var racks = xdoc.Descendants("Rack");

                    foreach (var rack in racks)
                    {
                        var rackCodeAttribute = rack.Attribute("rackCode");
                        if (rackCodeAttribute != null && rackCodeAttribute.Value.Equals(rackCode.ToString(System.Globalization.CultureInfo.InvariantCulture)))
                        {
                            var filenameAttribute = rack.Attribute("name");
                            if (filenameAttribute != null)
                            {
                                name = filenameAttribute.Value;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
            return name;
        }

        /// <summary>
        /// Same lookup, returning fileName. An unmatched code yields empty text, and Path.Combine
        /// in RackWrite then gives the assembly directory itself.
        /// </summary>
        private static string GetPathFromRackCode(int rackCode)
        {
            Debug.Log(1, "start");

            var path = string.Empty;

            try
            {
                var xdoc = LoadRackCodeMapping();

                if (xdoc != null)
                {
                    var racks = xdoc.Descendants("Rack");

                    foreach (var rack in racks)
                    {
                        var rackCodeAttribute = rack.Attribute("rackCode");
                        if (rackCodeAttribute != null && rackCodeAttribute.Value.Equals(rackCode.ToString(System.Globalization.CultureInfo.InvariantCulture)))
                        {
                            var filenameAttribute = rack.Attribute("fileName");
                            if (filenameAttribute != null)
                            {
                                path = filenameAttribute.Value;
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
            return path;
        }

        /// <summary>
        /// Returns null when parsing fails, and both lookups then return empty text.
        /// </summary>
        private static XDocument LoadRackCodeMapping()
        {
            try
            {
                return XDocument.Load(new StringReader(XmlResources.RackCodeMappings));
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            return null;
        }

        /// <summary>
        /// Reads the rack code from the changer, caches it in RackCode, sends the mapped rack file
        /// to the changer and reports the rack name. Init and RackInitialize call it after a reset
        /// and a wait for idle.
        /// </summary>
        private void ApplyRack()
        {
            Debug.Log(1, string.Empty);

            RackCode = GetRackCode();
            Debug.Log(1, $"RackCode={RackCode}");
            var path = GetPathFromRackCode(RackCode);
            Debug.Log(1, "relativePath=" + path);

            RackWrite(path);
            RaiseRackCodeChanged();

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Sends ConfigReadWrite to the changer. A failure or lock timeout is only logged.
        /// </summary>
        private void ConfigReadWrite()
        {
            Debug.Log(1, "start");
            try
            {
                var result = ReturnState.CommError;

                if (!ExecuteAction(() => { result = NativeMethods.ConfigReadWrite(ChangerDeviceID); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(NativeMethods.ConfigReadWrite), ChangerDeviceID, result);
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Drains the specific stack, then the general stack, then clears the changer's error
        /// stack. Each error found sets errorOccurred and raises InstrumentStateChanged with
        /// FAILED. Nothing happens unless trapErrors is set.
        /// </summary>
        private void GetErrors()
        {
            try
            {
                if (trapErrors.WaitOne(0))
                {
                    GetSpecificErrors();
                    GetGeneralErrors();

                    if (!ExecuteAction(() => { NativeMethods.ClearErrorStack(ChangerDeviceID); }, out string action))
                    {
                        Debug.LogError(1, "ExecuteAction failed action=" + action);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(1, $"{ex}");
            }
        }

        /// <summary>
        /// A zero timeout only reads the event.
        /// </summary>
        private bool IsStopped()
        {
            return stop.WaitOne(0);
        }

        /// <summary>
        /// On Ok it pauses 1 s before StartMonitor, so the first status poll comes at least 1 s
        /// after the command.
        /// </summary>
        private ReturnState Lift(int towerIndex, int position, int liftRate)
        {
            Debug.Log(1, "start");

            var result = ReturnState.CommError;

            try
            {
                if (!ExecuteAction(() => { result = NativeMethods.Lift(ChangerDeviceID, towerIndex, position, liftRate); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}, {2}): {3}", nameof(NativeMethods.Lift), ChangerDeviceID, towerIndex, result);
                }
                else
                {
                    //delay for first loop. 
                    Thread.Sleep(SamplerPollDelay);
                    StartMonitor();
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");

            return result;
        }

        /// <summary>
        /// Returns false without running action when NativeMethodsLock isn't free within 60 s, and
        /// callers then keep their preset result. An exception from action propagates after finally
        /// releases the lock. A thread that already holds the lock gets it again at once.
        /// actionDescription is built before locking, from the delegate's captured fields.
        /// </summary>
        internal bool ExecuteAction(Action action, out string actionDescription)
        {
            var result = false;

            var timeoutAfter = TimeSpan.FromSeconds(LockTimeoutInSeconds);
            var lockAquired = false;
            actionDescription = GetActionDescription(action);

            try
            {
                Monitor.TryEnter(NativeMethodsLock, timeoutAfter, ref lockAquired);

                if (lockAquired)
                {
                    Debug.Log(1, "action " + GetActionDescription(action) + " is executed");
                    action();
                    result = true;
                }
                else
                {
                    Debug.LogError(1, $"action {GetActionDescription(action)} could not acquire lock with {LockTimeoutInSeconds} seconds.");
                }
            }
            finally
            {
                if (lockAquired)
                {
                    Monitor.Exit(NativeMethodsLock);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds "MethodName field=value," text from the delegate's method name and the public
        /// fields of its Target, skipping fields whose names contain "this". If this throws, the
        /// exception text becomes the description.
        /// </summary>
        private static string GetActionDescription(Action action)
        {
            string descriptionOfAction;

            try
            {
                descriptionOfAction = action.Method.Name + " ";

                descriptionOfAction = action.Target.GetType().GetFields().Where(field => !field.Name.Contains("this")).Aggregate(descriptionOfAction, (current, field) => current + (field.Name + "=" + field.GetValue(action.Target) + ","));
            }
            catch (Exception exception)
            {
                descriptionOfAction = exception.ToString();
            }
            return descriptionOfAction;
        }

        /// <summary>
        /// Like Lift: on Ok it pauses 1 s and starts the monitor, and the caller then waits for
        /// idle.
        /// </summary>
        private ReturnState Move(int towerIndex, int position, int shiftRate, int direction, int swingRate)
        {
            Debug.Log(1, "start");

            var result = ReturnState.CommError;

            try
            {
                if (!ExecuteAction(() => { result = NativeMethods.Move(ChangerDeviceID, towerIndex, position, shiftRate, direction, swingRate); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}, {2}): {3}", nameof(NativeMethods.Move), ChangerDeviceID, towerIndex, result);
                }
                else
                {
                    Thread.Sleep(SamplerPollDelay);
                    StartMonitor();
                }

                Debug.LogFormat(1, "VelvivelOemInterface.Move result: {0}", new object[] { result });
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
            return result;
        }

        /// <summary>
        /// Raises ArmPosition only when the new angle differs from the last beyond 0.00001, then
        /// stores it either way.
        /// </summary>
        private void PollArmPosition()
        {
            Debug.Log(1, "start");

            try
            {
                object propertyValue = null;
                RequestArmPosition(ref propertyValue, out int itemValueType);

                if (!FloatExtensions.AlmostEquals(mLastArmPosition, (float)propertyValue, 0.00001f))
                {
                    RaiseStatusChanged(new RunTimeEventsArgs.SpStatusChangedEventArgs()
                    {
                        Index = 0,
                        SPProperty = RunTimeEventsArgs.SPProperty.ArmPosition,
                        Value = propertyValue,
                        Type = (ItemValueType)itemValueType
                    });
                }

                mLastArmPosition = (float)propertyValue;
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Same change test for the lift position, with an exact integer comparison.
        /// </summary>
        private void PollLiftPosition()
        {
            Debug.Log(1, "start");

            try
            {
                object propertyValue = null;
                RequestLiftPosition(ref propertyValue, out int itemValueType);

                if (mLastLiftPosition != (int)propertyValue)
                {
                    RaiseStatusChanged(new RunTimeEventsArgs.SpStatusChangedEventArgs()
                    {
                        Index = 0,
                        SPProperty = RunTimeEventsArgs.SPProperty.LiftPosition,
                        Value = propertyValue,
                        Type = (ItemValueType)itemValueType
                    });
                }

                mLastLiftPosition = (int)propertyValue;
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Same change test for the rack position. Together with the arm and lift polls, it runs
        /// once per monitor tick.
        /// </summary>
        private void PollRackPosition()
        {
            Debug.Log(1, "start");

            try
            {
                object propertyValue = null;
                RequestRackPosition(ref propertyValue, out int itemValueType);

                if (mLastRackPosition != (int)propertyValue)
                {
                    RaiseStatusChanged(new RunTimeEventsArgs.SpStatusChangedEventArgs()
                    {
                        Index = 0,
                        SPProperty = RunTimeEventsArgs.SPProperty.RackPosition,
                        Value = propertyValue,
                        Type = (ItemValueType)itemValueType
                    });
                }

                mLastRackPosition = (int)propertyValue;
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// For each RemoteBox entry in MsbDevices, reads the inputs, feeds a pending scan-lines
        /// wait when device and index match, and reports a change. A failed read leaves -1, which
        /// goes into the scan level, where LinesMatch rejects it, and into
        /// lastRemoteBoxDigitalInputs.
        /// </summary>
        private void PollRemoteBoxDigitalInputs()
        {
            Debug.Log(1, "start");

            try
            {
                if (MsbDevices != null)
                {
                    foreach (InstrumentMsbDevice device in MsbDevices)
                    {
                        if (device.Type == DEVICE_REMOTE_BOX)
                        {
                            int propertyValue = -1;

                            RequestRemoteBoxDigitalInputs(device.Index, ref propertyValue, out int itemValueType);

                            if (remoteBoxScanLinesInfo != null)
                            {
                                if (remoteBoxScanLines && (remoteBoxScanLinesInfo.DeviceID == device.DeviceId) && (remoteBoxScanLinesInfo.Index == device.Index))
                                {
                                    remoteBoxScanLinesInfo.Level = propertyValue;
                                }
                            }

                            if (lastRemoteBoxDigitalInputs != propertyValue)
                            {
                                RaiseStatusChanged(new RunTimeEventsArgs.SpStatusChangedEventArgs()
                                {
                                    Index = device.Index,
                                    SPProperty = RunTimeEventsArgs.SPProperty.RemoteBoxInputs,
                                    Value = propertyValue,
                                    Type = (ItemValueType)itemValueType
                                });
                            }

                            lastRemoteBoxDigitalInputs = propertyValue;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Reports the outputs when the value changed since the last report, or whenever raiseEvent
        /// is true on entry. A failed read reports -1.
        /// </summary>
        private void PollRemoteBoxDigitalOutputs(bool raiseEvent = false)
        {
            Debug.Log(1, "start");

            try
            {
                if (MsbDevices != null)
                {
                    foreach (InstrumentMsbDevice device in MsbDevices)
                    {
                        if (device.Type == DEVICE_REMOTE_BOX)
                        {
                            long propertyValue = -1;

                            RequestRemoteBoxDigitalOutputs(device.Index, ref propertyValue, out int itemValueType);

                            if ((lastRemoteBoxDigitalOutputs != propertyValue) && !raiseEvent)
                            {
                                raiseEvent = true;
                                lastRemoteBoxDigitalOutputs = propertyValue;
                            }

                            if (raiseEvent)
                            {
                                RaiseStatusChanged(new RunTimeEventsArgs.SpStatusChangedEventArgs()
                                {
                                    Index = device.Index,
                                    SPProperty = RunTimeEventsArgs.SPProperty.RemoteBoxOutputs,
                                    Value = propertyValue,
                                    Type = (ItemValueType)itemValueType
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        private void PollStatus()
        {
            Debug.Log(1, "start");

            try
            {
                var state = DeviceState.StatUndefined;
                var result = ReturnState.CommError;

                // The status and monitor timers both call this under the lock. mLastStatus then
                // carries the result to WaitForIdle, which reads it without the lock.
                if (!ExecuteAction(() => { result = NativeMethods.StateOfDevice(ChangerDeviceID, ref state); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(NativeMethods.StateOfDevice), ChangerDeviceID, result);
                }

                // Feeds WaitForIdle; on a failed read this stores StatUndefined, so the wait goes
                // on.
                mLastStatus = state;

                Debug.LogFormat(1, "Device: {0}, state: {1}", ChangerDeviceID, state);
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Resolves the rack file against the running assembly's directory and sends the full path.
        /// A rooted rackRelativePath replaces the directory, as Path.Combine does.
        /// </summary>
        private void RackWrite(string rackRelativePath)
        {
            Debug.Log(1, "start");

            try
            {
                Debug.LogFormat(1, "rackRelativePath: {0}", rackRelativePath);

                var assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                if (assemblyPath != null)
                {
                    var rackFullPath = Path.Combine(assemblyPath, rackRelativePath);

                    Debug.LogFormat(1, "rackFullPath: {0}", rackFullPath);

                    var result = ReturnState.CommError;

                    if (!ExecuteAction(() => { result = NativeMethods.RackWrite(ChangerDeviceID, ref rackFullPath); }, out string action))
                    {
                        Debug.LogError(1, "ExecuteAction failed action=" + action);
                    }

                    if (result != ReturnState.Ok)
                    {
                        Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(NativeMethods.RackWrite), ChangerDeviceID, result);
                    }
                }

            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// The description carries the raw error code, not the looked-up text.
        /// </summary>
        private void RaiseInstrumentFailed(string errorCode)
        {
            RaiseInstrumentStateChanged(new RunTimeEventsArgs.StateNotificationEventArgs()
            {
                Status = RunTimeEventsArgs._InstrStatus.InstrStatus_FAILED,
                Description = errorCode
            });
        }

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed on another
        /// thread between the check and the call cannot cause a NullReferenceException.
        /// </summary>
        private void RaiseInstrumentStateChanged(RunTimeEventsArgs.StateNotificationEventArgs e)
        {
            var handler = InstrumentStateChanged;
            if (handler == null)
            {
                return;
            }

            Debug.LogFormat(1, "Status: {0}, Desc: {1}", e.Status, e.Description);

            handler(this, e);
        }

        /// <summary>
        /// Reports the name mapped from the cached RackCode, which is empty text when no mapping
        /// matches.
        /// </summary>
        private void RaiseRackCodeChanged()
        {
            var rackName = GetNameFromRackCode(RackCode);

            RaiseStatusChanged(new RunTimeEventsArgs.SpStatusChangedEventArgs()
            {
                Index = 0,
                SPProperty = RunTimeEventsArgs.SPProperty.RackName,
                Value = rackName,
                Type = ItemValueType.String
            });
        }

        /// <summary>
        /// Same copy-then-check pattern; it logs only when a handler is attached.
        /// </summary>
        private void RaiseStatusChanged(RunTimeEventsArgs.SpStatusChangedEventArgs e)
        {
            var handler = StatusChanged;
            if (handler == null)
            {
                return;
            }

            Debug.Log(1, $"Index={e.Index}, SPProperty={e.SPProperty}, Value={e.Value}");

            handler(this, e);
        }

        /// <summary>
        /// Reports ChgStatBusy as the Status property without a native call. FinalizeAction reports
        /// idle through SetControlPanelStatusIdle.
        /// </summary>
        private void SetControlPanelStatusBusy()
        {
            RaiseStatusChanged(new RunTimeEventsArgs.SpStatusChangedEventArgs()
            {
                Index = 0,
                SPProperty = RunTimeEventsArgs.SPProperty.Status,
                Value = (int)DeviceState.ChgStatBusy,
                Type = ItemValueType.Integer
            });
        }

        private void SetControlPanelStatusIdle()
        {
            RaiseStatusChanged(new RunTimeEventsArgs.SpStatusChangedEventArgs()
            {
                Index = 0,
                SPProperty = RunTimeEventsArgs.SPProperty.Status,
                Value = (int)DeviceState.ChgStatIdle,
                Type = ItemValueType.Integer
            });
        }

        /// <summary>
        /// Reads general errors by index until an empty string comes back. Each one sets
        /// errorOccurred, is logged with its description, and raises a FAILED state.
        /// </summary>
        private void GetGeneralErrors()
        {
            Debug.Log(1, "start");

            int counter;

            try
            {
                counter = 0;
                var getGeneralErrors = false;

                do
                {
                    var error = string.Empty;

                    Debug.Log(1, nameof(NativeMethods.GetGeneralError));

                    var result = ReturnState.CommError;

                    if (!ExecuteAction(() => { result = NativeMethods.GetGeneralError(ChangerDeviceID, counter, ref error); }, out string action))
                    {
                        Debug.LogError(1, "ExecuteAction failed action=" + action);
                    }

                    if (result == ReturnState.Ok)
                    {
                        if (error.Length > 0)
                        {
                            errorOccurred.Set();
                            getGeneralErrors = true;
                            var strErrorDescription = GetErrorDescription(error);
                            var message = string.Format(string.Format("General error ({0}): {1} ({2})", ++counter, strErrorDescription, error));
                            Debug.LogErrorFormat(1, message);
                            RaiseInstrumentFailed(error);
                            ++counter;
                        }
                        else
                        {
                            getGeneralErrors = false;
                        }
                    }
                    else
                    {
                        Debug.LogErrorFormat(1, "GetGeneralError({1}) result : {0}", result, counter);
                    }
                } while (getGeneralErrors);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Same loop for the changer-specific stack, with the index stepping by one for each error
        /// found.
        /// </summary>
        private void GetSpecificErrors()
        {
            Debug.Log(1, "start");

            int counter;

            try
            {
                counter = 0;
                var getErrors = false;

                do
                {
                    var error = string.Empty;

                    Debug.Log(1, nameof(NativeMethods.GetSpecificError));

                    var result = ReturnState.CommError;

                    if (!ExecuteAction(() => { result = NativeMethods.GetSpecificError(ChangerDeviceID, counter, ref error); }, out string action))
                    {
                        Debug.LogError(1, "ExecuteAction failed action=" + action);
                    }

                    if (result == ReturnState.Ok)
                    {
                        if (error.Length > 0)
                        {
                            errorOccurred.Set();
                            getErrors = true;
                            var strErrorDescription = GetErrorDescription(error);
                            var message = string.Format(string.Format("Sample Processor specific error ({0}): {1} ({2})", counter, strErrorDescription, error));
                            Debug.LogErrorFormat(1, message);
                            RaiseInstrumentFailed(error);
                            ++counter;
                        }
                        else
                        {
                            getErrors = false;
                        }
                    }
                    else
                    {
                        Debug.LogErrorFormat(1, "GetSpecificError({1}) result : {0}", result, counter);
                    }
                } while (getErrors);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat(1, "{0}", ex);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Retries only on CommError, every 50 ms with no limit; any other failure returns
        /// false.
        /// </summary>
        private bool Status()
        {
            Debug.Log(1, "start");

            var status = false;

            try
            {
                while (true)
                {
                    // A lock timeout also leaves result at CommError, so it retries as well, each
                    // attempt waiting up to 60 s for the lock.
                    status = false;
                    var result = ReturnState.CommError;

                    if (!ExecuteAction(() => { result = NativeMethods.Status(ChangerDeviceID, ref status); }, out string action))
                    {
                        Debug.LogError(1, "ExecuteAction failed action=" + action);
                    }

                    if (result == ReturnState.Ok)
                    {
                        break;
                    }

                    Debug.LogErrorFormat(1, "{0}: {1}", nameof(NativeMethods.Status), result);

                    if (result != ReturnState.CommError)
                    {
                        break;
                    }

                    Debug.LogWarning(1, "retry in 50 ms");
                    Thread.Sleep(50);
                }

                Debug.LogFormat(1, "status: {0}", status);
                Debug.Log(1, "end");
            }
            catch (Exception ex)
            {
                Debug.LogError(1, $"{ex}");
            }

            return status;
        }

        /// <summary>
        /// Walks the device indices. The changer gets its pump set to 0 when its assembly type is
        /// "0858.0020", then StopDevice. Any other device with one of the five type strings sets
        /// the changer's tower stirrer to rate 0. result is overwritten per device, so the last
        /// device's step decides it; with no devices, CommError is returned.
        /// </summary>
        private ReturnState StopAllDevices()
        {
            Debug.Log(1, "start");

            var result = ReturnState.CommError;
            var count = 0;

            if (!ExecuteAction(() => { count = NativeMethods.GetNumberOfDevices(); }, out string action))
            {
                Debug.LogError(1, "ExecuteAction failed action=" + action);
            }

            var type = string.Empty;

            for (var i = 0; i < count; i++)
            {
                // Only the changer itself, ChangerDeviceID, gets StopDevice.
                if (i == ChangerDeviceID)
                {
                    if (GetDeviceTypeAssembly() == "0858.0020")
                    {
                        PerPump(0);
                    }

                    // The lambda captures the loop variable i, but it runs inside ExecuteAction
                    // before the loop moves on, so it sees the current index.
                    if (!ExecuteAction(() => { result = NativeMethods.StopDevice(i); }, out action))
                    {
                        Debug.LogError(1, "ExecuteAction failed action=" + action);
                    }
                }
                else
                {
                    if (!ExecuteAction(() => { result = NativeMethods.GetDeviceType(i, ref type); }, out action))
                    {
                        Debug.LogError(1, "ExecuteAction failed action=" + action);
                    }

                    if (result == ReturnState.Ok)
                    {
                        if (type == DEVICE_722 || type == DEVICE_801 || type == DEVICE_802 || type == DEVICE_803 || type == DEVICE_804)
                        {
                            // This is the one-argument overload, so TowerIndex, which is 0, is
                            // passed as the rate.
                            TowerStirrer(TowerIndex);
                        }
                    }
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0}({2}): {1}", nameof(StopAllDevices), result, i);
                }
            }

            Debug.Log(1, "end");
            return result;
        }

        /// <summary>
        /// Switches itself off while working, so ticks do not overlap. A false Status skips polling
        /// for this tick only. finally turns the timer back on while timerEnabled is set and raises
        /// the interval from 1 ms to 250 ms.
        /// </summary>
        private void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            Debug.Log(1, "start");

            try
            {
                pollingTimer.Enabled = false;
                Debug.Log(1, " pollingTimer.Enabled = false");

                if (Status())
                {
                    PollStatus();
                    PollArmPosition();
                    PollLiftPosition();
                    PollRackPosition();
                    GetErrors();
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }
            finally
            {
                var timerEnable = timerEnabled.WaitOne(0);

                pollingTimer.Enabled = timerEnable;
                pollingTimer.Interval = 250;

                Debug.LogFormat(1, "pollingTimer.Enabled = {0}", timerEnable);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// A false Status disconnects; Disconnect resets statusTimerEnabled, so finally leaves this
        /// timer off. Status keeps retrying while the result is CommError, which can hold this tick
        /// for a long time.
        /// </summary>
        private void StatusTimerElapsed(object sender, ElapsedEventArgs e)
        {
            Debug.Log(1, "start");

            try
            {
                statusPollingTimer.Enabled = false;

                if (Status())
                {
                    PollStatus();
                }
                else
                {
                    Disconnect();
                }
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }
            finally
            {
                var timerEnable = statusTimerEnabled.WaitOne(0);

                statusPollingTimer.Enabled = timerEnable;
                statusPollingTimer.Interval = 500;

                Debug.LogFormat(1, "statusPollingTimer.Enabled = {0}", timerEnable);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Returns early while RemoteBoxScanLines runs and leaves the timer enabled, so ticks keep
        /// arriving and skipping until that wait ends. Otherwise the timer is off during the poll
        /// and on again afterwards.
        /// </summary>
        private void TimerScanLinesElapsed(object sender, ElapsedEventArgs e)
        {
            Debug.Log(1, "start");

            try
            {
                if (remoteBoxScanLines)
                {
                    Debug.Log(1, "end - RemoteBoxScanLines mode");

                    return;
                }

                scanLinesTimer.Enabled = false;

                if (Status())
                {
                    PollStatus();
                    PollRemoteBoxDigitalInputs();
                }

                scanLinesTimer.Enabled = true;
            }
            catch (Exception exception)
            {
                Debug.LogErrorFormat(1, "{0}", exception);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Returns at once after a Stop. Otherwise it waits up to milliseconds, and Stop setting
        /// mWait ends the wait early. Resetting first discards a set left by an earlier Stop, since
        /// the stop check above already covers that case.
        /// </summary>
        private void Wait(int milliseconds)
        {
            if (IsStopped())
            {
                return;
            }

            mWait.Reset();
            mWait.WaitOne(milliseconds, false);
        }

        /// <summary>
        /// Clears mLastStatus, then loops on 250 ms waits until the monitor's PollStatus stores
        /// ChgStatIdle or Stop is called. With no monitor running, only Stop ends it.
        /// </summary>
        private void WaitForIdle(string actionDescription)
        {
            Debug.Log(1, "start");

            mLastStatus = DeviceState.StatUndefined;

            while (!(mLastStatus == DeviceState.ChgStatIdle) & !IsStopped())
            {
                Debug.Log(1, $"Awaiting Idle {actionDescription}, lastStatus: {mLastStatus}");
                Wait(250);
            }

            Debug.Log(1, "end");
        }

        /// <summary>
        /// Reads the state itself every 250 ms, without any timer, and ignores Stop; it ends only
        /// when ChgStatIdle is read. A lock timeout leaves currentState as it was, and the loop
        /// goes on.
        /// </summary>
        private void WaitForSamplerIdle()
        {
            Debug.Log(1, "start");

            var autoResetEvent = new AutoResetEvent(false);

            var currentState = DeviceState.StatUndefined;
            while (currentState != DeviceState.ChgStatIdle)
            {
                var result = ReturnState.CommError;

                if (!ExecuteAction(() => { result = NativeMethods.StateOfDevice(ChangerDeviceID, ref currentState); }, out string action))
                {
                    Debug.LogError(1, "ExecuteAction failed action=" + action);
                }

                if (result != ReturnState.Ok)
                {
                    Debug.LogErrorFormat(1, "{0} ({1}): {2}", nameof(NativeMethods.StateOfDevice), ChangerDeviceID, result);
                }

                autoResetEvent.WaitOne(250, false);
            }

            Debug.Log(1, "end");
        }
    }
}
