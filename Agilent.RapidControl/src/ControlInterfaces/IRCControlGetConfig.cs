using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface which lets the system download the hardware's current method.
    /// </summary>
    [ComVisible(true), Guid("63CEFC48-5473-4831-BF8F-60E488CA3182"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlGetConfig : IRCControlIFBase
    {
        /// <summary>
        /// Requests from the driver its settings.
        /// </summary>
        /// <param name="xmlConfig">An IRCConfigSettingSchema structure in XML information
        /// with specific additional technique parameters as defined in the driver's SDD file</param>
        void GetConfigSettings(out string xmlConfig);
    }
}
