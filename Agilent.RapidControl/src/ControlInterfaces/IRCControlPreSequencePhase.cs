using System;
using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Defines an interface for devices to perform Presequence tasks, e.g. rinse the needle.
    /// </summary>
    [ComVisible(true), Guid("DE321E71-E8C2-4038-8829-809A061C3BE1"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlPreSequencePhase : IRCControlIFBase
    {
        /// <summary>
        /// Informs the driver that it will be needed to do presequence task. The driver needs to initialize the instrument accordingly.
        /// </summary>
        void InitializeDeviceForPreSequencePhase();

        /// <summary>
        /// Checks that the instrument has been initialized for pre-sequence phase.
        /// </summary>
        /// <returns>True if calling IRCControlPreSequencePhase::InitializeDeviceForPreSequencePhase has completed</returns>
        bool IsDeviceInitializedForPreSequencePhase();

        /// <summary>
        /// Directs the driver to perform the sequence level requests like rinses.
        /// </summary>
        void PerformPreSequencePhase();

        /// <summary>
        /// Checks the instrument state to determine if the pre-sequence phase has completed.
        /// </summary>
        /// <returns>True if calling IRCControlPreSequencePhase::PerformPreSequencePhase has completed</returns>
        bool IsPreSequencePhaseComplete();
    }
}
