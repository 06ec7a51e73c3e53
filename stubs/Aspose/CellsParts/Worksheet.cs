// Stand-in for Aspose.Cells.Worksheet (served only with a paid licence): one sheet of the workbook.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Worksheet
    {
        internal Worksheet(IXLWorksheet sheet)
        {
            Cells = new Cells(sheet);
        }

        public Cells Cells { get; }
    }
}
