using Agilent.RapidControl.DataInterfaces;
using Velvivel.IC.RCNet.DataHelpers;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// This class implements the  methods which are declared in IRCTraceRunInfoEx
    /// interface.
    /// </summary>
    public class AuxTraceRunInfoHelper : TraceRunInfoHelperEx, IRCAuxTraceRunInfo
    {
        /// <summary>
        /// Fixes the trace data type to AuxTrace for the run info.
        /// </summary>
        public AuxTraceRunInfoHelper():base(TraceBase.TraceDataType.AuxTrace)
        {
        }

        public bool AdjustRunTime { get; set; }

        public IRCTraceRunInfoScaling Scaling { get; set; }

        public IRCTraceRunInfoPostRunACQ PostRunACQ { get; set; }
    }
}
