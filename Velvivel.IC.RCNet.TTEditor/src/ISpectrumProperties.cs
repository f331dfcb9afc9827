namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type SpectrumProperties.
    /// </summary>
    public partial interface ISpectrumProperties : ISignalProperties
    {
        /// <summary>
        /// Property Get\Set for element XAxisUnit.
        /// </summary>
        Velvivel.IC.RCNet.TTEditor.UnitEnum XAxisUnit { get; }

        /// <summary>
        /// Property Get\Set for element XAxisMultiplier.
        /// </summary>
        double XAxisMultiplier { get; }

        /// <summary>
        /// Property Get\Set for element X2AxisUnit.
        /// </summary>
        Velvivel.IC.RCNet.TTEditor.UnitEnum X2AxisUnit { get; }

        /// <summary>
        /// Property Get\Set for element X2AxisUnit.
        /// </summary>
        bool X2AxisUnitSpecified { get; }

        /// <summary>
        /// Property Get\Set for element X2AxisMultiplier.
        /// </summary>
        double X2AxisMultiplier { get; }

        /// <summary>
        /// Property Get\Set for element X2AxisMultiplier.
        /// </summary>
        bool X2AxisMultiplierSpecified { get; }

        /// <summary>
        /// Property Get\Set for element SpectrumType.
        /// </summary>
        Velvivel.IC.RCNet.TTEditor.SpectrumTypeEnum SpectrumType { get; }

        /// <summary>
        /// Property Get\Set for element SpectrumType.
        /// </summary>
        bool SpectrumTypeSpecified { get; }
    }
}
