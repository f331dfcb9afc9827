namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Status dashboard plug-in that provides its status xml.
    /// </summary>
    [ComVisible(false)]
    public interface IRCStatusDashboardPlugInShowStatus : IRCStatusDashboardPlugIn
    {
        /// <summary>
        /// Status xml.
        /// </summary>
        string StatusXml {get;}
    }
}
