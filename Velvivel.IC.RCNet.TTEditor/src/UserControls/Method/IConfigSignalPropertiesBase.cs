/*
 * Read-only settings of one signal trace in a configuration, covering channel, naming, Y axis
 * scaling, collection, sampling and indexing. Four values, TraceType, CollectTrace, SampleInterval
 * and SignalIndex, each pair with a matching Specified flag; the rest have none.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigSignalPropertiesBase : IConfigPart, IBusinessObjectWithDefault
    {
        int RawdataChannel { get; }
        int TraceType { get; }
        bool TraceTypeSpecified { get; }
        string DetectorName { get; }
        string TraceName { get; }
        UnitEnum YAxisUnit { get; }
        double YAxisMultiplier { get; }
        bool CollectTrace { get; }
        bool CollectTraceSpecified { get; }
        double SampleInterval { get; }
        bool SampleIntervalSpecified { get; }
        int SignalIndex { get; }
        bool SignalIndexSpecified { get; }
        bool DiagnosticSignal { get; }
    }
}
