/*
 * One report value exposed as name, ID, unit and value strings.
 */
namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IReportParameter
    {
        string Name { get; }
        string ID { get; }
        string Unit { get; }
        string Value { get; }
    }
}
