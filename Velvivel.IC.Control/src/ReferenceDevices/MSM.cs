/*
 * Drives a device module's stepping and trace items through a shared MainThread, either by writing
 * items to it directly or by queuing packets and waiting for their completion. Packet-based calls
 * build a Packet with a fresh Guid, register a PacketHandler under that Guid, hand the packet to
 * the main thread and block on the handler's event. The main thread's PacketCompletedReporter
 * event reaches OnPacketCompleted, which finds the handler by Guid, copies the final packet state
 * and signals the waiter. mLockObject serializes device operations, while a separate lock guards
 * the handler list so completions can be reported while an operation is still waiting.
 */
namespace Velvivel.IC.Control.ReferenceDevices {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Velvivel.IC.Control.Communication;
    using Velvivel.IC.Control.Interfaces;
    using Velvivel.IC.Control.Common;
    using Velvivel.IC.Control.Utility;
    using System.Globalization;

    /// <summary>
    /// Owns the handler list and the event subscription made in the constructor, so Dispose must
    /// run to release blocked callers and detach from the main thread.
    /// </summary>
    internal class MSM : IDisposable {
        #region Fields
        /// <summary>
        /// Used as an inclusive upper bound, so InitializeModule visits indexes 0 through 3, four
        /// in all.
        /// </summary>
        private const int IndexCount = 3;
        private readonly MainThread mMainThread;
        /// <summary>
        /// Created lazily by CreateReportPacketHandler and set back to null by
        /// ReleasePacketHandlerArray; every reader checks for null first.
        /// </summary>
        private ArrayList mPacketHandlerArray;
        /// <summary>
        /// Held for the whole of each device operation, including the wait for a packet reply, so
        /// only one operation runs at a time.
        /// </summary>
        private readonly object mLockObject = new object();
        /// <summary>
        /// Kept apart from mLockObject so that OnPacketCompleted, which takes only this lock, can
        /// signal a waiter while that waiter still holds mLockObject.
        /// </summary>
        private readonly object lockPacketArrayHandler = new object();
        #endregion Fields

        #region Constructors
        internal MSM(MainThread mainThread) {
            try {
                this.mMainThread = mainThread;
                // If mainThread is null this subscription throws; the exception is logged and
                // every later method then returns InvalidAction through its null check.
                mMainThread.PacketCompletedReporter += this.OnPacketCompleted;
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        #endregion Constructors

        #region Methods
        public void Dispose() {
            try {
                // Handlers are released first so that any thread blocked in ProcessPacket wakes
                // instead of waiting out its full timeout.
                this.ReleasePacketHandlerArray();
                if (mMainThread != null) {
                    mMainThread.PacketCompletedReporter -= this.OnPacketCompleted;
                }
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        #endregion Methods

        #region Internal Methods
        /// <summary>
        /// Setting TraceItems on the module
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="deviceId"></param>
        /// <param name="index"></param>
        /// <param name="setType"></param>
        /// <param name="type"></param>
        /// <param name="itemType"></param>
        /// <param name="value"></param>
        internal static void SetTraceItems(Packet packet, int deviceId, int index, int setType, Command.COMMAND_TYPE type, Command.ITEM_TYPE itemType, string value) {
            try {
                // Appends a command to packet.Commands rather than sending anything; a null packet
                // throws here and is only logged.
                packet.Commands.Add(CommonDecl.CreateCommand(deviceId, index, 11172, null, null, setType, type, itemType, value, string.Empty));
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Initialize the object
        /// </summary>
        /// <param name="deviceId"></param>
        internal void InitializeModule(int deviceId) {
            try {
                if (mMainThread != null) {
                    lock (this.mLockObject) {
                        // The lock is re-entrant, so the nested call to SetTraceItemsOnOff, which
                        // takes mLockObject again on the same thread, does not block.
                        for (int i = 0; i <= MSM.IndexCount; i++) {
                            object itemValue;
                            object originValue;
                            if (mMainThread.GetItem(deviceId, i, 11155, 2816, null, null, out itemValue, out originValue) == ReturnState.Ok) {
                                if (itemValue != null) {
                                    int bitfield;
                                    // A value of "0" skips the index, a value such as "5" triggers
                                    // the call below, and a value that does not parse as an int is
                                    // skipped too.
                                    if (int.TryParse(itemValue.ToString(), out bitfield)) {
                                        if (bitfield != 0) {
                                            // check the trace item status, if any is set then reset it
                                            this.SetTraceItemsOnOff(deviceId, i, 1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Writes the items directly through SetItem rather than queuing a packet. The returned
        /// state is that of the final SetItem call, and it stays InvalidAction when there is no
        /// main thread.
        /// </summary>
        internal ReturnState MSMAutoStep(int deviceId, int index, OnOff onOff) {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try {
                lock (this.mLockObject) {
                    if (mMainThread != null) {
                        // On and any other value keep 1792; only Off switches to 2048.
                        Int32 bitfield = 1792;

                        if (onOff == OnOff.Off)
                            bitfield = 2048;

                        if (onOff == OnOff.On) {
                            // Only when switching On is item 11535 written before the other two
                            // items.
                            result = mMainThread.SetItem(deviceId, index, 11535, Common.COMMONid.SET_TYPE.SET_ACTION, bitfield.ToString(CultureInfo.InvariantCulture), ItemValueType.String);
                        }
                        result = mMainThread.SetItem(deviceId, index, 11172, Common.COMMONid.SET_TYPE.SET_ACTION, bitfield.ToString(CultureInfo.InvariantCulture), ItemValueType.String);

                        // The OnOff value is sent as its integer value, formatted with the
                        // invariant culture.
                        result = mMainThread.SetItem(deviceId, index, 11533, Common.COMMONid.SET_TYPE.SET_SELECT, ((int)onOff).ToString(CultureInfo.InvariantCulture), ItemValueType.String);
                    }
                }
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);
            return result;
        }

        /// <summary>
        /// stepTime is set to 0 up front, so callers get 0 whenever the result is not Ok. For
        /// example, a stored "250" gives stepTime 250 and Ok, while "abc" gives 0 and
        /// InvalidAction.
        /// </summary>
        internal ReturnState MSMGetStepTime(int deviceId, int index, out int stepTime) {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;
            stepTime = 0;

            try {
                lock (this.mLockObject) {
                    if (mMainThread != null) {
                        object itemValue;
                        object originValue;
                        if (mMainThread.GetItem(deviceId, index, 11534, 2816, null, null, out itemValue, out originValue) == ReturnState.Ok) {
                            if (itemValue != null) {
                                int time;
                                if (int.TryParse(itemValue.ToString(), out time)) {
                                    stepTime = time;
                                    result = ReturnState.Ok;
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);
            return result;
        }

        /// <summary>
        /// Writes the value with SET_SELECT as an invariant-culture string and returns the SetItem
        /// result unchanged.
        /// </summary>
        internal ReturnState MSMSetStepTime(int deviceId, int index, int stepTime) {
            Debug.GetInstance().Log(1, string.Format("start. DeviceId={0}, Index={1}, StepTime={2}", deviceId, index, stepTime));
            var result = ReturnState.InvalidAction;

            try {
                lock (this.mLockObject) {
                    if (mMainThread != null) {
                        result = mMainThread.SetItem(deviceId, index, 11534, Common.COMMONid.SET_TYPE.SET_SELECT, stepTime.ToString(CultureInfo.InvariantCulture), ItemValueType.String);
                    }
                }
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);
            return result;
        }

        /// <summary>
        /// Queues a GO packet and blocks until its completion is reported or the reply timeout for
        /// the MSM_ON packet type expires; only a COMPLETED report yields Ok.
        /// </summary>
        internal ReturnState MSMStep(int deviceId, int index) {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;

            try {
                lock (this.mLockObject) {
                    if (mMainThread != null) {
                        //// Create Packet
                        Packet packet = CreatePacket(deviceId, index, Packet.PACKET_TYPE.MSM_ON, Common.COMMONid.ACTION_TYPE.GO);
                        if (packet != null) {
                            packet.State = Packet.PACKET_STATE.BUSY;

                            //// Process Packet
                            result = this.ProcessPacket(packet, result);
                        }
                    }
                }
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);
            return result;
        }

        /// <summary>
        /// Builds a packet with two commands: a trace-item write of 1792, then the action command.
        /// Both the action command and the packet carry a post condition watching item 11172, the
        /// same item SetTraceItems writes.
        /// </summary>
        private static Packet CreatePacket(int deviceId, int index, Packet.PACKET_TYPE type, Common.COMMONid.ACTION_TYPE actionType) {
            Packet packet = null;

            try {
                packet = new Packet {
                    ID = Guid.Empty,
                    DeviceID = deviceId,
                    Index = index,
                    StartTime = ((float)0.0),
                    Commands = new List<Command>(),
                    PreConditions = new List<CommonDecl.Condition>(),
                    PostConditions = new List<CommonDecl.Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN,
                    Type = type
                };

                // A fresh Guid is required because ProcessPacket and
                // ReportPacketHandlerCompleteted match the reply to its waiter by this ID.
                packet.ID = Guid.NewGuid();

                SetTraceItems(packet, deviceId, index, 1, Command.COMMAND_TYPE.SET, Command.ITEM_TYPE.TRACE_ITEM, 1792.ToString(CultureInfo.InvariantCulture));

                //// Send this command to device
                Command command = CommonDecl.CreateCommand(deviceId, index, 11169, null, null, 1, Command.COMMAND_TYPE.SET, Command.ITEM_TYPE.UNKNOWN_ITEM, ((Int32)(actionType)).ToString(CultureInfo.InvariantCulture), string.Empty);

                // Only STOP expects 0 in the watched item; GO, as sent by MSMStep, and any other
                // action expect 1.
                Int32 desired = 1;
                if (actionType == Common.COMMONid.ACTION_TYPE.STOP)
                {
                    desired = 0;
                }
                // check for completion
                CommonDecl.Condition condition = new CommonDecl.Condition() {
                    Index = index,
                    ItemID = 11172,
                    ServiceID = 8,
                    DesiredValue = desired.ToString(CultureInfo.InvariantCulture),  
                    CompareOperator = CommonDecl.CompareOperator.Equal,
                    TimeOut = 10,
                    ValueType = CommonDecl.Valuetype.Integer
                };
                command.PostConditions = new List<CommonDecl.Condition> { condition };
                packet.Commands.Add(command);
                packet.PostConditions.Add(condition);
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            // On an exception the packet may be null or only partly filled; callers check for null
            // only.
            return packet;
        }

        /// <summary>
        /// Builds an empty packet with a new Guid and no commands or conditions; callers add their
        /// own commands.
        /// </summary>
        private static Packet CreatePacket(int deviceId, int index, Packet.PACKET_TYPE type) {
            Packet packet = null;

            try {
                //// Set the packet to the queue
                packet = new Packet {
                    ID = Guid.Empty,
                    DeviceID = deviceId,
                    Index = index,
                    StartTime = ((float)0.0),
                    Commands = new List<Command>(),
                    PreConditions = new List<CommonDecl.Condition>(),
                    PostConditions = new List<CommonDecl.Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN,
                    Type = type
                };

                packet.ID = Guid.NewGuid();
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return packet;
        }

        /// <summary>
        /// Runs on whatever thread raises PacketCompletedReporter and takes only
        /// lockPacketArrayHandler, so it is not blocked by an operation waiting under mLockObject.
        /// </summary>
        private void OnPacketCompleted(object sender, Packet packet) {
            try {
                if (packet != null) {
                    this.ReportPacketHandlerCompleteted(packet);
                }
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        #endregion Internal Methods

        #region Private Methods
        /// <summary>
        /// The outcome is only logged and never returned to the caller. The packet type is UNKNOWN,
        /// so the reply timeout used is whatever Utilities gives for that type.
        /// </summary>
        private void SetTraceItemsOnOff(int deviceId, int index, int onOff) {
            Debug.GetInstance().Log(1, "start");
            var result = ReturnState.InvalidAction;
            try {
                lock (this.mLockObject) {
                    if (mMainThread != null) {
                        //// Create Packet
                        Packet packet = CreatePacket(deviceId, index, Packet.PACKET_TYPE.UNKNOWN);
                        if (packet != null) {
                            SetTraceItems(packet, deviceId, index, 1, Command.COMMAND_TYPE.SET, Command.ITEM_TYPE.UNKNOWN_ITEM, onOff.ToString(CultureInfo.InvariantCulture));
                            packet.State = Packet.PACKET_STATE.BUSY;

                            //// Process Packet
                            result = this.ProcessPacket(packet, result);
                        }
                    }
                }
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);
        }

        /// <summary>
        /// Registers the handler before the packet is queued, so a completion that arrives at once
        /// still finds its waiter.
        /// </summary>
        private PacketHandler CreateReportPacketHandler(Guid id) {
            PacketHandler packetHandler = null;

            try {
                lock (lockPacketArrayHandler) {
                    if (mPacketHandlerArray == null) {
                        mPacketHandlerArray = new ArrayList();
                        ArrayList.Synchronized(mPacketHandlerArray);
                    }

                    PacketHandler ph = new PacketHandler(id);
                    mPacketHandlerArray.Add(ph);

                    packetHandler = ph;
                }

            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return packetHandler;
        }

        /// <summary>
        /// The incoming result is returned unchanged unless the handler ends up COMPLETED. For
        /// example, a timeout leaves the handler's state UNKNOWN and the caller gets back
        /// InvalidAction.
        /// </summary>
        private ReturnState ProcessPacket(Packet packet, ReturnState result) {
            try {
                //// Create a Event to report replies
                PacketHandler packetHandler = this.CreateReportPacketHandler(packet.ID);
                
                //// Put the Packet in the Main thread packet list
                CommonDecl.AddPacketToMainArray(mMainThread, packet);

                //// Wait till we get a reply
                if (!packetHandler.PacketReplyHandler.WaitOne(Utilities.GetPacketReplyTimeout(packet.Type))) {
                    Debug.GetInstance().LogError(1, "Timed out waiting for Packet Reply");
                }

                // A wait ended by ReleasePacketHandlerArray leaves the state UNKNOWN, so the
                // caller does not get Ok.
                if (packetHandler.PacketcState == Packet.PACKET_STATE.COMPLETED) {
                    result = ReturnState.Ok;
                }

                // Runs after a timeout too, so abandoned handlers do not build up in the list.
                this.RemovePacketHandlerCompleteted(packetHandler.ID);
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Wakes every waiter and then drops the list. A later CreateReportPacketHandler builds a
        /// new one, and RemovePacketHandlerCompleteted calls made by the woken waiters return at
        /// the null check.
        /// </summary>
        private void ReleasePacketHandlerArray() {
            try {
                lock (lockPacketArrayHandler) {
                    if (mPacketHandlerArray == null)
                        return;

                    foreach (object o in mPacketHandlerArray) {
                        PacketHandler packetHandler = (PacketHandler)o;
                        packetHandler.PacketReplyHandler.Set();
                    }
                    mPacketHandlerArray.Clear();
                    mPacketHandlerArray = null;
                }
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Stops at the first handler whose Guid matches. A completion with no matching handler,
        /// for example one that arrives after a timeout already removed it, is ignored.
        /// </summary>
        private void ReportPacketHandlerCompleteted(Packet packet) {
            try {
                lock (lockPacketArrayHandler) {
                    if (mPacketHandlerArray == null)
                        return;

                    foreach (object o in mPacketHandlerArray) {
                        PacketHandler packetHandler = (PacketHandler)o;
                        if (packetHandler.ID != packet.ID)
                            continue;

                        // The state is stored before Set so the woken thread reads the reported
                        // state rather than UNKNOWN.
                        packetHandler.PacketcState = packet.State;
                        packetHandler.PacketReplyHandler.Set();
                        break;
                    }
                }
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        /// <summary>
        /// Removes at most one entry, the first handler with the given Guid, and breaks before the
        /// shifted indexes matter.
        /// </summary>
        private void RemovePacketHandlerCompleteted(Guid id) {
            try {
                lock (lockPacketArrayHandler) {
                    if (mPacketHandlerArray == null)
                        return;

                    for (int i = 0; i < mPacketHandlerArray.Count; i++) {
                        PacketHandler packetHandler = (PacketHandler)mPacketHandlerArray[i];
                        if (packetHandler.ID != id)
                            continue;

                        mPacketHandlerArray.RemoveAt(i);
                        break;
                    }
                }
            } catch (Exception ex) {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
        #endregion Private Methods
    }

    /// <summary>
    /// Pairs a packet Guid with an auto-reset event and the last reported state. ProcessPacket
    /// waits on the event, and ReportPacketHandlerCompleteted or ReleasePacketHandlerArray sets it.
    /// </summary>
    class PacketHandler {
        public System.Threading.EventWaitHandle PacketReplyHandler { get;  set; }
        public Guid ID { get;  set; }

        public Packet.PACKET_STATE PacketcState { get;  set; }

        public PacketHandler(Guid id) {
            // Starts unsignaled, so WaitOne blocks until Set is called; an auto-reset event
            // releases a single waiter and then resets.
            PacketReplyHandler = new System.Threading.AutoResetEvent(false);
            ID = id;
            PacketcState = Packet.PACKET_STATE.UNKNOWN;
        }
    }
}
