/*
 * Hands each event, with a fixed sender, to EventDispatcher.createEvent for one MessageNet
 * receiver. Two GlobalSubscribers compare equal through equals when they wrap the same receiver,
 * and hashCode follows that receiver so the two methods agree.
 */
using System;
using Velvivel.IC.Control.VADetector.Components;


namespace Velvivel.IC.Control.VADetector.Components.CommunicationPlugIn
{
    public class GlobalSubscriber : SubscriberIF
    {
        private readonly MNetEventReceiver receiver;
        private readonly object sender;

        public GlobalSubscriber(MNetEventReceiver receiver, object sender)
        {
            this.sender = sender;
            this.receiver = receiver;
        }

        public void sendEvent(AdapterMsgIF msgType, object @event)
        {
            EventDispatcher.createEvent(msgType, sender, receiver, null, new object[] { @event });
        }

        public bool equals(object subscriber)
        {
            if (subscriber is GlobalSubscriber)
            {
                // The receiver is compared by reference and the sender is ignored, so subscribers
                // that differ only in sender are equal.
                return (((GlobalSubscriber)subscriber).receiver == receiver);
            }
            else
                return base.Equals(subscriber);
        }
        
        public int hashCode()
        {
		    return receiver != null ? receiver.GetHashCode() : 0;
		}
	}
}
