/*
 * One time table row with error info, change notification and disposal. It copies from another row
 * or from a timetable entry, and it tracks Modified with ResetModified. It also sets and clears
 * per-property errors, and its object-changed events can be suspended and resumed as a pair.
 */
using System;
using System.ComponentModel;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface INFCTimeTableRowBase : IDataErrorInfo, IDisposable, INotifyPropertyChanged
    {
        bool Modified { get; }
        bool IsEmpty { get; }
        bool IsFixed { get; }
        IMethod Method { get; }
        double Time { get; set; }
        Guid ObjectID { get; }
        void CopyFrom(INFCTimeTableRowBase source);
        bool ContainsTimeTableFunction(string objectID);
        bool ContainsFunctionValues(ITimetableEntry function);
        void CopyFromFunction(ITimetableEntry source);
        void ClearFunctionParameters();
        void ClearErrors();
        void SetError(string propertyName, string error);
        void ResetModified();
        void SuspendObjectChangedEvents();
        void ResumeObjectChangedEvents();
    }
}
