/*
 * Turns enum members or parallel value lists into display-text/value pairs for binding, adding
 * them to a list the caller supplies. Each method reads an EnumerationDescriptor by position,
 * which gives the display text for one entry and whether to keep it. EnumerationValue is the pair
 * the caller's list receives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Reflection;

namespace Velvivel.IC.RCNet.Flamingo.DataBinding
{
    public class DataBindingHelper
    {
        #region Method
        /// <summary>
        /// Descriptors are matched to enum values by position: descriptor idx describes
        /// the idx-th enum member, in declaration order. A null or empty descriptor list adds every
        /// enum member untranslated. The method always returns true.
        /// </summary>
        public static bool ConvertEnumForBinding(List<EnumerationValue> results, Enum enumeration, List<EnumerationDescriptor> enumerationDescriptor)
        {
            bool useDescription = false;

            // Values come from the public static fields of the enum's type via reflection, so the
            // passed enumeration's own value matters only for its type.
            Array enumValues = enumeration.GetType().GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => f.GetValue(null)).ToArray();

            if (enumerationDescriptor!=null && enumerationDescriptor.Count > 0)
                useDescription = true;

            if (enumValues != null)
            {
                // Extra descriptors or extra members are ignored: with 5 members and 3 descriptors
                // only the first 3 members are considered.
                int count = useDescription ? Math.Min(enumerationDescriptor.Count, enumValues.Length) : enumValues.Length;
                for (int idx = 0; idx<count; ++idx)
                {
                    if (useDescription)
                    {
                        // An excluded entry still uses up its index, so later descriptors stay
                        // aligned with their members.
                        if (enumerationDescriptor[idx].IncludeEnumEntry)
                        {
                            results.Add(new EnumerationValue(enumerationDescriptor[idx].Description, enumValues.GetValue(idx)));
                        }
                    }
                    else
                    {
                        // Without descriptors the display text is the value's ToString, which for
                        // an enum is the member name.
                        results.Add(new EnumerationValue(enumValues.GetValue(idx).ToString(), enumValues.GetValue(idx)));
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Entries are paired by index, and nothing is added unless both lists are non-empty and
        /// the same length: 3 values with 2 descriptors returns false. Null lists throw at the
        /// Count checks. True is returned even if every entry is excluded.
        /// </summary>
        public static bool ConvertValueListForBinding(List<EnumerationValue> results, ArrayList values, List<EnumerationDescriptor> ValueDescriptor)
        {
            bool includeAllValues = true;

            if (values.Count == 0 || ValueDescriptor.Count==0 || values.Count != ValueDescriptor.Count)
                includeAllValues = false;

            if (includeAllValues == true)
            {
                for (int idx = 0; idx <values.Count; ++idx )
                {
                    if(ValueDescriptor[idx].IncludeEnumEntry)
                    {
                        results.Add(new EnumerationValue(ValueDescriptor[idx].Description, values[idx]));
                    }
                }
            }
            return includeAllValues;
        }

        #endregion		
        #region Inner Class

        /// <summary>
        /// Both properties are get-only, so they can be set only through the two-argument
        /// constructor; the parameterless one leaves both null.
        /// </summary>
        public class EnumerationValue
        {
            public EnumerationValue()
            {
            }

            public EnumerationValue(string displayText, object value)
            {
                DisplayText = displayText;
                Value = value;
            }

            public string DisplayText
            {
                get;
            }

            public object Value
            {
                get;
            }
        }

        /// <summary>
        /// The one-argument constructor keeps the entry, while the parameterless one leaves
        /// Description null and IncludeEnumEntry false, so such a descriptor excludes its entry.
        /// </summary>
        public class EnumerationDescriptor
        {
            public EnumerationDescriptor()
            {
            }

            public EnumerationDescriptor(string description, bool includeEnumEntry)
            {
                Description = description;
                IncludeEnumEntry = includeEnumEntry;
            }

            public EnumerationDescriptor(string description)
            {
                Description = description;
                IncludeEnumEntry = true;
            }

            public string Description
            {
                get;
            }

            public bool IncludeEnumEntry
            {
                get;
            }
        }

        #endregion
    }
}
