using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Velvivel.IC.Control.VADetector.Utilities;

namespace  Velvivel.IC.Control.VADetector.Components
{
    
    public class SubscriptionMap
    {
        /// <summary>
        /// This map contains the complete subscription.
        /// 
        /// key = AdapterMsgType
        /// @type = Collection of subscribers
        /// </summary>

        private readonly Dictionary<AdapterMsgIF, Collection<SubscriberIF>> subscriberLists;

        public SubscriptionMap()
        {
            this.subscriberLists = new Dictionary<AdapterMsgIF, Collection<SubscriberIF>>();
        }

        /// <summary>
        /// Registers an Adapter for a specific message.
        ///  
        /// @parameter msgType the type of that the given adapter wants subscribe
        /// @parameter subscriber the adapter to register
        /// @return the number of adapters that subscribed this msgType
        /// </summary>
        public int subscribe(AdapterMsgIF msgType, SubscriberIF subscriber)
        {
			// Subscribing the same subscriber twice logs a warning and leaves the list unchanged.
			Collection<SubscriberIF> subscribers = null;

			if (subscriberLists.ContainsKey(msgType))
				subscribers = subscriberLists[msgType];

			if (subscribers != null)
			{
				if (subscribers.Contains(subscriber))
					Debug.GetInstance().LogWarning(1, "Es wird versucht die Message des Typs " + msgType + " vom selben Abonnenten doppelt zu abonnieren");
				else subscribers.Add(subscriber);
			}
			else
			{
				subscribers = new Collection<SubscriberIF>();
				subscribers.Add(subscriber);
				subscriberLists.Add(msgType, subscribers);
			}
			// The count includes the new subscriber, for example 1 for the first subscription of a
			// type.
			return subscribers.Count;
		}

        /// <summary>
        /// Unregisters an adapter that no longer wants to listen to the message.
        /// 
        /// @parameter msgType the type of that the given adapter wants unsubscribe
        /// @parameter subscriber the adapter to unregister
        /// @return how many adapters are still subscribing to this msgType
        /// </summary>
		public int unsubcribe(AdapterMsgIF msgType, SubscriberIF subscriber) {

			Collection<SubscriberIF> subscribers = null;
			if (subscriberLists.ContainsKey(msgType))
				subscribers = subscriberLists[msgType];
			
			if (subscribers != null && subscribers.Contains(subscriber))
			{
				subscribers.Remove(subscriber);

				// Empty lists are removed, so getKeySet lists only types that still have
				// subscribers.
				if (subscribers.Count == 0)
					subscriberLists.Remove(msgType);
			}
			else
				Debug.GetInstance().Log(3, "Es wird versucht die Message des Typs " + msgType + " abzumelden, obwohl diese Message vom Abonnenten nicht abonniert ist.");

			// Returns 0 for an unknown type and the unchanged count when the subscriber was not in
			// the list.
			if( subscribers == null )
				return 0;
			else
				return subscribers.Count;
		}

        /// <summary>
        /// Fires an eventmessage to the subscribers of the given eventmessage-type.
        /// 
        /// @parameter msgType the type of the outbreak message
        /// @parameter event the eventmessageobject
        /// </summary>
        public void sendEvent(AdapterMsgIF msgType, object @event)
        {
            if (subscriberLists.ContainsKey(msgType))
            {
                Collection<SubscriberIF> subscribers = subscriberLists[msgType];

                // Subscribers are called in subscription order on the calling thread; changing
                // this list from a handler throws.
                foreach (SubscriberIF adapter in subscribers){
					adapter.sendEvent(msgType, @event);
                }
            }
        }

        /// <summary>
        /// The AdapterMsgEnum overload does nothing; events sent this way reach no one.
        /// </summary>
        public void sendEvent(AdapterMsgEnum msgType, object data)
        {
        }

        /// <summary>
        /// This method returns all AdapterMsgTypes which has registered subscribers.
        /// 
        /// @return the set containing subscribed AdapterMsgEnums.
        /// </summary>
        public List<AdapterMsgIF> getKeySet()
        {
			// A copy, so callers may change it without touching the map.
			return new List<AdapterMsgIF>(subscriberLists.Keys);
        }

        /// <summary>
        /// This method removes all mappings from this map.
        /// </summary>
        public void clear()
        {
			subscriberLists.Clear();
        }
    }
}
