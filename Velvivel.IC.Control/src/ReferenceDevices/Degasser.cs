/*
 * Turns a degasser on or off and switches its trace items by building command packets, handing
 * them to the MainThread queue and blocking until MainThread reports them complete or a timeout
 * passes. Each request packet gets a fresh Guid, and a PacketHandler is registered under that Guid
 * in a shared list. MainThread's PacketCompletedReporter event calls back into this class, which
 * finds the handler by Guid, copies the packet state and sets its wait signal. The requesting
 * thread then maps COMPLETED to ReturnState.Ok and removes the handler. Dispose wakes any waiters,
 * drops the list and unsubscribes from the event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Utility;

namespace Velvivel.IC.Control.ReferenceDevices
{
    // Degasser is not a Detector. So initializing it separately
    class Degasser : IDisposable
    {
        #region [ private fields ] 

        /// <summary>
        /// Serializes the on/off and trace requests. It stays held during the whole wait in
        /// ProcessPacket, so this instance has at most one such packet outstanding at a time.
        /// </summary>
        private readonly object mLockObject = new object();
        // To access packetArrayHandler
        private readonly object lockPacketArrayHandler = new object();
        /// <summary>
        /// The module loop in InitializeModule runs while index &lt;= IndexCount, so indices 0, 1
        /// and 2 are probed.
        /// </summary>
        private const int IndexCount = 2;
        private readonly MainThread mMainThread;
        /// <summary>
        /// Holds one PacketHandler per packet still awaiting completion. It is guarded by
        /// lockPacketArrayHandler because both the requesting thread and the completion callback
        /// touch it. It is null until the first request and again after Dispose.
        /// </summary>
        private ArrayList mPacketHandlerArray;

        #endregion [ private fields ] 

        #region [ Constructor ] 
        internal Degasser(MainThread mainThread)
        {
            try
            {
                mMainThread = mainThread;
                // Completion events for all packets, not only this class's, arrive here, and
                // OnPacketCompleted ignores those whose ID has no registered handler. If
                // mainThread is null this line throws, the error is logged and mMainThread stays
                // null, so later requests return InvalidAction without sending anything.
                mMainThread.PacketCompletedReporter += OnPacketCompleted;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }
        }
        #endregion 

        #region [ public member methods ] 

        #region [ IDisposable ] 

        public void Dispose()
        {
            try
            {
                // Handlers are released before unsubscribing, so any thread blocked in
                // ProcessPacket wakes at once instead of waiting out its timeout.
                ReleasePacketHandlerArray();

                if (mMainThread != null)
                {
                    mMainThread.PacketCompletedReporter -= OnPacketCompleted;
                }

            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }

        }
        #endregion [ IDisposable ] 
        #endregion [ public member methods ] 

        #region [ internal member methods ] 

        /// <summary>
        /// adds the trace commands to the packet
        /// </summary>
        /// <param name="packet">Object of Packet</param>
        /// <param name="device">DeviceType</param>
        /// <param name="index">Index</param>
        /// <param name="setType">Set SetType</param>
        /// <param name="type">Command Type</param>
        /// <param name="itemType">Item Type</param>
        /// <param name="value">Value</param>
        internal static void SetTraceItems(Packet packet, int device, int index, int setType, Command.COMMAND_TYPE type, Command.ITEM_TYPE itemType, string value)
        {
            try
            {
                // Three SET commands with the same value and settings are appended, one per item
                // ID. If CreateCommand throws partway, the exception is logged and the packet
                // keeps the commands added so far.
                int itemId = 0x2CA1;

                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId, null, null, setType,
                    type, itemType, value, ""));

                itemId = 0x2CA3;

                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId, null, null, setType,
                    type, itemType, value, ""));

                itemId = 0x2C8D;

                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId, null, null, setType,
                    type, itemType, value, ""));
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }
        }

        internal ReturnState DegaserOnOff(int device, int index, OnOff onOff)
        {
            Debug.GetInstance().Log(LogGroup.CommandHandling, "start");

            // Stays InvalidAction when MainThread is missing, packet creation fails, or the
            // handler does not hold COMPLETED after the wait.
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        COMMONid.ACTION_TYPE actionType = COMMONid.ACTION_TYPE.GO;
                        Packet.PACKET_TYPE packetType = Packet.PACKET_TYPE.DEGASSER_ON;
                        // Off selects STOP with a DEGASSER_OFF packet; any other value keeps GO
                        // with a DEGASSER_ON packet.
                        if (onOff == OnOff.Off)
                        {
                            actionType = COMMONid.ACTION_TYPE.STOP;
                            packetType = Packet.PACKET_TYPE.DEGASSER_OFF;
                        }
                        Packet p = CreatePacket(device, index, packetType, actionType);
                        if (p != null)
                        {
                            // Marked BUSY before queuing; the final state comes back through
                            // OnPacketCompleted.
                            p.State = Packet.PACKET_STATE.BUSY;

                            result = ProcessPacket(p, result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(LogGroup.CommandHandling, "end [Result = {0}]", result);

            return result;
        }

        internal void InitializeModule(int device)
        {
            try
            {
                if (mMainThread != null)
                {
                    // Held across the whole loop, so the up to three trace packets are sent one
                    // after another. SetTraceItemsOnOff takes the same lock again, which works
                    // because C# locks are re-entrant for the owning thread.
                    lock (mLockObject)
                    {

                        for (int index = 0; index <= IndexCount; index++)
                        {
                            object value;
                            object time;
                            // A failed read, a null value, text that does not parse as an int, or
                            // zero all skip the index silently.
                            if (mMainThread.GetItem(device, index, 11401, 2816, null, null, out value, out time) == ReturnState.Ok)
                            {
                                if (value != null)
                                {
                                    int intValue;
                                    if (int.TryParse(value.ToString(), out intValue))
                                    {
                                        if (intValue != 0)
                                        {
                                            // Degasser  module is present for this index
                                            // Set Trace to on
                                            SetTraceItemsOnOff(device, index, 1);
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
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }

        }
        #endregion [ internal member methods ] 

        #region [ private static member methods ] 
        /// <summary>
        /// Builds an on/off packet: three trace SET commands with value 0x700 (sent as the text
        /// "1792"), then a control SET command carrying the action's integer value. The command and
        /// the packet share one post-condition requiring item 11425 on service 8 to equal 1 after
        /// GO or 0 after STOP, with TimeOut 60. On an exception the error is logged and the packet
        /// is returned as far as it was built, or null if construction itself failed.
        /// </summary>
        private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type, COMMONid.ACTION_TYPE actionType)
        {
            Packet packet = null;

            try
            {
                packet = new Packet
                {
                    ID = Guid.Empty,
                    DeviceID = 0,
                    Index = index,
                    StartTime = 0f,
                    Commands = new List<Command>(),
                    PreConditions = new List<CommonDecl.Condition>(),
                    PostConditions = new List<CommonDecl.Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN
                    ,
                    Type = type
                };

                // This Guid is the key that links the packet to its PacketHandler and to the
                // completion event.
                packet.ID = Guid.NewGuid();

                SetTraceItems(packet, device, index, 1, Command.COMMAND_TYPE.SET, Command.ITEM_TYPE.TRACE_ITEM, (0x700).ToString(CultureInfo.InvariantCulture));


                Command command = CommonDecl.CreateCommand(device, index, 11415,
                    null, null, 1, Command.COMMAND_TYPE.SET, Command.ITEM_TYPE.CONTROL_ITEM,
                    ((int)actionType).ToString(CultureInfo.InvariantCulture), "");


                int onOff = 1;
                if (actionType == COMMONid.ACTION_TYPE.STOP)
                {
                    onOff = 0;
                }
                CommonDecl.Condition condition = new CommonDecl.Condition
                {
                    Index = index,
                    ItemID = 11425,
                    ServiceID = 8,
                    DesiredValue = onOff.ToString(CultureInfo.InvariantCulture),
                    CompareOperator = CommonDecl.CompareOperator.Equal,
                    TimeOut = 60,
                    ValueType = CommonDecl.Valuetype.Integer
                };

                command.PostConditions = new List<CommonDecl.Condition>() { condition };
                packet.Commands.Add(command);

                packet.PostConditions.Add(condition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }

            return packet;
        }
        #endregion [ private static member methods ] 

        #region [ private member methods ] 

        /// <summary>
        /// Builds an empty packet with a fresh Guid for callers that add their own commands. It
        /// returns null only if construction throws.
        /// </summary>
        private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type)
        {
            Packet packet = null;

            try
            {
                packet = new Packet
                {
                    ID = Guid.Empty,
                    DeviceID = device,
                    Index = index,
                    StartTime = 0f,
                    Commands = new List<Command>(),
                    PreConditions = new List<CommonDecl.Condition>(),
                    PostConditions = new List<CommonDecl.Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN
                    ,
                    Type = type
                };

                packet.ID = Guid.NewGuid();

            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }

            return packet;
        }

        private void OnPacketCompleted(object sender, Packet packet)
        {
            try
            {
                // Runs on whatever thread raises PacketCompletedReporter; null packets are
                // ignored.
                if (packet != null)
                {
                    ReportPacketHandlerCompleteted(packet);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }

        }

        private void SetTraceItemsOnOff(int device, int index, int onOff)
        {
            Debug.GetInstance().Log(LogGroup.CommandHandling, "start");

            ReturnState result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        Packet p = CreatePacket(device, index, Packet.PACKET_TYPE.UNKNOWN);
                        if (p != null)
                        {
                            // Unlike the on/off packet, these trace commands carry onOff as their
                            // value and use UNKNOWN_ITEM as the item type.
                            SetTraceItems(p, device, index, 1, Command.COMMAND_TYPE.SET,
                                Command.ITEM_TYPE.UNKNOWN_ITEM, onOff.ToString(CultureInfo.InvariantCulture));
                            p.State = Packet.PACKET_STATE.BUSY;

                            // The outcome is only logged; callers get no result.
                            result = ProcessPacket(p, result);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(LogGroup.CommandHandling, "end [Result = {0}]", result);
        }

        /// <summary>
        /// Create a Report Packet handler
        /// add it to ArrayList 
        /// </summary>
        /// <param name="id">Guid</param>
        /// <returns> return PacketHandler, null -> failed</returns>
        private PacketHandler CreateReportPacketHandler(Guid id)
        {
            PacketHandler anPacket = null;
            try
            {
                //   lock it
                lock (lockPacketArrayHandler)
                {
                    // The list is created lazily, so a request made after Dispose starts a fresh
                    // one.
                    if (mPacketHandlerArray == null)
                    {
                        mPacketHandlerArray = new ArrayList();
                        ArrayList.Synchronized(mPacketHandlerArray);
                    }
                    // create a Packet seat 
                    PacketHandler pk = new PacketHandler(id);
                    mPacketHandlerArray.Add(pk);

                    anPacket = pk;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }
            return anPacket;
        }

        private ReturnState ProcessPacket(Packet packet, ReturnState result)
        {
            try
            {
                // The handler must be registered before the packet is queued. Otherwise a fast
                // completion could find no matching ID, its signal would be lost, and this thread
                // would wait out the full timeout.
                PacketHandler mPacketHandler = CreateReportPacketHandler(packet.ID);
                CommonDecl.AddPacketToMainArray(mMainThread, packet);
                // Blocks for a timeout chosen by packet type. On timeout only an error is logged
                // and the state check still runs.
                if (!mPacketHandler.PacketReplyHandler.WaitOne(Utilities.GetPacketReplyTimeout(packet.Type)))
                {
                    Debug.GetInstance().LogError(LogGroup.CommandHandling, "Timed out waiting for Packet Reply");
                }
                // The incoming result is returned unchanged unless the handler ends COMPLETED.
                if (mPacketHandler.PacketcState == Packet.PACKET_STATE.COMPLETED)
                {
                    result = ReturnState.Ok;
                }
                // remove it 
                RemovePacketHandlerCompleteted(mPacketHandler.ID);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// release all Packets
        /// </summary>
        private void ReleasePacketHandlerArray()
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray == null)
                    {
                        return;
                    }
                    foreach (Object obj in mPacketHandlerArray)
                    {
                        PacketHandler pkHandler = (PacketHandler)obj;
                        // Setting each signal wakes its waiting ProcessPacket call. That call sees
                        // whatever state the handler holds and finds the list already null when it
                        // tries to remove its entry.
                        pkHandler.PacketReplyHandler.Set();
                    }
                    mPacketHandlerArray.Clear();
                    mPacketHandlerArray = null;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }
        }

        /// <summary>
        /// Report PacketHandler and set the signal
        /// </summary>
        /// <param name="packet">packet</param>
        private void ReportPacketHandlerCompleteted(Packet packet)
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray == null)
                    {
                        return;
                    }

                    foreach (Object obj in mPacketHandlerArray)
                    {
                        PacketHandler pkHandler = (PacketHandler)obj;

                        // Only the handler with the same Guid is updated.
                        if (pkHandler.ID != packet.ID)
                        {
                            continue;
                        }

                        // The state is copied before the signal is set, so the woken thread reads
                        // the reported state.
                        pkHandler.PacketcState = packet.State;
                        pkHandler.PacketReplyHandler.Set();
                        // Guids are unique per packet, so the first match ends the search.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }
        }

        /// <summary>
        /// remove after PacketHandler being reported and signled
        /// </summary>
        /// <param name="id">id</param>
        private void RemovePacketHandlerCompleteted(Guid id)
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray == null)
                    {
                        return;
                    }
                    // An index loop is used because the list changes inside it; breaking right
                    // after RemoveAt avoids walking over shifted indices. An unknown id leaves the
                    // list untouched.
                    for (int i = 0; i < mPacketHandlerArray.Count; i++)
                    {
                        PacketHandler packetHandler = (PacketHandler)mPacketHandlerArray[i];

                        if (packetHandler.ID != id)
                        {
                            continue;
                        }
                        // found it, we remove it
                        mPacketHandlerArray.RemoveAt(i);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(LogGroup.CommandHandling, "{0}", ex);
            }
        }
        #endregion [ private member methods ] 
    }
}
