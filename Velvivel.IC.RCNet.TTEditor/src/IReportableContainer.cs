/*
 * A disposable container that builds a report from a business object's report resources.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System;

namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IReportableContainer : IContainerBase, IDisposable
    {
        IReport CreateReport(IReportResourceSupport businessObject);
    }
}
