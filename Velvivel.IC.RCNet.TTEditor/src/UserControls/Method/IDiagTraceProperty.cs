/*
 * Plain settable trace data with a raw data channel, a trace name, a Y axis multiplier and a
 * sample interval; it inherits no business object interface.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IDiagTraceProperty
    {
        int RawdataChannel { get; set; }
        string TraceName { get; set; }
        double YAxisMultiplier { get; set; }
        double SampleInterval { get; set; }
    }
}
