/*
 * A report model that gives access to its INFCTimeTableBase time table.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface INFCTimeTableViewModel : IReportModelBase, IModelBase, IDisposable
    {
        INFCTimeTableBase NFCTimeTable { get; }
    }
}
