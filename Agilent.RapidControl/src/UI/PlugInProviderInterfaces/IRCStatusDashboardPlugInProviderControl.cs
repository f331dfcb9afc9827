namespace Agilent.RapidControl.UI.PlugInProviderInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.ComponentProvider;

    /// <summary>
    /// Plug-in provider that sends commands to the instrument.
    /// </summary>
    [Guid("57FD7A6F-C9D1-4dec-B938-0F8A15C9BE27"),
    InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IRCStatusDashboardPlugInProviderControl : IRCComponentProviderBase, IRCComponentProviderBaseEvents, IRCStatusDashboardPlugInProviderEvents, IRCIFBase
    {
        /// <summary>
        /// Returns the results of a Request Response.
        /// </summary>
        /// <param name="deviceNum">Device number</param>
        /// <param name="xmlResponse">response xml</param>
        void ReturnedRequestResponse(int deviceNum, string xmlResponse);
    }
}
