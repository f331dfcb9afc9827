namespace Agilent.RapidControl.UI.ConfigInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Specific events for the ConfigModifyState interface.
    /// </summary>
    [ComVisible(false)]
    public interface IRCUIConfigModifyStateEvents : IRCIFBase
    {
        /// <summary>
        /// The settings have been modified.
        /// </summary>
        event DirtyEventHandler DirtyEvent;
    }
}
