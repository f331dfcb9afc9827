namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Readiness of a device for injection.
    /// </summary>
    public enum EDeviceReadyForInjection
    {
        /// <summary>
        /// Not ready.
        /// </summary>
        eDeviceNotReady = 0,

        /// <summary>
        /// Not ready, but injection is possible.
        /// </summary>
        eDeviceNotReadyButInjectable = 1,

        /// <summary>
        /// Ready.
        /// </summary>
        eDeviceReady = 2
    }
}
