/*
 * Describes one unit definition by type and property name, with a base unit and a binding list of
 * conversion units.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type UnitDefinition.
    /// </summary>
    public partial interface IUnitDefinition : IDeviceCapabilitiesPart
    {
        string Type { get; }

        string PropertyName { get; }

        IUnitDescription BaseUnit { get; }

        IReadOnlyBindingList<IUnitDescription> ConversionUnits { get; }
    }
}
