/*
 * Gives each trace class a fixed trace kind. A derived constructor passes in a TraceDataType, and
 * outside the class TraceType can only be read.
 */
using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    public abstract class TraceBase
    {
        /// <summary>
        /// Trace 種類
        /// </summary>
        public enum TraceDataType
        {
            ChromTrace = 1,
            AuxTrace = 2,
            UVSpectrumTrace = 3,
        }

        public TraceDataType TraceType { get; private set; }

        protected TraceBase(TraceDataType traceType)
        {
            TraceType = traceType;
        }
    }
}
