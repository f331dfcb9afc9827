namespace Agilent.RapidControl.UI.MethodInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Specific events for the MethodModifyState interface.
    /// </summary>
    [ComVisible(false)]
    public interface IRCUIMethodModifyStateEvents : IRCIFBase
    {
        /// <summary>
        /// The settings have been modified.
        /// </summary>
        event DirtyEventHandler DirtyEvent;
    }
}
