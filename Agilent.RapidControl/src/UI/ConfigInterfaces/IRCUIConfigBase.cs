namespace Agilent.RapidControl.UI.ConfigInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.DataInterfaces;

    /// <summary>
    /// Methods that are universal to the configuration UIs.
    /// </summary>
    [Guid("927A6040-3DDB-44a1-8E86-866BFB0B4B7B"), ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIConfigBase : IRCUIConfigBaseEvents, IRCIFBase
    {
        /// <summary>
        /// Sets the configuration settings.
        /// </summary>
        /// <param name="xmlConfigSettings">configuration xml</param>
        void SetConfigSettings(string xmlConfigSettings);

        /// <summary>
        /// Gets the configuration settings.
        /// </summary>
        /// <param name="xmlConfigSettings">configuration xml</param>
        void GetConfigSettings(out string xmlConfigSettings);

        /// <summary>
        /// Validates the configuration settings.
        /// </summary>
        /// <returns>True if successful, false if not.</returns>
        bool ValidateConfigSettings();

        /// <summary>
        /// Displays Help.
        /// </summary>
        void ShowHelp();

        /// <summary>
        /// Sets the connection information.
        /// </summary>
        /// <param name="connectionInfo">Connection Information parameters</param>
        void SetConnectionInfo(IRCConnectionInfo connectionInfo);

        /// <summary>
        /// Gets the connection information.
        /// </summary>
        /// <param name="connectionInfo">Connection Information parameters</param>
        void GetConnectionInfo(out IRCConnectionInfo connectionInfo);
    }
}
