/*
 * A root object that supplies report resources, holds a resource mapper and builds its own report.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IReportableBusinessObjectRoot : IBusinessObjectRoot, IReportResourceSupport
    {
        ResourceMapper ResourceMapper { get; }
        IReport CreateReport();
    }
}
