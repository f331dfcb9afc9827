/*
 * Reflection helpers that map enum values to their Description attribute text and back, falling
 * back to the member name when no attribute is present.
 */
using System;
using System.ComponentModel;

namespace Velvivel.IC.Lumen.Functions
{
    static class EnumExtensions
    {
        static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            var type = value.GetType();
            // GetMember finds only named members, so a value with no declared name, such as a cast
            // number, yields an empty array and the [0] below throws.
            var memInfo = type.GetMember(value.ToString());
            var attributes = memInfo[0].GetCustomAttributes(typeof(T), false);

            return attributes.Length > 0 ? (T)attributes[0] : null;
        }

        internal static string Description(this Enum value)
        {
            var attribute = value.GetAttribute<DescriptionAttribute>();
            return attribute == null ? value.ToString() : attribute.Description;
        }

        internal static T FromDescription<T>(this string desc) where T : struct
        {
            var isSet = false;
            var t = (T)Enum.GetValues(typeof(T)).GetValue(0);

            // The first exact, case-sensitive match in Enum.GetValues order wins, so duplicate
            // descriptions resolve to the earliest value; no match throws.
            foreach (var value in Enum.GetValues(typeof(T)))
            {
                var strValue = ((Enum)value).Description();

                if (strValue == desc)
                {
                    t = (T)value;
                    isSet = true;
                    break;
                }
            }

            if (!isSet)
            {
                throw new Exception();
            }

            return t;
        }
    }
}
