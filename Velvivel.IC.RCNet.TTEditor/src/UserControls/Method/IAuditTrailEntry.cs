/*
 * One audited change: the operation, current and old IDs, old and new object, unit, format string
 * and row index, plus the entry's text.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IAuditTrailEntry
    {
        string ID { get; }

        string OldID { get; }
        OperationEnum Operation { get; }
        object OldObject { get; }
        object NewObject { get; }

        string OldUnit { get; }
        string NewUnit { get; }

        string OldFormatString { get; }
        string NewFormatString { get; }

        int OldRowIndex { get; }
        int NewRowIndex { get; }

        string AuditTrailText { get; }
    }
}
