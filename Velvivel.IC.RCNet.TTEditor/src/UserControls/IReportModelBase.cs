/*
 * A disposable model that produces its report content as IReportModelEntries.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls
{
    public interface IReportModelBase : IModelBase, IDisposable
    {
        IReportModelEntries GetReport();
    }
}
