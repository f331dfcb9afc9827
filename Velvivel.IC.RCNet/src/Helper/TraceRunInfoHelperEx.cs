/*
 * Adds run time and sample frequency as settable properties for the run-info interfaces. The
 * constructor is protected, so only derived types can create instances.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    public class TraceRunInfoHelperEx : TraceInfoBaseEx,IRCTraceRunInfoBase, IRCTraceInfoEx
    { 
        protected TraceRunInfoHelperEx(TraceDataType traceDataType) : base(traceDataType)
        {
        }

        public double RunTime
        {
            get;
            set;
        }
        public double SampleFreq
        {
            get;
            set;
        }
    }
}
