/*
 * A named report node holding parameters, tables and nested child sections, so reports form a
 * tree.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IReportSection
    {
        string Name { get; }
        string ID { get; }
        IEnumerable<IReportSection> Sections { get; }
        IEnumerable<IReportParameter> Parameters { get; }
        IEnumerable<IReportTable> Tables { get; }
    }
}
