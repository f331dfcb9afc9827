/*
 * Reflection helpers that read boolean switch attributes from a property or from an object's
 * runtime type. All four follow one rule: the first matching attribute decides and its Enabled
 * flag is returned. An attribute that is present but set to false therefore counts the same as
 * none, and a null argument or no match gives false.
 */
using System;
using System.Reflection;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.Method
{
    public static class AttributeHelper
	{
		/// <summary>
		/// GetCustomAttributes(true) asks for inherited attributes too. The loop stops at the first
		/// NoLimitCheckAttribute, so any later one is never read.
		/// </summary>
		public static bool HasNoLimitCheckAttribute(PropertyInfo pi)
		{
			if (pi != null)
				foreach (Attribute attr in pi.GetCustomAttributes(true))
				{
					NoLimitCheckAttribute noLimit = attr as NoLimitCheckAttribute;
					if (noLimit != null)
					{
						return noLimit.Enabled;
					}
				}
			return false;
		}

		public static bool HasIncludeIntoReportAttribute(PropertyInfo pi)
		{
            if (pi != null)
                foreach (Attribute attr in pi.GetCustomAttributes(true))
                {
                    IncludeIntoReportAttribute includeIntoReportAttr = attr as IncludeIntoReportAttribute;
                    if (includeIntoReportAttr != null)
                    {
                        return includeIntoReportAttr.Enabled;
                    }
                }
            return false;
		}

		/// <summary>
		///  Checks whether the object has the CollectionValidationAttribute
		/// </summary>
		/// <param name="obj">object to check</param>
		/// <returns>true if the CollectionValidationAttribute is set</returns>
		public static bool HasCollectionValidationAttribute(object obj)
		{
			// Uses obj.GetType(), the runtime type rather than a declared one. Because inheritance
			// is requested, a subclass also sees the attributes of its base classes.
			if (obj != null)
				foreach (Attribute attr in obj.GetType().GetCustomAttributes(true))
				{
					CollectionValidationAttribute collAttr = attr as CollectionValidationAttribute;
					if (collAttr != null)
					{
						return collAttr.Enabled;
					}
				}
			return false;
		}

		/// <summary>
		///  Checks whether the object has the SortedCollectionValidationAttribute
		/// </summary>
		/// <param name="obj">object to check</param>
		/// <returns>true if the SortedCollectionValidationAttribute is set</returns>
		public static bool HasSortedCollectionValidationAttribute(object obj)
		{
			if (obj != null)
				foreach (Attribute attr in obj.GetType().GetCustomAttributes(true))
				{
					SortedCollectionValidationAttribute sortedCollAttr = attr as SortedCollectionValidationAttribute;
					if (sortedCollAttr != null)
					{
						return sortedCollAttr.Enabled;
					}
				}
			return false;
		}
	}
}
