namespace Agilent.RapidControl.UI.PretreatInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Universal events of the pretreatment UIs.
    /// </summary>
    [ComVisible(false)]
    public interface IRCUIPretreatBaseEvents : IRCIFBase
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
