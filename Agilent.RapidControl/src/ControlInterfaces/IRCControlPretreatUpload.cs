using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface to upload pretreat information to the driver
    /// </summary>
    [ComVisible(true), Guid("71486E07-E0A8-4445-841B-0EA0BA4A4B98"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlPretreatUpload : IRCControlIFBase
    {
        /// <summary>
        /// Request information of the last pretreat setting uploaded from the system to the driver.
        /// </summary>
        /// <param name="xmlPretreat">The Hardware Method information</param>
        void UploadPretreatSettings(out string xmlPretreat);
    }
}
