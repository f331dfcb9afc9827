namespace Velvivel.IC.RCNet.PlugIn
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// Describes the back end compressor state.
    /// </summary>
    public enum CompressorOnOffState
    {
        /// <summary>
        /// off is 0, so a default CompressorOnOffState means off. Reordering swaps the meaning of
        /// stored integers.
        /// </summary>
        off,
        on
    }
}
