/*
 * Drives a peristaltic MSM module through MainThread. Rate and direction are read and written
 * directly with GetItem and SetItem. Switching the pump on or off, or enabling trace items, builds
 * a Packet of commands, queues it on MainThread and blocks until MainThread reports that packet's
 * completion or a timeout passes. Completions arrive through the PacketCompletedReporter event and
 * are matched by packet ID against a list of PacketHandler entries whose wait handles the sending
 * thread blocks on. mLockObject serialises device calls, while a separate lock guards the handler
 * list so completions can be recorded while a device call is blocked holding mLockObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Globalization;
using Velvivel.IC.Control.Common;
using Velvivel.IC.Control.Communication;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.Control.Utility;
using static Velvivel.IC.Control.Communication.Constants;

namespace Velvivel.IC.Control.ReferenceDevices
{
	/// <summary>
	//--------------------------------
    // 9.3.3.7  Peristaltic MSM Module
    //--------------------------------
	/// </summary>
	internal class PeristalticMSM : IDisposable
	{
		/// <summary>
		/// Upper bound of the index loop in InitializeModule; the loop uses &lt;=, so indices 0
		/// through 3 are visited, four in all.
		/// </summary>
		private const int IndexCount		= 3;
		private readonly		MainThread	mMainThread;
		/// <summary>
		/// Held for the whole of each device call, including the wait inside ProcessPacket, so only
		/// one get, set or packet exchange runs at a time.
		/// </summary>
		private readonly		object		mLockObject				= new object();
		/// <summary>
		/// Guards mPacketHandlerArray; it is separate from mLockObject because OnPacketCompleted
		/// must reach the list while a sender holds mLockObject and waits.
		/// </summary>
		private readonly		object		lockPacketArrayHandler	= new object();
		/// <summary>
		/// Created lazily by CreateReportPacketHandler and set back to null by
		/// ReleasePacketHandlerArray; every reader checks for null under lockPacketArrayHandler.
		/// </summary>
		private ArrayList mPacketHandlerArray;

		/*-------------------------------------------------------------------------------------------*/
		/** Constructor / Destructor Implementation
		 */
		internal PeristalticMSM(MainThread mainThread)
		{
			try
			{
				// Assigned before subscribing, so a null mainThread leaves mMainThread null; the
				// subscription then throws and is logged, and every later call returns
				// InvalidAction through its null check.
				mMainThread = mainThread;
				mMainThread.PacketCompletedReporter += this.OnPacketCompleted;
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat((int)TdmCommonId.LogLevels.LogLevelError, "{0}", ex);
			}
		}

		public void Dispose()
		{
			try
			{
				// Wakes any thread still blocked in ProcessPacket before the event is detached, so
				// Dispose does not leave a sender waiting out its full timeout.
				this.ReleasePacketHandlerArray();
				if (mMainThread != null)
				{
					mMainThread.PacketCompletedReporter -= this.OnPacketCompleted;
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}
		}

		/*-------------------------------------------------------------------------------------------*/
		/** Modlue Control Implementation
		 */
		internal void InitializeModule(int device)
		{
			try
			{
				if (mMainThread != null)
				{
					lock (mLockObject)
					{
						// For each index, reads item 11205 and, when it parses to a non-zero
						// integer, sends a packet that writes 1 to the three trace items;
						// unreadable or zero values skip that index.
						for (int index = 0; index <= PeristalticMSM.IndexCount; ++index)
						{
							object val;
							object dhcpFlag;
							if (mMainThread.GetItem(device,
									index,
									11205,
									2816,
									null,
									null,
									out val,
									out dhcpFlag) == ReturnState.Ok)
							{
								if (val != null)
								{
									int digitalIO;
									if (int.TryParse(val.ToString(), out digitalIO))
									{
										if (0 != digitalIO)
										{
											// SetTraceItemsOnOff locks mLockObject again; this
											// works because Monitor locks are reentrant on the
											// same thread.
											this.SetTraceItemsOnOff(device, index, 1);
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
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}
		}

		/*-------------------------------------------------------------------------------------------*/
		/** Peristaltic MSM - PeristalticMSMGetRate
		 */
		internal ReturnState PeristalticMSMGetRate(int device, int index, out int rate, out Direction direction)
		{
			Debug.GetInstance().Log((int)TdmCommonId.LogLevels.LogLevelError,
					"start");
			ReturnState result = ReturnState.InvalidAction;

			// The out values are set first so callers get rate 0 and BACKWARD when reads fail or
			// an exception is caught.
			rate = 0;
			direction = Direction.BACKWARD;

			try
			{
				lock (mLockObject)
				{
					if (mMainThread != null)
					{
						// (1) [strRate] Get Rate.
						int itemID = 11231;
						object outval;
						object dhcpFlag;
						// A failed or unparsable rate read leaves rate at 0 but does not by itself
						// make the call fail.
						if (mMainThread.GetItem(device, index, itemID, 2816,
							null, null, out outval, out dhcpFlag) == ReturnState.Ok)
						{
							// [strRate] Set.
							if (outval != null)
							{
								int outInt;
								if (int.TryParse(outval.ToString(), out outInt))
								{
									rate = outInt;
								}
							}
						}

						// (2) [Direction] Get
						itemID = 11230;
						if (mMainThread.GetItem(device, index, itemID, 2816,
							null, null, out outval,  out dhcpFlag) == ReturnState.Ok)
						{
							if (outval != null)
							{
								int outInt;
								// Only a parsable direction value sets result to Ok; 1 maps to
								// FORWARD and any other integer stays BACKWARD.
								if (int.TryParse(outval.ToString(), out outInt))
								{
									// Set Data.
									if (1 == outInt)
									{
										direction = Direction.FORWARD;
									}

									result = ReturnState.Ok;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}

			Debug.GetInstance().LogFormat((int)TdmCommonId.LogLevels.LogLevelError,
				"end [Result = {0}]",
				result);
			return result;
		}

		/*-------------------------------------------------------------------------------------------*/
		/** Peristaltic MSM - PeristalticMSMOnOff
		 */
		internal ReturnState PeristalticMSMOnOff(int device, int index, OnOff onOff)
		{
			Debug.GetInstance().Log((int)TdmCommonId.LogLevels.LogLevelError,
					"start");

			ReturnState result = ReturnState.InvalidAction;

			try
			{
				lock (mLockObject)
				{
					if (mMainThread != null)
					{
						// Create Packet.
						COMMONid.ACTION_TYPE actionType = COMMONid.ACTION_TYPE.GO;
						Packet.PACKET_TYPE type = Packet.PACKET_TYPE.PER_MSM_ON;
						// Off selects STOP with PER_MSM_OFF; every other OnOff value selects GO
						// with PER_MSM_ON.
						if (OnOff.Off == onOff)
						{
							actionType = COMMONid.ACTION_TYPE.STOP;
							type = Packet.PACKET_TYPE.PER_MSM_OFF;
						}

						Packet packet = CreatePacket(device, index, type, actionType);

						if (null != packet)
						{
							// Status chnage.
							packet.State = Packet.PACKET_STATE.BUSY;

							// result is still InvalidAction here, and ProcessPacket returns it
							// unchanged unless the packet completes.
							result = ProcessPacket(packet, result);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}

			Debug.GetInstance().LogFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"end [Result = {0}]",
					result);
			return result;
		}

		/*-------------------------------------------------------------------------------------------*/
		/** Peristaltic MSM - PeristalticMSMSetRate
		 */
		internal ReturnState PeristalticMSMSetRate(int device, int index, int rate, Direction direction)
		{
			Debug.GetInstance().Log((int)TdmCommonId.LogLevels.LogLevelError,
					"start");
			ReturnState result = ReturnState.InvalidAction;

			try
			{
				lock (mLockObject)
				{
					if (mMainThread != null)
					{
						// wSet Rate.
						int itemID = 11227;
						// Direction is written only after the rate write returns Ok; when the rate
						// write fails, result stays InvalidAction and direction is left untouched.
						if (mMainThread.SetItem(device, index, itemID,
							COMMONid.SET_TYPE.SET_SELECT,
							rate.ToString(CultureInfo.InvariantCulture),
							ItemValueType.String) == ReturnState.Ok)
						{
							// [Direction] Set
							itemID = 11226;
							int outInt = (int)direction;
							// The direction enum is sent as its integer value;
							// PeristalticMSMGetRate treats a read-back value of 1 as FORWARD.
							result = mMainThread.SetItem(device, index, itemID,
								COMMONid.SET_TYPE.SET_SELECT,
								outInt.ToString(CultureInfo.InvariantCulture),
								ItemValueType.String);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}

			Debug.GetInstance().LogFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"end [Result = {0}]",
					result);
			return result;
		}

		/*-------------------------------------------------------------------------------------------*/
		/** Internal Process Implementation
		 */
		/// <summary>
		/// Packet生成(PeristalticMSMOnOff専用)
		/// </summary>
		private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type, COMMONid.ACTION_TYPE actionType)
		{
			Packet packet = null;

			try
			{
				packet = new Packet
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
				// The ID is what ReportPacketHandlerCompleteted matches on, so each packet gets a
				// fresh GUID.
				packet.ID = Guid.NewGuid();

				int setType     = 1;
				Command.ITEM_TYPE  itemType = Command.ITEM_TYPE.TRACE_ITEM;
				// Sent as the decimal string "1792" to items 11229, 11230 and 11231 as trace items
				// before the action command.
				int itemvalue   = 0x700;
				PeristalticMSM.SetTraceItems(packet,
										device,
										index,
										setType,
										Command.COMMAND_TYPE.SET,
										itemType,
										itemvalue.ToString(CultureInfo.InvariantCulture));

				// (2) Execute Action.
				itemType = Command.ITEM_TYPE.CONTROL_ITEM;
				// The action enum's integer value goes to control item 11219.
				itemvalue = (int)actionType;
				Command action = CommonDecl.CreateCommand(device,
								index,
								11219,
								null,
								null,
								setType,
								Command.COMMAND_TYPE.SET,
								itemType,
								itemvalue.ToString(CultureInfo.InvariantCulture),
								"");

				// The post-condition waits for item 11229 to equal 1 after GO and 0 after STOP,
				// with a timeout of 10.
				int watchValue = 1;
				if (actionType == COMMONid.ACTION_TYPE.STOP)
				{
					watchValue = 0;
				}
	    		CommonDecl.Condition compareConditionA = new CommonDecl.Condition
				{
					Index = index,
		            ItemID = 11229,
					ServiceID = 8,
					DesiredValue = (watchValue).ToString(CultureInfo.InvariantCulture),
		            CompareOperator = CommonDecl.CompareOperator.Equal,
		            TimeOut = 10,
		            ValueType = CommonDecl.Valuetype.Integer
	            };
				// The same Condition instance is attached to the action command and to the
				// packet's own post-conditions.
				action.PostConditions = new List<CommonDecl.Condition>
				{
					compareConditionA
				};

				packet.Commands.Add(action);
				packet.PostConditions.Add(compareConditionA);
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}

			// Null only if building the Packet object itself threw; a failure after that returns a
			// packet with only part of its commands.
			return packet;
		}

		/// <summary>
		/// Packet生成
		/// </summary>
		private static Packet CreatePacket(int device, int index, Packet.PACKET_TYPE type)
		{
			Packet packet = null;

			try
			{
				packet = new Packet
				{
					ID            = Guid.Empty,
					DeviceID      = device,
					Index         = index,
					StartTime     = 0,
					Commands      = new List<Command>(),
					PreConditions = new List<CommonDecl.Condition>(),
					PostConditions = new List<CommonDecl.Condition>(),
					State        = Packet.PACKET_STATE.UNKNOWN,
					Type          = type
				};
				// Unlike the other overload, no commands are added; the caller fills them in.
				packet.ID = Guid.NewGuid();
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}

			return packet;
		}


		/// <summary>
		/// SetTraceItems
		/// </summary>
		private static void SetTraceItems(Packet packet,
									int device, int index, int setType,
									Command.COMMAND_TYPE type,
									Command.ITEM_TYPE  itemType,
									string value)
		{
			try
			{
				// Adds one command for each of items 11229, 11230 and 11231 in that order, all
				// with the same set type, command type, item type and value.
				int itemID = 11229;
				packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemID,
					null, null, setType, type, itemType, value, ""));

				itemID = 11230;
				packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemID,
					null, null, setType, type, itemType, value, ""));

				itemID = 11231;
				packet.Commands.Add(CommonDecl.CreateCommand(device, index, itemID,
					null, null, setType, type, itemType, value, ""));
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}
		}

		/*-------------------------------------------------------------------------------------------*/
		/** Event Handle
		 */
		private void OnPacketCompleted(object sender, Packet packet)
		{
			try
			{
				if (null != packet)
				{
					// Packets without a registered handler are ignored by the ID match.
					this.ReportPacketHandlerCompleteted(packet);
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}
		}

		/*-------------------------------------------------------------------------------------------*/
		/** Internal Process Implementation
		 */
		private void SetTraceItemsOnOff(int device, int index, int onOff)
		{
			Debug.GetInstance().Log((int)TdmCommonId.LogLevels.LogLevelError,
						"start");
			ReturnState result = ReturnState.InvalidAction;

			try
			{
				lock (mLockObject)
				{
					if (mMainThread != null)
					{
						// Packet type UNKNOWN also chooses the reply timeout that ProcessPacket
						// passes to WaitOne.
						Packet packet = PeristalticMSM.CreatePacket(device,
														index,
														Packet.PACKET_TYPE.UNKNOWN);
						if (null != packet)
						{
							// With onOff 1 from InitializeModule, each of the three trace items
							// receives the string "1".
							PeristalticMSM.SetTraceItems(packet,
									device,
									index,
									1,
									Command.COMMAND_TYPE.SET,
									Command.ITEM_TYPE.UNKNOWN_ITEM,
									onOff.ToString(CultureInfo.InvariantCulture));

							// Status chnage.
							packet.State = Packet.PACKET_STATE.BUSY;

							result = ProcessPacket(packet, result);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}

			Debug.GetInstance().LogFormat(
						(int)TdmCommonId.LogLevels.LogLevelError,
						"end [Result = {0}]",
						result);
		}

		/*-------------------------------------------------------------------------------------------*/
		/** PacketHandler
		 */
		private PacketHandler CreateReportPacketHandler(Guid id)
		{
			PacketHandler packetHandler = null;
			try
			{
				// Creates the list on first use, so handlers can be registered again after Dispose
				// has nulled it.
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
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}

			return packetHandler;
		}

		/// <summary>
		/// Packet送信・完了待ち
		/// </summary>
		/// <param name="packet"></param>
		/// <returns></returns>
		private ReturnState ProcessPacket(Packet packet, ReturnState result)
		{
			try
			{
				// The handler is registered before the packet is queued, so a completion reported
				// immediately after queueing still finds a matching entry.
				PacketHandler handler = CreateReportPacketHandler(packet.ID);
				CommonDecl.AddPacketToMainArray(mMainThread, packet);

				// On timeout this only logs; the state check below still decides the result, so a
				// late or missing reply gives the passed-in result.
				if (!handler.PacketReplyHandler.WaitOne(
								Utilities.GetPacketReplyTimeout(packet.Type)))
				{
					Debug.GetInstance().LogError(
						(int)TdmCommonId.LogLevels.LogLevelError,
						"Timed out waiting for Packet Reply");
				}

				if (handler.PacketcState == Packet.PACKET_STATE.COMPLETED)
				{
					result = ReturnState.Ok;
				}

				// Removed on every path after the wait, so the list does not keep handlers of
				// finished packets.
				RemovePacketHandlerCompleteted(handler.ID);
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}

			return result;
		}

		private void ReleasePacketHandlerArray()
		{
			try
			{
				lock (lockPacketArrayHandler)
				{
					if (mPacketHandlerArray == null) return;

					// Setting each wait handle releases any thread blocked in ProcessPacket; their
					// handler state is not set to COMPLETED here.
					for (int id = 0; id < mPacketHandlerArray.Count; id++)
					{
						var packetHandler = (PacketHandler)mPacketHandlerArray[id];
						packetHandler.PacketReplyHandler.Set();
					}
					mPacketHandlerArray.Clear();
					mPacketHandlerArray = null;
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}
		}

		private void ReportPacketHandlerCompleteted(Packet packet)
		{
			try
			{
				lock (lockPacketArrayHandler)
				{
					if (mPacketHandlerArray == null) return;

					foreach (PacketHandler packtHandler in mPacketHandlerArray)
					{
						if (packtHandler.ID != packet.ID) continue;
						// The state is copied before the handle is set so the woken ProcessPacket
						// reads the reported state, not the old one.
						packtHandler.PacketcState = packet.State;
						packtHandler.PacketReplyHandler.Set();
						// Stops at the first handler with this ID; IDs come from Guid.NewGuid, so
						// one match is expected.
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}
		}

		private void RemovePacketHandlerCompleteted(Guid id)
		{
			try
			{
				lock (lockPacketArrayHandler)
				{
					// Returns quietly when Dispose has already released the list, which happens
					// for senders woken by ReleasePacketHandlerArray.
					if (mPacketHandlerArray == null) return;
					for(int index=0; index<mPacketHandlerArray.Count; index++)
					{
						var packetHandler = (PacketHandler)mPacketHandlerArray[index];
						if (packetHandler.ID != id) continue;
						mPacketHandlerArray.RemoveAt(index);
						break;
					}
				}
			}
			catch (Exception ex)
			{
				Debug.GetInstance().LogErrorFormat(
					(int)TdmCommonId.LogLevels.LogLevelError,
					"{0}",
					ex);
			}
		}
	}
}
