/*
 * Adds spectrum data to the signal trace settings: an X axis unit and multiplier, an optional
 * second X axis, and a spectrum type. The X2 unit, the X2 multiplier and the spectrum type each
 * carry a Specified flag.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigSpectrumProperties : IConfigSignalPropertiesBase
    {
        UnitEnum XAxisUnit { get; }
        double XAxisMultiplier { get; }
        UnitEnum X2AxisUnit { get; }
        bool X2AxisUnitSpecified { get; }
        double X2AxisMultiplier { get; }
        bool X2AxisMultiplierSpecified { get; }
        SpectrumTypeEnum SpectrumType { get; }
        bool SpectrumTypeSpecified { get; }
    }
}
