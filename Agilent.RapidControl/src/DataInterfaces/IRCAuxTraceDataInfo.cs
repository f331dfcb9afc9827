using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Agilent.RapidControl.DataInterfaces
{
    /// <summary>
    /// COM object interface to support the definition of additional trace information.
    /// </summary>
    [ComVisible(true), Guid("DA2CB4F8-3026-4fee-84AB-A9BE54F08A83"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCAuxTraceDataInfo
    {
        /// <summary>
        /// Flag indicating whether the returned data structures are the last chunk of data. This allows the
        /// system to return asynchronous data without defining it where the end of acquisition is.
        /// </summary>
        bool EndOfData
        {
            // The driver sets this to true only on the final chunk; until then the system keeps
            // asking for more data from the same trace.
            set;
            get;
        }
    }
}
