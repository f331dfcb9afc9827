/*
 * Builds a flat list of audit trail entries that describe how one configuration object graph
 * differs from another, by reflecting over the public properties of the initial object. Each
 * property is treated as a scalar, a list or a business-object reference. Scalars are compared by
 * the string form of their values. Lists are matched by ObjectID or by position, and the element
 * attributes pick which. References are compared recursively, or expanded as wholly added or
 * deleted when only one side has them. Whether a value is present comes from an optional bool
 * companion property with the "Specified" suffix. Display value, unit and format come from
 * "_DisplayValue", "_Unit" and "_FormatString" companions. Entries are appended in traversal
 * order, and each carries an underscore-joined path in which "[]" marks a list element level.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;

using Velvivel.IC.RCNet.TTEditor.DriverBaseBO;
using Velvivel.IC.RCNet.TTEditor.UserControls.Method;


	
namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Properties for entries are made up by two different objects
    /// 1. object: containing the real value and the specified flag
    /// 2. object: containing the display value and the unit
    /// So the different proerties are stored in two different objects
    /// </summary>
    public static class AuditTrailHelper
    {
        // Constants for literal Strings
        private const string ObjectID = "ObjectID";
        /// <summary>
        /// Suffix appended to a property name to find its bool companion flag, for example "Volume"
        /// gives "VolumeSpecified". IsScalarProperty also uses it to keep those flags from being
        /// compared as values in their own right.
        /// </summary>
        internal const string Specified = "Specified";

        /// <summary>
        /// Public entry point. It starts with an empty path, so top-level property names become the
        /// roots of every entry path. Any exception is wrapped in an ApplicationException with the
        /// original as inner exception, including the ArgumentNullException for a null argument, so
        /// callers handle one exception type. Entries collected before a failure are discarded with
        /// the list.
        /// </summary>
        public static List<AuditTrailEntryType> CompareObjects(object initialObj, object updatedObj)
        {
            try
            {
                List<AuditTrailEntryType> auditTrailList = new List<AuditTrailEntryType>();
                CompareObjects(auditTrailList, initialObj, updatedObj, "");
                return auditTrailList;
            }
            catch (Exception ex)
            {
                throw new System.ApplicationException("Creation of internal audit trail failed", ex);
            }
        }

        /// <summary>
        /// Joins parent first with an underscore, and a null or empty path yields the name alone.
        /// For example path "" and name "CommandParams" give "CommandParams". Appending "[]" then
        /// gives "CommandParams_[]", and appending "Volume" after that gives
        /// "CommandParams_[]_Volume".
        /// </summary>
        internal static string AppendNameToPath(string name, string path)
        {
            if (!string.IsNullOrEmpty(path))
                return path + "_" + name;
            return name;
        }

        // recursive call of compare objects
        /// <param name="auditTrailList"></param>
        /// <param name="initialObj"></param>
        /// <param name="updatedObj"></param>
        /// <param name="initialPath">an empty string or the name of the object or any reference to navigate from the object</param>
        internal static void CompareObjects(List<AuditTrailEntryType> auditTrailList, object initialObj, object updatedObj, string initialPath)
        {
            // Both sides start from the same path. Every recursive step below appends the same
            // property names to each path.
            CompareObjects(auditTrailList, initialObj, updatedObj, initialPath, initialPath);
        }

        /// <summary>
        /// Both objects must be non-null, or ArgumentNullException is thrown. Only properties of
        /// the initial object's runtime type are visited, so a property that exists only on the
        /// updated type is never reported. The matching updated property is looked up by name and
        /// may be null: a missing scalar or reference then counts as unspecified, and a missing
        /// list counts as empty.
        /// </summary>
        internal static void CompareObjects(List<AuditTrailEntryType> auditTrailList, object initialObj, object updatedObj,
            string initialPath, string updatedPath)
        {
            if(initialObj == null || updatedObj == null)
                throw new ArgumentNullException();

            Type initialObjType = initialObj.GetType();
            Type updatedObjType = updatedObj.GetType();
            /*
             * General design:
             * iterate over the properties on the initialObj
             * 
             * if the property is a scalar, we need to find the corresponding property on the updatedObj
             * + if it is specified on the updatedObj (and on the initialObj) handle that as a change
             * + if it isn't specified on the initialObj but is on the updatedObj, handle it as an add
             * 
             * if the property is a list, we need to find the corresponding property on the updatedObj
             * + if it exists compare the lists
             * + if it doesn't exist, compare against an empty list
             * 
             * if the property is a reference, we need to find the corresponding propery on the updatedObj
             * + if it exists call recursion
             * + if it doesn't exist call CreateRecursiveAuditEntries as if the object was removed
             */

            //Restor ObjectIDs from the updatedObj to the initialObj
            // The order of entries is important
            ObjectIDRestauration objectIDRestauration = new ObjectIDRestauration();

            // Entries are emitted in the order of this array, and entries for nested objects and
            // lists are interleaved at the point where their property is reached.
            PropertyInfo[] properties = initialObjType.GetProperties();
            for (int index = 0; index < properties.Length; index++)
            {
                // Properties that AttributeHelper reports as no-limit-check are left out of the
                // audit trail. CreateRecursiveAuditEntries and AreObjectsDifferent apply the same
                // skip, so the change decision and the entries produced stay consistent.
                if (AttributeHelper.HasNoLimitCheckAttribute(properties[index]))
                    continue;
                PropertyInfo propertyUpdated = updatedObjType.GetProperty(properties[index].Name);
                // These child paths serve the list and reference branches. The scalar branch
                // builds the same path itself inside CompareScalarProperty from the parent path.
                String propertyInitialPath = AppendNameToPath(properties[index].Name, initialPath);
                String propertyUpdatedPath = AppendNameToPath(properties[index].Name, updatedPath);
                // The checks run in order: scalar, then list, then reference. A property that
                // matches none produces no entry at all, for example a long, a decimal, a nullable
                // or a class that does not implement IBusinessObject.
                if (IsScalarProperty(properties[index]))
                {
                    CompareScalarProperty(auditTrailList, initialObj, updatedObj, initialPath, updatedPath, properties[index], propertyUpdated);
                    continue;
                }

                if (IsListProperty(properties[index]))
                {
                    //an example of a list property is the command parameter list

                    IList collectionInitial = (IList)properties[index].GetValue(initialObj, null) ?? new List<object>();
                    // A null list and a list whose companion flag is false both count as empty. A
                    // list that goes from unspecified to specified is therefore reported as every
                    // element added.
                    PropertyInfo propertySpecified = initialObjType.GetProperty(properties[index].Name + Specified);
                    if (propertySpecified != null)
                    {
                        if (!(bool)propertySpecified.GetValue(initialObj, null))
                            collectionInitial = new List<object>();
                    }
                    IList collectionUpdated;
                    // When the updated type lacks the property, the updated side is empty, so
                    // every initial element is reported as removed.
                    if (propertyUpdated != null)
                    {
                        collectionUpdated = (IList)propertyUpdated.GetValue(updatedObj, null) ?? new List<object>();
                        propertySpecified = updatedObjType.GetProperty(properties[index].Name + Specified);
                        if (propertySpecified != null)
                        {
                            if (!(bool)propertySpecified.GetValue(updatedObj, null))
                                collectionUpdated = new List<object>();
                        }
                    }
                    else
                    {
                        collectionUpdated = new List<object>();
                    }

                    // Only the first element's type is checked, and an empty initial list skips
                    // this step. The reference list is handed over before the updated list, and
                    // both calls happen before CompareLists, so any IDs set here are in place when
                    // entries are matched by ObjectID.
                    if (collectionInitial.Count > 0  && collectionInitial[0] is IEntryWithRestorableObjectID)
                    {
                        objectIDRestauration.UpdateReference(collectionInitial);
                        objectIDRestauration.RestoreIDs(collectionUpdated);
                    }
                    
                    CompareLists(auditTrailList, collectionInitial, collectionUpdated, propertyInitialPath, propertyUpdatedPath);
                    continue;
                }

                // There are four cases. Both sides specified: recurse with the child paths. Only
                // the updated side specified: the whole updated subtree is reported as Added. Only
                // the initial side specified: it is reported as Deleted. Neither side specified:
                // no entry.
                if (IsReferenceProperty(properties[index]))
                {
                    //an example of a reference property is DosingControl inside the CommandParams list
                    // there is only one reference property, but not for other config objects
                    object initialReferenceObject;
                    bool initialSpecified;
                    GetValue(properties[index], initialObj, out initialReferenceObject, out initialSpecified);

                    object updatedReferenceObject;
                    bool updatedSpecified;
                    // propertyUpdated may be null here; GetValue then reports it as unspecified,
                    // and the branch below treats the reference as deleted.
                    GetValue(propertyUpdated, updatedObj, out updatedReferenceObject, out updatedSpecified);

                    if (initialSpecified && updatedSpecified)
                    {
                        // GetValue reports specified only for non-null values, so both references
                        // are non-null and the null check at the top of the recursive call cannot
                        // fire.
                        CompareObjects(auditTrailList, initialReferenceObject, updatedReferenceObject, propertyInitialPath, propertyUpdatedPath);
                        continue;
                    }
                    if (!initialSpecified && updatedSpecified)
                    {
                        CreateRecursiveAuditEntries(auditTrailList, updatedReferenceObject, OperationEnum.Added, propertyUpdatedPath);
                        continue;
                    }
                    if (initialSpecified)
                    {
                        CreateRecursiveAuditEntries(auditTrailList, initialReferenceObject, OperationEnum.Deleted, propertyInitialPath);
                        continue;
                    }
                }
            }
        }

        internal static void CompareLists(List<AuditTrailEntryType> auditTrailList, IList initialList, IList updatedList, string path)
        {
            // Same path for both lists, as with the single-path CompareObjects overload.
            CompareLists(auditTrailList, initialList, updatedList, path, path);
        }

        /// <summary>
        /// There are two passes. The first walks the initial list and records changed and removed
        /// elements. The second, FindAddedCollectionEntries, appends the additions, so a list's
        /// added entries always follow its removals and changes. The strategy is picked on each
        /// iteration from the attributes of the first initial element, so the whole list is handled
        /// by that element's type. With an empty initial list, the loop does nothing and every
        /// updated element is reported as added.
        /// </summary>
        internal static void CompareLists(List<AuditTrailEntryType> auditTrailList, IList initialList, IList updatedList, string initialListPath, string updatedListPath)
        {
            /*
			 * 1. if the objects have an objectID property (must be unique) try to find a similar
			 *    object in the other list
			 * 	a) if an object was not found it means that the object has been removed from
			 *     the new config
			 *  b) calculate if the found object has the same index:
			 *     not -> added an ElementMovedEvent
			 *  c) find out if the object has been changed and add an ElementChangedEvent
			 * 2. if there is no objectID property, try to do it positional
			 * 	a) if there is no object at an index, add an ElementRemovedEvent
			 *  b) if the object has been changed, add an ElementChangedEvent
			 * 
			 * after that the added entries of the updated list are searched
			 * */
            for (int i = 0; i < initialList.Count; i++)
            {
                // Unsorted ID-keyed collection: only presence and content matter, and position is
                // ignored. Example: initial [A,B] and updated [B,A] with equal contents give no
                // entries, while initial [A,B] and updated [B] give one Deleted entry for A at
                // index 0.
                if (AttributeHelper.HasCollectionValidationAttribute(initialList[0]))
                {
                    //all objects inside the collection regardless of type have the objectID property
                    int resultIndex = FindCollectionEntry(initialList[i], updatedList);
                    if (resultIndex >= 0)
                    {
                        // the collection entry objects have the same ObjectID on both objects
                        if (AreObjectsDifferent(initialList[i], updatedList[resultIndex]))
                        {
                            // The entry holds the two whole element objects and their indices
                            // (initial i, updated resultIndex). AreObjectsDifferent only decides
                            // that an entry is needed, and nested differences are not split into
                            // per-property entries here.
                            InsertChangeElementEntry(auditTrailList, AppendNameToPath("[]", initialListPath), AppendNameToPath("[]", updatedListPath), initialList[i], updatedList[resultIndex], i, resultIndex);
                        }
                    }
                    else
                    {
                        InsertRemoveElementEntry(auditTrailList, AppendNameToPath("[]", initialListPath), initialList[i], i);
                    }
                    continue;
                }
                // Sorted ID-keyed collection: it is like the unsorted case, but a changed index
                // also counts. Example: initial [A,B] and updated [B,A] give Moved A 0→1 and Moved
                // B 1→0. A moved element whose content also differs gets both a Moved and a
                // Changed entry.
                if (AttributeHelper.HasSortedCollectionValidationAttribute(initialList[0]))
                {
                    //all objects inside the collection regardless of type have the objectID property
                    int resultIndex = FindCollectionEntry(initialList[i], updatedList);
                    if (resultIndex >= 0)
                    {
                        //the collection entry objects have the same ObjectID
                        //have the objects the same position inside the collection
                        if (resultIndex != i)
                        {
                            // The Moved entry takes only the initial list path, not the updated
                            // one.
                            InsertMoveElementEntry(auditTrailList, AppendNameToPath("[]", initialListPath), initialList[i], updatedList[resultIndex], i, resultIndex);
                        }
                        //at last test if both objects are equal
                        if (AreObjectsDifferent(initialList[i], updatedList[resultIndex]))
                        {
                            InsertChangeElementEntry(auditTrailList, AppendNameToPath("[]", initialListPath), AppendNameToPath("[]", updatedListPath), initialList[i], updatedList[resultIndex], i, resultIndex);
                        }
                    }
                    else
                    {
                        InsertRemoveElementEntry(auditTrailList, AppendNameToPath("[]", initialListPath), initialList[i], i);
                    }
                    continue;
                }

                // generic collection comparison
                if (i < updatedList.Count)
                {
                    if (AreObjectsDifferent(initialList[i], updatedList[i]))
                    {
                        String oldpath = AppendNameToPath("[]", initialListPath);
                        String newpath = AppendNameToPath("[]", updatedListPath);
                        object initialObject = initialList[i];
                        object updatedObject = updatedList[i];
                        int index = i;
                        InsertChangeElementEntry(auditTrailList, oldpath, newpath, initialObject, updatedObject, index, index);
                    }
                }
                else
                {
                    InsertRemoveElementEntry(auditTrailList, AppendNameToPath("[]", initialListPath), initialList[i], i);
                }
            }
            // add a new entry after all elements have been validated
            FindAddedCollectionEntries(auditTrailList, updatedList, initialList, initialListPath, updatedListPath);
        }
        /// <summary>
        /// Emits Added or Deleted entries for a whole subtree. Each specified scalar gives a scalar
        /// entry with its display value, unit and format, and each list element gives one element
        /// entry holding the whole element object. Recursion goes into every specified reference.
        /// An operation other than Added or Deleted still recurses but emits nothing. A null object
        /// throws NullReferenceException.
        /// </summary>
        internal static void CreateRecursiveAuditEntries(List<AuditTrailEntryType> auditTrailList, object traversObj, OperationEnum operation, String path)
        {
            //iterate over all attributes of the object to find scalar, list and reference properties

            if (traversObj == null)
                throw new NullReferenceException();
            PropertyInfo[] properties = traversObj.GetType().GetProperties();

            for (int i = 0; i < properties.Length; i++)
            {
                if (AttributeHelper.HasNoLimitCheckAttribute(properties[i]))
                    continue;

                String propertyPath = AppendNameToPath(properties[i].Name, path);
                if (IsScalarProperty(properties[i]))
                {

                    object initialPropertyValue;
                    bool specified;
                    object initialPropertyDisplayValue;
                    string initialPropertyUnit;
                    string initialPropertyFormatString;
                    GetValue(properties[i], traversObj, out initialPropertyValue, out specified, out initialPropertyDisplayValue, out initialPropertyUnit, out initialPropertyFormatString);

                    // Unspecified scalars produce no entry, which matches CompareScalarProperty
                    // when neither side is specified.
                    if (specified)
                    {
                        if (operation == OperationEnum.Deleted)
                            InsertRemoveScalarEntry(auditTrailList, propertyPath, initialPropertyDisplayValue, initialPropertyUnit, initialPropertyFormatString);
                        else if (operation == OperationEnum.Added)
                            InsertAddScalarEntry(auditTrailList, propertyPath, initialPropertyDisplayValue, initialPropertyUnit, initialPropertyFormatString);
                    }
                    continue;
                }

                if (IsListProperty(properties[i]))
                {
                    // Only null counts as empty here, because the list's Specified companion is
                    // not read on this path. Indices j are positions within this list.
                    IList list = (IList)properties[i].GetValue(traversObj, null) ?? new List<object>();

                    for (int j = 0; j < list.Count; j++)
                    {
                        if (operation == OperationEnum.Added)
                            InsertAddElementEntry(auditTrailList, AppendNameToPath("[]", propertyPath), list[j], j);
                        else if (operation == OperationEnum.Deleted)
                            InsertRemoveElementEntry(auditTrailList, AppendNameToPath("[]", propertyPath), list[j], j);
                    }
                    continue;
                }

                if (IsReferenceProperty(properties[i]))
                {
                    object referenceValue;
                    bool specified;
                    GetValue(properties[i], traversObj, out referenceValue, out specified);
                    // Specified implies a non-null value, so the null check at the top of the
                    // recursive call is not reached.
                    if (specified)
                        CreateRecursiveAuditEntries(auditTrailList, referenceValue, operation, propertyPath);
                }
            }
        }
        /// <summary>
        /// Presence and difference are decided on the raw values, but the entry records the display
        /// values, units and formats. Example: initial 5 and updated 7, both specified, give
        /// Changed. Initial specified and updated unspecified give Deleted with the initial display
        /// value. Neither specified gives nothing. Both indices are -1 because the value is not
        /// addressed as a list position.
        /// </summary>
        internal static void CompareScalarProperty(List<AuditTrailEntryType> auditTrailList, object initialObj, object updatedObj, string initialPath, string updatedPath, PropertyInfo propertyInitial, PropertyInfo propertyUpdated)
        {
            //if we are looking at a scalar property we have to call a different object-kind of audit trail
            //entry that can distinguish between unit and no-unit properties

            object initialPropertyObject;
            bool initialSpecified;
            object initialPropertyDisplayValue;
            string initialPropertyUnit;
            string initialPropertyFormatString;
            GetValue(propertyInitial, initialObj, out initialPropertyObject, out initialSpecified, out initialPropertyDisplayValue, out initialPropertyUnit, out initialPropertyFormatString);

            object updatedPropertyValue;
            bool updatedSpecified;
            object updatedPropertyDisplayValue;
            string updatedPropertyUnit;
            string updatedPropertyFormatString;
            GetValue(propertyUpdated, updatedObj, out updatedPropertyValue, out updatedSpecified, out updatedPropertyDisplayValue, out updatedPropertyUnit, out updatedPropertyFormatString);

            if (initialSpecified && updatedSpecified)
            {
                // Both values are non-null when both are specified, so ToString is safe. Values
                // whose string forms are equal count as unchanged.
                if (IsValueDifferent(initialPropertyObject.ToString(), updatedPropertyValue.ToString()))
                {
                    InsertChangeScalarEntry(auditTrailList, AppendNameToPath(propertyInitial.Name, initialPath), AppendNameToPath(propertyUpdated.Name, updatedPath), initialPropertyDisplayValue, updatedPropertyDisplayValue, initialPropertyUnit, updatedPropertyUnit, initialPropertyFormatString, updatedPropertyFormatString);
                }
            }
            else if (initialSpecified)
            {
                InsertRemoveScalarEntry(auditTrailList, AppendNameToPath(propertyInitial.Name, initialPath), initialPropertyDisplayValue, initialPropertyUnit, initialPropertyFormatString);
            }
            else if (updatedSpecified)
            {
                InsertAddScalarEntry(auditTrailList, AppendNameToPath(propertyUpdated.Name, updatedPath), updatedPropertyDisplayValue, updatedPropertyUnit, updatedPropertyFormatString);
            }
        }


        /// <summary>
        /// Same decision rules as CompareScalarProperty. The difference is that it passes both list
        /// indices through to the entry, for scalars that belong to an element of a list.
        /// </summary>
        internal static void CompareScalarListProperty(List<AuditTrailEntryType> auditTrailList, object initialObj, object updatedObj, string initialPath, string updatedPath, PropertyInfo propertyInitial, PropertyInfo propertyUpdated, int initialIndex, int updatedIndex)
        {
            //if we are looking at a scalar property we have to call a different object-kind of audit trail
            //entry that can distinguish between unit and no-unit properties

            object initialPropertyObject;
            bool initialSpecified;
            object initialPropertyDisplayValue;
            string initialPropertyUnit;
            string initialPropertyFormatString;
            GetValue(propertyInitial, initialObj, out initialPropertyObject, out initialSpecified, out initialPropertyDisplayValue, out initialPropertyUnit, out initialPropertyFormatString);

            object updatedPropertyValue;
            bool updatedSpecified;
            object updatedPropertyDisplayValue;
            string updatedPropertyUnit;
            string updatedPropertyFormatString;
            GetValue(propertyUpdated, updatedObj, out updatedPropertyValue, out updatedSpecified, out updatedPropertyDisplayValue, out updatedPropertyUnit, out updatedPropertyFormatString);

            if (initialSpecified && updatedSpecified)
            {
                if (IsValueDifferent(initialPropertyObject.ToString(), updatedPropertyValue.ToString()))
                {
                    InsertChangeScalarListEntry(auditTrailList, AppendNameToPath(propertyInitial.Name, initialPath), AppendNameToPath(propertyUpdated.Name, updatedPath), initialPropertyDisplayValue, updatedPropertyDisplayValue, initialPropertyUnit, updatedPropertyUnit, initialPropertyFormatString, updatedPropertyFormatString, initialIndex, updatedIndex);
                }
            }
            else if (initialSpecified)
            {
                InsertRemoveScalarListEntry(auditTrailList, AppendNameToPath(propertyInitial.Name, initialPath), initialPropertyDisplayValue, initialPropertyUnit, initialPropertyFormatString, initialIndex, updatedIndex);
            }
            else if (updatedSpecified)
            {
                InsertAddScalarListEntry(auditTrailList, AppendNameToPath(propertyUpdated.Name, updatedPath), updatedPropertyDisplayValue, updatedPropertyUnit, updatedPropertyFormatString, initialIndex, updatedIndex);
            }
        }
        #region helper functions

        /// <summary>
        /// Returns false when neither side is specified, true when exactly one side is, and
        /// otherwise true when the string forms differ. Unlike CompareScalarProperty, it only
        /// decides and records nothing.
        /// </summary>
        static bool AreValuesDifferent(object initialObj, object updatedObj, PropertyInfo propertyInitial, PropertyInfo propertyUpdated)
        {
            // Check if both are specified
            object initialObject;
            bool initialSpecified;
            GetValue(propertyInitial, initialObj, out initialObject, out initialSpecified);

            object updatedObject;
            bool updatedSpecified;
            GetValue(propertyUpdated, updatedObj, out updatedObject, out updatedSpecified);

            if (initialSpecified && updatedSpecified)
                return IsValueDifferent(initialObject.ToString(), updatedObject.ToString());
            return initialSpecified || updatedSpecified; // if one of the two values is specified we have a change
        }
        // helper functions for value comparison
        static bool IsValueDifferent(string param1, string param2)
        {
            // A nonzero String.CompareTo result means different, so only an exact string-form
            // match counts as equal. param1 comes from ToString on a non-null value in every
            // caller here.
            return param1.CompareTo(param2) != 0;
        }

        /// <summary>
        /// Get value of element
        /// </summary>
        /// <param name="property"></param>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        /// <param name="specified"></param>
        static void GetValue(PropertyInfo property, object obj, out object value, out bool specified)
        {
            // specified is false when the property is missing, the value is null or the companion
            // flag is false, and true otherwise. value is forced to null whenever specified is
            // false, so callers may rely on specified meaning non-null.
            value = null;
            if (property == null)
            {
                specified = false;
                return;
            }

            value = property.GetValue(obj, null);
            if (value == null)
            {
                specified = false;
                return;
            }

            // The companion is looked up on obj's runtime type, for example "Volume" gives
            // "VolumeSpecified". Its value is unboxed to bool, so a companion of another type
            // throws InvalidCastException.
            PropertyInfo specifiedProperty = obj.GetType().GetProperty(property.Name + Specified);
            if (specifiedProperty != null)
            {
                specified = (bool)specifiedProperty.GetValue(obj, null);
                if (!specified)
                {
                    value = null;
                }
            }
            else
            {
                // No specified. Could be on integers or enums which use all valid values
                specified = true;
            }
        }




        /// <summary>
        /// The display value defaults to the raw value, and unit and format default to empty
        /// strings. Companions are read only when the value is specified, so an unspecified value
        /// always yields a null display value with "" unit and format. Example: a specified
        /// "Volume" with "Volume_DisplayValue" and "Volume_Unit" companions takes its display value
        /// and unit from them. A companion that returns null yields null.
        /// </summary>
        internal static void GetValue(PropertyInfo property, object obj, out object value, out bool specified, out object displayValue, out string unit, out string format)
        {
            GetValue(property, obj, out value, out specified);
            displayValue = value;
            unit = "";
            format = "";
            if (specified)
            {
                Type objType = obj.GetType();
                PropertyInfo displayPropertyInfo = objType.GetProperty(property.Name + "_DisplayValue");
                if (displayPropertyInfo != null)
                    displayValue = displayPropertyInfo.GetValue(obj, null);
                PropertyInfo unitPropertyInfo = objType.GetProperty(property.Name + "_Unit");
                if (unitPropertyInfo != null)
                    unit = (string)unitPropertyInfo.GetValue(obj, null);
                PropertyInfo formatPropertyInfo = objType.GetProperty(property.Name + "_FormatString");
                if (formatPropertyInfo != null)
                    format = (string)formatPropertyInfo.GetValue(obj, null);
            }

        }

        /// <summary>
        /// Returns the first index in coll whose ObjectID string equals the entry's, or -1, and a
        /// null coll also gives -1. Example: entry ID 7 and coll IDs [3,7,7] give 1. It throws when
        /// the entry is null, lacks an ObjectID property, or has a null ObjectID, and also when a
        /// scanned element's ObjectID is null. Scanning stops with -1 at the first element without
        /// an ObjectID property.
        /// </summary>
        static int FindCollectionEntry(object collentry, IList coll)
        {
            if (collentry == null)
                throw new NullReferenceException();
            if (coll == null)
                return -1;

            //get the objectID property from the collection entry
            Type collentryType = collentry.GetType();
            PropertyInfo collentryObjectIDProperty = collentryType.GetProperty(ObjectID);
            if (collentryObjectIDProperty == null)
                throw new ApplicationException("Property 'ObjectID' not found on type " + collentryType.Name);
            object collentryObjectID = collentryObjectIDProperty.GetValue(collentry, null);
            if (collentryObjectID == null)
                throw new ApplicationException("Property 'ObjectID' on type " + collentryType.Name + " returned null");

            //iterate over the collection entry list and search for the same object id
            for (int i = 0; i < coll.Count; i++)
            {
                PropertyInfo collObjectIDProperty = coll[i].GetType().GetProperty(ObjectID);
                if (collObjectIDProperty == null)
                    break; //abort the inner loop, the collection does not have an objectID property
                object collObjectID = collObjectIDProperty.GetValue(coll[i], null);
                if (collObjectID == null)
                    throw new ApplicationException("Property 'ObjectID' on type " + collentryType.Name + " returned null");
                // The IDs are compared as strings, so ObjectID values of different types with the
                // same string form match.
                if (collentryObjectID.ToString().CompareTo(collObjectID.ToString()) == 0)
                    return i;
            }
            return -1;
        }

        static bool IsScalarProperty(PropertyInfo property)
        {
            // Only int, double, string, bool and enum types count as scalar. ObjectID is excluded,
            // and so is any property whose name ends with one of the companion suffixes, even if
            // no matching base property exists. Example: "VolumeSpecified" or "Volume_Unit" is
            // never compared in its own right, only read through GetValue for "Volume".
            return ((property.PropertyType == typeof(int) ||
                    property.PropertyType == typeof(double) ||
                    property.PropertyType == typeof(string) ||
                    property.PropertyType == typeof(bool) ||
                    (property.PropertyType.BaseType == typeof(Enum)))
                    && property.Name.CompareTo(ObjectID) != 0// don't enter object Id as scalar property
                    && !property.Name.EndsWith(Specified)
                    && !property.Name.EndsWith("_DisplayValue")
                    && !property.Name.EndsWith("_Unit")
                    && !property.Name.EndsWith("_FormatString")
                    && !property.Name.EndsWith("_InputMask")
                    );
        }

        static bool IsListProperty(PropertyInfo property)
        {
            // Anything implementing the non-generic IList counts as a list, including arrays and
            // List<T>. string does not implement IList, so it stays scalar.
            return typeof(IList).IsAssignableFrom(property.PropertyType);
        }

        static bool IsReferenceProperty(PropertyInfo property)
        {
            // Only types assignable to IBusinessObject are recursed into as nested objects.
            return typeof(IBusinessObject).IsAssignableFrom(property.PropertyType);
        }

        /// <summary>
        /// Each updated element that exposes ObjectID is Added only when no initial element has the
        /// same ID string. An element without ObjectID is Added only when its index is past the end
        /// of the initial list. Example: initial IDs [1,2] and updated IDs [2,3,1] give a single
        /// Added entry, for ID 3 at index 1. With a null initial list, every updated element is
        /// added.
        /// </summary>
        static void FindAddedCollectionEntries(List<AuditTrailEntryType> auditTrailList, IList updatedObj, IList initialObj, string initialPath, string updatedPath)
        {
            if (updatedObj == null) return; // nothing to do here

            if (initialObj == null)
            {
                //all entries from the updated object are new
                for (int j = 0; j < updatedObj.Count; j++)
                {
                    InsertAddElementEntry(auditTrailList, AppendNameToPath("[]", updatedPath), updatedObj[j], j);
                }
            }
            else
            {
                for (int i = 0; i < updatedObj.Count; i++)
                {
                    bool found = false;
                    PropertyInfo collEntryObjectIDProperty = updatedObj[i].GetType().GetProperty(ObjectID);
                    if (collEntryObjectIDProperty != null)
                    {
                        object collEntryObjectID = collEntryObjectIDProperty.GetValue(updatedObj[i], null);
                        //iterate over the initialObject list to find the same id
                        for (int j = 0; j < initialObj.Count; j++)
                        {
                            // This expects every initial element to expose ObjectID whenever the
                            // updated elements do.
                            object initialentryObjectID = initialObj[j].GetType().GetProperty(ObjectID).GetValue(initialObj[j], null);
                            if (collEntryObjectID.ToString().CompareTo(initialentryObjectID.ToString()) == 0)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                            InsertAddElementEntry(auditTrailList, AppendNameToPath("[]", updatedPath), updatedObj[i], i);
                    }
                    else
                    {
                        //if i is > initialObjects.lenght then the object was inserted
                        if (i > initialObj.Count - 1)
                                InsertAddElementEntry(auditTrailList, AppendNameToPath("[]", updatedPath), updatedObj[i], i);
                    }
                }
            }
        }

        static bool AreObjectsDifferent(object initialObj, object updatedObj)
        {
            // Deep comparison that stops at the first difference found, mirroring the
            // classification in CompareObjects but returning a bool instead of entries. Null
            // arguments throw ArgumentNullException. As in CompareObjects, only properties of the
            // initial type are visited.
            if (initialObj == null || updatedObj == null)
            {
                throw new ArgumentNullException();
            }

            Type initialObjType = initialObj.GetType();
            Type updatedObjType = updatedObj.GetType();
            PropertyInfo[] properties = initialObjType.GetProperties();

            for (int i = 0; i < properties.Length; i++)
            {
                if (AttributeHelper.HasNoLimitCheckAttribute(properties[i]))
                    continue;
                if (IsScalarProperty(properties[i]))
                {
                    PropertyInfo propertyUpdated = updatedObjType.GetProperty(properties[i].Name);
                    if (AreValuesDifferent(initialObj, updatedObj, properties[i], propertyUpdated))
                    {
                        return true;
                    }
                    continue;
                }

                if (IsListProperty(properties[i]))
                {
                    IList initialList = (IList)properties[i].GetValue(initialObj, null) ?? new List<object>();
                    // The same-named property must exist on the updated type. A null value, or one
                    // that is not an IList, is treated as an empty list on the next line.
                    object updatedPropObj = updatedObjType.GetProperty(properties[i].Name).GetValue(updatedObj, null);
                    IList updatedList = updatedPropObj as IList ?? new List<object>();
                    // Differing lengths mean a difference at once, before any element comparison.
                    // Example: [A] and [A,B] give true.
                    if (updatedList == null || initialList.Count != updatedList.Count)
                    {
                        return true;
                    }
                    else
                    {
                        for (int j = 0; j < initialList.Count; j++)
                        {
                            // The strategy comes from the first element's attributes, the same
                            // choice CompareLists makes, so this decision matches whether
                            // CompareLists would produce entries.
                            if (AttributeHelper.HasCollectionValidationAttribute(initialList[0]))
                            {
                                int result = FindCollectionEntry(initialList[j], updatedList);
                                //Entry not found in the updated collection
                                if (result < 0)
                                {
                                    return true;
                                }
                                //Collection is equal and contains the same entries but the contents are not the same
                                else
                                {
                                    if (AreObjectsDifferent(initialList[j], updatedList[result]))
                                    {
                                        return true;
                                    }
                                }
                            }
                            else if (AttributeHelper.HasSortedCollectionValidationAttribute(initialList[0]))
                            {
                                int result = FindCollectionEntry(initialList[j], updatedList);
                                //Entry not found in the updated collection
                                if (result < 0)
                                {
                                    return true;
                                }
                                //Moved entry, because it is not on the same position
                                else if (result != j)
                                {
                                    // In a sorted collection a position change alone is a
                                    // difference. The unsorted branch above accepts any order.
                                    return true;
                                }
                                //Collection is equal and contains the same entries but the contents are not the same
                                else
                                {
                                    if (AreObjectsDifferent(initialList[j], updatedList[result]))
                                    {
                                        return true;
                                    }
                                }
                            }
                            else
                            {
                                if (AreObjectsDifferent(initialList[j], updatedList[j]))
                                {
                                    return true;
                                }
                            }
                        }

                        // Equal lists move on to the next property, so a list property never
                        // reaches the reference check below.
                        continue;
                    }
                }

                // A reference specified on only one side is a difference. When both are specified
                // the objects are compared recursively, and when neither is there is no
                // difference.
                if (IsReferenceProperty(properties[i]))
                {
                    object initialReferenceObject;
                    bool initialSpecified;
                    GetValue(properties[i], initialObj, out initialReferenceObject, out initialSpecified);

                    object updatedReferenceObject;
                    bool updatedSpecified;
                    GetValue(updatedObjType.GetProperty(properties[i].Name), updatedObj, out updatedReferenceObject, out updatedSpecified);

                    if (initialSpecified && updatedSpecified)
                    {
                        if (AreObjectsDifferent(initialReferenceObject, updatedReferenceObject))
                            return true;
                    }
                    else
                    {
                        if (!initialSpecified && updatedSpecified)//Added a new object
                        {
                            return true;
                        }
                        if (initialSpecified)//Remove a object
                        {
                            return true;
                        }
                    }

                }

            }
            // Also returned for objects with no properties that qualify for comparison.
            return false;
        }

        #region helper functions for InsertEntry methods, data hiding!
        internal static void InsertAddScalarEntry(List<AuditTrailEntryType> auditTrailList, String newPath, object newobject, String newUnit, string newFormatstring)
        {
            // Scalar Added entry: the old value is null, old unit and format are "", and both
            // indices are -1 because a plain scalar has no list position.
            AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType(newPath, OperationEnum.Added, null, newobject, "", newUnit, "", newFormatstring, -1, -1);
            auditTrailList.Add(auditTrailEntry);
        }

        internal static void InsertRemoveScalarEntry(List<AuditTrailEntryType> auditTrailList, String oldPath, object oldobject, String oldUnit, string oldFormatstring)
        {
            // Scalar Deleted entry: the mirror of the Added form, with the new value null and new
            // unit and format "".
            AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType(oldPath, OperationEnum.Deleted, oldobject, null, oldUnit, "", oldFormatstring, "", -1, -1);
            auditTrailList.Add(auditTrailEntry);
        }

        internal static void InsertChangeScalarEntry(List<AuditTrailEntryType> auditTrailList, String oldPath, String newPath, object oldobject, object newobject, String oldUnit, String newUnit, string oldFormatstring, string newFormatstring)
        {
            // This two-path constructor takes the new path before the old path, which is the
            // reverse of this method's parameters.
            AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType(newPath, oldPath, OperationEnum.Changed, oldobject, newobject, oldUnit, newUnit, oldFormatstring, newFormatstring, -1, -1);
            auditTrailList.Add(auditTrailEntry);
        }

        internal static void InsertChangeScalarListEntry(List<AuditTrailEntryType> auditTrailList, String oldPath, String newPath, object oldobject, object newobject, String oldUnit, String newUnit, string oldFormatstring, string newFormatstring, int oldIndex, int newIndex)
        {
            // Same as InsertChangeScalarEntry, but it keeps the caller's list indices instead of
            // -1.
            AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType(newPath, oldPath, OperationEnum.Changed, oldobject, newobject, oldUnit, newUnit, oldFormatstring, newFormatstring, oldIndex, newIndex);
            auditTrailList.Add(auditTrailEntry);
        }

        internal static void InsertRemoveScalarListEntry(List<AuditTrailEntryType> auditTrailList, String oldPath, object oldobject, String oldUnit, string oldFormatstring, int oldIndex, int newIndex)
        {
            // Deleted entry that keeps both list indices as given.
            AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType(oldPath, OperationEnum.Deleted, oldobject, null, oldUnit, "", oldFormatstring, "", oldIndex, newIndex);
            auditTrailList.Add(auditTrailEntry);
        }

        internal static void InsertAddScalarListEntry(List<AuditTrailEntryType> auditTrailList, String newPath, object newobject, String newUnit, string newFormatstring, int oldIndex, int newIndex)
        {
            // Added entry that keeps both list indices as given.
            AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType(newPath, OperationEnum.Added, null, newobject, "", newUnit, "", newFormatstring, oldIndex, newIndex);
            auditTrailList.Add(auditTrailEntry);
        }

        static void InsertMoveElementEntry(List<AuditTrailEntryType> auditTrailList, String newPath, object oldobject, object newobject, int oldrowindex, int newrowindex)
        {

            // Moved entry: a single path, both element objects, and the old and new row indices.
            AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType(newPath, OperationEnum.Moved, oldobject, newobject, "", "", "", "", oldrowindex, newrowindex);
            auditTrailList.Add(auditTrailEntry);
        }
        static void InsertChangeElementEntry(List<AuditTrailEntryType> auditTrailList, String oldPath, String newPath, object oldobject, object newobject, int oldrowindex, int newrowindex)
        {

            // Changed element entry holding the whole old and new element objects, with the new
            // path passed first to the constructor.
            AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType(newPath, oldPath, OperationEnum.Changed, oldobject, newobject, "", "", "", "", oldrowindex, newrowindex);
            auditTrailList.Add(auditTrailEntry);
        }
        internal static void InsertRemoveElementEntry(List<AuditTrailEntryType> auditTrailList, String oldPath, object oldobject, int oldrowindex)
        {
            AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType(oldPath, OperationEnum.Deleted, oldobject, null, "", "", "", "", oldrowindex, -1);
            // Deleted element entry: the new object is null and the new row index is -1.
            auditTrailList.Add(auditTrailEntry);
        }
        internal static void InsertAddElementEntry(List<AuditTrailEntryType> auditTrailList, String newPath, object newobject, int newrowindex)
        {
            // Added element entry: the old object is null and the old row index is -1.
            AuditTrailEntryType auditTrailEntry = new AuditTrailEntryType(newPath, OperationEnum.Added, null, newobject, "", "", "", "", -1, newrowindex);
            auditTrailList.Add(auditTrailEntry);
        }
        #endregion

        #endregion
    }
}
