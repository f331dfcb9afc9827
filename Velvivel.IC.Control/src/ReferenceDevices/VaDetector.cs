/*
 * Sends cell on/off, cell temperature and data-acquisition start/stop commands to a detector as
 * packets, and blocks until each packet is reported complete. Each command method builds a Packet,
 * takes LockObject and passes the packet to ProcessPacket. ProcessPacket registers a PacketHandler
 * keyed by the packet's Guid, queues the packet on MainThread and waits on the handler's reply
 * event. The PacketCompletedReporter subscription made in the constructor routes finished packets
 * through OnPacketCompleted to the matching handler, which copies the packet state and signals the
 * waiter. Dispose signals every pending handler and then unsubscribes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Utility;
using static Velvivel.IC.Control.Communication.CommonDecl.Condition;
using static Velvivel.IC.Control.Communication.CommonDecl;
using static Velvivel.IC.Control.Communication.Packet;
using OnOff = Velvivel.IC.Control.Interfaces.OnOff;

namespace Velvivel.IC.Control.ReferenceDevices
{
    /// <summary>
    /// Implements methods that specifically relate to the VA Detector
    /// </summary>
    internal class VaDetector : DetectorBase, IDisposable
    {
        #region Public Static Methods
        /// <summary>
        /// Membership test against a fixed list of item numbers, rebuilt on each call. The list
        /// includes 11561, the item whose detector times StartStopDataAcquisition clears, and
        /// 3145728, which equals the 0x300000 id sent by SetTraceItems.
        /// </summary>
        public static bool IsTraceItem(int traceItem)
        {
            var checkTraceItem = new List<int> { 11573, 11560, 11668, 11667, 11561, 11558, 11557, 11553, 3145728 };
            return checkTraceItem.Contains(traceItem);
        }
        #endregion

        /// <summary>
        /// Pending PacketHandlers, one per packet still awaiting a reply. The list is created
        /// lazily, set to null by ReleasePacketHandlerArray, and touched only under
        /// lockPacketArrayHandler.
        /// </summary>
        private ArrayList mPacketHandlerArray;
        /// <summary>
        /// This lock is separate from LockObject. That lets completion reports reach handlers while
        /// a command method holds LockObject during its wait.
        /// </summary>
        private readonly object lockPacketArrayHandler = new object();
        public VaDetector(MainThread mainThread) : base(mainThread)
        {
            // The subscription lasts until Dispose. Without it no handler is ever signalled, so
            // every command waits out its full timeout and returns InvalidAction.
            this.MainThread.PacketCompletedReporter += OnPacketCompleted;
        }

        #region Methods

        /// <summary>
        /// Builds the on or off packet for the cell and sends it, returning Ok only when the packet
        /// is reported COMPLETED. An OnOff value other than On or Off leaves packet null, so
        /// nothing is sent and InvalidAction is returned.
        /// </summary>
        internal ReturnState CellOnOff(int device, int index, OnOff onOff)
        {
            Debug.GetInstance().Log(Debug.L_DEBUG, "start");
            var result = ReturnState.InvalidAction;
            try
            {
                // LockObject is held across the whole send-and-wait, so command methods on this
                // detector run one at a time.
                lock (LockObject)
                {
                    if (this.MainThread != null)
                    {
                        Packet packet = null;
                        switch (onOff)
                        {
                            case OnOff.Off:
                                packet = CreateCellOffPacket(device, index, PACKET_TYPE.DET_SET_CELL);
                                break;
                            case OnOff.On:
                                packet = CreateCellOnPacket(device, index, PACKET_TYPE.DET_SET_CELL);
                                break;
                        }
                        if (packet != null)
                        {
                            packet.State = PACKET_STATE.BUSY;
                            // ProcessPacket hands back the passed-in InvalidAction unchanged on
                            // timeout, on a non-COMPLETED state or on an exception.
                            result = ProcessPacket(packet, result);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
            Debug.GetInstance().LogFormat(Debug.L_DEBUG, "end [Result = {0}]", result);
            return result;
        }

        /// <summary>
        /// Checks detector indices 0 and 1 and starts acquisition on each index whose item 11542
        /// (queried with 2816) reads back as a string longer than one character. For example, "0"
        /// skips the index while "12" triggers StartStopDataAcquisition with On. Failed reads and
        /// null values are skipped.
        /// </summary>
        internal override void InitializeModule(int deviceId)
        {
            try
            {
                if (this.MainThread != null)
                {
                    lock (LockObject)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            if (this.MainThread.GetItem(deviceId, i, 11542, 2816, null,
                                null, out object value, out _) == ReturnState.Ok)
                            {
                                if (value != null)
                                {
                                    string strValue = value.ToString();
                                    if (strValue.Length > 1)
                                    {
                                        // This call takes LockObject again while it is already
                                        // held here. C# lock is reentrant on the same thread, so
                                        // it does not block.
                                        this.StartStopDataAcquisition(deviceId, i, OnOff.On);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
        }

        /// <summary>
        /// Sends one packet of three commands: two CONTROL_ITEM items set to 1, then the
        /// temperature itself. Returns Ok only on a COMPLETED reply.
        /// </summary>
        internal ReturnState SetCellTemperature(int device, int index, float temp)
        {
            Debug.GetInstance().Log(Debug.L_DEBUG, "start");
            var result = ReturnState.InvalidAction;
            try
            {
                lock (LockObject)
                {
                    if (this.MainThread != null)
                    {
                        var packet = CreateSetTempPacket(device, index, PACKET_TYPE.DET_SET_TEMP, temp);
                        if (packet != null)
                        {
                            packet.State = PACKET_STATE.BUSY;
                            result = ProcessPacket(packet, result);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
            Debug.GetInstance().LogFormat(Debug.L_DEBUG, "end [Result = {0}]", result);
            return result;
        }

        /// <summary>
        /// Starts or stops acquisition by setting nine trace items to one shared value. Off uses
        /// "2048" with DET_STOP_ACQ; any other OnOff value, On included, uses "1792" with
        /// DET_START_ACQ.
        /// </summary>
        internal ReturnState StartStopDataAcquisition(int device, int index, OnOff onOff)
        {
            Debug.GetInstance().Log(Debug.L_DEBUG, "start");
            var result = ReturnState.InvalidAction;
            try
            {
                lock (LockObject)
                {
                    if (this.MainThread != null)
                    {
                        var packetType = PACKET_TYPE.DET_START_ACQ;
                        var commandValue = 1792;
                        if (onOff == OnOff.Off)
                        {
                            commandValue = 2048;
                            packetType = PACKET_TYPE.DET_STOP_ACQ;
                        }
                        // The packet's own DeviceID stays 0; the target device travels in each
                        // command that SetTraceItems adds.
                        var packet = new Packet
                        {
                            ID = Guid.Empty,
                            DeviceID = 0,
                            Index = index,
                            StartTime = 0.0f,
                            Commands = new List<Command>(),
                            PreConditions = new List<Condition>(),
                            PostConditions = new List<Condition>(),
                            State = PACKET_STATE.UNKNOWN,
                            Type = packetType
                        };

                        // The new Guid must be set before ProcessPacket, because the reply handler
                        // and completion matching are keyed by this ID. Packets sharing an ID
                        // would all be matched to the first registered handler.
                        packet.ID = Guid.NewGuid();
                        // Trace Items
                        SetTraceItems(packet, device, index, 1,
                            Command.COMMAND_TYPE.SET,
                            Command.ITEM_TYPE.TRACE_ITEM, commandValue.ToString(CultureInfo.InvariantCulture));
                        packet.State = PACKET_STATE.BUSY;
                        result = ProcessPacket(packet, result);
                        // Detector times for item 11561 are cleared only after a completed reply.
                        // On failure or timeout they are left as they were.
                        if (result == ReturnState.Ok)
                            this.MainThread.ClearDetectorTimes(device, index, 11561);
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
            Debug.GetInstance().LogFormat(Debug.L_DEBUG, "end [Result = {0}]", result);
            return result;
        }

        #endregion

        #region Static methods

        /// <summary>
        /// Builds the cell-off packet: one TRACE_ITEM command, four UNKNOWN_ITEM commands and one
        /// post-condition. If construction throws, it returns null when no packet exists yet, or a
        /// partly filled packet when the failure comes later.
        /// </summary>
        static Packet CreateCellOffPacket(int device, int index, PACKET_TYPE type)
        {
            Packet newPacket = null;
            try
            {
                newPacket = new Packet
                {
                    ID = Guid.Empty,
                    DeviceID = 0,
                    Index = index,
                    StartTime = 0.0f,
                    Commands = new List<Command>(),
                    PreConditions = new List<Condition>(),
                    PostConditions = new List<Condition>(),
                    State = PACKET_STATE.UNKNOWN,
                    Type = type
                };

                newPacket.ID = Guid.NewGuid();
                // Trace item information 11553
                int setType = 1;
                var itemType = Command.ITEM_TYPE.TRACE_ITEM;
                int itemid = 0x2d21;
                // 0x700 formats as "1792", the same value StartStopDataAcquisition sends to start
                // acquisition.
                newPacket.Commands.Add(CreateCommand(device, index, itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, (0x700).ToString(CultureInfo.InvariantCulture), ""));
                itemid = 0x187ed;
                setType = 5380;
                itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                int itemValue = 0;
                // Index 0 maps to 1 and index 1 maps to 2; any other index leaves the value at 0.
                switch (index)
                {
                    case 0:
                        itemValue = 1;
                        break;
                    case 1:
                        itemValue = 2;
                        break;
                }
                // This CreateCommand overload takes two extra leading arguments (9, 2) ahead of
                // device and index. The four UNKNOWN_ITEM commands use it, while the trace item
                // above uses the shorter form.
                newPacket.Commands.Add(CreateCommand(9, 2, device, index,
                    itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, itemValue.ToString(CultureInfo.InvariantCulture), ""));

                itemid = 0x18703;
                setType = 5380;
                itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                itemValue = 40;
                newPacket.Commands.Add(CreateCommand(9, 2, device, index,
                    itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, itemValue.ToString(CultureInfo.InvariantCulture), ""));

                itemid = 0x18705;
                setType = 5380;
                itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                itemValue = 116;
                newPacket.Commands.Add(CreateCommand(9, 2, device, index,
                   itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, itemValue.ToString(CultureInfo.InvariantCulture), ""));

                itemid = 0x18706;
                setType = 5380;
                itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                itemValue = 14;
                newPacket.Commands.Add(CreateCommand(9, 2, device, index,
                    itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, itemValue.ToString(CultureInfo.InvariantCulture), ""));


                // Post-condition: integer item 0x2d5e of service 8 must equal "0", with a timeout
                // of 10. The on packet carries no such condition.
                var newCondition = new Condition
                {
                    Index = index,
                    ItemID = 0x2d5e,
                    ServiceID = 8,
                    DesiredValue = "0"
                };
                newCondition.CompareOperator = CompareOperator.Equal;
                newCondition.TimeOut = 10;
                newCondition.ValueType = Valuetype.Integer;
                newPacket.PostConditions.Add(newCondition);
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
            return newPacket;
        }

        /// <summary>
        /// Same layout, trace item and index mapping as CreateCellOffPacket. It sends 96 and 119
        /// where the off packet sends 40 and 116, keeps 14 for the last item, and adds no
        /// post-condition.
        /// </summary>
        private static Packet CreateCellOnPacket(int device, int index, PACKET_TYPE type)
        {
            Packet newPacket = null;
            try
            {
                newPacket = new Packet
                {
                    ID = Guid.Empty,
                    DeviceID = 0,
                    Index = index,
                    StartTime = 0.0f,
                    Commands = new List<Command>(),
                    PreConditions = new List<Condition>(),
                    PostConditions = new List<Condition>(),
                    State = PACKET_STATE.UNKNOWN,
                    Type = type
                };

                newPacket.ID = Guid.NewGuid();
                // Trace item information 11553
                int setType = 1;
                var itemType = Command.ITEM_TYPE.TRACE_ITEM;
                int itemid = 0x2d21;
                newPacket.Commands.Add(CreateCommand(device, index, itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, (0x700).ToString(CultureInfo.InvariantCulture), ""));
                itemid = 0x187ed;
                setType = 5380;
                itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                int itemValue = 0;
                switch (index)
                {
                    case 0:
                        itemValue = 1;
                        break;
                    case 1:
                        itemValue = 2;
                        break;
                }
                newPacket.Commands.Add(CreateCommand(9, 2, device, index,
                    itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, itemValue.ToString(CultureInfo.InvariantCulture), ""));

                itemid = 0x18703;
                setType = 5380;
                itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                itemValue = 96;
                newPacket.Commands.Add(CreateCommand(9, 2, device, index,
                    itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, itemValue.ToString(CultureInfo.InvariantCulture), ""));
                
                itemid = 0x18705;
                setType = 5380;
                itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                itemValue = 119;
                newPacket.Commands.Add(CreateCommand(9, 2, device, index,
                    itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, itemValue.ToString(CultureInfo.InvariantCulture), ""));

                itemid = 0x18706;
                setType = 5380;
                itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                itemValue = 14;
                newPacket.Commands.Add(CreateCommand(9, 2, device, index,
                    itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, itemValue.ToString(CultureInfo.InvariantCulture), ""));

            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
            return newPacket;
        }

        /// <summary>
        /// The first two commands use setType 5380 and CONTROL_ITEM with value 1. The last uses
        /// 5636 and UNKNOWN_ITEM and carries the temperature.
        /// </summary>
        private static Packet CreateSetTempPacket(int device, int index, PACKET_TYPE type, float temp)
        {
            Packet newPacket = null;
            try
            {
                newPacket = new Packet
                {
                    ID = Guid.Empty,
                    DeviceID = 0,
                    Index = index,
                    StartTime = 0.0f,
                    Commands = new List<Command>(),
                    PreConditions = new List<Condition>(),
                    PostConditions = new List<Condition>(),
                    State = PACKET_STATE.UNKNOWN,
                    Type = type
                };

                newPacket.ID = Guid.NewGuid();
                int setType = 5380;
                var itemid = 0x2d55;
                var itemType = Command.ITEM_TYPE.CONTROL_ITEM;
                var itemValue = 1;
                newPacket.Commands.Add(CreateCommand(device, index, itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, itemValue.ToString(CultureInfo.InvariantCulture), ""));
                setType = 5380;
                itemid = 0x2d31;
                itemType = Command.ITEM_TYPE.CONTROL_ITEM;
                itemValue = 1;
                newPacket.Commands.Add(CreateCommand(device, index, itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, itemValue.ToString(CultureInfo.InvariantCulture), ""));
                setType = 5636;
                itemid = 0x2d1c;
                itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                // Formatted with the invariant culture, so 35.5f is sent as "35.5" even where the
                // system locale uses a comma decimal separator.
                newPacket.Commands.Add(CreateCommand(device, index, itemid, null, null, setType, Command.COMMAND_TYPE.SET, itemType, temp.ToString(CultureInfo.InvariantCulture), ""));
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
            return newPacket;

        }

        /// <summary>
        /// Appends nine SET commands that share one value, setType and item type. 0x300000 and
        /// 0x100000 go through the overload with a leading 9; the rest use the plain one. If a
        /// CreateCommand call throws, the commands already added stay in the packet and the
        /// exception is only logged.
        /// </summary>
        private void SetTraceItems(Packet packet, int device, int index, int setType, Velvivel.IC.Control.Communication.Command.COMMAND_TYPE type,
            Command.ITEM_TYPE itemType, string value)
        {
            Debug.GetInstance().Log(Debug.L_DEBUG, "start");
            try
            {
                var itemid = 0x2d21;
                packet.Commands.Add(CreateCommand(device,
                    index, itemid, null, null, setType, type, itemType, value, ""));
                itemid = 0x2d25;
                packet.Commands.Add(CreateCommand(device,
                    index, itemid, null, null, setType, type, itemType, value, ""));
                itemid = 0x300000;
                packet.Commands.Add(CreateCommand(9, device,
                    index, itemid, null, null, setType, type, itemType, value, ""));
                itemid = 0x100000;
                packet.Commands.Add(CreateCommand(9, device,
                    index, itemid, null, null, setType, type, itemType, value, ""));
                itemid = 0x2d29;
                packet.Commands.Add(CreateCommand(device,
                    index, itemid, null, null, setType, type, itemType, value, ""));
                itemid = 0x2d93;
                packet.Commands.Add(CreateCommand(device,
                    index, itemid, null, null, setType, type, itemType, value, ""));
                itemid = 0x2d94;
                packet.Commands.Add(CreateCommand(device,
                    index, itemid, null, null, setType, type, itemType, value, ""));
                itemid = 0x2d28;
                packet.Commands.Add(CreateCommand(device,
                    index, itemid, null, null, setType, type, itemType, value, ""));
                itemid = 0x2d35;
                packet.Commands.Add(CreateCommand(device,
                    index, itemid, null, null, setType, type, itemType, value, ""));
                
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
        }

        /// <summary>
        /// Registers a handler for the given packet ID. The list is created on first use, or again
        /// after ReleasePacketHandlerArray has set it to null. Returns null only if an exception is
        /// caught.
        /// </summary>
        PacketHandler CreateReportPacketHandler(Guid id)
        {
            PacketHandler newPacketHandler = null;
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray == null)
                    {
                        mPacketHandlerArray = new ArrayList();
                        ArrayList.Synchronized(mPacketHandlerArray);
                    }
                    var curHandle = new PacketHandler(id);
                    mPacketHandlerArray.Add(curHandle);
                    newPacketHandler = curHandle;
                }
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
            return newPacketHandler;
        }

        /// <summary>
        /// The handler is registered before the packet is queued, so a completion reported right
        /// away still finds it. The method waits up to the per-type timeout from
        /// Utilities.GetPacketReplyTimeout, then maps the handler state: COMPLETED gives Ok, and
        /// anything else returns result unchanged. A timeout is only logged, and the state check
        /// still runs afterwards.
        /// </summary>
        private ReturnState ProcessPacket(Packet packet, ReturnState result)
        {
            try
            {
                var mPacketHnadler = CreateReportPacketHandler(packet.ID);

                CommonDecl.AddPacketToMainArray(this.MainThread, packet);
                if (!mPacketHnadler.PacketReplyHandler.WaitOne(Utilities.GetPacketReplyTimeout(packet.Type)))
                {
                    Debug.GetInstance().LogError(Debug.L_DEBUG, "Timed out waiting for Packet Reply");
                }
                if (mPacketHnadler.PacketcState == PACKET_STATE.COMPLETED)
                    result = ReturnState.Ok;
                // The handler is removed whatever the outcome, so finished packets do not pile up
                // in the list.
                RemovePacketHandlerCompleteted(mPacketHnadler.ID);
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
            return result;
        }

        /// <summary>
        /// Signals every pending handler so threads blocked in ProcessPacket stop waiting. Their
        /// state is not set here, so each returns its incoming result unless COMPLETED was already
        /// recorded. The list is then dropped, and later registrations start a new one.
        /// </summary>
        void ReleasePacketHandlerArray()
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray != null)
                    {
                        foreach (PacketHandler curHandle in mPacketHandlerArray)
                        {
                            curHandle.PacketReplyHandler.Set();
                        }
                        mPacketHandlerArray.Clear();
                        mPacketHandlerArray = null;
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
        }

        /// <summary>
        /// Copies the reported state, whatever it is, onto the first handler with the same ID and
        /// wakes its waiter. Packets with no registered handler are ignored.
        /// </summary>
        void ReportPacketHandlerCompleteted(Packet packet)
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray != null)
                    {
                        foreach (PacketHandler curHandle in mPacketHandlerArray)
                        {
                            if (curHandle.ID == packet.ID)
                            {
                                curHandle.PacketcState = packet.State;
                                curHandle.PacketReplyHandler.Set();
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
        }

        /// <summary>
        /// Removes only the first handler with a matching ID. A missing ID or a null list does
        /// nothing.
        /// </summary>
        void RemovePacketHandlerCompleteted(Guid id)
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray != null)
                    {
                        int count = 0;
                        while (count < mPacketHandlerArray.Count)
                        {
                            PacketHandler curHandle = (PacketHandler)mPacketHandlerArray[count];
                            if (curHandle.ID == id)
                            {
                                mPacketHandlerArray.RemoveAt(count);
                                break;
                            }
                            count++;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
        }
        #endregion

        #region Event methods
        /// <summary>
        /// Handles MainThread.PacketCompletedReporter and skips null packets. It takes only
        /// lockPacketArrayHandler, never LockObject, so it can run while a command method waits
        /// under LockObject.
        /// </summary>
        void OnPacketCompleted(object sender, Packet packet)
        {
            try
            {
                if (packet != null)
                { // Report the HAL Action Packet Is Completed
                    ReportPacketHandlerCompleteted(packet);
                }
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
        }
        #endregion
        #region IDisposable members
        /// <summary>
        /// Pending waiters are released before LockObject is taken. A command method waiting in
        /// ProcessPacket holds LockObject, so signalling it first lets it finish and free the lock
        /// for the unsubscribe.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleasePacketHandlerArray();
                if (this.MainThread != null)
                {
                    lock (LockObject)
                    {
                        this.MainThread.PacketCompletedReporter -= OnPacketCompleted;
                    }
                }
            }
        }


        /// <summary>
        /// Exceptions thrown during disposal are logged, not rethrown.
        /// </summary>
        public void Dispose()
        {
            try
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
            catch (Exception exc)
            {
                Debug.GetInstance().LogErrorFormat(Debug.L_DEBUG, "{0}", (object)exc);
            }
        }
        #endregion
    }
}
