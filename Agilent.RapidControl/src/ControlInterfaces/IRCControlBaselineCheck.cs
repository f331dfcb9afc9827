using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface for marking a run as a baseline check. A baseline check is
    /// treated by the system such that it is not added to the sample sequence table 
    /// post-run requirement list. Post-run support can only proceed after all required
    /// runs are complete, so, baseline checks are treated as always complete.
    /// </summary>
    [ComVisible(true), Guid("32CF9BAC-6793-40f0-B58A-3189727F4FCA"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlBaselineCheck : IRCControlIFBase
    {
        /// <summary>
        /// Indicates to the driver that the current run is a baseline check. Only valid during an active
        /// run.
        /// </summary>
        void ThisIsABaselineCheck();
    }
}
