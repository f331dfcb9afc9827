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
        ePretreatChanged = 2
    }
}
