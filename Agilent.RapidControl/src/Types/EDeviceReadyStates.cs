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
        eNotReady = 2,

        // Further names the drivers (012) use.
        Checking = 3,
        eNotReadyExceptInjectionIsPossible = 4,
        RCCONTROLDEVICEREADYSTATE_NOTREADY = 5,
        RCCONTROLDEVICEREADYSTATE_READYNOW = 6,
        Unknown = 7
    }
}
