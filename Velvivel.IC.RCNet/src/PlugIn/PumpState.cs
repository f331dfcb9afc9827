namespace Velvivel.IC.RCNet.PlugIn
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// Describes the back end pump on off state.
    /// </summary>
    public enum PumpState
    {
        /// <summary>
        /// off is 0, so a default PumpState means off. Reordering swaps the meaning of stored
        /// integers.
        /// </summary>
        off,
        on
    }
}
