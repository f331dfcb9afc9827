/*
 * Decides per property ID whether a report model is used, and supplies that model.
 */
namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IReportViewModelSupport
    {
        bool UseReportModel(string propertyID);
        UserControls.IReportModelBase GetReportModel(IReportResourceSupport bo, string propertyID);
    }
}
