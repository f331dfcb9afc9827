/*
 * Switches a column heater on or off by building a command packet, queueing it on the shared main
 * thread, and blocking until that packet is reported finished or a timeout passes.
 * ColumnHeaterOnOff builds the packet with CreatePacket and hands it to ProcessPacket.
 * ProcessPacket registers a PacketHandler keyed by the packet's Guid before queueing the packet.
 * OnPacketCompleted, subscribed in the constructor, finds that handler, copies the final packet
 * state into it and signals its event. The waiter then reads that state, and the handler is
 * removed from the list shared under lockPacketArrayHandler.
 */
using System;
using System.Collections;
using System.Globalization;

using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Utility;

namespace Velvivel.IC.Control.ReferenceDevices
{
    internal class ColumnHeater: IDisposable
    {
        /// <summary>
        /// Held for the whole of ColumnHeaterOnOff, so calls on one instance run one at a time,
        /// each including its blocking wait.
        /// </summary>
        private readonly object mLockObject = new object();
        /// <summary>
        /// Guards mPacketHandlerArray. It is kept apart from mLockObject so that the completion
        /// callback, which takes only this lock, can run while ColumnHeaterOnOff holds mLockObject
        /// during its wait; with one shared lock the callback would stall until the wait timed out.
        /// </summary>
        private readonly object lockPacketArrayHandler = new object();

        private readonly MainThread mMainThread;

        /// <summary>
        /// Holds PacketHandler entries for packets still awaiting a reply; null until the first
        /// packet is sent and again after ReleasePacketHandlerArray.
        /// </summary>
        private ArrayList mPacketHandlerArray;

        internal ColumnHeater(MainThread mainThread)
        {
            try
            {
                mMainThread = mainThread;
                // If mainThread is null the field is already set to null when this line throws;
                // the exception is logged and later ColumnHeaterOnOff calls return InvalidAction.
                mMainThread.PacketCompletedReporter += OnPacketCompleted;
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        public void Dispose()
        {
            try
            {
                // Handlers are released first so any thread blocked in ProcessPacket wakes up
                // rather than waiting out its full timeout.
                ReleasePacketHandlerArray();

                if (mMainThread != null)
                {
                    mMainThread.PacketCompletedReporter -= OnPacketCompleted;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        #region Column Heater ON/OFF
        internal ReturnState ColumnHeaterOnOff(int device, int index, OnOff onOff)
        {
            Debug.GetInstance().Log(1, "start");

            // Stays InvalidAction unless ProcessPacket sees the handler state COMPLETED. This
            // covers a missing main thread, a null packet and a timeout.
            ReturnState result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        Packet.PACKET_TYPE type = Packet.PACKET_TYPE.COL_HEATER_OFF;
                        // Only OnOff.On selects COL_HEATER_ON; any other value sends the OFF
                        // packet type.
                        if (onOff == OnOff.On)
                        {
                            type = Packet.PACKET_TYPE.COL_HEATER_ON;
                        }

                        var packet = CreatePacket(device, index, type, onOff);

                        if (packet != null)
                        {
                            packet.State = Packet.PACKET_STATE.BUSY;

                            // ReportPacketHandler を create して保持しておく
                            result = ProcessPacket(packet, result);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            Debug.GetInstance().LogFormat(1, "end [Result = {0}]", result);

            return result;
        }
        #endregion Column Heater ON/OFF

        private Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type, OnOff onOff)
        {
            Packet packet = null;

            try
            {
                packet = new Packet()
                {
                    ID = Guid.Empty,
                    DeviceID = 0x00,
                    Index = index,
                    StartTime = 0.0f,
                    Commands = new System.Collections.Generic.List<Command>(),
                    PreConditions = new System.Collections.Generic.List<CommonDecl.Condition>(),
                    PostConditions = new System.Collections.Generic.List<CommonDecl.Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN,
                    Type = type
                };

                // Gives the packet a fresh ID, which is the key ProcessPacket and the completion
                // callback use to pair the packet with its handler.
                packet.ID = Guid.NewGuid();

                //コマンド設定
                // IO_BOARD : Port Set[0x700]
                const int portSetValue = 0x700;
                // Adds the four trace-item SET commands first, each with set type 1 and the value
                // "1792", the decimal form of 0x700.
                SetTraceItems(packet, device, index, 1, Command.COMMAND_TYPE.SET, Command.ITEM_TYPE.UNKNOWN_ITEM, portSetValue.ToString(CultureInfo.InvariantCulture));

                // IO_BOARD : ON/OFF 
                const int setType = 5380;
                // The OnOff enum's numeric value, in invariant culture, is the value written to
                // items 11344, 11345 and 11346.
                string onOffValue = ((int)onOff).ToString(CultureInfo.InvariantCulture);

                Command command = CommonDecl.CreateCommand(
                    device,
                    index,
                    11344,
                    null,
                    null,
                    setType,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    onOffValue,
                    "");
                packet.Commands.Add(command);

                command = CommonDecl.CreateCommand(
                    device,
                    index,
                    11345,
                    null,
                    null,
                    setType,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    onOffValue,
                    "");
                packet.Commands.Add(command);

                command = CommonDecl.CreateCommand(
                    device,
                    index,
                    11346,
                    null,
                    null,
                    setType,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.UNKNOWN_ITEM,
                    onOffValue,
                    "");

                // The post-condition expects 2 on item 11351 for anything but Off and 1 for Off,
                // so an On request waits for 2.
                int desiredValue = 2;
                if (onOff == OnOff.Off)
                {
                    desiredValue = 1;
                }

                // Condition 
                CommonDecl.Condition condition = new CommonDecl.Condition()
                {
                    Index = index,
                    ItemID = 11351,
                    ServiceID = 8,
                    DesiredValue = desiredValue.ToString(CultureInfo.InvariantCulture),
                    CompareOperator = CommonDecl.CompareOperator.Equal,
                    TimeOut = 60,
                    ValueType = CommonDecl.Valuetype.Integer
                };
                // Only the third ON/OFF command carries the condition. The same Condition object
                // is also added to the packet's own PostConditions below.
                command.PostConditions = new System.Collections.Generic.List<CommonDecl.Condition>() { condition };
                packet.Commands.Add(command);

                packet.PostConditions.Add(condition);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            // The finished packet holds seven commands in order: items 11351, 11355, 11356 and
            // 11357, then 11344, 11345 and 11346.
            return packet;
        }

        /// <summary>
        /// Appends one command for each of items 11351, 11355, 11356 and 11357, in that order. All
        /// four share the given set type, command type, item type and value. If one add throws, the
        /// commands added before it stay in the packet.
        /// </summary>
        internal void SetTraceItems(Packet packet, int device, int index, int setType, Command.COMMAND_TYPE type, Command.ITEM_TYPE itemType, string value)
        {
            try
            {
                int itemID = 11351;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        itemID,
                        null,
                        null,
                        setType,
                        type,
                        itemType,
                        value,
                        ""));

                itemID = 11355;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        itemID,
                        null,
                        null,
                        setType,
                        type,
                        itemType,
                        value,
                        ""));


                itemID = 11356;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        itemID,
                        null,
                        null,
                        setType,
                        type,
                        itemType,
                        value,
                        ""));

                itemID = 11357;
                packet.Commands.Add(
                    CommonDecl.CreateCommand(
                        device,
                        index,
                        itemID,
                        null,
                        null,
                        setType,
                        type,
                        itemType,
                        value,
                        ""));
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        private void OnPacketCompleted(object sender, Packet packet)
        {
            try
            {
                // The event can report packets this class did not send; those find no matching
                // handler and are ignored.
                if (packet != null)
                {
                    ReportPacketHandlerCompleteted(packet);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        private PacketHandler CreateReportPacketHandler(Guid id)
        {
            PacketHandler reportPacketQPHandler = null;

            try
            {
                // Creates the list on first use. Each call appends a new handler without checking
                // for one already holding the same ID.
                lock (lockPacketArrayHandler)
                {               
                    if (mPacketHandlerArray == null)
                    {
                        mPacketHandlerArray = new ArrayList();

                        ArrayList.Synchronized(mPacketHandlerArray);
                    }

                    reportPacketQPHandler = new PacketHandler(id);

                    mPacketHandlerArray.Add(reportPacketQPHandler);
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return reportPacketQPHandler;
        }

        private ReturnState ProcessPacket(Packet packet, ReturnState result)
        {
            try
            {
                // The handler is registered before the packet is queued, so a completion raised
                // right after queueing still finds a handler to signal.
                PacketHandler reportPacketHandler = CreateReportPacketHandler(packet.ID);

                CommonDecl.AddPacketToMainArray(mMainThread, packet);

                // The timeout depends on the packet type. A timeout is only logged; the state
                // check below still runs.
                if (!reportPacketHandler.PacketReplyHandler.WaitOne(Utilities.GetPacketReplyTimeout(packet.Type)))
                {
                    Debug.GetInstance().LogError(1, "Timed out waiting for Packet Reply");
                }

                // Any state other than COMPLETED leaves the incoming result unchanged. From
                // ColumnHeaterOnOff that value is InvalidAction.
                if (reportPacketHandler.PacketcState == Packet.PACKET_STATE.COMPLETED)
                {
                    result = ReturnState.Ok;
                }

                // Removing the handler on every path keeps the list from growing with finished or
                // timed-out packets.
                RemovePacketHandlerCompleteted(reportPacketHandler.ID);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }

            return result;
        }

        private void ReleasePacketHandlerArray()
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray == null)
                        return;

                    // Every waiting handler is signalled without a state update, then the list is
                    // dropped. A later send would create a new list.
                    foreach (PacketHandler packetHandler in mPacketHandlerArray)
                    {
                        packetHandler.PacketReplyHandler.Set();
                    }

                    mPacketHandlerArray.Clear();
                    mPacketHandlerArray = null;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        private void ReportPacketHandlerCompleteted(Packet packet)
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray == null)
                        return;

                    // Only the first handler with the packet's ID is updated.
                    foreach (PacketHandler packetHandler in mPacketHandlerArray)
                    {
                        if (packetHandler.ID != packet.ID)
                            continue;

                        // The state is stored before Set, so the woken waiter in ProcessPacket
                        // reads the final state.
                        packetHandler.PacketcState = packet.State;
                        packetHandler.PacketReplyHandler.Set();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }

        private void RemovePacketHandlerCompleteted(Guid id)
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray == null)
                        return;

                    int index = 0;
                    // The loop indexes the list instead of using foreach because removing an item
                    // inside foreach would throw. It stops after the first match, and if the list
                    // is null or holds no match nothing changes.
                    while (index < mPacketHandlerArray.Count)
                    {
                        PacketHandler packetHandler = (PacketHandler)mPacketHandlerArray[index];

                        if (packetHandler.ID != id)
                        {
                            index++;
                            continue;
                        }

                        mPacketHandlerArray.RemoveAt(index);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
            }
        }
    }
}
