namespace Velvivel.IC.RCNet.UnifiedMethod
{
    #region using

    using Agilent.RapidControl.Types;

    #endregion

    /// <summary>
    /// Interface that is used to wire up events for unified method
    /// </summary>
    internal interface IUnifiedMethodBaseEvents
    {
        /// <summary>
        /// Get or set the driver request event handler.
        /// </summary>
        event DriverRequestEventHandler DriverRequest;

        /// <summary>
        /// Event raised when a log entry is requested.
        /// </summary>
        event LogEntryEventHandler LogEntry;

        /// <summary>
        /// Event raised when the expected trace changes in the method editor.
        /// </summary>
        event UpdateExpectedTraceEventHandler UpdateExpectedTrace;
    }
}
