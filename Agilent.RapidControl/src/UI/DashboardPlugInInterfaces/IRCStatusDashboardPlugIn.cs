namespace Agilent.RapidControl.UI.DashboardPlugInInterfaces
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Plug-in of the status dashboard.
    /// </summary>
    [ComVisible(false)]
    public interface IRCStatusDashboardPlugIn
    {
        /// <summary>
        /// Resource dictionary of the plug-in.
        /// </summary>
        object PluginResourceDictionary {get;}

        /// <summary>
        /// Header information.
        /// </summary>
        IRCDeviceHeaderInformation DeviceHeaderInformation {get;}

        /// <summary>
        /// The header information changed.
        /// </summary>
        event EventHandler<EventArgs> HeaderInformationChangedEvent;

        /// <summary>
        /// Status bar information.
        /// </summary>
        IRCDeviceStatusBarInformation StatusBarInformation {get;}

        /// <summary>
        /// The status bar information changed.
        /// </summary>
        event EventHandler<EventArgs> StatusBarInformationChangedEvent;

        /// <summary>
        /// Device number.
        /// </summary>
        int DeviceNumber {get; set;}
    }
}
