/*
 * Turns enum values, or a parallel list of arbitrary values, into display-text/value pairs for
 * data binding. Both converters add to a caller-supplied empty list and pair entries by index with
 * EnumerationDescriptor objects. Each descriptor gives an entry's text and says whether the entry
 * appears at all. EnumerationValue is the resulting pair.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using Velvivel.IC.Method;

namespace Velvivel.IC.RCNet.EluentPM.DataBinding
{
    public class DataBindingHelper
    {
        /// <summary>
        /// Immutable text/value pair produced by the converters; the parameterless constructor
        /// leaves both properties null because they have no setters.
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

            public string DisplayText { get; }
            public object Value { get; }
        }

        /// <summary>
        /// This class describes a single enumeration value.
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

            /// <summary>
            /// Shorthand constructor that always includes the entry.
            /// </summary>
            public EnumerationDescriptor(string description)
            {
                Description = description;
                IncludeEnumEntry = true;
            }

            public string Description { get; }

            public bool IncludeEnumEntry { get; }
        }

        /// <summary>
        /// Pairs descriptors with enum values by position: descriptor i describes the i-th value
        /// from Enum.GetValues, in ascending numeric order. A null or empty descriptor list adds
        /// every value untranslated. Always returns true.
        /// </summary>
        public static bool ConvertEnumForBinding(List<EnumerationValue> results, Enum enumeration, List<EnumerationDescriptor> enumerationDescriptor)
        {
            bool customEnumerationDescriptor = false;
            // Results are appended to rather than replaced, so callers pass a fresh list; the
            // assert only fires in debug builds.
            Debug.Assert(results.Count == 0);
            var values = Enum.GetValues(enumeration.GetType());
            if (enumerationDescriptor != null && enumerationDescriptor.Count > 0)
            {
                customEnumerationDescriptor = true;
            }

            if (values != null)
            {
                // Only the overlap is walked: with 5 enum values and 3 descriptors, indices 0 to 2
                // are considered and values 3 and 4 are dropped.
                int count = customEnumerationDescriptor ? Math.Min(enumerationDescriptor.Count, values.Length) : values.Length;
                for (int index = 0; index < count; index++)
                {
                    if (customEnumerationDescriptor)
                    {
                        // An excluded descriptor skips its value but keeps the index alignment, so
                        // the result can be shorter than count.
                        if (enumerationDescriptor[index].IncludeEnumEntry)
                        {
                            results.Add(new EnumerationValue(enumerationDescriptor[index].Description, values.GetValue(index)));
                        }
                    }
                    else
                    {
                        // Without descriptors, the enum member name from ToString serves as the
                        // display text.
                        results.Add(new EnumerationValue(values.GetValue(index).ToString(), values.GetValue(index)));
                    }
                }
            }

            return true;
        }

        public static bool ConvertValueListForBinding(List<EnumerationValue> results, System.Collections.ArrayList values, List<EnumerationDescriptor> ValueDescriptor)
        {
            bool ok = true;
            Debug.Assert(results.Count == 0);
            // Unlike the enum variant, the lengths must match exactly; any empty list or mismatch
            // returns false with nothing added, so 3 values and 2 descriptors give false.
            if (values.Count == 0 || ValueDescriptor.Count == 0 || (values.Count != ValueDescriptor.Count))
            {
                ok = false;
            }
            else {
                for (int index = 0; index < values.Count; index++)
                {
                    if (ValueDescriptor[index].IncludeEnumEntry)
                    {
                        results.Add(new EnumerationValue(ValueDescriptor[index].Description, values[index]));
                    }
                }
            }

            return ok;
        }



    }
}
