using System.Collections.Generic;
using System;
using System.Reflection;
using System.Messaging;

namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// <para>
	/// CompCtrlMsgIF - interface for Component specific message controllers.
	/// </para>
	/// </summary>
	public abstract class CompCtrlMsgIF
	{

		/// <summary>
		/// <para>
		/// getMsgIDs - gets the message content of the computer specific message ids (for debug purposes only).
		/// </para>
		/// </summary>
		/// 
		/// <returns>the computer specific message ids content.</returns>
		public static Dictionary<int, string> getMsgIDs()
		{
			// The entry count comes from one enum while the names come from the fields of another,
			// both read in declaration order.
			Array enumVal = Enum.GetValues(typeof(CompCtrlMsgDefsEnum));
			FieldInfo[] msgDefs = typeof(ELCDetectorStmtMsgDefsEnum).GetFields();
			Dictionary<int, string> idMap = new Dictionary<int, string>(enumVal.Length);

			for (int i = 0; i < enumVal.Length; i++)
			{
				// Keys are 0-based positions: key 0 maps to "ELCDetectorStmtMsgDefsEnum." plus the
				// name of the first field.
				idMap[i] = typeof(ELCDetectorStmtMsgDefsEnum).Name + "." + msgDefs[i].Name;
			}
			return idMap;
		}

		/// <summary>
		/// <para>
		/// isCtrlMsg - checks if the given message is considered as part of the computer specific message enumeration.
		/// </para>
		/// </summary>
		/// <param name="msg">the message to check.</param>
		/// <returns>true if the message is considered as part of the computer specific message enumeration, false
		/// otherwise.</returns>
		public bool isCtrlMsg(Message msg)
		{
			// A null message is never a control message. The id compared against is this
			// instance's hash code, the same value getCtrlMsgId returns.
			return msg == null ? false : this.GetHashCode() == msg.BodyType;
		}

		/// <summary>
		/// <para>
		/// isCtrlMsg - checks if the given id is considered as part of the computer specific message enumeration.
		/// </para>
		/// </summary>
		/// <param name="msgId">the message id to check.</param>
		/// <returns>true if the message id is considered as part of the computer specific message enumeration, false
		/// otherwise.</returns>
		public bool isCtrlMsg(int msgId)
		{
			return this.GetHashCode() == msgId;
		}

		/// <summary>
		/// <para>
		/// getCtrlNewMsg - get a new empty message containing the current computer specific id.
		/// </para>
		/// </summary>
		/// 
		/// <returns>a new empty message with the configured computer specific id.</returns>
		public Message getCtrlNewMsg()
		{
			// The new message is built from the same hash code that isCtrlMsg and getCtrlMsgId
			// use, so they recognise it.
			Message msg = new Message();
			msg.BodyType = this.GetHashCode();
			return msg;
		}

		/// <summary>
		/// <para>
		/// getCtrlMsgId - gets the int id of computer specific message ids.
		/// </para>
		/// </summary>
		/// 
		/// <returns>the int id of computer specific message ids.</returns>
		public int getCtrlMsgId()
		{
			return this.GetHashCode();
		}
	}
}
