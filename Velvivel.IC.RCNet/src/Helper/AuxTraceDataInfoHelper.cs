using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// This class implements the  methods which are declared in IRCAuxTraceDataInfo
    /// interface.
    /// </summary>
    public class AuxTraceDataInfoHelper : IRCAuxTraceDataInfo
    {
        /// <summary>
        /// Set true to tell the consumer that no more auxiliary trace data will follow.
        /// </summary>
        public bool EndOfData { get; set; }
    }
}
