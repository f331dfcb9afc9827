namespace Agilent.RapidControl.UI.MethodInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Universal events of the method UIs.
    /// </summary>
    [ComVisible(false)]
    public interface IRCUIMethodBaseEvents : IRCIFBase
    {
        /// <summary>
        /// Get optional Driver Info.
        /// </summary>
        event DriverRequestEventHandler DriverRequest;

        /// <summary>
        /// A Log Entry should be created with this message.
        /// </summary>
        event LogEntryEventHandler LogEntry;

        /// <summary>
        /// The expected trace should be updated.
        /// </summary>
        event UpdateExpectedTraceEventHandler UpdateExpectedTrace;
    }
}
