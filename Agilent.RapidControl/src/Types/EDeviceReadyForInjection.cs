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
        eDeviceReady = 2,

        // Further names the drivers (012) use.
        DEVICE_NOT_READY_FOR_INJECTION = 3,
        DEVICE_READY_FOR_INJECTION = 4,
        EDeviceDEVICENOTSPECIFICALLYREADYFORINJECTION = 5,
        eNotInitialized = 6,
        eNotReady = 7,
        eReady = 8,
        Ready = 9
    }
}
