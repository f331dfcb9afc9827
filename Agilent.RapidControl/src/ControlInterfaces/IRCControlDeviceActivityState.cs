using System;
using System.Runtime.InteropServices;
using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Defines an interface for the system to inform a module of the current device activity state.
    /// </summary>
    [ComVisible(true), Guid("1C673DF3-38AB-4ead-BABB-8FA332FCFB5E"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlDeviceActivityState
    {
        /// <summary>
        /// Informs a module if the device is currently executing a run or not.
        /// </summary>
        /// <param name="eState">Run state of the device</param>
        void SetDeviceActivityState(ERCDeviceActivityState eState);
    }
}
