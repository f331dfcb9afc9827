/*
 * Holds one value read for a node, as a string, an int or a double, and pushes itself to a
 * listener when fired. Each setter records in dataTyp which of the three fields is current.
 * isValue and getValue read only that field and convert strings through MFormatter.parseDouble.
 * Clone gives the copy a listener that ignores events, so firing a clone reaches nobody.
 */
using System;
using Velvivel.IC.Control.VADetector.Utilities;


namespace  Velvivel.IC.Control.VADetector.Components {
	
    public class RSServiceItem : EventListener, ICloneable
    {

        private const int STRING = 0;

        private const int INT = 1;

        private const int DOUBLE = 2;
        
        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="listener">Listens to the rsServiceItem and sends the rsServiceItem to the
		///            processData method.</param>
		/// <param name="nodeId">The node is the index of the coordinate</param>
		public RSServiceItem(ServiceDataEventListener listener, int nodeId) {
			// A null listener is refused because fireServiceData calls it without checking.
			if (listener == null)
				throw new IllegalArgumentException("Parameter 'listener' ist null.");

			this.listener = listener;
			this.nodeId = nodeId;
		}

		/// <summary>
		/// used by rs client to deliver a (processed) serial event from rs</summary>
		/// <returns> returns data.</returns>
		public int getIntData() {
			return intData;
		}

		/// <summary>
		/// set the value of rsserviceitem (as an integer).
		/// </summary>
		/// <param name="intdata">Contains the integer value.</param>
		public void setIntData(int intData) {
			this.intData = intData;
			dataTyp = INT;
		}

		public double getDoubleData() {
			return doubleData;
		}

		public void setDoubleData(double doubleData) {
			this.doubleData = doubleData;
			dataTyp = DOUBLE;
		}

		public string getStrData() {
			return strData;
		}

		public void setStrData(string strData) {
			this.strData = strData;
			dataTyp = STRING;
		}

		public ServiceDataEventListener getServiceDataEventListener() {
			return listener;
		}

		/// <summary>
		/// Sends the rsServiceItem to the processData method
		/// </summary>
		public void fireServiceData() {
			listener.serviceDataEvent(this);
		}

		public int getNodeId() {
			return nodeId;
		}

		public int getIndex() {
			return index;
		}

		public void setIndex(int index) {
			this.index = index;
		}

		public bool isValue() {
			// dataTyp starts at -1, so before any setter runs this falls to default, logs a
			// warning and returns false.
			switch (dataTyp) {
			case STRING:
				// The parse result is thrown away; only whether it throws matters.
				try {
					MFormatter.parseDouble(strData);
				} catch (NumberFormatException) {
					return false;
				}
				return true;
			case INT:
				return true;
			case DOUBLE:
				// A double counts as a value unless it is NaN, for example after
				// setDoubleData(double.NaN).
				return !Double.IsNaN(doubleData);
			default:
				Debug.GetInstance().LogWarning(1, "Datatype is not valid.");
				return false;
			}
		}

		public double getValue() {
			// Mirrors isValue: an unparseable string and an unset type both give NaN instead of
			// throwing.
			switch (dataTyp) {
			case STRING:
				try {

					return MFormatter.parseDouble(strData);
				} catch (NumberFormatException) {
					return Double.NaN;
				}
			case INT:
				return (double) intData;
			case DOUBLE:
				return doubleData;
			default:
				Debug.GetInstance().LogWarning(1,
						"Datatype is not convertable to a value.");
				return Double.NaN;
			}
		}


        public bool equals(object obj)
        {
            // Two items are equal when their node id and listener match; stored data, index and
            // type are not compared.
            return ((RSServiceItem)obj).getNodeId() == getNodeId()
            && ((RSServiceItem)obj).getServiceDataEventListener().Equals(getServiceDataEventListener())
            ;
        }

        public object Clone()
        {
            ServiceDataEventListener listener = new NoOpServiceDataEventListener();

            RSServiceItem item = null;

            try
            {
                // MemberwiseClone copies every field, and then the listener is swapped so that the
                // clone never notifies the original listener.
                item = (RSServiceItem)MemberwiseClone();
                item.listener = listener;
            }

            catch (Exception)
            {
                // The fallback rebuilds the item field by field with the same no-op listener.
                item = new RSServiceItem(listener, nodeId);
                item.dataTyp = dataTyp;
                item.doubleData = doubleData;
                item.index = index;
                item.intData = intData;
                item.strData = strData;
            }

            return item;
        }

        /// <summary>
        /// Listener that does nothing with events, used only for clones.
        /// </summary>
        private class NoOpServiceDataEventListener : ServiceDataEventListener
        {
            public NoOpServiceDataEventListener()
            {
            }

            public override void serviceDataEvent(RSServiceItem rsServiceItem)
            {
            }
        }

        private ServiceDataEventListener listener;

        private readonly int nodeId;

        private string strData;

        private int intData;

        private double doubleData;

        /// <summary>
        /// -1 until setIndex is called.
        /// </summary>
        private int index = -1;

        private int dataTyp = -1;
	}
}
