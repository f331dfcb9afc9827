using System;
using System.ComponentModel;
using System.Collections;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    /// <summary>
    /// This function provides a special solution for systems which have nested IDataErrorInfo objects and where
    /// the IDataErrorInfo interface of a child object shall separately be called by the system. 
    /// 
    /// The IDataErrorInfo is using by the validation in infra ultra grid when the
    /// GridDataMode.OnDataError is used. The Error-, the INotifyPropertyChanged- and the ICollection-Interfaces shall be run in
    /// parallel. The implementation of error validation of nested business objects can also be solved this way
    /// with no children.
    /// 
    /// This solution shall be used for all classes that have similar structure:
    /// - Example: ParameterBO_new.Error to validate property values must call .Error of property systemparameter 
    /// - Example: ParameterBO_new.Error to validate property spectrumselection.Error to validate property templatepackagename.
    /// 
    /// The error messages of all child objects implementing IDataErrorInfo are appended, separated by commas.
    /// </summary>
    public class DataErrorInfoFunc
    {
        /// <summary>
        /// Get error message from a business object with its child objects
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string GetChildErrorInfo(Object obj)
        {
            // A null object adds no error text, which also ends the recursion for null child
            // properties.
            if (obj == null)
            {
                return "";
            }

            string synErrStr = String.Empty;

            // Returns properties supported by the class
            foreach (System.Reflection.PropertyInfo propertyInfo in obj.GetType().GetProperties())
            {
                // Properties marked NoLimitCheck, such as Default and Root, are skipped; without
                // this the walk would climb back to the root and recurse forever.
                bool hasNoLimitCheckAttribute = AttributeHelper.HasNoLimitCheckAttribute(propertyInfo);
                if (hasNoLimitCheckAttribute)
                {
                    continue;
                }

                // Get the property (child object)
                object child = propertyInfo.GetValue(obj, null);

                // Covers IList<T> and IList types and IType[] types
                if (child is IEnumerable)
                {
                    // Items in a collection are searched for nested errors, and the Error property
                    // of each item itself is read first.
                    IEnumerator iEnumer = ((IEnumerable)child).GetEnumerator();
                    while (iEnumer.MoveNext())
                    {
                        synErrStr = DataErrorInfoFunc.AppendErrorToErrorString(iEnumer.Current is IDataErrorInfo ? ((IDataErrorInfo)iEnumer.Current).Error : null, synErrStr);
                        // Strings are IEnumerable too, so a string property is walked char by
                        // char; each char has no properties and yields empty text.
                        synErrStr = DataErrorInfoFunc.AppendErrorToErrorString(DataErrorInfoFunc.GetChildErrorInfo(iEnumer.Current), synErrStr);
                    }
                    // A collection property is never checked as a class below, even when it
                    // implements IDataErrorInfo.
                    continue;
                }

                // Covers other class types 
                if (propertyInfo.PropertyType.IsClass)
                {
                    // The child's own Error is appended first, then the errors of its properties,
                    // giving a parent-then-children order.
                    if (child is IDataErrorInfo)
                    {
                        IDataErrorInfo errObj = (IDataErrorInfo)child;
                        synErrStr = DataErrorInfoFunc.AppendErrorToErrorString(errObj.Error, synErrStr);
                    }
                    synErrStr = DataErrorInfoFunc.AppendErrorToErrorString(DataErrorInfoFunc.GetChildErrorInfo(child), synErrStr);
                }

                // Ignore simple types
            }

            return synErrStr;
        }


        /// <summary>
        /// Appends a new error message to an existing error message string
        /// </summary>
        /// <param name="error"></param>
        /// <param name="errorstring"></param>
        /// <returns></returns>
        private static string AppendErrorToErrorString(string error, string errorstring)
        {
            // Null or empty errors are dropped, so no empty entries or dangling commas appear; for
            // example "A" then "" then "B" gives "A, B".
            if (String.IsNullOrEmpty(error))
            {
                return errorstring;
            }

            if (!String.IsNullOrEmpty(errorstring))
            {
                return errorstring + ", " + error;
            }

            return error;
        }
    }
}
