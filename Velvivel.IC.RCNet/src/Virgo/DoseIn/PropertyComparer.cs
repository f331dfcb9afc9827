/*
 * Orders objects of type T by one property, whose value is read through a PropertyDescriptor. The
 * values are compared with Comparer<PropertyType>.Default, which is fetched by reflection, and the
 * result is multiplied by the sort direction sign. A null on either side compares as equal.
 */
namespace Velvivel.IC.RCNet.Virgo.DoseIn
{
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;

    public class PropertyComparer<T> : IComparer<T>
    {
        private readonly IComparer comparer;

        private PropertyDescriptor propertyDescriptor;

        private int directionSign;

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            this.propertyDescriptor = property;
            // Builds Comparer<> for the property's runtime type and reads its static Default
            // property, because the type is only known at run time.
            var comparerForPropertyType = typeof(Comparer<>).MakeGenericType(property.PropertyType);
            this.comparer = (IComparer)comparerForPropertyType.InvokeMember(
                "Default",
                BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty,
                null,
                null,
                null);

            this.SetListSortDirection(direction);
        }

        public int Compare(T x, T y)
        {
            // A null x or a null y returns 0, so nulls stay unordered against every item.
            if (x == null)
            {
                return 0;
            }

            if (y != null)
            {
                // For example, descending gives a sign of -1, so values 3 and 5 give a positive
                // result and x sorts after y.
                return this.directionSign * this.comparer.Compare(
                    this.propertyDescriptor.GetValue(x),
                    this.propertyDescriptor.GetValue(y));
            }

            return 0;
        }

        /// <summary>
        /// The value comparer is not rebuilt here. It stays the one made for the constructor's
        /// property type.
        /// </summary>
        public void SetPropertyAndDirection(PropertyDescriptor descriptor, ListSortDirection direction)
        {
            this.SetPropertyDescriptor(descriptor);
            this.SetListSortDirection(direction);
        }

        private void SetListSortDirection(ListSortDirection direction)
        {
            this.directionSign = direction == ListSortDirection.Ascending ? 1 : -1;
        }

        private void SetPropertyDescriptor(PropertyDescriptor descriptor)
        {
            this.propertyDescriptor = descriptor;
        }
    }
}
