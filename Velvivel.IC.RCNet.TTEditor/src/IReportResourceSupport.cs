/*
 * Gives reports their localized text: the module name and type, property names, and property
 * values given with a format string. Each property lookup also returns, through
 * bExcludeFromReport, whether to leave that property out of the report.
 */
namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IReportResourceSupport
    {
        string GetPropertyName(string propertyName);
        void GetReportModuleAttributes(out string moduleDisplayName, out string moduleType);

        void GetReportPropertyAttributes(
            string propertyName, 
            object value, 
            string formatString,
            out string localizedName,
            out string localizedValue,
            out bool bExcludeFromReport
        );

        void GetReportPropertyName(
            string propertyName,
            out string localizedName,
            out bool bExcludeFromReport
        );
    }
}
