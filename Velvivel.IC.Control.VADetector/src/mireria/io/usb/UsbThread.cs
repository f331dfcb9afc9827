namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
    using ThreadClass = Velvivel.IC.Control.VADetector.mireria.device.mdevices.SupportClass.ThreadClass;

    /// <summary>Monitors the number of attached USB devices (hot-plugging).</summary>
    public class UsbThread
        : ThreadClass
    {
        #region "Properties"

        /// <summary>Whether the USB driver has enumerated (after plugging a device and after a
        /// hardware reset); not supported, see HasChanged.</summary>
        public static bool Enumerated { get { throw new System.NotSupportedException(); } }

        public static bool Slave { get { throw new System.NotSupportedException(); } }

        #endregion

        /// <summary>
        /// The name identifies this thread, for example when debugging.
        /// </summary>
        public UsbThread() : base("JTh_UsbThread")
        {
        }

        /// <summary>
        /// The USB driver here reports no configuration changes, so this and the other members
        /// are not supported.
        /// </summary>
        public static bool HasChanged()
        {
            throw new System.NotSupportedException();
        }

        public static bool HasEnumerated()
        {
            throw new System.NotSupportedException();
        }

        #region "Implementation of Runnable"

        /// <summary>Would poll whether USB device configuration has changed; not supported.</summary>
        public void RunThread()
        {
            throw new System.NotSupportedException();
        }
        #endregion
    }
}
