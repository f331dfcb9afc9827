/*
 * Contract for an editable time table grid covering row editing, per-column layout queries, a
 * binding source of INFCTimeTableRowBase rows and report output. Most row operations come as
 * overload pairs that take Guid or string object IDs. The Notify calls bring changes in, while
 * LayoutChanged and SortTable send notice out.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface INFCTimeTableBase : IDisposable
    {
        /// <summary>
        /// Both are plain EventHandler events and carry no details.
        /// </summary>
        event EventHandler LayoutChanged;
        event EventHandler SortTable;

        void NotifyRestoreToDefault();
        void NotifySetMethodSettings();
        void NotifyConfigChanged();
        void PerformBusinessValidation();
        void SetReadOnly(bool readOnly);
        /// <summary>
        /// Returns an ID of the same type as the one given.
        /// </summary>
        Guid AppendRowAfter(Guid objectID);
        string AppendRowAfter(string objectID);
        Guid AppendRow();
        void RemoveRow(Guid objectID);
        void RemoveRow(string objectID);
        void RemoveRows(List<string> objectIDs);
        void RemoveRows(List<Guid> objectIDs);
        void Clear();
        void CutRows(List<Guid> objectIDs);
        void CutRows(List<string> objectIDs);
        void CopyRows(List<Guid> objectIDs);
        void CopyRows(List<string> objectIDs);
        /// <summary>
        /// Placed by list index rather than by object ID, and returns a Guid.
        /// </summary>
        Guid PasteRowsAfter(int listIndex);
        void RemoveEmptyRows();
        /// <summary>
        /// Takes the same IDs and offset as ShiftTime, and localizedError returns the reason text.
        /// </summary>
        bool IsShiftTimeValid(List<Guid> objectIDs, double shiftBy, out string localizedError);
        bool IsShiftTimeValid(List<string> objectIDs, double shiftBy, out string localizedError);
        void ShiftTime(List<string> objectIDs, double shiftBy);
        void ShiftTime(List<Guid> objectIDs, double shiftBy);

        /// <summary>
        /// Each column query is keyed by column name and returns one layout attribute.
        /// </summary>
        NFCSortInicator GetColumnSortIndicator(string column);
        NFCColumnStyle GetColumnStyle(string column);
        bool IsColumnReadOnly(string column);
        bool IsColumnVisible(string column);
        string GetColumnHeaderName(string column);
        string GetColumnFormatString(string column);
        NFCColumnNullable GetColumnNullable(string column);
        string GetColumnNullText(string column);
        NFCColumnTextHAlign GetColumnTextHAlign(string column);
        string GetColumnMaskInput(string column);
        int GetColumnPosition(string column);
        int GetColumnHeaderLineCount();
        void ConnectAfterListChangedEvent();
        void DisconnectAfterListChangedEvent();
        /// <summary>
        /// Binding-source rows are added, counted, read by index, removed and cleared here.
        /// </summary>
        void AddRowToBindingSource(INFCTimeTableRowBase row);
        int GetBindingSourceCount();
        INFCTimeTableRowBase GetNFCTimeTableRowFromBindingSource(int index);
        void RemoveRowFromBindingSource(INFCTimeTableRowBase row);
        void ClearBindingSource();
        IReportModelEntries GetReport();
        string GetColumnReportHeaderName(string column);
        string GetColumnReportUnit(string column);
        string GetLocalizedReportString(string column, object value, string formatString);
    }

    public enum NFCColumnNullable { Nothing }
    public enum NFCColumnStyle { Integer, Double, DoubleNonNegative, TriStateCheckBox }
    public enum NFCColumnTextHAlign { Left, Center, Right }
    /// <summary>
    /// Only None and Disabled exist, so no sort direction is expressed.
    /// </summary>
    public enum NFCSortInicator { None, Disabled }
}
