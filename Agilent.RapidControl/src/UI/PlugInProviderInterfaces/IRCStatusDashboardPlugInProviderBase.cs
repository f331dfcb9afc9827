namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.ComponentProvider;

    /// <summary>
    /// Provider of status dashboard plug-ins.
    /// </summary>
    [ComVisible(true), Guid("B319538C-0F99-4ac5-9974-98DA9EE631E9"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCStatusDashboardPlugInProviderBase : IRCComponentProviderBase, IRCComponentProviderBaseEvents, IRCIFBase
    {
        /// <summary>
        /// Sets the status of a device.
        /// </summary>
        /// <param name="deviceId">device identifier</param>
        /// <param name="xmlStatus">status xml</param>
        void SetDeviceStatus(int deviceId, string xmlStatus);
    }
}
