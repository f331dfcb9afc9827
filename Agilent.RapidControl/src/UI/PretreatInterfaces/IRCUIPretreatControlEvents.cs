namespace Agilent.RapidControl.UI.PretreatInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// This interface contains all the event declarations used by the Pretreatment UI to
    /// indicate conditions to the Control Interface.  This interface is inherited
    /// by the IRCUIPretreatControl interface.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <i>Implementation Note:</i> This interface contains all the universal event declarations
    /// from the <see cref="IRCUIPretreatBaseEvents" /> interface, but it is not inheriting 
    /// them, so that there isn't
    /// the ambiguity of whether or not the 
    /// <see cref="IRCUIPretreatBaseEvents" /> should be implemented naturally.
    /// Other concrete interfaces inherit from both or either of the 
    /// <see cref="Agilent.RapidControl.UI.PretreatInterfaces.IRCUIPretreatControlEvents" /> or
    /// <see cref="Agilent.RapidControl.UI.PretreatInterfaces.IRCUIPretreatModifyStateEvents" />
    /// interfaces to indicate that they implement the specific events, while the 
    /// <see cref="IRCUIPretreatBaseEvents" /> interface name is reserved as an indication 
    /// that the UI implements all of the universal events.
    /// </para>
    /// </remarks>
    [ComVisible(false)]
    public interface IRCUIPretreatControlEvents: IRCIFBase
    {
        /// <summary>
        /// A Direct Control Command needs to be sent to the instrument immediately.
        /// This event could typically be used for sending a reset or standby command,
        /// because it can be used during pretreatment.
        /// </summary>
        event DirectControlEventHandler DirectControl;

        /// <summary>
        /// A set of request/response commands have been sent to the instrument.
        /// </summary>
        event RequestResponseEventHandler RequestResponse;
    }
}
