using Velvivel.IC.Control.VADetector.Utilities;
using Velvivel.IC.Control.VADetector.mireria.device.mdevices;
using System;
using System.Linq;

using System.Threading;



namespace Velvivel.IC.Control.VADetector.Components
{
    /// <summary>
    /// Abstract base class for all modules of an isolated Detector.
    /// </summary>
    public abstract class DevAdapterVaDetectorAbs : DevAdapterMUsbBase
    {
        private USBServiceIF vaService;

        /// <summary>
        /// Kept apart from the base class so runEventTrigger and error events report the index this
        /// adapter was built with.
        /// </summary>
        private readonly int mIndex;

        private int eventTriggerNode;

        private readonly Object eventTriggerLock = new Object();

        private readonly Object vaServiceLock = new Object();

        public DevAdapterVaDetectorAbs(string deviceId, int index) : base(deviceId, index)
        {
            this.mIndex = index;

            // Sets a context held by UtilVaParamConst rather than by this instance, each time an
            // adapter is constructed.
            UtilVaParamConst.setContext(UtilVaParamConst.Context.DETECTOR);
        }

        /// <summary>
        /// Releases the service, when it should be not available anymore.
        /// Note!
        /// The container set the service back to null after it called this method!
        /// </summary>
        /// <param name="deviceId">ID of the device for which the object is created.</param>
        /// <param name="newState">The new status of the device.</param>
        public void devStateChanged(string deviceId, DevStateIF.State newState)
        {
            // The base class is updated first, for every device id; this class then acts only on
            // its own device.
            base.devStateChanged(deviceId, newState);

            if (!this.deviceId.Equals(deviceId))
            {
                // Not for this instance of the adapter.
            }
            else if ((newState.Equals(DevStateIF.State.NOT_CONNECTED)) || (newState.Equals(DevStateIF.State.RE_INITIALIZED)))
            {
                // Note:
                // when switching to active state -> Nothing todo, because new service is obtained when needed.

                Debug.GetInstance().Log(1,
                    "Service im Adapter abgebaut. / " + ToString());

                // Clearing under the same lock used by getVaService means a concurrent getter
                // either gets the old service before the clear or builds a new one after it, never
                // a half-set field.
                lock(vaServiceLock)
                {
                    vaService = null;
                }
            }
        }

        protected void eventTrigger(int node)
        {
            // The node is handed to the thread, which stores it in the shared field and runs
            // runEventTrigger under a lock, so each thread reads its own node.

            // Each call starts a new foreground thread, so the caller returns before the value is
            // read. Calls are not queued or limited.
            Thread work = new Thread(() =>
            {
                lock (eventTriggerLock)
                {
                    this.eventTriggerNode = node;
                    runEventTrigger();
                }
            });
            work.Start();
        }

        /// <summary>
        /// Worker body for eventTrigger: reads the value of the stored node and posts it as an
        /// INFO_EVENT message, with the message type for that node as BodyType. Communication
        /// faults are reported through sendErrorEvent instead.
        /// </summary>
        public void runEventTrigger()
        {
            try
            {
                // Only CommunicationException is caught below; any other exception from here or
                // from event creation goes unhandled on this worker thread.
                String val = getValue(eventTriggerNode, mIndex);

                // Fluss-Detektor braucht nicht unbedingt ein DevEvent
                DevEventIF evt = createInfoEventInstance(getInfoEventClass(eventTriggerNode),
                    deviceId, mIndex, val);
                AdapterMsgEnum type = getMsgType(eventTriggerNode);


                // A null event is skipped without a message; the value is still read first.
                if (evt != null)
                {
                    System.Messaging.Message adapterEvt = new System.Messaging.Message(InternalMsgTypes.INFO_EVENT);
                    adapterEvt.BodyType = (int) type;
                    adapterEvt.Body = evt;

                    putMsg(adapterEvt);
                }
            }
            catch (CommunicationException e)
            {
                sendErrorEvent(e);
            }
        }

        private USBServiceIF getVaService()
        {
            lock (vaServiceLock)
            {
                if(vaService == null)
                {
                    try
                    {
                        // Created lazily inside the lock, so concurrent callers share one
                        // instance. After a disconnect or restart has cleared the field, the next
                        // call creates a fresh service.
                        vaService = (USBServiceIF) getServiceSystem().create(2);
                    }
                    catch (ServiceException e)
                    {
                        // If this returns without throwing, vaService stays null, and null is
                        // returned after the log line below.
                        throwConvertedServiceException(e);
                    }

                    // Logged only after creation, or after a conversion that returned; reuse of an
                    // existing service is not logged.
                    Debug.GetInstance().Log(1,
                        "Service wird neu erzeugt. / " + ToString());
                }

                return vaService;
            }
        }
        
        /// <summary>
        /// Tells the rest of the system about the exception that occured on this level.
        /// </summary>
        /// <param name="exception">The exception.</param>
        protected void sendErrorEvent(Exception exception)
        {
            VaDetectorErrorEvent.ErrorType errType = VaDetectorErrorEvent.ErrorType.NONE;
            String addInfo = "No Information";

            // Matches the exact runtime type, not subclasses, so a subclass of any of these
            // exceptions falls through to the generic EXCEPTION branch. That is why the note below
            // asks for a new branch per new subtype.
            if (exception.GetType() == typeof(NoConnectionException))
            {
                errType = VaDetectorErrorEvent.ErrorType.NO_CONNECTION_EXCEPTION;
            }
            else if (exception.GetType() == typeof(CommunicationErrorException))
            {
                errType = VaDetectorErrorEvent.ErrorType.COMMUNICATION_ERROR_EXCEPTION;
            }
            else if (exception.GetType() == typeof(CommunicationLostException))
            {
                errType = VaDetectorErrorEvent.ErrorType.COMMUNICATION_LOST_EXCEPTION;
            }
            else if (exception.GetType() == typeof(VaDetectorParamException))
            {
                // IMPORTANT:
                // If you add another sub type of VaDetectorParamException -> Add it here and add a new VaDetectorErrorEvent enum as well.

                VaDetectorParamException e = (VaDetectorParamException)exception;

                errType = VaDetectorErrorEvent.ErrorType.VA_DETECTOR_PARAM_EXCEPTION;
                // Only the parameter branch and the generic branch replace the default "No
                // Information" text.
                addInfo = e.getReason().ToString() + "; " + e.getDescription();
            }
            else
            {
                errType = VaDetectorErrorEvent.ErrorType.EXCEPTION;
                addInfo = exception.ToString();
            }


            System.Messaging.Message adapterEvt = new System.Messaging.Message(InternalMsgTypes.INFO_EVENT);
            // Error events always use BodyType 60. In runEventTrigger, BodyType comes from
            // getMsgType for the node instead.
            adapterEvt.BodyType = 60;
            adapterEvt.Body = new VaDetectorErrorEvent(deviceId, mIndex, errType, addInfo);

            putMsg(adapterEvt);
        }

        
        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index used only for pumps</param>
        /// <returns>Currently requested value</returns>
        /// <exception cref="NoConnectionException">if there's no connection to USB.</exception>
        protected string getStringVa(int nodeId, int index)
        {
             // Placeholder. This and the other members that throw the same message only fail at
             // run time when called; being non-virtual, a subclass can only hide them with new.
             throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index used only for pumps</param>
        /// <returns>Currently requested value</returns>
        /// <exception cref="NoConnectionException">if there's no connection to USB.</exception>
        protected int getIntVa(int nodeId, int index)
        {
              throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index used only for pumps</param>
        /// <param name="value">new value</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB</exception>
        protected void setValueVa(int nodeId, int index, int value)
        {
              throw new Exception("This function should be called in inheriting class");
        }

        protected void setValueVa(int nodeId, int value)
        {
            throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index used only for pumps</param>
        /// <param name="value">new value</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB</exception>
        protected void setValueVa(int nodeId, int index, double value)
        {
              throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="action">$IDVALUE-param for $TECV (start, unblock, block)</param>
        /// <returns>int-Value (Object-Index) of $ACT, -1 if no such object</returns>
        /// <exception cref="NoConnectionException">if there's no connection to USB</exception>
        protected int setActionVa(int nodeId, int action)
        {
              throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="action">$IDVALUE-param for $TECV (start, unblock, block)</param>
        /// <param name="index">index for the action</param>
         /// <returns>int-Value (Object-Index) of $ACT, -1 if no such object</returns>
        /// <exception cref="NoConnectionException">if there's no connection to USB</exception>
        protected int setActionVa(int nodeId, int index, int action)
        {
              throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB</exception>
        protected void setSynchActionGoVa(int nodeId)
        {
            throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="timeout">Timeout in [ms]</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB</exception>
        protected void setSynchActionGoVa(int nodeId, int timeout)
        {
              throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index of memory to get</param>
        /// <returns>Currently requested value</returns>
        /// <exception cref="NoConnectionException">if there's no connection to USB.</exception>
        protected byte[] getMemoryVa(int nodeId, int index)
        {
            try
            {
                UtilVaDebug.trace(nodeId, index);
                return getVaService().getMemory(nodeId, index);
            }
            catch (ServiceException e)
            {
                // Converts the service fault to the adapter's exception types; the throw below
                // only runs if this returns.
                throwConvertedServiceException(e);

                // Compiler needs this for some reason, in reality the method above always throws an exception!
                throw new NoConnectionException();
            }
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="data">new value (binary data)</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB</exception>
        protected void setMemoryVa(int nodeId, byte[] data)
        {
             throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="listener">Listener which want to be registered for future events.</param>
        /// <param name="node">identifier of the needed node</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB.</exception>
        protected void addServiceListenerVa(IServiceListener listener, int node)
        {
            try
            {
                ((MServiceIF) getVaService()).addServiceListener(listener, node);
            }
            catch (ServiceException e)
            {
                throwConvertedServiceException(e);
            }
        }

        /// <param name="listener">Listener which want to be unregistered from future events.</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB.</exception>
        protected void removeServiceListenerVa(IServiceListener listener)
        {
             throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index used only for pumps</param>
        /// <returns>Currently requested value</returns>
        /// <exception cref="NoConnectionException">if there's no connection to USB.</exception>
        protected string getValueIc(int nodeId, int index)
        {
             throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index used only for pumps</param>
        /// <returns>Currently requested value</returns>
        /// <exception cref="NoConnectionException">if there's no connection to USB.</exception>
        protected int getIntIc(int nodeId, int index)
        {
             throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index used only for pumps</param>
        /// <returns>Currently requested value</returns>
        /// <exception cref="NoConnectionException">if there's no connection to USB.</exception>
        protected double getDoubleIc(int nodeId, int index)
        {
             throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index used only for pumps</param>
        /// <param name="value">new value</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB</exception>
        protected void setValueIc(int nodeId, int index, string value)
        {
             throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index used only for pumps</param>
        /// <param name="value">new value</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB</exception>
        protected void setValueIc(int nodeId, int index, int value)
        {
             throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index used only for pumps</param>
        /// <param name="value">new value</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB</exception>
        protected void setValueIc(int nodeId, int index, double value)
        {
             throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="nodeId">identifier of the needed node</param>
        /// <param name="index">index used only for pumps</param>
        /// <param name="action">$IDVALUE-param for $TECV (start, unblock, block)</param>
        /// <returns>int-Value (Object-Index) of $ACT, -1 if no such object</returns>
        /// <exception cref="NoConnectionException">if there's no connection to USB</exception>

        protected int setActionIc(int nodeId, int index, int action)
        {
             throw new Exception("This function should be called in inheriting class");
        }

        /// <param name="listener">Listener which want to be registered for future events.</param>
        /// <param name="node">identifier of the needed node</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB.</exception>
        protected void addServiceListenerIc(IServiceListener listener, int node)
        {
            try
            {
                // Uses the base class service from getService(), not the lazily created USB
                // service used by the Va methods.
                getService().addServiceListener(listener, node);
            }
            catch (ServiceException e)
            {
                throwConvertedServiceException(e);
            }
        }

        /// <param name="listener">Listener which want to be unregistered from future events.</param>
        /// <exception cref="NoConnectionException">if there's no connection to USB.</exception>
        protected void removeServiceListenerIc(IServiceListener listener)
        {
            try
            {
                getService().removeServiceListener(listener);
            }
            catch (ServiceException e)
            {
                throwConvertedServiceException(e);
            }
        }

        /// <summary>
        /// Waits for notificiation of specified node until data becomes valid or timeout occurs
        /// </summary>
        protected class ParamStatusListener : IServiceListener
        {
            /// <summary>
            /// Holds a number of 10 ms polls, not milliseconds; see the constructor.
            /// </summary>
            private readonly int timeout;
            private bool isReady;

            public ParamStatusListener(int timeout)
            {
                // Stored as a count of 10 ms polls rather than milliseconds, for example 2000 ms
                // becomes 200 polls and 25 ms rounds to 2. A timeout below 5 ms rounds to 0 polls,
                // which still allows two sleeps before the exception.
                this.timeout = (int) Math.Round(timeout / 10.0);
            }

            public void processItem(ServiceItem item)
            {
                StateAccess state = new StateAccess(item);
                // Each notification overwrites the flag, so a later item that is not ready clears
                // a ready state reported earlier.
                this.isReady = state.isReady();
            }

            /// <exception cref="VaDetectorParamException">if timeout happened.</exception>
            public void waitUntilDone()
            {
                int counter = 0;

                // isReady is written by processItem on the notifying thread and read here without
                // a lock or volatile, so the change is only seen if the runtime reloads the field
                // on each pass.
                while (!this.isReady)
                {
                    try
                    {
                        Thread.Sleep(10);
                    }
                    catch (InterruptedException e)
                    {
                        Debug.GetInstance().LogWarning(
                            1,
                            "InterruptedException: " + e.Message);
                    }

                    // The post-increment compares the old count, so the loop sleeps timeout + 2
                    // times before throwing, about 10 ms more than requested. If isReady never
                    // becomes true, this check is the only way out of the loop.
                    if (counter++ > timeout)
                    {
                        throw new VaDetectorParamException(
                            VaDetectorParamException.Reason.TIMEOUT_SEND_GO,
                            "Zeitüberschreitung beim Absetzen vom $GO Knoten");
                    }
                }
            }
        }
    }
}
