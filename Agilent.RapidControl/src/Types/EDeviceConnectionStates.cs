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
        eMonitor = 3,

        // Further names the drivers (012) use.
        Connected = 4,
        Connecting = 5,
        Disconnected = 6,
        Disconnecting = 7,
        eAttemptingToConnect = 8,
        eDeviceOnline = 9,
        eNoDeviceDetected = 10,
        eUsedOutsideSequence = 11,
        RCCONTROLDEVICECONNECTIONSTATE_CONNECTED = 12,
        RCCONTROLDEVICECONNECTIONSTATE_CONNECTED_WARNING = 13,
        RCCONTROLDEVICECONNECTIONSTATE_NOTCONNECTABLE = 14,
        RCCONTROLDEVICECONNECTIONSTATE_NOTCONNECTED = 15,
        Unknown = 16
    }
}
