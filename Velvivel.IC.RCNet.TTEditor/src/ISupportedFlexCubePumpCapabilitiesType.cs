namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type supFlexCubePumpCapabilities_.
    /// </summary>
    public partial interface ISupportedFlexCubePumpCapabilitiesType
    {
        /// <summary>
        /// Property Get\Set for element maxPressure.
        /// </summary>
        int HighPressureLimit { get; }

        /// <summary>
        /// Property Get\Set for element minPressure.
        /// </summary>
        int LowPressureLimit { get; }

        /// <summary>
        /// Property Get\Set for element flowIncrement.
        /// </summary>
        double FlowIncrements { get; }

        /// <summary>
        /// Property Get\Set for element maxFlow.
        /// </summary>
        double MaxFlow { get; }

        /// <summary>
        /// Property Get\Set for element minFlow.
        /// </summary>
        double MinFlow { get; }
    }
}
