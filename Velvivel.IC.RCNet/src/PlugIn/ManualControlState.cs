namespace Velvivel.IC.RCNet.PlugIn
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// Represents states of manual control.
    /// </summary>
    public enum ManualControlState
    {
        /// <summary>
        /// Module does not accept manual control commands
        /// </summary>
        Idle,

        ///<summary>
        /// Module does accept manual control commands
        ///</summary>
        Busy
    }
}
