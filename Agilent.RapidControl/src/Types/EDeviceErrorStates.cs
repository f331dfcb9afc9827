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
        eNoError = 2,

        // Further names the drivers (012) use.
        eNoErrors = 3,
        Error = 4,
        NoError = 5,
        RCCONTROLDEVICEERRORSTATE_NOPROBLEM = 6,
        RCCONTROLDEVICEERRORSTATE_PROBLEM = 7,
        Unknown = 8
    }
}
