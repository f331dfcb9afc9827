using System;
using System.Xml.Serialization;

namespace Velvivel.IC.RCNet.DataHelpers
{
    /// <summary>
    /// The audit trail XML handed to the host: a list of entries, each an operation and its text.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class ArrayOfAuditTrailEntryType
    {
        [XmlElement("AuditTrailEntryType")]
        public AuditTrailEntryType[] AuditTrailEntryType { get; set; }
    }

    /// <summary>
    /// One audit trail entry: what was done (added, deleted, changed, moved) and the text shown.
    /// </summary>
    [Serializable]
    public class AuditTrailEntryType
    {
        public OperationEnum Operation { get; set; }

        public string AuditTrailText { get; set; }
    }
}
