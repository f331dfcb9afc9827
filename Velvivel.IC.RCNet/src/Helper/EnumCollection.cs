using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Velvivel.IC.Method.ReadOnlyCollection
{
    /// <summary>
    /// The members of enum T as combo box items (DisplayMember "Name", ValueMember "Value"), in
    /// declaration order. Only 012's UIs use it; it sits in the namespace they name.
    /// </summary>
    public sealed class EnumCollection<T> : ReadOnlyCollection<EnumClass<T>>
    {
        private EnumCollection()
            : base(Enum.GetValues(typeof(T)).Cast<T>()
                .Select(value => new EnumClass<T>(value, EnumHelper<T>.GetEnumDescription(value.ToString())))
                .ToList())
        {
        }

        /// <summary>
        /// A new list on each call, so a combo box may reorder or filter its own copy.
        /// </summary>
        public static EnumCollection<T> DataSource => new EnumCollection<T>();
    }

    /// <summary>
    /// One enum member: its display text (the EnumDescription, else the member name) and value.
    /// </summary>
    public sealed class EnumClass<T>
    {
        public EnumClass(T value, string name)
        {
            Value = value;
            Name = name;
        }

        public string Name { get; }

        public T Value { get; }
    }
}
