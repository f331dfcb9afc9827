namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    using System;
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.ComponentProvider;

    /// <summary>
    /// Provider that reports runtime changes.
    /// </summary>
    [ComVisible(false)]
    public interface IRCStatusDashboardPlugInsRuntimeChanged : IRCComponentProviderBase, IRCComponentProviderBaseEvents, IRCIFBase
    {
        /// <summary>
        /// The runtime changed.
        /// </summary>
        event EventHandler<RuntimeChangedEventArgs> RuntimeChangedEvent;
    }
}
