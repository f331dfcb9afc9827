using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Not COM visible, so COM clients reach these events only through interfaces that derive from
    /// this one.
    /// </summary>
    [ComVisible(false)]
    public interface IRCControlIFBaseEvents : IRCIFBase
    {
        /// <summary>
        /// Handles log error events from the device driver which are logged into the system log file.
        /// From within the Rapid Control Shell, the LogError event is defined as fololows.
        /// <code>Event LogError(ByVal errorCode As ELogErrorCodes, _
        /// ByVal errorMessage As String, ByVal ENerrorMessage As String)</code>
        /// </summary>
        event LogErrorEventHandler LogError;
        
        /// <summary>
        /// Informs the system of a device notification event.
        /// </summary>
        event DeviceNotificationEventHandler DeviceNotification;

        // ****************************************************************************
        // ++++ SYSTEM SERVICE Method Information Events ++++
        // ****************************************************************************
        /// <summary>
        /// Handles device driver requests resulted by user interface identified (device driver's Sdd file)
        /// behaviors.
        /// </summary>
        event Agilent.RapidControl.Types.DriverRequestEventHandler DriverRequest;
    }
}
