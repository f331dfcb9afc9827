using Agilent.RapidControl.DataInterfaces;

using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// The system requests the driver provide a defined UV spectra run trace. The driver
    /// returns a tagged structure containing the array of UV spectra.
    /// </summary>
    [ComVisible(true), Guid("2029D867-B195-4c12-AFC3-A4AAEB5827BF"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlUVSpectrumTraces : IRCControlIFBase
    {
        /// <summary>
        /// Interface allowing the system to retrieve an acquired UV spectra (UVSpectrum) for a specific trace.
        /// </summary>
        /// <param name="traceNumber">The acquisition trace number based on the ordering in the driver's
        /// SDD file definition.</param>
        /// <param name="UVSpectraArray">The requested trace. An array of UV spectra (IRCUVSpectra)
        /// at given times</param>
        /// <param name="traceDataInfo">A trace information tagged structure providing.
        /// additional information about the trace and return data format</param>
        void GetUVSpectrumRunTraceData(int traceNumber, [MarshalAs(UnmanagedType.SafeArray)] out IRCUVSpectra[] UVSpectraArray,
                                                        out IRCUVSpectrumTraceDataInfo traceDataInfo);
        
        /// <summary>
        /// Determine the UV spectra trace offset start time.
        /// </summary>
        /// <param name="traceNumber">The acquisition trace number based on the ordering in the driver's SDD file definition.</param>
        /// <param name="offSetTime">The offset start time of the data</param>
        void GetUVSpectrumRunTraceDataStartOffset(int traceNumber, out double offSetTime);
    }
}
