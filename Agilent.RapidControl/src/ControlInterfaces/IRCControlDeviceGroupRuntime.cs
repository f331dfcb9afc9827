using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Identifies the accrued group (method) runtime to the driver.
    /// </summary>
    [ComVisible(true), Guid("99B5B291-67B6-41e1-8EF9-FCFAA3F2CB85"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlDeviceGroupRuntime : IRCControlIFBase
    {
        /// <summary>
        /// Lets the driver know how long the device has been running.  This alerts the driver of the 
        /// accumulated run time.
        /// </summary>
        /// <param name="deviceRuntime">Device run time</param>
        void SetDeviceRuntime(double deviceRuntime);
    }
}
