namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Connection state of a device.
    /// </summary>
    public enum EDeviceConnectionStates
    {
        /// <summary>
        /// Not initialized.
        /// </summary>
        eNotInitialized = 0,

        /// <summary>
        /// Online.
        /// </summary>
        eOnline = 1,

        /// <summary>
        /// Offline.
        /// </summary>
        eOffline = 2,

        /// <summary>
        /// Monitor.
        /// </summary>
        eMonitor = 3
    }
}
