namespace Agilent.RapidControl.UI.ConfigInterfaces
{
    using System.Runtime.InteropServices;
    using Agilent.RapidControl.Types;

    /// <summary>
    /// Configuration UI for a Configuration Control.
    /// </summary>
    [ComVisible(true), Guid("5d6e6d9a-5b92-43c9-894c-9eef60e7e929"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCUIConfigControl : IRCUIConfigBase,
        IRCUIConfigBaseEvents,
        IRCUIConfigControlEvents
    {
        /// <summary>
        /// Response information needs to be returned to a Config UI after a user asks
        /// for a request response.  Please see <see cref="IRCUIConfigControlEvents.RequestResponse" />
        /// </summary>
        /// <param name="xmlResponse">Attribute is "Results" which contains data returning from
        /// the instrument</param>
        /// <remarks>
        /// <para>
        /// <i>Example Usage:</i> after firing a Request Response, a config UI can get resulting values
        /// a control has determined from an instrument as a response to a user
        /// request.
        /// </para>
        /// </remarks>
        void ReturnedRequestResponse([In, MarshalAs(UnmanagedType.BStr)]string xmlResponse);
    }
}
