namespace Agilent.RapidControl.UI.PretreatInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Specific events for the PretreatModifyState interface.
    /// </summary>
    [ComVisible(false)]
    public interface IRCUIPretreatModifyStateEvents : IRCIFBase
    {
        /// <summary>
        /// The settings have been modified.
        /// </summary>
        event DirtyEventHandler DirtyEvent;
    }
}
