// Stand-in for Aspose.Cells (served only with a paid licence): the members the program calls. Save writes .xlsx
// through DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using S = DocumentFormat.OpenXml.Spreadsheet;

namespace Aspose.Cells
{
    public static class CellsHelper
    {
        public static int DPI { get; set; } = 96;
    }

    public enum SaveFormat
    {
        Xlsx
    }

    public class Cell
    {
        public object Value { get; private set; }

        public void PutValue(object value)
        {
            Value = value;
        }
    }

    public class Cells
    {
        internal SortedDictionary<int, SortedDictionary<int, Cell>> Rows { get; } = new SortedDictionary<int, SortedDictionary<int, Cell>>();

        public Cell this[int row, int column]
        {
            get
            {
                if (!Rows.TryGetValue(row, out var cells))
                {
                    Rows[row] = cells = new SortedDictionary<int, Cell>();
                }
                if (!cells.TryGetValue(column, out var cell))
                {
                    cells[column] = cell = new Cell();
                }
                return cell;
            }
        }
    }

    public class Worksheet
    {
        public string Name { get; set; }

        public Cells Cells { get; } = new Cells();
    }

    public class WorksheetCollection : List<Worksheet>
    {
    }

    public class Workbook
    {
        public Workbook()
        {
            Worksheets.Add(new Worksheet { Name = "Sheet1" });
        }

        public WorksheetCollection Worksheets { get; } = new WorksheetCollection();

        public void Save(string fileName, SaveFormat saveFormat)
        {
            using (var package = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = package.AddWorkbookPart();
                workbookPart.Workbook = new S.Workbook();
                var sheets = workbookPart.Workbook.AppendChild(new S.Sheets());
                uint id = 1;
                foreach (var worksheet in Worksheets)
                {
                    var part = workbookPart.AddNewPart<WorksheetPart>();
                    var data = new S.SheetData();
                    foreach (var row in worksheet.Cells.Rows)
                    {
                        var sheetRow = new S.Row { RowIndex = (uint)row.Key + 1 };
                        foreach (var cell in row.Value)
                        {
                            sheetRow.AppendChild(CreateCell(ColumnName(cell.Key) + (row.Key + 1), cell.Value.Value));
                        }
                        data.AppendChild(sheetRow);
                    }
                    part.Worksheet = new S.Worksheet(data);
                    sheets.AppendChild(new S.Sheet { Id = workbookPart.GetIdOfPart(part), SheetId = id++, Name = worksheet.Name });
                }
                workbookPart.Workbook.Save();
            }
        }

        private static S.Cell CreateCell(string reference, object value)
        {
            if (value is int || value is long || value is double || value is decimal || value is float || value is short)
            {
                return new S.Cell { CellReference = reference, DataType = S.CellValues.Number, CellValue = new S.CellValue(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)) };
            }
            return new S.Cell { CellReference = reference, DataType = S.CellValues.InlineString, InlineString = new S.InlineString(new S.Text(Convert.ToString(value) ?? string.Empty)) };
        }

        private static string ColumnName(int column)
        {
            var name = string.Empty;
            for (column++; column > 0; column = (column - 1) / 26)
            {
                name = (char)('A' + (column - 1) % 26) + name;
            }
            return name;
        }
    }
}
