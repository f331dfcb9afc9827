namespace Velvivel.IC.RCNet.SignalDataProvider
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// Class that represents a double resource key.
    /// </summary>
    public interface IDoubleTraceValue:ITraceValue
    {
        #region Public Properties and Indexers
        /// <summary>
        /// The trace's current value, identified by the DeviceNumber and TraceNumber inherited from
        /// ITraceValue.
        /// </summary>
        double Value { get; }
        #endregion Public Properties and Indexers
    }
}
