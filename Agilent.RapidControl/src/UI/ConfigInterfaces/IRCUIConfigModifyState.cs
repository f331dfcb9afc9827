namespace Agilent.RapidControl.UI.ConfigInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Configuration UI with modify state.
    /// </summary>
    [ComVisible(true), Guid("e3948364-eb3e-44a8-9a93-8f89e750a04f"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIConfigModifyState :IRCUIConfigBase,
        IRCUIConfigBaseEvents,
        IRCUIConfigModifyStateEvents
    {
        /// <summary>
        /// Indicates whether or not this ConfigModifyState UI is dirty, or has been
        /// modified since the last downloaded DeviceConfig.
        /// </summary>
        /// <returns>
        /// true if the user has modified the settings since the last download, false if not.
        /// </returns>
        /// <remarks>
        /// <para>
        /// <i>Implementation Guideline:</i> Download action should reset the state
        /// of this interface to false such that the caller can call this method to find out
        /// if it needs to redownload the ConfigModifyState UI settings into the configuration.
        /// </para>
        /// </remarks>
        bool IsDirty();

        /// <summary>
        /// Set the readonly mode
        /// </summary>
        /// <param name="readOnly">true to put ui in readonly mode (mode other than eSource and eMs)</param>
        /// <remarks>
        /// <para>
        /// <i>Implementation Guideline:</i> Readonly mode is activated when the parent is in a mode other than
        /// eSource or eMS.  To have readonly mode be different from ActiveX
        /// readonly controls, new properties must be defined.  This would break
        /// 3.0 clients.
        /// </para>
        /// </remarks>
        void SetReadOnlyMode([In]bool readOnly);
    }
}
