namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Activity state of a device.
    /// </summary>
    public enum ERCDeviceActivityState
    {
        /// <summary>
        /// Inactive.
        /// </summary>
        eInactive = 0,

        /// <summary>
        /// Active.
        /// </summary>
        eActive = 1
    }
}
