using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Velvivel.IC.RCNet.Virgo.DoseIn
{
    /// <summary>
    /// Binding list that a DataGridView can sort by clicking a column header (stable sort on the
    /// column's property), and that reports a changed property of one of its items as
    /// PropertyChanged with that property's name.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>, INotifyPropertyChanged
    {
        private bool isSorted;
        private ListSortDirection sortDirection;
        private PropertyDescriptor sortProperty;

        public SortableBindingList(IList<T> list) : base(list)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected override bool SupportsSortingCore => true;

        protected override bool IsSortedCore => isSorted;

        protected override ListSortDirection SortDirectionCore => sortDirection;

        protected override PropertyDescriptor SortPropertyCore => sortProperty;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            var sorted = direction == ListSortDirection.Ascending
                ? Items.OrderBy(item => prop.GetValue(item)).ToList()
                : Items.OrderByDescending(item => prop.GetValue(item)).ToList();

            // Items is the list given to the constructor, so it is put in the new order in place.
            Items.Clear();
            foreach (var item in sorted)
            {
                Items.Add(item);
            }

            sortProperty = prop;
            sortDirection = direction;
            isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            base.OnListChanged(e);
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(e.PropertyDescriptor.Name));
            }
        }
    }
}
