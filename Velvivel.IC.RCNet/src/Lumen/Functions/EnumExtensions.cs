/*
 * Maps enum values to and from the text of their Description attribute, falling back to the member
 * name when no attribute is present. LumenMessage uses Description to turn actions and parameters
 * into command text.
 */
using System;
using System.ComponentModel;

namespace Velvivel.IC.RCNet.Lumen.Functions
{
    static class EnumExtensions
    {
        /// <summary>
        /// The value must be a named member: for any other value GetMember returns no entries and
        /// memInfo[0] throws.
        /// </summary>
        private static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            var type = value.GetType();
            var memInfo = type.GetMember(value.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);
            return attributes.Length > 0 ? (T)attributes[0] : default(T);
        }

        internal static string Description(this Enum value)
        {
            var attribute = GetAttribute<DescriptionAttribute>(value);
            return attribute == null ? value.ToString() : attribute.Description;
        }

        /// <summary>
        /// Scans in the order Enum.GetValues yields and returns the first member whose Description
        /// equals desc, so duplicate descriptions resolve to the earliest one. No match throws a
        /// plain Exception.
        /// </summary>
        internal static T FromDescription<T>(this string desc) where T : struct
        {
            var result = false;
            T retVal = (T)Enum.GetValues(typeof(T)).GetValue(0);
            foreach (var val in Enum.GetValues(typeof(T)))
            {
                if (((Enum)val).Description() == desc)
                {
                    retVal = (T)val;
                    result = true;
                    break;
                }
            }

            if (result == false) throw new Exception();

            return retVal;
        }
    }
}
