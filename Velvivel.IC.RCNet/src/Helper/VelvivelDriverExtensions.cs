/*
 * Reflection helpers shared by the driver: copying an array into object[], dumping property names
 * and values as text, comparing two objects for an audit trail, and a cached lookup of the public
 * instance properties declared directly on a type. PropsToString and ReportingHelper both rely on
 * that lookup.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig;
using AuditTrailHelper2 = Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig.AuditTrailHelper;


#region Extension for Array-Class
namespace Velvivel.IC.RCNet.Helper
{
    public static class VelvivelDriverExtensions
    {
        private const BindingFlags PublicInstPropsBinding = BindingFlags.DeclaredOnly |
                                                                BindingFlags.Instance |
                                                                    BindingFlags.Public |
                                                                        BindingFlags.GetProperty;

        #region ArrayToObjArray
        /// <summary>
        /// Each element is boxed into the new array; Array.CopyTo accepts only one-dimensional
        /// source arrays.
        /// </summary>
        public static object[] ArrayToObjArray(this Array arr)
        {
            object[] newarr = new object[arr.Length];
            arr.CopyTo(newarr, 0);
            return newarr;
        }
        #endregion
        #region PropsToString
        /// <summary>
        /// For each property that is not an indexer, writes the name, delimiter, invariant-culture
        /// value and delimiter. For example, A=1 and B=x give A, tab, 1, carriage return, B, tab,
        /// x, carriage return, with the delimiter also after the last pair; null values print as
        /// empty.
        /// </summary>
        public static string PropsToString(this object obj, 
                                            string delNameValue = "\t", 
                                            string delProp = "\r")
        {
            StringBuilder sb = new StringBuilder();
            foreach (PropertyInfo pi in GetPublicInstProperties(obj.GetType()))
            {
                if (pi.GetIndexParameters().Length == 0)
                {
                    sb.Append(pi.Name);
                    sb.Append(delNameValue);
                    sb.Append(Convert.ToString(pi.GetValue(obj, null), 
                    System.Globalization.CultureInfo.InvariantCulture));
                    sb.Append(delProp);
                }
            }
            return sb.ToString();
        }
        #endregion
        #region CreateAuditTrail
        public static List<AuditTrailEntryType> CreateAuditTrail(object oldMethod, object newMethod)
        {
            return AuditTrailHelper2.CompareObjects(oldMethod, newMethod);
        }
        #endregion
        #region Private Properties
        /// <summary>
        /// Filled on the first lookup for each type and never cleared; every caller receives the
        /// same cached array, so writing into it changes what later lookups return.
        /// </summary>
        private static readonly IDictionary<Type, PropertyInfo[]> PropertyCache =
            new Dictionary<Type, PropertyInfo[]>();

        internal static PropertyInfo[] GetPublicInstProperties(this Type theType)
        {
            PropertyInfo[] result;
            if (PropertyCache.TryGetValue(theType, out result))
            {
                return result;
            }

            // DeclaredOnly leaves out properties inherited from base classes.
            result = theType.GetProperties(BindingFlags.DeclaredOnly |
                                                BindingFlags.Instance |
                                                    BindingFlags.Public |
                                                        BindingFlags.GetProperty);

            PropertyCache.Add(theType, result);

            return result;
        }
        #endregion
    }
}
#endregion
