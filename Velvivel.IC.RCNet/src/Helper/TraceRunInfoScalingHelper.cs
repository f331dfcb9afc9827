/*
 * Plain settable holder for IRCTraceRunInfoScaling: an integer scale type code and a minimum and
 * maximum scale range.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    public class TraceRunInfoScalingHelper:IRCTraceRunInfoScaling
    {
        public int TraceScaleType { get; set; }
        public double TraceMinScaleRange { get; set; }

        public double TraceMaxScaleRange { get; set; }

    }
}
