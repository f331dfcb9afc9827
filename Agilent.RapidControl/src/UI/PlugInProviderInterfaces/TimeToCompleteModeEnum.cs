namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    /// <summary>
    /// Mode of the time to complete.
    /// </summary>
    public enum TimeToCompleteModeEnum
    {
        /// <summary>
        /// A time is given.
        /// </summary>
        Time = 0,

        /// <summary>
        /// Infinite.
        /// </summary>
        Infinity = 1,

        // Further names the drivers (012) use.
        FiniteTime = 2,
        inaccurate = 3,
        InfinityTime = 4,
        unknown = 5
    }
}
