// Stand-in for ComponentOne's C1.Win.C1FlexGrid (not served): the rows or columns of a grid, with the fixed and frozen counts.
using System.Collections;
using System.Collections.Generic;

namespace C1.Win.C1FlexGrid
{
    public abstract class RowColCollection<T> : IEnumerable<T> where T : RowCol, new()
    {
        private readonly List<T> m_items = new List<T>();
        private readonly C1FlexGrid m_grid;

        internal RowColCollection(C1FlexGrid grid, int defaultSize)
        {
            m_grid = grid;
            DefaultSize = defaultSize;
        }

        public int DefaultSize { get; set; }

        public int Fixed { get; set; }

        public int Frozen { get; set; }

        public int Count
        {
            get => m_items.Count;
            set
            {
                while (m_items.Count > value)
                {
                    RemoveAt(m_items.Count - 1);
                }
                while (m_items.Count < value)
                {
                    Add();
                }
            }
        }

        public T this[int index] => m_items[index];

        public int IndexOf(T item) => m_items.IndexOf(item);

        public T Add() => Insert(m_items.Count);

        /// <summary>
        /// Adds count items at the end; returns the last.
        /// </summary>
        public T Add(int count)
        {
            T last = null;
            for (var i = 0; i < count; i++)
            {
                last = Add();
            }
            return last;
        }

        public T Insert(int index)
        {
            var item = new T { Grid = m_grid };
            m_items.Insert(index, item);
            m_grid.OnInserted(this is RowCollection, index);
            return item;
        }

        public void RemoveAt(int index)
        {
            m_items.RemoveAt(index);
            m_grid.OnRemoved(this is RowCollection, index);
        }

        public void Clear() => Count = 0;

        public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
