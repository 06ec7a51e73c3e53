using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Jalbeno.Core.FieldConverter;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Library.Works;

namespace Jalbeno.Library.Converter
{
    public static class LibraryTools
    {
        /// <summary>
        /// Fills the scores of the work version into the first sheet of the workbook file (a copy of the template),
        /// below its rows: a title row (the template's name with the fields of the work version filled, else the work
        /// version), then one row per score: part, planned count, active copies, code, note.
        /// </summary>
        public static void ExportWorkVersionNotes(WorkVersionNotesData data, ts_DataTemplate template, string fileName)
        {
            var title = template?.Name == null
                ? data.WorkVersion?.Name
                : new ObjectConverter<ts_DataWorkVersion>(new[] { data.WorkVersion }).EvaluateWith(template.Name);
            var rows = new List<object[]> { new object[] { title } };
            rows.AddRange(data.Notes.Select(n => new object[] { n.ResourceType?.Name, n.Count, n.NoteResourceObjects.Count(o => !o.IsInactive), n.Code, n.Note }));

            using (var document = SpreadsheetDocument.Open(fileName, true))
            {
                var workbook = document.WorkbookPart;
                var sheet = (WorksheetPart)workbook.GetPartById(workbook.Workbook.Descendants<Sheet>().First().Id);
                var sheetData = sheet.Worksheet.GetFirstChild<SheetData>();
                var rowIndex = sheetData.Elements<Row>().LastOrDefault()?.RowIndex?.Value ?? 0;
                foreach (var values in rows)
                {
                    rowIndex++;
                    sheetData.Append(new Row(values.Select((v, column) => v is int number
                        ? new Cell { CellReference = (char)('A' + column) + rowIndex.ToString(), DataType = CellValues.Number, CellValue = new CellValue(number) }
                        : new Cell { CellReference = (char)('A' + column) + rowIndex.ToString(), DataType = CellValues.InlineString, InlineString = new InlineString(new Text(v?.ToString() ?? string.Empty)) })) { RowIndex = rowIndex });
                }
                sheet.Worksheet.Save();
            }
        }
    }
}
