/*
 * Adapts a protocol head to the service interface. Almost every read or write of values, items,
 * memory, actions and meanings fetches a head from virgoProt for this instance's process and
 * service IDs and forwards the call, while listener registration goes to virgoProt itself. Every
 * forwarding method catches VirgoProtException and rethrows the ServiceException that
 * newServiceException builds from its error code, so callers see one exception type. The three
 * fields are set at construction and are the only state; no head is cached, so each call asks
 * virgoProt again. Only setAction rewrites some action codes before sending them.
 */
using System;

using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
    public abstract class USBService : USBServiceIF
    {
        /// <summary>
        /// Together with processId this selects the protocol head on every forwarded call and is
        /// handed to virgoProt when a listener is added.
        /// </summary>
        readonly int serviceId;
        readonly int processId;
        /// <summary>
        /// Must be non-null before any forwarding or listener method runs, since each of those
        /// dereferences it.
        /// </summary>
        readonly VirgoProtIF virgoProt;

        /// <summary>
        /// prevent default ctor
        /// </summary>
        USBService()
            : this(null, 0, 0)
        {
        }

        /// <summary>
        /// Only stores the arguments; nothing is contacted until a method runs, and the values stay
        /// fixed for the object's lifetime because the fields are readonly.
        /// </summary>
        public USBService(VirgoProtIF virgoProt, int serviceId, int processId)
        {
            this.serviceId = serviceId;
            this.processId = processId;
            this.virgoProt = virgoProt;

        }

        /// <summary>
        /// send an action to the service. The action is one that is
        /// send over the common bus to all services of the same type
        /// on this network 
        /// </summary>
        /// <param name="nodeId">node id of the service that shall be given this command</param>
        /// <param name="action">ACTION_XXXXX - some actions can not be send with setAction but
        /// only with individual commands on the network</param>
        /// <exception cref="ServiceException"></exception>
        /// 
        public override int setAction(int nodeId, int action)
        {
            // hack: convert invalid calls to setAction() into the right ones 
            switch (action)
            {
                // 272 becomes two sends: 1024 first, then 256 in the shared call below. For
                // example, setAction(5, 272) sends 1024 to node 5, discards that result and
                // returns the result of sending 256. If the first send fails, the second is never
                // made.
                case 272:
                    try
                    {
                        setHead().setAction(nodeId, 1024);
                    }
                    catch (VirgoProtException e)
                    {
                        throw newServiceException(e);
                    }
                    action = 256;
                    break;
                // The remaining rewrites are single substitutions: 288 and 320 go out as 256, 304
                // as 1024 and 336 as 512. Any other action passes through unchanged.
                case 288:
                    action = 256;
                    break;
                case 304:
                    action = 1024;
                    break;
                case 320:
                    action = 256;
                    break;
                case 336:
                    action = 512;
                    break;
            }

            // The possibly rewritten action is sent once, and its return value becomes the
            // method's result.
            try
            {
                return setHead().setAction(nodeId, action);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /// <summary>
        /// This overload applies none of the rewrites above; the action goes to the head as given.
        /// </summary>
        public override int setAction(int nodeId, int index, int action)
        {
            try
            {
                return setHead().setAction(nodeId, index, action);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }

        }

        /// <exception cref="ServiceException"></exception>
        public override void setValue(int nodeId, int index, string value)
        {
            // Keeping setHead inside the try means a failure while obtaining the head is converted
            // to a ServiceException just like a failure of the write itself.
            try
            {
                setHead().setValue(nodeId, index, value);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /// <exception cref="ServiceException"></exception>
        public override String getValue(int nodeId, int index)
        {
            try
            {
                return setHead().getValue(nodeId, index);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
     * {@inheritDoc}
     */
        public override int getPID()
        {
            // Returns the value fixed at construction; no protocol call is made.
            return processId;
        }

        /**
         * {@inheritDoc}
         */
        public override int getSID()
        {
            return serviceId;
        }

        /**
         * {@inheritDoc}
         */
        public override void resetService()
        {
        }

        /**
         * {@inheritDoc}
         */
        public override void addServiceListener(ServiceListener listener, int nodeId)
        {
            // Listeners bypass the head and are registered with virgoProt under process, service
            // and node ID.
            try
            {
                virgoProt.add(processId, serviceId, nodeId, listener);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
         * {@inheritDoc}
         */
        public override void removeServiceListener(ServiceListener listener)
        {
            // Only the listener is passed here, so virgoProt decides which of its registrations
            // are dropped, unlike the overload below that names a node.
            try
            {
                virgoProt.remove(listener);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
         * {@inheritDoc}
         */
        public override USBServiceItem getItem(int itemId, int idx)
        {
            try
            {
                return setHead().getItem(itemId, idx);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /// <exception cref="ServiceException"/>
        public override USBServiceItem getItem(int itemId)
        {
            // Delegates with index -1, so errors are converted by that overload; what -1 selects
            // is decided by the head.
            return getItem(itemId, -1);
        }

        /**
         * {@inheritDoc}
         */
        public override void removeServiceListener(ServiceListener listener, int nodeId)
        {
            try
            {
                virgoProt.remove(listener, nodeId);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
         * {@inheritDoc}
         */
        public override int getInt(int itemId, int index)
        {
            try
            {
                return setHead().getInt(itemId, index);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
         * {@inheritDoc}
         */
        public override void setValue(int itemId, int i)
        {
            try
            {
                setHead().setValue(itemId, i);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
         * {@inheritDoc}
         */
        public override int getInt(int itemId)
        {
            try
            {
                return setHead().getInt(itemId);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
     * {@inheritDoc}
     */
        public override void setFlag(int nid, bool flag)
        {
            try
            {
                // The flag is inverted into a meaning code: true sends 0 and false sends 1, so
                // setFlag(3, true) calls setMeaning(3, 0).
                setHead().setMeaning(nid, flag ? 0 : 1);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
     * {@inheritDoc}
     */
        public override void setValue(int nodeId, int index, double d)
        {
            try
            {
                // Narrows to float, which keeps about seven significant digits: 0.1 is sent as
                // 0.100000001490116, and magnitudes beyond float range become infinity.
                setHead().setValue(nodeId, index, (float)d);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }


        /**
         * {@inheritDoc}
         */
        public override void setValue(int nodeId, int index, int i)
        {
            try
            {
                // Integers are sent as float, which is exact only up to 2^24; for example,
                // 16777217 is sent as 16777216.
                setHead().setValue(nodeId, index, (float)i);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }


        /**
         * {@inheritDoc}
         */
        public override void setMemory(int id, int index, byte[] data)
        {
            try
            {
                // The array reference goes to the head as given; this class neither copies it nor
                // checks its length.
                setHead().setMemory(id, index, data);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }



        /**
         * {@inheritDoc}
         */
        public override byte[] getMemory(int id, int index)
        {
            try
            {
                return setHead().getMemory(id, index);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
         * {@inheritDoc}
         */
        public override void setMeaning(int nodeId, int meaning)
        {
            try
            {
                setHead().setMeaning(nodeId, meaning);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
         * {@inheritDoc}
         */
        public override void setValue(int itemId, float f)
        {
            try
            {
                setHead().setValue(itemId, f);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
         * {@inheritDoc}
         */
        public float getFloat(int itemId)
        {
            try
            {
                // Not an override, unlike most members, so it is reachable only through a
                // USBService or subclass reference.
                return setHead().getFloat(itemId);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
        * {@inheritDoc}
        */
        public double getDouble(int itemId)
        {
            try
            {
                // The head returns a float, which is widened here to double, so the result carries
                // only float precision: a stored 0.1f comes back as 0.100000001490116.
                return setHead().getFloat(itemId);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }


        /**
     * {@inheritDoc}
     */
        public float getFloat(int itemId, int index)
        {
            try
            {
                return setHead().getFloat(itemId, index);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
     * {@inheritDoc}
     */
        public override double getDouble(int itemId, int index)
        {
            try
            {
                // Same float-to-double widening as the single-argument getDouble, applied to an
                // indexed item.
                return setHead().getFloat(itemId, index);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }


        //
        //   Additional Virgo API-Methods
        //
        /**
     * Sets the value of the give item to <code>d</code>.
     * @param d value
     * @throws ServiceException if error occurs
     * @see #setValue(int, float)
     */
        public void setValue(int itemId, double d)
        {
            try
            {
                // Narrowed to float before sending, exactly like the three-argument double
                // overload.
                setHead().setValue(itemId, (float)d);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }


        /**
         * Sets the flag of the given item to <code>flag</code> (rif00a037).
         * @param nid node id
         * @param index index
         * @param flag flag
         * @throws ServiceException if error occurs
         */
        public void setFlag(int nid, int index, bool flag)
        {
            try
            {
                // Same inversion as the two-argument setFlag, with an index added: true sends
                // meaning 0 and false sends 1.
                setHead().setMeaning(nid, index, flag ? 0 : 1);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        public void setMeaning(int nodeId, int index, int meaning)
        {
            try
            {
                setHead().setMeaning(nodeId, index, meaning);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /// <summary>
        /// Takes a float directly, so no narrowing happens here, unlike the double and int
        /// overloads.
        /// </summary>
        public void setValue(int nodeId, int index, float f)
        {
            try
            {
                setHead().setValue(nodeId, index, f);
            }
            catch (VirgoProtException e)
            {
                throw newServiceException(e);
            }
        }

        /**
         * Creates a new {@link ServiceException serviceException} given a
         * {@link VirgoProtException virgoProtException}.
         * @param e VirgoProtException
         * @return ServiceException
         */
        private ServiceException newServiceException(VirgoProtException e)
        {
            ServiceException result;
            // Error codes 1 to 4 all map to service error 20, and 30 maps to 30. Any other code,
            // including 0, is logged at level 1 and also becomes 30.
            switch (e.getError())
            {
                case 1:
                    result = new ServiceException(20);
                    break;
                case 2:
                    result = new ServiceException(20);
                    break;
                case 3:
                    result = new ServiceException(20);
                    break;
                case 4:
                    result = new ServiceException(20);
                    break;
                case 30:
                    result = new ServiceException(30);
                    break;
                default:
                    Debug.GetInstance().Log(1, "Unbekannter Fehler");
                    result = new ServiceException(30);
                    break;
            }
            return result;
        }

        /**
         * Get the head instance for reading and writing values, actions
         * and memory and all other tasks except receiving events.
         * @return ProtocolIF
         * @throws VirgoProtException if error occurs
         */
        private ProtocolIF setHead()
        {
            // No head is cached: each call asks virgoProt for the head of this process and service
            // ID pair, and any VirgoProtException from the lookup propagates to the caller's
            // catch.
            return virgoProt.setHead(processId, serviceId);
        }

    }
}
