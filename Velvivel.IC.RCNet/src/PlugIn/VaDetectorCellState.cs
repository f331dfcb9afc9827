namespace Velvivel.IC.RCNet.PlugIn
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// Describes the cell on off state.
    /// </summary>
    public enum VaDetectorCellState
    {
        /// <summary>
        /// off is 0, so a default VaDetectorCellState means off. Reordering swaps the meaning of
        /// stored integers.
        /// </summary>
        off,
        on
    }
}
