/*
 * Switches an MCS reference device on or off by building command packets, queuing them on the
 * shared MainThread and blocking until that thread reports completion or the reply timeout passes.
 * MCSOnOff maps its argument to a GO or STOP action, and the packet carries three trace-item
 * commands, the control command and a post-condition expecting item 11394 to read 1 or 0.
 * InitializeModule turns the trace items on for each index whose status item is non-zero. Replies
 * are matched to waiting callers through a GUID-keyed list of PacketHandlers that the
 * PacketCompletedReporter event signals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Utility;

namespace Velvivel.IC.Control.ReferenceDevices
{
	internal class MCS : IDisposable
	{
		/// <summary>
		/// InitializeModule's loop includes this bound, so indices 0, 1 and 2 are probed.
		/// </summary>
		private const int IndexCount = 2;

		private readonly MainThread mMainThread;
		/// <summary>
		/// Held by each packet-sending method for the full send-and-wait, so one packet from these
		/// methods is outstanding per instance at a time.
		/// </summary>
		private readonly object mLockObject = new object();
		/// <summary>
		/// Separate from mLockObject so the completion event can update the handler list while a
		/// sender holds mLockObject and waits.
		/// </summary>
		private readonly object lockPacketArrayHandler = new object();
		/// <summary>
		/// Pending PacketHandlers, one per queued packet; built lazily and set to null on Dispose.
		/// </summary>
		private ArrayList mPacketHandlerArray;

		#region Constructor

		internal MCS(MainThread mainThread)
		{
			try
			{
				// A null mainThread makes the subscription throw; the exception is logged, and
				// mMainThread remains null, which the later null checks turn into InvalidAction or
				// no action.
				this.mMainThread = mainThread;
				this.mMainThread.PacketCompletedReporter += this.OnPacketCompleted;
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
		}

		#endregion

		#region IDisposable

		public void Dispose()
		{
			try
			{
				// Releasing before unsubscribing wakes any thread still waiting for a reply rather
				// than leaving it to time out.
				this.ReleasePacketHandlerArray();
				if (this.mMainThread != null)
				{
					this.mMainThread.PacketCompletedReporter -= this.OnPacketCompleted;
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
		}

		#endregion

		#region Public Interface

		/// <summary>
		/// Adds three SET commands with identical settings except the item id; an exception part
		/// way leaves the earlier commands in the packet.
		/// </summary>
		internal static void SetTraceItems(Packet packet, int device, int index, int setType, Command.COMMAND_TYPE type, Command.ITEM_TYPE itemType, string value)
		{
			try
			{
				const int itemId = 11394;
				packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId, null, null, setType, type, itemType, value, ""));

				const int itemIdUs = 11396;
				packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemIdUs, null, null, setType, type, itemType, value, ""));

				const int itemIdThcd = 11374;
				packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemIdThcd, null, null, setType, type, itemType, value, ""));
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
		}

		internal void InitializeModule(int device)
		{
			try
			{
				if (this.mMainThread != null)
				{
					lock (this.mLockObject)
					{
						// Reads item 11370 under 2816 for each index; only an Ok read whose value
						// parses as a non-zero integer turns the trace items on for that index.
						for (int i = 0; i <= IndexCount; i++)
						{
							object itemValue, originValue;
							if (this.mMainThread.GetItem(device, i, 11370, 2816, null, null, out itemValue, out originValue) == ReturnState.Ok)
							{
								if (itemValue != null)
								{
									int value;
									if (int.TryParse(itemValue.ToString(), out value))
									{
										if (value != 0)
										{
											// Re-enters mLockObject through SetTraceItemsOnOff,
											// which works because Monitor locks are reentrant; the
											// outcome is only logged.
											this.SetTraceItemsOnOff(device, i, 1);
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
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
		}

		/// <summary>
		/// Any onOff other than Off is treated as on. Returns Ok only when the packet is reported
		/// COMPLETED, otherwise InvalidAction.
		/// </summary>
		internal ReturnState MCSOnOff(int device, int index, OnOff onOff)
		{
			Debug.GetInstance().Log(1, "start");
			var result = ReturnState.InvalidAction;
			try
			{
				lock (this.mLockObject)
				{
					if (this.mMainThread != null)
					{

						COMMONid.ACTION_TYPE actionType;
						Packet.PACKET_TYPE type;
						if (onOff != OnOff.Off)
						{
							actionType = COMMONid.ACTION_TYPE.GO;
							type = Packet.PACKET_TYPE.MCS_ON;
						}
						else
						{
							actionType = COMMONid.ACTION_TYPE.STOP;
							type = Packet.PACKET_TYPE.MCS_OFF;
						}

						var packet = CreatePacket(device, index, type, actionType);
						if (packet != null)
						{
							packet.State = Packet.PACKET_STATE.BUSY;
							result = ProcessPacket(packet, result);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
			Debug.GetInstance().LogFormat(1, "end [Result = {0}]", new object[] { result });
			return result;
		}

		#endregion

		#region Local functions

		/// <summary>
		/// For example, Off gives STOP and MCS_OFF: the three trace commands with value 1792, then
		/// item 11384 set to (int)STOP with setType 1, and a condition expecting item 11394 to
		/// equal "0" within timeout 10; GO expects "1".
		/// </summary>
		private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type, COMMONid.ACTION_TYPE actionType)
		{
			Packet packetPack = null;
			try
			{
				packetPack = new Packet
				{
					ID = Guid.Empty,
					DeviceID = device,
					Index = index,
					StartTime = 0,
					Commands = new List<Command>(),
					PreConditions = new List<CommonDecl.Condition>(),
					PostConditions = new List<CommonDecl.Condition>(),
					State = Packet.PACKET_STATE.UNKNOWN,
					Type = type
				};
				// The new GUID is the key that OnPacketCompleted uses to reach this packet's
				// handler.
				packetPack.ID = Guid.NewGuid();

				const int setType = 1;
				const Command.ITEM_TYPE itemType = Command.ITEM_TYPE.TRACE_ITEM;
				const int traceItemValue = 1792;
				SetTraceItems(packetPack, device, index, setType, Command.COMMAND_TYPE.SET, itemType, traceItemValue.ToString(CultureInfo.InvariantCulture));

				const int itemId = 11384;
				const int cmdSetType = 1;
				const Command.ITEM_TYPE cmdItemType = Command.ITEM_TYPE.CONTROL_ITEM;
				var cmdValue = (int)actionType;
				var mainCommand = CommonDecl.CreateCommand(device, index, itemId, null, null, cmdSetType, Command.COMMAND_TYPE.SET, cmdItemType, cmdValue.ToString(CultureInfo.InvariantCulture), "");

				int conditionValue = 1;
				if (actionType == COMMONid.ACTION_TYPE.STOP)
				{
					conditionValue = 0;
				}

				var condition = new CommonDecl.Condition
				{
					Index = index,
					ItemID = 11394,
					ServiceID = 8,
					DesiredValue = conditionValue.ToString(CultureInfo.InvariantCulture),
					CompareOperator = CommonDecl.CompareOperator.Equal,
					TimeOut = 10,
					ValueType = CommonDecl.Valuetype.Integer
				};
				// One condition object is shared by the control command and the packet's
				// post-conditions.
				mainCommand.PostConditions = new List<CommonDecl.Condition>() { condition };

				packetPack.Commands.Add(mainCommand);
				packetPack.PostConditions.Add(condition);
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
			return packetPack;
		}

		/// <summary>
		/// Returns a packet with a new GUID and empty command and condition lists for the caller to
		/// fill.
		/// </summary>
		private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type)
		{
			Packet packetPack = null;
			try
			{
				packetPack = new Packet
				{
					ID = Guid.Empty,
					DeviceID = device,
					Index = index,
					StartTime = 0,
					Commands = new List<Command>(),
					PreConditions = new List<CommonDecl.Condition>(),
					PostConditions = new List<CommonDecl.Condition>(),
					State = Packet.PACKET_STATE.UNKNOWN,
					Type = type
				};
				packetPack.ID = Guid.NewGuid();
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
			return packetPack;
		}

		/// <summary>
		/// Receives completions for all packets the MainThread reports; only those whose ID is in
		/// this instance's list have any effect.
		/// </summary>
		private void OnPacketCompleted(object sender, Packet packet)
		{
			try
			{
				if (packet != null)
				{
					this.ReportPacketHandlerCompleteted(packet);
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
		}

		/// <summary>
		/// Writes onOff as invariant text to the three trace items in an UNKNOWN-type packet and
		/// waits for it; the result is logged, not returned.
		/// </summary>
		private void SetTraceItemsOnOff(int device, int index, int onOff)
		{
			Debug.GetInstance().Log(1, "start");
			var result = ReturnState.InvalidAction;
			try
			{
				lock (this.mLockObject)
				{
					if (this.mMainThread != null)
					{
						var packet = CreatePacket(device, index, Packet.PACKET_TYPE.UNKNOWN);
						if (packet != null)
						{
							const int setType = 1;
							const Command.ITEM_TYPE itemType = Command.ITEM_TYPE.UNKNOWN_ITEM;
							SetTraceItems(packet, device, index, setType, Command.COMMAND_TYPE.SET, itemType, onOff.ToString(CultureInfo.InvariantCulture));
							packet.State = Packet.PACKET_STATE.BUSY;
							result = ProcessPacket(packet, result);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
			Debug.GetInstance().LogFormat(1, "end [Result = {0}]", new object[] { result });
		}

		private PacketHandler CreateReportPacketHandler(Guid id)
		{
			PacketHandler packetHandler = null;
			try
			{
				lock (this.lockPacketArrayHandler)
				{
					if (this.mPacketHandlerArray == null)
					{
						this.mPacketHandlerArray = new ArrayList();
						ArrayList.Synchronized(this.mPacketHandlerArray);
					}

					var item = new PacketHandler(id);
					this.mPacketHandlerArray.Add(item);
					packetHandler = item;
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
			return packetHandler;
		}

		/// <summary>
		/// Returns Ok if the handler ends up COMPLETED, else the incoming result; exceptions, such
		/// as a null handler, are logged and keep result unchanged.
		/// </summary>
		private ReturnState ProcessPacket(Packet packet, ReturnState result)
		{
			try
			{
				// Registering before queuing ensures a completion reported at once is not missed.
				PacketHandler packetHandler = this.CreateReportPacketHandler(packet.ID);

				CommonDecl.AddPacketToMainArray(this.mMainThread, packet);

				// A timeout only logs; the state test below still decides the result.
				if (!packetHandler.PacketReplyHandler.WaitOne(Utilities.GetPacketReplyTimeout(packet.Type)))
				{
					Debug.GetInstance().LogError(1, "Timed out waiting for Packet Reply");
				}

				if (packetHandler.PacketcState == Packet.PACKET_STATE.COMPLETED)
				{
					result = ReturnState.Ok;
				}
				// Drops this packet's handler so the list holds only outstanding packets.
				this.RemovePacketHandlerCompleteted(packetHandler.ID);
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
			return result;
		}

		/// <summary>
		/// Sets every pending wait handle so blocked callers return, then discards the list.
		/// </summary>
		private void ReleasePacketHandlerArray()
		{
			try
			{
				lock (this.lockPacketArrayHandler)
				{
					if (this.mPacketHandlerArray == null)
					{
						return;
					}
					foreach (PacketHandler item in this.mPacketHandlerArray)
					{
						item.PacketReplyHandler.Set();
					}
					this.mPacketHandlerArray.Clear();
					this.mPacketHandlerArray = null;
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
		}

		/// <summary>
		/// The state is stored before Set so the woken caller sees it; the loop stops at the first
		/// matching ID.
		/// </summary>
		private void ReportPacketHandlerCompleteted(Packet packet)
		{
			try
			{
				lock (this.lockPacketArrayHandler)
				{
					if (this.mPacketHandlerArray == null)
					{
						return;
					}
					foreach (PacketHandler item in this.mPacketHandlerArray)
					{
						if (item.ID != packet.ID)
						{
							continue;
						}
						item.PacketcState = packet.State;
						item.PacketReplyHandler.Set();
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
		}

		/// <summary>
		/// Deletes the first handler whose ID matches; nothing happens if the list is null or the
		/// ID is absent.
		/// </summary>
		private void RemovePacketHandlerCompleteted(Guid id)
		{
			try
			{
				lock (this.lockPacketArrayHandler)
				{
					if (this.mPacketHandlerArray == null)
					{
						return;
					}
					int i = 0;
					while (i < this.mPacketHandlerArray.Count)
					{
						var item = (PacketHandler)this.mPacketHandlerArray[i];
						if (item.ID != id)
						{
							++i;
							continue;
						}
						this.mPacketHandlerArray.RemoveAt(i);
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
		}

		#endregion
	}
}
