using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface for requesting a change to the hardware post-run extension time. This interface
    /// should only be defined if the hardware provides such capability.
    /// </summary>
    [ComVisible(true), Guid("F8777A9E-BDA0-485d-9191-BBA442AAFD3C"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlExtendRun : IRCControlIFBase
    {
        /// <summary>
        /// This function is called from system (only when the hardware supports extendable post-run time is defined in driver) 
        /// to instruct the driver to extend the hardware post-run extension time to the requested value.
        /// </summary>
        /// <param name="extendTime">Run time extension in minutes</param>
        void ExtendRun(double extendTime);
    }
}
