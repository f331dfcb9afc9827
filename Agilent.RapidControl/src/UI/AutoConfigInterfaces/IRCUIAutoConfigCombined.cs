namespace Agilent.RapidControl.UI.AutoConfigInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Auto configuration used in a combined configuration UI.
    /// </summary>
    [ComVisible(true), Guid("E49E2420-4ABD-4b2b-9169-0D8F4A71D72D"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIAutoConfigCombined : IRCUIAutoConfig, IRCIFBase
    {
        /// <summary>
        /// Tells the UI that it is used in a combined configuration UI.
        /// </summary>
        void UsingCombinedConfigUI();
    }
}
