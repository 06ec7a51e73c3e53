using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A table of cols columns; rows are given at the start or added with AddRow.
    /// </summary>
    public class TableElement : DocumentElement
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

    public class TableColumn
    {
        /// <summary>
        /// Width in millimetres.
        /// </summary>
        public double ColWidth { get; set; }

        public string FormatString { get; set; }
    }

    public class TableRow
    {
        private readonly TableElement m_table;

        public TableRow(TableElement table)
        {
            m_table = table;
            Cells = table.Cols.Select((c, i) => new TableCell(table, i)).ToList();
        }

        public List<TableCell> Cells { get; }
    }

    public class TableCell
    {
        private readonly TableElement m_table;
        private readonly int m_col;

        public TableCell(TableElement table, int col)
        {
            m_table = table;
            m_col = col;
        }

        public string Text { get; set; }

        public object Value { get; set; }

        public string FormatString { get; set; }

        /// <summary>
        /// The text, else the value formatted with the cell's or the column's format string.
        /// </summary>
        public string DisplayText
        {
            get
            {
                if (Text != null || Value == null)
                {
                    return Text ?? string.Empty;
                }
                var format = FormatString ?? m_table.Cols[m_col].FormatString;
                return Value is IFormattable formattable && !string.IsNullOrEmpty(format) ? formattable.ToString(format, null) : Convert.ToString(Value);
            }
        }
    }
}
