namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Status dashboard plug-in that offers help.
    /// </summary>
    [ComVisible(false)]
    public interface IRCStatusDashboardPlugInHelp : IRCStatusDashboardPlugIn
    {
        /// <summary>
        /// Displays Help.
        /// </summary>
        void ShowHelp();
    }
}
