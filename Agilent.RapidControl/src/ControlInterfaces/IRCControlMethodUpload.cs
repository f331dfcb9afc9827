using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface to upload hardware methods to the hardware.
    /// </summary>
    [ComVisible(true), Guid("A7ECAEA3-F195-48d4-A1ED-095AC84B0C89"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlMethodUpload : IRCControlIFBase
    {
        /// <summary>
        /// Request information of the last hardware method uploaded from the system to the driver.
        /// </summary>
        /// <param name="xmlMethod">The Hardware Method information</param>
        void UploadSettings(out string xmlMethod);
    }
}
