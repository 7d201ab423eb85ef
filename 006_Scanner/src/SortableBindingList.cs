// A BindingList the tables grid can sort by a clicked column's property.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Scanner
{
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool sorted;
        private ListSortDirection direction;
        private PropertyDescriptor property;

        public SortableBindingList() { }
        public SortableBindingList(IList<T> list) : base(list) { }

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return sorted; } }
        protected override ListSortDirection SortDirectionCore { get { return direction; } }
        protected override PropertyDescriptor SortPropertyCore { get { return property; } }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection dir)
        {
            List<T> list = Items.ToList();
            int sign = dir == ListSortDirection.Ascending ? 1 : -1;
            list.Sort((a, b) => sign * Comparer.Default.Compare(prop.GetValue(a), prop.GetValue(b)));
            for (int i = 0; i < list.Count; i++)
                Items[i] = list[i];
            sorted = true;
            direction = dir;
            property = prop;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore() { sorted = false; }
    }
}
