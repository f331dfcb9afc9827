using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IGenericReportableBO
    {
        /// <summary>
        /// Builds a report for the given business object.
        /// </summary>
        IReport CreateReport(IBusinessObject obj);
    }
}
