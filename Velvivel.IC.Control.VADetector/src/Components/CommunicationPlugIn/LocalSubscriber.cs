/*
 * Delivers events to a System.Messaging queue: sendEvent puts each event in the body of a new
 * Message, stores mHashCode in its BodyType and sends it on msgQueue. The constructors differ only
 * in which of queue, message id and hash value they set; any left out stay at zero or null.
 * Equality and hashCode depend on the queue alone.
 */
using System.Messaging;
using Velvivel.IC.Control.VADetector.Components;

namespace Velvivel.IC.Control.VADetector.Components.CommunicationPlugIn
{
    public class LocalSubscriber : SubscriberIF
    {
        private MessageQueue msgQueue;
        private int localMsgId;
        private int mHashCode;

        public LocalSubscriber(MessageQueue msgQueue)
        {
            init(msgQueue, 0, 0);
        }

        public LocalSubscriber(AdapterMsgIF msgType)
        {
        }

        public LocalSubscriber(MessageQueue msgQueue, int localMsgId)
        {
            init(msgQueue, localMsgId, 0);
        }

        private void init(MessageQueue msgQueue, int localMsgId, int hashCode)
        {
            this.msgQueue = msgQueue;
            this.localMsgId = localMsgId;
            mHashCode = hashCode;
        }

        public LocalSubscriber(MessageQueue msgQueue, int localMsgId, int hashCode)
        {
            this.msgQueue = msgQueue;
            this.localMsgId = localMsgId;
            mHashCode = hashCode;
        }

        public LocalSubscriber(AdapterMsgIF msgType, MessageQueue localMsgQ, int localMsgID)
        {
            this.msgQueue = localMsgQ;
            this.localMsgId = localMsgID;
        }

        public void sendEvent(AdapterMsgIF msgType, object @event)
        {
            Message msg = new Message(localMsgId);
            msg.Body = @event;
            // BodyType carries mHashCode, which is 0 unless the three-argument (queue, id, hash)
            // constructor supplied a value.
            msg.BodyType = mHashCode;
            msgQueue.Send(msg);
        }

        public bool equals(object subscriber)
        {
            if (subscriber is LocalSubscriber)
            {
                // Queues are compared by reference, so two subscribers on the same queue object
                // are equal whatever their message id or hash value.
                return (((LocalSubscriber)subscriber).msgQueue == msgQueue);
            }
            else
                return base.Equals(subscriber);
        }

        public int hashCode()
        {
		    return msgQueue != null ? msgQueue.GetHashCode() : 0;
		}
	}
}
