/*
 * Immutable record pairing an enum value with an identifier and a display name, all set once
 * through the constructor.
 */
using System;

namespace Velvivel.IC.RCNet.TTEditor.UserControls.TimeTable
{
    public class EnumEntry
    {
        public string ID { get; }

        public string Name { get; }
        public Enum Value { get; }

        public EnumEntry(string id, Enum value, string name)
        {
            ID = id;
            Value = value;
            Name = name;
        }
    }
}
