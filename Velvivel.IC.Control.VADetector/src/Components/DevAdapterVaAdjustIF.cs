/*
 * Abstract device-adapter contract on top of DevAdapterIF for VA adjustment. Subclasses must
 * supply the device name, device id, index and sub-device index, and a start method. Clients can
 * subscribe to and unsubscribe from adapter events in two ways: through an MNetEventReceiver
 * callback, or through a System.Messaging MessageQueue with a local message id and an owner
 * object. Unsubscribing takes the same receiver or queue that was used to subscribe.
 */
using System.Messaging;

namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class DevAdapterVaAdjustIF : DevAdapterIF
    {
        private AdapterMsgEnum[] messages = new[]
                {
                        AdapterMsgEnum.DEVADAPTER_VA_STATUS_EVENT,
                        AdapterMsgEnum.DEVADAPTER_VA_ERROR_EVENT
                };

        public abstract string getDevName();
        public abstract void start();
        public abstract int getIndex();
        public abstract int getSubDevIndex();
        public abstract string getDeviceId();

        // Events werden für VAAdjust benötigt
        public abstract void subscribeEvent(MNetEventReceiver receiver, AdapterMsgIF msgType, bool useAWTThread);

        // Events werden für VAAdjust benötigt
        public abstract void unsubscribeEvent(MNetEventReceiver receiver, AdapterMsgIF msgType);

        // Events werden für VAAdjust benötigt
        public abstract void subscribeEvent(AdapterMsgIF msgType, MessageQueue localMsgQ, int localMsgID, object owner);

        // Events werden für VAAdjust benötigt
        public abstract void unsubscribeEvent(AdapterMsgIF msgType, MessageQueue localMsgQ);
    } // DevAdapterVaAdjustIF
}
