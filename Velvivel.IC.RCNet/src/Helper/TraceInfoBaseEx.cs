using Velvivel.IC.RCNet.SignalDataProvider;
using Velvivel.IC.RCNet.DataHelpers;
using Velvivel.IC.Method;
using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// TraceInfoBaseEx extends the IRCTraceInfoBase interface by adding additional
    /// properties.
    /// </summary>
    public abstract class TraceInfoBaseEx : TraceInfoEx, IRCTraceInfoBase
    {
        protected TraceInfoBaseEx(TraceBase.TraceDataType traceDataType)
            : base(traceDataType)
        {
            // must be initialized to 1
            YAxisMult = 1;
        }

        public string TraceName { get; set; }
        public string DetectorName { get; set; }
        public string YAxisTitle { get; set; }
        public double YAxisMult { get; set; }
    }
}
