namespace Velvivel.IC.Control.VADetector.Components
{
	/// <summary>
	/// Hands adapter events to the MessageNet receivers that subscribed for them.
	/// </summary>
	public static class EventDispatcher
	{
		/// <summary>
		/// Delivers one MessageNet event to the receiver; an MNetEvent carries no data, so the
		/// message type, sender, match object and event data only select the call.
		/// </summary>
		public static void createEvent(AdapterMsgIF msgType, object sender, MNetEventReceiver receiver, object matchObj, object[] events)
		{
			if (receiver != null)
			{
				receiver.handleMNetEvent(new MNetEvent());
			}
		}
	}
}
