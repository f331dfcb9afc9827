/*
 * Drives pump modules through a shared MainThread. Operations read items with GetItem, build a
 * Packet of SET commands (some with post-conditions on items 11106, 11112 or 11113), queue it, and
 * block until it is reported back or a per-type timeout expires. ProcessPacket registers a
 * PacketHandler keyed by the packet Guid before queuing. OnPacketCompleted finds that handler by
 * ID, copies the state and signals it, and ProcessPacket then removes it. mLockObject serializes
 * whole operations, while lockPacketArrayHandler guards only the handler list, so completion
 * reports get through during a wait. Dispose wakes every waiter and detaches from the completion
 * event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Utility;
using Condition = Velvivel.IC.Control.Communication.CommonDecl.Condition;
namespace Velvivel.IC.Control.ReferenceDevices
{
    /// <summary>
    /// Exceptions are caught inside the method bodies and logged through Debug. The pump operations
    /// therefore report failure as ReturnState.InvalidAction rather than by throwing to the caller.
    /// </summary>
    internal class Pump : IDisposable
    {
        /// <summary>
        /// Inclusive upper bound of the index loop in InitializeModule, so four indices are probed:
        /// 0, 1, 2 and 3.
        /// </summary>
        private const int IndexCount = 3;

        /// <summary>
        /// Set once in the constructor. Every operation checks it for null: with a null main thread
        /// the event subscription throws and is logged, and the object then does nothing but log.
        /// </summary>
        private readonly MainThread mMainThread;
        /// <summary>
        /// Serializes whole pump operations and is held across ProcessPacket's wait, so a second
        /// caller blocks until the first packet completes or times out. Monitor locks are
        /// re-entrant, which lets InitializeModule call SetTraceItemsOnOff while already holding
        /// this lock.
        /// </summary>
        private readonly object mLockObject = new object();
        /// <summary>
        /// PacketHandler entries for packets still being waited on. The list is created lazily by
        /// CreateReportPacketHandler, set to null by ReleasePacketHandlerArray, and only touched
        /// under lockPacketArrayHandler.
        /// </summary>
        private ArrayList mPacketHandlerArray;
        /// <summary>
        /// Guards mPacketHandlerArray only and is never held during a wait. This lets the
        /// completion callback signal a handler while an operation still holds mLockObject.
        /// </summary>
        private readonly object lockPacketArrayHandler = new object();

        //--------------------------------------------------------------------------------
        internal Pump(MainThread mainThread)
        {
            try
            {
                // Assigned before subscribing, so if mainThread is null and the subscription
                // throws, the field is still null and the null checks in the other methods apply.
                mMainThread = mainThread;
                // Completion reports for every packet the main thread finishes arrive here;
                // ReportPacketHandlerCompleteted keeps only those whose ID matches a registered
                // handler.
                mMainThread.PacketCompletedReporter += OnPacketCompleted;
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }
        }
        //-------------------------------------------------------------------------------
        public void Dispose()
        {
            try
            {

                // Wakes any thread blocked in ProcessPacket before detaching. Their handler state
                // is not updated here, so unless a report already marked it COMPLETED, the waiting
                // operation returns without ReturnState.Ok.
                ReleasePacketHandlerArray();
                if (mMainThread != null)
                {
                    // Detaching after the release means a completion arriving in between finds the
                    // handler list null and is ignored.
                    mMainThread.PacketCompletedReporter -= OnPacketCompleted;                  
                }

            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }
        }
        //-----------------------------------------------------------------------
        internal void InitializeModule(int deviceId)
        {
            Debug.GetInstance().Log(Poc.Pump, "start");

            try
            {
                // Every read below needs the main thread, so without it the method only logs start
                // and end.
                if (mMainThread != null)
                {
                    lock (mLockObject)
                    {
                        // For each index, the pump is set up only when both its connection state
                        // (11106) and its pump-head flag (11012) read as non-zero integers. A
                        // failed read, a null value or non-integer text just skips that index.
                        for (int index = 0; index <= IndexCount; index++)
                        {
                            // read out the connection state
                            int serviceId = 2816;
                            // Read under service 2816; a connection state of 0 leaves the index
                            // untouched.
                            int itemId = 11106;     // ID_CONN_STATE
                            object value, info;

                            if (mMainThread.GetItem(deviceId, index, itemId, serviceId, null, null, out value, out info) == ReturnState.Ok)
                            {
                                if (value != null)
                                {
                                    int connState;
                                    // The value arrives as object and is parsed from its string
                                    // form. For example, an int 1 or the string "1" both give 1,
                                    // while "1.0" fails to parse and skips the index.
                                    if (int.TryParse(value.ToString(), out connState))
                                    {
                                        // check connection state
                                        if (connState != 0)
                                        {
                                            // read out if pumpheads are detected
                                            serviceId = 2816;
                                            // The same service id is reused, and the out variables
                                            // value and info are overwritten by this second read.
                                            itemId = 11012;  // ID_PUMP_HEAD_CONNECTED

                                            // read out the connection state
                                            if (mMainThread.GetItem(deviceId, index, itemId, serviceId, null, null, out value, out info) == ReturnState.Ok)
                                            {
                                                if (value != null)
                                                {
                                                    int pumpHeadConnected;

                                                    if (int.TryParse(value.ToString(), out pumpHeadConnected))
                                                    {
                                                        // check pump head state
                                                        if (pumpHeadConnected != 0)
                                                        {
                                                            // The returned flag is not used here. The call
                                                            // matters for its side effects: on a head state of 0
                                                            // it logs the problem, adds it to the module error
                                                            // buffer and stores MODULE_ERROR. Trace items are
                                                            // switched on either way.
                                                            PumpHeadOK(deviceId, index);

                                                            // Sends a separate packet setting the six trace
                                                            // items of SetTraceItems to "1" and waits for it, so
                                                            // each qualifying index costs one packet round trip
                                                            // while mLockObject is held.
                                                            SetTraceItemsOnOff(deviceId, index, 1);

                                                            // Clears the stored times for item 11109 once the
                                                            // trace packet for this index has been processed or
                                                            // has timed out.
                                                            mMainThread.ClearDetectorTimes(deviceId, index, 11109);//ID_DETECTOR_TIME

                                                        }//pumpHeadConnected != 0
                                                    }//int pumpHeadConnected
                                                }//value != null
                                            }//mMainThread.GetItem(deviceId, index, itemId, serviceId, null, null, out value, out info)
                                        }//if (connState != 0)
                                    }//if (int.TryParse(value.ToString(), out connState))               
                                }//value != null
                            }//mMainThread.GetItem(deviceId, index, itemId, serviceId, null, null, out value, out info) == ReturnState.Ok
                        }// for
                    }
                }
            }
            catch (Exception e)
            {
                // An exception thrown inside the loop ends the whole scan, so indices after the
                // failing one are not initialized.
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }

            Debug.GetInstance().Log(Poc.Pump, "end");
        }
        //--------------------------------------------------------------------
        internal ReturnState PumpOnOff(int device, int index, OnOff onOff)
        {
            // Switches one pump index on or off with a single packet, but only after PumpHeadOK
            // confirms a non-zero pump status.
            Debug.GetInstance().Log(Poc.Pump, "start");
            // Starts as InvalidAction and becomes Ok only if ProcessPacket sees the packet
            // COMPLETED. A bad pump head, a missing main thread, a failed packet build or a
            // timeout all leave it unchanged.
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    // pump head measurement
                    if (PumpHeadOK(device, index))
                    {
                        if (mMainThread != null)
                        {
                            COMMONid.ACTION_TYPE actionType = COMMONid.ACTION_TYPE.GO;
                            Packet.PACKET_TYPE type = Packet.PACKET_TYPE.PUMP_ON;
                            // Any OnOff value other than Off is treated as on, meaning GO with
                            // packet type PUMP_ON.
                            if (onOff == OnOff.Off)
                            {
                                actionType = COMMONid.ACTION_TYPE.STOP;
                                type = Packet.PACKET_TYPE.PUMP_OFF;
                            }
                            // Builds six trace-item commands, the pressure-limit reset pair when
                            // starting, and last the control command on item 11065, whose
                            // post-condition watches connection state 11106.
                            Packet packet = CreatePacket(device, index, type, actionType);
                            if (packet != null)
                            {
                                // Marked BUSY before queuing; the final state comes back through
                                // OnPacketCompleted and is copied into the handler ProcessPacket
                                // waits on.
                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }

            Debug.GetInstance().LogFormat(Poc.Pump, "end [Result = {0}]", result);
            return result;
        }
        //--------------------------------------------------------------------
        internal ReturnState PumpOnOff(int device, int index, OnOff onOff, double flow, int startUpTime)
        {
            // Same sequence as the simpler overload, except that starting writes the flow, startup
            // flow and startup time through SetPumpDefaultParams instead of only resetting the
            // limits.
            Debug.GetInstance().Log(Poc.Pump, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    // pump head measurement
                    if (PumpHeadOK(device, index))
                    {
                        if (mMainThread != null)
                        {
                            COMMONid.ACTION_TYPE actionType = COMMONid.ACTION_TYPE.GO;
                            Packet.PACKET_TYPE type = Packet.PACKET_TYPE.PUMP_ON;
                            if (onOff == OnOff.Off)
                            {
                                actionType = COMMONid.ACTION_TYPE.STOP;
                                type = Packet.PACKET_TYPE.PUMP_OFF;
                            }
                            // flow and startUpTime are used only when starting;
                            // SetPumpDefaultParams shows how they become the values sent to the
                            // pump.
                            Packet packet = CreatePacket(device, index, type, actionType, flow, startUpTime);
                            if (packet != null)
                            {
                                packet.State = Packet.PACKET_STATE.BUSY;
                                result = ProcessPacket(packet, result);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }

            Debug.GetInstance().LogFormat(Poc.Pump, "end [Result = {0}]", result);
            return result;
        }
        //--------------------------------------------------------------------
        internal ReturnState PumpResetPressureLimits(int device, int index)
        {
            // Resets the pressure limits in one packet of five commands, in this order: trace
            // items 11112 and 11113 with index -1, two limit resets on 11067 that each wait for
            // one of those items to read 0, then a final 11067 write with "1".
            Debug.GetInstance().Log(Poc.Pump, "start");
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    // pump head measurement
                    if (PumpHeadOK(device, index))
                    {
                        if (mMainThread != null)
                        {
                            // Built inline rather than through CreatePacket. DeviceID is the given
                            // device, Type stays UNKNOWN (which selects the reply timeout in
                            // ProcessPacket), and StartTime is not set here.
                            var packet = new Packet
                            {
                                ID = Guid.Empty,
                                DeviceID = device,
                                Index = index,
                                Commands = new List<Command>(),
                                PreConditions = new List<Condition>(),
                                PostConditions = new List<Condition>(),
                                State = Packet.PACKET_STATE.UNKNOWN,
                                Type = Packet.PACKET_TYPE.UNKNOWN
                            };
                            // set new ID for packet
                            packet.ID = Guid.NewGuid();

                            int setType = 1;
                            Command.ITEM_TYPE itemType = Command.ITEM_TYPE.TRACE_ITEM;
                            int serviceId;
                            int itemId;

                            itemId = 11112; // ID_DEV_PRESS_LIM_LOW_1
                            serviceId = 1792;
                            // Index -1 is passed instead of the pump index for these two trace
                            // items, and the final argument is service id 1792 as an invariant
                            // string.
                            packet.Commands.Add(CommonDecl.CreateCommand(device, -1, itemId, null, null, setType, Command.COMMAND_TYPE.SET, itemType, serviceId.ToString(CultureInfo.InvariantCulture)));

                            itemId = 11113; // ID_DEV_PRESS_LIM_LOW_2
                            serviceId = 1792;
                            packet.Commands.Add(CommonDecl.CreateCommand(device, -1, itemId, null, null, setType, Command.COMMAND_TYPE.SET, itemType, serviceId.ToString(CultureInfo.InvariantCulture)));

                            // Every command from here on uses UNKNOWN_ITEM; this value stays in
                            // effect through the last command as well.
                            itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                            // reset of pressure limits
                            itemId = 11067; // pressure low limit
                            setType = 5380; // ST_LIM_PRESSURE

                            serviceId = 0; // limit-id: 0 = LOW-LIMIT of first pair
                            // For 11067, the sixth argument carries setType 5380 and the final
                            // string carries the limit id instead of a service id.
                            Command cmd = CommonDecl.CreateCommand(device, index, itemId, null, null, setType, Command.COMMAND_TYPE.SET, itemType, serviceId.ToString(CultureInfo.InvariantCulture));

                            int desiredValue = 0; // 0 = within limits

                            // Makes this command wait until item 11112 under service 8 equals 0,
                            // with TimeOut 3. Its Index is the pump index, while the trace command
                            // for 11112 above used -1.
                            var condition = new Condition
                            {
                                Index = index,
                                ItemID = 11112,
                                ServiceID = 8,
                                DesiredValue = desiredValue.ToString(CultureInfo.InvariantCulture),
                                CompareOperator = CommonDecl.CompareOperator.Equal,
                                TimeOut = 3,
                                ValueType = CommonDecl.Valuetype.Integer
                            };

                            // A new list replaces whatever CreateCommand put there, so this
                            // condition is the command's only post-condition.
                            cmd.PostConditions = new List<Condition> { condition };

                            packet.Commands.Add(cmd);

                            itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                            // reset of pressure limits
                            itemId = 11067; // pressure low limit
                            setType = 5380; // ST_LIM_PRESSURE

                            serviceId = 0; // limit-id: 0 = LOW-LIMIT of first pair
                            // Sends limit id 0 again, this time gated on item 11113 reading 0.
                            cmd = CommonDecl.CreateCommand(device, index, itemId,
                                null, null, setType, Command.COMMAND_TYPE.SET, itemType, serviceId.ToString(CultureInfo.InvariantCulture));

                            desiredValue = 0; // 0 = within limits

                            condition = new Condition
                            {
                                Index = index,
                                ItemID = 11113,
                                ServiceID = 8,
                                DesiredValue = desiredValue.ToString(CultureInfo.InvariantCulture),
                                CompareOperator = CommonDecl.CompareOperator.Equal,
                                TimeOut = 3,
                                ValueType = CommonDecl.Valuetype.Integer
                            };

                            cmd.PostConditions = new List<Condition> { condition };

                            packet.Commands.Add(cmd);

                            // reset of pressure limits
                            itemId = 11067; // pressure low limit
                            setType = 5380; // ST_LIM_PRESSURE

                            serviceId = 1; // limit-id: first limit
                            // The last command sends limit id 1 and carries no post-condition of
                            // its own.
                            packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId,
                                null, null, setType, Command.COMMAND_TYPE.SET, itemType, serviceId.ToString(CultureInfo.InvariantCulture)));

                            // The packet-level PostConditions list stays empty here; only the two
                            // reset commands carry conditions.
                            packet.State = Packet.PACKET_STATE.BUSY;
                            result = ProcessPacket(packet, result);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }

            Debug.GetInstance().LogFormat(Poc.Pump, "end [Result = {0}]", result);
            return result;
        }
        //-------------------------TOOLS----------------------------------------
        private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type, COMMONid.ACTION_TYPE actionType)
        {
            // Stays null only if constructing the packet throws. An exception after that returns
            // the partly filled packet, which callers still queue because they check only for
            // null.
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
                    PreConditions = new List<Condition>(),
                    PostConditions = new List<Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN,
                    Type = type
                };
                // set new ID for packet
                packet.ID = Guid.NewGuid();
                // ######################### Command 01 ########################
                Command.ITEM_TYPE itemType = Command.ITEM_TYPE.TRACE_ITEM;
                // Command 01 is the six trace items from SetTraceItems, each with setType 1,
                // TRACE_ITEM and the value "1792".
                SetTraceItems(packet, device, index, 1, Command.COMMAND_TYPE.SET, itemType, (1792).ToString(CultureInfo.InvariantCulture));
                // ######################### Command 02 ########################
                if (actionType == COMMONid.ACTION_TYPE.GO)
                {
                    itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                    // Starting first writes item 11067 with setType 5380 and limit id "0", then
                    // with "1". These are the same limit writes PumpResetPressureLimits makes, but
                    // here nothing waits on their result.
                    packet.Commands.Add(CommonDecl.CreateCommand(device, index,
                        11067, null, null, 5380, Command.COMMAND_TYPE.SET, itemType,
                            (0).ToString(CultureInfo.InvariantCulture)));
                    packet.Commands.Add(CommonDecl.CreateCommand(device, index,
                        11067, null, null, 5380, Command.COMMAND_TYPE.SET, itemType,
                            (1).ToString(CultureInfo.InvariantCulture)));
                }
                // ################################################################
                int serviceId = 1;
                itemType = Command.ITEM_TYPE.CONTROL_ITEM;
                int setType = (int)actionType;
                // The control command on 11065 puts 1 in the setType position and sends the
                // numeric value of the action type, taken with an int cast, as its string value.
                Command command = CommonDecl.CreateCommand(device, index,
                    11065, null, null, serviceId, Command.COMMAND_TYPE.SET, itemType, setType.ToString(CultureInfo.InvariantCulture));
                // GO waits, up to TimeOut 10, for connection state 11106 to become greater than 1.
                // The same Condition object is attached to both the command and the packet.
                if (actionType == COMMONid.ACTION_TYPE.GO)
                {
                    int desiredValue = 1;
                    var condition = new Condition
                    {
                        Index = index,
                        ItemID = 11106,
                        ServiceID = 8,
                        DesiredValue = desiredValue.ToString(CultureInfo.InvariantCulture),
                        CompareOperator = CommonDecl.CompareOperator.Greater,
                        TimeOut = 10,
                        ValueType = CommonDecl.Valuetype.Integer
                    };
                    command.PostConditions = new List<Condition> { condition };
                    packet.PostConditions.Add(condition);
                }
                // STOP waits for 11106 to equal 1 with the same timeout. Any action type other
                // than GO or STOP gets no post-condition at all.
                if (actionType == COMMONid.ACTION_TYPE.STOP)
                {
                    int desiredValue = 1;
                    var condition = new Condition
                    {
                        Index = index,
                        ItemID = 11106,
                        ServiceID = 8,
                        DesiredValue = desiredValue.ToString(CultureInfo.InvariantCulture),
                        CompareOperator = CommonDecl.CompareOperator.Equal,
                        TimeOut = 10,
                        ValueType = CommonDecl.Valuetype.Integer
                    };
                    command.PostConditions = new List<Condition> { condition };
                    packet.PostConditions.Add(condition);
                }
                // Appended last in the command list, after the trace items and any limit writes.
                packet.Commands.Add(command);
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }

            return packet;
        }
        //--------------------------------------------------------------------
        private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type)
        {
            // Bare packet with no commands and DeviceID set to device; SetTraceItemsOnOff fills in
            // its commands.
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
                    PreConditions = new List<Condition>(),
                    PostConditions = new List<Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN,
                    Type = type
                };
                // set new ID for packet
                packet.ID = Guid.NewGuid();
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }

            return packet;
        }
        //-------------------------------------------------------------------
        private static void SetTraceItems(Packet packet, int device, int index, int setType, Command.COMMAND_TYPE type,
            Command.ITEM_TYPE itemType, string value)
        {
            Debug.GetInstance().Log(Poc.Pump, "start");
            // setType is logged through an unchecked cast to OnOff, so a value with no OnOff
            // member is printed as its number.
            Debug.GetInstance().LogFormat(Poc.Pump, "setType: {0}", (OnOff)setType);

            try
            {
                // Adds six commands in a fixed order: 11106, 11103, 11107, 11109, 11112, 11113.
                // All share setType, command type, item type and value, so callers vary only
                // those. An exception partway leaves the earlier commands in the packet.
                int itemId = 11106; // ID_CONN_STATE
                // ##########################
               packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId, null, null, setType,
                    type, itemType, value));

                // ##########################
                itemId = 11103; // ID_PRESSURE_MAX
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId, null, null, setType,
                    type, itemType, value));
                // ##########################
                itemId = 11107; // ID_PRESSURE_MIN
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId, null, null, setType,
                    type, itemType, value));
                // ##########################
                itemId = 11109;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId, null, null, setType,
                    type, itemType, value));
                // ##########################
                itemId = 11112; // ID_DEV_PRESS_LIM_LOW_1
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId, null, null, setType,
                    type, itemType, value));
                // ##########################
                itemId = 11113; // ID_DEV_PRESS_LIM_LOW_2
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId, null, null, setType,
                    type, itemType, value));
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }

            Debug.GetInstance().Log(Poc.Pump, "end");
        }
        //--------------------------------------------------------------------
        private Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type, COMMONid.ACTION_TYPE actionType, double flow, int startUpTime)
        {
            // Differs from the four-argument overload only in how GO prepares the pump:
            // SetPumpDefaultParams replaces the plain limit-write pair. It is an instance method
            // because that helper is one.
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
                    PreConditions = new List<Condition>(),
                    PostConditions = new List<Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN,
                    Type = type
                };
                // set new ID for packet
                packet.ID = Guid.NewGuid();
                // ######################### Command 01 ########################
                int setType = 1;
                Command.ITEM_TYPE itemType = Command.ITEM_TYPE.TRACE_ITEM;
                int value = 1792;
                // Same trace-item block as the other overload: setType 1, TRACE_ITEM, value
                // "1792".
                SetTraceItems(packet, device, index, setType, Command.COMMAND_TYPE.SET, itemType, value.ToString(CultureInfo.InvariantCulture));
                // ######################### Command 02 ########################
                if (actionType == COMMONid.ACTION_TYPE.GO)
                {
                    SetPumpDefaultParams(packet, device, index, Command.COMMAND_TYPE.SET, flow, startUpTime);
                }
                // ################################################################
                const int serviceId = 1;
                itemType = Command.ITEM_TYPE.CONTROL_ITEM;
                int setVal = (int)actionType;
                // The constant 1 goes into the setType position and the action type number into
                // the value, as in the four-argument overload.
                Command command = CommonDecl.CreateCommand(device, index,
                    11065, null, null, serviceId, Command.COMMAND_TYPE.SET, itemType, setVal.ToString(CultureInfo.InvariantCulture));
                // Same post-conditions as the other overload: greater than 1 for GO and equal to 1
                // for STOP on item 11106, TimeOut 10, shared by command and packet.
                if (actionType == COMMONid.ACTION_TYPE.GO)
                {
                    int desiredValue = 1;
                    var condition = new Condition
                    {
                        Index = index,
                        ItemID = 11106,
                        ServiceID = 8,
                        DesiredValue = desiredValue.ToString(CultureInfo.InvariantCulture),
                        CompareOperator = CommonDecl.CompareOperator.Greater,
                        TimeOut = 10,
                        ValueType = CommonDecl.Valuetype.Integer
                    };
                    command.PostConditions = new List<Condition> { condition };
                    packet.PostConditions.Add(condition);
                }
                if (actionType == COMMONid.ACTION_TYPE.STOP)
                {
                    int desiredValue = 1;
                    var condition = new Condition
                    {
                        Index = index,
                        ItemID = 11106,
                        ServiceID = 8,
                        DesiredValue = desiredValue.ToString(CultureInfo.InvariantCulture),
                        CompareOperator = CommonDecl.CompareOperator.Equal,
                        TimeOut = 10,
                        ValueType = CommonDecl.Valuetype.Integer
                    };
                    command.PostConditions = new List<Condition> { condition };
                    packet.PostConditions.Add(condition);
                }
                packet.Commands.Add(command);
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }

            return packet;
        }
        //----------------------------------------------------------------------------
        private float GetActualFlow(int device, int index)
        {
            // Returns 0 for every device and index, so SetPumpDefaultParams subtracts nothing from
            // the requested flow.
            return 0;
        }
        //----------------------------------------------------------------------------
        // RECEIVE PACKET AFTER PACKET COMPLETED
        private void OnPacketCompleted(object sender, Packet packet)
        {
            try
            {
                // Null packets are ignored here. Packets whose ID has no registered handler are
                // dropped in ReportPacketHandlerCompleteted.
                if (packet != null)        
                    ReportPacketHandlerCompleteted(packet);

            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }
        }
        //--------------------------------------------------------------------
        private bool PumpHeadOK(int device, int index)
        {
            // Reads pump status 11027 under service 2816 and returns true only when it parses to a
            // non-zero integer. A failed read, null value, non-integer text, missing main thread
            // or exception returns false without recording an error; only an explicit 0 records
            // one.
            Debug.GetInstance().Log(Poc.Pump, "start");

            bool headOK = false;

            try
            {
                if (mMainThread != null)
                {
                    int serviceId = 2816;
                    int itemId = 11027;     // ID_STATUS_PUMP
                    // The initial 0 is replaced by the out argument, so it never reaches the
                    // check.
                    object value = 0;
                    object info;

                    // read out the pumphead state
                    if (mMainThread.GetItem(device, index, itemId, serviceId, null, null, out value, out info) == ReturnState.Ok)
                    {
                        if (value != null)
                        {
                            int pumpHeadState;

                            if (int.TryParse(value.ToString(), out pumpHeadState))
                            {
                                Debug.GetInstance().LogFormat(Poc.Pump, "pumpheadstate: {0}", pumpHeadState);
                                // check pump head state
                                if (pumpHeadState == 0 /* pump head problem */)
                                {
                                    Debug.GetInstance().LogErrorFormat(Poc.Pump, "Pump head state: {0}", pumpHeadState);
                                    // Records the failure in the module error buffer under the
                                    // property id derived from 11027, then stores MODULE_ERROR for
                                    // item 11027 with 8. Each call that reads 0 repeats both
                                    // calls.
                                    mMainThread.AddErrorToModuleErrorBuffer(device, index, CommonDecl.GetDevicePropertyID(itemId));

                                    mMainThread.StoreDeviceState(device, itemId, 8, DeviceState.MODULE_ERROR);
                                }
                                else /* pump head NO problem detected */
                                {
                                    headOK = true;
                                }
                            }// int pumpHeadState
                        }// value != null
                    }// mMainThread.GetItem(device, index, itemId, serviceId, null, null, out value, out info) == ReturnState.Ok             
                }// if (mMainThread != null)
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }

            Debug.GetInstance().Log(Poc.Pump, "end");
            return headOK;
        }
        //-----------------------------------------------------------------------------
        private void SetPumpDefaultParams(Packet packet, int device, int index, 
          Command.COMMAND_TYPE type, double flow, int startUpTime)
        {
            try
            {
                // Always 0 with GetActualFlow as it stands.
                float actualFlow = GetActualFlow(device, index);
                // ################# Command 02 - START ########################
                int itemId = 11067;
                int setType = 5380;
                int serviceId = 0;
                // Same limit-write pair as the plain CreatePacket: 11067 with setType 5380 and
                // limit ids "0" then "1".
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId,
                  null, null, setType, type, Command.ITEM_TYPE.UNKNOWN_ITEM, serviceId.ToString(CultureInfo.InvariantCulture)));
                // ################################################################
                serviceId = 1;
                itemId = 11067;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId,
                  null, null, setType, type, Command.ITEM_TYPE.UNKNOWN_ITEM, serviceId.ToString(CultureInfo.InvariantCulture)));

                // ################# Command 03 - START ########################
                // set default flow
                double defaultFlow = 0.1f;
                // Without both a positive flow and a positive start-up time, the startup flow
                // keeps 0.1f widened to double. That value is slightly above 0.1, so its invariant
                // string is not exactly "0.1", and no flow command 11066 is sent.
                if (flow > 0 && startUpTime > 0)
                {
                    // Example: flow 2.0 and startUpTime 2 give (2.0 - 0) / 120 /
                    // 9.136592051164916, about 0.001824. startUpTime * 60 is int arithmetic before
                    // the double division.
                    defaultFlow = (flow - actualFlow) / (startUpTime * 60) / 9.136592051164916;
                    itemId = 11066; // SET PUMP/FLOW (ml/min)
                    setType = 5636;
                    // The requested flow itself goes to 11066 before the startup flow. Invariant
                    // formatting keeps the decimal separator a period whatever the current
                    // culture.
                    packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId,
                        null, null, setType, type, Command.ITEM_TYPE.UNKNOWN_ITEM, flow.ToString(CultureInfo.InvariantCulture)));
                }
                itemId = 11128; // SET FLOW STARTUP
                setType = 5636;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId,
                    null, null, setType, type, Command.ITEM_TYPE.UNKNOWN_ITEM, (defaultFlow).ToString(CultureInfo.InvariantCulture)));

                // ################# Command 04 - START ########################
                itemId = 11071; // STARTUP TIME
                setType = 5636;
                // Defaults to 120. With a positive flow it becomes startUpTime * 60 even when
                // startUpTime is 0 or negative. For example, flow 1.0 with startUpTime 0 sends "0"
                // here, while the startup flow above kept its 0.1f default.
                int defaultStartUpTime = 2 * 60;
                if (flow > 0)
                    defaultStartUpTime = startUpTime * 60;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId,
                    null, null, setType, type, Command.ITEM_TYPE.UNKNOWN_ITEM, (defaultStartUpTime).ToString(CultureInfo.InvariantCulture)));
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }
        }
        
        //-------------------------------------------------------------------
        private void SetTraceItemsOnOff(int device, int index, int onOff)
        {
            Debug.GetInstance().Log(Poc.Pump, "start");
            // Queues a bare packet holding only the six trace items with UNKNOWN_ITEM and onOff as
            // their value. The result is only logged, so callers cannot tell whether it completed.
            var result = ReturnState.InvalidAction;

            try
            {
                lock (mLockObject)
                {
                    if (mMainThread != null)
                    {
                        // Type UNKNOWN also selects the reply timeout ProcessPacket waits for.
                        Packet packet = CreatePacket(device, index, Packet.PACKET_TYPE.UNKNOWN);
                        if (packet != null)
                        {
                            SetTraceItems(packet, device, index, 1, Command.COMMAND_TYPE.SET, Command.ITEM_TYPE.UNKNOWN_ITEM, onOff.ToString(CultureInfo.InvariantCulture));

                            packet.State = Packet.PACKET_STATE.BUSY;
                            result = ProcessPacket(packet, result);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }

            Debug.GetInstance().LogFormat(Poc.Pump, "result: {0}", result);
            Debug.GetInstance().Log(Poc.Pump, "end");
        }

        #region ReportPacket--------------------------------------------
        //----------------------------------------------------------------
        private PacketHandler CreateReportPacketHandler(Guid id)
        {
            // Returns the new handler, or null if something throws. A null return makes
            // ProcessPacket throw on the handler access, which it logs before returning the
            // caller's result.
            PacketHandler reportHandler = null;

            try
            {
                lock (lockPacketArrayHandler)
                {
                    // The list is created lazily and set back to null by
                    // ReleasePacketHandlerArray, so an operation after Dispose starts a fresh
                    // list.
                    if (mPacketHandlerArray == null)
                    {
                        mPacketHandlerArray = new ArrayList();
                        ArrayList.Synchronized(mPacketHandlerArray);
                    }

                    // Each call adds a new entry even if one with the same ID already exists. IDs
                    // come from Guid.NewGuid in the packet builders.
                    var reportPuckethandler = new PacketHandler(id);
                    mPacketHandlerArray.Add(reportPuckethandler);

                    reportHandler = reportPuckethandler;
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }

            return reportHandler;
        }
        //-----------------------------------------------------------------
        private ReturnState ProcessPacket(Packet packet, ReturnState result)
        {     
            // The handler is registered before queuing, so a completion reported immediately still
            // finds it. Queuing first could lose that signal and make the caller wait the full
            // timeout.
            try
            {
                // create local object to handle packet state 
                var localPacketHandler = CreateReportPacketHandler(packet.ID);

                // add packet to main packet list - put packet to state machine queue
                CommonDecl.AddPacketToMainArray(mMainThread, packet);
                // wait for packet state COMPLETED or ERROR (timeout)            
                if (!localPacketHandler.PacketReplyHandler.WaitOne(Utilities.GetPacketReplyTimeout(packet.Type)))
                {
                    // timeout
                    Debug.GetInstance().LogError(Poc.Pump, "Timed out waiting for Packet Reply");
                }
                // Only COMPLETED counts as success; any other reported state leaves the caller's
                // InvalidAction.
                if (localPacketHandler.PacketcState == Packet.PACKET_STATE.COMPLETED)
                {
                    // Removal below follows success, failure and timeout alike, so a late report
                    // for this packet finds no handler. An exception before it skips removal and
                    // leaves the entry until ReleasePacketHandlerArray clears the list.
                    result = ReturnState.Ok;
                }
                //------------------------------------------------------
                RemovePacketHandlerCompleteted(localPacketHandler.ID);
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }
            return result;
        }
        //---------------------------------------------------------
        private void ReleasePacketHandlerArray()
        {
            // Signals every registered handler so blocked callers return, then drops the list. No
            // state is written, so woken waiters do not see COMPLETED from this path.
            try
            {
                lock (lockPacketArrayHandler)
                {
                    if (mPacketHandlerArray == null) return;

                    foreach (PacketHandler packet in mPacketHandlerArray)
                    {
                        packet.PacketReplyHandler.Set();
                    }
                    mPacketHandlerArray.Clear();
                    mPacketHandlerArray = null;
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }
        }
        //-----------------------------------------------------------------
        private void ReportPacketHandlerCompleteted(Packet packet)
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    // Packets this instance did not register, and any arriving after the list was
                    // released, change nothing.
                    if (mPacketHandlerArray == null) return;

                    foreach (PacketHandler reportHandler in mPacketHandlerArray)
                    {
                        // Matches by packet ID and stops at the first match.
                        if (reportHandler.ID != packet.ID) continue;

                        // The state is copied before Set, so the woken waiter in ProcessPacket
                        // reads the final state.
                        reportHandler.PacketcState = packet.State;
                        reportHandler.PacketReplyHandler.Set();
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }
        }
        //-------------------------------------------------------------------
        private void RemovePacketHandlerCompleteted(Guid id)
        {
            try
            {
                lock (lockPacketArrayHandler)
                {
                    // A null list means the handlers were already released, so there is nothing to
                    // remove.
                    if (mPacketHandlerArray == null) return;

                    for (int i = 0; i < mPacketHandlerArray.Count; i++)
                    {
                        var reportHandler = (PacketHandler)mPacketHandlerArray[i];
                        if (reportHandler.ID != id) continue;

                        // Removes the first handler with the given ID by position. The loop breaks
                        // right after RemoveAt, so the shifted indices are never used.
                        mPacketHandlerArray.RemoveAt(i);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat(Poc.Pump,"{0}", e);
            }
        }
        #endregion
    }
}
