using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Defines an interface for devices to perform post-sequence tasks through a PostSequence configuration, e.g. rinse the needle.
    /// </summary>
    [ComVisible(true), Guid("278F3C2F-28EC-42ba-AC16-2C1417956463"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlPostSequencePhase : IRCControlIFBase
    {
        /// <summary>
        /// The hardware is to be initialized for a post sequence run. The module should inform the driver this activity.
        /// </summary>
        void InitializeDeviceForPostSequencePhase();

        /// <summary>
        /// Determines whether the device has been initialized for a post sequence run.
        /// </summary>
        /// <returns></returns>
        bool IsDeviceInitializedForPostSequencePhase();

        /// <summary>
        /// The hardware is to perform the post sequence.
        /// </summary>
        void PerformPostSequencePhase();

        /// <summary>
        /// Requests from the driver to know when the post sequence phase has completed.
        /// </summary>
        /// <returns></returns>
        bool IsPostSequencePhaseComplete();
    }
}
