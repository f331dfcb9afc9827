/*
 * Carries object IDs over from an earlier snapshot of a table to a new set of entries.
 * UpdateReference copies each entry's ID, type, content hash and, for timetable entries, time into
 * immutable reference objects. RestoreIDs first gives every entry of a table a fresh GUID. It then
 * runs up to four passes of decreasing strictness, each handing matched entries the ID of one
 * reference entry, with no reference entry used twice. Both public methods share the stored
 * snapshot under one lock, so UpdateReference must run before RestoreIDs can restore anything.
 */
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    public class ObjectIDRestauration
    {
        /// <summary>
        /// Serializes UpdateReference and RestoreIDs, so the snapshot is not rebuilt while a
        /// restore copies it.
        /// </summary>
        private readonly object m_lock = new object();
        /// <summary>
        /// Snapshot taken by the last UpdateReference; RestoreIDs only copies it, so one snapshot
        /// serves many restores.
        /// </summary>
        private readonly List<IEntryWithRestorableObjectID> m_references = new List<IEntryWithRestorableObjectID>();

        /// <summary>
        /// Frozen copy of an entry's identity data; its ObjectID setter throws, because Resolve
        /// only reads IDs from reference entries and writes them to table entries.
        /// </summary>
        private class ReferenceEntry : IEntryWithRestorableObjectID
        {
            private readonly string m_objectID;
            private readonly string m_contentHash;
            private readonly string m_typeID;

            public string ObjectID
            {
                get { return m_objectID; }
                set { throw new System.NotSupportedException(); }
            }
            public string TypeID
            {
                get { return m_typeID; }
            }
            public string ContentHash
            {
                get { return m_contentHash; }
            }

            public ReferenceEntry(string objectID, string typeID, string contentHash)
            {
                m_objectID = objectID;
                m_typeID = typeID;
                m_contentHash = contentHash;
            }
        }

        /// <summary>
        /// Keeps the time so that FindIdenticalEntry can match timetable entries by time instead of
        /// by list index.
        /// </summary>
        private class ReferenceTTEntry : ReferenceEntry, ITimeTableEntryWithRestorableObjectID
        {
            private readonly double m_time;

            public double Time
            {
                get { return m_time; }
            }

            public ReferenceTTEntry(string objectID, string typeID, string contentHash, double time)
                : base(objectID, typeID, contentHash)
            {
                m_time = time;
            }
        }

        /// <summary>
        /// Returns the first entry of list that passes every enabled check against obj, or null.
        /// Each false flag drops one check, and objIndex is obj's current index in its own list,
        /// used only by the index form of the position check.
        /// </summary>
        private static IEntryWithRestorableObjectID FindIdenticalEntry(List<IEntryWithRestorableObjectID> list,
                                                                       IEntryWithRestorableObjectID obj,
                                                                       int objIndex,
                                                                       bool checkType,
                                                                       bool checkContent,
                                                                       bool checkPosition,
                                                                       Dictionary<string, List<string>> typeMapping)
        {
            for (int i = 0; i < list.Count; i++)
            {
                IEntryWithRestorableObjectID item = list[i];

                if (checkType)
                {
                    if (typeMapping == null)
                    {
                        if (item.TypeID != obj.TypeID) continue;
                    }
                    else
                    {
                        // With a mapping, obj's TypeID must be a key whose list contains the
                        // candidate's TypeID. For example, mapping {"A": ["A","B"]} lets an A
                        // entry match A or B references, while a type with no key matches nothing,
                        // not even itself.
                        if (!(typeMapping.ContainsKey(obj.TypeID)
                              && typeMapping[obj.TypeID] != null
                              && typeMapping[obj.TypeID].Contains(item.TypeID)))
                        {
                            continue;
                        }
                    }
                }

                if (checkContent)
                {
                    if (item.ContentHash != obj.ContentHash) continue;
                }

                if (checkPosition)
                {
                    if (obj is ITimeTableEntryWithRestorableObjectID
                        && item is ITimeTableEntryWithRestorableObjectID)
                    {
                        if (((ITimeTableEntryWithRestorableObjectID)item).Time
                            != ((ITimeTableEntryWithRestorableObjectID)obj).Time)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // Without times on both sides, position means the same index: the table
                        // entry at index 2 of the remaining list matches only the reference at
                        // index 2 of the remaining reference list.
                        if (i != objIndex)
                            continue;
                    }
                }

                return item;
            }
            return null;
        }

        private static void Resolve(List<IEntryWithRestorableObjectID> list,
                                    List<IEntryWithRestorableObjectID> referenceList,
                                    bool checkType,
                                    bool checkContent,
                                    bool checkPosition,
                                    Dictionary<string, List<string>> typeMapping)
        {
            // Matched pairs are removed from both lists, so later passes see only the leftovers
            // and no reference ID is handed out twice.
            for (int i = 0; i < list.Count; i++)
            {
                IEntryWithRestorableObjectID item = list[i];
                IEntryWithRestorableObjectID refItem = FindIdenticalEntry(referenceList, item, i, checkType, checkContent, checkPosition, typeMapping);
                if (refItem != null)
                {
                    referenceList.Remove(refItem);
                    list.Remove(item);
                    item.ObjectID = refItem.ObjectID;
                    // Steps back because Remove shifted the next entry into index i; for example,
                    // after matching index 0 of three entries, the former index 1 is checked at
                    // index 0.
                    i--;
                }
            }
        }

        public void UpdateReference(IEnumerable table)
        {
            lock (m_lock)
            {
                // Clears first so the snapshot reflects only this table; if a non-entry object
                // throws, the entries copied before it stay in the snapshot.
                m_references.Clear();
                foreach (object o in table)
                {
                    if (o is ITimeTableEntryWithRestorableObjectID)
                    {
                        ITimeTableEntryWithRestorableObjectID entry = (ITimeTableEntryWithRestorableObjectID)o;
                        m_references.Add(new ReferenceTTEntry(entry.ObjectID, entry.TypeID, entry.ContentHash, entry.Time));
                    }
                    else if (o is IEntryWithRestorableObjectID)
                    {
                        IEntryWithRestorableObjectID entry = (IEntryWithRestorableObjectID)o;
                        m_references.Add(new ReferenceEntry(entry.ObjectID, entry.TypeID, entry.ContentHash));
                    }
                    else
                    {
                        throw new System.ArgumentException("table parameter must be of type IEntryWithRestorableObjectID", "table");
                    }
                }
            }
        }

        public void RestoreIDs(IEnumerable table)
        {
            RestoreIDs(table, null);
        }
        public void RestoreIDs(IEnumerable table, Dictionary<string, List<string>> typeMapping)
        {
            lock (m_lock)
            {
                // Works on a copy because Resolve removes matched references, leaving m_references
                // intact for later restores.
                List<IEntryWithRestorableObjectID> referenceList = new List<IEntryWithRestorableObjectID>(m_references);
                List<IEntryWithRestorableObjectID> list = new List<IEntryWithRestorableObjectID>();
                foreach (object o in table)
                {
                    if (!(o is IEntryWithRestorableObjectID))
                    {
                        throw new System.ArgumentException("table parameter must be of type IEntryWithRestorableObjectID", "table");
                    }
                    IEntryWithRestorableObjectID entry = (IEntryWithRestorableObjectID)o;
                    // Each entry first gets a new GUID, so entries that no pass matches end up
                    // with fresh unique IDs; entries seen before an invalid object throws keep
                    // their new GUID.
                    entry.ObjectID = Guid.NewGuid().ToString();
                    list.Add(entry);
                }

                // Pass1: Alle
                Resolve(list, referenceList, true, true, true, typeMapping);

                // Pass2: Alle ohne positions check
                if (list.Count != 0)
                {
                    // Each pass runs only on leftovers, and type is checked in all four, so an
                    // entry whose type matches no reference keeps its fresh GUID. This pass drops
                    // position and matches same-content entries anywhere in the list.
                    Resolve(list, referenceList, true, true, false, typeMapping);

                    // Pass3: Alle ohne content und positions check
                    if (list.Count != 0)
                    {
                        // Matches by type and position alone, whatever the content hash.
                        Resolve(list, referenceList, true, false, true, typeMapping);

                        // Pass4: Alle ohne content check
                        if (list.Count != 0)
                        {
                            // Last pass: any remaining reference of a matching type, taken in list
                            // order.
                            Resolve(list, referenceList, true, false, false, typeMapping);
                        }
                    }
                }
            }
        }
    }
}
