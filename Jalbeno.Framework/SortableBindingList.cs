/*
 * Supplies the BindingList sort hooks so a bound grid can sort by a column. ApplySortCore reorders
 * the items in place and raises a reset.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Jalbeno.Framework
{
    /// <summary>
    /// A binding list that a grid can sort by a property.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool m_isSorted;
        private PropertyDescriptor m_sortProperty;
        private ListSortDirection m_sortDirection;

        public SortableBindingList(IList<T> list)
            : base(list)
        {
        }

        protected override bool SupportsSortingCore => true;

        protected override bool IsSortedCore => m_isSorted;

        protected override PropertyDescriptor SortPropertyCore => m_sortProperty;

        protected override ListSortDirection SortDirectionCore => m_sortDirection;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // Values are compared with Comparer<object>.Default, so property values need
            // IComparable; OrderBy is stable, so equal values keep their order.
            var sorted = direction == ListSortDirection.Ascending
                ? Items.OrderBy(i => prop.GetValue(i), Comparer<object>.Default).ToList()
                : Items.OrderByDescending(i => prop.GetValue(i), Comparer<object>.Default).ToList();
            // The sorted items are written back into the wrapped list itself, not into a copy.
            Items.Clear();
            foreach (var item in sorted)
                Items.Add(item);
            m_isSorted = true;
            m_sortProperty = prop;
            m_sortDirection = direction;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        /// <summary>
        /// Leaves the current order as it is; only IsSortedCore changes.
        /// </summary>
        protected override void RemoveSortCore()
        {
            m_isSorted = false;
        }
    }
}
