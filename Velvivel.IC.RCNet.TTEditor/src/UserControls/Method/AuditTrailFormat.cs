/*
 * Output formats taken by the audit trail's Format method, with explicit values zero and one.
 */
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public enum AuditTrailFormat
    {
        Text = 0,
        XML = 1,
    }
}
