using System;

namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A cell of a table: a text, a value with its format string or a formula (A1 references, without "="), spanning
    /// RowSpan rows and ColSpan columns.
    /// </summary>
    public partial class CellElement
    {
        private readonly TableElement m_table;
        private readonly int m_col;

        public CellElement(TableElement table, int col)
        {
            m_table = table;
            m_col = col;
        }

        public RowElement Row { get; internal set; }

        public ColElement Col => m_table.Cols[m_col];

        public string Text { get; set; }

        public object Value { get; set; }

        public string FormatString { get; set; }

        public string Formula { get; set; }

        public int RowSpan { get; set; } = 1;

        public bool IsTextWrapped { get; set; }

        /// <summary>
        /// The text, else the value in the cell's (else the column's) format.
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
