namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.UI.DashboardPlugInInterfaces;

    /// <summary>
    /// Access to the plug-ins of a provider.
    /// </summary>
    [ComVisible(false)]
    public interface IRCStatusDashboardPlugInProviderPlugInAccess
    {
        /// <summary>
        /// Gets the plug-ins.
        /// </summary>
        /// <returns>the plug-ins</returns>
        IRCStatusDashboardPlugIn[] GetPlugIns();

        /// <summary>
        /// Basic states.
        /// </summary>
        IRCStatusDashboardPlugInProviderBasicStates BasicStates {get;}

        /// <summary>
        /// The basic states changed.
        /// </summary>
        event EventHandler<EventArgs> BasicStatesChangedEvent;
    }
}
