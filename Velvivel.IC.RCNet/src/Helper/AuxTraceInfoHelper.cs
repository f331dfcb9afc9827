/*
 * Describes an auxiliary trace to the RapidControl interfaces. The constructor fixes the trace
 * type to AuxTrace, and the name and axis settings come from TraceInfoBaseEx. ChemStationTraceInfo
 * exists only to satisfy IRCAuxTraceInfo: the error-level Obsolete attribute blocks compiled use,
 * and reflective access throws.
 */
using Agilent.RapidControl.DataInterfaces;
using Velvivel.IC.Method;


namespace Velvivel.IC.RCNet.Helper
{
    public class AuxTraceInfoHelper : TraceInfoBaseEx, IRCAuxTraceInfo
    {
        public AuxTraceInfoHelper()
            : base(TraceBase.TraceDataType.AuxTrace)
        {
        }

        /// <summary>
        /// Obsolete
        /// </summary>

        [System.Obsolete("please use IRCTraceInfoEx methods instead", true)]
        public IRCChemStationTraceInfo ChemStationTraceInfo
        {
            get
            {
                throw new System.NotImplementedException("obsolete property used");
            }
            set
            {
                throw new System.NotImplementedException("obsolete property used");
            }
        }
    }
}
