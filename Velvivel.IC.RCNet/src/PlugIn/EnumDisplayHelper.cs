/*
 * Pairs each value of an enum type with its declared name, producing a list of name and value
 * entries for display.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.RCNet.PlugIn
{
    public class EnumDisplayHelper<T>
    {
        private EnumDisplayHelper(string displayName, T value)
        {
            DisplayName = displayName;
            Value = value;
        }

        public string DisplayName { get; private set; }
        public T Value { get; private set; }

        public static IEnumerable<EnumDisplayHelper<T>> CreateAllEntries()
        {
            List<EnumDisplayHelper<T>> list = new List<EnumDisplayHelper<T>>();
            // T has no enum constraint, so a non-enum T fails at runtime in Enum.GetNames. Both
            // arrays are ordered by underlying value, so index i matches each name to its value.
            string[] enumStrings = Enum.GetNames(typeof(T));
            Array enumValues = Enum.GetValues(typeof(T));

            for (int i = 0; i < enumValues.Length; i++)
            {
                list.Add(new EnumDisplayHelper<T>(enumStrings[i], (T)enumValues.GetValue(i)));
            }

            return list;
        }
    }
}
