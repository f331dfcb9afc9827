namespace Agilent.RapidControl.UI.MethodInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Specific events for the MethodControl interface.
    /// </summary>
    [ComVisible(false)]
    public interface IRCUIMethodControlEvents : IRCIFBase
    {
        /// <summary>
        /// A Direct Control Command needs to be sent to the instrument immediately.
        /// </summary>
        event DirectControlEventHandler DirectControl;

        /// <summary>
        /// A Request Response should be sent to the instrument.
        /// </summary>
        event RequestResponseEventHandler RequestResponse;
    }
}
