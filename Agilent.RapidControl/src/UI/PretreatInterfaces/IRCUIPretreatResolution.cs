namespace Agilent.RapidControl.UI.PretreatInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Pretreatment UI that resolves a pretreatment.
    /// </summary>
    [ComVisible(true), Guid("0020FF0D-42BE-4a65-8808-73BC3996310D"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIPretreatResolution : IRCUIPretreatBase, IRCUIPretreatBaseEvents, IRCIFBase
    {
        /// <summary>
        /// Resolves a pretreatment.
        /// </summary>
        /// <param name="xmlPretreatSettings">pretreatment xml</param>
        void ResolvePretreat(string xmlPretreatSettings);
    }
}
