using System.Runtime.CompilerServices;
using Velvivel.IC.Method;
using Velvivel.IC.RCNet.DataHelpers;

namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// Possible TimeProgramEngine states.
    /// </summary>
    public enum TimeProgramEngineState
    {
        /// <summary>
        /// Cancelled is kept apart from Finished so a cancelled run is never treated as complete.
        /// </summary>
        Initialized,   // all data loaded, no pending time events
        Processing,    // processing
        Finished,      // processing complete
        Cancelled      // method run was cancelled 
    }
}
