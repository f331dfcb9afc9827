/*
 * Wraps a BindingList<TData> so typed callers can change it while binding code and TIfc consumers
 * get a read-only view. The typed public members and InnerList forward to the inner list and
 * mutate it. The untyped IList and IBindingList members report read-only and throw on add, insert,
 * remove, clear and indexer writes; among the TIfc members, only Clear changes the list.
 * Notifications run in two phases: the inner ListChanged is re-raised as the wrapper's
 * ListChanged, and after every such handler returns, AfterListChanged is re-raised the same way.
 * TData values are exposed as TIfc by casting through object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public class BindingListWithReadOnlyInterface<TData, TIfc> : IReadOnlyBindingList<TIfc>, IEnhancedBindingList
    {
        /// <summary>
        /// Adds a second event that fires only after base.OnListChanged has delivered ListChanged
        /// to every subscriber. AfterListChanged handlers therefore see a change once all
        /// ListChanged handlers are done.
        /// </summary>
        private class MyInnerList : BindingList<TData>
        {
            public event ListChangedEventHandler AfterListChanged;

            protected override void OnListChanged(ListChangedEventArgs e)
            {
                base.OnListChanged(e);
                // Copying to a local before the null test means an unsubscribe on another thread
                // cannot null the delegate between the check and the call.
                ListChangedEventHandler handler = AfterListChanged;
                if (handler != null)
                    handler(this, e);
            }
        }

        /// <summary>
        /// Created once and never reassigned, so the subscriptions made in the constructor stay
        /// attached for the wrapper's lifetime.
        /// </summary>
        private readonly MyInnerList m_innerList = new MyInnerList();
        private event ListChangedEventHandler m_listChangedHandler;

        public BindingListWithReadOnlyInterface()
        {
            m_innerList.ListChanged += m_innerList_ListChanged;
            m_innerList.AfterListChanged += m_innerList_AfterListChanged;
        }

        /// <summary>
        /// Re-raises with the wrapper as sender, so subscribers see the wrapper rather than the
        /// inner list. The arguments pass through unchanged, and their indexes match the wrapper's
        /// own indexer.
        /// </summary>
        private void m_innerList_ListChanged(object sender, ListChangedEventArgs e)
        {
            ListChangedEventHandler handler = m_listChangedHandler;
            if (handler != null)
                handler(this, e);
        }

        private void m_innerList_AfterListChanged(object sender, ListChangedEventArgs e)
        {
            ListChangedEventHandler handler = m_afterlistChangedEvent;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// The public event and the explicit IBindingList.ListChanged share one delegate field. A
        /// handler added through either receives the same notifications, and one added through both
        /// runs twice.
        /// </summary>
        public event ListChangedEventHandler ListChanged
        {
            add { m_listChangedHandler += value; }
            remove { m_listChangedHandler -= value; }
        }

        private ListChangedEventHandler m_afterlistChangedEvent;
        public event ListChangedEventHandler AfterListChanged
        {
            add { m_afterlistChangedEvent += value; }
            remove { m_afterlistChangedEvent -= value; }
        }

        event ListChangedEventHandler IBindingList.ListChanged
        {
            add { m_listChangedHandler += value; }
            remove { m_listChangedHandler -= value; }
        }

        /// <summary>
        /// Hands out the mutable inner list itself. Changes made through it raise the wrapper's
        /// events like any other change.
        /// </summary>
        public BindingList<TData> InnerList
        {
            get { return m_innerList; }
        }

        public int Count
        {
            get { return m_innerList.Count; }
        }

        public bool IsSynchronized
        {
            get { return ((ICollection)m_innerList).IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return ((ICollection)m_innerList).SyncRoot; }
        }

        /// <summary>
        /// Unlike the IList and IList&lt;TIfc&gt; indexers, this typed indexer also writes, which
        /// raises an ItemChanged notification through both events.
        /// </summary>
        public TData this[int index]
        {
            get { return m_innerList[index]; }
            set { m_innerList[index] = value; }
        }


        public void Clear()
        {
            m_innerList.Clear();
        }

        public void RemoveAt(int index)
        {
            m_innerList.RemoveAt(index);
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)m_innerList).CopyTo(array, index);
        }

        public int IndexOf(TData item)
        {
            return m_innerList.IndexOf(item);
        }

        public void Insert(int index, TData item)
        {
            m_innerList.Insert(index, item);
        }

        public void Add(TData item)
        {
            m_innerList.Add(item);
        }

        public bool Contains(TData item)
        {
            return m_innerList.Contains(item);
        }

        public void CopyTo(TData[] array, int arrayIndex)
        {
            m_innerList.CopyTo(array, arrayIndex);
        }

        public bool Remove(TData item)
        {
            return m_innerList.Remove(item);
        }

        public IEnumerator<TData> GetEnumerator()
        {
            return m_innerList.GetEnumerator();
        }

        #region IBindingList Members

        /// <summary>
        /// Edit permission is forwarded, but AllowNew and AllowRemove below are fixed to false.
        /// Binding code that reads them is told that adding and removing items is not allowed.
        /// </summary>
        bool IBindingList.AllowEdit
        {
            get { return ((IBindingList)m_innerList).AllowEdit; }
        }

        bool IBindingList.AllowNew
        {
            get { return false; }
        }

        bool IBindingList.AllowRemove
        {
            get { return false; }
        }

        bool IBindingList.IsSorted
        {
            get { return ((IBindingList)m_innerList).IsSorted; }
        }

        ListSortDirection IBindingList.SortDirection
        {
            get { return ((IBindingList)m_innerList).SortDirection; }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get { return ((IBindingList)m_innerList).SortProperty; }
        }

        bool IBindingList.SupportsChangeNotification
        {
            get { return ((IBindingList)m_innerList).SupportsChangeNotification; }
        }

        bool IBindingList.SupportsSearching
        {
            get { return ((IBindingList)m_innerList).SupportsSearching; }
        }

        bool IBindingList.SupportsSorting
        {
            get { return ((IBindingList)m_innerList).SupportsSorting; }
        }

        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            ((IBindingList)m_innerList).AddIndex(property);
        }

        /// <summary>
        /// Consistent with AllowNew being false, creating an item through the binding interface
        /// throws instead of adding one.
        /// </summary>
        object IBindingList.AddNew()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            ((IBindingList)m_innerList).ApplySort(property, direction);
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            return ((IBindingList)m_innerList).Find(property, key);
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
            ((IBindingList)m_innerList).RemoveIndex(property);
        }

        void IBindingList.RemoveSort()
        {
            ((IBindingList)m_innerList).RemoveSort();
        }

        #endregion IBindingList Members

        #region IList Members

        bool IList.IsFixedSize
        {
            get { return ((IList)m_innerList).IsFixedSize; }
        }

        /// <summary>
        /// Reports read-only whatever the inner list says, which is what makes the untyped IList
        /// view read-only. ICollection&lt;TIfc&gt;.IsReadOnly instead forwards the inner list's
        /// value.
        /// </summary>
        bool IList.IsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Reads go through and writes throw, so edits must use the typed indexer or InnerList.
        /// </summary>
        object IList.this[int index]
        {
            get { return ((IList)m_innerList)[index]; }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        int IList.Add(object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void IList.Clear()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        bool IList.Contains(object value)
        {
            return ((IList)m_innerList).Contains(value);
        }

        int IList.IndexOf(object value)
        {
            return ((IList)m_innerList).IndexOf(value);
        }

        void IList.Insert(int index, object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void IList.Remove(object value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void IList.RemoveAt(int index)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        #endregion IList Members

        #region ICollection Members

        int ICollection.Count
        {
            get { return m_innerList.Count; }
        }

        bool ICollection.IsSynchronized
        {
            get { return ((ICollection)m_innerList).IsSynchronized; }
        }

        object ICollection.SyncRoot
        {
            get { return ((ICollection)m_innerList).SyncRoot; }
        }

        void ICollection.CopyTo(Array array, int index)
        {
            ((ICollection)m_innerList).CopyTo(array, index);
        }

        #endregion ICollection Members

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable)m_innerList).GetEnumerator();
        }

        #endregion IEnumerable Members

        #region IList Members

        /// <summary>
        /// The double cast through object is needed because the compiler knows no conversion
        /// between the two type parameters. A null item fails the is test, so -1 is returned even
        /// when the list holds null entries.
        /// </summary>
        int IList<TIfc>.IndexOf(TIfc item)
        {
            if (item is TData)
                return m_innerList.IndexOf((TData)(object)item);
            return -1;
        }

        TIfc IList<TIfc>.this[int index]
        {
            // Each element must be a TIfc at run time; otherwise the cast throws
            // InvalidCastException when that element is read.
            get { return (TIfc)(object)m_innerList[index]; }
            set { throw new Exception("The method or operation is not implemented."); }
        }

        void IList<TIfc>.Insert(int index, TIfc item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion IList Members

        #region ICollection<TIfc> Members

        int ICollection<TIfc>.Count
        {
            get { return m_innerList.Count; }
        }

        bool ICollection<TIfc>.IsReadOnly
        {
            get { return ((ICollection<TData>)m_innerList).IsReadOnly; }
        }

        /// <summary>
        /// Unlike IList.Clear, which throws, this view empties the inner list and raises a Reset
        /// notification.
        /// </summary>
        void ICollection<TIfc>.Clear()
        {
            m_innerList.Clear();
        }

        void ICollection<TIfc>.Add(TIfc item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        bool ICollection<TIfc>.Contains(TIfc item)
        {
            // Uses the same is test as IndexOf, so a null or non-TData item gives false without
            // any search.
            return ((item is TData) && m_innerList.Contains((TData)(object)item));
        }

        void ICollection<TIfc>.CopyTo(TIfc[] array, int arrayIndex)
        {
            // Copies into a TData[] first, then lets Array.Copy convert each element into the
            // TIfc[] target. Example: with 3 items and arrayIndex 2, slots 2 to 4 are written, so
            // the target needs a length of at least 5 or Array.Copy throws.
            TData[] tempArray = new TData[m_innerList.Count];
            m_innerList.CopyTo(tempArray, 0);
            Array.Copy(tempArray, 0, array, arrayIndex, m_innerList.Count);
        }

        bool ICollection<TIfc>.Remove(TIfc item)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion ICollection<TIfc> Members

        #region IEnumerable<TIfc> Members

        IEnumerator<TIfc> IEnumerable<TIfc>.GetEnumerator()
        {
            // Nothing runs until enumeration starts. Each element is cast only when it is reached,
            // so an element that is not a TIfc fails at its own position.
            foreach (TData data in m_innerList)
                yield return (TIfc)(object)data;
        }

        #endregion IEnumerable<TIfc> Members
    }
}
