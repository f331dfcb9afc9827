namespace Agilent.RapidControl.UI.PretreatInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Pretreatment ui interface, Modify State, may also inherit from other ui's
    /// </summary>
    [Guid("ea7f68d4-d463-4f54-94ac-9cad50985b58"), ComVisible(true),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIPretreatModifyState: IRCUIPretreatBase, IRCUIPretreatBaseEvents, IRCUIPretreatModifyStateEvents
    {
        /// <summary>
        /// Check if the pretreatment has been changed relative to the last 
        /// download request/response.
        /// </summary>
        /// <remarks>
        /// the method start with "Is"
        /// </remarks>
        /// <returns>true if changed.</returns>
        bool IsDirty();

        /// <summary>
        /// Readonly mode is activated when the parent is in mode other than
        /// eSource or eMS.  To make readonly mode different from ActiveX 
        /// readonly controls, new properties need to be defined.  But that will
        /// break 3.0 clients.
        /// </summary>
        /// <param name="readOnly">true to put ui in readonly mode (mode other than eSource and eMS)</param>
        void SetReadOnlyMode([In]bool readOnly);
    }
}
