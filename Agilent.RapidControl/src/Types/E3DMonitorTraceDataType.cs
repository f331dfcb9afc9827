namespace Agilent.RapidControl.Types
{
    /// <summary>
    /// Data type of a 3D monitor trace.
    /// </summary>
    public enum E3DMonitorTraceDataType
    {
        /// <summary>
        /// Discrete data.
        /// </summary>
        eDiscrete = 1,

        /// <summary>
        /// Continuous data.
        /// </summary>
        eContinuous = 2
    }
}
