using System;
using System.Runtime.InteropServices;

using Agilent.RapidControl.DataInterfaces;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Interface for returning hardware defined auxiliary trace data collected during post-run processing.
    /// </summary>
    [ComVisible(true), Guid("A8009F1C-04FE-412f-BA0B-93827A4A7A6A"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlPostAuxTraces : IRCControlAuxTraces
    {
        /// <summary>
        /// Actual interface to the returned post-run trace. The time/data and a tagged structure defining that
        /// information.
        /// </summary>
        /// <param name="traceNumber">The number of trace; out of the list of traces as defined in the SDD file.</param>
        /// <param name="time">The list of data associated with a run time</param>
        /// <param name="data">Detected signal of the specified aux time trace</param>
        /// <param name="traceDataInfo">An IRCAuxTraceDataInfo structure describing the return data.</param>
        void GetAuxPostRunTraceData(int traceNumber, [MarshalAs(UnmanagedType.SafeArray)] out double[] time, [MarshalAs(UnmanagedType.SafeArray)] out double[] data,
                                                     out IRCAuxTraceDataInfo traceDataInfo);
    }
}
