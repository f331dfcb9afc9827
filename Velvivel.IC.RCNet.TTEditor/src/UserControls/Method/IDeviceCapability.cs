/*
 * Capabilities of one module type: its XML resources, the chrom, aux, monitor and expected traces
 * it offers, its short name and its MaxTimeTableEntries limit. It also looks up unit parameters
 * for a property and returns a deep clone of itself as a new IDeviceCapability.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IDeviceCapability : IDeviceCapabilitiesPart
    {
        string ModuleType { get; }

        IXMLResources XMLResources { get; }

        IReadOnlyBindingList<ISignalProperties> ChromTraces { get; }
        IReadOnlyBindingList<ISignalProperties> AuxTraces { get; }
        IReadOnlyBindingList<ISignalProperties> MonitorTraces { get; }
        IReadOnlyBindingList<IExpectedTracesProperties> ExpectedTraces { get; }

        string ModuleShortName { get; }

        int MaxTimeTableEntries { get; }

        /// <summary>
        /// Takes no module type argument, unlike the ICapabilities and IDeviceUnits versions; this
        /// object carries its own ModuleType.
        /// </summary>
        UnitParameter GetUnitParams(object obj, string propertyName);

        IDeviceCapability CreateDeepClone();

    }
}
