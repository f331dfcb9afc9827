using System;

using System.Runtime.InteropServices;

namespace Agilent.RapidControl.DataInterfaces
{
    /// <summary>
    /// Interface for the definition of additional aux trace information.
    /// </summary>
    [ComVisible(true), Guid("5F12F62A-86A5-44da-A411-10E1AAFC7390"), 
    InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRCAuxTraceInfo : Agilent.RapidControl.DataInterfaces.IRCTraceInfoBase
    {
        /// <summary>
        /// Detail information that is required if the driver is to stream aux-trace data to a ChemStation file driver.
        /// </summary>
        IRCChemStationTraceInfo ChemStationTraceInfo
        {
            // Only needed when aux trace data is streamed to a ChemStation file; it can be left
            // unset otherwise.
            set;
            get;
        }
    }
}
