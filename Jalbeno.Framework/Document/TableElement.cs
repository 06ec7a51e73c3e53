using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A table of colCount columns and rowCount rows; a cell is reached by row or by column.
    /// </summary>
    public class TableElement : IDocumentElement
    {
        public TableElement(TsDocument document, int colCount, int rowCount)
        {
            Document = document;
            Cols = Enumerable.Range(0, colCount).Select(i => new ColElement(i)).ToList();
            Rows = Enumerable.Range(0, rowCount).Select(i => new RowElement(i)).ToList();
            foreach (var row in Rows)
            {
                foreach (var col in Cols)
                {
                    var cell = new CellElement(row, col);
                    row.Cells.Add(cell);
                    col.Cells.Add(cell);
                }
            }
        }

        public TsDocument Document { get; }

        public List<RowElement> Rows { get; }

        public List<ColElement> Cols { get; }
    }
}
