/*
 * Audit trail contract: an emptiness check, its entries, and rendering as text or XML.
 */
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public interface IAuditTrail
    {
        bool IsEmpty { get; }

        IEnumerable<IAuditTrailEntry> Entries { get; }

        string Format(AuditTrailFormat format);
    }
}
