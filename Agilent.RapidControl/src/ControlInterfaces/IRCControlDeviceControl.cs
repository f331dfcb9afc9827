using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface defining control methods available to the device.
    /// </summary>
    [ComVisible(true), Guid("7D847E06-1F04-487f-B0E4-0FEA4321FEF0"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlDeviceControl : IRCControlIFBase
    {
        /// <summary>
        /// Allows the user to define device control methods directly for a device or set of devices. 
        /// Use of this function would allow device control without starting a run.  Device clamping
        /// must still be handled through the defined device clamp methods of the device control.
        /// </summary>
        /// <param name="xmlDirectInfo">XML defined commands and responses based on the control
        /// device SDD definitions. The driver may perform state processing for the device</param>
        void DoDirectControl(string xmlDirectInfo);

        
        /// <summary>
        /// Allows the user to define device control methods directly for a device or set of devices 
        /// and for the device driver to return a response to the request. Use of this function would 
        /// allow device control without starting a run. Device clamping must still be handled through 
        /// the defined device clamp methods of the device control.
        /// </summary>
        /// <param name="xmlRequest">XML defined request based on the control device SDD definitions.
        /// The driver may perform state processing for the device.</param>
        /// <param name="xmlResponse">XML defined response based on the control device SDD definitions
        /// to the device driver's request</param>
        void DoRequestResponse(string xmlRequest, out string xmlResponse);
    }
}
