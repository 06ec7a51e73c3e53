// Stand-in for Aspose.Cells.Cells (served only with a paid licence): the cells of a sheet by zero-based row and column.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Cells
    {
        private readonly IXLWorksheet m_sheet;

        internal Cells(IXLWorksheet sheet)
        {
            m_sheet = sheet;
        }

        public Cell this[int row, int column] => new Cell(m_sheet.Cell(row + 1, column + 1));

        public void Merge(int firstRow, int firstColumn, int totalRows, int totalColumns)
        {
            m_sheet.Range(firstRow + 1, firstColumn + 1, firstRow + totalRows, firstColumn + totalColumns).Merge();
        }

        public void SetColumnWidth(int column, double width)
        {
            m_sheet.Column(column + 1).Width = width;
        }
    }
}
