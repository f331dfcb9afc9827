using Agilent.RapidControl.DataInterfaces;

using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Agilent.RapidControl.ControlInterfaces 
{
    /// <summary>
    /// This is a subinterface defining the retrieval of signal monitoring Spectra.
    /// </summary>
	[ComVisible(true), Guid("58A5C3B1-B4AA-4679-85A8-C78024CF8026"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IRCControlSpectraMonitorTrace : IRCControlIFBase{
        /// <summary>
        /// Requests the driver to return spectraMonitorTrace data and traceInfo.
        /// </summary>
        /// <param name="traceNumber">Describes the requested monitoring trace</param>
        /// <param name="signalInfo">Returns a tagged structure of additional trace information</param>
        /// <param name="data">Returns a monitoring spectra as a two-dimensional array of spectra and wavelength</param>
		void GetSpectraMonitorTraceData(int traceNumber, out IRCMonitorTraceDataInfo signalInfo, [MarshalAs(UnmanagedType.SafeArray)] out IRCMonitoringSpectra[] data);
	}
}
