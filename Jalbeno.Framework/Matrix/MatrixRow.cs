using System;

namespace Jalbeno.Framework.Matrix
{
    /// <summary>
    /// A row of a matrix: a value per column index.
    /// </summary>
    public class MatrixRow<T>
    {
        private readonly T[] m_values;

        public MatrixRow(int columns)
        {
            m_values = new T[columns];
        }

        public int Count => m_values.Length;

        public T this[int index]
        {
            get => index >= 0 && index < m_values.Length ? m_values[index] : default(T);
            set => m_values[index] = value;
        }

        /// <summary>
        /// The values from index to index, both included.
        /// </summary>
        public T[] GetRawDataRange(int from, int to)
        {
            var result = new T[Math.Max(0, to - from + 1)];
            for (var i = from; i <= to; i++)
            {
                result[i - from] = this[i];
            }
            return result;
        }

        public void Clear()
        {
            Array.Clear(m_values, 0, m_values.Length);
        }
    }
}
