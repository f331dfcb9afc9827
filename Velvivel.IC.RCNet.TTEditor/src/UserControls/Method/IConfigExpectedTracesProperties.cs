/*
 * Read-only expected-trace settings of a configuration. Its seven properties match
 * IExpectedTracesProperties one for one, but this interface belongs to the configuration tree
 * rather than the capabilities tree.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IConfigExpectedTracesProperties : IConfigPart, IBusinessObjectWithDefault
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
