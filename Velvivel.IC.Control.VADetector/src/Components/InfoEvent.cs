/*
 * Holds one info value reported for a device, keyed by device id and index, together with flags
 * for validity and auto event. The public constructors take a USB service item, an RS service item
 * or plain text. Each chains to the protected constructor, which starts the event as valid, then
 * rejects a null argument and stores the value as text. Events built from an item are marked as
 * auto events, those built from text are not.
 */
using Velvivel.IC.Control.VADetector.Utilities;

namespace Velvivel.IC.Control.VADetector.Components
{
    public partial class InfoEvent : DevEventIF
    {
        private readonly string deviceId;
        private readonly int index;
        private bool valid;
        private bool isAutoEvent;
        private string value;


        protected InfoEvent(string deviceId, int index)
        {
            this.deviceId = deviceId;
            this.index = index;
            this.valid = true;
        }

        public InfoEvent(string deviceId, int index, USBServiceItem item)
            : this(deviceId, index)
        {
            if (item == null)
            {
                throw new IllegalArgumentException("Parameter item ist null.");
            }

            setValue(item);
            isAutoEvent = true;
        }

        public InfoEvent(string deviceId, int index, RSServiceItem item) : this(deviceId, index)
        {
             if (item == null)
			{
				throw new IllegalArgumentException("Parameter item ist null.");
			}

            setValue(item);
            isAutoEvent = true;
        }
        
        public InfoEvent(string deviceId, int index, string value): this(deviceId, index)
        {
            if (value == null)
			{
				throw new IllegalArgumentException("Parameter item ist null.");
			}

            setValue(value);
            isAutoEvent = false;   
        }

        public string getDeviceId()
        {
            return deviceId;
        }

        public int getIndex()
        {  
            return index;
        }

        public bool IsAutoEvent()
        {
            return isAutoEvent;
        }

        public bool isValid()
        {
            return valid;
        }

        protected void setAutoEvent(bool isAutoEvent)
        {
            this.isAutoEvent = isAutoEvent;
        }

        /// <summary>
        /// Clearing the flag logs a message at level 5 before storing it; setting it true logs
        /// nothing.
        /// </summary>
        protected void setValid(bool valid)
        {
            if (!valid)
            {
                Debug.GetInstance().Log(5, "Der Wert ist als ungültig markiert worden.");
            }

            this.valid = valid;
        }

        /// <summary>
        /// Takes the item's value as text; an item without a value (off, invalid, ...) marks the
        /// event invalid.
        /// </summary>
        protected void setValue(USBServiceItem item)
        {
            // Returning here leaves the stored value unchanged, which is null for a newly built
            // event.
            if (!item.isValue())
            {
                setValid(false);
                return;
            }
            // Text wins over numbers; numbers use the invariant culture, so 2.5 becomes "2.5"
            // whatever the current culture.
            if (item.getString() != null)
            {
                setValue(item.getString());
            }
            else if (item.isInt())
            {
                setValue(item.getInt().ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            else
            {
                setValue(item.getDouble().ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        protected void setValue(RSServiceItem item)
        {
            // Uses the string data when it is not null, otherwise the int data formatted with the
            // invariant culture.
            setValue(item.getStrData() ?? item.getIntData().ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        protected void setValue(string value)
        {
            this.value = value;
        }
    }
}
