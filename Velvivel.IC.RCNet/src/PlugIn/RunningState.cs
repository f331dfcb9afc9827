namespace Velvivel.IC.RCNet.PlugIn
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// Represents states of running.
    /// </summary>
    public enum RunningState
    {
        /// <summary>
        /// Module is ready for commands
        /// </summary>
        Ready,

        ///<summary>
        /// Module is busy and does not accept other commands
        ///</summary>
        Busy
    }
}
