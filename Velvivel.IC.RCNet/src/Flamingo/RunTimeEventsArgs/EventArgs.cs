/*
 * Defines three event-argument classes: one for connection changes, one for instrument state
 * notifications, and one for status values addressed by instrument, device and index. Each holds
 * only settable auto-properties and has no logic.
 */
using Velvivel.IC.Control.Interfaces;

using System;

namespace Velvivel.IC.RCNet.Flamingo.RunTimeEventsArgs
{
	#region Public/Protected Classes

	public class ConnectionChangedEventArgs : EventArgs
	{
		#region Public/Protected Properties

		public ConnectionError Error { get; set; }

		public ConnectionState ConnectionState { get; set; }

		#endregion Public/Protected Properties
	}

	public class StateNotificationEventArgs : EventArgs
	{
		#region Public/Protected Properties

		public string Description { get; set; }

		public _InstrStatus Status { get; set; }

		#endregion Public/Protected Properties
	}

	public class SpStatusChangedEventArgs : EventArgs
	{
		#region Public/Protected Properties

		public int InstrumentID { get; set; }

		public int DeviceID { get; set; }

		public int Index { get; set; }

		public SPProperty SPProperty { get; set; }

		public ItemValueType Type { get; set; }

		/// <summary>
		/// Boxed as object and paired with an ItemValueType, so a receiver must cast it.
		/// </summary>
		public object Value { get; set; }

		#endregion Public/Protected Properties
	}

	#endregion Public/Protected Classes
}
