namespace Velvivel.IC.RCNet.SignalDataProvider
{
    #region Using Directives


    #endregion Using Directives

    /// <summary>
    /// Interface to inspect a resource containing a trace.
    /// </summary>
    public interface ITraceValue
    {
        #region Public Properties and Indexers

        /// <summary>
        /// Get the device number.
        /// </summary>
        int DeviceNumber { get; }

        /// <summary>
        /// Get the trace number.
        /// </summary>
        int TraceNumber { get; }

        #endregion Public Properties and Indexers
    }
}
