/*
 * Abstract base for a device that holds an id, a name, a comment, a USB address and a packed type
 * code, and leaves Ready to each subclass. Close, Reset, PostInit and Setup are empty virtual
 * hooks, and Deletable and Editable default to true.
 */
using System;

namespace Velvivel.IC.Control.VADetector.mireria.device
{
    public abstract class Device
    {
        private int mId;
        private string mName;
        private string mComment;
        /// <summary>
        /// Serialization that honours NonSerialized skips both the type code and the USB address.
        /// </summary>
        [NonSerialized]
        private int mDeviceType;
        [NonSerialized]
        private int mUSBAddress;

        public abstract bool Ready { get; }

        public virtual string AliasName 
        {
            get { return mName; }
            set { mName = value; }
        }

        public virtual string Comment
        {
            get { return mComment; }
            set { mComment = value; }
        }

        public virtual int Id
        {
            get { return mId; }
            set { mId = value; }
        }

        public virtual int USBAdress
        {
            get { return mUSBAddress; }
            set { mUSBAddress = value; }
        }

        public virtual int DevType
        {
            // Keeps only the low 16 bits: a stored 0x00030002 reads as 2, while FullDevType
            // returns every bit.
            get { return mDeviceType & 0xFFFF; }
            set { mDeviceType = value; }
        }

        public virtual int FullDevType
        {
            get { return mDeviceType; }
        }

        public virtual Boolean Deletable
        {
            get { return true; }
        }

        public virtual Boolean Editable
        {
            get { return true; }
        }

        protected Device()
        {
        }

        protected Device(int usbAddress)
        {
            mUSBAddress = usbAddress;
            // Calls the virtual ToString before any id is set, so the name becomes "Device: 0"
            // unless a subclass overrides it.
            mName = this.ToString();
            mComment = string.Empty;
        }

        public virtual void Close()
        {
        }

        public virtual void Reset()
        {
        }

        public virtual void PostInit()
        {
        }

        public virtual void Setup()
        {
        }

        public override string ToString()
        {
            return "Device: " + mId;
        }

        public string ToSerial(int serialNo)
        {
            // Only formats the number, so 42 gives "42".
            return string.Empty + serialNo;
        }
    }
}
