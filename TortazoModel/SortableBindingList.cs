/*
 * Adds sorting by a single property to BindingList. ApplySortCore stores the property and
 * direction, sorts the inner list in place with Compare, and raises a Reset change so listeners
 * reload every row. Compare orders nulls first, then uses IComparable, equality, and finally an
 * ordinal comparison of the ToString texts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TortazoModel
{
    public class SortableBindingList<T> : BindingList<T> where T : class
    {
        public SortableBindingList() : base()
        {
        }

        public SortableBindingList(IList<T> list) : base(list)
        {
        }

        protected override bool SupportsSortingCore => true;

        bool m_IsSorted;
        protected override bool IsSortedCore => m_IsSorted;

        ListSortDirection m_SortDirection;
        protected override ListSortDirection SortDirectionCore => m_SortDirection;

        PropertyDescriptor m_SortProperty;
        protected override PropertyDescriptor SortPropertyCore => m_SortProperty;

        protected override void RemoveSortCore()
        {
            m_IsSorted = false;
            m_SortDirection = ListSortDirection.Ascending;
            m_SortProperty = null;
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            m_SortProperty = prop;
            m_SortDirection = direction;

            // The sort runs only when the wrapped list is a List<T>. Otherwise the property and
            // direction are stored, but IsSortedCore keeps its old value and no event is raised.
            if(Items is List<T> items)
            {
                items.Sort(Compare);
                
                m_IsSorted = true;
                // Reset with index -1 reports that the whole list changed, not a single item.
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));

            }
        }

        private int Compare(T lhs, T rhs)
        {
            // Negating the result of the ascending comparison reverses the order for a descending
            // sort.
            var result = OnComparison(lhs, rhs);
            // invert if descending
            if(m_SortDirection == ListSortDirection.Descending)
                result = -result;
            return result;
        }

        private int OnComparison(T lhs, T rhs)
        {
            // A null item or null property value sorts before any value in ascending order; two
            // nulls count as equal.
            object lhsValue = lhs == null ? null : m_SortProperty.GetValue(lhs);
            object rhsValue = rhs == null ? null : m_SortProperty.GetValue(rhs);
            if(lhsValue == null)
            {
                return (rhsValue == null) ? 0 : -1;
            }
            if(rhsValue == null)
                return 1;



            // The value's own ordering is used when it has one, so 9 sorts before 10 numerically
            // rather than as text.
            if(lhsValue is IComparable lhsComp)
                return lhsComp.CompareTo(rhsValue);
            if(lhsValue.Equals(rhsValue))
                return 0;

            // Values that are neither comparable nor equal are ordered by their text with an
            // ordinal comparison, so "B" comes before "a".
            return string.Compare(lhsValue.ToString(), rhsValue.ToString(), StringComparison.Ordinal);
        }


    }
}
