/*
 * Builds audit-trail records that list which properties differ between an old and a new object.
 * CreateAuditTrailXml and CreateAuditTrailText reflect over the properties of T, compare only
 * values that implement IComparable, and write one "X changed from A to B" entry per difference.
 * The XML variant serializes the entries; the text variant joins them as lines.
 * CreateMethodAuditTrailXml gets its differences from the aliased AuditTrailHelper2.CompareObjects
 * and drops a few IDs. It also expands a time-table change into the detailed entries that
 * TimeTableUI produces, and serializes everything in the same XML container.
 */
using System.Text;
using Velvivel.IC.RCNet.Communication;
using System.Collections.Generic;
using Velvivel.IC.RCNet.DataHelpers;
using System.Reflection;
using Velvivel.IC.Configuration;
using System.Linq;
using AuditTrailHelper2 = Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig.AuditTrailHelper;
namespace Velvivel.IC.RCNet.Helper
{
    public static class AuditTrailHelper
    {
        /// <summary>
        /// Flag set combining Instance, Public and GetProperty, for reflecting over readable public
        /// instance properties.
        /// </summary>
        private const BindingFlags PublicInstPropsBinding = BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty;
        private static readonly IDictionary<System.Type, PropertyInfo[]> PropertyCache = new Dictionary<System.Type, PropertyInfo[]>();
        /// <summary>
        /// Create An Audit Trail In Xml.
        /// </summary>
        /// <typeparam name="T">Type of the 2 objects to compare.</typeparam>
        /// <param name="initialObject">Initial (old) value."/></param>
        /// <param name="updatedObject">Updated (new) value</param>
        public static string CreateAuditTrailXml<T>(T initialObject, T updatedObject) where T : class
        {
            ArrayOfAuditTrailEntryType arrayOfAuditTrailEntry = new ArrayOfAuditTrailEntryType();
            List<AuditTrailEntryType> auditTrailEntries = new List<AuditTrailEntryType>();

            // Which properties are visited is decided by the GetPublicInstProperties extension.
            foreach (var prop in typeof(T).GetPublicInstProperties())
            {
                // Indexers are skipped because GetValue with no index arguments cannot read them,
                // and properties without a getter cannot be compared.
                if (prop.GetIndexParameters().Length == 0 && prop.CanRead)
                {
                    // A null object gives null for every property, so a null initialObject records
                    // every non-null comparable value as a change. Values that are not IComparable
                    // (for example collections) turn into null through `as`, so such properties
                    // never produce an entry.
                    var oldValue = initialObject == null ? null : prop.GetValue(initialObject, null) as System.IComparable;
                    var newValue = updatedObject == null ? null : prop.GetValue(updatedObject, null) as System.IComparable;
                    // A null old value counts as the same only if the new value is also null.
                    // Otherwise CompareTo decides. Example: old 5 and new 7 give a non-zero result
                    // and an entry "Count changed from 5 to 7".
                    var same = oldValue == null ? newValue == null : (oldValue.CompareTo(newValue) == 0);
                    // Logs the new value of every visited property, changed or not.
                    Debug.Log(1, string.Format("{0}={1}", prop.Name, newValue));
                    if (!same)
                    {
                        AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType
                        {
                            Operation = OperationEnum.Changed,
                            AuditTrailText = string.Format("{0} changed from {1} to {2}", prop.Name, oldValue ?? string.Empty, newValue ?? string.Empty)
                        };
                        auditTrailEntries.Add(auditTrailEntry);
                    }
                }
            }
            // An unchanged object still serializes, as a container holding an empty array.
            arrayOfAuditTrailEntry.AuditTrailEntryType = auditTrailEntries.ToArray();
            string auditTrailXml;
            SerializableHelper.GetXml(arrayOfAuditTrailEntry, out auditTrailXml);
            return auditTrailXml;
        }

        /// <summary>
        /// Create An Audit Trail Text.
        /// </summary>
        /// <typeparam name="T">Type of the 2 objects to compare.</typeparam>
        /// <param name="initialObject">Initial (old) value."/></param>
        /// <param name="updatedObject">Updated (new) value</param>
        /// <returns>The text</returns>
        public static string CreateAuditTrailText<T>(T initialObject, T updatedObject) where T : class
        {
            var sb = new StringBuilder();
            foreach (var prop in typeof(T).GetPublicInstProperties())
            {
                if (prop.GetIndexParameters().Length == 0 && prop.CanRead)
                {
                    var oldValue = initialObject == null ? null : prop.GetValue(initialObject, null) as System.IComparable;
                    var newValue = updatedObject == null ? null : prop.GetValue(updatedObject, null) as System.IComparable;
                    // Differs from the XML variant by using Equals instead of CompareTo, so a type
                    // whose Equals and CompareTo disagree can be reported differently by the two
                    // methods.
                    var same = oldValue == null ? newValue == null : oldValue.Equals(newValue);
                    if (!same)
                    {
                        sb.AppendLine(string.Format("{0} changed from {1} to {2}", prop.Name, oldValue ?? string.Empty, newValue ?? string.Empty));
                    }
                }
            }
            // Returns an empty string when nothing differs.
            return sb.ToString();
        }

        public static string CreateMethodAuditTrailXml<T>(TTEditor.TimeTableUI.DeviceType deviceType, T oldMethod, T newMethod, string oldTimeTable, string newTimeTable) where T : class
        {
            // Each returned entry carries an ID, an Operation, a text prefix and the old and new
            // objects.
            var differentEntries = AuditTrailHelper2.CompareObjects(oldMethod, newMethod);

            ArrayOfAuditTrailEntryType arrayOfAuditTrailEntry = new ArrayOfAuditTrailEntryType();
            List<AuditTrailEntryType> auditTrailEntries = new List<AuditTrailEntryType>();

            TTEditor.UserControls.Method.IAuditTrail auditTrailTT = null;

            foreach (TTEditor.UserControls.FlexCubeConfig.AuditTrailEntryType differentEntry in differentEntries)
            {
                switch (differentEntry.ID)
                {
                    // A time-table change is not written as one entry. Instead, TimeTableUI
                    // compares the two time-table strings in detail. If several such entries
                    // occur, the last result overwrites the earlier ones.
                    case "TimeTableMethod":
                        var timeTableUI = new TTEditor.TimeTableUI();
                        auditTrailTT = timeTableUI.CreateAuditTrail(deviceType, oldTimeTable, newTimeTable);
                        break;
                    // These IDs are dropped from the trail entirely.
                    case "Active":
                    case "FirmwareReplyType":
                    case "Part of Time Program":
                    case "Use Post Time":
                        break;                        
                    default:
                        // The cast of Operation assumes both OperationEnum types share the same
                        // numeric values.
                        var auditTrailEntry = new AuditTrailEntryType
                        {
                            Operation = (OperationEnum)differentEntry.Operation,
                            AuditTrailText = string.Format("{0} {1} changed from {2} to {3}",
                                differentEntry.AuditTrailText, differentEntry.ID, differentEntry.OldObject ?? string.Empty, differentEntry.NewObject ?? string.Empty)
                        };
                        auditTrailEntries.Add(auditTrailEntry);
                        break;
                }
            }

            // Time-table entries are appended after all other entries, so they always come last in
            // the XML.
            if (auditTrailTT != null)
            {
                foreach (TTEditor.UserControls.Method.IAuditTrailEntry entry in auditTrailTT.Entries)
                {
                    AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType
                    {
                        Operation = (OperationEnum)entry.Operation,
                        AuditTrailText = entry.AuditTrailText
                    };
                    auditTrailEntries.Add(auditTrailEntry);
                }
            }

            arrayOfAuditTrailEntry.AuditTrailEntryType = auditTrailEntries.ToArray();
            string auditTrailXml;            
            SerializableHelper.GetXml(arrayOfAuditTrailEntry, out auditTrailXml);            
            return auditTrailXml;
        }
    }
}
