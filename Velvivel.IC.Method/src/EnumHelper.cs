/*
 * Finds the member of enum T whose name matches the given string ignoring case, and returns the
 * Text of its ReadOnlyCollection.EnumDescriptionAttribute, the member name when it has none, or an
 * empty string when no name matches.
 */
using System;
using System.Linq;
using System.Reflection;


namespace Velvivel.IC.Method
{
    public static class EnumHelper<T>
    {
        /// <summary>
        /// Gets the enum description.
        /// </summary>
        /// <param name="value">The value.</param>
        public static string GetEnumDescription(string value)
        {
            var type = typeof(T);

            // Enum.GetNames throws ArgumentException when T is not an enum type.
            string name = (from f in Enum.GetNames(type)
                           where f.Equals(value, StringComparison.CurrentCultureIgnoreCase)
                           select f).FirstOrDefault();

            if (name == null)
            {
                return String.Empty;
            }

            FieldInfo fi = type.GetField(name);

            object[] attributes = fi.GetCustomAttributes(typeof(ReadOnlyCollection.EnumDescriptionAttribute), false);

            return attributes.Length > 0 ? ((ReadOnlyCollection.EnumDescriptionAttribute)attributes[0]).Text : name;
        }
    }
}
