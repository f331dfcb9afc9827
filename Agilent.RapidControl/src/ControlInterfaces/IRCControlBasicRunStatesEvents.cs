using System.Runtime.InteropServices;

using Agilent.RapidControl.Types;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Defines callback functions for asynchronously reporting device driver information.  In addition to the notification event defined in IRCControlIFBaseEvents, 
    /// these callbacks are used to return device driver states which are used by the base system to optimize the performance.
    /// </summary>
    [ComVisible(false)]
        public interface IRCControlBasicRunStatesEvents : IRCIFBase
    {
        /// <summary>
        /// Call-back function for returning device driver's new state - device Ready state.  Used to guarantee the device driver is in a safe state, and the corresponding tab is set to ready.
        /// </summary>
        event ReadyStateEventHandler SetDeviceReadyState;
        /// <summary>
        /// Call-back function for returning device driver's new state - device error state.  Used to guarantee the device driver is in a safe state, and the corresponding tab is set to error.
        /// </summary>
        event ErrorStateEventHandler SetDeviceErrorState;
        /// <summary>
        /// Call-back function for returning device driver's new state - device connection state. Used to reset the device connection if Control/Setting monitoring is
        ///enabled. (Note: Currently it is not used since the system will poll the device driver's connection state periodically, and it can be removed.)
        /// </summary>
        event ConnectionStateEventHandler SetDeviceConnectionState;
        /// <summary>
        /// Call-back function for returning device driver's new state - device run state.  Used to add flexibility and feedback for individual and group runs.  This call-back
        /// mechanism is preferred to set the run state in cases where the run state cannot be handled using input/output files.
        /// </summary>
        event RunStateEventHandler SetDeviceRunState;
    };

    /// <summary>
    /// States that the driver is either ready or not-ready to perform its tasks.
    /// </summary>
    /// <param name="state">Value of the <c>state</c> parameter can be one of the <se>EDeviceReadyStates</se>.</param>
    [ComVisible(false)]
    public delegate void ReadyStateEventHandler(EDeviceReadyStates state);

    /// <summary>
    /// States that the driver has entered an error state induced by an instrument problem (alarm or malfunctioning instrument), not an internal driver error.
    /// </summary>
    /// <param name="state">Value of the <c>state</c> parameter can be one of the <se>EDeviceErrorStates</se>.</param>
    [ComVisible(false)]
        public delegate void ErrorStateEventHandler(EDeviceErrorStates state);

    /// <summary>
    /// States that the driver is either connected or disconnected to the device (instrument).
    /// </summary>
    /// <param name="state">Value of the <c>state</c> parameter can be one of the <se>EDeviceConnectionStates</se>.</param>
    [ComVisible(false)]
        public delegate void ConnectionStateEventHandler(EDeviceConnectionStates state);

    /// <summary>
    /// States that the driver is either running or not running.
    /// </summary>
    /// <param name="state">Value of the <c>state</c> parameter can be one of the <se>EDeviceRunStates</se>.</param>
    [ComVisible(false)]
        public delegate void RunStateEventHandler(EDeviceRunStates state);

}
