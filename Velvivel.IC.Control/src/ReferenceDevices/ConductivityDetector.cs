/*
 * Drives a conductivity detector by building command packets, queuing them on the shared
 * MainThread and blocking the caller until the matching completion report arrives or the reply
 * timeout passes. Each public operation takes LockObject, builds a Packet and hands it to
 * ProcessPacket. ProcessPacket registers a PacketHandler keyed by the packet's Guid before queuing
 * the packet. The MainThread's PacketCompletedReporter event, subscribed in the constructor,
 * reaches OnPacketCompleted, which finds the handler with the same ID, copies the packet's final
 * state and sets its wait handle. Dispose wakes every waiter, drops the handler list and
 * unsubscribes from the event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Utility;

namespace Velvivel.IC.Control.ReferenceDevices
{
    /// <summary>
    /// Detector module that turns setting changes and acquisition start/stop requests into queued
    /// packets and waits on each one synchronously; it owns an event subscription and a handler
    /// list, so it must be disposed to release both.
    /// </summary>
    internal class ConductivityDetector : DetectorBase, IDisposable
    {
        // PacketHandlerArray
        [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Reviewed. Suppression is OK here.")]
        private ArrayList mPacketHandlerArray;
        /// <summary>
        /// Guards mPacketHandlerArray, the list of PacketHandler objects for packets still awaiting
        /// a reply; the list is null until the first packet is sent and again after release, so
        /// every user checks for null under this lock.
        /// </summary>
        private readonly object lockPacketArrayHandler = new object();

        /// <summary>
        /// Subscribes at construction so a completion report can reach a handler as soon as any
        /// packet from this instance is queued; the matching unsubscribe is in Dispose(bool).
        /// </summary>
        internal ConductivityDetector(MainThread mainThread)
            : base(mainThread)
        {

            MainThread.PacketCompletedReporter += OnPacketCompleted;
        }

        /// <summary>
        /// check if it's a conductivity detector trace item.
        /// </summary>
        /// <param name="traceItem">an unique number represents conductivity detector trace item.</param>
        /// <returns>true: conductivity detector trace item; otherwise false.</returns>
        public static bool IsTraceItem(int traceItem)
        {
            // The list is rebuilt on every call and holds the same five item ids that
            // SetTraceItems writes, e.g. 11254 gives true and 11240 gives false.
            var list = new List<int> { 11249,
                                        11254,
                                        11257,
                                        11256,
                                        11255 };
            return list.Contains(traceItem);
        }

        /// <summary>
        /// Initializes the module.
        /// </summary>
        /// <param name="deviceId">The device id</param>
        internal override void InitializeModule(int deviceId)
        {
            Debug.GetInstance().Log((int)Debug.CtrLogCategory.Reference, "start");
            try
            {
                // With no MainThread the method only logs start and end, because every query and
                // packet goes through it.
                if (MainThread != null)
                {
                    // StartStopDataAcquisition below takes LockObject again on the same thread; C#
                    // monitors are reentrant, so this nesting does not deadlock.
                    lock (LockObject)
                    {
                        // Checks exactly two connections, indices 0 and 1; a failure on one is
                        // logged and the loop moves on to the next.
                        for (var connection = 0; connection < 2; ++connection)
                        {
                            object propertyValue;
                            object desiredValue;
                            // Only propertyValue is used; desiredValue is read and then ignored.
                            if (MainThread.GetItem(deviceId, connection, 11236, 2816, null, null, out propertyValue, out desiredValue) != ReturnState.Ok)
                            {
                                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "Unexpected response from DETECTOR_IDENT_TYPE");
                                continue;
                            }

                            // A reply longer than one character counts as a present detector and
                            // starts acquisition on that connection; a failed start is only logged
                            // and does not stop the other connection.
                            if (propertyValue != null && propertyValue.ToString().Length > 1)
                            {
                                if (StartStopDataAcquisition(deviceId, connection, OnOff.On) != ReturnState.Ok)
                                {
                                    Debug.GetInstance().LogWarningFormat((int) Debug.CtrLogCategory.Reference,
                                                                         "StartDataAcquisition Failed");
                                }

                                continue;
                            }

                            // A single "0" means nothing is connected, and the log reports the
                            // connection as 1 or 2. Any other one-character reply, or a null
                            // value, falls to the error branch, e.g. "5" is logged as unexpected.
                            if (propertyValue != null && propertyValue.ToString() == "0")
                            {
                                Debug.GetInstance().Log((int)Debug.CtrLogCategory.Reference, string.Format(CultureInfo.CurrentCulture, "No detector found on Detector Connection {0}", connection + 1));
                            }
                            else
                            {
                                Debug.GetInstance().LogError((int)Debug.CtrLogCategory.Reference, "Unexpected response from DETECTOR_IDENT_TYPE");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed, so a failure on the first connection aborts
                // the loop without rethrowing to the caller.
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", e);
            }
            Debug.GetInstance().LogFormat((int)Debug.CtrLogCategory.Reference, "end");
        }

        /// <summary>
        /// Sends a new cell constant and waits for the packet to complete. It returns Ok only when
        /// the completion report marks the packet COMPLETED; otherwise the initial InvalidAction is
        /// returned.
        /// </summary>
        internal ReturnState SetCellConstant(int device, int index, object propertyValue, ItemValueType type)
        {
            Debug.GetInstance().LogFormat((int)Debug.CtrLogCategory.Reference, "device: {0}, index: {1}, propertyValue: {2}, type: {3}", device, index, propertyValue, type);

            // InvalidAction stays the answer for a null value, a non-Integer type, unparsable
            // text, a null packet or a missing MainThread, e.g. "12" gives constant 12, while
            // "12.5" fails TryParse and nothing is sent.
            var result = ReturnState.InvalidAction;
            try
            {
                // The lock is held for the whole wait inside ProcessPacket, so calls on one
                // instance go out one at a time; completion reports still get through because
                // OnPacketCompleted uses only lockPacketArrayHandler.
                lock (LockObject)
                {
                    if (MainThread != null)
                    {
                        if (propertyValue != null && type == ItemValueType.Integer)
                        {
                            int cellConstant;
                            if (int.TryParse(propertyValue.ToString(), out cellConstant))
                            {
                                var packet = CreateSetCellConstantPacket(device, index, Packet.PACKET_TYPE.DET_SET_CELL, cellConstant);
                                if (packet != null)
                                {
                                    // BUSY is set here, after construction, because the builders
                                    // leave the packet in the UNKNOWN state.
                                    packet.State = Packet.PACKET_STATE.BUSY;
                                    // The current result (InvalidAction) is passed in so
                                    // ProcessPacket returns it unchanged unless the packet reports
                                    // COMPLETED.
                                    result = ProcessPacket(packet, result);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", e);
            }
            Debug.GetInstance().LogFormat((int)Debug.CtrLogCategory.Reference, "end [Result = {0}]", result);
            return result;
        }

        /// <summary>
        /// Same flow as SetCellConstant, except the parsed integer goes into a DET_SET_TEMP packet
        /// built by CreateSetTempPacket.
        /// </summary>
        internal ReturnState SetCellTemperature(int device, int index, object propertyValue, ItemValueType type)
        {
            Debug.GetInstance().LogFormat((int)Debug.CtrLogCategory.Reference, "device: {0}, index: {1}, propertyValue: {2}, type: {3}", device, index, propertyValue, type);

            var result = ReturnState.InvalidAction;
            try
            {
                lock (LockObject)
                {
                    if (MainThread != null)
                    {
                        if (propertyValue != null && type == ItemValueType.Integer)
                        {
                            int cellTemperature;
                            if (int.TryParse(propertyValue.ToString(), out cellTemperature))
                            {
                                var packet = CreateSetTempPacket(device, index, Packet.PACKET_TYPE.DET_SET_TEMP, cellTemperature);
                                if (packet != null)
                                {
                                    packet.State = Packet.PACKET_STATE.BUSY;
                                    result = ProcessPacket(packet, result);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", e);
            }
            Debug.GetInstance().LogFormat((int)Debug.CtrLogCategory.Reference, "end [Result = {0}]", result);
            return result;
        }

        /// <summary>
        /// Starts or stops acquisition on one detector index. On success it calls
        /// MainThread.ClearDetectorTimes for item 11257, one of the five trace item ids.
        /// </summary>
        internal ReturnState StartStopDataAcquisition(int device, int index, OnOff onOff)
        {
            Debug.GetInstance().Log((int)Debug.CtrLogCategory.Reference, "start");

            var result = ReturnState.InvalidAction;
            try
            {
                lock (LockObject)
                {
                    if (MainThread != null)
                    {
                        // The packet's type and its command order depend on onOff; see
                        // CreateDataAcquisitionPacket.
                        var packet = CreateDataAcquisitionPacket(device, index, onOff);
                        if (packet != null)
                        {
                            packet.State = Packet.PACKET_STATE.BUSY;

                            result = ProcessPacket(packet, result);
                            if (result == ReturnState.Ok)
                            {
                                // Runs only after an Ok result, so a timed-out or failed request
                                // leaves these times untouched.
                                MainThread.ClearDetectorTimes(device, index, 11257);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", e);
            }
            Debug.GetInstance().LogFormat((int)Debug.CtrLogCategory.Reference, "end [Result = {0}]", result);
            return result;
        }

        /// <summary>
        /// Builds four SET commands, all with command id 5380, in a fixed order: service 11240 with
        /// value 0, service 11246 with the constant, service 11240 with value 25, then service
        /// 11240 with value 1. On an exception the partly built packet, or null, is still returned.
        /// </summary>
        private static Packet CreateSetCellConstantPacket(int device, int index, Packet.PACKET_TYPE type, int constant)
        {
            Packet packet = null;
            try
            {
                // The packet's DeviceID stays 0 while each command carries the caller's device, so
                // routing depends on the commands rather than on the packet field.
                packet = new Packet
                {
                    ID = Guid.Empty,
                    DeviceID = 0,
                    Index = index,
                    StartTime = 0,
                    Commands = new List<Command>(),
                    PreConditions = new List<CommonDecl.Condition>(),
                    PostConditions = new List<CommonDecl.Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN,
                    Type = type
                };
                // The Guid replaces Guid.Empty before any handler is created, because
                // ProcessPacket and ReportPacketHandlerCompleteted match replies by this ID.
                packet.ID = Guid.NewGuid();

                const int command1Value = 0;
                var command1ID = 5380;
                var command1ServiceId = 11240;
                var command1ItemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, command1ServiceId, null, null, command1ID, Command.COMMAND_TYPE.SET, command1ItemType, command1Value.ToString(CultureInfo.InvariantCulture), string.Empty));

                command1ID = 5380;
                command1ServiceId = 11246;
                command1ItemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                // Only this command carries the caller's value, written as invariant-culture text
                // so the digits do not depend on the current culture.
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, command1ServiceId, null, null, command1ID, Command.COMMAND_TYPE.SET, command1ItemType, constant.ToString(CultureInfo.InvariantCulture), string.Empty));

                const int command3Value = 25;
                command1ID = 5380;
                command1ServiceId = 11240;
                command1ItemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, command1ServiceId, null, null, command1ID, Command.COMMAND_TYPE.SET, command1ItemType, command3Value.ToString(CultureInfo.InvariantCulture), string.Empty));

                const int command4Value = 1;
                command1ID = 5380;
                command1ServiceId = 11240;
                command1ItemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, command1ServiceId, null, null, command1ID,
                                                      Command.COMMAND_TYPE.SET, command1ItemType, command4Value.ToString(CultureInfo.InvariantCulture), string.Empty));
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", e);
            }
            return packet;
        }

        /// <summary>
        /// Same four-step pattern as CreateSetCellConstantPacket, but the second command targets
        /// service 11245 with the temperature, and the third writes 26 instead of 25.
        /// </summary>
        private static Packet CreateSetTempPacket(int device, int index, Packet.PACKET_TYPE type, int temp)
        {
            Packet packet = null;
            try
            {
                packet = new Packet
                {
                    ID = Guid.Empty,
                    DeviceID = 0,
                    Index = index,
                    StartTime = 0,
                    Commands = new List<Command>(),
                    PreConditions = new List<CommonDecl.Condition>(),
                    PostConditions = new List<CommonDecl.Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN,
                    Type = type
                };
                packet.ID = Guid.NewGuid();

                const int command1Value = 0;
                var command1ID = 5380;
                var command1ServiceId = 11240;
                var command1ItemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, command1ServiceId, null, null, command1ID, Command.COMMAND_TYPE.SET, command1ItemType, command1Value.ToString(CultureInfo.InvariantCulture), string.Empty));

                command1ID = 5380;
                command1ServiceId = 11245;
                command1ItemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, command1ServiceId, null, null, command1ID, Command.COMMAND_TYPE.SET, command1ItemType, temp.ToString(CultureInfo.InvariantCulture), string.Empty));

                const int command3Value = 26;
                command1ID = 5380;
                command1ServiceId = 11240;
                command1ItemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, command1ServiceId, null, null, command1ID, Command.COMMAND_TYPE.SET, command1ItemType, command3Value.ToString(CultureInfo.InvariantCulture), string.Empty));

                const int command4Value = 1;
                command1ID = 5380;
                command1ServiceId = 11240;
                command1ItemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
                packet.Commands.Add(CommonDecl.CreateCommand(device, index, command1ServiceId, null, null, command1ID, Command.COMMAND_TYPE.SET, command1ItemType, command4Value.ToString(CultureInfo.InvariantCulture), string.Empty));
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", e);
            }
            return packet;
        }

        /// <summary>
        /// Builds a DET_START_ACQ or DET_STOP_ACQ packet. For On, the commands run as trace items
        /// with 1792, control item 11247 with 512, service 11240 with 1, then control 256. For Off,
        /// they run as service 11240 with 0, control 256, then trace items with 2048.
        /// </summary>
        private Packet CreateDataAcquisitionPacket(int device, int index, OnOff onOff)
        {
            Packet packet = null;
            try
            {
                var opt = onOff == OnOff.On
                                 ? Packet.PACKET_TYPE.DET_START_ACQ
                                 : Packet.PACKET_TYPE.DET_STOP_ACQ;
                // Value for the service 11240 / command 5380 write: 1 when starting and 0 when
                // stopping.
                var cdetStatusStepAndRepeatValue = onOff == OnOff.On ? 1 : 0;
                packet = new Packet
                {
                    ID = Guid.NewGuid(),
                    DeviceID = 0,
                    Index = index,
                    StartTime = 0,
                    Commands = new List<Command>(),
                    PreConditions = new List<CommonDecl.Condition>(),
                    PostConditions = new List<CommonDecl.Condition>(),
                    State = Packet.PACKET_STATE.UNKNOWN,
                    Type = opt
                };
                // Trace items and the 512 control write come before the status write only when
                // starting; when stopping, the trace items are written last (see below).
                if (onOff == OnOff.On)
                {
                    SetTraceItems(packet, device, index, 1792.ToString(CultureInfo.InvariantCulture));

                    packet.Commands.Add(CommonDecl.CreateCommand(
                                                                 device,
                                                                 index,
                                                                 11247,
                                                                 null,
                                                                 null,
                                                                 1,
                                                                 Command.COMMAND_TYPE.SET,
                                                                 Command.ITEM_TYPE.CONTROL_ITEM,
                                                                 512.ToString(CultureInfo.InvariantCulture),
                                                                 string.Empty));
                }

                packet.Commands.Add(CommonDecl.CreateCommand(
                                                             device,
                                                             index,
                                                             11240,
                                                             null,
                                                             null,
                                                             5380,
                                                             Command.COMMAND_TYPE.SET,
                                                             Command.ITEM_TYPE.UNKNOWN_ITEM,
                                                             cdetStatusStepAndRepeatValue.ToString(CultureInfo.InvariantCulture),
                                                             string.Empty));

                // Built separately rather than added inline because a post-condition is attached
                // to it before it goes into the packet.
                var controlCmd = CommonDecl.CreateCommand(
                                                          device,
                                                          index,
                                                          11247,
                                                          null,
                                                          null,
                                                          1,
                                                          Command.COMMAND_TYPE.SET,
                                                          Command.ITEM_TYPE.CONTROL_ITEM,
                                                          256.ToString(CultureInfo.InvariantCulture),
                                                          string.Empty);

                // The completion condition waits for item 11254 to equal 3 after a start or 2
                // after a stop, with a TimeOut of 60 in the units Condition uses.
                var cdetStatusValue = onOff == OnOff.On ? 3 : 2;
                var cond = new CommonDecl.Condition
                {
                    Index = index,
                    ItemID = 11254,
                    DesiredValue = cdetStatusValue.ToString(CultureInfo.InvariantCulture),
                    CompareOperator = CommonDecl.CompareOperator.Equal,
                    TimeOut = 60,
                    ValueType = CommonDecl.Valuetype.Integer
                };
                // The same Condition instance is attached both to this command and, further down,
                // to the packet itself, so changing one changes both.
                controlCmd.PostConditions = new List<CommonDecl.Condition> { cond };
                packet.Commands.Add(controlCmd);

                // When stopping, the trace items go after the control write, which reverses the
                // start order.
                if (onOff == OnOff.Off)
                {
                    SetTraceItems(packet, device, index, 2048.ToString(CultureInfo.InvariantCulture));
                }
                packet.PostConditions.Add(cond);
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", e);
            }

            return packet;
        }

        /// <summary>
        /// Appends 13 SET trace-item commands that all carry the same value: item 11249 once for
        /// each index 1 to 9, then items 11254, 11257, 11256 and 11255 at the caller's index. These
        /// are the five ids IsTraceItem accepts.
        /// </summary>
        private void SetTraceItems(Packet packet, int device, int index, string value)
        {
            try
            {
                // The loop variable, not the index parameter, is used as the command index, so the
                // 11249 writes always cover indices 1 to 9 whatever detector index was requested.
                for (var traceItem = 1; traceItem <= 9; ++traceItem)
                {
                    var traceItemId = 11249;
                    packet.Commands.Add(CommonDecl.CreateCommand(
                        device,
                        traceItem,
                        traceItemId,
                        null,
                        null,
                        1,
                        Command.COMMAND_TYPE.SET,
                        Command.ITEM_TYPE.TRACE_ITEM,
                        value,
                        string.Empty));
                }

                var command2Id = 11254;
                packet.Commands.Add(CommonDecl.CreateCommand(
                    device,
                    index,
                    command2Id,
                    null,
                    null,
                    1,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.TRACE_ITEM,
                    value,
                    String.Empty));

                command2Id = 11257;
                packet.Commands.Add(CommonDecl.CreateCommand(
                    device,
                    index,
                    command2Id,
                    null,
                    null,
                    1,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.TRACE_ITEM,
                    value,
                    String.Empty));

                command2Id = 11256;
                packet.Commands.Add(CommonDecl.CreateCommand(
                    device,
                    index,
                    command2Id,
                    null,
                    null,
                    1,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.TRACE_ITEM,
                    value,
                    String.Empty));

                command2Id = 11255;
                packet.Commands.Add(CommonDecl.CreateCommand(
                    device,
                    index,
                    command2Id,
                    null,
                    null,
                    1,
                    Command.COMMAND_TYPE.SET,
                    Command.ITEM_TYPE.TRACE_ITEM,
                    value,
                    String.Empty));
            }
            catch (Exception e)
            {
                // On an exception the packet keeps whatever commands were added before it and is
                // still sent by the caller.
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", e);
            }
        }

        // Init packet handler
        private PacketHandler CreateReportPacketHandler(Guid id)
        {
            // Returns null only if an exception is caught; otherwise it returns a handler that is
            // already in the list.
            PacketHandler packetHandler = null;
            try
            {
                lock (lockPacketArrayHandler)
                {
                    // The list is created lazily, so the first packet after construction or after
                    // ReleasePacketHandlerArray starts a fresh list.
                    if (mPacketHandlerArray == null)
                    {
                        mPacketHandlerArray = new ArrayList();
                        ArrayList.Synchronized(mPacketHandlerArray);
                    }

                    // Each handler is keyed by the packet Guid; ProcessPacket removes it again
                    // after its wait ends.
                    var tmpPacketHandler = new PacketHandler(id);
                    mPacketHandlerArray.Add(tmpPacketHandler);
                    packetHandler = tmpPacketHandler;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", ex);
            }
            return packetHandler;
        }

        /// <summary>
        /// Sends one packet and blocks until it is reported or the timeout passes. It returns Ok if
        /// the handler's recorded state is COMPLETED and otherwise the incoming result unchanged.
        /// </summary>
        private ReturnState ProcessPacket(Packet packet, ReturnState result)
        {
            try
            {
                // The handler is registered before the packet is queued; in the other order a fast
                // completion report could find no handler, and the caller would wait out the full
                // timeout.
                var packetHander = CreateReportPacketHandler(packet.ID);
                CommonDecl.AddPacketToMainArray(MainThread, packet);
                // The timeout depends on the packet type through Utilities.GetPacketReplyTimeout.
                // A timeout is only logged, and the state check below still decides the result.
                if (!packetHander.PacketReplyHandler.WaitOne((Utilities.GetPacketReplyTimeout(packet.Type))))
                {
                    Debug.GetInstance().LogError((int)Debug.CtrLogCategory.Reference, "Timed out waiting for Packet Reply");
                }
                // A handler woken by ReleasePacketHandlerArray keeps its initial state, so a wait
                // ended by Dispose does not count as success.
                if (packetHander.PacketcState == Packet.PACKET_STATE.COMPLETED)
                {
                    result = ReturnState.Ok;
                }

                // Remove Packet Handler
                RemovePacketHandlerCompleteted(packetHander.ID);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", ex);
            }
            return result;
        }

        /// <summary>
        /// Sets every pending handler's event so that blocked ProcessPacket calls return at once,
        /// then clears the list and sets it to null; later removals then find no list and return.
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
                    foreach (var packetHandler in mPacketHandlerArray)
                    {
                        var tmpPacketHandler = (PacketHandler)packetHandler;
                        // Set Event For any Packet that is waiting for reply
                        tmpPacketHandler.PacketReplyHandler.Set();
                    }
                    mPacketHandlerArray.Clear();
                    mPacketHandlerArray = null;
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", ex);
            }
        }

        /// <summary>
        /// Runs on whatever thread raises PacketCompletedReporter. It copies the reported state
        /// into the handler with the same ID and wakes its waiter.
        /// </summary>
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
                    // Packets with no matching handler, such as ones queued elsewhere, pass
                    // through without effect.
                    foreach (var packetHandler in mPacketHandlerArray)
                    {
                        var tmpPacketHandler = (PacketHandler)packetHandler;
                        if (tmpPacketHandler.ID != packet.ID)
                        {
                            continue;
                        }
                        // The state is stored before Set so the woken ProcessPacket reads the
                        // final state, not the initial one.
                        tmpPacketHandler.PacketcState = packet.State;
                        // Set Event For Packet that is waiting for reply
                        tmpPacketHandler.PacketReplyHandler.Set();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", ex);
            }
        }
        /// <summary>
        /// Removes the first handler whose ID matches; nothing happens if the list is null or has
        /// no match.
        /// </summary>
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
                    for (var x = 0; x < mPacketHandlerArray.Count; ++x)
                    {
                        var handler = (PacketHandler)mPacketHandlerArray[x];
                        if (handler.ID != id)
                        {
                            continue;
                        }
                        // Remove Packet Handler
                        mPacketHandlerArray.RemoveAt(x);
                        // Breaking right after RemoveAt avoids continuing the loop over indices
                        // that the removal has shifted.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", ex);
            }
        }

        private void OnPacketCompleted(object sender, Packet packet)
        {
            try
            {
                // Null packets from the event are ignored before any ID comparison.
                if (packet == null) return;
                ReportPacketHandlerCompleteted(packet);
            }
            catch (Exception ex)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", ex);
            }
        }


        // Dispose
        protected virtual void Dispose(bool disposing)
        {
            // With disposing false nothing is released, because both steps touch managed objects.
            if (disposing)
            {
                // Clean PacketHandlerArray
                ReleasePacketHandlerArray();

                // ReleasePacketHandlerArray runs first: a ProcessPacket call holding LockObject is
                // woken and lets go of the lock, so this lock can then be taken for the
                // unsubscribe.
                if (MainThread != null)
                {
                    lock (LockObject)
                    {
                        MainThread.PacketCompletedReporter -= OnPacketCompleted;
                    }
                }
            }
        }

        public void Dispose()
        {
            try
            {
                // Unsubscribe from events etc.
                Dispose(true);
                // Exceptions from disposal are logged and swallowed, so Dispose never throws to
                // its caller.
                GC.SuppressFinalize(this);
            }
            catch (Exception e)
            {
                Debug.GetInstance().LogErrorFormat((int)Debug.CtrLogCategory.Reference, "{0}", e);
            }
        }
    }
}
