using System;
using System.Collections.Generic;
using System.ComponentModel;

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// Provides an object that holds an event lock for a binding list.
    /// After disposing of the object RaiseListChangedEvents will be
    /// restored (e.g. to true) and the list gets reset.
    /// </summary>
    public class ListChangedEventLock<T> : IDisposable
    {
        /// <summary>
        /// Lock list instance
        /// </summary>
        private BindingList<T> m_list;

        /// <summary>
        /// Old RaiseEvents state
        /// </summary>
        private readonly bool m_oldRaiseEventsState;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="list">List to be locked</param>
        public ListChangedEventLock(BindingList<T> list)
        {
            m_oldRaiseEventsState = list.RaiseListChangedEvents;
            m_list = list;
            // Events are suppressed from here until Dispose, so a Clear followed by many Adds
            // produces no per-item notifications.
            m_list.RaiseListChangedEvents = false;
        }

        #region IDisposable Members

        /// <summary>
        /// Restores the RaiseEvents state and resets the list bindings
        /// </summary>
        public void Dispose()
        {
            // The null check makes a second Dispose a no-op.
            if (m_list != null)
            {
                m_list.RaiseListChangedEvents = m_oldRaiseEventsState;
                // One ListChanged Reset replaces all the suppressed item events, so bound controls
                // refresh once.
                m_list.ResetBindings();
                m_list = null;
            }
        }

        #endregion IDisposable Members
    }

    /// <summary>
    /// List helper
    /// </summary>
    public static class ListHelper 
    {
        /// <summary>
        /// Copies all entries from the source collection into the destination 
        /// collection while preserving the event states of the destination collection 
        /// from the view of a consumer of these changes (like strong forms).
        /// </summary>
        /// <typeparam name="T">Type of the binding lists</typeparam>
        public static void Copy<T>(BindingList<T> dest, IEnumerable<T> source)
        {
            // optional optimmization
            if (dest == source)
            {
                return;
            }

            // check difference
            bool changed = false;
            int pos = 0;

            #region Check changes
            // A null source counts as empty: if dest has items it is cleared, otherwise nothing
            // happens.
            if (source != null)
            {
                foreach (T item in source)
                {
                    if (pos >= dest.Count)
                    {
                        // Source is longer than dest.
                        changed = true;
                        break;
                    }
                    else if (!EqualityComparer<T>.Default.Equals(dest[pos], item))
                    {
                        changed = true;
                        break;
                    }
                    pos++;
                }
            }
            // Source is shorter than dest, or stopped early on a difference; either way the list
            // is rebuilt.
            if (pos < dest.Count) changed = true;
            #endregion Check changes

            // The list is rewritten only when contents differ, so an identical copy raises no
            // events at all.
            if (changed)
            {
                using (new ListChangedEventLock<T>(dest))
                {
                    dest.Clear();

                    if (source != null)
                    {
                        foreach (T item in source)
                        {
                            dest.Add(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the BindingList overload, this always clears and refills, since a List raises no
        /// events.
        /// </summary>
        public static void Copy<T>(List<T> dest, IEnumerable<T> source)
        {
            // optimmization
            if (dest == source)
            {
                return;
            }

            // no change check here
            dest.Clear();

            if (source != null)
            {
                foreach (T item in source)
                {
                    dest.Add(item);
                }
            }
        }
        
        public static List<T> CopyToSerializer<T>(IEnumerable<T> source)
        {
            List<T> dest = new List<T>();

            if (source != null)
            {
                foreach (T item in source)
                {
                    dest.Add(item);
                }
            }

            return dest;
        }

        private static void ReplaceEntries<T>(BindingList<T> dest, List<T> source)
            where T : BusinessObject
        {
            // check for changes
            bool changed = false;
            // Comparison is by reference: equal but separate objects count as changed.
            if (dest.Count == source.Count)
            {
                for (int i = 0; i < dest.Count; i++)
                {
                    if (dest[i] != source[i])
                    {
                        changed = true;
                        break;
                    }
                }
            }
            else
            {
                changed = true;
            }

            if (changed)
            {
                using (new ListChangedEventLock<T>(dest))
                {
                    dest.Clear();
                    foreach (T src in source)
                    {
                        dest.Add(src);
                    }
                }
            }
        }
        
        /// <summary>
        /// Copies all entries from the source collection into the destination 
        /// collection while preserving the event states of the destination collection 
        /// from the view of a consumer of these changes (like strong forms).
        /// </summary>
        /// <typeparam name="T">Type of the generated serializer classes</typeparam>
        public static void CopyFromSerializer<T>(BindingList<T> dest, System.Collections.IEnumerable source, CreateBODelegate<T> create)
            where T: BusinessObject, ISerializableBusinessObject
        {
            InternalCopyFromSerializer<T, object>(dest, source, create, null, null);
        }

        /// <summary>
        /// Copies all entries from the source collection into the destination 
        /// collection while preserving the event states of the destination collection 
        /// from the view of a consumer of these changes (like strong forms).
        /// Objects are not recreated but reused if the target object is suitable.
        /// </summary>
        /// <typeparam name="T">Type of the generated serializer classes</typeparam>
        public static void CopyFromSerializer<T>(BindingList<T> dest, System.Collections.IEnumerable source, CreateBODelegate<T> create, GetBOTypeDelegate getType)
            where T: BusinessObject, ISerializableBusinessObject
        {
            InternalCopyFromSerializer<T, object>(dest, source, create, null, getType);
        }

        /// <summary>
        /// Copies all entries from the source collection into the destination 
        /// collection while preserving the event states of the destination collection 
        /// from the view of a consumer of these changes (like strong forms).
        /// </summary>
        /// <typeparam name="T">Type of the business objects</typeparam>
        public static void CopyFromSerializer<T, TSource>(BindingList<T> dest, System.Collections.IEnumerable source, CreateBODelegateEx<T, TSource> createEx)
            where T: BusinessObject, ISerializableBusinessObject
            where TSource: class
        {
            InternalCopyFromSerializer(dest, source, null, createEx, null);
        }

        /// <summary>
        /// Copies all entries from the source collection into the destination 
        /// collection while preserving the event states of the destination collection 
        /// from the view of a consumer of these changes (like strong forms).
        /// Objects are not recreated but reused if the target object is suitable.
        /// </summary>
        /// <typeparam name="T">Type of the business objects</typeparam>
        public static void CopyFromSerializer<T, TSource>(BindingList<T> dest, System.Collections.IEnumerable source, CreateBODelegateEx<T, TSource> createEx, GetBOTypeDelegate getType)
            where T: BusinessObject, ISerializableBusinessObject
            where TSource: class
        {
            InternalCopyFromSerializer(dest, source, null, createEx, getType);
        }

        /// <summary>
        /// Does the work of all CopyFrom methods.
        /// </summary>
        /// <typeparam name="T">The type of the target BO collection</typeparam>
        /// <typeparam name="TSource">A type of source element</typeparam>
        /// <param name="dest">Target collection</param>
        /// <param name="source">Source of any enumerable type</param>
        /// <param name="create">Creator method</param>
        /// <param name="createEx">Extended (with index) delegate</param>
        private static void InternalCopyFromSerializer<T, TSource>(BindingList<T> dest, System.Collections.IEnumerable source, CreateBODelegate<T> create, CreateBODelegateEx<T, TSource> createEx, GetBOTypeDelegate getType)
            where T: BusinessObject, ISerializableBusinessObject
            where TSource: class
        {
            int nPos = 0;
            List<T> tmp = new List<T>();

            if (source != null)
            {
                System.Collections.IEnumerator enu = source.GetEnumerator();
                while (enu.MoveNext())
                {
                    TSource ser = (TSource)enu.Current;

                    T bo = null;

                    // check direct reuse
                    if (ser != null && nPos < dest.Count && (getType == null || getType(ser.GetType()) == dest[nPos].GetType()))
                    {
                        bo = dest[nPos];
                    }
                    else if(createEx != null)
                    {
                        bo = createEx(ser, nPos);
                    }
                    else if (ser != null)
                    {
                        bo = create(ser.GetType(), nPos);
                    }

                    // Items for which no object could be made are dropped, so later items shift to
                    // lower positions.
                    if (bo != null)
                    {
                        bo.FromSerializer(ser);
                        tmp.Add(bo);
                    }

                    nPos++;
                }
            }

            // Building into tmp first and replacing at the end keeps dest unchanged and silent
            // when every object was reused in the same order.
            ReplaceEntries(dest, tmp);
        }

        /// <summary>
        /// Returns null rather than an empty list when specified is false, so an optional element
        /// is left out of the XML.
        /// </summary>
        public static List<TSer> CopyToSerializer<T, TSer>(BindingList<T> source, bool specified)
            where T: class, ISerializableBusinessObject, IBusinessObject
            where TSer : class
        {
            List<TSer> dest = null;

            if (specified)
            {
                dest = new List<TSer>();
                foreach (T bo in source)
                {
                    dest.Add((TSer) bo.ToSerializer()); 
                }
            }

            return dest;
        }

        public static void CopyFrom<T>(BindingList<T> dest, BindingList<T> source, CreateBODelegate<T> create)
            where T: BusinessObject, ISerializableBusinessObject
        {
            InternalCopyFrom(dest, source, create, null);
        }

        public static void CopyFrom<T>(BindingList<T> dest, BindingList<T> source, CreateBODelegateEx<T, T> createEx)
            where T: BusinessObject, ISerializableBusinessObject
        {
            InternalCopyFrom(dest, source, null, createEx);
        }
        
        private static void InternalCopyFrom<T>(BindingList<T> dest, BindingList<T> source, CreateBODelegate<T> create, CreateBODelegateEx<T, T> createEx)
            where T: BusinessObject, ISerializableBusinessObject
        {
            if (dest == source)
            {
                return;
            }

            int nPos = 0;
            List<T> tmp = new List<T>();

            if (source != null)
            {
                foreach (T src in source)
                {
                    T dst;

                    // check for reuse
                    // reuse idx, type
                    if ((nPos < dest.Count) && (src.GetType() == dest[nPos].GetType()))
                    {
                        dst = dest[nPos];
                    }
                    else if(createEx != null)
                    {
                        dst = createEx(src, nPos);
                    }
                    else
                    {
                        dst = create(src.GetType(), nPos);
                    }
                   
                    // CopyFrom on a reused object raises events only for properties that actually
                    // change.
                    dst.CopyFrom(src);
                    tmp.Add(dst);
                    
                    nPos++;
                }
            }

            // avoid event disturbance by unchanged collecitons
            ReplaceEntries(dest, tmp);
        }
    }
}
