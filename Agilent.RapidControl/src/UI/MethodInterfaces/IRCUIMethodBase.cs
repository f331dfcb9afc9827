namespace Agilent.RapidControl.UI.MethodInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Methods that are universal to the method UIs.
    /// </summary>
    [Guid("1049EED9-4B16-4b17-8200-A23D943E6B4D"), ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIMethodBase : IRCUIMethodBaseEvents, IRCIFBase
    {
        /// <summary>
        /// Sets the configuration settings.
        /// </summary>
        /// <param name="xmlConfigSettings">configuration xml</param>
        void SetConfigSettings(string xmlConfigSettings);

        /// <summary>
        /// Sets the method settings.
        /// </summary>
        /// <param name="xmlMethodSettings">method xml</param>
        void SetMethodSettings(string xmlMethodSettings);

        /// <summary>
        /// Gets the method settings.
        /// </summary>
        /// <param name="xmlMethodSettings">method xml</param>
        void GetMethodSettings(out string xmlMethodSettings);

        /// <summary>
        /// Validates the method settings.
        /// </summary>
        /// <returns>True if successful, false if not.</returns>
        bool ValidateMethodSettings();

        /// <summary>
        /// Displays Help.
        /// </summary>
        void ShowHelp();

        /// <summary>
        /// Activates a tab of the UI.
        /// </summary>
        /// <param name="deviceType">device type</param>
        /// <param name="data">tab data</param>
        void ActivateTab(int deviceType, int data);
    }
}
