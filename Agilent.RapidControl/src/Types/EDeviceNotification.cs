namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Kind of device notification.
    /// </summary>
    public enum EDeviceNotification
    {
        /// <summary>
        /// Configuration changed.
        /// </summary>
        eConfigChanged = 0,

        /// <summary>
        /// Method changed.
        /// </summary>
        eMethodChanged = 1,

        /// <summary>
        /// Pretreatment changed.
        /// </summary>
        ePretreatChanged = 2,

        // Further names the drivers (012) use.
        eInstrumentConfig = 3,
        eInstrumentMethod = 4,
        RCCONTROLDEVICEN_CONFIGSETTINGS = 5,
        RCCONTROLDEVICEN_METHODSETTINGS = 6
    }
}
