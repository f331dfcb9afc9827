/*
 * Supplies concrete types for the monitor trace interfaces: a settable property bag describing
 * trace data, and a trace info class that adds nothing beyond handing its trace data type to
 * TraceInfoBaseEx.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    public class MonitorTraceDataInfoHelper : IRCMonitorTraceDataInfo
    {
        #region Construction
        public MonitorTraceDataInfoHelper()
        {
        }

        public bool ContainsStart { get; set; }

        public int StartIndex { get; set; }

        public bool ResetData { get; set; }

        public string TraceName { get; set; }

        public string YAxisTitle { get; set; }

        public double YAxisMult { get; set; }

        #endregion
    }

    public class MonitorTraceInfoHelper : TraceInfoBaseEx, IRCMonitorTraceInfo
    {
         public MonitorTraceInfoHelper(TraceBase.TraceDataType traceDataType) : base(traceDataType)
         {
         }
    }
}
