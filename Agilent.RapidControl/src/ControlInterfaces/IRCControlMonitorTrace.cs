using Agilent.RapidControl.DataInterfaces;

using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface for retrieving driver defined monitoring traces. The driver must be prepared to support
    /// the retrieval of those traces defined in its SDD file.
    /// </summary>
    [ComVisible(true), Guid("4F74972E-1011-41b4-A801-293E0143B180"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlMonitorTrace : IRCControlIFBase
    {
        /// <summary>
        /// Allows the system to retrieve a specified monitoring trace (time/data and a tagged structure information
        /// about the trace).
        /// </summary>
        /// <param name="traceNumber">The system specified trace number to be returned.</param>
        /// <param name="signalInfo">IRCMonitorTraceDataInfo structure output providing additional
        /// chromatography trace information.</param>
        /// <param name="time">The trace time.</param>
        /// <param name="data">The trace data.</param>
        void GetMonitorTraceData(int traceNumber, out IRCMonitorTraceDataInfo signalInfo, [MarshalAs(UnmanagedType.SafeArray)] out double[] time, [MarshalAs(UnmanagedType.SafeArray)] out double[] data);
    }
}
