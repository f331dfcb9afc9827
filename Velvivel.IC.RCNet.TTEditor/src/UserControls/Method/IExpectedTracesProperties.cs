/*
 * Read-only expected-trace data in the capabilities tree. IConfigExpectedTracesProperties declares
 * the same seven properties on the configuration side.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IExpectedTracesProperties : IDeviceCapabilitiesPart
    {
        string TTEntryType { get; }
        string TTEntryProperty { get; }
        string MethodProperty_Home { get; }
        ExpectedTracesRampTypeEnum TraceRampType { get; }
        string TraceName { get; }
        UnitEnum YAxisUnit { get; }
        double YAxisMultiplier { get; }
    }
}
