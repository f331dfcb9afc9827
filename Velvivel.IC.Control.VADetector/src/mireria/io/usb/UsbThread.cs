namespace Velvivel.IC.Control.VADetector.mireria.io.usb
{
    using ThreadClass = Velvivel.IC.Control.VADetector.mireria.device.mdevices.SupportClass.ThreadClass;

    /// <summary>Monitors the number of attached USB devices (hot-plugging).</summary>
    public class UsbThread
        : ThreadClass
    {
        #region "Properties"

        /// <summary>Returns whether the USB driver has enumerated.
        /// This is done after plugging a device and after a hardware reset.</summary>
        public static extern bool Enumerated { get; }

        public static extern bool Slave { get; }

        #endregion

        /// <summary>
        /// The name identifies this thread, for example when debugging.
        /// </summary>
        public UsbThread() : base("JTh_UsbThread")
        {
        }

        /// <summary>
        /// Extern with no shown binding, so nothing more can be said about what it returns.
        /// </summary>
        public static extern bool HasChanged();

        public static extern bool HasEnumerated();

        #region "Implementation of Runnable"

        /// <summary>Polls whether USB device configuration has changed</summary>
        public extern void RunThread();
        #endregion
    }
}
