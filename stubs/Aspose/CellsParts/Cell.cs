// Stand-in for Aspose.Cells.Cell (served only with a paid licence): a value, a formula and a style.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Cell
    {
        private readonly IXLCell m_cell;

        internal Cell(IXLCell cell)
        {
            m_cell = cell;
        }

        public object Value => m_cell.Value;

        public void PutValue(object value)
        {
            m_cell.Value = value;
        }

        /// <summary>
        /// The formula with its leading "=".
        /// </summary>
        public string Formula
        {
            get { return m_cell.HasFormula ? "=" + m_cell.FormulaA1 : null; }
            set { m_cell.FormulaA1 = value == null ? null : value.TrimStart('='); }
        }

        public void SetStyle(Style style)
        {
            style.ApplyTo(m_cell.Style);
        }
    }
}
