using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A table of cols columns; rows are given at the start or added with AddRow. A cell is reached by row or by column.
    /// </summary>
    public partial class TableElement : DocumentElement
    {
        public TableElement(TsDocument document, int cols, int rows = 0)
            : base(document)
        {
            for (int i = 0; i < cols; i++)
            {
                Cols.Add(new ColElement());
            }
            for (int i = 0; i < rows; i++)
            {
                AddRow();
            }
        }

        public List<ColElement> Cols { get; } = new List<ColElement>();

        public List<RowElement> Rows { get; } = new List<RowElement>();

        public RowElement AddRow()
        {
            var row = new RowElement(this);
            Rows.Add(row);
            for (int i = 0; i < Cols.Count; i++)
            {
                Cols[i].Cells.Add(row.Cells[i]);
            }
            return row;
        }
    }
}
