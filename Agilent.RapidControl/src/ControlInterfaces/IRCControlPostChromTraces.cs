using Agilent.RapidControl.DataInterfaces;

using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface for retrieving driver constructed post-run defined traces.
    /// </summary>
    [ComVisible(true), Guid("8F69E1A2-ADF9-4cf2-8BAC-9AA27EAD45B9"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlPostChromTraces : IRCControlChromTraces
    {
        /// <summary>
        /// Allows the system to retrieve a specified post-run acquired trace returning time/data and an
        /// information based tagged structure.
        /// </summary>
        /// <param name="traceNumber">The acquisition trace number based on the ordering in the driver's
        /// SDD file definition.</param>
        /// <param name="time">A double array containing the time of the requested data.</param>
        /// <param name="chromData">The output requested trace data array.</param>
        /// <param name="traceDataInfo">A trace information tagged structure providing.
        /// additional information about the trace and return data format</param>
        void GetChromPostRunTraceData(int traceNumber, [MarshalAs(UnmanagedType.SafeArray)] out double[] time, [MarshalAs(UnmanagedType.SafeArray)] out double[] chromData,
                                                       out IRCChromTraceDataInfo traceDataInfo);

        /// <summary>
        /// Allows the determination of the post-run trace's start time. Return the time of the first non-null value.
        /// The returned time represents a non-relative time in terms of the run but rather a relative time in terms
        /// of the post-run time.
        /// </summary>
        /// <param name="traceNumber">The acquisition trace number based on the ordering in the driver's SDD file definition.</param>
        /// <param name="offsetTime">Trace time offset for the start of a trace</param>
        void GetChromPostRunTraceDataStartOffset(int traceNumber, out double offsetTime);

    }
}
