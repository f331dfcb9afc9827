/*
 * A report section that also names its module and renders itself as text or XML.
 */
namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IReport : IReportSection
    {
        string ModuleDisplayName { get; }
        string ModuleType { get; }
        string Format(ReportFormat format);
    }

    public enum ReportFormat { Text, XML }
}
