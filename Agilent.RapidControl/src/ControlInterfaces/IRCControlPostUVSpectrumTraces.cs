using Agilent.RapidControl.DataInterfaces;

using System.Runtime.InteropServices;

namespace Agilent.RapidControl.ControlInterfaces
{
    /// <summary>
    /// Optional interface for retrieving driver constructed post-run defined UV spectra (UVSpectrum).
    /// </summary>
    [ComVisible(true), Guid("3C09C7A5-53B6-4735-A942-0F79F76540E1"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCControlPostUVSpectrumTraces : IRCControlIFBase
    {
        /// <summary>
        /// Interface allowing the system to retrieve a post-run acquired UV spectra (UVSpectrum) for a specific trace.
        /// </summary>
        /// <param name="traceNumber">The acquisition trace number based on the ordering in the driver's
        /// SDD file definition.</param>
        /// <param name="UVSpectraArray">The requested trace. An array of UV spectra (IRCUVSpectra)
        /// at given times</param>
        /// <param name="traceDataInfo">A trace information tagged structure providing.
        /// additional information about the trace and return data format</param>
        void GetUVSpectrumPostRunTraceData(int traceNumber, [MarshalAs(UnmanagedType.SafeArray)] out IRCUVSpectra[] UVSpectraArray,
                                                                out IRCUVSpectrumTraceDataInfo traceDataInfo);
    }
}
