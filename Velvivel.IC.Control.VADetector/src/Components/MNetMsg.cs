using Diagnostics = System.Diagnostics;
using System.Collections.Generic;
using Util = Velvivel.IC.Control.VADetector.Utilities;
using System;

namespace Velvivel.IC.Control.VADetector.Components
{

    /// <summary>
    /// This class is the abstract base class for all messages used in MessageNet.
    /// All messages which shall be transmitted via MessageNet must be derived from
    /// MNetMsg.<br>
    /// Sent objects are normally none toplevel-objects, i.e. they don't contain
    /// the toplevel-object.
    /// In this case, the last object (= the one specified as toplevel-object and
    /// used for sorting) must be linked normally, i.e. the messages with the
    /// toplevel-object creation must be sent before.
    /// </summary>
    public class MNetMsg
    {
        /// <summary>
        /// This table is static and is created once, so registered message types are kept.
        /// </summary>
        private static Dictionary<MsgKeyIF, MNetMsg> messages = new Dictionary<MsgKeyIF, MNetMsg>(200);	// Hashtable message type -> list of receivers
        private readonly MsgKeyIF messageType;			// this message object's message type
        private readonly List<ReceiveItem> receivers;	// all receivers for this type
        
        public MNetMsg()
        {
            if (messages == null)
                messages = new Dictionary<MsgKeyIF, MNetMsg>(200);
       }

        /// <summary>
        /// Add throws if the key is already registered.
        /// </summary>
        public static void addMsg(MsgKeyIF msgKey)
        {
            messages.Add(msgKey, new MNetMsg(msgKey));
        }

        /// <param name="messageType"> war ganz am Anfang die Klasse selbst</param>
        private MNetMsg(MsgKeyIF messageType)
        {
            this.messageType = messageType;
            receivers = new List<ReceiveItem>(20);
        }

        /// <summary>
        /// adds a new receiver object to the receiver list of this message type.
        /// </summary>
        /// <param name="sender">specifies which receivers want to receive this
        /// message or (sender = null) for all senders. 
        /// Don't specify an context-attribute because it's faster to call the broadcast method.
        /// </param>
        /// <param name="receiver"></param>
        /// <param name="noBroadcast">
        /// specifies whether the messages are sent
        /// to all receivers (noBroadcast = false) or only
        /// to specific receivers (noBroadcast = true)
        /// </param>
        /// <param name="matchObj">specifies which objects the receiver wants to receive</param>
        /// <param name="useAWTThread">
        /// false:
        /// specifies that the actionPerformed will be executed in the thread which
        /// calls MNetMsg.sendMsg().<br>
        /// This is faster but must not be used for plaf-method-calls.<br>
        /// true:
        /// the actionPerformed method will be called in the AWT-queue.<br>
        /// Plaf-Updates (= all actions which start with ACTION_UPDATE except
        /// ACTION_UPDATEPARA) can only be received
        /// with useAWTThread = true.
        /// </param>
        public void subscribe(object sender, MNetEventReceiver receiver, bool noBroadcast, object matchObj, bool useAWTThread)
        {

            // Equality of ReceiveItem decides both the duplicate check and the lookup in
            // unsubscribe.
            ReceiveItem msgRec = new ReceiveItem(sender, receiver, noBroadcast, matchObj, useAWTThread);

            // The duplicate subscription check runs only in debug builds; release builds add the
            // receiver a second time.
            Diagnostics.Debug.Assert(receivers.IndexOf(msgRec) == -1, "Message " + messageType + ": 2x angemeldet!" + ((matchObj != null) ? ("(matchObj: " + matchObj + ")") : ""));

            // Subscribing to UI updates outside the AWT thread only prints a debug note and is
            // still accepted.
            if (messageType == PlafMsgEnum.ACTION_UPDATEUI && !useAWTThread)
            {
                Diagnostics.Debug.Print("UPDATEUI nicht in AWT-Thread!!! (matchObj: " + matchObj);
            }

            receivers.Add(msgRec);
        }

        /// <summary>
        /// Suppresses the receiving of this message for specific receivers
        /// </summary>
        /// <param name="sender">specifies which receivers want to receive this
        /// message or sender or null for all senders.
        /// </param>
        /// <param name="receiver">is the destination for the message</param>
        /// <param name="matchObj">specifies which objects the receiver wants to receive</param>
        public bool unsubscribe(object sender, MNetEventReceiver receiver, object matchObj)
        {
            // The flags are passed as false, so a match must come from sender, receiver and
            // matchObj, assuming ReceiveItem equality ignores the flags.
            ReceiveItem msgRec = new ReceiveItem(sender, receiver, false, matchObj, false);
            int index = receivers.IndexOf(msgRec);

            if (index != -1)
            {
                ReceiveItem recItem = receivers[index];
                // The item is marked as unsubscribed before removal, so a send already running
                // over a copied list can tell it is no longer subscribed.
                recItem.setAlreadyUnsubscribed();
                receivers.RemoveAt(index);
                return true;
            }

            return false;
        }

        /// <summary>
        /// sends an event to all receivers which are interested in.
        /// </summary>
        /// <param name="event"></param>
        public bool sendToMatchingReceiver(MNetEvent @event)
        {
            // Returns true only if at least one receiver got the event.
            bool rc = false;

            /* iterate receivers list*/
            foreach (var receiver in new List<ReceiveItem>(receivers))
            {
                // Invalid receivers are removed from the live list while the loop runs over a
                // copy, which keeps the iteration valid.
                if (receiver.isValid())
                {
                    if (receiver.isMatch(@event))
                    {
                        receiver.sendEvent(@event);
                        rc = true;
                    }
                }
                else      // WeakReference nicht mehr existent!?
                {
                    receivers.Remove(receiver);
                    Util.Debug.GetInstance().LogWarning(1, "ACHTUNG: WeakReference in global messaging aufgeräumt!\n" 
                        + "         Unsubscribe() vergessen?\n" 
                        + "         Message: " + messageType 
                        + "\n         ReceiveEvent: " + receiver);
                }
            }

            return rc;
        }

        public bool hasMatchingBroadcastReceiver(string matchObj)
        {
            /* iterate receivers list*/
            foreach (var receiver in receivers)
            {
                /* receiver interested in a broadcast message ?*/
                if (receiver != null)
                {
                    if (receiver.isBroadcastMatch(matchObj))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static MNetMsg getMessage(MsgKeyIF messageType)
        {
            // Throws KeyNotFoundException if the type was never added with addMsg.
            return messages[messageType];
        }


    }
}
