/*
 * Subscriber whose sendEvent has an empty body, so events sent to it are dropped.
 */
using Velvivel.IC.Control.VADetector.Components;

namespace Velvivel.IC.Control.VADetector.Components.CommunicationPlugIn
{
    public class InternalSubscriber : SubscriberIF
    {

        public void sendEvent(AdapterMsgIF msgType, object @event)
        {
        }
    }
}
