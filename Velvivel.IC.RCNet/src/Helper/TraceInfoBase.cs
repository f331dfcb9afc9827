/*
 * Adds the descriptive trace fields needed for IRCTraceInfoBase to the trace kind held by
 * TraceBase: name, detector, y-axis title and y-axis multiplier. Derived classes choose the kind
 * through the protected constructor.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    public abstract class TraceInfoBase : TraceBase,IRCTraceInfoBase
    {
        protected TraceInfoBase(TraceDataType traceDataType) : base(traceDataType)
        {
        }

        public string TraceName
        {
            get;
            set;
        }

        public string DetectorName
        {
            get;
            set;
        }

        public string YAxisTitle
        {
            get;
            set;
        }

        public double YAxisMult
        {
            get;
            set;
        }
    }
}
