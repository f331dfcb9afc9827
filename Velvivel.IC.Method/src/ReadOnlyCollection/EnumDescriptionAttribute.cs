using System;

namespace Velvivel.IC.Method.ReadOnlyCollection
{
    /// <summary>
    /// Display text of an enum member, read by EnumHelper; a member without it shows its own name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class EnumDescriptionAttribute : Attribute
    {
        public EnumDescriptionAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
