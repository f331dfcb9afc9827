namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.ComponentProvider;

    /// <summary>
    /// Provider that reports changed plug-in actions.
    /// </summary>
    [ComVisible(false)]
    public interface IRCStatusDashboardPlugInsActionChanged : IRCComponentProviderBase, IRCComponentProviderBaseEvents, IRCIFBase
    {
        /// <summary>
        /// The actions changed.
        /// </summary>
        event EventHandler<ActionChangedEventArgs> ActionChangedEvent;
    }
}
