using System;

namespace Velvivel.IC.Control.VADetector.Components
{

    using System.Collections.Generic;
    using Globalization = System.Globalization;

    public class USBServiceItem
    {
        /// <summary>
        /// Enums für die Arbeit mit der Queue vom S2
        /// </summary>
		public const int VALUE = 0;
		/// <summary>
		/// Meaning codes; CLEAR, MEMORIZE and QUERY reuse the values 3, 4 and 5 from MAX, INVALID
		/// and AUTO.
		/// </summary>
		public const int OFF = 1;
		public const int MIN = 2;
		public const int MAX = 3;
		public const int INVALID = 4;
		public const int AUTO = 5;
		public const int UNDEFINED = 9;
		public const int TRACE_ON = 1792;
		public const int TRACE_OFF = 2048;
		public const int CLEAR = 3;
		public const int MEMORIZE = 4;
		public const int QUERY = 5;

        private string did;

        private int pid;

        private int sid;

        private int nid;

        private int meaning;

        private int index;

        private int intValue;

        private double doubleValue;

        private string stringValue;

        private byte[] binValues;

        private List<ServiceListener> listeners;

        /// <summary>
        /// Used only by copy; it leaves the ids and meaning at 0 and the index at -1 until copy
        /// overwrites them.
        /// </summary>
        private USBServiceItem(int nodeId)
        {
            USBServiceItemX(0, 0, nodeId, 0, -1);
        }

        private void USBServiceItemX(int pid, int sid, int nid, int meaning, int index)
        {
            this.pid = pid;
            this.sid = sid;
            this.nid = nid;
            this.meaning = meaning;
            this.index = index;
            listeners = new List<ServiceListener>();
            // NaN marks "no double set", which isInt relies on.
            doubleValue = double.NaN;
        }

        public USBServiceItem(int pid, int sid, int nid, int meaning, int index)
        {
            this.pid = pid;
            this.sid = sid;
            this.nid = nid;
            this.meaning = meaning;
            this.index = index;
            listeners = new List<ServiceListener>();
            doubleValue = double.NaN;
        }

        /// <summary>
        /// Returns the string value of this serviceItem.
        /// @return The current value of this item as a string. The method {@link #isValue()} should return true, while this
        ///         method is able to provide a return value.
        /// </summary>
        public string getString()
        {
            return stringValue;
        }

        /// <summary>
        /// Sets the string value of this serviceItem.
        /// </summary>
        public void setString(string s)
        {
            stringValue = s;
        }

        /// <summary>
        /// Returns the binValue of this serviceItem.
        /// @return The current value of this item as a byte-array (hex-string). The method {@link #isValue()} should return true, while this
        ///         method is able to provide a return value.
        /// @since 1.7.6
        /// </summary>
        public byte[] getBinValues()
        {
            return binValues;
        }

        /// <summary>
        /// Set a new binValue for the serviceItem.
        /// @since 1.7.6
        /// </summary>
        public void setBinValues(byte[] binValues)
        {
            this.binValues = binValues;
        }

        /// <summary>
        /// Returns the id of the USB-Node (end-node) that is the destination of the Message. 
        /// </summary>
        public int getNodeId()
        {
            return nid;
        }

        /// <summary>
        /// Returns the index of the USB-Node (end-node) that is the destination of the Message. 
        /// </summary>
        public int getIndex()
        {
            return index;
        }

        /// <summary>
        /// Returns the identification of the destination device. 
        /// </summary>
        public string getId()
        {
            return did;
        }

		/// <summary>
		/// Sets the identification of the destination device. It is possible, that
		/// the identification is an empty string.
		/// 
		/// @since 1.4.0
		/// </summary>
		public void setId(string deviceId) {
			did = deviceId;
		}

		/// <summary>
		/// Gibt die ServiceID des Empfängers der Nachricht zurück (2. Steuble).
		/// 
		/// @return the ServiceID of the Destination of the Message (2. Steuble) 
		/// </summary>
		public int getServiceId() {
			return sid;
		}

		/// <summary>
		/// Returns the service-process-id of that message. This is the first octet
		/// of the steuble. If you send a message to the S3, you have to use 255 as
		/// service-process-id.
		/// 
		/// @return The id of the Process (1. Steuble) 
		/// </summary>
		public int getProcessId() {
			return pid;
		}

		/// <summary>
		/// Returns the type of that service. See the constants of this class.
		/// 
		/// @return The ID of the Service  
		/// @see #VALUE
		/// @see #OFF
		/// @see #MIN
		/// @see #MAX
		/// @see #INVALID
		/// @see #AUTO
		/// @see #UNDEFINED
		/// </summary>
		public int getMeaning() {
			return meaning;
		}

		/// <summary>
		/// Checks, whether the value of the item can be retrieved using the
		/// <code>int getInt()</code> or <code>double getDouble()</code> or both methods.
		/// 
		/// @return true, if this item is a value with a int or double value
		/// </summary>
		public bool isValue() {
			return meaning == VALUE;
		}

		/// <summary>
		/// set a new meaning (MEANING)
		/// </summary>
		public void setMeaning(int meaning) {
			this.meaning = meaning;
		}

		/// <summary>
		/// Changes the index of the end-node to an updated value
		/// 
		/// @param value
		///            the updated index
		/// </summary>
		public void setIndex(int index) {
			this.index = index;
		}

		public float getFloat()
        {
			// Typed getters throw InvalidValueException unless meaning is VALUE.
			if (isValue())
				return (float) doubleValue;
			else
				throw new InvalidValueException();
		}

        public double getDouble()
        {
			if (isValue())
				return doubleValue;
			else
				throw new InvalidValueException();
        }

        public int getInt()
        {
			if (isValue())
				return intValue;
			else
				throw new InvalidValueException();
		}

        public bool isInt()
        {
			// True while no double or float has been set, since doubleValue starts as NaN; setInt
			// alone does not change this.
			return double.IsNaN(doubleValue);
        }

        public int getListenerSize()
        {
			return listeners.Count;
		}

        public void addListener(ServiceListener sl)
        {
			if (sl == null)
			{
				throw new IllegalArgumentException("Paremeter ist null.");
			}
            // Compares by reference; adding the same listener twice is a no-op.
            for (int i = 0; i < listeners.Count; i++)
            {
                if (sl == listeners[i]) {
				return;
			}
			}
            listeners.Add(sl);
        }

        public bool removeListener(ServiceListener sl)
        {
			if (sl == null)
			{
				throw new IllegalArgumentException("Paremeter ist null.");
			}
			for (int i = 0; i < listeners.Count; i++)
			{
				if (listeners[i] == sl)
				{
					// Removes only the first matching entry; the add check means there is never
					// more than one.
					listeners.RemoveAt(i);
					return true;
				}
			}
			return false;
		}

		public void removeAllListener()
		{
            listeners.Clear();
        }

        public void fireEvent() {
			for (int i = 0; i < listeners.Count; i++){
                // Each listener gets its own copy, so a listener changing the item cannot affect
                // the others. binValues is shared between the copies, and stringValue and the
                // listeners are not copied.
                listeners[i].processItem(copy() );
            }
		}

		public void setInt(int i)
        {
			// Setting any number also sets meaning to VALUE, so isValue becomes true.
			meaning = VALUE;
			intValue = i;
		}

		public void setFloat(float f)
        {
			meaning = VALUE;
			// Stores the float widened to double, so getFloat returns the same float back.
			doubleValue = f;
		}

		public void setDouble(double d)
		{
			meaning = VALUE;
			doubleValue = d;
		}

		private USBServiceItem copy()
		{
			USBServiceItem item = new USBServiceItem(nid);
			item.did = did;
			item.pid = pid;
			item.sid = sid;
			item.meaning = meaning;
			item.index = index;
			item.intValue = intValue;
			item.doubleValue = doubleValue;
			item.binValues = binValues;
			return item;
		}

        public string toString()
        {
            string sInt = "";
			if (isValue())
            {
                if (isInt())
                {
                    sInt = intValue.ToString(Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    // Uses the current culture, unlike the int branch, so the decimal separator
                    // can differ between machines.
                    sInt = doubleValue.ToString();
                }
            }
			
			return string.Format("DeviceID: {0} | Prozess: {1} | Service: {2} | NodeID: {3} | Index: {4} | Value: {5}", did, pid, sid, nid, index, sInt);
        }

        [Serializable]
        public class InvalidValueException : Exception
        {
        }
    }
}
