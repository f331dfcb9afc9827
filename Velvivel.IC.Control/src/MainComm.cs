/*
 * Drives one USB instrument through a ReadWrite transport. OpenDevice opens it with retries and
 * resets the system, or the IC sub-system when one is present. It then queries burets, process
 * slots, device identity and remote boxes, reads the configuration text and switches tracing on.
 * Every send first registers a four-byte header with AddHeader, then writes a ServiceItem string
 * through WriteValue, WriteCommand or WriteLotsOfData. Incoming bytes from two pipe events are cut
 * at registered headers, decoded and passed to the host through events. Synchronous requests block
 * on one AutoResetEvent that the parsers set, and Dispose sets Terminated to end the retry and
 * polling loops.
 */
using Velvivel.IC.UsbIO;
using Velvivel.IC.Control.Devices;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Common;
using static Velvivel.IC.Control.Common.ICid;
using Microsoft.Win32;
using Velvivel.IC.Control.ReferenceDevices;
using Velvivel.IC.Control.Utility;
using Velvivel.IC.Control.Interfaces;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Security.Permissions;
using System.Reflection.Emit;
using System.Text.RegularExpressions;

namespace Velvivel.IC.Control
{
    //----------------------------------------------------------------------------
    // MainCommand
    //----------------------------------------------------------------------------
    internal class MainComm : IDisposable
    {
        //----------------------------------------------------------------------------
        // Constants
        //----------------------------------------------------------------------------
        private const string VelvivelRegistryKeyString = @"Software\Waters\Instruments\Velvivel IC";
        /// <summary>
        /// Number of buret positions, 0 to 3, that InitializeBuret queries one after another, seven
        /// items per position.
        /// </summary>
        private const int BurretsCount = 4;
        /// <summary>
        /// Milliseconds that GetConfiguration waits for a complete configuration reply. At 20 s it
        /// is twice the wait used for single numeric requests.
        /// </summary>
        private const int GetConfigurationTimeout = 20000;
        private const int StopTracingTimeout = 1000;
        /// <summary>
        /// Number of remote box positions, 0 to 3, whose type InitializeSystemProcesses requests
        /// after the device items.
        /// </summary>
        private const int RemoteBoxesCount = 4;
        /// <summary>
        /// One second in milliseconds. It is the pause unit of OpenDevice and of both reset loops.
        /// ResetICDevice multiplies it by resetSystemTimeoutSec for its first pause, so a registry
        /// value of 3 gives a 3000 ms pause.
        /// </summary>
        private const int ResetSystemTimeout = 1000;
        private const int SecondsToMilliseconds = 1000;
        /// <summary>
        /// Milliseconds that WriteNumericValue and IsICProcessAvailable wait on mWaitHandle.
        /// WriteSystemValue itself sends without waiting at all.
        /// </summary>
        private const int WriteSystemValueTimeout = 10000;

        //----------------------------------------------------------------------------
        // Private Fields
        //----------------------------------------------------------------------------
        private ArrayList mHeaderArray;
        /// <summary>
        /// Run requests stored by UpdateICControlItem, at most one per pid, nid and index.
        /// ProcessControlItems sends the start, hold or stop action to each of them for sid 8.
        /// Every access goes through mLockControlItems, because SendCommand changes the list while
        /// control commands may be reading it.
        /// </summary>
        private List<ControlItem> controlItems;
        /// <summary>
        /// Trace nids, added with value 1792 and removed with 2048 by UpdateICTraceItem, without
        /// duplicates. TraceOtherItems replays the on or off switch for every nid still listed
        /// whenever processes start, hold or stop, and when the device closes.
        /// </summary>
        private ArrayList traceItems;
        /// <summary>
        /// Transport, created anew by each OpenDevice call and set to null by CloseDevice. The
        /// write helpers skip their write while it is null, so sends made between CloseDevice and
        /// the next open are dropped without an error.
        /// </summary>
        private ReadWrite mICReadWrite;
        /// <summary>
        /// Dosino burets, keyed by IDx. Only positions whose reported type is "800" are stored. The
        /// list stays null when no such unit answers, so a caller of OpenDevice can get a null list
        /// back.
        /// </summary>
        private List<Buret> mListOfBurets = null;
        /// <summary>
        /// Remote boxes of type "770", one per index. The list stays null until the first
        /// remote-box type reply arrives, and the availability methods treat null as no box.
        /// </summary>
        private List<RemoteBox> mListOfRemoteBoxes = null;
        /// <summary>
        /// One entry per process-slot reply. The list position stands for the process number, and
        /// ServiceID -1 marks a free slot. CreateBuretsSystemMode claims free slots from this list
        /// and marks them with service 3.
        /// </summary>
        private List<SystemProcess> mListOfSystemProcesses;
        /// <summary>
        /// The open configuration query. It is non-null only while IsICProcessAvailable or
        /// GetConfiguration waits. During that time, pipe-2 data without a registered header is
        /// appended to its Response instead of being reported as query text.
        /// </summary>
        private Command mQueryCommand;
        /// <summary>
        /// Builds every outgoing item string. Dispose sets it to null. The reset loops and most
        /// write helpers check it, so a concurrent Dispose makes them stop or skip sending rather
        /// than build a new item.
        /// </summary>
        private ServiceItem mServiceItem;
        /// <summary>
        /// Refers to the caller's UsbDevice from just before InitializeSystemProcesses.
        /// FillUsbDeviceList writes the type, serial number and product name into that same object
        /// as the replies arrive.
        /// </summary>
        private UsbDevice mUsbDevice;
        /// <summary>
        /// Auto-reset event on which one waiting request blocks. ParseItemResponse sets it for
        /// every pipe-2 item, ParseConfigQuery sets it when the end marker arrives, ParseMemoryDump
        /// sets it for an open query, and Dispose sets it too. A Set with no waiter stays signalled
        /// until the next WaitOne, which then returns at once.
        /// </summary>
        private EventWaitHandle mWaitHandle = null;
        /// <summary>
        /// True when the process-list reply reports service 8 for process 1. It selects the IC
        /// reset path, the IC header 1/8 used for tracing and closing, and the six extra IC trace
        /// items.
        /// </summary>
        private bool HasIC { get; set;}
        /// <summary>
        /// While true, ParseItemResponse still updates the lists and states but raises no item
        /// event. OpenDevice sets it on entry and clears it as soon as a reset succeeds.
        /// </summary>
        private bool Initializing { get; set;}
        /// <summary>
        /// Last IC state taken from an IC_PARAM_ID.STATE reply. ResetICDevice sets it to -1 before
        /// each poll and waits for the value 1. A reply that does not parse gives 0.
        /// </summary>
        private int InstrumentState { get; set;}
        /// <summary>
        /// Set by a parameter-table command. The next pipe-2 packet of 14 bytes or more then goes
        /// to ParseMemoryDump, which clears the flag again.
        /// </summary>
        private bool IsExpectingMemoryDump { get; set;}
        /// <summary>
        /// Top-nibble system state from the last state reply, which can arrive on either pipe. The
        /// reset loops set it to -1 before each poll and treat 1 as ready.
        /// </summary>
        private int SystemState { get; set;}
        /// <summary>
        /// Set by Dispose and cleared by OpenDevice. The open retries, the reset polling loops, the
        /// buret loop and the process-slot loop check it so that they stop early.
        /// </summary>
        private bool Terminated { get; set;}

		/// <summary>
		/// Seconds read from the registry value ResetSystemTimeout, never less than 1. It only
		/// scales the first pause in ResetICDevice. If the registry has no value, whatever an
		/// earlier attempt or open read stays in effect.
		/// </summary>
		private int resetSystemTimeoutSec = 1;

        //----------------------------------------------------------------------------
        // Events and delegates
        //----------------------------------------------------------------------------
        internal event ItemStatusEventHandler ItemStatusChangedReporter;
        internal event QueryStatusEventHandler QueryStatusChangedReporter;
        internal event StatusEventHandler StatusChangedReporter;
        internal event TraceItemStatusEventHandler TraceItemStatusChangedReporter;
        public event ConnectionChangedHandler ConnectionChanged;

        //----------------------------------------------------------------------------
        // Lock Objects
        //----------------------------------------------------------------------------
        private readonly object mLockControlItems = new object();

        //----------------------------------------------------------------------------
        // Delegates
        //----------------------------------------------------------------------------
        public delegate void ConnectionChangedHandler(ConnectionEventArgs info);
        /// <summary>
        /// For item events, value and originValue carry the same text. For trace events,
        /// originValue is the decoded text before ParseTraceResponse converts the state or scales
        /// the current.
        /// </summary>
        internal delegate void ItemStatusEventHandler(int sid, int pid, int type, int nid, int index, string value, string originValue);
        internal delegate void QueryStatusEventHandler(string value);
        internal delegate void StatusEventHandler(int sid, int pid, int state);
        internal delegate void TraceItemStatusEventHandler(int sid, int pid, int type, int nid, int index, string value, string originValue);

        //----------------------------------------------------------------------------
        // RaiseConnectionChanged
        //----------------------------------------------------------------------------
        private void RaiseConnectionChanged(ConnectionEventArgs info)
        {
            // Copying the event to a local keeps the null check and the call on the same delegate,
            // even if a handler is removed in between. Without a subscriber nothing is logged and
            // nothing is raised.
            ConnectionChangedHandler connectionChanged = ConnectionChanged;
            if (connectionChanged != null)
            {
                Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"error: {0}", info.ErrorCode);
                connectionChanged(info);
            }
        }
    
        //----------------------------------------------------------------------------
        // Constructor
        //----------------------------------------------------------------------------
        internal MainComm(string configurationName)
        {
            // Failures here are only logged. A failed construction can leave mWaitHandle or
            // mServiceItem null, and later methods that check mServiceItem then do nothing.
            try
            {
                ConfigurationName = configurationName;

                // Created unsignalled, so the first WaitOne blocks until a parser or Dispose sets
                // the event.
                mWaitHandle = new AutoResetEvent(false);

                mServiceItem = new ServiceItem();
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // Properties
        //----------------------------------------------------------------------------
        private string ConfigurationName { get; }

        //----------------------------------------------------------------------------
        // ChangeDosinoSystemMode
        //----------------------------------------------------------------------------
        internal ReturnState ChangeDosinoSystemMode(int serviceID, int processID, Buret buret)
        {
            // Sends a fixed series of system writes that delete and recreate a process, binding
            // serviceID to it. It then writes the buret's IDx under the buret's own pid and sid.
            // No reply is awaited. Each WriteValue only adds its 50 ms pause, so the six writes
            // take at least 300 ms.
            Debug.GetInstance().Log(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"start");

            ReturnState result = ReturnState.InvalidAction;

            try
            {
                string value;

                int ni = 0;
                int sid = 0;
                int index = 0;

                // 1.SYS.Info.Processes.Delete.3=2
                int type = 2;
                // Type 2 carries processID and type 5 follows with 256. The create block below
                // repeats this pattern: type 1 carries the number, type 3 the service, and type 4
                // issues it with 256. No header is registered here for pid 0 and sid 0, so replies
                // to these writes match only if an earlier step registered 0/0.
                value = mServiceItem.CreateServiceItem(ni, sid, type, -1, 5380, processID);

                Debug.GetInstance().Log(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"MODE_DELETE_PROCESSNO: " + value);
                WriteValue(value);

                // 1.SYS.Info.Processes.Delete.3=2
                type = 5;
                int valueType = 256;
                value = mServiceItem.CreateServiceItem(ni, sid, type, index, valueType);

                Debug.GetInstance().Log(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"MODE_DELETE: " + value);
                WriteValue(value);

                // 1.SYS.Info.Processes.Create.3=0;
                int action = 5380;
                type = 1;
                value = mServiceItem.CreateServiceItem(ni, sid, type, -1, action, processID);

                Debug.GetInstance().Log(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"MODE_CREATE_PROCESSNO: " + value);
                WriteValue(value);

                // 1.SYS.Info.Processes.Service.3=0;
                action = 5380;
                type = 3;
                value = mServiceItem.CreateServiceItem(ni, sid, type, index, action, serviceID);

                Debug.GetInstance().Log(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"MODE_CREATE_SERVICE: " + value);
                WriteValue(value);

                // 1.SYS.Info.Processes.CREATE.3=1
                type = 4;
                valueType = 256;
                value = mServiceItem.CreateServiceItem(ni, sid, type, index, valueType);

                Debug.GetInstance().Log(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"MODE_CREATE: " + value);
                WriteValue(value);

                // Later writes use the buret's own process and service, which is why its header is
                // registered here.
                ni = buret.ProcessID;
                sid = buret.ServiceID;
                AddHeader(ni, sid);

                // 14.38.ServiceData = 0
                action = 5380;
                type = 1;
                value = mServiceItem.CreateServiceItem(ni, sid, type, index, action, buret.IDx);

                WriteValue(value);

                // Ok means only that every write reached the transport without an exception. The
                // device's reply is never checked.
                result = ReturnState.Ok;
            }
            catch (Exception ex)
            {
                // An exception skips every write after the one that failed, and the result stays
                // InvalidAction.
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            Debug.GetInstance().Log(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"end - Result:" +result.ToString());

            return result;
        }

        //----------------------------------------------------------------------------
        // OpenDevice
        //----------------------------------------------------------------------------
        internal bool OpenDevice(string serialNumber, ref UsbDevice usbDevice, 
                                 ref List<Buret> listOfBurets, ref List<RemoteBox> listOfRemoteBoxs, 
                                 ref string systemConfiguration, ref string instrumentConfiguration)
        {
            // Returns true only after the device has opened, the reset has finished, the needed
            // configuration text has arrived and tracing has started. Each attempt that gets past
            // the reset writes usbDevice and the configuration refs. The two lists are handed back
            // only on success.
            bool result = false;

            // for faster at the beginnin. Then it would be true;
            Initializing = true;
            // HasIC is cleared before CloseDevice below runs. A leftover session is therefore
            // stopped under header 0/0, even if that session had an IC.
            HasIC = false;

            try
            {
                // Dispose sets this to end the open retries and the reset polling loops.
                Terminated = false;

                // Close opened device - and clean everything
                if (mICReadWrite != null)
                {
                    // Stops the devices, switches tracing off, closes and disposes the old
                    // transport, and leaves mICReadWrite null.
                    CloseDevice();
                }

                // Headers from the previous session are dropped, so only headers registered from
                // this point on match incoming packets.
                if (mHeaderArray != null)
                {
                    mHeaderArray.Clear();
                    mHeaderArray = null;
                }

                // The control list is emptied in place under its lock. The other collections are
                // set to null, so the Fill methods and UpdateICTraceItem create them anew.
                if (controlItems != null)
                {
                    lock (mLockControlItems)
                    {
                        controlItems.Clear();
                    }
                }

                if (traceItems != null)
                {
                    traceItems.Clear();
                    traceItems = null;
                }

                if (mListOfBurets != null)
                {
                    mListOfBurets.Clear();
                    mListOfBurets = null;
                }

                if (mListOfRemoteBoxes != null)
                {
                    mListOfRemoteBoxes.Clear();
                    mListOfRemoteBoxes = null;
                }

                if (mListOfSystemProcesses != null)
                {
                    mListOfSystemProcesses.Clear();
                    mListOfSystemProcesses = null;
                }

                // start to read and write
                mICReadWrite = new ReadWrite(ConfigurationName);
                mICReadWrite.Pipe1ReadCompleteEvent += OnPipe1ReadComplete;
                mICReadWrite.Pipe2ReadCompleteEvent += OnPipe2ReadComplete;
                mICReadWrite.ConnectionChanged += OnConnectionChanged;

                if (mICReadWrite != null)
                {
                    // If the device never opens, 500 attempts with 100 ms pauses keep this loop
                    // busy for at least 50 s, plus whatever time ReadWrite.OpenDevice itself
                    // takes.
                    const int OpenTries = 500;
                    // Up to 500 attempts are made, with a 100 ms pause after each failure to open
                    // or configure.
                    for (int oi = 0; oi < OpenTries; oi++)
                    {
                        if (Terminated) { break; }

                        // A successful open runs the whole start-up sequence on the calling
                        // thread: IC detection, reset, buret and process queries, configuration
                        // and tracing. Each of these blocks on waits or pauses.
                        if (mICReadWrite.OpenDevice(serialNumber))
                        {
                            // After termination the remaining iterations skip straight to the
                            // check at the top and leave the loop.
                            if (Terminated) { continue; }

                            // check availability of instument's configuration sub-system
                            HasIC = IsICProcessAvailable();

                            // get registry key value
                            RegistryKey key = Registry.LocalMachine.OpenSubKey(VelvivelRegistryKeyString);
                            // A missing key or value leaves resetSystemTimeoutSec unchanged. It
                            // stays at 1, or at whatever an earlier open read.
                            object resetSystemTimeoutObj = key?.GetValue("ResetSystemTimeout");
                            if (resetSystemTimeoutObj != null)
                            {
                                // The registry value is in seconds, with a minimum of 1. A value
                                // that is not a 32-bit integer throws here, which ends OpenDevice
                                // with false.
                                this.resetSystemTimeoutSec = ((int)resetSystemTimeoutObj);

                                // Seconds
                                if (this.resetSystemTimeoutSec < 1)
                                {
                                    this.resetSystemTimeoutSec = 1;
                                }
                            }

                            // use ResetSystemTimeout
                            Debug.GetInstance().Log(2, "ResetSystemTimeout = " + resetSystemTimeoutSec.ToString() + " sec");

                            // reset system
                            if (ResetSystem())
                            {
                                // Cleared before the buret and process queries run, so their
                                // replies are already reported through ItemStatusChangedReporter.
                                Initializing = false;

                                // initialize buret
                                InitializeBuret();
                                // A 1 s pause after the buret queries, before the process-slot
                                // queries start.
                                Thread.Sleep(ResetSystemTimeout);

                                // ~FillUsbDeviceList는 이때 설정된다.
                                mUsbDevice = usbDevice;

                                // initialize system - process
                                InitializeSystemProcesses();
                                // Hands back the same object that FillUsbDeviceList filled in
                                // place while the process queries were answered.
                                usbDevice = mUsbDevice;
                                // A further 1 s pause before the system configuration query is
                                // sent.
                                Thread.Sleep(ResetSystemTimeout);

                                // get system configuration
                                systemConfiguration = GetSystemConfiguration();
                                // An empty system configuration means the query timed out. The
                                // device is then closed and the next attempt starts.
                                if (!string.IsNullOrEmpty(systemConfiguration))
                                {
                                    // With an IC, success also needs non-empty IC configuration
                                    // text. If that text is empty, control falls through to the
                                    // close and retry below.
                                    if (HasIC)
                                    {
                                        // get ic configuration
                                        instrumentConfiguration = GetICConfiguration();
                                        if (!string.IsNullOrEmpty(instrumentConfiguration))
                                        {
                                            // start IC
                                            AddHeader(1, 8);
                                            // The header registered just above is 0x01FE0008.
                                            // LedOn sends the LED item with value 1 under it.
                                            LedOn(1, 8);

                                            // create burets in inlet or record mode
                                            CreateBuretsSystemMode();

                                            // start getting items
                                            TraceStatusItems(1, 8, true);

                                            // no configuration needed
                                            listOfBurets = mListOfBurets;
                                            // Both lists are handed over by reference. Either one
                                            // can be null when no Dosino or no remote box
                                            // answered.
                                            listOfRemoteBoxs = mListOfRemoteBoxes;

                                            // finish succesefully
                                            result = true;

                                            // Leaving the loop here keeps the device open with
                                            // tracing on, until CloseDevice runs from ResetDevice,
                                            // a new OpenDevice or Dispose.
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // create burets in inlet or record mode
                                        CreateBuretsSystemMode();

                                        // start getting items
                                        AddHeader(0, 0);
                                        TraceStatusItems(0, 0, true);

                                        // no configuration needed
                                        usbDevice.DeviceID = -1;
                                        // As in the IC branch, the lists are returned by
                                        // reference. For a system without an IC,
                                        // usbDevice.DeviceID has just been set to -1.
                                        listOfBurets = mListOfBurets;
                                        listOfRemoteBoxs = mListOfRemoteBoxes;

                                        // finish succesefully
                                        result = true;

                                        break;
                                    }
                                }

                                // This is reached only when a configuration was missing. The
                                // device is closed without full cleanup and tried again.
                                mICReadWrite.CloseDevice(false);
                                // A 100 ms pause before the next attempt opens the device again.
                                System.Threading.Thread.Sleep(100);
                            }
                            else
                            {
                                // A failed reset is only logged. The loop goes straight to the
                                // next attempt without closing the device and without a pause.
                                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, "Can not Reset System (SETUP_AUX_POWERON)");
                            }
                        }
                        else
                        {
                            // A failed open is closed with false and retried after 100 ms. The
                            // transport and its handlers are kept for the next try.
                            mICReadWrite.CloseDevice(false);

                            Thread.Sleep(100);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends all remaining attempts and returns false, leaving the
                // transport as it is.
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // RemoteBoxAvailable
        //----------------------------------------------------------------------------
        internal bool RemoteBoxAvailable(int index)
        {
            // index is compared with RemoteBox.Index, which is the position 0 to 3 queried in
            // InitializeSystemProcesses.
            bool result = false;

            try
            {
                // A box counts as available only after processes and boxes have been read.
                if (mListOfRemoteBoxes != null)
                {
                    if (mListOfSystemProcesses != null)
                    {
                        if (mServiceItem != null)
                        {
                            RemoteBox remoteBox = mListOfRemoteBoxes.FirstOrDefault(x => x.Index == index);
                            if (remoteBox != null)
                            {
                                result = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // AvailableRemoteBoxesCount
        //----------------------------------------------------------------------------
        internal int AvailableRemoteBoxesCount()
        {
            // Returns 0 before OpenDevice has filled the lists. After that it returns the number
            // of type "770" boxes.
            int result = 0;

            try
            {
                if (mListOfRemoteBoxes != null)
                {
                    if (mListOfSystemProcesses != null)
                    {
                        if (mServiceItem != null)
                        {
                            result = mListOfRemoteBoxes.Count;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // ResetDevice
        //----------------------------------------------------------------------------
        internal bool ResetDevice(string serialNumber, ref UsbDevice usbDevice, 
                                  ref List<Buret> listOfBurets, ref List<RemoteBox> listOfRemoteBoxs, 
                                  ref string systemConfiguration, ref string instrumentConfiguration)
        {
            // Without a transport nothing is reopened and false is returned, so a device that was
            // never opened has to go through OpenDevice.
            bool result = false;

            try
            {
                if (mICReadWrite != null)
                {
                    // First - close device
                    CloseDevice();

                    // OpenDevice then finds mICReadWrite already null, so it does not close the
                    // device a second time. It fills the refs exactly as a first open would.
                    result = OpenDevice(serialNumber, ref usbDevice, ref listOfBurets, ref listOfRemoteBoxs, ref systemConfiguration, ref instrumentConfiguration);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // SendCommand
        //----------------------------------------------------------------------------
        internal void SendCommand(Command command, string value)
        {
            // Commands with NID 8009 and the 2000000-range codes are handled here, and the value
            // string is never written for them. Every other command first updates the control or
            // trace bookkeeping, then writes value under the right header.
            Debug.GetInstance().Log(5, @"start");

            try
            {
                switch (command.NID)
                {
                    case 8009:
                        // delay
                        int delayTime;
                        // The delay value is in milliseconds. A value that does not parse skips
                        // the wait but still acknowledges the command.
                        if (int.TryParse(command.Value, out delayTime))
                        {
                            // The delay runs on the caller's thread, so SendCommand returns only
                            // after the delay has passed.
                            Thread.Sleep(delayTime);
                        }

                        command.State = Command.COMMAND_STATE.ACK_RECEIVED;
                        break;
                    case 2000000:
                        // start processes
                        command.State = Command.COMMAND_STATE.FAILED;

                        int valueProcStart;
                        // Start needs a numeric Value, while hold and stop do not. The command
                        // stays FAILED unless the action returns Ok.
                        if (int.TryParse(command.Value, out valueProcStart))
                        {
                            // ProcessControlItems uses Command.Index only for sid 3, where it
                            // picks the unit. For sid 8, the stored control items decide what is
                            // sent.
                            if (StartProcesses(command.PID, command.SID, command.Index) == ReturnState.Ok)
                            {
                                command.Response = "0";
                                command.State = Command.COMMAND_STATE.ACK_RECEIVED;
                            }
                        }
                        break;
                    case 2000001:
                        // hold processes
                        command.State = Command.COMMAND_STATE.FAILED;

                        if (HoldProcesses(command.PID, command.SID, command.Index) == ReturnState.Ok)
                        {
                            command.Response = "0";
                            command.State = Command.COMMAND_STATE.ACK_RECEIVED;
                        }
                        break;
                    case 2000002:
                        // stop processes
                        command.State = Command.COMMAND_STATE.FAILED;

                        if (StopProcesses(command.PID, command.SID, command.Index) == ReturnState.Ok)
                        {
                            command.Response = "0";
                            command.State = Command.COMMAND_STATE.ACK_RECEIVED;
                        }
                        break;

                    default:
                        // The bookkeeping uses command.Value, the plain setting such as the Run or
                        // 1792 value. The string written afterwards is the encoded value
                        // parameter.
                        switch (command.ItemType)
                        {
                            case Command.ITEM_TYPE.CONTROL_ITEM:
                                UpdateICControlItem(command.PID, command.NID, command.Index, command.Value);
                                break;
                            case Command.ITEM_TYPE.TRACE_ITEM:
                                UpdateICTraceItem(command.NID, command.Value);
                                break;
                        }


                        // A parameter-table request marks the next pipe-2 packet as a memory dump.
                        if (command.SetType == ((int)BURETid.BURET_PARAM_ID.ParameterTable))
                        {
                            IsExpectingMemoryDump = true;
                        }

                        // Parameter tables go under a fixed header through the bulk write. All
                        // other commands go under their own pid and sid header.
                        if (command.SetType == ((int)BURETid.BURET_COMMAND.PARAMETER_TABLE))
                        {
                            AddHeader(0xAFFE0001u);

                            WriteLotsOfData(value);
                        }
                        else
                        {
                            // The command's header is registered so its reply is matched. The
                            // command is then written without the 50 ms pause that WriteValue
                            // adds.
                            AddHeader(command.PID, command.SID);
                            WriteCommand(value);
                        }
                    
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // SendQuery
        //----------------------------------------------------------------------------
        internal void SendQuery(Command command, string serviceItem)
        {
            // The reply is handled asynchronously by the pipe-2 parser. A caller that needs the
            // answer sets mQueryCommand first and then waits on mWaitHandle.
            try
            {
                // Parameter-table queries use a fixed header of their own, so their replies are
                // matched separately from ordinary items.
                if (command.SetType == ((int)BURETid.BURET_COMMAND.PARAMETER_TABLE))
                {
                    AddHeader(0xAFFE0002u);
                }
                else
                {
                    AddHeader(command.PID, command.SID);
                }

                // The query is passed to WriteData as a string, without the byte conversion the
                // write helpers apply. A null transport throws here, and the exception is only
                // logged.
                mICReadWrite.WriteData(serviceItem);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // GetInstrumentStateValue
        //----------------------------------------------------------------------------
        private static int GetInstrumentStateValue(string value)
        {
            // Non-numeric text gives 0. That is neither the -1 the IC reset loop writes before a
            // poll nor the ready value 1, so such a reply counts as not ready.
            int result = 0;

            try
            {
                int valueNumber;
                if (int.TryParse(value, out valueNumber))
                {
                    result = valueNumber;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // GetItemValue
        //----------------------------------------------------------------------------
        private static string GetItemValue(byte[] buffer, int value, int type, int startIndex, int count)
        {
            // Turns the value part of a packet into text. startIndex is the offset of the type
            // word, 8 or 10. value is the four bytes after the type word, read big-endian, or 0
            // when the packet was too short or the type is a character array.
            string result = string.Empty;

            try
            {
                int intValue;
                byte[] bytes;
                float floatValue;

                switch (type)
                {
                    case 0:
                        // Type 0 is a 16-bit big-endian integer taken from the two bytes after the
                        // type word. For example, 0x01 0x2C gives "300".
                        intValue = ((buffer[startIndex + 2] << 8) + buffer[startIndex + 3]);
                        result = intValue.ToString(CultureInfo.InvariantCulture);
                        break;
                    case 0x2004:
                        // The 32-bit value is reinterpreted as a float bit pattern, not converted
                        // numerically.
                        bytes = (value).ToByteArray<int>();
                        floatValue = System.BitConverter.ToSingle(bytes, 0);
                        result = floatValue.ToString(CultureInfo.InvariantCulture);
                        break;
                    // Type 0x1F04 gives the four-byte value as a signed decimal, so the bytes FF
                    // FF FF FF give "-1".
                    case 0x1F04:
                        result = value.ToString(CultureInfo.InvariantCulture);
                        break;
                   default:
                        // Any other type is chosen by its high byte, and the low byte serves as a
                        // count or index. A high byte not listed here gives the empty string.
                        switch (type & 0xFF00)
                        {
                            case 0x1E00:
                                // For types 0x1Exx the result is the low byte itself, as an
                                // enumeration index.
                                int ei = (type & 0xFF);
                                result = ei.ToString(CultureInfo.InvariantCulture);
                                break;
                            case 0x2100:
                                // For types 0x21xx the low byte is the character count. Each byte
                                // becomes one char, starting just after the type word.
                                int li = (type & 0xFF);
                                System.Text.StringBuilder longName = new System.Text.StringBuilder(li);

                                int charIndex = (startIndex + 2);
                                while (li-- > 0)
                                {
                                    longName.Append((char)buffer[charIndex]);
                                    charIndex++;
                                }
                                result = longName.ToString();
                                break;
                            // For example, with count 30 and startIndex 8, 30 - 14 = 16 bytes are
                            // decoded into 8 characters.
                            case 0x2200:
                                // The length of the UTF-16 big-endian text is count minus the
                                // start, minus the type word, minus 4 trailing bytes.
                                result = System.Text.Encoding.BigEndianUnicode.GetString(buffer, startIndex + 2, count - (startIndex + 2 + 4));
                                break;
                            // The low byte gives the number of bytes to copy, starting right after
                            // the type word.
                            case 0x2400:
                                int bi = (type & 0xFF);
                                sbyte[] array = new sbyte[bi];

                                int arrayIndex = 0;
                                int byteIndex = (startIndex + 2);
                                while (bi-- > 0)
                                {
                                    array[arrayIndex++] = (sbyte)buffer[byteIndex];
                                    byteIndex++;
                                }
                                // For types 0x24xx the bytes are copied but an empty string is
                                // returned.
                                result = string.Empty;
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // A packet shorter than its type implies throws here and returns the empty string.
                // The exception is logged without the error level.
                Debug.GetInstance().Log(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, ex.Message);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // CalculateSystemStateValue
        //----------------------------------------------------------------------------
        private static int CalculateSystemStateValue(string value)
        {
            Debug.GetInstance().LogFormat(3, string.Empty);            
            // Text that is not an integer leaves the state at 0.
            int result = 0;

            try
            {
                int numberValue;
                if (int.TryParse(value, out numberValue))
                {
                    // The top four bits of the 32-bit value are the system state. For example,
                    // "268435456" (0x10000000) gives 1. A negative parse such as "-1" is
                    // sign-extended to long first, so its top nibble gives 15.
                    result = (int)((numberValue & 0xf0000000L) >> 28);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            Debug.GetInstance().LogFormat(3, @"result={0}", result);
            return result;
        }

        //----------------------------------------------------------------------------
        // FillBuretList
        //----------------------------------------------------------------------------
        private void FillBuretList(int nid, int index, string value)
        {
            // Called once per buret reply, so a buret is built up field by field over several
            // calls. It is kept only when its Type is "800". InitializeBuret requests TYPE first
            // for each position, so later fields for any other type go into a fresh object that is
            // then dropped.
            try
            {
                int idx = index;

                // A new object is the default. It is replaced by the stored entry when an entry
                // with the same IDx already exists.
                Buret buret = new Buret()
                {
                    DeviceType = UsbDevice.DEVICE_TYPE.BURET,
                    IDx = idx,
                    Index = index
                };

                if (mListOfBurets == null)
                {
                    mListOfBurets = new List<Buret>();
                }

                bool found = false;
                int findingIndex = 0;
                // Burets are matched by IDx, which equals the index given by the device, so each
                // index has at most one entry.
                for (int bi = 0; bi < mListOfBurets.Count; bi++)
                {
                    if (mListOfBurets[bi].IDx == idx)
                    {
                        buret = mListOfBurets[bi];
                        findingIndex = bi;
                        found = true;
                        break;
                    }
                }

                // Each listed nid sets one field. Any other nid leaves the buret unchanged, but a
                // Dosino is still written back to the list.
                switch (nid)
                {
                    case ((int)CONFIGid.CONFIG_OPERATION.TYPE):
                        buret.Type = value;
                        break;
                    case ((int)CONFIGid.CONFIG_OPERATION.LOCK):
                        buret.Lock = value;
                        break;
                    case BURETid.Address:
                        buret.Address = value;
                        break;
                    case ((int)PERIPHERALid.PUMP_CYLINDER):
                        buret.CylinderVolume = value;
                        break;
                    case ((int)PERIPHERALid.PUMP_SERIALNO):
                        buret.SerialNumber = value;
                        break;
                    case ((int)TRACEid.TRACE_RESPONSE.LED):
                        buret.Led = value;
                        break;
                    case BURETid.SERVICE_DATA:
                        buret.ServiceData = value;
                        break;
                }

                // TypeValue is Dosino
                if (buret.Type == "800")
                {
                    // A found entry is written back in place so its list position stays the same.
                    // A new Dosino is appended the first time it is seen.
                    if (found)
                    {
                        mListOfBurets[findingIndex] = buret;
                    }
                    else
                    {
                        mListOfBurets.Add(buret);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // FillUsbDeviceList
        //----------------------------------------------------------------------------
        private void FillUsbDeviceList(int nid, string value)
        {
            // Does nothing unless OpenDevice has set mUsbDevice, so device replies are kept only
            // from the process-query step onward.
            try
            {
                if (mUsbDevice != null)
                {
                    switch (nid)
                    {
                        case ((int)Conf.CFG_DEV_TYPE):
                            mUsbDevice.Type = value;
                            break;
                        case ((int)Conf.CFG_DEV_SERIAL_NUMBER):
                            mUsbDevice.SerialNumber = value;
                            break;
                        case ((int)Conf.CFG_DEV_PRODUCT_NAME):
                            mUsbDevice.ProductName = value;

                            int productName;
                            if (int.TryParse(value, out productName))
                            {
                                // An all-digit product name is regrouped. For example, 28500110
                                // formats as "2-850-0110" and becomes "2.850.0110". Non-numeric
                                // names are kept as received.
                                mUsbDevice.ProductName = string.Format("{0:#-###-####}", productName).Replace("-", ".");
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // FillRemoteBoxList
        //----------------------------------------------------------------------------
        private void FillRemoteBoxList(int index, string type)
        {
            try
            {
                // The list is created on the first remote-box reply of any type. It can therefore
                // be empty but not null after start-up.
                if (mListOfRemoteBoxes == null)
                {
                    mListOfRemoteBoxes = new List<RemoteBox>();
                }

                // Only type "770" creates a remote box entry. The serial number and IDs start with
                // fixed defaults, and an existing entry with the same index is kept unchanged.
                if (type == "770")
                {
                    RemoteBox remoteBox = new RemoteBox()
                    {
                        DeviceType = UsbDevice.DEVICE_TYPE.REMOTEBOX,
                        DeviceID = 0,
                        Index = index,
                        ProcessID = 0,
                        ServiceID = 0,
                        SerialNumber = "2148.010",
                        Type = type
                    };

                    bool found = false;
                    int findingIndex = 0;
                    for (int bi = 0; bi < mListOfRemoteBoxes.Count; bi++)
                    {
                        if (mListOfRemoteBoxes[bi].Index == index)
                        {
                            remoteBox = mListOfRemoteBoxes[bi];
                            findingIndex = bi;
                            found = true;
                            break;
                        }
                    }

                    // A found entry is put back unchanged, so repeated replies neither add boxes
                    // nor alter existing ones.
                    if (found)
                    {
                        mListOfRemoteBoxes[findingIndex] = remoteBox;
                    }
                    else
                    {
                        mListOfRemoteBoxes.Add(remoteBox);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // FillSysProcessesList
        //----------------------------------------------------------------------------
        private void FillSysProcessesList(int index, string value)
        {
            try
            {
                // index is the process slot, 0 to 8, that InitializeSystemProcesses asked for, and
                // value is the service bound to that slot.
                int processID = index;

                int serviceID;
                if (!int.TryParse(value, out serviceID))
                {
                    // A service ID that does not parse becomes -1. CreateBuretsSystemMode treats
                    // -1 as a free process slot.
                    serviceID = -1;
                }

                if (mListOfSystemProcesses == null)
                {
                    mListOfSystemProcesses = new List<SystemProcess>();
                }

                SystemProcess systemProcess = new SystemProcess()
                {
                    ProcessID = processID,
                    ServiceID = serviceID
                };

                // Entries are appended without a duplicate check, so the list holds one entry per
                // reply received. The list position stands for the process number used later.
                mListOfSystemProcesses.Add(systemProcess);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // FindHeadPosition
        //----------------------------------------------------------------------------
        private int FindHeadPosition(byte[] buffer, int count, int startPosition)
        {
            // Returns the offset of the first registered header at or after startPosition, or -1
            // if there is none. Offsets are tried one byte at a time, so the work grows with the
            // packet length times the number of headers.
            int result = -1;

            try
            {
                // The loop stops before count - 4, so a header in the last four bytes is not
                // found.
                for (int i = startPosition; i < count - 4; i++)
                {
                    if (i < (count - 4))
                    {
                        byte[] bytes = (buffer.Skip(i).Take(4)).ToArray();
                        // The four bytes are read big-endian. For example, 01 FE 00 08 gives
                        // 0x01FE0008, the header that AddHeader(1, 8) registers.
                        int head = ((bytes[0] << 24) + (bytes[1] << 16) + (bytes[2] << 8) + bytes[3]);
                        if (IsHeaderPresent(head))
                        {
                            result = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }


        //----------------------------------------------------------------------------
        // OnPipe1ReadComplete
        //----------------------------------------------------------------------------
        private void OnPipe1ReadComplete(object sender, DataReceivedEventArgs e)
        {
            // Pipe 1 carries traced values. Each piece goes through ParsePipe1Data to
            // ParseTraceResponse and on to TraceItemStatusChangedReporter. An exception in one
            // piece ends the loop for the rest of that read.
            try
            {
                Debug.GetInstance().LogFormat(5, "OnPipe1ReadComplete: [Count = {0}]", e.Count);
                ArrayList pipeDataArray = SplitByteArray(e.Buffer, e.Count);
                foreach (var pipeData in pipeDataArray)
                {
                    PipeData pipeDataItem = (PipeData)pipeData;
                    if (pipeDataItem != null)
                    {
                        Debug.GetInstance().LogFormat(5, "OnPipe1ReadComplete: [Count = {0} // PipeData.Length = {1}]", e.Count, pipeDataItem.Length);
                        ParsePipe1Data(pipeDataItem.Data, pipeDataItem.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // OnPipe2ReadComplete
        //----------------------------------------------------------------------------
        private void OnPipe2ReadComplete(object sender, DataReceivedEventArgs e)
        {
            try
            {
                Debug.GetInstance().LogFormat(5, "OnPipe2ReadComplete: [Count = {0}]", e.Count);
                // Pipe 2 carries replies, status words, query text and dumps. ParsePipe2Data
                // handles the pieces one at a time, in the order they were cut.
                ArrayList pipeDataArray = SplitByteArray(e.Buffer, e.Count);
                foreach (var pipeData in pipeDataArray)
                {
                    PipeData pipeDataItem = (PipeData)pipeData;
                    if (pipeDataItem != null)
                    {
                        Debug.GetInstance().LogFormat(5, "OnPipe2ReadComplete: [Count = {0} // PipeData.Length = {1}]", e.Count, pipeDataItem.Length);
                        ParsePipe2Data(pipeDataItem.Data, pipeDataItem.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // ParseItemResponse
        //----------------------------------------------------------------------------
        private void ParseItemResponse(int sid, int pid, int type, int nid, int index, string value)
        {
            Debug.GetInstance().LogFormat(3, "start");

            // The event is set before the routing below, so the waiting request is released even
            // if handling the value throws. It is set for every parsed item, not only for the item
            // a request asked for.
            try
            {
                // if it has something on Writer, then Wait handle has to release!
                mWaitHandle.Set();

                // The routing only stores values. Every nid, listed here or not, is then reported
                // to the host in the same way.
                switch (nid)
                {
                    case ((int)SYSTEMid.SYSTEM_PARAM_ID.Processes):
                        FillSysProcessesList(index, value);
                        break;
                    case ((int)Conf.CFG_DEV_TYPE):
                        FillUsbDeviceList(nid, value);
                        break;
                    case ((int)Conf.CFG_DEV_SERIAL_NUMBER):
                        FillUsbDeviceList(nid, value);
                        break;
                    case ((int)Conf.CFG_DEV_PRODUCT_NAME):
                        FillUsbDeviceList(nid, value);
                        break;
                    case ((int)CONFIGid.CONFIG_OPERATION.TYPE):
                        FillBuretList(nid, index, value);
                        break;
                    case ((int)CONFIGid.CONFIG_OPERATION.LOCK):
                        FillBuretList(nid, index, value);
                        break;
                    case BURETid.Address:
                        FillBuretList(nid, index, value);
                        break;
                    case ((int)PERIPHERALid.PUMP_CYLINDER):
                        FillBuretList(nid, index, value);
                        break;
                    case ((int)PERIPHERALid.PUMP_SERIALNO):
                        FillBuretList(nid, index, value);
                        break;
                    case ((int)TRACEid.TRACE_RESPONSE.LED):
                        FillBuretList(nid, index, value);
                        break;
                    case BURETid.SERVICE_DATA:
                        FillBuretList(nid, index, value);
                        break;
                    case ((int)CONFIGid.CONFIG_INFO_CONFIG_DEFAULT.STATE):
                        // The raw state word is replaced by its top-nibble state before it is
                        // reported, and the reset loops poll this field.
                        SystemState = CalculateSystemStateValue(value);
                        value = SystemState.ToString(CultureInfo.InvariantCulture);
                        break;
                    case ((int)IC_PARAM_ID.STATE):
                        InstrumentState = GetInstrumentStateValue(value);
                        break;
                    case ((int)CONFIGid.CONFIG_PERIPHERALS_REMOTE_ON.TYPE):
                        FillRemoteBoxList(index, value);
                        break;
                }

                ItemStatusEventHandler itemStatusChanged = ItemStatusChangedReporter;
                if (itemStatusChanged != null)
                {
                    // Item events are withheld until the reset in OpenDevice succeeds, so the host
                    // never sees the burst of values gathered during start-up.
                    if (!Initializing)
                    {
                        itemStatusChanged(sid, pid, type, nid, index, value, value);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // ParsePipe1Data
        //----------------------------------------------------------------------------
        private void ParsePipe1Data(byte[] buffer, int count)
        {
            // Decodes one headed packet. Bytes 0-3 are the header (pid, 255 - pid, sid) and bytes
            // 4-7 the nid. Next comes either a type word at offset 8, or an index word at 8 with
            // the type word at 10. The value follows the type word.
            try
            {
                Debug.GetInstance().LogFormat(5, "ParsePipe1Data: [Count = {0}]", count);

                // 14 bytes hold the header, the nid, the type word and a four-byte value. Shorter
                // pieces are only logged.
                if (count >= 14)
                {
                    int headerValue = ((buffer[0] << 24) + (buffer[1] << 16) + (buffer[2] << 8) + buffer[3]);

                    if (IsHeaderPresent(headerValue))
                    {
                        // pid is the first header byte on its own. The whole four-byte header has
                        // already matched a registered one.
                        byte pid = buffer[0];
                        int sid = ((buffer[2] << 8) + buffer[3]);
                        int nid = ((buffer[4] << 24) + (buffer[5] << 16) + (buffer[6] << 8) + buffer[7]);

                        string sidName = string.Empty;
                        // The name lookups only feed the debug line and do not change what is
                        // reported.
                        switch (sid)
                        {
                            case 8:
                                sidName = Misc.GetEnumName(typeof(Common.ICid.IC_PARAM_ID), nid);
                                break;
                            case 0:
                                sidName = Misc.GetEnumName(typeof(Common.SYSTEMid.SYSTEM_PARAM_ID), nid);
                                break;
                            case 3:
                                sidName = Misc.GetEnumName(typeof(Common.BURETid.BURET_PARAM_ID), nid);
                                break;
                        }
                        if (string.IsNullOrEmpty(sidName))
                        {
                            sidName = Misc.GetEnumName(typeof(Common.COMMONid.COMMON_INFO), nid);
                        }
                        if (string.IsNullOrEmpty(sidName))
                        {
                            sidName = Misc.GetEnumName(typeof(Common.COMMONid.COMMON_INFO), nid);
                        }

                        int index = 0;

                        // nxType
                        int i = 8;

                        int type = ((buffer[i] << 8) + buffer[i + 1]);

                        // Index is only available if there are arrays (Group 3) -
                        if ((type & 0xc000) != 0)
                        {
                            // Index
                            i = 10;
                            // For example, bytes C0 03 at offset 8 give index 0xC003 - 0xC000 = 3.
                            index = ((buffer[i - 2] << 8) + buffer[i - 1]);
                            index -= 0xc000;

                            type = ((buffer[i] << 8) + buffer[i + 1]);
                        }

                        int valueIndex = 4;
                        string typeName = Misc.GetEnumName(typeof(Common.COMMONid.QUERY_TYPE), type);
                        // Types strictly between 0x2100 and 0x2200 carry their length in the low
                        // byte. For example, 0x2105 means five characters, so no 4-byte numeric
                        // value is read.
                        if (type > 0x2100 && type < 0x2200)  // array type
                        {
                            valueIndex = type % 0x2100;
                            typeName = Misc.GetEnumName(typeof(COMMONid.QUERY_TYPE), 0x2100);
                        }

                        // result stays the boxed int 0 for character-array types and for packets
                        // that are too short.
                        object result = 0;
                        if (valueIndex == 4)
                        {
                            // The numeric value is the four big-endian bytes after the type word.
                            // It is read only when the packet is long enough; otherwise the result
                            // stays 0.
                            if ((i + 5) <= count)
                            {
                                result = ((buffer[i + 2] << 24) + (buffer[i + 3] << 16) + (buffer[i + 4] << 8) + buffer[i + 5]);
                            }
                        }
                        string resultString = result.ToString();

                        int intResult;
                        // result always holds an int, so this parse succeeds and GetItemValue
                        // decides the text that is reported.
                        if (int.TryParse(result.ToString(), out intResult))
                        {
                            resultString = GetItemValue(buffer, intResult, type, i, count);
                        }

                        string debug = string.Format(@"ReadData:   [HEAD =  {0:X4}] - [NID = {1:X4} ({2})]  - [SID = {1:X4} ({3})]  - [INDEX = {4:X2}] - [TYPE = {5:X2} ({6})] - [VALUE = {7:X4} ({8})]", headerValue, nid, sid, sidName, index, type, typeName, result, resultString);
                        Debug.GetInstance().Log(5, debug);

                        // Pipe-1 packets go only to the trace path and never set mWaitHandle, so
                        // they cannot release a waiting request.
                        ParseTraceResponse(sid, pid, type, nid, index, resultString);
                    }
                    else
                    {
                        Debug.GetInstance().LogFormat(3, @"Head [{0}] is not present", headerValue);
                    }
                }
                else
                {
                    Debug.GetInstance().LogFormat(3, @"Count [{0}] <= 14", count);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // ParsePipe2Data
        //----------------------------------------------------------------------------
        private void ParsePipe2Data(byte[] buffer, int count)
        {
            // Chooses, for each piece, between a memory dump, a headed item or status,
            // configuration-query text, a set-string status and plain query text.
            try
            {
                Debug.GetInstance().LogFormat(5, "ParsePipe2Data: [Count = {0}]", count);

                string bufferString = string.Empty;
                for (int i = 0; i < count; i++)
                {
                    bufferString += (@" " + string.Format("{0:X2}", buffer[i]));
                }
                Debug.GetInstance().LogFormat(5, "ParsePipe2Data: [buffer = {0}]", bufferString);

                // sid and pid stay -1 for pieces shorter than 14 bytes, and any status event
                // raised for such a piece reports -1 for both.
                int sid = -1;
                int pid = -1;

                if (count >= 14)
                {
                    pid = buffer[0];
                    sid = ((buffer[2] << 8) + buffer[3]);

                    int headerValue = ((buffer[0] << 24) + (buffer[1] << 16) + (buffer[2] << 8) + buffer[3]);
                    Debug.GetInstance().LogFormat(5, "headerValue={0}[{0:X8}], headerValue.GetType()={1}", headerValue, headerValue.GetType().ToString());
                    // The flag is set by a parameter-table command. The next packet of at least 14
                    // bytes is taken as the dump and clears the flag, whatever header it has.
                    if (!IsExpectingMemoryDump)
                    {
                        if (IsHeaderPresent(headerValue))
                        {
                            int nid = ((buffer[4] << 24) + (buffer[5] << 16) + (buffer[6] << 8) + buffer[7]);
                            
                            // nidName only feeds the debug line. Here sid 9 is also named, which
                            // the pipe-1 parser does not do.
                            string nidName;
                            switch (sid)
                            {
                                case 8:
                                    nidName = Misc.GetEnumName(typeof(Common.ICid.IC_PARAM_ID), nid);
                                    break;
                                case 0:
                                    nidName = Misc.GetEnumName(typeof(Common.SYSTEMid.SYSTEM_PARAM_ID), nid);
                                    break;
                                case 3:
                                    nidName = Misc.GetEnumName(typeof(Common.BURETid.BURET_PARAM_ID), nid);
                                    break;
                                case 9:
                                    nidName = Misc.GetEnumName(typeof(Common.VAid.VA_PARAM_ID), nid);
                                    break;
                                default:
                                    nidName = string.Format("Unknown nidName due to unknown ServiceId={0}", sid);
                                    break;
                            }
                            if (string.IsNullOrEmpty(nidName))
                            {
                                nidName = Misc.GetEnumName(typeof(Common.COMMONid.COMMON_INFO), nid);
                            }

                            // nxType value
                            int index = 0;

                            // nxType Name
                            int i = 8;
                            int type = ((buffer[i] << 8) + buffer[i + 1]);
                            // Same index layout as pipe 1: the flag 0xC000 is stripped from bytes
                            // 8-9, and the type is then read from bytes 10-11.
                            if ((type & 0xc000) != 0)
                            {
                                // Index - nxType
                                i = 10;

                                // Index - value
                                index = ((buffer[i - 2] << 8) + buffer[i - 1]);
                                index -= 0xc000;

                                // Index - Name
                                type = ((buffer[i] << 8) + buffer[i + 1]);
                            }

                            int valueIndex = 4;
                            string typeName = Misc.GetEnumName(typeof(Common.COMMONid.QUERY_TYPE), type);
                            if (type > 0x2100 && type < 0x2200)  // array type
                            {
                                valueIndex = type % 0x2100;
                                typeName = Misc.GetEnumName(typeof(COMMONid.QUERY_TYPE), 0x2100);
                            }

                            object result = 0;
                            string resultString = string.Empty;
                            // Packets of at most 16 bytes on this pipe carry a status word rather
                            // than an item value.
                            if (count <= 16)
                            {
                                ParseStatus(sid, pid, buffer, count);
                            }
                            else
                            {
                                if (valueIndex == 4)
                                {
                                    if ((i + 5) <= count)
                                    {
                                        result = ((buffer[i + 2] << 24) + (buffer[i + 3] << 16) + (buffer[i + 4] << 8) + buffer[i + 5]);
                                    }
                                }
                                resultString = result.ToString();

                                int intValue;
                                if (int.TryParse(result.ToString(), out intValue))
                                {
                                    resultString = GetItemValue(buffer, intValue, type, i, count);
                                }
                            }

                            string debug = string.Format(@"ReadData:   [HEAD =  {0:X4}] - [NID = {1:X4} ({2})]  - [INDEX = {3:X2}] - [TYPE = {4:X2} ({5})] - [VALUE = {6:X4} ({7})]", headerValue, nid, nidName, index, type, typeName, result, resultString);
                            Debug.GetInstance().Log(5, debug);
                            
                            // Short headed packets also arrive here after ParseStatus, with an
                            // empty value, so they raise both a status event and an item event.
                            ParseItemResponse(sid, pid, type, nid, index, resultString);
                        }
                        else
                        {
                            // control process may not respon
                            if (mQueryCommand != null)
                            {
                                // if query is issued, try to get config items.
                                ParseConfigQuery(buffer, count);
                            }
                            else
                            {
                                // A long packet without a header, arriving while no query is open,
                                // is reported to the host as query text.
                                ParseQuery(buffer, count);
                            }
                        }
                    }
                    else
                    {
                        // For memory dump initiated by 'Start Memory Dump',
                        IsExpectingMemoryDump = false;

                        // Dump flash memory to the device.
                        ParseMemoryDump(buffer);
                    }
                }
                else
                {
                    // Short packets are also appended to a pending configuration query first, so a
                    // long reply split into small transfers is reassembled.
                    if (mQueryCommand != null)
                    {
                        // if query is issued, try to get config items.
                        ParseConfigQuery(buffer, count);
                    }
                    else
                    {
                        // NUL bytes are removed before the text is compared or logged.
                        string queryResult = (buffer.ConvertToString(count)).Replace("\0", "");
                        Debug.GetInstance().LogFormat(5, "ParsePipe2Data: [Count = {0}] - [stringResult = {1}]", count, queryResult);

                        // A 4-byte packet is a bare status integer. The text "0" or "-1" is a
                        // set-string result, which ParseSetStringStatus reports only when the
                        // packet is exactly 2 bytes.
                        if (count == 4)
                        {
                            // A 4-byte piece raises a status event with sid and pid -1.
                            ParseStatus(sid, pid, buffer, count);
                        }
                        else if (queryResult == "0" || queryResult == "-1")
                        {
                            // For example, the two bytes "-1", or "0" followed by NUL, raise
                            // status -1 or 0. A three-byte "0" with two NULs matches here too, but
                            // raises nothing.
                            ParseSetStringStatus(sid, pid, buffer, count);
                        }
                        else
                        {
                            ParseQuery(buffer, count);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // ParseMemoryDump
        //----------------------------------------------------------------------------
        private void ParseMemoryDump(byte[] buffer)
        {
            // The header is only logged. Unless a configuration query is open, the dump is
            // reported as hex text to QueryStatusChangedReporter.
            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, string.Empty);

            int headerValue = ((buffer[0] << 24) + (buffer[1] << 16) + (buffer[2] << 8) + buffer[3]);
            Debug.GetInstance().LogFormat(3, "headerValue={0}[{0:X8}], headerValue.GetType()={1}", headerValue, headerValue.GetType().ToString());

            // A dump that arrives while a configuration query is open completes that query with an
            // empty response and releases the waiting thread.
            if (mQueryCommand != null)
            {
                mQueryCommand.Response = "";
                mQueryCommand.State = Command.COMMAND_STATE.RESPONSE_RECEIVED;

                mWaitHandle.Set();

                return;
            }

            QueryStatusEventHandler queryStatusChanged = QueryStatusChangedReporter;
            if (queryStatusChanged == null) { return; }

            // The whole buffer array is converted, using its Length rather than the length of the
            // piece.
            queryStatusChanged(buffer.ConvertByteArrayToHex(buffer.Length, 4));
        }

        //----------------------------------------------------------------------------
        // ParseConfigQuery
        //----------------------------------------------------------------------------
        private void ParseConfigQuery(byte[] buffer, int count)
        {
            // Collects configuration text that arrives in chunks on pipe 2 into
            // mQueryCommand.Response until the "0\0" marker appears. It then sets the event for
            // the waiting GetConfiguration or IsICProcessAvailable.
            Debug.GetInstance().LogFormat(3, string.Empty);

            try
            {
                if (mQueryCommand != null)
                {
                    // BitConverter renders the bytes as hex pairs and the dashes are stripped.
                    // ConvertHexToString turns that hex into the text that is appended.
                    string resultString = BitConverter.ToString(buffer, 0, count);

                    resultString = resultString.Replace("-", string.Empty);
                    resultString = resultString.ConvertHexToString();
                    Debug.GetInstance().Log(3, resultString);

                    // Each chunk is appended, so the order in which packets arrive is the order of
                    // the text.
                    mQueryCommand.Response = mQueryCommand.Response?.ToString() + resultString;

                    // the response is ended with NULL
                    if (mQueryCommand.Response != null &&
                            mQueryCommand.Response.ToString().Contains("0\0"))
                    {
                        mQueryCommand.State = Command.COMMAND_STATE.RESPONSE_RECEIVED;
                        mWaitHandle.Set();
                    }
                    else
                    {
                        // Until the marker arrives, the waiter keeps blocking unless some other
                        // Set releases it.
                        mQueryCommand.State = Command.COMMAND_STATE.WAITING_FOR_RESPONSE;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }
        
        //----------------------------------------------------------------------------
        // ParseQuery
        //----------------------------------------------------------------------------
        private void ParseQuery(byte[] buffer, int count)
        {
            try
            {
                // Every "0\0" pair is removed, not just a trailing one. The remaining text goes to
                // QueryStatusChangedReporter.
                string resultString = Misc.ConvertToString(buffer, count);

                // The "0\0" terminator is removed before the text reaches the host.
                resultString = resultString.Replace("0\0", string.Empty);
                Debug.GetInstance().Log(3, resultString);

                QueryStatusEventHandler queryResponseReceived = QueryStatusChangedReporter;
                if (queryResponseReceived == null) { return; }

                queryResponseReceived(resultString);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // ParseTraceResponse
        //----------------------------------------------------------------------------
        private void ParseTraceResponse(int sid, int pid, int type, int nid, int index, string value)
        {
            try
            {
                // originValue keeps the decoded text, so the host receives both it and the
                // converted value.
                string originValue = value;

                // The state value is reduced to its top nibble here as well, so trace and item
                // paths report the same number.
                if (nid == ((int)CONFIGid.CONFIG_INFO_CONFIG_DEFAULT.STATE))
                {
                    SystemState = CalculateSystemStateValue(value);
                    value = SystemState.ToString(CultureInfo.InvariantCulture);
                }

                // Values for nids 11667 and 11668 are multiplied by 1e9, so "2.5E-09" becomes
                // about 2.5. Text that does not parse becomes "0", because TryParse sets
                // floatValue to 0 on failure.
                if (nid == 11668 || nid == 11667)
                {
                    float floatValue;
                    if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
                    {
                        floatValue *= 1000000000.0f; // convert value from ampere to nA
                    }
                    value = floatValue.ToString(CultureInfo.InvariantCulture);
                }

                TraceItemStatusEventHandler traceResponseReceived = TraceItemStatusChangedReporter;
                if (traceResponseReceived == null) { return; }

                traceResponseReceived(sid, pid, type, nid, index, value, originValue);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // SplitByteArray
        //----------------------------------------------------------------------------
        private ArrayList SplitByteArray(byte[] buffer, int count)
        {
            // Cuts one read into pieces. Each piece starts at a registered header and runs to the
            // next header or to count, and bytes before the first header are dropped. For example,
            // headers at 0 and 18 with count 32 give pieces of 18 and 14 bytes.
            ArrayList byteArray = new ArrayList();

            try
            {
                int index = 0;
                bool finished = false;
                while (!finished)
                {
                    // The buffer is cut at every registered header. Each piece runs up to the next
                    // header or the end of the data.
                    int headPosition = FindHeadPosition(buffer, count, index);
                    if (headPosition >= 0)
                    {
                        // The search for the next header starts after the current header's four
                        // bytes, so the same header is not found again.
                        int nextHeadPosition = FindHeadPosition(buffer, count, headPosition + 4);
                        if (nextHeadPosition == -1)
                        {
                            nextHeadPosition = count;
                        }
                        // The loop stops when no further progress is possible.
                        if (nextHeadPosition > headPosition)
                        {
                            index = nextHeadPosition;
                            PipeData pipeData = new PipeData()
                            {
                                Data = (buffer.Skip(headPosition).Take(nextHeadPosition - headPosition)).ToArray(),
                                Length = (nextHeadPosition - headPosition)
                            };
                            byteArray.Add(pipeData);
                        }
                        else
                        {
                            finished = true;
                        }
                    }
                    else
                    {
                        // When no header is found at all, the whole buffer is passed on as a
                        // single piece, so query text and status words without a header still
                        // reach the parsers.
                        if (byteArray.Count == 0)
                        {
                            PipeData pipeData = new PipeData()
                            {
                                Data = buffer,
                                Length = count
                            };
                            byteArray.Add(pipeData);
                        }
                        finished = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return byteArray;
        }

        //----------------------------------------------------------------------------
        // AddHeader
        //----------------------------------------------------------------------------
        private void AddHeader(int pid, int sid)
        {
            try
            {
                // The list is created on first use. It lives until OpenDevice clears it or Dispose
                // drops it.
                if (mHeaderArray == null)
                {
                    mHeaderArray = new ArrayList();
                    ArrayList.Synchronized(mHeaderArray);
                }

                // The header packs pid into the top byte, its complement to 255 into the next byte
                // and sid into the low 16 bits. For example, pid 1 and sid 8 give 0x01FE0008, and
                // pid 0 and sid 0 give 0x00FF0000. Incoming packets are recognised only when their
                // first four bytes equal a registered header.
                int head = ((pid << 24) + ((255 - pid) << 16) + sid);

                // Headers are registered without duplicates, so calling this repeatedly before
                // each send is harmless.
                if (!mHeaderArray.Contains(head))
                {
                    mHeaderArray.Add(head);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // AddHeader
        //----------------------------------------------------------------------------
        private void AddHeader(uint head)
        {
            // Registers a fixed header given as a full 32-bit value. The unchecked cast keeps the
            // bit pattern, so 0xAFFE0001 is stored as the same negative int that FindHeadPosition
            // builds from the bytes AF FE 00 01.
            try
            {
                if (mHeaderArray == null)
                {
                    mHeaderArray = new ArrayList();
                    ArrayList.Synchronized(mHeaderArray);
                }

                if (!mHeaderArray.Contains(unchecked((int)head)))
                {
                    mHeaderArray.Add(unchecked((int)head));
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // CloseDevice
        //----------------------------------------------------------------------------
        private void CloseDevice()
        {
            // Shuts the session down in a fixed order: stop, trace off, close the device, detach
            // the handlers, dispose. With HasIC false, ProcessControlItems writes nothing for sid
            // 0, so only the status-trace switch-off is sent before the device closes.
            try
            {
                if (mICReadWrite != null)
                {                    
                    int pid = 0;
                    int sid = 0;

                    // Stop and trace-off go to the IC header when an IC was found, and to the
                    // system header otherwise.
                    if (HasIC)
                    {
                        pid = 1;
                        sid = 8;
                    }
                    AddHeader(pid, sid);

                    // stop all devices on system
                    StopDevices(pid, sid, -1, true);

                    // stop trace
                    TraceStatusItems(pid, sid, false);

                    // close device
                    mICReadWrite.CloseDevice(true);

                    // Handlers are removed before disposal so that late reads do not reach this
                    // object.
                    mICReadWrite.Pipe1ReadCompleteEvent -= OnPipe1ReadComplete;
                    mICReadWrite.Pipe2ReadCompleteEvent -= OnPipe2ReadComplete;
                    mICReadWrite.ConnectionChanged -= OnConnectionChanged;

                    mICReadWrite.Dispose();
                    mICReadWrite = null;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // CreateBuretsSystemMode
        //----------------------------------------------------------------------------
        private void CreateBuretsSystemMode()
        {
            // Gives each Dosino the first process slot whose service is -1, binds service 3 to it
            // and writes the buret's IDx under the new pid and sid. For example, slots with
            // services 8, 3, -1, -1 and two Dosinos give processes 2 and 3. With no free slot
            // left, a Dosino keeps its ProcessID unchanged.
            try
            {
                if (mListOfBurets != null)
                {
                    if (mListOfSystemProcesses != null && mServiceItem != null)
                    {
                        for (int i = 0; i < mListOfBurets.Count; i++)
                        {
                            Buret buret = mListOfBurets[i];
                            if (buret.Type == "800")
                            {
                                // j, the list position, is used as the process number. The
                                // ProcessID stored in the slot is not consulted.
                                for (int j = 0; j < mListOfSystemProcesses.Count; j++)
                                {
                                    // Each Dosino takes the first free process slot. The slot is
                                    // marked with service 3 at once so the next buret takes a
                                    // different one.
                                    if (mListOfSystemProcesses[j].ServiceID == -1)
                                    {
                                        buret.ProcessID = j;
                                        buret.ServiceID = 3;
                                        mListOfSystemProcesses[j].ServiceID = 3;

                                        int ni = 0;
                                        int sid = 0;
                                        AddHeader(ni, sid);

                                        // 1.SYS.Info.Processes.Create - process number
                                        int type = 1;
                                        // Order matters: the process number is set, then service 3
                                        // is bound, then create is issued. After that the buret's
                                        // own header is registered and its IDx is written to it.
                                        string value = mServiceItem.CreateServiceItem(ni, sid, type, -1, 5380, j);
                                        WriteValue(value);

                                        // 1.SYS.Info.Processes.Service - service
                                        type = 3;
                                        value = mServiceItem.CreateServiceItem(ni, sid, type, -1, 5380, 3);
                                        WriteValue(value);

                                        // 1.SYS.Info.Processes.CREATE
                                        type = 4;
                                        value = mServiceItem.CreateServiceItem(ni, sid, type, -1, 256);
                                        WriteValue(value);

                                        // 14.38.ServiceData = 0
                                        ni = buret.ProcessID;
                                        sid = buret.ServiceID;
                                        AddHeader(ni, sid);

                                        // set poss as 0;
                                        type = 1;
                                        value = mServiceItem.CreateServiceItem(ni, sid, type, -1, 5380, buret.IDx);
                                        WriteValue(value);

                                        break;
                                    }
                                }
                            }

                            // Every buret is written back to the list, whether or not it was
                            // changed.
                            mListOfBurets[i] = buret;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // ContinueDevices
        //----------------------------------------------------------------------------
        private ReturnState ContinueDevices(int pid, int sid, int index)
        {
            // Sends the Run action with tracing switched on and keeps the control list.
            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, string.Empty);

            ReturnState result = ReturnState.InvalidAction;

            try
            {
                if (mServiceItem != null)
                {
                    result = ProcessControlItems(pid, sid, index, ((int)ModeSwitchFlag.Run), true, false);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // GetICConfiguration
        //----------------------------------------------------------------------------
        private string GetICConfiguration()
        {
            // Requests the configuration of the IC sub-system under pid 1 and sid 8. An empty
            // result means the wait timed out with a short reply.
            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, string.Empty);

            string result = string.Empty;

            try
            {
                result = GetConfiguration(1, 8);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }


        //----------------------------------------------------------------------------
        // GetSystemConfiguration
        //----------------------------------------------------------------------------
        private string GetSystemConfiguration()
        {
            // Requests the system configuration under pid 0 and sid 0. An empty result makes
            // OpenDevice close the device and try again.
            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, string.Empty);

            string result = string.Empty;

            try
            {
                result = GetConfiguration(0, 0);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // IsICProcessAvailable
        //----------------------------------------------------------------------------
        private bool IsICProcessAvailable()
        {
            // Asks for the list of process services as text and returns true only if the first
            // line reports service 8. ParseConfigQuery gathers the reply into mQueryCommand, which
            // is why it must be set before the query is sent.
            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, string.Empty);

            DateTime time = DateTime.Now;

            bool result = false;

            try
            {
                const string query = @"0.SYS.Info.Processes.List.1.Service=";

                mQueryCommand = new Command()
                {
                    PID = 0,
                    SID = 0,
                    Type = Command.COMMAND_TYPE.GET,
                    SendTime = DateTime.Now.ToUniversalTime(),
                    State = Command.COMMAND_STATE.READY_TO_SEND,
                    Value = string.Empty,
                    MeaningValue = string.Empty,
                    Response = string.Empty
                };

                // "$Q" is appended to the query text, and SendQuery sends it under header 0/0.
                SendQuery(mQueryCommand, query + "$Q");

                Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"Waiting for IC processes info {0} ms", WriteSystemValueTimeout);
                // Any parsed item or any dump also ends this wait, so the Response can still be
                // partial when parsing starts.
                bool isTimeout = !mWaitHandle.WaitOne(WriteSystemValueTimeout);

                // A timeout counts as failure only while the reply is shorter than the maximum
                // response length. In that case the pipe-2 buffer settings are reset before the
                // next attempt.
                if (isTimeout && mQueryCommand.Response.ToString().Length < (((int)Conf.RESPONSE_LENGTH_MAX)))
                {
                    Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, string.Format(@"Timeout waiting for IC processes info {0} ms. Response length={1}", WriteSystemValueTimeout, mQueryCommand.Response.ToString().Length), WriteSystemValueTimeout);
                    mICReadWrite.ReadPipe2BufferSize = ((int)Conf.CFG_PIPE2_BUFFER_SIZE);
                    mICReadWrite.ReadPipe2NumberOfBuffers = ((int)Conf.CFG_PIPE2_N_BUFFERS);
                }
                else
                {
                    var elapsedTime = (DateTime.Now - time);
                    Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, 
                        @"Waiting for IC processes is Finished after {0} seconds.", elapsedTime.TotalSeconds);

                    string configString = mQueryCommand.Response.ToString();
                    var items = configString.Split(new string[] { "\r\n" }, StringSplitOptions.None);

                    // The first line of the reply carries the service bound to process 1. Service
                    // 8 means an IC is present. A reply with fewer than two lines counts as no IC.
                    if (items.Length > 1)
                    {
                        int ic;
                        // For example, the first line "0.SYS.Info.Processes.List.1.Service=8"
                        // becomes "8" once the prefix is removed, so an IC is reported.
                        if (int.TryParse(items[0].Replace(query, ""), out ic))
                        {
                            if (ic == 8)
                            {
                                result = true;
                            }
                        }
                    }
                }
                // The query is always cleared, so later packets without a known header go to
                // ParseQuery instead of being appended here.
                mQueryCommand = null;
            }
            catch (Exception ex)
            {
                mQueryCommand = null;
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"result={0}", result);
            return result;
        }

        //----------------------------------------------------------------------------
        // GetConfiguration
        //----------------------------------------------------------------------------
        private string GetConfiguration(int pid, int sid)
        {
            // Sends a get request for the whole configuration and waits up to 20 s for
            // ParseConfigQuery to collect it. The returned text still contains the "0\0" marker.
            // After a timeout with a short reply it is empty.
            DateTime time = DateTime.Now;

            string subsystemName = (sid == 8) ? @"IC" : @"System";
            string result = string.Empty;

            try
            {
                Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"Get {0}-Configuration is Issued.", subsystemName);

                string serviceItems = mServiceItem.CreateServiceItemTypeGetString(pid, sid, 0, 0);
                mQueryCommand = new Command()
                {
                    PID = pid,
                    SID = sid,
                    Type = Command.COMMAND_TYPE.GET,
                    SendTime = DateTime.Now.ToUniversalTime(),
                    State = Command.COMMAND_STATE.READY_TO_SEND,
                    Value = string.Empty,
                    MeaningValue = string.Empty,
                    Response = string.Empty
                };

                SendQuery(mQueryCommand, serviceItems);

                Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO,
                    @"Waiting for configuration for {0} ms", GetConfigurationTimeout);
                // The wait is released by a complete configuration reply and also by any parsed
                // item packet.
                bool isTimeout = !mWaitHandle.WaitOne(GetConfigurationTimeout);

                // A timeout is still accepted as complete when the reply already has
                // RESPONSE_LENGTH_MAX characters or more.
                if (isTimeout && mQueryCommand.Response.ToString().Length < (((int)Conf.RESPONSE_LENGTH_MAX)))
                {
                    Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"Timeout waiting for {0}-Configuration after {1} ms.", subsystemName, GetConfigurationTimeout);
                    mICReadWrite.ReadPipe2BufferSize = ((int)Conf.CFG_PIPE2_BUFFER_SIZE);
                    mICReadWrite.ReadPipe2NumberOfBuffers = ((int)Conf.CFG_PIPE2_N_BUFFERS);
                }
                else
                {                 
                    TimeSpan elapsed = (DateTime.Now - time);
                    Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, 
                        @"Get {0}-Configuration is Finished after {1} seconds.", subsystemName, elapsed.TotalSeconds);

                    result = mQueryCommand.Response.ToString();
                }
                // Clearing it ends the collection. Chunks that arrive later are reported as query
                // text.
                mQueryCommand = null;
            }
            catch (Exception ex)
            {
                mQueryCommand = null;
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // HoldDevices
        //----------------------------------------------------------------------------
        private ReturnState HoldDevices(int pid, int sid, int index)
        {
            // Sends the Hold action with tracing switched off. The control list is kept, so a
            // later start sends Run to the same items.
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                if (mServiceItem != null)
                {
                    result = ProcessControlItems(pid, sid, index, ((int)ModeSwitchFlag.Hold), false, false);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // HoldProcesses
        //----------------------------------------------------------------------------
        private ReturnState HoldProcesses(int pid, int sid, int index)
        {
            // The command's header is registered first, so the device's replies to the hold are
            // matched.
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                AddHeader(pid, sid);
                result = HoldDevices(pid, sid, index);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }
        
        //----------------------------------------------------------------------------
        // InitializeBuret
        //----------------------------------------------------------------------------
        private void InitializeBuret()
        {
            // Each request waits for a reply or for 10 s. When nothing answers, four positions
            // with seven items each make 28 waits, about 281 s including the 50 ms write pauses.
            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, string.Empty);

            try
            {
                AddHeader(0, 0);

                // Seven items are requested for each of the four positions, with type first so
                // that FillBuretList can decide whether the unit is kept.
                for (int i = 0; i < BurretsCount; i++)
                {
                    if (Terminated) { break; }

                    // 13.38=256 - type
                    int nid = ((int)CONFIGid.CONFIG_OPERATION.TYPE);
                    WriteNumericValue(0, 0, nid, i);

                    // 13.38=256 - lock
                    nid = ((int)CONFIGid.CONFIG_OPERATION.LOCK);
                    WriteNumericValue(0, 0, nid, i);

                    // 13.38=256 - address
                    nid = BURETid.Address;
                    WriteNumericValue(0, 0, nid, i);

                    // 13.38=256 - pump cylinder
                    nid = ((int)PERIPHERALid.PUMP_CYLINDER);
                    WriteNumericValue(0, 0, nid, i);

                    // 13.38=256 - pump serialno
                    nid = ((int)PERIPHERALid.PUMP_SERIALNO);
                    WriteNumericValue(0, 0, nid, i);

                    // 13.38=256 - pump led
                    nid = ((int)TRACEid.TRACE_RESPONSE.LED);
                    WriteNumericValue(0, 0, nid, i);

                    // 13.38=256 - pump service data
                    nid = BURETid.SERVICE_DATA;
                    WriteNumericValue(0, 0, nid, i);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // InitializeSystemProcesses
        //----------------------------------------------------------------------------
        private void InitializeSystemProcesses()
        {
            // Makes sixteen requests: nine process slots, three device items and four remote-box
            // types. Terminated is checked only in the first loop, so a Dispose during the later
            // requests still waits for them to finish.
            Debug.GetInstance().LogFormat(1, string.Empty);

            try
            {
                AddHeader(0, 0);

                // Process slots 0 to 8 are read. Their replies fill the process list that buret
                // creation draws free slots from.
                for (int i = 0; i < 9; i++)
                {
                    if (Terminated) { break; }

                    // 1.SYS.Info.Processes.2.Service=-1
                    int ni = ((int)SYSTEMid.SYSTEM_PARAM_ID.Processes);
                    WriteNumericValue(0, 0, ni, i);
                }
                int nid;

                // 1.SYS.Info.Device.Architecture
                nid = ((int)Conf.CFG_DEV_TYPE);
                // The three device items use index 0, and FillUsbDeviceList stores their replies
                // in mUsbDevice.
                WriteNumericValue(0, 0, nid, 0);

                // 1.SYS.Info.Device.Serialnumber
                nid = ((int)Conf.CFG_DEV_SERIAL_NUMBER);
                WriteNumericValue(0, 0, nid, 0);

                // 1.SYS.Info.Device.ProductName
                nid = ((int)Conf.CFG_DEV_PRODUCT_NAME);
                WriteNumericValue(0, 0, nid, 0);

                // 1.CONFIG.Peripherals.Remote_On
                for (int j = 0; j < RemoteBoxesCount; j++)
                {
                    nid = ((int)CONFIGid.CONFIG_PERIPHERALS_REMOTE_ON.TYPE);
                    WriteNumericValue(0, 0, nid, j);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // IsHeaderPresent
        //----------------------------------------------------------------------------
        private bool IsHeaderPresent(int head)
        {
            // Linear search through the registered headers. Returns false before the first
            // AddHeader call.
            bool result = false;
            try
            {
                if (mHeaderArray != null)
                {
                    result = mHeaderArray.Contains(head);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // LedOn
        //----------------------------------------------------------------------------
        private void LedOn(int pid, int sid)
        {
            // Sends the LED item with value 1 under the given pid and sid. No reply is awaited.
            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, "[pid = {0}] - [sid = {1}]", pid, sid);

            try
            {
                if (mServiceItem != null)
                {
                    // 1.IC.Control.Led=1
                    string value = mServiceItem.CreateServiceItem(pid, sid, ((int)ICid.IC_COMMAND.CONTROL_LED), 0, 5380, 1);
                    WriteValue(value);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // OnConnectionChanged
        //----------------------------------------------------------------------------
        private void OnConnectionChanged(object sender, ConnectionEventArgs info)
        {
            RaiseConnectionChanged(info);
        }

        //----------------------------------------------------------------------------
        // ParseStatus
        //----------------------------------------------------------------------------
        private void ParseStatus(int sid, int pid, byte[] buffer, int count)
        {
            // Pieces shorter than four bytes are ignored.
            try
            {
                if (count >= 4)
                {
                    // The first four bytes are reported as the status integer for the pid and sid
                    // of the packet, or -1 for both on short packets.
                    int result = Misc.ConvertByteArrayToInt(buffer);
                    Debug.GetInstance().Log(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"ParseStatus: " + result);

                    StatusEventHandler statusChanged = StatusChangedReporter;
                    if (statusChanged == null) { return; }

                    statusChanged(sid, pid, result);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // ParseSetStringStatus
        //----------------------------------------------------------------------------
        private void ParseSetStringStatus(int sid, int pid, byte[] buffer, int count)
        {
            // Only a two-byte piece is used, such as "-1", or "0" with a NUL. Its integer is
            // reported like a status word.
            try
            {
                if (count == 2)
                {
                    string result = (buffer.ConvertToString(count)).Replace("\0", "");
                    int intResult;
                    if (int.TryParse(result, out intResult))
                    {
                        StatusEventHandler statusChanged = StatusChangedReporter;
                        if (statusChanged == null) { return; }

                        statusChanged(sid, pid, intResult);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // ProcessControlItems
        //----------------------------------------------------------------------------
        private ReturnState ProcessControlItems(int pid, int sid, int index, int action, bool traceOn, bool clearItems)
        {
            // For sid 3, one command is sent to the unit at index. For sid 8, the action goes to
            // each stored control item, followed by a 1 s pause and the trace switch. Any other
            // sid sends nothing. The result is Ok whenever no exception occurs.
            Debug.GetInstance().Log(5, @"start");

            ReturnState result = ReturnState.InvalidAction;

            try
            {
                switch (sid)
                {
                    case 3:
                        // For service 3, one command addresses the unit at this index directly.
                        string value = mServiceItem.CreateServiceItem(pid, sid, 0, index, action);
                        // Sent through WriteCommand, so no 50 ms pause follows.
                        WriteCommand(value);

                        break;

                    case 8:
                        // The lock is held while every command is written, so UpdateICControlItem
                        // has to wait until the whole list has been sent.
                        lock (mLockControlItems)
                        {
                            if (controlItems != null)
                            {
                                if (controlItems.Count > 0)
                                {
                                    foreach (var item in controlItems)
                                    {
                                        // no process control item, FA - Prepare Analysis - can not be started or stopped
                                        if (item.NID == ((int)ICid.IC_COMMAND.METHOD_EXECUTION_OPERATIONMODE))
                                        {
                                            continue;
                                        }

                                        value = mServiceItem.CreateServiceItem(pid, sid, item.NID, item.Index, action);

                                        WriteCommand(value);
                                    }

                                    if (clearItems)
                                    {
                                        controlItems.Clear();
                                    }
                                }
                            }
                        }

                        // The device gets 1 s after the control commands before tracing is
                        // switched.
                        Thread.Sleep(1000);

                        // clearItems is passed as allItems. Closing therefore switches every
                        // traced nid off, while start, hold and stop leave detector trace items as
                        // they are.
                        TraceOtherItems(pid, sid, traceOn, clearItems);
                        break;
                }

                result = ReturnState.Ok;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // ResetICDevice
        //----------------------------------------------------------------------------
        private bool ResetICDevice()
        {
            // Waits for the system, and then the IC, to report ready after a reset request.
            // Returns true only when the IC state reads 1 within the polling limit.
            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, string.Empty);

            bool result = false;

            DateTime time = DateTime.Now;
            try
            {
                if (mServiceItem != null)
                {
                    int ni = 0;
                    int sid = 0;
                    AddHeader(ni, sid);

                    // delay for communication stability
                    System.Threading.Thread.Sleep(ResetSystemTimeout * resetSystemTimeoutSec);

                    // reset system
                    Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"Reset (SETUP_AUX_POWERON) is Issued");
                    // Type 17 with 256, under pid 0 and sid 0, is the reset request named in the
                    // log line above.
                    int type = 17;
                    int action = 256;
                    
                    // These checks return false when Dispose has cleared the service item during
                    // the wait.
                    if (mServiceItem == null)
                    {
                        Debug.GetInstance().LogWarning(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"mServiceItem was disposed by other thread.");
                        return false; // this parent cannot be continued.
                    }

                    string value = mServiceItem.CreateServiceItem(ni, sid, type, -1, action);
                    WriteValue(value);
                    System.Threading.Thread.Sleep(ResetSystemTimeout);

                    // Each round pauses 1 s, clears SystemState, requests the state and checks it
                    // right after the 50 ms pause inside WriteValue. WriteSystemValue does not
                    // wait for the reply.
                    for (int i = 0; i < ((int)Conf.CFG_TIMEOUT_SYSTEM_OPEN_LOOP); i++)
                    {
                        if (Terminated) { break; }

                        System.Threading.Thread.Sleep(ResetSystemTimeout);

                        // The state is set to -1 before each poll, so only a fresh reply with
                        // state 1 can end the wait.
                        SystemState = -1;
                        type = ((int)CONFIGid.CONFIG_INFO_CONFIG_DEFAULT.STATE);
                        
                        if (mServiceItem == null)
                        {
                            Debug.GetInstance().LogWarning(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"mServiceItem was disposed by other thread.");
                            return false; // this parent cannot be continued.
                        }

                        WriteSystemValue(ni, sid, type);

                        // Once the system reports state 1, the IC's own state is polled under pid
                        // 1 and sid 8 until it reports 1. The outer loop ends after this inner
                        // wait whether or not it succeeded.
                        if (SystemState == 1)
                        {
                            // before first command (GetConfiguration) happens, this may be failed.
                            type = ((int)IC_PARAM_ID.STATE);
                            // The IC header 1/8 is registered so the IC state reply is matched. ni
                            // and sid stay switched for the rest of the method.
                            ni = 1;
                            sid = 8;

                            AddHeader(ni, sid);

                            for (int j = 0; j < ((int)Conf.CFG_TIMEOUT_SYSTEM_OPEN_LOOP); j++)
                            {
                                if (Terminated) { break; }

                                InstrumentState = -1;
                                
                                if (mServiceItem == null)
                                {
                                    Debug.GetInstance().LogWarning(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"mServiceItem was disposed by other thread.");
                                    return false; // this parent cannot be continued.
                                }

                                WriteSystemValue(ni, sid, type);

                                // A poll that does not read 1 is followed by a 1 s pause before
                                // the next poll.
                                if (InstrumentState != 1)
                                {
                                    Debug.GetInstance().Log(5,
                                        @"Waiting for IC_INFO_INIT.READY");
                                    System.Threading.Thread.Sleep(ResetSystemTimeout);
                                }
                                else
                                {
                                    TimeSpan elapsedTime = (DateTime.Now - time);
                                    Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, 
                                        @"IC_INFO_INIT.READY after {0} seconds.", elapsedTime.TotalSeconds);
                                    result = true;
                                    break;
                                }
                            }

                            break;
                        }
                        else
                        {
                            Debug.GetInstance().Log(5,
                                @"Waiting for Reset (SETUP_AUX_POWERON) to Finish");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // ResetSystem
        //----------------------------------------------------------------------------
        private bool ResetSystem()
        {
            // Depends on HasIC, which OpenDevice sets from IsICProcessAvailable just before
            // calling this method.
            bool result = false;

            try
            {
                if (HasIC)
                {
                    result = ResetICDevice();
                }
                else
                {
                    result = ResetSystemDevice();
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // ResetSystemDevice
        //----------------------------------------------------------------------------
        private bool ResetSystemDevice()
        {
            // Sends the same reset request as ResetICDevice, but waits only for system state 1.
            // Its first pause is a fixed 1 s and is not scaled by the registry value.
            bool result = false;

            DateTime time = DateTime.Now;
            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, string.Empty);

            try
            {
                if (mServiceItem != null)
                {
                    // 1.SYSTEM.[AUX_POWERON]
                    AddHeader(0, 0);

                    // delay for communication stability
                    System.Threading.Thread.Sleep(ResetSystemTimeout);

                    // reset system
                    Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"Reset (SETUP_AUX_POWERON) is Issued");
                    int type = 17;
                    int action = 256;
                    
                    if (mServiceItem == null)
                    {
                        Debug.GetInstance().LogWarning(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"mServiceItem was disposed by other thread.");
                        return false; // this parent cannot be continued.
                    }

                    string value = mServiceItem.CreateServiceItem(0, 0, type, -1, action);
                    WriteValue(value);
                    System.Threading.Thread.Sleep(ResetSystemTimeout);

                    for (int i = 0; i < ((int)Conf.CFG_TIMEOUT_SYSTEM_OPEN_LOOP); i++)
                    {
                        if (Terminated) { break; }

                        SystemState = -1;
                        type = ((int)CONFIGid.CONFIG_INFO_CONFIG_DEFAULT.STATE);
                        
                        if (mServiceItem == null)
                        {
                            Debug.GetInstance().LogWarning(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"mServiceItem was disposed by other thread.");
                            return false; // this parent cannot be continued.
                        }

                        // As on the IC path, the state is checked right after the write, and a
                        // round that is not ready then pauses 1 s.
                        WriteSystemValue(0, 0, type);

                        // Without an IC, system state 1 alone completes the reset.
                        if (SystemState != 1)
                        {
                            Debug.GetInstance().Log(5, @"Waiting for Reset (SETUP_AUX_POWERON) to Finish");
                            System.Threading.Thread.Sleep(ResetSystemTimeout);
                        }
                        else
                        {
                            TimeSpan elapsedTime = (DateTime.Now - time);
                            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO,
                                @"Reset (SETUP_AUX_POWERON) is Finished after {0} seconds.", elapsedTime.TotalSeconds);
                            result = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // StartProcesses
        //----------------------------------------------------------------------------
        private ReturnState StartProcesses(int pid, int sid, int index)
        {
            // The header is registered before ContinueDevices, so replies to the Run commands are
            // matched.
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                AddHeader(pid, sid);
                result = ContinueDevices(pid, sid, index);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // StopDevices
        //----------------------------------------------------------------------------
        private ReturnState StopDevices(int pid, int sid, int index, bool clearItems)
        {
            // Sends the STOP action with tracing switched off. clearItems decides whether the
            // control list is emptied and whether every traced nid, detector ones included, is
            // switched off.
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                if (mServiceItem != null)
                {
                    result = ProcessControlItems(pid, sid, index, ((int)ModeSwitchFlag.STOP), false, clearItems);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }
        
        //----------------------------------------------------------------------------
        // StopProcesses
        //----------------------------------------------------------------------------
        private ReturnState StopProcesses(int pid, int sid, int index)
        {
            // The control list is kept, so a later start sends Run to the same items again.
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                AddHeader(pid, sid);
                result = StopDevices(pid, sid, index, false);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }

            return result;
        }

        //----------------------------------------------------------------------------
        // TraceStatusItems
        //----------------------------------------------------------------------------
        private void TraceStatusItems(int pid, int sid, bool traceOn)
        {
            // Switches the system state item and the nine indexed 1048578 items on or off under
            // pid and sid, plus six IC items when an IC is present. That is 10 writes, or 16 with
            // an IC, each followed by the 50 ms pause.
            Debug.GetInstance().Log(5, @"start");

            try
            {
                if (mServiceItem != null)
                {
                    // 1792 switches tracing on and 2048 switches it off. These are the same codes
                    // that UpdateICTraceItem uses to add and remove items.
                    int action = 2048;
                    if (traceOn)
                    {
                        action = 1792;
                    }

                    // 14.49
                    int nid = ((int)CONFIGid.CONFIG_INFO_CONFIG_DEFAULT.STATE);
                    string value = mServiceItem.CreateServiceItem(pid, sid, nid, -1, action);
                    WriteValue(value);

                    // 13.38
                    for (int i = 0; i < 9; i++)
                    {
                        nid = 1048578;
                        value = mServiceItem.CreateServiceItem(pid, sid, nid, i, action);
                        WriteValue(value);
                    }

                    // The IC-specific items that follow are requested only when an IC was found.
                    if (!HasIC) { return; }

                    nid = 11272;
                    value = mServiceItem.CreateServiceItem(pid, sid, nid, -1, action);
                    WriteValue(value);

                    nid = 11364;
                    value = mServiceItem.CreateServiceItem(pid, sid, nid, -1, action);
                    WriteValue(value);

                    nid = 11535;
                    value = mServiceItem.CreateServiceItem(pid, sid, nid, -1, action);
                    WriteValue(value);

                    nid = 11290;
                    value = mServiceItem.CreateServiceItem(pid, sid, nid, -1, action);
                    WriteValue(value);

                    nid = 11307;
                    value = mServiceItem.CreateServiceItem(pid, sid, nid, -1, action);
                    WriteValue(value);

                    nid = 11304;
                    value = mServiceItem.CreateServiceItem(pid, sid, nid, -1, action);
                    WriteValue(value);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        /// <summary>
        /// Replays the 1792 or 2048 switch for every stored trace nid at indexes 0 and 1. Each nid
        /// therefore costs two writes and 100 ms of pauses.
        /// </summary>
        private void TraceOtherItems(int pid, int sid, bool traceOn, bool allItems)
        {
            Debug.GetInstance().LogFormat(5, "start:traceOn={0}", traceOn);

            try
            {
                if (mServiceItem != null)
                {
                    // Each traced item is switched for indexes 0 and 1.
                    for (int index = 0; index < 2; index++)
                    {
                        int action = 2048;
                        if (traceOn)
                        {
                            action = 1792;
                        }

                        if (traceItems != null)
                        {
                            if (traceItems.Count > 0)
                            {
                                foreach (var item in traceItems)
                                {
                                    int nid = (int)item;

                                    if (allItems)
                                    {
                                        string value = mServiceItem.CreateServiceItem(pid, sid, nid, index, action);
                                        WriteValue(value);
                                    }
                                    else
                                    {
                                        // Unless allItems is set, trace items of the VA and
                                        // conductivity detectors are left as they are.
                                        if (!VaDetector.IsTraceItem(nid) && !ConductivityDetector.IsTraceItem(nid))
                                        {
                                            string value = mServiceItem.CreateServiceItem(pid, sid, nid, index, action);
                                            WriteValue(value);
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
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // UpdateICControlItem
        //----------------------------------------------------------------------------
        private void UpdateICControlItem(int pid, int nid, int index, object value)
        {
            // Keeps controlItems in step with host requests. A STOP value removes the matching
            // pid, nid and index entry, and a Run value adds one if it is missing. Any other value
            // or non-numeric text changes nothing.
            try
            {
                if (value == null) { return; }

                int number;
                if (int.TryParse(value.ToString(), out number))
                {
                    lock (mLockControlItems)
                    {
                        // remove process control request
                        if (controlItems != null && number == ((int)ModeSwitchFlag.STOP))
                        {
                            ControlItem controlItem = controlItems.FirstOrDefault(item => item.PID == pid && item.NID == nid && item.Index == index);
                            if (controlItem != null)
                            {
                                Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"Removing ControlItem: PID={0}, NID={1}, INDEX={2}", pid, nid, index);
                                controlItems.Remove(controlItem);
                            }
                        }
                        else if (number == ((int)ModeSwitchFlag.Run)) // add process control request
                        {
                            if (controlItems == null)
                            {
                                controlItems = new List<ControlItem>();
                                ArrayList.Synchronized(controlItems);
                            }

                            ControlItem controlItem = new ControlItem()
                            {
                                PID = pid,
                                NID = nid,
                                Index = index
                            };

                            bool isFound = controlItems.Any(item => item.PID == pid && item.NID == nid && item.Index == index);
                            if (!isFound)
                            {
                                Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"Add ControlItem: PID={0}, NID={1}, INDEX={2}", pid, nid, index);
                                controlItems.Add(controlItem);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // UpdateICTraceItem
        //----------------------------------------------------------------------------
        private void UpdateICTraceItem(int nid, object value)
        {
            // 2048 removes nid and 1792 adds it once. Other values and non-numeric text leave the
            // list as it is.
            try
            {
                if (value != null)
                {
                    int number;
                    if (int.TryParse(value.ToString(), out number))
                    {
                        // remove trace item
                        if (traceItems != null && number == 2048)
                        {
                            if (traceItems.Contains(nid))
                            {
                                traceItems.Remove(nid);
                            }
                        }
                        else if (number == 1792) // add trace item
                        {
                            if (traceItems == null)
                            {
                                traceItems = new ArrayList();
                                ArrayList.Synchronized(traceItems);
                            }

                            if (!traceItems.Contains(nid))
                            {
                                traceItems.Add(nid);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // WriteNumericValue
        //----------------------------------------------------------------------------
        private void WriteNumericValue(int pid, int sid, int nid, int index)
        {
            // Requests one numeric item and then blocks on mWaitHandle. Any pipe-2 item sets the
            // event, so the wait can end on a reply to a different request.
            try
            {
                if (mServiceItem != null)
                {
                    string value = mServiceItem.CreateServiceItem(pid, sid, nid, index, ((int)COMMONid.QUERY_TYPE.NUMERIC_VALUE));
                    WriteValue(value);

                    // Each numeric request waits for a reply, or for 10 s, before the next one is
                    // sent. A timeout is only logged.
                    bool isTimeout = !mWaitHandle.WaitOne(WriteSystemValueTimeout);
                    if (isTimeout)
                    {
                        Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"Timeout of mWaitHandle.WaitOne({0})", WriteSystemValueTimeout);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // WriteSystemValue
        //----------------------------------------------------------------------------
        private void WriteSystemValue(int pid, int sid, int nid)
        {
            // Requests a string value at index -1 and returns without waiting. Callers read the
            // result from the fields the parser sets.
            try
            {
                if (mServiceItem != null)
                {
                    string value = mServiceItem.CreateServiceItem(pid, sid, nid, -1, ((int)COMMONid.QUERY_TYPE.STRING_VALUE));
                    WriteValue(value);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // WriteCommand
        //----------------------------------------------------------------------------
        private void WriteCommand(string data)
        {
            // Writes through ReadWrite.Write with no pause afterwards, unlike WriteValue. It is
            // used for process control commands and for ordinary SendCommand items.
            Debug.GetInstance().LogFormat(5, "[Data = {0}]", data);
            try
            {
                if (mICReadWrite != null)
                {
                    Array array;

                    // Space-separated text is read as byte tokens. Text without spaces is read as
                    // one hex string.
                    if (data.Contains(@" "))
                    {
                        string[] items = data.Split(Convert.ToChar(" "));
                        array = items.StringToByteArray();
                    }
                    else
                    {
                        array = data.ConvertHexStringToByteArray();
                    }

                    if (array != null)
                    {
                        mICReadWrite.Write(array);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // WriteLotsOfData
        //----------------------------------------------------------------------------
        private void WriteLotsOfData(string data)
        {
            // Converts the data the same way as WriteCommand, but sends the bytes through
            // ReadWrite.WriteLotsOfData. It is used for parameter tables.
            Debug.GetInstance().LogFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, "[Data = {0}]", data);
            try
            {
                if (mICReadWrite != null)
                {
                    Array array;

                    if (data.Contains(@" "))
                    {
                        string[] items = data.Split(Convert.ToChar(" "));
                        array = items.StringToByteArray();
                    }
                    else
                    {
                        array = data.ConvertHexStringToByteArray();
                    }

                    if (array != null)
                    {
                        mICReadWrite.WriteLotsOfData(array);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        //----------------------------------------------------------------------------
        // WriteValue
        //----------------------------------------------------------------------------
        private void WriteValue(string data)
        {
            Debug.GetInstance().LogFormat(3, "[Data = {0}]", data);

            try
            {
                // Without a transport, both the write and its pause are skipped.
                if (mICReadWrite != null)
                {
                    Array array;

                    if (data.Contains(" "))
                    {
                        string[] items = data.Split(Convert.ToChar(" "));
                        array = items.StringToByteArray();
                    }
                    else
                    {
                        array = data.ConvertHexStringToByteArray();
                    }

                    if (array != null)
                    {
                        mICReadWrite.WriteData(array);
                        // Every plain write is followed by a 50 ms pause, and the long write
                        // sequences rely on this pacing.
                        System.Threading.Thread.Sleep(50);
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }

        /// <summary>
        /// Ends the session. It wakes a waiter, sets Terminated so the loops stop, closes the
        /// device, then disposes the event and drops shared state.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The wait handle is released before Terminated is set, so a thread blocked in a
                // wait returns and then leaves its loop.
                if (mWaitHandle != null)
                {
                    mWaitHandle.Set();
                }
                Terminated = true;

                // The device is closed before the handle is disposed, because closing still writes
                // and waits.
                CloseDevice();

                if (mWaitHandle != null)
                {
                    mWaitHandle.Dispose();
                    mWaitHandle = null;
                }

                mHeaderArray = null;

                mListOfBurets = null;
                mListOfSystemProcesses = null;

                // With mServiceItem null, the reset loops return false and the write helpers that
                // check it send nothing.
                mServiceItem = null;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(Debug.TRACE_LEVEL_COMM_SERVICE_MEDIUM_INFO, @"{0}", ex);
            }
        }
    }
}
