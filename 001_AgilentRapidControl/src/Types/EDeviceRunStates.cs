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
        eTuneWithData = 8
    }
}
