namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    /// <summary>
    /// Runtime state.
    /// </summary>
    public enum RuntimeStateEnum
    {
        /// <summary>
        /// Idle.
        /// </summary>
        Idle = 0,

        /// <summary>
        /// Active.
        /// </summary>
        Active = 1,

        // Further names the drivers (012) use.
        notApplicable = 2,
        ready = 3,
        Running = 4
    }
}
