namespace Velvivel.IC.RCNet.PlugIn
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// Describes the back end cooling state.
    /// </summary>
    public enum CoolingOnOffState
    {
        /// <summary>
        /// off is 0, so a default CoolingOnOffState means off. Reordering swaps the meaning of
        /// stored integers.
        /// </summary>
        off,
        on
    }
}
