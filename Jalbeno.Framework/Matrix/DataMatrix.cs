using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Matrix
{
    /// <summary>
    /// Values by row key and column index; rows are made when first used.
    /// </summary>
    public class DataMatrix<TRow, T>
    {
        private readonly Dictionary<TRow, MatrixRow<T>> m_rows = new Dictionary<TRow, MatrixRow<T>>();

        public DataMatrix(int columns)
        {
            Columns = columns;
        }

        public int Columns { get; }

        public IEnumerable<TRow> RowKeys => m_rows.Keys;

        public MatrixRow<T> GetRow(TRow row)
        {
            if (!m_rows.TryGetValue(row, out var values))
            {
                values = new MatrixRow<T>(Columns);
                m_rows.Add(row, values);
            }
            return values;
        }

        /// <summary>
        /// The values of a column by row key.
        /// </summary>
        public Dictionary<TRow, T> GetColumn(int index)
        {
            return m_rows.ToDictionary(r => r.Key, r => r.Value[index]);
        }
    }
}
