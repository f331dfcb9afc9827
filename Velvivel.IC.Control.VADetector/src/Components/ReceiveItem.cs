using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// One subscription of a MessageNet message type: who subscribed (held weakly, so a forgotten
    /// unsubscribe does not keep it alive), for which sender and which match object. Two items
    /// are equal when sender, receiver and match object are; the flags do not count.
    /// </summary>
    public partial class ReceiveItem
    {
        private readonly object sender;
        private readonly WeakReference receiver;
        private readonly bool noBroadcast;
        private readonly object matchObj;
        private readonly bool useAWTThread;
        private bool alreadyUnsubscribed;

        public ReceiveItem(object sender, MNetEventReceiver receiver, bool noBroadcast, object matchObj, bool useAWTThread)
        {
            this.sender = sender;
            this.receiver = new WeakReference(receiver);
            this.noBroadcast = noBroadcast;
            this.matchObj = matchObj;
            this.useAWTThread = useAWTThread;
        }

        public void setAlreadyUnsubscribed()
        {
            alreadyUnsubscribed = true;
        }

        /// <summary>False once the receiver has been collected.</summary>
        public bool isValid()
        {
            return receiver.IsAlive;
        }

        /// <summary>
        /// An MNetEvent names neither sender nor match object, so every item that is still
        /// subscribed matches it.
        /// </summary>
        public bool isMatch(MNetEvent @event)
        {
            return !alreadyUnsubscribed;
        }

        public void sendEvent(MNetEvent @event)
        {
            MNetEventReceiver target = receiver.Target as MNetEventReceiver;
            if (target != null && !alreadyUnsubscribed)
            {
                target.handleMNetEvent(@event);
            }
        }

        /// <summary>
        /// True if this item takes broadcasts and wants the given match object (or any).
        /// </summary>
        public bool isBroadcastMatch(string matchObj)
        {
            return !noBroadcast && (this.matchObj == null || this.matchObj.Equals(matchObj));
        }

        public override bool Equals(object obj)
        {
            ReceiveItem other = obj as ReceiveItem;
            return other != null && Equals(sender, other.sender) && ReferenceEquals(receiver.Target, other.receiver.Target)
                && Equals(matchObj, other.matchObj);
        }

        public override int GetHashCode()
        {
            object target = receiver.Target;
            return (sender == null ? 0 : sender.GetHashCode()) ^ (target == null ? 0 : target.GetHashCode());
        }
    }
}
