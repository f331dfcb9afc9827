using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface used to describe the state of the device when the device can be queried for it. For LC and CE instruments,
    /// the driver should return the device status by checking the instrument status in hardware. For Mass Spectrum instruments, the driver
    /// can send a command to the instrument to read the device activity (eg. Get Method). The device status is used in system to check
    /// if it is ready to be woken up to serve other requests, like baseline check.
    /// </summary>
    [ComVisible(true), Guid("811AA8AD-CE71-40eb-863A-B4C3DF2BFFE7"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlDeviceStatus : IRCControlIFBase
    {
        /// <summary>
        /// This is checked by the system about every 5 seconds to about every 60 seconds during postrun count down time to determine that when can the
        /// device be woken up for another GLP.
        /// </summary>
        /// <param name="xmlStatus"> Xml code of type IRCConfigDeviceStatusSchema. When LC/CE get device status like binary pump pressure,
        /// oven temperature, for mass spec, can send a command to instrument to wake it up.</param>
        void GetDeviceStatus(out string xmlStatus);
    }
}
