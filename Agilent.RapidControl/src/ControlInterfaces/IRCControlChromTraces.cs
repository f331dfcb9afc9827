using Agilent.RapidControl.DataInterfaces;

using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// This interface defines the basic functions used to retrieve acquired run traces. The system table
    /// defines those traces expected to be acquired. Traces are returned based on the order defined
    /// by the system.
    /// </summary>
    [ComVisible(true), Guid("D6B3AE4B-7AE4-4929-BC6D-ABCB6D2DA449"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlChromTraces : IRCControlIFBase
    {
        /// <summary>
        /// Requests the driver provide the specified run trace - time and data and a tagged structure describing the returned
        /// data.
        /// </summary>
        /// <param name="traceNumber">The system determined requested trace</param>
        /// <param name="time">a double array containing the trace time, a vector of minutes</param>
        /// <param name="chromData">a double array containing the trace data</param>
        /// <param name="traceDataInfo">an IRCChromTraceDataInfo structure providing
        /// additional trace information</param>
        void GetChromTraceData(int traceNumber, [MarshalAs(UnmanagedType.SafeArray)] out double[] time, [MarshalAs(UnmanagedType.SafeArray)] out double[] chromData, out IRCChromTraceDataInfo traceDataInfo);

        /// <summary>
        /// Get the chromatography trace start offset time
        /// </summary>
        /// <param name="traceNumber">The trace number</param>
        /// <param name="offsetTime">the trace start time</param>
        void GetChromTraceDataStartOffset(int traceNumber, out double offsetTime);

    }
}
