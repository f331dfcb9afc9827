namespace Agilent.RapidControl.UI.StatusDashboardInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.UI.PlugInProviderInterfaces;

    /// <summary>
    /// The status dashboard.
    /// </summary>
    [Guid("196E0ECF-E4C5-4912-9870-8311D7069B52"),
    InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IRCStatusDashboard : IRCIFBase
    {
        /// <summary>
        /// Begins the configuration.
        /// </summary>
        void BeginConfiguration();

        /// <summary>
        /// Ends the configuration.
        /// </summary>
        void EndConfiguration();

        /// <summary>
        /// Sets the plug-in providers.
        /// </summary>
        /// <param name="plugInProviders">the providers</param>
        void SetPlugInProviders(IRCStatusDashboardPlugInProviderBase[] plugInProviders);

        /// <summary>
        /// Sets the position of a device plug-in.
        /// </summary>
        /// <param name="deviceId">device identifier</param>
        /// <param name="row">row</param>
        /// <param name="col">column</param>
        void SetPlugInPosition(int deviceId, int row, int col);
    }
}
