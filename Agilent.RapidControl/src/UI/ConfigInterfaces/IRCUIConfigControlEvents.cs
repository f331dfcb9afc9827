namespace Agilent.RapidControl.UI.ConfigInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Specific events for the ConfigControl interface.
    /// </summary>
    /// <remarks>
    /// <i>Implementation Note:</i> This interface contains all the universal event declarations
    /// from the <see cref="IRCUIConfigBaseEvents" /> interface, but it is not inheriting them, so that there isn't
    /// the ambiguity of whether or not the <see cref="IRCUIConfigBaseEvents" />should be implemented naturally.
    /// Other concrete interfaces inherit from both or either of the <see cref="Agilent.RapidControl.UI.ConfigInterfaces.IRCUIConfigControlEvents" /> or
    /// <see cref="Agilent.RapidControl.UI.ConfigInterfaces.IRCUIConfigModifyStateEvents" />interfaces to indicate that they implement the specific events, while the
    /// <see cref="IRCUIConfigBaseEvents" /> interface name is reserved as an indication that the UI implements all of the universal events.
    /// </remarks>
    [ComVisible(false)]
    public interface IRCUIConfigControlEvents: IRCIFBase
    {
        /// <summary>
        /// A Direct Control Command needs to be sent to the instrument immediately.
        /// </summary>
        /// <remarks>
        /// This event could typically be used for sending a reset or standby command,
        /// because it can be used outside the method execution.
        /// </remarks>
        event DirectControlEventHandler DirectControl;

        /// <summary>
        /// A Request Response should be sent to the instrument after user action.
        /// </summary>
        event RequestResponseEventHandler RequestResponse;
    }
}
