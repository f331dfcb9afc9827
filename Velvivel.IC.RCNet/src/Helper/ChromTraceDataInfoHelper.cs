using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// This class implements the  methods which are declared in IRCChromTraceDataInfo
    /// interface.
    /// </summary>
    public class ChromTraceDataInfoHelper : IRCChromTraceDataInfo
    {
        /// <summary>
        /// Set true to tell the consumer that no more chromatogram data will follow.
        /// </summary>
        public bool EndOfData
        {
            get; set;
        }
    }
}
