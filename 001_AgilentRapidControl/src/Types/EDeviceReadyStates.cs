namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Ready state of a device.
    /// </summary>
    public enum EDeviceReadyStates
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        eUnknown = 0,

        /// <summary>
        /// Ready.
        /// </summary>
        eReady = 1,

        /// <summary>
        /// Not ready.
        /// </summary>
        eNotReady = 2
    }
}
