/*
 * A timetable entry with an editable time, parallel flag and object ID. Time comes with unit,
 * format string and input mask text, Function and Parameter are read-only text, and
 * IsConcurrentEntryValid checks the entry against a list of concurrent entries.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type TimetableEntry.
    /// </summary>
    public partial interface ITimetableEntry : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithDefault, IBusinessObjectWithFullDefault, IBusinessObjectWithLimits
    {
        /// <summary>
        /// As in ITimetable, Default and the limits are redeclared with new so they return
        /// ITimetableEntry.
        /// </summary>
        new ITimetableEntry Default { get; }

        new ITimetableEntry LowerLimit { get; }

        new ITimetableEntry UpperLimit { get; }

        double Time { get; set; }

        bool Parallel { get; set; }

        string ObjectID { get; set; }

        string Time_Unit { get; }

        string Time_FormatString { get; }

        string Time_InputMask { get; }

        string Function { get; }

        string Parameter { get; }

        bool IsConcurrentEntryValid(List<ITimetableEntry> concurrentEntries);
    }
}
