using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Framework.Document
{
    public partial class TableCell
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
        /// Texts written one after the other into the cell, after its own text.
        /// </summary>
        public List<TextElement> ChildElements { get; } = new List<TextElement>();

        /// <summary>
        /// The text, else the value formatted with the cell's or the column's format string.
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
