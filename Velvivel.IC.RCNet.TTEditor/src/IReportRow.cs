/*
 * A report table row that holds only its sequence of parameters.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor
{
    public interface IReportRow
    {
        IEnumerable<IReportParameter> Parameters { get; }
    }
}
