using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Velvivel.IC.RCNet.TTEditor.DriverBaseBO
{
    /// <summary>
    /// Base class for simple business objects. Normally you should not use it, better use an ExtendedBusinessObject.
    /// </summary>
    public abstract partial class BusinessObject : IBusinessObject, INotifyPropertyChanged, IDataErrorInfo, ISerializableBusinessObject, IDisposable, IDataErrorInfoSet
    {
        #region Fields

        /// <summary>
        /// Set by SuspendObjectChangedEvents and cleared by ResumeObjectChangedEvents. It is a
        /// flag, not a counter, so suspensions do not nest.
        /// </summary>
        private bool m_objectChangedEventsSuspended;
        /// <summary>
        /// This is a separate flag for the suspension used by FromSerializer and CopyFrom. A
        /// caller's own suspension and the internal one can overlap without either ending the
        /// other.
        /// </summary>
        private bool m_internalObjectChangedEventsSuspended;
        /// <summary>
        /// Set when a change is held back by either flag. It is cleared only after ObjectChanged
        /// has actually been fired on resume.
        /// </summary>
        private bool m_objectChangedEventsOccurredDuringSuspension;
        private bool m_disposed;

        /// <summary>
        /// Holds the overall error and the per-property errors served through IDataErrorInfo.
        /// </summary>
        protected DataErrorInfoHelper m_dataErrorInfoHelper = new DataErrorInfoHelper();

        #endregion

        #region Nested objects storage

        /// <summary>
        /// Directly nested objects. Their ObjectChanged is forwarded as this object's
        /// ObjectChanged, and ClearErrors and OnDisposing walk this list.
        /// </summary>
        internal List<IBusinessObject> NestedObjectsList { get; } = new List<IBusinessObject>();

        /// <summary>
        /// Lists of plain values. Any content change counts as a change of this object.
        /// </summary>
        internal LinkedList<IBindingList> NestedScalarLists { get; } = new LinkedList<IBindingList>();

        /// <summary>
        /// Lists of business objects, held by weak reference. OnDisposing skips entries whose
        /// target has been collected.
        /// </summary>
        internal LinkedList<WeakReference> NestedObjectListsWeakReferenceList { get; } = new LinkedList<WeakReference>();

        /// <summary>
        /// For each registered object list, the items currently hooked, in list order. RefreshHooks
        /// compares this snapshot with the live list to detect adds, removes, duplicates and moves.
        /// </summary>
        internal Dictionary<IBindingList, List<IBusinessObject>> HookedObjectsDict { get; } = new Dictionary<IBindingList, List<IBusinessObject>>();

        #endregion

        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        protected BusinessObject()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised when a property of this object has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when this object or one of its nested objects has changed.
        /// </summary>
        public event EventHandler ObjectChanged;

        /// <summary>
        /// Raises PropertyChanged and ObjectChanged.
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged always fires, even while ObjectChanged is suspended. Only
            // ObjectChanged is deferred.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            OnObjectChanged();
        }

        /// <summary>
        /// Suspends the ObjectChanged event until ResumeObjectChangedEvents is called.
        /// </summary>
        public void SuspendObjectChangedEvents()
        {
            // Suspension does not nest. A second suspend without a resume throws, and so does a
            // resume without a suspend.
            if (m_objectChangedEventsSuspended)
            {
                ThrowAndLogException("SuspendObjectChangedEvents: Not multi-thread-enabled");
            }
            m_objectChangedEventsSuspended = true;
        }

        /// <summary>
        /// Logs the message and the current stack before throwing, so misuse of suspend and resume
        /// reaches the log even if a caller catches the exception.
        /// </summary>
        private static void ThrowAndLogException(string message)
        {
            CustomLogger.AddErrorLog(message, LoggingPriorities.Highest);
            CustomLogger.AddErrorLog(Environment.StackTrace, LoggingPriorities.Highest);
            throw new Exception(message);
        }

        private void InternalSuspendObjectChangedEvents()
        {
            if (m_internalObjectChangedEventsSuspended)
            {
                ThrowAndLogException("InternalSuspendObjectChangedEvents: Not multi-thread-enabled");
            }
            m_internalObjectChangedEventsSuspended = true;
        }

        private void FireObjectChanged()
        {
            ObjectChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Resumes the ObjectChanged event and fires it if changes occurred during suspension.
        /// </summary>
        public void ResumeObjectChangedEvents()
        {
            if (!m_objectChangedEventsSuspended)
            {
                ThrowAndLogException("ResumeObjectChangedEvents: Not multi-thread-enabled");
            }
            m_objectChangedEventsSuspended = false;
            // Fires only when the internal suspension has also ended. Otherwise the pending change
            // stays recorded and InternalResumeObjectChangedEvents fires it.
            if (m_objectChangedEventsOccurredDuringSuspension && !m_internalObjectChangedEventsSuspended)
            {
                FireObjectChanged();
                m_objectChangedEventsOccurredDuringSuspension = false;
            }
        }

        private void InternalResumeObjectChangedEvents()
        {
            if (!m_internalObjectChangedEventsSuspended)
            {
                ThrowAndLogException("InternalResumeObjectChangedEvents: Not multi-thread-enabled");
            }
            m_internalObjectChangedEventsSuspended = false;
            // A pending change fires once both suspensions are off. Example: Suspend, then
            // FromSerializer sets three properties, then Resume. ObjectChanged fires once, on
            // Resume.
            if (m_objectChangedEventsOccurredDuringSuspension && !m_objectChangedEventsSuspended)
            {
                FireObjectChanged();
                m_objectChangedEventsOccurredDuringSuspension = false;
            }
        }

        /// <summary>
        /// Fires ObjectChanged, or remembers the change while events are suspended.
        /// </summary>
        protected virtual void OnObjectChanged()
        {
            // While suspended, any number of changes collapse into a single ObjectChanged on
            // resume.
            if (m_objectChangedEventsSuspended || m_internalObjectChangedEventsSuspended)
            {
                m_objectChangedEventsOccurredDuringSuspension = true;
                return;
            }
            FireObjectChanged();
        }

        #endregion

        #region Nested objects registration

        /// <summary>
        /// The object is kept in NestedObjectsList, so ClearErrors reaches it and OnDisposing
        /// disposes it.
        /// </summary>
        protected void RegisterNestedObject(IBusinessObject nestedObj)
        {
            NestedObjectsList.Add(nestedObj);
            nestedObj.ObjectChanged += nestedObj_ObjectChanged;
        }

        /// <summary>
        /// This only unhooks the event. The object remains in NestedObjectsList.
        /// </summary>
        internal void UnregisterNestedObject(IBusinessObject nestedObj)
        {
            nestedObj.ObjectChanged -= nestedObj_ObjectChanged;
        }

        protected void RegisterNestedScalarList(IBindingList nestedObjectList)
        {
            NestedScalarLists.AddLast(nestedObjectList);
            nestedObjectList.ListChanged += nestedScalarList_ListChanged;
        }

        protected void UnregisterNestedScalarList(IBindingList nestedObjectList)
        {
            nestedObjectList.ListChanged -= nestedScalarList_ListChanged;
        }

        /// <summary>
        /// An empty hook list must exist before RefreshHooks, which indexes HookedObjectsDict
        /// directly. RefreshHooks then hooks every current item and reports them all as added.
        /// </summary>
        protected void RegisterNestedObjectList(IEnhancedBindingList nestedObjectList)
        {
            NestedObjectListsWeakReferenceList.AddLast(new WeakReference(nestedObjectList));
            HookedObjectsDict[(IBindingList)nestedObjectList] = new List<IBusinessObject>();
            RefreshHooks(nestedObjectList);
            // Listens to AfterListChanged rather than ListChanged.
            nestedObjectList.AfterListChanged += nestedObjectList_ListChanged;
        }

        /// <summary>
        /// Unhooks every item now in the list. The list stays a key in HookedObjectsDict with an
        /// empty entry. A list that was never registered throws KeyNotFoundException at the Clear
        /// call.
        /// </summary>
        protected void UnregisterNestedObjectList(IEnhancedBindingList nestedObjectList)
        {
            nestedObjectList.AfterListChanged -= nestedObjectList_ListChanged;
            foreach (object item in nestedObjectList)
            {
                if (item != null)
                {
                    ((IBusinessObject)item).ObjectChanged -= ListNestedObject_ObjectChanged;
                }
            }
            HookedObjectsDict[(IBindingList)nestedObjectList].Clear();
        }

        /// <summary>
        /// Synchronizes the hooked objects with the content of the list.
        /// </summary>
        /// <param name="list"></param>
        /// <returns>True if the list content has changed.</returns>
        private bool RefreshHooks(IBindingList list)
        {
            // Throws KeyNotFoundException for a list that was not registered through
            // RegisterNestedObjectList.
            List<IBusinessObject> hookedObjects = HookedObjectsDict[list];
            bool changed = false;

            // Removed and added objects are only collected here. hookedObjects is rebuilt after
            // both loops, because changing it inside its own foreach would throw.
            List<IBusinessObject> removedObjects = new List<IBusinessObject>();
            foreach (IBusinessObject bo in hookedObjects)
            {
                if (!list.Contains(bo))
                {
                    bo.ObjectChanged -= ListNestedObject_ObjectChanged;
                    removedObjects.Add(bo);
                    changed = true;
                }
            }

            List<IBusinessObject> addedObjects = new List<IBusinessObject>();
            foreach (IBusinessObject bo in list)
            {
                if (!hookedObjects.Contains(bo))
                {
                    bo.ObjectChanged += ListNestedObject_ObjectChanged;
                    addedObjects.Add(bo);
                    changed = true;
                }
            }

            // The count check catches duplicates. Example: hooked [A,B] and list [A,B,A] give no
            // added or removed objects, but 2 ≠ 3 marks a change. A is still hooked only once.
            if (hookedObjects.Count != list.Count)
            {
                changed = true;
            }

            // Reached only with equal counts, so the index loop stays in range. The same members
            // in a different order, e.g. [A,B] against [B,A], count as a change.
            if (!changed)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i] != (object)hookedObjects[i])
                    {
                        changed = true;
                        break;
                    }
                }
            }

            // The snapshot is rebuilt in list order so the next call compares against the current
            // state.
            if (changed)
            {
                hookedObjects.Clear();
                foreach (IBusinessObject bo in list)
                {
                    hookedObjects.Add(bo);
                }
            }

            // Derived classes are told only about membership changes. A pure reorder returns true
            // but calls neither hook.
            if (addedObjects.Count > 0 || removedObjects.Count > 0)
            {
                OnNestedObjectListChanged(addedObjects, removedObjects);
            }

            if (removedObjects.Count > 0)
            {
                OnAfterRemovedItemsFromNestedObjectList(removedObjects);
            }

            // Also true for reorders and duplicate changes, not only for adds and removes.
            return changed;
        }

        protected virtual void OnNestedObjectListChanged(IEnumerable<IBusinessObject> addedObjects, IEnumerable<IBusinessObject> removedObjects)
        {
        }

        internal virtual void OnAfterRemovedItemsFromNestedObjectList(List<IBusinessObject> removedObjects)
        {
        }

        internal void ListNestedObject_ObjectChanged(object sender, EventArgs e)
        {
            OnObjectChanged();
        }

        /// <summary>
        /// Raises ObjectChanged only when membership or order changed. An item's own property
        /// change already arrives through ListNestedObject_ObjectChanged, so ItemChanged with
        /// unchanged content raises nothing here. PropertyDescriptor change types are ignored.
        /// </summary>
        internal void nestedObjectList_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemMoved:
                case ListChangedType.ItemChanged:
                    if (RefreshHooks((IBindingList)sender))
                    {
                        OnObjectChanged();
                    }
                    break;
            }
        }

        /// <summary>
        /// Scalar items cannot be hooked, so every content change raises ObjectChanged directly.
        /// PropertyDescriptor change types are ignored.
        /// </summary>
        internal void nestedScalarList_ListChanged(object sender, ListChangedEventArgs e)
        {
            switch (e.ListChangedType)
            {
                case ListChangedType.Reset:
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.ItemMoved:
                case ListChangedType.ItemChanged:
                    OnObjectChanged();
                    break;
            }
        }

        internal void nestedObj_ObjectChanged(object sender, EventArgs e)
        {
            OnObjectChanged();
        }

        #endregion

        #region Copy and error handling overridables

        protected virtual void OnCopyToSerializer(object serObj)
        {
        }

        protected virtual void OnCopyFromSerializer(object serObj)
        {
        }

        protected virtual void OnCopyFrom(IBusinessObject src)
        {
        }

        /// <summary>
        /// Overridable error hooks. The defaults store errors in m_dataErrorInfoHelper.
        /// </summary>
        protected virtual string OnGetError()
        {
            return m_dataErrorInfoHelper.Error;
        }

        protected virtual string OnGetError(string propertyName)
        {
            return m_dataErrorInfoHelper[propertyName];
        }

        protected virtual void OnSetError(string error)
        {
            m_dataErrorInfoHelper.SetDataOverallError(error);
        }

        protected virtual void OnSetError(string propertyName, string error)
        {
            m_dataErrorInfoHelper.SetDataPropertyError(propertyName, error);
        }

        protected virtual void OnClearErrors()
        {
            m_dataErrorInfoHelper.Clear();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The m_disposed guard makes repeated Dispose calls do nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!m_disposed)
            {
                if (disposing)
                {
                    OnDisposing();
                }
                m_disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Unhooks and disposes all nested objects and lists.
        /// </summary>
        protected virtual void OnDisposing()
        {
            // This object owns its nested objects. Each is unhooked and then disposed.
            foreach (IBusinessObject nestedObj in NestedObjectsList)
            {
                UnregisterNestedObject(nestedObj);
                nestedObj.Dispose();
            }
            NestedObjectsList.Clear();

            // Scalar lists are only unhooked, not disposed.
            foreach (IBindingList scalarList in NestedScalarLists)
            {
                UnregisterNestedScalarList(scalarList);
            }
            NestedScalarLists.Clear();

            // Lists already collected are skipped. A live target that is not an
            // IEnhancedBindingList throws and stops the rest of the teardown.
            foreach (WeakReference reference in NestedObjectListsWeakReferenceList)
            {
                if (reference.IsAlive)
                {
                    IEnhancedBindingList objectList = reference.Target as IEnhancedBindingList;
                    if (objectList == null)
                    {
                        throw new Exception(string.Format("Cannot cast the object {0} to IEnhancedBindingList", reference.Target.GetType().FullName));
                    }
                    UnregisterNestedObjectList(objectList);
                    // The items of the list are disposed, but the list itself is not. Null items
                    // are skipped.
                    foreach (object item in objectList)
                    {
                        ((IBusinessObject)item)?.Dispose();
                    }
                }
            }
            NestedObjectListsWeakReferenceList.Clear();
            HookedObjectsDict.Clear();
        }

        #endregion

        #region IBusinessObject Members

        /// <summary>
        /// Setters run by OnCopyFromSerializer would each raise ObjectChanged. The internal
        /// suspension collapses them into at most one ObjectChanged after the copy. Calling this
        /// again on the same object while it is still copying throws, because the internal
        /// suspension does not nest.
        /// </summary>
        public void FromSerializer(object serObj)
        {
            if (serObj == null)
            {
                throw new ArgumentNullException(string.Format("SerObj {0} expects a serializer object to be present in the xml", GetType().FullName));
            }
            InternalSuspendObjectChangedEvents();
            try
            {
                OnCopyFromSerializer(serObj);
            }
            finally
            {
                // Runs even when the copy throws, so a failed load does not leave ObjectChanged
                // suspended. Changes made before the failure still fire.
                InternalResumeObjectChangedEvents();
            }
        }

        /// <summary>
        /// The derived class creates its serializer type and OnCopyToSerializer fills it.
        /// </summary>
        public object ToSerializer()
        {
            object serObj = CreateSerializerObject();
            OnCopyToSerializer(serObj);
            return serObj;
        }

        /// <summary>
        /// Clears nested objects first, then this object. This covers direct nested objects and the
        /// hooked items of registered object lists.
        /// </summary>
        public void ClearErrors()
        {
            foreach (IBusinessObject nestedObj in NestedObjects)
            {
                if (nestedObj != null)
                {
                    nestedObj.ClearErrors();
                }
            }
            OnClearErrors();
        }

        /// <summary>
        /// Uses the same internal suspension as FromSerializer, so only one of the two can run on
        /// an object at a time.
        /// </summary>
        public void CopyFrom(IBusinessObject src)
        {
            if (src == null)
            {
                throw new ArgumentNullException(string.Format("Src {0} expects a source object to copy its data from", GetType().FullName));
            }
            InternalSuspendObjectChangedEvents();
            try
            {
                OnCopyFrom(src);
            }
            finally
            {
                InternalResumeObjectChangedEvents();
            }
        }

        /// <summary>
        /// Compares types by building a full serializer object. Any exception from
        /// CreateSerializerObject counts as no match.
        /// </summary>
        internal bool SlowCheckSerializerType(Type serializerObjectType)
        {
            try
            {
                return CreateSerializerObject().GetType() == serializerObjectType;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region IDataErrorInfo Members

        string IDataErrorInfo.Error
        {
            get { return OnGetError(); }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get { return OnGetError(columnName); }
        }

        #endregion

        #region IDataErrorInfoSet Members

        void IDataErrorInfoSet.SetDataOverallError(string overallError)
        {
            OnSetError(overallError);
        }

        void IDataErrorInfoSet.SetDataPropertyError(string propertyName, string propertyError)
        {
            OnSetError(propertyName, propertyError);
        }

        void IDataErrorInfoSet.ClearErrors()
        {
            OnClearErrors();
        }

        #endregion

        #region Utilities for ToSerializer and FromSerializer

        /// <summary>
        /// ToSerializer: do not assign null to xml serializer
        /// </summary>
        /// <param name="boValue"></param>
        /// <returns></returns>
        protected static string ToSerString(string boValue)
        {
            // A null business value becomes an empty string.
            return boValue ?? string.Empty;
        }

        /// <summary>
        /// Do not assign null to a Flag property
        /// </summary>
        /// <param name="boValue"></param>
        /// <param name="specified"></param>
        /// <returns></returns>
        protected static string ToSerString(string boValue, bool specified)
        {
            // When not specified, returns null so the field carries no value. When specified, null
            // still becomes an empty string.
            return specified ? ToSerString(boValue) : null;
        }

        /// <summary>
        /// Do not copy the Specified propery in Bo layer -> just true if value is set
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="boValue"></param>
        /// <returns></returns>
        protected static T ToSerObject<T>(IBusinessObject boValue)
           where T : class
        {
            if (boValue == null)
                throw new InvalidCastException("Cannot cast destination to ISerializableBusinessObject");

            // Casts to T, so a serializer object of another type throws InvalidCastException.
            return (T)boValue.ToSerializer();
        }

        /// <summary>
        /// overload for flag a property which has no Specified property
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="boValue"></param>
        /// <param name="specified"></param>
        /// <returns></returns>
        protected static T ToSerObject<T>(IBusinessObject boValue, bool specified)
            where T : class
        {
            // default(T) is null here, since T is a reference type.
            return specified ? ToSerObject<T>(boValue) : default(T);
        }

        /// <summary>
        /// FromSerializer: returns the value, or an empty string if null
        /// </summary>
        /// <param name="serValue"></param>
        /// <returns></returns>
        protected static string FromSerString(string serValue)
        {
            return serValue ?? String.Empty;
        }
        /// <summary>
        /// FromSerializer: check the specified flag, returns the value (empty string if null), set to default if flag says so
        /// </summary>
        /// <param name="serValue"></param>
        /// <param name="defaultBoValue"></param>
        /// <param name="boSpecified"></param>
        /// <returns></returns>
        protected static string FromSerString(string serValue, string defaultBoValue, bool boSpecified)
        {
            return boSpecified ? FromSerString(serValue) : defaultBoValue;
        }

        /// <summary>
        /// FromSerializer: signed int is (unfortunately) always nillable by standard
        /// (default value ignored, because Nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <param name="serValue"></param>
        /// <returns></returns>
        protected static int FromSerInt(int serValue)
        {
            return serValue;
        }
        protected static int FromSerInt(int serValue, bool serSpecified)
        {
            // A false serializer flag means the XML had no value. That is an error here, not a
            // reason to use a default.
            if (serSpecified == false)
              {
                throw new Exception("value missing");
              }
            return serValue;
        }

        /// <summary>
        /// (default value ignored, because Nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <param name="serValue"></param>
        /// <param name="defaultBoValue"></param>
        /// <param name="boSpecified"></param>
        /// <returns></returns>
        protected static int FromSerInt(int serValue, int defaultBoValue, bool boSpecified)
        {
            // When the object says the field is not specified, serValue is ignored and the default
            // is returned.
            return boSpecified ? FromSerInt(serValue) : defaultBoValue;
        }

        /// <summary>
        /// FromSerializer: signed int is (unfortunately) always nillable by standard
        /// (default value ignored, because Nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <param name="serValue"></param>
        /// <param name="serSpecified"></param>
        /// <param name="defaultBoValue"></param>
        /// <param name="boSpecified"></param>
        /// <returns></returns>
        protected static int FromSerInt(int serValue, bool serSpecified, int defaultBoValue, bool boSpecified)
        {
            // boSpecified is checked first, so a missing serializer value throws only when the
            // field is specified. Example: boSpecified false and serSpecified false return
            // defaultBoValue without throwing.
            return boSpecified ? FromSerInt(serValue, serSpecified) : defaultBoValue;
        }

        /// <summary>
        /// FromSerializer: no check required for nullable
        /// (default value ignored, because Nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <param name="serValue"></param>
        /// <returns></returns>
        protected static bool FromSerBool(bool serValue)
        {
            return serValue;
        }
        protected static bool FromSerBool(bool serValue, bool serSpecified)
        {
          if (serSpecified == false)
          {
            throw new Exception("value missing");
          }
          return serValue;
        }

        /// <summary>
        /// FromSerializer: no check required for nullable
        /// (default value ignored, because Nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <param name="serValue"></param>
        /// <param name="defaultBoValue"></param>
        /// <param name="boSpecified"></param>
        /// <returns></returns>
        protected static bool FromSerBool(bool serValue, bool defaultBoValue, bool boSpecified)
        {
            return boSpecified ? FromSerBool(serValue) : defaultBoValue;
        }

        /// <summary>
        /// FromSerializer: no check required for nullable
        /// (default value ignored, because Nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <param name="serValue"></param>
        /// <param name="serSpecified"></param>
        /// <param name="defaultBoValue"></param>
        /// <param name="boSpecified"></param>
        /// <returns></returns>
        protected static bool FromSerBool(bool serValue, bool serSpecified, bool defaultBoValue, bool boSpecified)
        {
            return boSpecified ? FromSerBool(serValue, serSpecified) : defaultBoValue;
        }

        /// <summary>
        /// FromSerializer: signed Enum (or Nullable&lt;Enum>) is (unfortunately) always nillable by standard
        /// (default value ignored, because nullable returns serValue)
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serValue"></param>
        /// <returns></returns>
        protected static T FromSerEnum<T>(T serValue)
        {
            return serValue;
        }

        /// <summary>
        /// FromSerializer: signed Enum (or Nullable?Enum?) is (unfortunately) always nillable by standard
        /// (default value ignored, because nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serValue"></param>
        /// <param name="serSpecified"></param>
        /// <returns></returns>
        protected static T FromSerEnum<T>(T serValue, bool serSpecified)
        {
            if (serSpecified == false)
            {
                throw new Exception("value missing");
            }

            return serValue;
        }

        /// <summary>
        /// FromSerializer: signed Enum (or Nullable?Enum?) is (unfortunately) always nillable by standard
        /// (default value ignored, because nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serValue"></param>
        /// <param name="defaultBoValue"></param>
        /// <param name="boSpecified"></param>
        /// <returns></returns>
        protected static T FromSerEnum<T>(T serValue, T defaultBoValue, bool boSpecified)
        {
            // Same rule as the int and bool variants. T is unconstrained, so it also works for
            // nullable enums.
            return boSpecified ? FromSerEnum<T>(serValue) : defaultBoValue;
        }

        /// <summary>
        /// FromSerializer: signed Enum (or Nullable?Enum?) is (unfortunately) always nillable by standard
        /// (default value ignored, because nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serValue"></param>
        /// <param name="serSpecified"></param>
        /// <param name="defaultBoValue"></param>
        /// <param name="boSpecified"></param>
        /// <returns></returns>
        protected static T FromSerEnum<T>(T serValue, bool serSpecified, T defaultBoValue, bool boSpecified)
        {
            return boSpecified ? FromSerEnum<T>(serValue, serSpecified) : defaultBoValue;
        }

        /// <summary>
        /// FromSerializer: signed double is (unfortunately) always nillable by standard
        /// (default value ignored, because Nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <param name="serValue"></param>
        /// <returns></returns>
        protected static double FromSerDouble(double serValue)
        {
            return serValue;
        }
        protected static double FromSerDouble(double serValue, bool serSpecified)
        {
            if (serSpecified == false)
            {
                // serializer missing/invalid value missing 
                throw new Exception("value missing");
            }
            return serValue;
        }

        /// <summary>
        /// (default value ignored, because Nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <param name="serValue"></param>
        /// <param name="defaultBoValue"></param>
        /// <param name="boSpecified"></param>
        /// <returns></returns>
        protected static double FromSerDouble(double serValue, double defaultBoValue, bool boSpecified)
        {
            return boSpecified ? FromSerDouble(serValue) : defaultBoValue;
        }

        /// <summary>
        /// FromSerializer: signed double is (unfortunately) always nillable by standard
        /// (default value ignored, because Nullable returns serValue
        /// this has the benefit of synchornizing the ser and BO specified flag)
        /// </summary>
        /// <param name="serValue"></param>
        /// <param name="serSpecified"></param>
        /// <param name="defaultBoValue"></param>
        /// <param name="boSpecified"></param>
        /// <returns></returns>
        protected static double FromSerDouble(double serValue, bool serSpecified, double defaultBoValue, bool boSpecified)
        {
            return boSpecified ? FromSerDouble(serValue, serSpecified) : defaultBoValue;
        }

        /// <summary>
        /// FromSerializer: no check required for nullable, will throw
        /// </summary>
        /// <param name="destination"></param>
        /// <param name="serValue"></param>
        protected static void FromSerObject(IBusinessObject destination, object serValue)
        {
            // A null serializer value is an error, not an empty object.
            if (serValue == null)
                throw new Exception("value missing (" + destination.GetType().FullName + ")");

            if (destination == null)
                throw new InvalidCastException("Cannot cast destination to ISerializableBusinessObject");

            destination.FromSerializer(serValue);
        }
        /// <summary>
        /// When not specified, the destination is reset by copying from defaultBoValue. CopyFrom
        /// throws ArgumentNullException if defaultBoValue is null.
        /// </summary>
        protected static void FromSerObject(IBusinessObject destination, object serValue, IBusinessObject defaultBoValue, bool boSpecified)
        {
            if (boSpecified)
                FromSerObject(destination, serValue);
            else
                destination.CopyFrom(defaultBoValue);
        }
        #endregion

    }
}
