// Stand-in for Aspose.Cells.Workbook (served only with a paid licence): a workbook held as a ClosedXML workbook and
// saved as a real .xlsx file.
using System.IO;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public class Workbook
    {
        private readonly XLWorkbook m_workbook = new XLWorkbook();

        public Workbook()
        {
            Worksheets = new WorksheetCollection { new Worksheet(m_workbook.AddWorksheet("Sheet1")) };
        }

        public WorksheetCollection Worksheets { get; }

        public void Save(string fileName)
        {
            m_workbook.SaveAs(fileName);
        }

        public void Save(string fileName, SaveFormat saveFormat)
        {
            m_workbook.SaveAs(fileName);
        }

        public void Save(Stream stream, SaveFormat format)
        {
            m_workbook.SaveAs(stream);
        }
    }
}
