namespace Agilent.RapidControl.UI.MethodInterfaces
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Method UI with direct control and request response commands.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true),
    Guid("032B2E37-F2FD-4065-8699-F0C38BAD1CCB")]
    public interface IRCUIMethodControl : IRCUIMethodBase, IRCUIMethodBaseEvents, IRCUIMethodControlEvents, IRCIFBase
    {
        /// <summary>
        /// Sets the device status.
        /// </summary>
        /// <param name="xmlStatus">status xml</param>
        void SetDeviceStatus(string xmlStatus);

        /// <summary>
        /// Returns the results of a Request Response.
        /// </summary>
        /// <param name="xmlResponse">response xml</param>
        void ReturnedRequestResponse(string xmlResponse);
    }
}
