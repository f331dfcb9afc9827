/*
 * Provides the common base for timetable entries: each entry carries a Time, a Parallel flag and
 * an ObjectID, plus unit, format and input-mask text for the time. It also exposes Function, which
 * is the runtime type name, and Parameter, which is text each subclass builds. Entries order by
 * Time through CompareTo. The Default and limit objects are shown with the entry type through
 * hiding properties and again through ITimetableEntry. The three core values move to and from
 * SerializerTimeTableEntryBaseType and other entries. OnObjectChanged caches the last Parameter
 * text so that a change event fires only when a subclass's output differs. The file also declares
 * SortedCollectionValidationAttribute, which carries a single Enabled flag.
 */
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using System;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Declares no AttributeUsage, so the .NET defaults apply: any target, at most one instance,
    /// and inherited by subclasses.
    /// </summary>
    public class SortedCollectionValidationAttribute : Attribute
    {
        public bool Enabled { get { return m_enabled; }  }

        /// <summary>
        /// Protected so derived attributes can set it; outside code can only read it through
        /// Enabled.
        /// </summary>
        protected bool m_enabled;

        public SortedCollectionValidationAttribute(bool enabled) { m_enabled = enabled; }
    }

    [CollectionValidation(true)]
    public abstract class TimeTableEntryBaseType : MethodPart, ITimetableEntry, IComparable, ITimeTableEntryWithRestorableObjectID, IEntryWithRestorableObjectID
    {
        public double Time
        {
            get { return m_time; }
            // Raises Time only on a real change. An entry's position under CompareTo depends on
            // this value.
            set { if (m_time != value) { m_time = value; OnPropertyChanged("Time"); }  }
        }
        private double m_time;

        public bool Parallel
        {
            get { return m_Parallel; }
            set { if (m_Parallel != value) { m_Parallel = value; OnPropertyChanged("Parallel"); }  }
        }
        private bool m_Parallel;

        public string ObjectID
        {
          get { return m_objectID; }
          set
          {
            if (m_objectID != value)
            {
              m_objectID = value;
              OnPropertyChanged("ObjectID");
            }
          }
        }
        private string m_objectID;

        /// <summary>
        /// Returns the unit of the time property.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string Time_Unit
        {
            // Time_Unit, Time_FormatString and Time_InputMask are kept out of reports and limit
            // checks. This class neither serializes nor copies them.
            get { return m_timeUnit; }
            set { if (m_timeUnit != value) { m_timeUnit = value; OnPropertyChanged("Time_Unit"); }  }
        }
        private string m_timeUnit;

        /// <summary>
        /// Returns the number formatting of the time property.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string Time_FormatString
        {
            get { return m_timeFormatString; }
            set { if (m_timeFormatString != value) { m_timeFormatString = value; OnPropertyChanged("Time_FormatString"); }  }
        }
        private string m_timeFormatString;

        /// <summary>
        /// Returns the input mask of the time property.
        /// </summary>
        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public string Time_InputMask
        {
            get { return m_timeInputMask; }
            set { if (m_timeInputMask != value) { m_timeInputMask = value; OnPropertyChanged("Time_InputMask"); } }
        }
        private string m_timeInputMask;



        [IncludeIntoReport(true)]
        [NoLimitCheck(true)]
        public string Function
        {
            // Returns the namespace-qualified name of the concrete subclass. Assigned values are
            // discarded, so the result always follows GetType().
            get { return GetType().ToString(); }
            set { }
        }



        [IncludeIntoReport(true)]
        [NoLimitCheck(true)]
        public string Parameter
        {
            // Calls GetParameter on every read; the cached m_parameter is used only for change
            // detection.
            get { return GetParameter(); }
        }

        /// <summary>
        /// Starts empty, so a subclass whose first GetParameter returns "" raises no Parameter
        /// event on the first check.
        /// </summary>
        private string m_parameter = String.Empty;

        /// <summary>
        /// The same text also serves as the ContentHash of IEntryWithRestorableObjectID.
        /// </summary>
        protected abstract string GetParameter();



        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new TimeTableEntryBaseType Default
        {
            // A null base value passes through as null; a base value of any other type makes the
            // cast throw InvalidCastException. LowerLimit, UpperLimit and FullDefault work the
            // same way.
            get { return (TimeTableEntryBaseType)base.Default; }
        }



        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new TimeTableEntryBaseType LowerLimit
        {
            get { return (TimeTableEntryBaseType)base.LowerLimit; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new TimeTableEntryBaseType UpperLimit
        {
            get { return (TimeTableEntryBaseType)base.UpperLimit; }
        }



        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        public new TimeTableEntryBaseType FullDefault
        {
            get { return (TimeTableEntryBaseType)base.FullDefault; }
        }



        #region ITimetableEntry Members (Default, LowerLimit, UpperLimit)

        /// <summary>
        /// Each interface member forwards to the typed hiding property, so both views return the
        /// same object.
        /// </summary>
        ITimetableEntry ITimetableEntry.Default
        {
            get { return Default; }
        }

        ITimetableEntry ITimetableEntry.LowerLimit
        {
            get { return LowerLimit; }
        }

        ITimetableEntry ITimetableEntry.UpperLimit
        {
            get { return UpperLimit; }
        }
        #endregion ITimetableEntry Members (Default, LowerLimit, UpperLimit)

        #region IEntryWithRestorableObjectID Members

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        double ITimeTableEntryWithRestorableObjectID.Time
        {
            get { return Time; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        string IEntryWithRestorableObjectID.ObjectID
        {
            get { return ObjectID; }
            set { ObjectID = value; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        string IEntryWithRestorableObjectID.TypeID
        {
            // The identity pair is this type name plus ContentHash. Two entries of one subclass
            // with equal Parameter text therefore report the same TypeID and ContentHash.
            get { return Function; }
        }

        [IncludeIntoReport(false)]
        [NoLimitCheck(true)]
        string IEntryWithRestorableObjectID.ContentHash
        {
            get { return Parameter; }
        }
        #endregion IEntryWithRestorableObjectID Members

        protected TimeTableEntryBaseType(MethodBaseType root, DataType type)
            : base(root, type) { }

        protected TimeTableEntryBaseType(MethodBaseType root,
                                TimeTableEntryBaseType lower, TimeTableEntryBaseType upper,
                                TimeTableEntryBaseType fullDefault, TimeTableEntryBaseType defaultData)
            : base(root, lower, upper, fullDefault, defaultData) { }

        protected override void OnObjectChanged()
        {
            // After the base work, GetParameter is compared with the cached text. The Parameter
            // event fires, and the cache is updated, only when the two differ.
            base.OnObjectChanged();

            var newparam = GetParameter();
            if (m_parameter != newparam)
            {
                m_parameter = newparam;
                OnPropertyChanged("Parameter");
            }
        }

        /// <summary>
        /// By default an entry accepts no set of concurrent entries; subclasses override this to
        /// allow some.
        /// </summary>
        protected virtual bool OnIsConcurrentEntryValid(List<ITimetableEntry> concurrentEntries)
        {
            return false;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            // Any failure is written to the console and rethrown with throw;, which keeps the
            // original stack trace, so callers still see the exception.
            try
            {
              base.OnCopyFromSerializer(serObj);
              // The base copy has already run when the cast fails for a foreign serializer type.
              var src = (SerializerTimeTableEntryBaseType)serObj;
              ObjectID = src.ObjectID;
              Time = src.Time;
              Parallel = src.Parallel;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            // Only ObjectID, Time and Parallel are written; Function and the Time_ metadata are
            // not.
            base.OnCopyToSerializer(serObj);

            var dst = (SerializerTimeTableEntryBaseType)serObj;
            dst.ObjectID = ObjectID;
            dst.Time = Time;
            dst.Parallel = Parallel;
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);

            var from = (TimeTableEntryBaseType)src;
            ObjectID = from.ObjectID;
            Time = from.Time;
            Parallel = from.Parallel;
        }

        public int CompareTo(object obj)
        {
            // A null argument casts to null and compares equal (0); a non-entry argument throws
            // InvalidCastException.
            var other = (TimeTableEntryBaseType)obj;
            if (other == null)
                return 0;

            // Example: Time 1.5 against 2.0 gives -1, and 2.0 against 2.0 gives 0. A NaN time
            // fails both tests and compares equal to everything.
            if (Time > other.Time) 
                return 1;

            if (Time < other.Time) 
                return -1;
            return 0;
        }

        protected override string OnGetError(string propertyName)
        {
            if (propertyName == "Parameter")
            {
                // The entry's own error and the child errors are joined: "A" and "B" give "A, B".
                // If either is empty, concatenation yields just the other, and two nulls give "".
                var error = OnGetError();
                var childErrorInfo = DataErrorInfoFunc.GetChildErrorInfo(this);
                if (!string.IsNullOrEmpty(error) && !string.IsNullOrEmpty(childErrorInfo))
                    childErrorInfo = error + ", " + childErrorInfo;
                else
                    childErrorInfo = error + childErrorInfo;
                return childErrorInfo;
            }
            // Every property other than Parameter uses the base validation.
            return base.OnGetError(propertyName);
        }

        /// <summary>
        /// Public entry point that dispatches to the overridable OnIsConcurrentEntryValid.
        /// </summary>
        public bool IsConcurrentEntryValid(List<ITimetableEntry> concurrentEntries)
        {
            return OnIsConcurrentEntryValid(concurrentEntries);
        }
    }
}
