using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type SignalProperties.
    /// </summary>
    public partial interface ISignalProperties : IDeviceCapabilitiesPart
    {
        /// <summary>
        /// Property Get\Set for element RawdataChannel.
        /// </summary>
        int RawdataChannel { get; }

        /// <summary>
        /// Property Get\Set for element TraceType.
        /// </summary>
        int TraceType { get; }

        /// <summary>
        /// Property Get\Set for element TraceType.
        /// </summary>
        bool TraceTypeSpecified { get; }

        /// <summary>
        /// Property Get\Set for element DetectorName.
        /// </summary>
        string DetectorName { get; }

        /// <summary>
        /// Property Get\Set for element TraceName.
        /// </summary>
        string TraceName { get; }

        /// <summary>
        /// Property Get\Set for element YAxisUnit.
        /// </summary>
        Velvivel.IC.RCNet.TTEditor.UnitEnum YAxisUnit { get; }

        /// <summary>
        /// Property Get\Set for element YAxisMultiplier.
        /// </summary>
        double YAxisMultiplier { get; }

        /// <summary>
        /// Property Get\Set for element CollectTrace.
        /// </summary>
        bool CollectTrace { get; }

        /// <summary>
        /// Property Get\Set for element CollectTrace.
        /// </summary>
        bool CollectTraceSpecified { get; }

        /// <summary>
        /// Property Get\Set for element SampleInterval.
        /// </summary>
        double SampleInterval { get; }

        /// <summary>
        /// Property Get\Set for element SampleInterval.
        /// </summary>
        bool SampleIntervalSpecified { get; }

        /// <summary>
        /// Property Get\Set for element SignalIndex_.
        /// </summary>
        int SignalIndex { get; }

        /// <summary>
        /// Property Get\Set for element SignalIndex_.
        /// </summary>
        bool SignalIndexSpecified { get; }
    }
}
