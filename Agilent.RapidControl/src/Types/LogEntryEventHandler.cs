namespace Agilent.RapidControl.Types
{
    using System.Runtime.InteropServices;
    /// <summary>
    /// A log entry should be created with this message.
    /// </summary>
    /// <param name="strLogMessage">localized message</param>
    /// <param name="strENErrorMessage">english message</param>
    [ComVisible(false)]
    public delegate void LogEntryEventHandler(string strLogMessage, string strENErrorMessage);
}
