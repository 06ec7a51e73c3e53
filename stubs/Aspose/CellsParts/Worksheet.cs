// Stand-in for Aspose.Cells.Worksheet (served only with a paid licence): one sheet of the workbook.
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Worksheet
    {
        private readonly IXLWorksheet m_sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            m_sheet = sheet;
            Cells = new Cells(sheet);
        }

        public string Name
        {
            get { return m_sheet.Name; }
            set { m_sheet.Name = value; }
        }

        public Cells Cells { get; }
    }
}
