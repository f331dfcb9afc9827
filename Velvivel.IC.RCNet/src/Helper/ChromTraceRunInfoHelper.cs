/*
 * Holds the per-run settings of a chromatogram trace for IRCChromTraceRunInfo. The constructor
 * fixes the ChromTrace type in the TraceRunInfoHelperEx base. All other members are
 * auto-properties without validation.
 */
using Agilent.RapidControl.DataInterfaces;
using Velvivel.IC.RCNet.DataHelpers;
using Velvivel.IC.Method;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// This class implements the  methods which are declared in IRCTraceRunInfoEx
    /// interface.
    /// </summary>
    public class ChromTraceRunInfoHelper : TraceRunInfoHelperEx, IRCChromTraceRunInfo
    {
        public ChromTraceRunInfoHelper()
            : base(TraceBase.TraceDataType.ChromTrace)
        {
        }

        public bool Acquire
        {
            get; set;
        }

        public bool IsIntegrable
        {
            get; set;
        }
        public bool IsEquidistant
        {
            get; set;
        }

        public double RunDelayTime
        {
            get; set;
        }

        public IRCTraceRunInfoPostRunACQ PostRunACQ { get; set; }
        /// <summary>
        /// Null until assigned. ChromTraceRunInfoSignalAssociationHelper.SingleInjectionAssociation
        /// offers a shared read-only instance with value -1.
        /// </summary>
        public Agilent.RapidControl.DataInterfaces.IRCChromTraceRunInfoSignalAssociation SignalAssociation { get; set; }
    }
}
