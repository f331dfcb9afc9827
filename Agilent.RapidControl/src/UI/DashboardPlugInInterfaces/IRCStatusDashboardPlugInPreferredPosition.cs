namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Status dashboard plug-in with a preferred position.
    /// </summary>
    [ComVisible(false)]
    public interface IRCStatusDashboardPlugInPreferredPosition : IRCStatusDashboardPlugIn
    {
        /// <summary>
        /// Row.
        /// </summary>
        int Row {get;}

        /// <summary>
        /// Column.
        /// </summary>
        int Column {get;}
    }
}
