using System.Diagnostics;
using System.Messaging;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Velvivel.IC.Control.VADetector.Components
{
	using Velvivel.IC.Control.VADetector.Components.CommunicationPlugIn;
	using UtiDebug = Velvivel.IC.Control.VADetector.Utilities.Debug;


	/// <summary>
	/// Base implemenation of an <seealso cref="Components.DevAdapterIF"/>.
	/// </summary>
	public abstract class DevAdapterBase : DevAdapterIF, DevStateListener
	{
		/// <summary>
		/// Service exception number that maps to NoConnectionException.
		/// </summary>
		public const int COMM_LOST = 10;

		protected int index;
		protected string deviceId;
		private Thread messageLoop;

		public static int NO_INDEX = -1;
		protected object msgCountLock = new object();

		private readonly SubscriptionMap subscriptions;
		protected SubscriberIF internalSubscriber = new InternalSubscriber();

		/// <summary>
		/// Constructs a device adapter base with the given parameters.
		/// </summary>
		/// <param name="deviceId"> Id of the device. </param>
		/// <param name="index"> Index of the device. </param>
		public DevAdapterBase(string deviceId, int index)
		{
			// Requires a non-empty deviceId. Otherwise the subscription map stays null, and later
			// subscribe, release or state-change calls fail on it.
			if (!string.IsNullOrEmpty(deviceId))
			{
				this.index = index;
				this.deviceId = deviceId;
				subscriptions = new SubscriptionMap();
				initInternalMessageLoop();
			}
		}

		public string getDeviceId()
		{
			return deviceId;
		}

		public int getIndex()
		{
			return index;
		}

		/// <summary>
		/// The adapter names its device by the device id.
		/// </summary>
		public string getDevName()
		{
			return deviceId;
		}

		/// <summary>
		/// The sub-device an adapter drives is the one at its index.
		/// </summary>
		public int getSubDevIndex()
		{
			return index;
		}

		public void subscribeEvent(MNetEventReceiver receiver, AdapterMsgIF msgType, bool useAWTThread)
		{
			// Message types the subclass does not support are ignored silently.
			if (isSupportedMsgId(msgType))
			{
				MNetMsg msg = MNetMsg.getMessage(msgType);
				msg.subscribe(this, receiver, true, null, useAWTThread);
				subscribe(msgType, new GlobalSubscriber(receiver, this));
			}
		}

		public void subscribeEvent(AdapterMsgIF msgType, MessageQueue localMsgQ, int localMsgID, object owner)
		{
			if (isSupportedMsgId(msgType))
			{
				// The owner is identified only by its hash code and must not be null.
				subscribe(msgType, new LocalSubscriber(localMsgQ, localMsgID, owner.GetHashCode()));
			}
		}

		public void unsubscribeEvent(MNetEventReceiver receiver, AdapterMsgIF msgType)
		{
			MNetMsg msg = MNetMsg.getMessage(msgType);
			msg.unsubscribe(this, receiver, null);
			unsubscribe(msgType, new GlobalSubscriber(receiver, this));
		}

		public void unsubscribeEvent(AdapterMsgIF msgType, MessageQueue localMsgQ)
		{
			// The subscriber here is built from the queue alone, so removal depends on how
			// SubscriptionMap matches subscribers.
			unsubscribe(msgType, new LocalSubscriber(localMsgQ));
		}

		protected abstract void handleRSServiceItem(RSServiceItem item);

		protected abstract void handleUSBServiceItem(USBServiceItem item);

		protected abstract void handleInfoEvent(AdapterMsgEnum msgType, DevEventIF evnt);

		protected abstract void addDevListener(AdapterMsgIF msgType);

		protected abstract void removeDevListener(AdapterMsgIF msgType);

		protected abstract bool isSupportedMsgId(AdapterMsgIF msgType);

		protected abstract bool isDevEvent(AdapterMsgIF msgType);

		/// <summary>
		/// subscribe adds device listeners only if the device is available at that moment. This
		/// re-registers every subscribed device event once the device reports INITIALIZED.
		/// </summary>
		public void devStateChanged(string deviceId, DevStateIF.State newState)
		{
			if (!this.deviceId.Equals(deviceId))
			{
				return;
			}
			if (newState.Equals(DevStateIF.State.INITIALIZED))
			{
				lock (msgCountLock)
				{
					// Holds the same lock as subscribe and unsubscribe, so the key set cannot
					// change during the loop.
					foreach (AdapterMsgIF msgType in subscriptions.getKeySet())
					{
						try
						{
							if (isDevEvent(msgType))
							{
								addDevListener(msgType);
							}
						}
						catch (CommunicationException)
						{
							// A failure for one type is logged and the remaining types are still
							// registered.
							UtiDebug.GetInstance().LogWarning(1, "Obwohl das Gerät (" + deviceId + ") verfügbar ist, konnte sich der Adapter (" + ToString() + ") nicht als Listener für die Message mit der ID " + msgType + " beim Gerät registrieren.");
						}
					}
				}
			}
		}

		/// <summary>
		/// Releases all resources and elements this device adapter holds.
		/// </summary>
		/// <returns> true if the release was successful, otherwise false. </returns>
		public bool release()
		{
			// Queues the stop request for the message loop, then clears the subscriptions without
			// unsubscribing each one.
			putMsg(new System.Messaging.Message(InternalMsgTypes.STOP_MESSAGE_LOOP));
			logNotUnsubscribedMessages();
			subscriptions.clear();
			return true;
		}

		/// <summary>
		/// Converts the given <seealso cref="ServiceException"/> into the corresponding exception.
		/// </summary>
		/// <exception cref="NoConnectionException"> </exception>
		/// <exception cref="CommunicationErrorException"> </exception>
		/// <exception cref="CommunicationLostException"> </exception>
		public static void throwConvertedServiceException(ServiceException e)
		{
			// Numbers 10, 20 and 30 map to their exceptions. Any other number asserts in debug
			// builds and still throws CommunicationLostException, so this method never returns
			// normally.
			switch (e.getExceptionNo())
			{
				case COMM_LOST:
					throw new NoConnectionException();
				case 20:
					throw new CommunicationErrorException();
				case 30:
					throw new CommunicationLostException();
				default:
					UtiDebug.GetInstance().LogError(1, "Unbekannter Service-Exception-Typ");
					Debug.Assert(false);
					throw new CommunicationLostException();
			}
		}

		protected void subscribe(AdapterMsgIF msgType, SubscriberIF subscriber)
		{
			lock (msgCountLock)
			{
				// A count of 1 means this is the first subscriber for the type. Internal and
				// device registration happen only once per type.
				int referenceCount = subscriptions.subscribe(msgType, subscriber);
				if (referenceCount == 1)
				{
					subscribeInternal(msgType);
					if (isDevEvent(msgType))
					{
						DevStateIF devState = DevAdapterBaseDependencies.getInst().getDevState();
						// Both the available and the initialized states allow the listener to be
						// added right away.
						bool devAvailable = (devState.isAvailable(deviceId) || devState.isInitialized(deviceId));
						if (devAvailable)
						{
							addDevListener(msgType);
						}
					}
				}
			}
		}

		protected void subscribe(AdapterMsgEnum msgType, SubscriberIF subscriber)
		{
			subscribe(new AdapterMsg(msgType), subscriber);
		}

		protected void unsubscribe(AdapterMsgEnum msgType, SubscriberIF subscriber)
		{
			unsubscribe(new AdapterMsg(msgType), subscriber);
		}

		protected void unsubscribe(AdapterMsgIF msgType, SubscriberIF subscriber)
		{
			lock (msgCountLock)
			{
				int referenceCount = subscriptions.unsubcribe(msgType, subscriber);
				// A count of 0 means the last subscriber is gone, so the device listener is
				// removed exactly once.
				if (referenceCount == 0)
				{
					unsubscribeInternal(msgType);
					if (isDevEvent(msgType))
					{
						removeDevListener(msgType);
					}
				}
			}
		}

		/// <summary>
		/// Sends an event via the specified internal message type to the subscribers of this type.
		/// 
		/// Attention: This method is not thread safe and may only invoked in the internal messaging queue of this class.
		/// </summary>
		/// <param name="data"> data of the event </param>
		/// <param name="msgType"> type of the event </param>
		protected void sendEvent(object data, AdapterMsgEnum msgType)
		{
			// Calls made from any thread other than the message loop are logged and dropped. Null
			// data is dropped silently.
			if (!Thread.CurrentThread.Equals(messageLoop))
			{
				UtiDebug.GetInstance().LogWarning(1, "Events dürfen nur via der internen Msg-Queue erfolgen! -> putMsg(...)");
			}
			else if (data != null)
			{
				subscriptions.sendEvent(msgType, data);
			}
		}

		protected void putMsg(System.Messaging.Message msg)
		{
			lock (messageQueue)
			{
				messageQueue.Add(msg);
			}
		}

		protected bool isSubscribed(AdapterMsgIF msgType)
		{
			// Reports whether the type has at least one entry in the subscription map.
			return subscriptions.getKeySet().Contains(msgType);
		}

		protected enum InternalMsgTypes
		{
			STOP_MESSAGE_LOOP,
			RS_SERVICE_ITEM,
			USB_SERVICE_ITEM,
			INFO_EVENT
		}

		// An in-process queue: the messages carry in-process objects, and a System.Messaging queue
		// would need a path and a message queuing server.
		private readonly List<System.Messaging.Message> messageQueue = new List<System.Messaging.Message>();
		private bool runMessageLoop = true;

		protected void subscribeInternal(AdapterMsgIF msgtype)
		{
		}

		protected void unsubscribeInternal(AdapterMsgIF msgtype)
		{
		}

		private void logNotUnsubscribedMessages()
		{
			foreach (AdapterMsgIF msgType in subscriptions.getKeySet())
			{
				UtiDebug.GetInstance().LogWarning(1, "Beim Abbauen des Adapters " + ToString() + " waren noch ein oder mehrere  Abonnenten vorhanden, welche sich f�r f�r die Message des Typs " + msgType + " noch nicht abgemeldet hatten.");
			}
		}

		private void initInternalMessageLoop()
		{
		}

		public void run()
		{
			while (runMessageLoop)
			{
				// Each pass takes every message currently queued out of the queue and handles it. The
				// senders replace the body given with the message type by the item or event itself
				// (release keeps the stop type as body), so a message is told by its body.
				System.Messaging.Message[] messages;
				lock (messageQueue)
				{
					messages = messageQueue.ToArray();
					messageQueue.Clear();
				}
				foreach (System.Messaging.Message msg in messages)
				{
					if (Equals(msg.Body, InternalMsgTypes.STOP_MESSAGE_LOOP))
					{
						runMessageLoop = false;
					}
					else if (msg.Body is RSServiceItem)
					{
						if (msg.Body != null)
						{
							try
							{
									handleRSServiceItem((RSServiceItem) msg.Body);
							}
							catch (ClassCastException)
							{
								UtiDebug.GetInstance().LogWarning(1, "In eine Msg des Typs " + InternalMsgTypes.RS_SERVICE_ITEM.ToString() + " wurde nicht ein RSServiceItem sondern ein Objekt der Klasse " + msg.Body.GetType().ToString() + " abgefüllt");
							}
						}
						else
						{
							UtiDebug.GetInstance().LogWarning(1, "In einer Msg des Typs " + InternalMsgTypes.RS_SERVICE_ITEM.ToString() + " ist das RSServiceItem NULL");
						}
					}
					else if (msg.Body is USBServiceItem)
					{
						if (msg.Body != null)
						{
							try
							{
									handleUSBServiceItem((USBServiceItem) msg.Body);
							}
							catch (ClassCastException)
							{
								UtiDebug.GetInstance().LogWarning(1, "In eine Msg des Typs " + InternalMsgTypes.USB_SERVICE_ITEM.ToString() + " wurde nicht ein USBServiceItem sondern ein Objekt der Klasse " + msg.Body.GetType().ToString() + " abgefüllt");
							}
						}
						else
						{
							UtiDebug.GetInstance().LogWarning(1, "In einer Msg des Typs " + InternalMsgTypes.USB_SERVICE_ITEM.ToString() + " ist das USBServiceItem NULL");
						}
					}
					else if (msg.Body is DevEventIF)
					{
						if (msg.Body != null)
						{
							try
							{
								bool found = true;
								foreach (AdapterMsgEnum type in Enum.GetValues(typeof(AdapterMsgEnum)))
								{
									if ((int) type == msg.BodyType)
									{
										handleInfoEvent(type, (DevEventIF) msg.Body);
										found = false;
										break;
									}
								}
								if (found)
								{
									UtiDebug.GetInstance().LogWarning(1, "Message-Typ (AdapterMessageEnum): " + msg.Body + " existiert nicht!");
								}
							}
							catch (ClassCastException)
							{
								UtiDebug.GetInstance().LogWarning(1, "In eine Msg des Typs " + InternalMsgTypes.INFO_EVENT.ToString() + " wurde nicht ein DevEventIF sondern ein Objekt der Klasse " + msg.Body.GetType().ToString() + " abgefüllt");
							}
						}
						else
						{
							UtiDebug.GetInstance().LogWarning(1, "In einer Msg des Typs " + InternalMsgTypes.INFO_EVENT.ToString() + " ist das DevEventIF NULL");
						}
					}
					else
					{
						UtiDebug.GetInstance().LogWarning(1, "Unzulässiger Message-Typ :" + msg.Body);
					}
				}
			}
		}
	}

}
