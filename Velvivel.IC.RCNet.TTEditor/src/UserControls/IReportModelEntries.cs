/*
 * Report content from a model: the same three collections as IReportSection, but without a name or
 * ID.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls
{
    public interface IReportModelEntries
    {
        IEnumerable<IReportSection> Sections { get; }
        IEnumerable<IReportTable> Tables { get; }
        IEnumerable<IReportParameter> Parameters { get; }
    }
}
