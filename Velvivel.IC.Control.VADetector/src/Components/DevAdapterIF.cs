/*
 * Base device adapter contract: identity (device ID, index, name, sub-device index) and event
 * subscription, either through an MNetEventReceiver callback or by posting to a MessageQueue.
 */
using System.Messaging;

namespace Velvivel.IC.Control.VADetector.Components {
	public interface DevAdapterIF {
		string getDeviceId();

		int getIndex();

		void subscribeEvent(MNetEventReceiver receiver, AdapterMsgIF msgType, bool useAWTThread);

		void unsubscribeEvent(MNetEventReceiver receiver, AdapterMsgIF msgType);

		void subscribeEvent(AdapterMsgIF msgType, MessageQueue localMsgQ, int localMsgID, object owner);

		void unsubscribeEvent(AdapterMsgIF msgType, MessageQueue localMsgQ);

		string getDevName();

		int getSubDevIndex();
	}
}
