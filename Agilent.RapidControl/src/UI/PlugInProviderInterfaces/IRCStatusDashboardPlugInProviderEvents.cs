namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Events of a plug-in provider.
    /// </summary>
    [ComVisible(false)]
    public interface IRCStatusDashboardPlugInProviderEvents : IRCIFBase
    {
        /// <summary>
        /// A Direct Control Command needs to be sent to a device immediately.
        /// </summary>
        event UnifiedDirectControlEventHandler UnifiedDirectControl;

        /// <summary>
        /// A Request Response should be sent to a device.
        /// </summary>
        event UnifiedRequestResponseEventHandler UnifiedRequestResponse;
    }
}
