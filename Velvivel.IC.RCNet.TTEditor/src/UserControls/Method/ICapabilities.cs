/*
 * Serves as the root of the device capabilities tree, since IDeviceCapabilitiesPart.Root is typed
 * ICapabilities. It holds the capability list and the device units, and looks up a capability or a
 * property's unit parameters by module type.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface ICapabilities : IDeviceCapabilitiesPart
    {
        IBOService Service { get; }

        IReadOnlyBindingList<IDeviceCapability> DeviceCapabilities { get; }
        IDeviceUnits DeviceUnits { get; }

        IDeviceCapability Find(string moduleType);
        UnitParameter GetUnitParams(object obj, string propertyName, string moduleType);
    }
}
