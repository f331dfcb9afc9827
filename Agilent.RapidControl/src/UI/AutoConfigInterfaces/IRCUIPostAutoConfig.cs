namespace Agilent.RapidControl.UI.AutoConfigInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Handles device information after auto configuration.
    /// </summary>
    [ComVisible(true), Guid("6B92CA28-0B22-4661-8DEB-8F46BF2A7ADC"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIPostAutoConfig : IRCIFBase
    {
        /// <summary>
        /// Gets the device information.
        /// </summary>
        /// <param name="deviceID">device identifiers</param>
        /// <param name="autoConfigSettings">auto configuration settings</param>
        void GetDeviceInformation([MarshalAs(UnmanagedType.SafeArray)] out string[] deviceID, [MarshalAs(UnmanagedType.SafeArray)] out string[] autoConfigSettings);

        /// <summary>
        /// Sets the device information.
        /// </summary>
        /// <param name="deviceID">device identifiers</param>
        /// <param name="autoConfigSettings">auto configuration settings</param>
        void SetDeviceInformation([MarshalAs(UnmanagedType.SafeArray)] string[] deviceID, [MarshalAs(UnmanagedType.SafeArray)] string[] autoConfigSettings);

        /// <summary>
        /// Displays Help.
        /// </summary>
        void ShowHelp();
    }
}
