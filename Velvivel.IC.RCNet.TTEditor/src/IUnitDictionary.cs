using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type UnitDictionary.
    /// </summary>
    public partial interface IUnitDictionary : IDeviceCapabilitiesPart
    {
        /// <summary>
        /// Property Get\Set for UnitDefinitions.
        /// </summary>
        IReadOnlyBindingList<IUnitDefinition> UnitDefinitions { get; }

        /// <summary>
        /// Property Get\Set for element type.
        /// </summary>
        string ModuleType { get; }
        /// <summary>
        /// Returns the parameters needed to express propertyName on obj in targetUnit.
        /// </summary>
        UnitParameter GetUnitParams(object obj, string propertyName, UnitEnum targetUnit);
    }
}
