namespace Agilent.RapidControl.UI.ConfigInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Universal events of the configuration UIs.
    /// </summary>
    [ComVisible(false)]
    public interface IRCUIConfigBaseEvents : IRCIFBase
    {
        /// <summary>
        /// Get optional Driver Info.
        /// </summary>
        event DriverRequestEventHandler DriverRequest;

        /// <summary>
        /// A Log Entry should be created with this message.
        /// </summary>
        event LogEntryEventHandler LogEntry;
    }
}
