namespace Velvivel.IC.RCNet.PlugIn
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// Describes the back end column heater state.
    /// </summary>
    public enum ColumnHeaterOnOffState
    {
        /// <summary>
        /// off is 0, so a default ColumnHeaterOnOffState means off. Keep this order if the value is
        /// cast to or from int.
        /// </summary>
        off,
        on
    }
}
