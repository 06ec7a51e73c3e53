using System;
using System.IO;
using System.Linq;
using Jalbeno.Core.IntegratedService;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// Finds templates among the stored ones and writes documents into the output folder, the global setting
    /// "Documents/OutputDirectory" (the temporary folder without it).
    /// </summary>
    public class DocumentOutputService : IDocumentOutputService
    {
        public TemplateResult GetTemplateResult(tsReportType reportType, ts_Module module)
        {
            return new TemplateResult { ReturnValue = new ts_DataTemplate_C().FirstOrDefault(t => t.Report == reportType) };
        }

        public Stream GetTemplateStream(ts_DataTemplate template, bool readOnly)
        {
            return new MemoryStream(File.ReadAllBytes(template.FileName));
        }

        public void SaveDocumentWithPath(string fileName, FileOperationHandler handler)
        {
            var directory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            handler(fileName);
        }

        public string SaveDocument(TsDocument document)
        {
            return SaveDocument(ts_FileTools.FileFormat.Excel, "Document_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff"), fileName => TsDocumentSpreadsheetWriter.Save(document, fileName), true, null, false);
        }

        public CompatibilityMode GetCurrentCompatibilityMode() => new CompatibilityMode();

        public string SaveDocument(ts_FileTools.FileFormat format, string name, FileOperationHandler handler, bool openDocument, object owner, bool askForFileName)
        {
            var directory = ts_DataSetting_C.GetGlobalSetting("Documents", "OutputDirectory", Path.GetTempPath());
            Directory.CreateDirectory(directory);
            var fileName = Path.GetFileName(string.IsNullOrEmpty(name) ? "Document" : name);
            var extension = ts_FileTools.GetDefaultExtension(format);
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
