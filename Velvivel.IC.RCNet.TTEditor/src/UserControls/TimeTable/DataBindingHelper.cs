using System;
using System.Collections;
using System.Collections.Generic;


namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable
{
    /// <summary>
    /// Databindings are using the <see cref="EnumerationValue"/> class to present the value of 
    /// a run time enum.
    /// </summary>
    public class DataBindingHelper
    {
        /// <summary>
        /// Enumerations the value.
        /// </summary>
        public class EnumerationValue
        {
            /// <summary>
            /// Corresponding string
            /// </summary>
            public string DisplayText { get; }
            /// <summary>
            /// Value of the enumeration
            /// </summary>
            public object Value { get; }

            /// <summary>
            /// Enumerations the value.
            /// </summary>
            public EnumerationValue()
            {

            }

            /// <summary>
            /// Initializes a new instance of the <see cref="EnumerationValue"/> class.
            /// </summary>
            /// <param name="displayText">The display text.</param>
            /// <param name="value">The value.</param>
            public EnumerationValue(string displayText, object value)
            {
                DisplayText = displayText;
                Value = value;
            }

        }

        #region Enumerations


        /// <summary>
        /// Enumeration descriptor used to select enums which should be included in the binding process and to translate raw enum names into user friendly descriptions.
        /// </summary>
        public class EnumerationDescriptor
        {
            /// <summary>
            /// User defined description of the enumeration.
            /// </summary>
            public string Description { get; }
            /// <summary>
            /// Indicates inclusion / exclusion of the actual enum.
            /// </summary>
            public bool IncludeEnumEntry
            {
                get;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="EnumerationDescriptor"/> class.
            /// </summary>
            public EnumerationDescriptor()
            {

            }

            /// <summary>
            /// Initializes a new instance of the <see cref="EnumerationDescriptor"/> class.
            /// </summary>
            /// <param name="description">The enumerations description.</param>
            /// <param name="includeEnumEntry">if set to <c>true</c> then the enum is included in the binding process.</param>
            public EnumerationDescriptor(string description, bool includeEnumEntry)
            {
                Description = description;
                IncludeEnumEntry = includeEnumEntry;
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="EnumerationDescriptor"/> class.
            /// </summary>
            /// <param name="description">The enumerations description.</param>
            public EnumerationDescriptor(string description)
            {
                Description = description;
                IncludeEnumEntry = true;
            }
        }


        /// <summary>
        /// Converts an <see cref="System.Enum"/> to a <see cref="List{EnumerationValue}"/> list for binding.
        /// </summary>
        /// <param name="results">The results.</param>
        /// <param name="enumeration">An <see cref="Enum"/> instance.</param>
        /// <param name="enumerationDescriptor">A <see cref="List{EnumerationDescriptor}"/> list of enum descriptors to translate the enum entries to user friendly names.</param>
        /// <returns></returns>
        public static bool ConvertEnumForBinding(List<EnumerationValue> results, Enum enumeration, List<EnumerationDescriptor> enumerationDescriptor)
        {
            bool translateEnums = false;
            // Values are returned in the order Enum.GetValues produces, which is sorted by the
            // underlying value. Descriptors are matched to enum values by position.
            Array enumValues = Enum.GetValues(enumeration.GetType());

            if (enumerationDescriptor != null && enumerationDescriptor.Count > 0)
            {
                translateEnums = true;
            }

            if (enumValues != null)
            {
                // The loop runs over the descriptors, but never past the last enum value. A null or
                // empty descriptor list adds every enum value untranslated.
                int count = translateEnums ? Math.Min(enumerationDescriptor.Count, enumValues.Length) : enumValues.Length;
                for (int i = 0; i < count; i++)
                {
                    if (translateEnums)
                    { //translate the enums to user defined values
                        if (enumerationDescriptor[i].IncludeEnumEntry)
                        {
                            // Entries with IncludeEnumEntry set to false are skipped, but they
                            // still use up an index, so the entries after them stay aligned with
                            // the enum values.
                            results.Add(new EnumerationValue(enumerationDescriptor[i].Description, enumValues.GetValue(i)));
                        }
                    }
                    else
                    { //do no translation
                        results.Add(new EnumerationValue(enumValues.GetValue(i).ToString(), enumValues.GetValue(i)));
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Converts value lists to a list format for binding.
        /// </summary>
        /// <param name="results">The results.</param>
        /// <param name="values">The raw values.</param>
        /// <param name="ValueDescriptor">A list of value name translations.</param>
        /// <returns></returns>
        public static bool ConvertValueListForBinding(List<EnumerationValue> results, ArrayList values, List<EnumerationDescriptor> ValueDescriptor)
        {
            bool translateEnums = true;
            // Translation happens only when both lists are non-empty and have the same length.
            // Otherwise nothing is added and false is returned. A null list throws here.
            if (values.Count == 0 || ValueDescriptor.Count == 0 || values.Count != ValueDescriptor.Count)
            {//No translation needed
                translateEnums = false;
            }
            else
            {//Translate
                for (int i = 0; i < values.Count; i++)
                {
                    if (ValueDescriptor[i].IncludeEnumEntry)
                    {
                        results.Add(new EnumerationValue(ValueDescriptor[i].Description, values[i]));
                    }
                }
            }
            return translateEnums;
        }
        #endregion
    }
}
