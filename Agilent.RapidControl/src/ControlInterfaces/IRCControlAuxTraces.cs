using Agilent.RapidControl.DataInterfaces;

using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface for defining auxillary traces and retrieving their data.
    /// </summary>
    [ComVisible(true), Guid("5BEB07E6-43FD-4c5a-8293-F0B2E67A9702"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlAuxTraces : IRCControlIFBase
    {
        /// <summary>
        /// Specify a trace for collection based on the drivers AUX trace definitions. Specify
        /// the run time for collection.
        /// </summary>
        /// <param name="traceNum">The trace number in the list of auxillary traces</param>
        /// <param name="auxRunTime">The runtime for which the data is to be collected</param>
        void SetCollectAuxTraceInfo(int traceNum, double auxRunTime);
        
        /// <summary>
        /// This API gets the trace time and data, and a structure IRCAuxTraceDataInfo.
        /// </summary>
        /// <param name="traceNumber">The trace number in the list of auxillary traces</param>
        /// <param name="time">The time of data</param>
        /// <param name="data">The aux data</param>
        /// <param name="traceDataInfo">This structure contains information describing the collected data</param>
        void GetAuxTraceData(int traceNumber, [MarshalAs(UnmanagedType.SafeArray)] out double[] time, [MarshalAs(UnmanagedType.SafeArray)] out double[] data, 
                                               out IRCAuxTraceDataInfo traceDataInfo);
    }
}
