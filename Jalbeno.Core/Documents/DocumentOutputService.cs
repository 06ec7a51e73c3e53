/*
 * Turns in-memory documents into files and works out where they go. Save converts a TsDocument
 * into a Word or Excel model and writes it to the path it is given. The SaveDocument overloads
 * build a path under OutputFolder, create the folder and hand the path to a caller's writer, which
 * does the actual writing. SaveDocumentWithPath does the same for a path it is given. Templates
 * are looked up by report type and read fully into memory.
 */
using System;
using System.Diagnostics;
using System.IO;
using Jalbeno.DataClasses;
using System.Linq;
using Jalbeno.Core.IntegratedService;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// Writes Word and PDF files through Aspose.Words, Excel files through Aspose.Cells. Finds templates among the
    /// stored ones and writes documents into the output folder, the global setting "Documents/OutputFolder" (the
    /// temporary folder without it).
    /// </summary>
    public class DocumentOutputService : IDocumentOutputService
    {
        public string Save(TsDocument document, string fileName, ts_FileTools.FileFormat format)
        {
            // Any extension in the given name is replaced by the one for the format. The changed
            // name is returned so that the caller learns the real path.
            fileName = Path.ChangeExtension(fileName, ts_FileTools.GetExtension(format));
            switch (format)
            {
                case ts_FileTools.FileFormat.Word:
                    ToWord(document).Save(fileName, Aspose.Words.SaveFormat.Docx);
                    break;
                case ts_FileTools.FileFormat.PDF:
                    ToWord(document).Save(fileName, Aspose.Words.SaveFormat.Pdf);
                    break;
                case ts_FileTools.FileFormat.Xlsx:
                    ToWorkbook(document).Save(fileName, Aspose.Cells.SaveFormat.Xlsx);
                    break;
                // Other formats throw before any file is written.
                default:
                    throw new NotSupportedException(string.Format("Documents are not written as {0}.", format));
            }
            return fileName;
        }

        /// <summary>
        /// The module's subfolder of the output folder; spreadsheets are written as .xlsx.
        /// </summary>
        public string SaveDocument(ts_FileTools.FileFormat format, string module, string name, string templateFileName, Action<string> writer, bool openDocument)
        {
            var folder = Path.Combine(OutputFolder, module);
            Directory.CreateDirectory(folder);
            // Example: module "Dispo", name "Plan" and format XLS give Dispo/Plan with the Xlsx
            // extension, inside the output folder.
            var fileName = Path.Combine(folder, name + ts_FileTools.GetExtension(format == ts_FileTools.FileFormat.XLS ? ts_FileTools.FileFormat.Xlsx : format));
            // The writer fills a copy, so the template itself stays unchanged. An earlier output
            // with the same name is overwritten.
            File.Copy(templateFileName, fileName, true);
            writer(fileName);
            if (openDocument)
                Process.Start(fileName);
            return fileName;
        }

        public string SaveDocument(ts_FileTools.FileFormat format, string fileName, Action<string> writer)
        {
            Directory.CreateDirectory(OutputFolder);
            var file = Path.Combine(OutputFolder, fileName);
            writer(file);
            return file;
        }

        /// <summary>
        /// Expression-bodied, so the setting is looked up again at every use instead of being
        /// stored.
        /// </summary>
        private static string OutputFolder => ts_DataSetting_C.GetGlobalSetting("Documents", "OutputFolder", Path.GetTempPath());

        private static Aspose.Words.Document ToWord(TsDocument document)
        {
            var word = new Aspose.Words.Document();
            var builder = new Aspose.Words.DocumentBuilder(word);
            // The orientation is set once, so the whole document shares it.
            builder.PageSetup.Orientation = document.Landscape ? Aspose.Words.Orientation.Landscape : Aspose.Words.Orientation.Portrait;
            foreach (var element in document.Elements)
            {
                if (element is TextElement text)
                {
                    builder.Writeln(text.Text ?? string.Empty);
                }
                else if (element is TableElement table)
                {
                    builder.StartTable();
                    foreach (var row in table.Rows)
                    {
                        foreach (var cell in row.Cells)
                        {
                            builder.InsertCell();
                            // Every cell, including a blank one, gets a Word cell, so each row
                            // keeps its column positions.
                            builder.Write(cell.DisplayText);
                        }
                        builder.EndRow();
                    }
                    builder.EndTable();
                }
            }
            return word;
        }

        /// <summary>
        /// Texts take a row each, tables their rows, with an empty row after each table.
        /// </summary>
        private static Aspose.Cells.Workbook ToWorkbook(TsDocument document)
        {
            var workbook = new Aspose.Cells.Workbook();
            var cells = workbook.Worksheets[0].Cells;
            int row = 0;
            foreach (var element in document.Elements)
            {
                if (element is TextElement text)
                {
                    // Each text takes column A of its own row. Example: a text, then a table of 2
                    // rows, then a text land on rows 0, 1–2 and 4.
                    cells[row++, 0].PutValue(text.Text ?? string.Empty);
                }
                else if (element is TableElement table)
                {
                    foreach (var tableRow in table.Rows)
                    {
                        for (int c = 0; c < tableRow.Cells.Count; c++)
                        {
                            var cell = tableRow.Cells[c];
                            // The raw Value is written only when the cell has no Text, has a
                            // Value, and neither the cell nor its column has a format string.
                            // Example: a value of 12.5 with no format stays numeric in Excel,
                            // while with "N2" its display text is written. The column is read only
                            // when the cell's own format is null, and the row must not have more
                            // cells than the table has columns.
                            cells[row, c].PutValue(cell.Text == null && cell.Value != null && string.IsNullOrEmpty(cell.FormatString ?? table.Cols[c].FormatString) ? cell.Value : cell.DisplayText);
                        }
                        row++;
                    }
                    row++;
                }
            }
            return workbook;
        }

        public TemplateResult GetTemplateResult(tsReportType reportType, ts_Module module)
        {
            // Returns the first stored template for the report type, or null when none matches.
            return new TemplateResult { ReturnValue = new ts_DataTemplate_C().FirstOrDefault(t => t.Report == reportType) };
        }

        public Stream GetTemplateStream(ts_DataTemplate template, bool readOnly)
        {
            // The whole file is read into memory, so the returned stream does not keep the
            // template file open. The caller disposes the stream.
            return new MemoryStream(File.ReadAllBytes(template.FileName));
        }

        public void SaveDocumentWithPath(string fileName, FileOperationHandler handler)
        {
            var directory = Path.GetDirectoryName(fileName);
            // A bare file name such as "report.pdf" has no directory part, so no folder is created
            // and the handler gets the name unchanged.
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            handler(fileName);
        }

        public string SaveDocument(TsDocument document)
        {
            // The name carries the current time down to milliseconds, so repeated calls normally
            // give distinct files. The overload called adds the extension.
            return SaveDocument(ts_FileTools.FileFormat.Xlsx, "Document_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff"), fileName => TsDocumentSpreadsheetWriter.Save(document, fileName), true, null, false);
        }

        public CompatibilityMode GetCurrentCompatibilityMode() => new CompatibilityMode();

        public string SaveDocument(ts_FileTools.FileFormat format, string name, FileOperationHandler handler, bool openDocument, object owner, bool askForFileName)
        {
            var directory = OutputFolder;
            Directory.CreateDirectory(directory);
            // Path.GetFileName strips any folder part of the name, so the file always lands
            // directly in the output folder. A null or empty name becomes "Document".
            var fileName = Path.GetFileName(string.IsNullOrEmpty(name) ? "Document" : name);
            var extension = ts_FileTools.GetExtension(format);
            // The check ignores case, so "Plan.XLSX" keeps its extension instead of gaining a
            // second one.
            if (!fileName.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
            {
                fileName += extension;
            }
            var path = Path.Combine(directory, ts_FileTools.GetSafeFileName(fileName));
            handler(path);
            return path;
        }
    }
}
