/*
 * A named, identified report table made of a sequence of rows.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IReportTable
    {
        string Name { get; }
        string ID { get; }
        IEnumerable<IReportRow> Rows { get; }
    }
}
