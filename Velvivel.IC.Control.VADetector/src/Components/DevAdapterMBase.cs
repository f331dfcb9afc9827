/*
 * Connects a device adapter to a device service and its message queue. The service is obtained
 * lazily through getService. Device callbacks (processItem, serviceDataEvent) are wrapped into
 * internal messages and queued with putMsg. Queued items come back through handleUSBServiceItem or
 * handleRSServiceItem, which filter by device, index and node, build an event object by reflection
 * and pass it on to sendEvent. Reads and writes (getValue, setValue, setAction) go through the
 * same service and turn ServiceException into the adapter's own exceptions. Every access to the
 * service field happens under one static lock; a NOT_CONNECTED or RE_INITIALIZED state drops the
 * service so the next call rebuilds it, and release unregisters, resets and destroys it.
 */
namespace Velvivel.IC.Control.VADetector.Components {
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Messaging;
	using System.Threading;
	using Velvivel.IC.Control.VADetector.mireria.device.mdevices;
	using Velvivel.IC.Control.VADetector.Utilities;

	public abstract class DevAdapterMBase : DevAdapterBase, ServiceListener {
		/// <summary>
		/// Shared by all adapter instances and keyed by deviceId, so every adapter for the same
		/// device gets the same one-permit semaphore from the Semaphore property.
		/// </summary>
		protected static Dictionary<String, Semaphore> semaphoreMap = new Dictionary<String, Semaphore>();
		/// <summary>
		/// Static, so creating, resetting or dropping the service of any adapter is serialized
		/// across all instances, not only within one adapter.
		/// </summary>
		private static readonly Object serviceLock = new Object();
		/// <summary>
		/// Each adapter has its own service, so releasing or resetting it leaves the services of
		/// other adapters in place.
		/// </summary>
		private MServiceIF service;
		/// <summary>
		/// Holds the node of the latest eventTrigger call; only the public parameterless
		/// runEventTrigger reads it.
		/// </summary>
		private int nodeEventTrigger;
		/* Declarations ------------------------------------*/

		/* Constructors ------------------------------------*/
		/// <param name="index">The index.</param>
		public DevAdapterMBase(String deviceId, int index)
			: base(deviceId, index) {
		}
		/// <remarks> -------------- Private Methods ------------------------------ </remarks>
		private void cleanup() {
			// Holding serviceLock keeps getService or devStateChanged from replacing the service
			// while it is being unregistered and reset.
			lock (serviceLock) {
				if (service != null) {
					try {
						try {
							lock (msgCountLock) {
								// removeServiceListener calls getService, which returns the
								// existing service here because the null check above has already
								// passed.
								removeServiceListener();
							}
						} catch (CommunicationException) {
							Debug.GetInstance().Log(1, "Adapter " + ToString() + " konnte sich als Service-Listener beim Gerät " + deviceId + " nicht abgemelden");
						}
					} finally {
						// In the finally block the reset runs even when unregistering failed,
						// whether the failure is the logged CommunicationException or any other
						// exception.
						service.resetService();
					}
				}
			}
		}
		/// <summary>
		/// Order matters: cleanup unregisters and resets first, then the service system destroys
		/// the service, then base.release runs. The result is false only when destroy threw
		/// NoConnectionException or ServiceException; it is true when there was no service at all.
		/// </summary>
		public bool release() {
			bool released = true;
			cleanup();
			lock (serviceLock) {
				if (service != null) {
					try {
						try {
							ServiceSystemIF servSystem = getServiceSystem();
							servSystem.destroy(service);
						} catch (NoConnectionException) {
							released = false;
						} catch (ServiceException) {
							released = false;
						}
					} finally {
						// The reference is cleared even when destroy failed, so a later getService
						// always builds a new service.
						service = null;
					}
				}
			}
			base.release();
			return released;
		}
		protected override bool isSupportedMsgId(AdapterMsgIF msgType) {
			return false;
		}
		protected static double parseDoubleFromDevice(String s) {
			try {
				// Parsing is left to MFormatter. Only its NumberFormatException is turned into
				// CommunicationErrorException, so callers see malformed device text as a
				// communication error.
				return MFormatter.parseDouble(s);
			} catch (NumberFormatException) {
				Debug.GetInstance().LogWarning(1, "Konvertierung nach double fehlgeschlagen: Der String " + s + " enthält keinen gültigen double-Wert.");
				throw new CommunicationErrorException();
			}
		}
		protected static int parseIntFromDevice(String s) {
			try {
				// Example: "12" gives 12, while "abc" raises FormatException, which is logged and
				// rethrown as CommunicationErrorException.
				return Int32.Parse(s);
			} catch (FormatException) {
				Debug.GetInstance().LogWarning(1, "Konvertierung nach int fehlgeschlagen: Der String " + s + " enthält keinen gültigen int-Wert.");
				throw new CommunicationErrorException();
			}
		}

		/// <summary></summary>
		/// <param name="deviceId">
		///           the id of the device
		///         </param>
		/// <param name="newState">
		///           the new state of the device
		///         </param>
		public void devStateChanged(String deviceId, DevStateIF.State newState) {
			// The base handler runs for every device; the rest of this method acts only on this
			// adapter's own deviceId.
			base.devStateChanged(deviceId, newState);
			// eigentlich unnoetig, ist schon in den einzelnen Adapter-Methode getSampleDeviceEvent usw. drin
			if (!this.deviceId.Equals(deviceId)) {
				return;
			}
			if (newState.Equals(DevStateIF.State.NOT_CONNECTED) || newState.Equals(DevStateIF.State.RE_INITIALIZED)) {
				// das (physikalische) Verbindungskabel ist weg
				Debug.GetInstance().Log(1, "Service im Adapter abgebaut. / " + ToString());
				lock (serviceLock) {
					// The reference is dropped without calling destroy. The next getService
					// call creates a fresh service.
					service = null;
				}
			}
		}
		/// <summary>
		/// The USB item is queued as it is; it reaches handleUSBServiceItem when the queue is
		/// processed.
		/// </summary>
		public void processItem(USBServiceItem item) {
			Message msg = new Message(InternalMsgTypes.USB_SERVICE_ITEM);
			msg.Body = item;
			this.putMsg(msg);
		}
		public void serviceDataEvent(RSServiceItem rsServiceItem) {
			Message msg = new Message(InternalMsgTypes.RS_SERVICE_ITEM);
			// The queued body is whatever Clone() returns, not the item passed in by the service.
			msg.Body = rsServiceItem.Clone();
			this.putMsg(msg);
		}
		protected override void handleRSServiceItem(RSServiceItem item) {
			// An item is dropped only when all three tests hold. Example with adapter index 2:
			// node 5 with index 3 is dropped, node 5 with index -1 is kept, and node 1048578 with
			// index 3 is kept.
			if (item.getNodeId() != 1048578 && item.getIndex() != index && !(item.getIndex() == -1)) {
				return;
			}
			DevEventIF infoEvent = convertToInfoEvent(item);
			AdapterMsgEnum msgType = getMsgType(item.getNodeId());
			if (infoEvent != null) {
				handleInfoEvent(msgType, infoEvent);
			}
		}
		protected override void handleUSBServiceItem(USBServiceItem item) {
			// Items whose process id, service id or device id differ from this adapter's service
			// are discarded before any index check.
			if (!checkItemBelonging(item)) {
				return;
			}
			// Node 1048578 skips the index filter, so its items pass whatever index they carry.
			if (item.getNodeId() != 1048578) {
				if (!isEventIndexValid(item.getIndex())) {
					return;
				}
			}
			DevEventIF infoEvent = convertToInfoEvent(item);
			AdapterMsgEnum msgType = getMsgType(item.getNodeId());
			if (infoEvent != null) {
				handleInfoEvent(msgType, infoEvent);
			}
		}

		protected override void handleInfoEvent(AdapterMsgEnum msgType, DevEventIF evnt) {
			sendEvent(evnt, msgType);
		}
		/// <summary> Überprüft, ob ein bestimmter Index den des Adapters entspricht oder ALL_INDEXES ist.
		/// 
		/// </summary>
		/// <param name="index">
		/// to evaluate
		/// </param>
		/// <returns> true: wenn valide
		/// </returns>
		protected bool isEventIndexValid(int index) {
			// Example with this.index = 2: indexes 2 and -1 give true, and 0 gives false.
			return index == this.index || index == -1;
		}
		protected bool checkItemBelonging(USBServiceItem item) {
			try {
				// Calling getService here can create the service if none exists yet. The item id
				// is formatted with the invariant culture before it is compared with deviceId.
				if (item.getProcessId() != getService().getPID() || !item.getId().ToString(CultureInfo.InvariantCulture).Equals(deviceId) || item.getServiceId() != getService().getSID()) {
					Debug.GetInstance().Log(1, "Event in Adapter verworfen, da ProcessID, ServiceID oder DeviceID nicht übereinstimmen");
					return false;
				}
			} catch (CommunicationException e) {
				Debug.GetInstance().LogWarning(1, "Service konnte nicht erzeugt werden" + e.Message);
				// A communication failure while getting the service counts as "not ours", so the
				// item is dropped instead of throwing.
				return false;
			}
			return true;
		}
		protected override void addDevListener(AdapterMsgIF msgType) {
			try {
				MServiceIF service = getService(msgType);
				int node = getDevNode(msgType);
				// The three type branches make the same call; any other service type is only
				// logged, and no listener is registered.
				if (service is USBServiceIF) {
					service.addServiceListener(this, node);
				} else if (service is RSService) {
					service.addServiceListener(this, node);
				} else if (service is RPServiceIF) {
					service.addServiceListener(this, node);
				} else {
					Debug.GetInstance().LogWarning(1, "Unerwarteter Service-Type: " + service);
				}
			} catch (ServiceException e) {
				// Exception number 10 is ignored, so registering a listener twice is harmless; any
				// other number is converted and rethrown.
				if (e.getExceptionNo() == 10) {
					// SERVICE_LISTENER_ALREADY_EXISTS
				} else {
					throwConvertedServiceException(e);
				}
			}
		}

		protected MServiceIF getService(AdapterMsgIF msgType) {
			// The message type is ignored; every message type uses the adapter's single service.
			return getService();
		}
		protected DevEventIF convertToInfoEvent(USBServiceItem item) {
			// When no event class is mapped the method logs and returns null, and the handle
			// methods then skip the event.
			DevEventIF eventClass = getInfoEventClass(item.getNodeId());
			if (eventClass == null) {
				Debug.GetInstance().LogWarning(1, "Kein Mapping zur Konvertierung USBServiceItem -> DevEventIF vorhanden. Geräteknoten: " + item.getNodeId());
				return null;
			}
			Type[] parameterTypes = new Type[] { typeof(String), typeof(int), typeof(USBServiceItem) };
			Object[] parameters = new Object[] { deviceId, index, item };
			// The event is built by reflection from the class name and the constructor (String,
			// int, USBServiceItem), filled with this adapter's deviceId and index.
			return (DevEventIF)ClassUtilities.createInstance(eventClass.ToString(), parameterTypes, parameters);
		}
		protected DevEventIF convertToInfoEvent(RSServiceItem item) {
			DevEventIF eventClass = getInfoEventClass(item.getNodeId());
			if (eventClass == null) {
				Debug.GetInstance().LogWarning(1, "Kein Mapping zur Konvertierung RSServiceItem -> DevEventIF vorhanden. Geräteknoten: " + item.getNodeId());
				return null;
			}
			Type[] parameterTypes = new Type[] { typeof(String), typeof(int), typeof(RSServiceItem) };
			Object[] parameters = new Object[] { deviceId, index, item };
			return (DevEventIF)ClassUtilities.createInstance(eventClass.ToString(), parameterTypes, parameters);
		}
		protected DevEventIF createInfoEventInstance(DevEventIF eventClass, String deviceId, int index, String value) {
			Type[] parameterTypes = new Type[] { typeof(String), typeof(int), typeof(String) };
			Object[] parameters = new Object[] { deviceId, index, value };
			return (DevEventIF)ClassUtilities.createInstance(eventClass.ToString(), parameterTypes, parameters);
		}
		protected DevEventIF createInfoEventInstance(AdapterMsgEnum eventClass, String deviceId, int index, String value) {
			Type[] parameterTypes = new Type[] { typeof(String), typeof(int), typeof(String) };
			Object[] parameters = new Object[] { deviceId, index, value };
			// The enum value's name is used as the type name handed to
			// ClassUtilities.createInstance.
			return (DevEventIF)ClassUtilities.createInstance(eventClass.ToString(), parameterTypes, parameters);
		}
		protected void eventTrigger(int node) {
			// The node is also stored in this field; the new thread receives it directly.
			nodeEventTrigger = node;
			// Each call starts its own thread, so the device read in runEventTrigger does not
			// block the caller. The lambda captures node, so concurrent triggers do not share the
			// field.
			Thread thread = new Thread(() => runEventTrigger(node));
			thread.Start();
		}
		public void runEventTrigger() {
			runEventTrigger(nodeEventTrigger);
		}
		private void runEventTrigger(int nodeEventTrigger) {
			try {
				DevEventIF infoEvent;
				String value = this.getValue(nodeEventTrigger, index);
				infoEvent = createInfoEventInstance(getInfoEventClass(nodeEventTrigger), deviceId, index, value);
				AdapterMsgEnum msgType = getMsgType(nodeEventTrigger);

				if (infoEvent != null) {
					Message msg = new Message(InternalMsgTypes.INFO_EVENT);
					// BodyType carries the integer value of the message type so the queue consumer
					// can tell which event it is.
					msg.BodyType = (int)msgType;
					msg.Body = infoEvent;
					this.putMsg(msg);
				}
			} catch (CommunicationException) {
				Debug.GetInstance().Log(1, "Info-Event konnte nicht erzeugt werden. (Gerät nicht angeschlossen)");
			}
		}
		protected void eventTriggerMsg(AdapterMsgEnum msgType, String value) {
			Message msg = new Message(InternalMsgTypes.INFO_EVENT);
			msg.BodyType = (int)msgType;
			msg.Body = createInfoEventInstance(msgType, deviceId, index, value);
			this.putMsg(msg);
		}
		protected void eventTriggerMsg(AdapterMsgEnum msgType, int value) {
			// The invariant culture keeps the text independent of the machine's locale; for
			// example 2.5 becomes "2.5", never "2,5".
			eventTriggerMsg(msgType, value.ToString(CultureInfo.InvariantCulture));
		}
		protected void eventTriggerMsg(AdapterMsgEnum msgType, double value) {
			eventTriggerMsg(msgType, value.ToString(CultureInfo.InvariantCulture));
		}
		/// <summary>Ueberschaubarkeitshalber sollten alle Ereignis-Klassen eines Adapters in der Klasse  DevAdapterClsEvents definiert werden.
		/// 
		/// </summary>
		/// <param name="nodeId">
		/// the node id
		/// </param>
		/// <returns> the info event class
		/// </returns>
		protected DevEventIF getInfoEventClass(int nodeId) {
			foreach (AdapterMsgEnum adapterMsg in getSupportedMsgTypes()) {
			}
			Debug.GetInstance().LogWarning(1, "Im adapterspezifischen Mapping ist keine Eventklasse für den Knoten mit der Id " + nodeId + " vorhanden");
			System.Diagnostics.Debug.Assert(false, "Keine Eventklasse für den Node: " + nodeId);
			return null;
		}
		protected AdapterMsgEnum getMsgType(int nodeId) {
			// Node -1 and any node with no matching supported message type both map to
			// DEVADAPTER_HPPUMP_BUSY_INFO_EVENT. The unsupported case is also logged at level 3.
			if (nodeId == -1) {
				return AdapterMsgEnum.DEVADAPTER_HPPUMP_BUSY_INFO_EVENT;
			}
			foreach (AdapterMsgEnum adapterMsg in getSupportedMsgTypes()) {
				// A node matches when its id equals the integer value of a message type that the
				// derived adapter supports.
				if ((int)adapterMsg == nodeId) {
					return adapterMsg;
				}
			}
			Debug.GetInstance().Log(3, "Der Geräte-Knoten '" + nodeId + "' wird vom Adapter nicht unterstützt");
			return AdapterMsgEnum.DEVADAPTER_HPPUMP_BUSY_INFO_EVENT;
		}
		protected int getDevNode(AdapterMsgIF msgType) {
			return msgType.getNode();
		}
		protected String getValue(int nodeId, int index) {
			try {
				// Any ServiceException goes through throwConvertedServiceException; the trailing
				// throw runs only if that call returns.
				return getService().getValue(nodeId, index);
			} catch (ServiceException e) {
				throwConvertedServiceException(e);
			}
			// um den Compiler zufriedenzustellen
			throw new NoConnectionException();
		}
		protected int getValueAsInt(int nodeId, int index) {
			String stringValue = getValue(nodeId, index);
			// The sentinel strings are checked before parsing and become the matching int
			// sentinels, so they never reach parseIntFromDevice.
			if (stringValue.Equals(DevAdapterIF_Fields.STRING_NODE_NOT_EXISTING)) {
				return DevAdapterIF_Fields.INT_NODE_NOT_EXISTING;
			} else if (stringValue.Equals(DevAdapterIF_Fields.INVALID_STRING_VALUE)) {
				return DevAdapterIF_Fields.INVALID_INT_VALUE;
			}
			return parseIntFromDevice(stringValue);
		}
		protected double getValueAsDouble(int nodeId, int index) {
			String stringValue = getValue(nodeId, index);
			if (stringValue.Equals(DevAdapterIF_Fields.STRING_NODE_NOT_EXISTING)) {
				return DevAdapterIF_Fields.DOUBLE_NODE_NOT_EXISTING;
			} else if (stringValue.Equals(DevAdapterIF_Fields.INVALID_STRING_VALUE)) {
				return DevAdapterIF_Fields.INVALID_DOUBLE_VALUE;
			}
			else if (stringValue.ToUpper().Equals("-OV") || stringValue.ToUpper().Equals("OV") || stringValue.ToUpper().Equals("+OV")) {
				return DevAdapterIF_Fields.INVALID_DOUBLE_VALUE;
			}
			if (stringValue.ToUpper().Equals("-NV") || stringValue.ToUpper().Equals("NV")) {
				return DevAdapterIF_Fields.INVALID_DOUBLE_VALUE;
			}
			return parseDoubleFromDevice(stringValue);
		}

		protected override bool isDevEvent(AdapterMsgIF msgType) {
			return msgType.isDevEvent();
		}
		private void removeServiceListener() {
			// This uses the listener overload without a node. cleanup calls it while holding both
			// serviceLock and msgCountLock.
			MServiceIF msrv = getService();
			try {
				if (msrv is USBServiceIF) {
					msrv.removeServiceListener(this);
				} else if (msrv is RSService) {
					msrv.removeServiceListener(this);
				} else if (msrv is RPServiceIF) {
					msrv.removeServiceListener(this);
				} else {
					Debug.GetInstance().LogWarning(1, "Unerwarteter Service-Type: " + msrv);
				}
			} catch (ServiceException e) {
				throwConvertedServiceException(e);
			}
		}
		protected override void removeDevListener(AdapterMsgIF msgType) {
			try {
				MServiceIF service = getService();
				int node = getDevNode(msgType);
				if (service is USBServiceIF) {
					service.removeServiceListener(this, node);
				} else if (service is RSService) {
					service.removeServiceListener(this, node);
				} else if (service is RPServiceIF) {
					service.removeServiceListener(this, node);
				} else {
					Debug.GetInstance().LogWarning(1, "Unerwarteter Service-Type: " + service);
				}
			} catch (ServiceException e) {
				// Number 10 is ignored, 30 is logged at info level, 20 is logged as a warning, and
				// any other number is swallowed without a log.
				if (e.getExceptionNo() == 10) {
					// SERVICE_LISTENER_ALREADY_EXISTS
				} else if (e.getExceptionNo() == 30) {
					//SERVICE_NO_NODE
					Debug.GetInstance().Log(1, "Der Adapter " + ToString() + " konnte sich beim Gerät " + deviceId + " für den Knoten " + msgType
					                                     + " als Listener nicht abmelden." + e.Message);
				} else if (e.getExceptionNo() == 20) {
					// SERVICE_LISTENER_ALREADY_REMOVED
					Debug.GetInstance().LogWarning(1, "Der Adapter " + ToString() + " konnte sich beim Gerät " + deviceId + " für den Knoten " + msgType
					                                            + " als Listener nicht abmelden." + e.Message);
				}
			} catch (CommunicationLostException e) {
				// Communication problems during unregistering are only logged, and
				// NoConnectionException is ignored, so removeDevListener never throws these
				// exception types.
				Debug.GetInstance().Log(1, "Der Adapter " + ToString() + " konnte sich beim Gerät " + deviceId + " für den Knoten " + msgType
				                                     + " als Listener nicht abmelden." + e.Message);
			} catch (CommunicationErrorException e) {
				Debug.GetInstance().LogWarning(1, "Der Adapter " + ToString() + " konnte sich beim Gerät " + deviceId + " für den Knoten " + msgType
				                                            + " als Listener nicht abmelden." + e.Message);
			} catch (NoConnectionException) {
			}
		}

		protected int setAction(int nodeId, int action) {
			try {
				return getService().setAction(nodeId, action);
			} catch (ServiceException e) {
				throwConvertedServiceException(e);
			}
			// um den Compiler zufriedenzustellen
			throw new NoConnectionException();
		}
		protected int setAction(int nodeId, int index, int action) {
			try {
				return getService().setAction(nodeId, index, action);
			} catch (ServiceException e) {
				throwConvertedServiceException(e);
			}
			// um den Compiler zufriedenzustellen
			throw new NoConnectionException();
		}
		protected void setValue(int nodeId, int index, String value) {
			try {
				// Unlike setAction, this returns nothing; a ServiceException is converted and
				// rethrown.
				getService().setValue(nodeId, index, value);
			} catch (ServiceException e) {
				throwConvertedServiceException(e);
			}
		}
		protected void setValue(int nodeId, int index, int value) {
			setValue(nodeId, index, value.ToString(CultureInfo.InvariantCulture));
		}
		protected void setValue(int nodeId, int index, double value) {
			setValue(nodeId, index, value.ToString(CultureInfo.InvariantCulture));
		}
		protected Semaphore Semaphore {
			get {
				Semaphore retVal;
				// The lookup and the insert happen under one lock, so two adapters for the same
				// deviceId cannot each create their own semaphore.
				lock (semaphoreMap) {
					semaphoreMap.TryGetValue(deviceId, out retVal);

					if (retVal == null) {
						semaphoreMap[deviceId] = new Semaphore(1, 1);
						retVal = semaphoreMap[deviceId];
					}
				}
				return retVal;
			}
		}
		protected abstract AdapterMsgEnum[] getSupportedMsgTypes();
		protected MServiceIF getService() {
			lock (serviceLock) {
				// A typeOfService of 0 uses the service system itself as the service; any other
				// value asks the system to create a service of that type. initService then runs on
				// the new service, and if it throws one of the three communication exceptions, the
				// half-built service is destroyed and the exception rethrown.
				if (service == null) {
					int typeOfService = getServiceType();
					if (typeOfService == 0) {
						service = getServiceSystem();
					} else {
						service = createService(typeOfService);
					}
					try {
						initService(service);
					} catch (NoConnectionException noConnec) {
						// destroyService takes serviceLock again; this works because C# lock is
						// reentrant on the same thread.
						destroyService();
						throw noConnec;
					} catch (CommunicationErrorException commErr) {
						destroyService();
						throw commErr;
					} catch (CommunicationLostException commLost) {
						destroyService();
						throw commLost;
					}
					Debug.GetInstance().Log(1, "Service wird neu erzeugt. / " + ToString());
				}
				return service;
			}
		}
		private void destroyService() {
			lock (serviceLock) {
				if (service == null) {
					return;
				}
				try {
					// Destroy failures of these two types are swallowed, and the reference is
					// cleared either way.
					getServiceSystem().destroy(service);
				} catch (ServiceException) {
				} catch (NoConnectionException) {
				}
				service = null;
			}
		}
		protected abstract int getServiceType();
		/// <summary>Stellt das ServiceSystem bereit. </summary>
		protected abstract ServiceSystemIF getServiceSystem();
		protected void initService(MServiceIF service) {
		}
		protected MServiceIF createService(int typeOfService) {
			try {
				// A ServiceException from the service system is converted by
				// throwConvertedServiceException.
				return getServiceSystem().create(typeOfService);
			} catch (ServiceException e) {
				throwConvertedServiceException(e);
			}
			// um den Compiler zufriedenzustellen
			throw new NoConnectionException();
		}
	}
}
