namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Error state of a device.
    /// </summary>
    public enum EDeviceErrorStates
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        eUnknown = 0,

        /// <summary>
        /// Error.
        /// </summary>
        eError = 1,

        /// <summary>
        /// No error.
        /// </summary>
        eNoError = 2
    }
}
