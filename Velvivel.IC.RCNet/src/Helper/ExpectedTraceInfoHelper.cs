using Agilent.RapidControl.DataInterfaces;

namespace Velvivel.IC.RCNet.Helper
{
    /// <summary>
    /// Describes one expected trace to the host: its name and Y axis.
    /// </summary>
    public class ExpectedTraceInfoHelper : IRCExpectedTraceInfo
    {
        public ExpectedTraceInfoHelper()
        {
            // must be initialized to 1
            YAxisMult = 1;
        }

        public string TraceName { get; set; }

        public string YAxisTitle { get; set; }

        public double YAxisMult { get; set; }
    }
}
