/*
 * Unit data in the capabilities tree: one default unit dictionary, a list of module unit
 * dictionaries, and a lookup of a property's unit parameters for a module type and target unit.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IDeviceUnits : IDeviceCapabilitiesPart
    {
        IUnitDictionary DefaultUnits { get; }

        IReadOnlyBindingList<IUnitDictionary> ModuleUnits { get; }

        UnitParameter GetUnitParams(object obj, string propertyName, string moduleType, UnitEnum targetUnit);
    }
}
