using System;
using System.Runtime.InteropServices;


using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ControlInterfaces
{
    // This interface defines a callback function which will be called when the system detects change in device run state.
    /// <summary>
    /// Defines an interface for a control module to return driver specific state information.
    /// </summary>
    [ComVisible(true), Guid("E12082F7-9725-4cfe-BF59-7F0DD37FE5EF"),
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlBasicStateInfoEvents : IRCIFBase
    {
        /// <summary>
        /// Device drivers can send the string (New state Info) and the System and UI will Fire Event "TimeRemainingChanged".
        /// </summary>
        event StateInfoChangedEventHandler StateInfoChanged;
    }

    /// <summary>
    /// Defines callback functions for asynchronously reporting device driver information.
    /// </summary>
    /// <param name="newStateInfos">State Infos</param>
    [ComVisible(false)]
    public delegate void StateInfoChangedEventHandler(IRCBasicStateInfos newStateInfos);
}
