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

        public List<RowElement> Rows { get; } = new List<RowElement>();

        /// <summary>
        /// The format of the table's cells where a row or cell has none of its own.
        /// </summary>
        public TsFormat Format { get; set; } = new TsFormat();

        public RowElement AddRow()
        {
            var row = new RowElement(this);
            Rows.Add(row);
            return row;
        }

        public RowElement AddNewRow() => AddRow();

        public RowElement[] AddNewRows(int count)
        {
            var rows = new RowElement[count];
            for (var i = 0; i < count; i++)
            {
                rows[i] = AddRow();
            }
            return rows;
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

    public class RowElement
    {
        private readonly TableElement m_table;

        public RowElement(TableElement table)
        {
            m_table = table;
            Cells = table.Cols.Select((c, i) => new TableCell(table, i)).ToList();
        }

        public List<TableCell> Cells { get; }

        public TsDocument Doc => m_table.Document;

        public TsFormat Format { get; set; }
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

        public int ColSpan { get; set; } = 1;

        /// <summary>
        /// Texts written one after the other into the cell, after its own text.
        /// </summary>
        public List<TextElement> ChildElements { get; } = new List<TextElement>();

        /// <summary>
        /// The text, else the value formatted with the cell's or the column's format string; the child texts follow.
        /// </summary>
        public string DisplayText
        {
            get
            {
                if (ChildElements.Count > 0)
                {
                    return Text + string.Concat(ChildElements.Select(e => e.Text));
                }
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
