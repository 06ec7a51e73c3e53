using System.Collections.Generic;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A table of cols columns; rows are given at the start or added with AddRow.
    /// </summary>
    public partial class TableElement : DocumentElement
    {
        public TableElement(TsDocument document, int cols, int rows = 0)
            : base(document)
        {
            for (int i = 0; i < cols; i++)
            {
                Cols.Add(new TableColumn());
            }
            for (int i = 0; i < rows; i++)
            {
                AddRow();
            }
        }

        public List<TableColumn> Cols { get; } = new List<TableColumn>();

        public List<TableRow> Rows { get; } = new List<TableRow>();

        public TableRow AddRow()
        {
            var row = new TableRow(this);
            Rows.Add(row);
            return row;
        }
    }
}
