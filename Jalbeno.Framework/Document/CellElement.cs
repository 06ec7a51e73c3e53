namespace Jalbeno.Framework.Document
{
    /// <summary>
    /// A cell of a table: a text, a value with its format string or a formula (A1 references, without "=").
    /// </summary>
    public class CellElement
    {
        internal CellElement(RowElement row, ColElement col)
        {
            Row = row;
            Col = col;
        }

        public RowElement Row { get; }
        public ColElement Col { get; }
        public string Text { get; set; }
        public object Value { get; set; }
        public string FormatString { get; set; }
        public string Formula { get; set; }
        public int RowSpan { get; set; } = 1;
        public int ColSpan { get; set; } = 1;
        public bool IsTextWrapped { get; set; }
        public TsFormat Format { get; set; } = new TsFormat();

        public void SetNumericValue(double value, string formatString)
        {
            Value = value;
            FormatString = formatString;
        }
    }
}
