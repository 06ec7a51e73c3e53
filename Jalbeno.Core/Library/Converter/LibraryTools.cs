using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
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
        /// Writes the scores of the work version as a spreadsheet: a title row (the template's name with the fields
        /// of the work version filled, else the work version), then one row per score: part, planned count, active
        /// copies, code, note.
        /// </summary>
        public static void ExportWorkVersionNotes(WorkVersionNotesData data, ts_DataTemplate template, string fileName)
        {
            var title = template?.Name == null
                ? data.WorkVersion?.Name
                : new ObjectConverter<ts_DataWorkVersion>(new[] { data.WorkVersion }).EvaluateWith(template.Name);
            var rows = new List<object[]> { new object[] { title } };
            rows.AddRange(data.Notes.Select(n => new object[] { n.ResourceType?.Name, n.Count, n.NoteResourceObjects.Count(o => !o.IsInactive), n.Code, n.Note }));

            using (var document = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook))
            {
                var workbook = document.AddWorkbookPart();
                workbook.Workbook = new Workbook();
                var sheet = workbook.AddNewPart<WorksheetPart>();
                var sheetData = new SheetData();
                sheet.Worksheet = new Worksheet(sheetData);
                foreach (var values in rows)
                {
                    sheetData.Append(new Row(values.Select(v => v is int number
                        ? new Cell { DataType = CellValues.Number, CellValue = new CellValue(number) }
                        : new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(v?.ToString() ?? string.Empty)) })));
                }
                workbook.Workbook.AppendChild(new Sheets(new Sheet { Id = workbook.GetIdOfPart(sheet), SheetId = 1, Name = "Scores" }));
                workbook.Workbook.Save();
            }
        }
    }
}
