/*
 * Drives an injector reference device by building command packets, queuing them on the shared
 * MainThread and blocking until that thread reports the packet done or a timeout expires.
 * InjectorFill and InjectorInject each send a packet that sets three trace items, sets the
 * position control item and waits on a post-condition that echoes the position. InitializeModule
 * turns the trace items on for each index whose status item reads non-zero. Each sent packet gets
 * a PacketHandler, keyed by the packet's GUID, in a list; the PacketCompletedReporter event finds
 * that handler, stores the final state and signals it, which wakes the waiting caller.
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
	internal class Injector : IDisposable
	{
		/// <summary>
		/// Highest index probed by InitializeModule; the loop is inclusive, so 3 covers indices 0,
		/// 1, 2 and 3.
		/// </summary>
		private const int IndexCount = 3;

		private readonly MainThread mMainThread;
		/// <summary>
		/// Serializes the operations that send packets, so each instance sends one packet at a time
		/// from these methods; the lock stays held while the caller waits for the reply.
		/// </summary>
		private readonly object mLockObject = new object();
		/// <summary>
		/// Guards only the handler list and is kept apart from mLockObject, so the completion event
		/// can reach the list while a caller holds mLockObject and waits.
		/// </summary>
		private readonly object lockPacketArrayHandler = new object();
		/// <summary>
		/// One PacketHandler per packet awaiting a reply; created on first use and set to null by
		/// Dispose.
		/// </summary>
		private ArrayList mPacketHandlerArray;

		#region Constructor

		internal Injector(MainThread mainThread)
		{
			try
			{
				// If mainThread is null, the subscription below throws and is logged, leaving
				// mMainThread null so later operations return InvalidAction or do nothing.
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
				// Signals pending handlers first, so a thread blocked in ProcessPacket wakes
				// instead of waiting out its timeout, then detaches from the completion event.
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
		/// Appends three SET commands that differ only in item id and carry the same setType, item
		/// type and value; if creating one throws, the commands already added stay in the packet.
		/// </summary>
		internal static void SetTraceItems(Packet packet, int device, int index, int setType, Command.COMMAND_TYPE type, Command.ITEM_TYPE itemType, string value)
		{
			try
			{
				const int itemId = 11198;
				packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemId, null, null, setType, type, itemType, value, ""));

				const int itemIdUs = 11199;
				packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemIdUs, null, null, setType, type, itemType, value, ""));

				const int itemIdBno = 11200;
				packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemIdBno, null, null, setType, type, itemType, value, ""));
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
						// For each index, reads item 11179 under 2816 and turns trace items on
						// when the value parses to a non-zero integer; a failed read or a null,
						// unparsable or zero value leaves that index untouched.
						for (int i = 0; i <= IndexCount; i++)
						{
							object itemValue, originValue;
							if (this.mMainThread.GetItem(device, i, 11179, 2816, null, null, out itemValue, out originValue) == ReturnState.Ok)
							{
								if (itemValue != null)
								{
									int value;
									if (int.TryParse(itemValue.ToString(), out value))
									{
										if (value != 0)
										{
											// SetTraceItemsOnOff takes mLockObject again; Monitor
											// locks are reentrant, so the nested acquisition on
											// this thread does not block. Its result is only
											// logged.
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
		/// Returns Ok only when the completion report marks the packet COMPLETED; a null
		/// MainThread, a failed packet build, a timeout or any other final state leaves
		/// InvalidAction.
		/// </summary>
		internal ReturnState InjectorFill(int device, int index)
		{
			Debug.GetInstance().Log(1, "start");
			var result = ReturnState.InvalidAction;
			try
			{
				lock (this.mLockObject)
				{
					if (this.mMainThread != null)
					{
						var packet = CreatePacket(device, index, Packet.PACKET_TYPE.INJ_FILL, ICid.IC_INJECTOR_CONTROL_POSITION.FILL);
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

		internal ReturnState InjectorInject(int device, int index)
		{
			Debug.GetInstance().Log(1, "start");
			var result = ReturnState.InvalidAction;
			try
			{
				lock (this.mLockObject)
				{
					if (this.mMainThread != null)
					{
						var packet = CreatePacket(device, index, Packet.PACKET_TYPE.INJ_INJECT, ICid.IC_INJECTOR_CONTROL_POSITION.INJECT);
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
		/// Puts three trace commands with value 1792 first, then the control command on item 11193.
		/// For example, FILL sends (int)FILL as invariant text, and the condition then expects item
		/// 11199 to equal that same text within timeout 10.
		/// </summary>
		private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type, ICid.IC_INJECTOR_CONTROL_POSITION position)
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
				// The fresh GUID is what ties the completion report back to this caller's handler.
				packetPack.ID = Guid.NewGuid();

				const int setType = 1;
				const Command.ITEM_TYPE itemType = Command.ITEM_TYPE.TRACE_ITEM;
				const int traceItemValue = 1792;
				SetTraceItems(packetPack, device, index, setType, Command.COMMAND_TYPE.SET, itemType, traceItemValue.ToString(CultureInfo.InvariantCulture));

				const int itemId = 11193;
				const int cmdSetType = 5380;
				const Command.ITEM_TYPE cmdItemType = Command.ITEM_TYPE.CONTROL_ITEM;
				var cmdValue = (int)position;
				var mainCommand = CommonDecl.CreateCommand(device, index, itemId, null, null, cmdSetType, Command.COMMAND_TYPE.SET, cmdItemType, cmdValue.ToString(CultureInfo.InvariantCulture), "");

				var condition = new CommonDecl.Condition
				{
					Index = index,
					ItemID = 11199,
					ServiceID = 8,
					DesiredValue = ((int)position).ToString(CultureInfo.InvariantCulture),
					CompareOperator = CommonDecl.CompareOperator.Equal,
					TimeOut = 10,
					ValueType = CommonDecl.Valuetype.Integer
				};
				// The same condition instance is attached to the control command and to the
				// packet, so a change to it affects both.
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
		/// Builds an empty packet with a new GUID and no commands or conditions; the caller adds
		/// its own commands.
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
		/// Runs for each packet the MainThread reports as completed, including packets from other
		/// senders; ReportPacketHandlerCompleteted ignores any whose ID has no handler here.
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
		/// Sends an UNKNOWN-type packet that writes onOff, as invariant text, to the three trace
		/// items; InitializeModule passes 1.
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
		/// Returns Ok when the packet completes, otherwise the result passed in; any exception,
		/// including one caused by a null handler from CreateReportPacketHandler, is logged and
		/// leaves result unchanged.
		/// </summary>
		private ReturnState ProcessPacket(Packet packet, ReturnState result)
		{
			try
			{
				// The handler is registered before the packet is queued, so a completion that
				// arrives at once still finds it.
				PacketHandler packetHandler = this.CreateReportPacketHandler(packet.ID);

				CommonDecl.AddPacketToMainArray(this.mMainThread, packet);

				// On timeout the wait just ends, and the state check below decides the result.
				if (!packetHandler.PacketReplyHandler.WaitOne(Utilities.GetPacketReplyTimeout(packet.Type)))
				{
					Debug.GetInstance().LogError(1, "Timed out waiting for Packet Reply");
				}

				if (packetHandler.PacketcState == Packet.PACKET_STATE.COMPLETED)
				{
					result = ReturnState.Ok;
				}
				// Removing the handler by ID keeps finished packets from piling up in the list.
				this.RemovePacketHandlerCompleteted(packetHandler.ID);
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(1, "{0}", new object[] { ex });
			}
			return result;
		}

		/// <summary>
		/// Wakes every waiting caller and drops the list; a later CreateReportPacketHandler call
		/// starts a new one.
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
		/// Copies the packet's final state into the matching handler before setting its wait
		/// handle, so the woken caller reads the reported state; only the first handler with that
		/// ID is updated.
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
		/// Removes only the first handler with this ID; an unknown ID or a null list changes
		/// nothing.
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
