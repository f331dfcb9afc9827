using System;
using System.Runtime.InteropServices;

using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ControlInterfaces
{
    // This interface defines a set of methods for the system to query driver current states.
    /// <summary>
    /// Defines a set of methods that allow a device driver to define and provide run specific state information, 
    /// which the system uses to dictate the flow of module activity.
    /// </summary>
    [ComVisible(true), Guid("316EF029-6AC8-4b51-84A6-7377917C89B4"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlBasicStates : IRCControlBasicStateInfoEvents, IRCIFBase
    {
        /// <summary>
        /// Informs the driver of the driver required states for initialization, pre-run run and post-run sequence phases.
        /// </summary>
        /// <returns>The device required states info</returns>
        IRCBasicStates GetBasicStates();

        /// <summary>
        /// Get the state info contents: text.
        /// </summary>
        /// <returns>The basic state infos</returns>
        IRCBasicStateInfos GetBasicStateInfos();
    }
}
