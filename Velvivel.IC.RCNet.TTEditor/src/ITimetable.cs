/*
 * A timetable method part whose entries are exposed through a binding list. Entries are created
 * from a type or from a source entry, and the timetable also offers function mappings and time
 * sorting.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor
{

    /// <summary>
    /// interface definition for type Timetable.
    /// </summary>
    public partial interface ITimetable : IMethodPart, IConfigDependentBusinessObject, IBusinessObjectWithUnits, IBusinessObjectWithDefault, IBusinessObjectWithFullDefault, IBusinessObjectWithLimits
    {
        /// <summary>
        /// The new Default and the two limits below hide the base members, so they return
        /// ITimetable without a cast.
        /// </summary>
        new ITimetable Default { get; }

        new ITimetable LowerLimit { get; }

        new ITimetable UpperLimit { get; }

        IReadOnlyBindingList<ITimetableEntry> TimetableEntries { get; }

        ITimetableEntry CreateInstruction(System.Type type);
        ITimetableEntry CreateInstruction(ITimetableEntry source);
        List<UserControls.TimeTable.TimetableFunctionMapping> GetFunctionMappings();
        void SortByTime();
    }
}
