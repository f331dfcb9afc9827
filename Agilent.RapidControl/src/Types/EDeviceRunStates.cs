namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Run state of a device.
    /// </summary>
    public enum EDeviceRunStates
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        eUnknown = 0,

        /// <summary>
        /// Standby.
        /// </summary>
        eRStandby = 1,

        /// <summary>
        /// Idle.
        /// </summary>
        eRIdle = 2,

        /// <summary>
        /// Prerun.
        /// </summary>
        eRPrerun = 3,

        /// <summary>
        /// Injecting.
        /// </summary>
        eRInjecting = 4,

        /// <summary>
        /// Run.
        /// </summary>
        eRRun = 5,

        /// <summary>
        /// Postrun.
        /// </summary>
        eRPostrun = 6,

        /// <summary>
        /// Tune.
        /// </summary>
        eTune = 7,

        /// <summary>
        /// Tune with data.
        /// </summary>
        eTuneWithData = 8,

        // Further names the drivers (012) use.
        eRIdleSetup = 9,
        eRPostRun = 10,
        eRPreparing = 11,
        eRRunning = 12,
        eRStarting = 13,
        Initializing = 14,
        Postrun = 15,
        RCCONTROLDEVICERUNSTATE_IDLE = 16,
        RCCONTROLDEVICERUNSTATE_INITIALIZING = 17,
        RCCONTROLDEVICERUNSTATE_NOTRUNNING = 18,
        RCCONTROLDEVICERUNSTATE_PREPARINGRUN = 19,
        RCCONTROLDEVICERUNSTATE_RUNNING = 20,
        RCCONTROLDEVICERUNSTATE_RUNPOSTREP = 21,
        Restricted = 22,
        Unknown = 23
    }
}
