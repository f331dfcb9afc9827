using System;
using System.Collections.Generic;
using System.Linq;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// <para>Serialization class of the timetable of a method: its entries in step order</para>
    /// </summary>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("TallalorCodeGen", "1.0.5847.25581")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SerializerMethodBaseTypeTimetable
    {
        private List<SerializerTimeTableEntryBaseType> timetableEntryField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TimetableEntry")]
        public List<SerializerTimeTableEntryBaseType> TimetableEntry
        {
            get
            {
                return this.timetableEntryField;
            }
            set
            {
                this.timetableEntryField = value;
            }
        }
    }

    /// <summary>
    /// Timetable of a method. Each kind of method says which entry types it has (the
    /// OnCreateTimeTableEntry factories and the serializer type map); entries of a method the user
    /// edits are bound to the entry of the same type in the limit and default timetables.
    /// </summary>
    public abstract class MethodBaseTypeTimetable : MethodPart, ITimetable
    {
        private readonly BindingListWithReadOnlyInterface<TimeTableEntryBaseType, ITimetableEntry> m_entries =
            new BindingListWithReadOnlyInterface<TimeTableEntryBaseType, ITimetableEntry>();

        protected MethodBaseTypeTimetable(MethodBaseType root, DataType type)
            : base(root, type)
        {
            RegisterNestedObjectList(m_entries);
        }

        protected MethodBaseTypeTimetable(MethodBaseType root, MethodBaseTypeTimetable lower, MethodBaseTypeTimetable upper,
            MethodBaseTypeTimetable fullDefault, MethodBaseTypeTimetable defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
            RegisterNestedObjectList(m_entries);
        }

        #region Properties

        /// <summary>
        /// The entries in step order.
        /// </summary>
        public System.ComponentModel.BindingList<TimeTableEntryBaseType> TimetableEntry
        {
            get { return m_entries.InnerList; }
        }

        /// <summary>
        /// The same entries seen through the read-only interface; left out of the limit check,
        /// which already walks TimetableEntry.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public IReadOnlyBindingList<ITimetableEntry> TimetableEntries
        {
            get { return m_entries; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new MethodBaseTypeTimetable Default
        {
            get { return (MethodBaseTypeTimetable)base.Default; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new MethodBaseTypeTimetable FullDefault
        {
            get { return (MethodBaseTypeTimetable)base.FullDefault; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new MethodBaseTypeTimetable LowerLimit
        {
            get { return (MethodBaseTypeTimetable)base.LowerLimit; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new MethodBaseTypeTimetable UpperLimit
        {
            get { return (MethodBaseTypeTimetable)base.UpperLimit; }
        }

        ITimetable ITimetable.Default { get { return Default; } }
        ITimetable ITimetable.LowerLimit { get { return LowerLimit; } }
        ITimetable ITimetable.UpperLimit { get { return UpperLimit; } }

        #endregion

        #region Methods to be implemented by kind

        /// <summary>
        /// The timetable functions offered for this method.
        /// </summary>
        public abstract List<TimetableFunctionMapping> GetFunctionMappings();

        /// <summary>
        /// Creates an infrastructure entry of type t; types the kind does not know end here.
        /// </summary>
        protected virtual TimeTableEntryBaseType OnCreateTimeTableEntry(Type t, MethodBaseType root, DataType type)
        {
            throw new NotSupportedException(string.Format("Timetable entry type {0} is not supported", t));
        }

        /// <summary>
        /// Creates an entry of type t bound to its limit and default entries.
        /// </summary>
        protected virtual TimeTableEntryBaseType OnCreateTimeTableEntry(Type t, MethodBaseType root, TimeTableEntryBaseType lower,
            TimeTableEntryBaseType upper, TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
        {
            throw new NotSupportedException(string.Format("Timetable entry type {0} is not supported", t));
        }

        /// <summary>
        /// Maps a serializer type to its entry type; null for a type the kind does not know.
        /// </summary>
        protected virtual Type OnGetTimeTableEntryTypeFromSerializer(Type t)
        {
            return null;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a new entry of the given type, not yet added to the timetable. An entry of a
        /// method the user edits starts with the values of the full default entry of that type,
        /// under an ObjectID of its own (the grid and the audit trail find entries by it).
        /// </summary>
        public TimeTableEntryBaseType CreateInstruction(Type type)
        {
            TimeTableEntryBaseType entry = CreateEntry(type);
            TimeTableEntryBaseType fullDefault = entry.FullDefault;
            if (fullDefault != null)
            {
                entry.CopyFrom(fullDefault);
            }
            entry.ObjectID = Guid.NewGuid().ToString();
            return entry;
        }

        /// <summary>
        /// Creates a copy of the given entry, not yet added to the timetable.
        /// </summary>
        public TimeTableEntryBaseType CreateInstruction(TimeTableEntryBaseType source)
        {
            TimeTableEntryBaseType entry = CreateEntry(source.GetType());
            entry.CopyFrom(source);
            return entry;
        }

        ITimetableEntry ITimetable.CreateInstruction(Type type)
        {
            return CreateInstruction(type);
        }

        ITimetableEntry ITimetable.CreateInstruction(ITimetableEntry source)
        {
            return CreateInstruction((TimeTableEntryBaseType)source);
        }

        /// <summary>
        /// Orders the entries by time; entries of the same time keep their order.
        /// </summary>
        public void SortByTime()
        {
            List<TimeTableEntryBaseType> sorted = m_entries.InnerList.OrderBy(e => e.Time).ToList();
            m_entries.Clear();
            foreach (TimeTableEntryBaseType entry in sorted)
            {
                m_entries.Add(entry);
            }
        }

        #endregion

        #region Private Methods

        private TimeTableEntryBaseType CreateEntry(Type t)
        {
            if (ContainsInfrastructureData)
            {
                return OnCreateTimeTableEntry(t, Root, TypeOfData);
            }
            return OnCreateTimeTableEntry(t, Root, FindEntry(LowerLimit, t), FindEntry(UpperLimit, t),
                FindEntry(FullDefault, t), FindEntry(Default, t));
        }

        /// <summary>
        /// First entry of exactly type t in the given timetable, or null.
        /// </summary>
        private static TimeTableEntryBaseType FindEntry(MethodBaseTypeTimetable timetable, Type t)
        {
            if (timetable == null)
            {
                return null;
            }
            return timetable.m_entries.InnerList.FirstOrDefault(e => e.GetType() == t);
        }

        #endregion

        #region Serialization

        protected override object CreateSerializerObject()
        {
            return new SerializerMethodBaseTypeTimetable();
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            SerializerMethodBaseTypeTimetable ser = (SerializerMethodBaseTypeTimetable)serObj;
            ser.TimetableEntry = new List<SerializerTimeTableEntryBaseType>();
            foreach (TimeTableEntryBaseType entry in m_entries)
            {
                ser.TimetableEntry.Add((SerializerTimeTableEntryBaseType)entry.ToSerializer());
            }
        }

        /// <summary>
        /// Replaces the entries by those of the serializer object; entries of a type this
        /// timetable does not know are left out. An entry saved without ObjectID gets a new one.
        /// </summary>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            SerializerMethodBaseTypeTimetable ser = (SerializerMethodBaseTypeTimetable)serObj;
            m_entries.Clear();
            if (ser.TimetableEntry == null)
            {
                return;
            }
            foreach (SerializerTimeTableEntryBaseType serEntry in ser.TimetableEntry)
            {
                if (serEntry == null)
                {
                    continue;
                }
                Type t = OnGetTimeTableEntryTypeFromSerializer(serEntry.GetType());
                if (t == null)
                {
                    continue;
                }
                TimeTableEntryBaseType entry = CreateEntry(t);
                entry.FromSerializer(serEntry);
                entry.ObjectID = entry.ObjectID ?? Guid.NewGuid().ToString();
                m_entries.Add(entry);
            }
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            MethodBaseTypeTimetable from = (MethodBaseTypeTimetable)src;
            m_entries.Clear();
            foreach (TimeTableEntryBaseType srcEntry in from.m_entries)
            {
                m_entries.Add(CreateInstruction(srcEntry));
            }
        }

        #endregion
    }
}
