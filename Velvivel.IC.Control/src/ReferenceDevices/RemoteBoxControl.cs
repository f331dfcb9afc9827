/*
 * Drives a remote box through a shared MainThread: it builds packets of SET commands to set lines,
 * scan lines, or switch tracing on or off, and then waits for each packet's completion. Each send
 * registers a PacketHandler under the packet's Guid and queues the packet. It then blocks on that
 * handler's event until the PacketCompletedReporter callback copies the final state and signals
 * it, or until the reply timeout passes. mLockObject serializes sends from this instance.
 * lockPacketArrayHandler guards the handler list, which the sending thread and the completion
 * callback both use. A Hashtable records which devices have had tracing switched on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Utility;

namespace Velvivel.IC.Control.ReferenceDevices
{
  internal class RemoteBoxControl : IDisposable
  {
    /// <summary>
    /// Every send method checks this for null and returns InvalidAction if it is null, so an
    /// instance whose constructor failed still answers without sending.
    /// </summary>
    private readonly MainThread mMainThread;
    /// <summary>
    /// Held for the whole of each send, including the wait for the reply, so only one packet from
    /// this instance is in flight at a time.
    /// </summary>
    private readonly object mLockObject = new object();
    /// <summary>
    /// Records the devices that have tracing on. Keys are boxed int device IDs and values are
    /// always true. Entries are added in IsTraceOn and removed in InitializeTraceItems.
    /// </summary>
    private volatile Hashtable mHashtable;
    /// <summary>
    /// Guards mPacketHandlerArray, which is reached both from the sending thread and from the
    /// completion callback.
    /// </summary>
    private readonly object lockPacketArrayHandler = new object();
    /// <summary>
    /// Created lazily on the first send and set back to null by Dispose; a later send creates it
    /// again.
    /// </summary>
    private ArrayList mPacketHandlerArray;

    ///<summary>Constructor.</summary>
    internal RemoteBoxControl(MainThread mainThread)
    {
      // If mainThread is null, the field is assigned null and the subscription throws. The
      // exception is logged, and the instance is left with a null mMainThread.
      try
      {
        mHashtable = new Hashtable();
        mMainThread = mainThread;
        mMainThread.PacketCompletedReporter += OnPacketCompleted;
      }
      catch (Exception ex)
      {
        Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
      }
    }

    /// <summary>
    /// Wakes every caller still waiting for a reply before unsubscribing. Those callers then see a
    /// state other than COMPLETED and return InvalidAction.
    /// </summary>
    public void Dispose()
    {
      try
      {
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

    /// <summary>
    /// Only the two codes 0x700 and 0x800 are acted on, and any other value does nothing. 0x700
    /// sends only for a device not yet recorded, and it records the device before sending, whether
    /// or not the send works. 0x800 sends only for a recorded device and removes the record, so a
    /// later 0x700 is sent again.
    /// </summary>
    internal void InitializeTraceItems(int device, int onOff)
    {
      try
      {
        switch (onOff)
        {
          case 0x700:
            // Passing true makes IsTraceOn record the device when it is absent, so the record
            // exists even if the send below fails.
            if (!IsTraceOn(device, true))
            {
              var result = SetTraceItemsOnOff(device, onOff);
              if (result != ReturnState.Ok)
              {
                Debug.GetInstance().Log(1, string.Format("SetTraceItemsOff = {0}", result));
              }
            }
            break;
          case 0x800:
            if (IsTraceOn(device, false))
            {
              // The record is removed before the send, so a failed 0x800 still lets a later 0x700
              // send again.
              mHashtable.Remove(device);
              var result = SetTraceItemsOnOff(device, onOff);
              if (result != ReturnState.Ok)
              {
                Debug.GetInstance().Log(1, string.Format("SetTraceItemsOff = {0}", result));
              }
            }
            break;
        }
      }
      catch (Exception ex)
      {
        Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
      }
    }

    /// <summary>
    /// Sends one trace SET of item 8004 with the value "1792" (0x700 in invariant decimal). A
    /// post-condition holds the packet until item 8004 compares Equal, as an integer, to value or
    /// until timeOut. The result is Ok only when the packet comes back COMPLETED.
    /// </summary>
    internal ReturnState ScanLines(int device, int index, string value, int timeOut)
    {
      Debug.GetInstance().Log(1, "start");
      var result = ReturnState.InvalidAction;
      try
      {
        lock (mLockObject)
        {
          if (mMainThread != null)
          {
            #region Packet

            var packet = new Packet
            {
              ID = Guid.Empty,
              DeviceID = device,
              Index = index,
              StartTime = 0.0f,
              Commands = new List<Command>(),
              PreConditions = new List<CommonDecl.Condition>(),
              PostConditions = new List<CommonDecl.Condition>(),
              State = Packet.PACKET_STATE.UNKNOWN,
              Type = Packet.PACKET_TYPE.REMOTEBOX_SCANLINES
            };
            // The ID is what links the packet to its PacketHandler in ProcessPacket and
            // OnPacketCompleted, so it must be a fresh Guid for each packet.
            packet.ID = Guid.NewGuid();

            const int key = 8004;
            var command = CommonDecl.CreateCommand(device, index, key, null, null,
                                                   1,
                                                   Command.COMMAND_TYPE.SET, Command.ITEM_TYPE.TRACE_ITEM,
                                                   0x700.ToString(CultureInfo.InvariantCulture),
                                                   String.Empty);
            packet.Commands.Add(command);

            var condition = new CommonDecl.Condition
            {
              Index = index,
              ItemID = key,
              ServiceID = 0,
              DesiredValue = value,
              CompareOperator = CommonDecl.CompareOperator.Equal,
              TimeOut = timeOut,
              ValueType = CommonDecl.Valuetype.Integer
            };
            packet.PostConditions.Add(condition);

            packet.State = Packet.PACKET_STATE.BUSY;

            result = ProcessPacket(packet, result);

            #endregion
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

    /// <summary>
    /// Queues the commands in a fixed order, and order within the packet matters. For example,
    /// mask=3, level=1, pulse=50 gives seven commands: 25=3, 26=1, 27=256, 8009=50, 25=3, 26=0,
    /// 27=256. With pulse of zero or less, only the first three are sent.
    /// </summary>
    internal ReturnState SetLines(int device, int index, int mask, int level, int pulse)
    {
      Debug.GetInstance().Log(1, "start");
      var result = ReturnState.InvalidAction;
      try
      {
        lock (mLockObject)
        {
          if (mMainThread != null)
          {
            #region Packet

            var packet = new Packet
            {
              ID = Guid.Empty,
              DeviceID = device,
              Index = index,
              StartTime = 0.0f,
              Commands = new List<Command>(),
              PreConditions = new List<CommonDecl.Condition>(),
              PostConditions = new List<CommonDecl.Condition>(),
              State = Packet.PACKET_STATE.UNKNOWN,
              Type = Packet.PACKET_TYPE.UNKNOWN
            };
            packet.ID = Guid.NewGuid();

            Command.ITEM_TYPE itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
            int key = 25;
            int unit = 5380;
            int value = mask;
            Command command = CommonDecl.CreateCommand(device, index, key, null, null,
                                                       unit, Command.COMMAND_TYPE.SET, itemType,
                                                       value.ToString(CultureInfo.InvariantCulture),
                                                       String.Empty);
            packet.Commands.Add(command);

            itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
            key = 26;
            unit = 5380;
            value = level;
            command = CommonDecl.CreateCommand(device, index, key, null, null,
                                               unit, Command.COMMAND_TYPE.SET, itemType,
                                               value.ToString(CultureInfo.InvariantCulture),
                                               String.Empty);
            packet.Commands.Add(command);

            // 0x100 is sent as "256" because every value is formatted with the invariant culture
            // in decimal.
            value = 0x100;
            unit = 1;
            itemType = Command.ITEM_TYPE.CONTROL_ITEM;
            key = 27;
            command = CommonDecl.CreateCommand(device, index, key, null, null,
                                               unit, Command.COMMAND_TYPE.SET, itemType,
                                               value.ToString(CultureInfo.InvariantCulture),
                                               String.Empty);
            packet.Commands.Add(command);

            // The pulse branch repeats the mask and control writes with level forced to 0 after
            // writing item 8009.
            if (pulse > 0)
            {
              itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
              key = 8009;
              unit = 5380;
              value = pulse;
              command = CommonDecl.CreateCommand(device, index, key, null, null,
                                                 unit, Command.COMMAND_TYPE.SET, itemType,
                                                 value.ToString(CultureInfo.InvariantCulture),
                                                 String.Empty);
              packet.Commands.Add(command);

              itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
              key = 25;
              unit = 5380;
              value = mask;
              command = CommonDecl.CreateCommand(device, index, key, null, null,
                                                 unit, Command.COMMAND_TYPE.SET, itemType,
                                                 value.ToString(CultureInfo.InvariantCulture),
                                                 String.Empty);
              packet.Commands.Add(command);

              itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
              key = 26;
              unit = 5380;
              value = 0;
              command = CommonDecl.CreateCommand(device, index, key, null, null,
                                                 unit, Command.COMMAND_TYPE.SET, itemType,
                                                 value.ToString(CultureInfo.InvariantCulture),
                                                 String.Empty);
              packet.Commands.Add(command);

              value = 0x100;
              unit = 1;
              itemType = Command.ITEM_TYPE.CONTROL_ITEM;
              key = 27;
              command = CommonDecl.CreateCommand(device, index, key, null, null,
                                                 unit, Command.COMMAND_TYPE.SET, itemType,
                                                 value.ToString(CultureInfo.InvariantCulture),
                                                 String.Empty);
              packet.Commands.Add(command);
            }

            packet.State = Packet.PACKET_STATE.BUSY;

            result = ProcessPacket(packet, result);

            #endregion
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

    /// <summary>
    /// Returns null only if construction throws. SetTraceItemsOnOff checks for that before using
    /// the packet.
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
          StartTime = 0.0f,
          Commands = new List<Command>(),
          PreConditions = new List<CommonDecl.Condition>(),
          PostConditions = new List<CommonDecl.Condition>(),
          State = Packet.PACKET_STATE.UNKNOWN,
          Type = type
        };
        packet.ID = Guid.NewGuid();
      }
      catch (Exception ex)
      {
        Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
      }
      return packet;
    }

    /// <summary>
    /// Appends three commands in this order. Item 8008 uses unit 5120, an empty value and "1" as
    /// the last argument. Items 8003 and 8004 use unit 1 and both carry value. All three share the
    /// given command and item types.
    /// </summary>
    private static void SetTraceItems(Packet packet, int device, int index, Command.COMMAND_TYPE type,
                                      Command.ITEM_TYPE itemType, string value)
    {
      try
      {
        int unit = 5120;
        int key = 8008;
        packet.Commands.Add(CommonDecl.CreateCommand(device, index, key, null, null,
                                                     unit, type, itemType,
                                                     string.Empty, "1"));

        unit = 1;
        key = 8003;
        packet.Commands.Add(CommonDecl.CreateCommand(device, index, key, null, null,
                                                     unit, type, itemType,
                                                     value, string.Empty));

        key = 8004;
        packet.Commands.Add(CommonDecl.CreateCommand(device, index, key, null, null,
                                                     unit, type, itemType,
                                                     value, string.Empty));
      }
      catch (Exception ex)
      {
        Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
      }
    }

    /// <summary>
    /// Returns -2 when the device property cannot be read, which SetTraceItemsOnOff treats as "do
    /// not send". When the read succeeds but the text does not parse, int.TryParse leaves index at
    /// 0.
    /// </summary>
    private int GetIndex(int device)
    {
      var index = -2;
      try
      {
        if (mMainThread != null)
        {
          string propertyName = "Index";
          object resultValue;
          if (mMainThread.GetDevicePropertyValue(device, propertyName, out resultValue) == ReturnState.Ok)
          {
            int.TryParse(resultValue.ToString(), out index);
          }
        }
      }
      catch (Exception ex)
      {
        Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
      }
      return index;
    }

    /// <summary>
    /// Matches keys by their invariant string form. Because keys are only ever added as int device
    /// IDs, this amounts to matching the ID. Add is reached only when no match was found, so
    /// Hashtable never sees a duplicate key.
    /// </summary>
    private bool IsTraceOn(int deviceID, bool addItem)
    {
      var result = false;
      try
      {
        if (mHashtable != null)
        {
          if (mHashtable.Cast<DictionaryEntry>().Any(entry => entry.Key.ToString() ==
                                                     deviceID.ToString(CultureInfo.InvariantCulture)))
          {
            result = true;
          }

          // The non-short-circuit & gives the same result here as && because both operands are
          // plain bools.
          if (!result & addItem)
          {
            mHashtable.Add(deviceID, true);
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
    /// Raised by MainThread, possibly on another thread. It takes only the list lock, so it can
    /// signal a sender that is waiting while holding mLockObject.
    /// </summary>
    private void OnPacketCompleted(object sender, Packet packet)
    {
      try
      {
        if (packet != null)
        {
          ReportPacketHandlerCompleted(packet);
        }
      }
      catch (Exception ex)
      {
        Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
      }
    }

    /// <summary>
    /// Sends the three trace commands with onOff as their value. The packet carries the device's
    /// index, while the commands themselves are built with index -1.
    /// </summary>
    private ReturnState SetTraceItemsOnOff(int device, int onOff)
    {
      Debug.GetInstance().Log(1, "start");
      var result = ReturnState.InvalidAction;
      try
      {
        lock (mLockObject)
        {
          if (mMainThread != null)
          {
            int index = GetIndex(device);
            // Any index from GetIndex other than the -2 failure value allows the send, including 0
            // from a failed parse.
            if (index > -2)
            {
              var packet = CreatePacket(device, index, Packet.PACKET_TYPE.UNKNOWN);
              if (packet != null)
              {
                SetTraceItems(packet, device, -1, Command.COMMAND_TYPE.SET,
                              Command.ITEM_TYPE.UNKNOWN_ITEM,
                              onOff.ToString(CultureInfo.InvariantCulture));

                packet.State = Packet.PACKET_STATE.BUSY;

                result = ProcessPacket(packet, result);
              }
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

    /// <summary>
    /// Returns null if creation throws, leaving nothing registered for that ID.
    /// </summary>
    private PacketHandler CreateReportPacketHandler(Guid id)
    {
      PacketHandler packetHandler = null;
      try
      {
        lock (lockPacketArrayHandler)
        {
          if (mPacketHandlerArray == null)
          {
            mPacketHandlerArray = new ArrayList();
            ArrayList.Synchronized(mPacketHandlerArray);
          }
          var handler = new PacketHandler(id);
          mPacketHandlerArray.Add(handler);
          packetHandler = handler;
        }
      }
      catch (Exception ex)
      {
        Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
      }
      return packetHandler;
    }

    /// <summary>
    /// The handler is registered before the packet is queued. If the order were reversed, a packet
    /// finishing quickly could report before any handler existed, and the caller would wait out the
    /// full timeout. The result passed in is returned unchanged unless the handler ends in
    /// COMPLETED.
    /// </summary>
    private ReturnState ProcessPacket(Packet packet, ReturnState result)
    {
      try
      {
        var packetHandler = CreateReportPacketHandler(packet.ID);

        #region Process

        CommonDecl.AddPacketToMainArray(mMainThread, packet);
        Debug.GetInstance().Log(1, "packetHandler.ID=" + packetHandler.ID + ", packet.ID=" + packet.ID);
        // A timeout is only logged. The state check below still decides the result, so a timed-out
        // packet returns the caller's default.
        if (!packetHandler.PacketReplyHandler.WaitOne(Utilities.GetPacketReplyTimeout(packet.Type)))
        {
          Debug.GetInstance().LogError(1, "Timed out waiting for Packet Reply");
        }
        if (packetHandler.PacketcState == Packet.PACKET_STATE.COMPLETED)
        {
          result = ReturnState.Ok;
        }
        // Runs whether or not the reply arrived, so handlers do not pile up in the list.
        RemovePacketHandlerCompleted(packetHandler.ID);
        #endregion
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
          if (mPacketHandlerArray != null)
          {
            // Setting every event releases all threads blocked in ProcessPacket. Their later
            // removal calls find a null list and do nothing.
            foreach (var handler in mPacketHandlerArray)
            {
              var packetHandler = (PacketHandler)handler;
              packetHandler.PacketReplyHandler.Set();
            }
            mPacketHandlerArray.Clear();
            mPacketHandlerArray = null;
          }
        }
      }
      catch (Exception ex)
      {
        Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
      }
    }

    private void ReportPacketHandlerCompleted(Packet packet)
    {
      try
      {
        lock (lockPacketArrayHandler)
        {
          if (mPacketHandlerArray != null)
          {
            foreach (var handler in mPacketHandlerArray)
            {
              var packetHandler = (PacketHandler)handler;
              if (packetHandler.ID != packet.ID) continue;
              Debug.GetInstance().Log(5,
                                      "packetHandler.ID=" + packetHandler.ID +
                                      ", packet.ID=" + packet.ID);
              // The state is written before Set so that the woken thread reads the final state in
              // its check for COMPLETED.
              packetHandler.PacketcState = packet.State;
              packetHandler.PacketReplyHandler.Set();
              // Guids from NewGuid make at most one handler match, so the search stops at the
              // first one.
              break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        Debug.GetInstance().LogErrorFormat(1, "{0}", ex);
      }
    }

    private void RemovePacketHandlerCompleted(Guid id)
    {
      try
      {
        lock (lockPacketArrayHandler)
        {
          if (mPacketHandlerArray != null)
          {
            for (int i = 0; i < mPacketHandlerArray.Count; i++)
            {
              var packetHandler = (PacketHandler)mPacketHandlerArray[i];
              if (packetHandler.ID != id) continue;
              // The loop breaks right after RemoveAt, so the shift of later indexes never affects
              // the iteration.
              mPacketHandlerArray.RemoveAt(i);
              break;
            }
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
