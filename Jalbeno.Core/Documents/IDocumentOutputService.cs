using System;
using System.IO;
using Jalbeno.Core.IntegratedService;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// Writes documents; templates for documents and where documents are saved.
    /// </summary>
    public interface IDocumentOutputService
    {
        /// <summary>
        /// Writes the document in the format; returns the file written (its extension set by the format).
        /// </summary>
        string Save(TsDocument document, string fileName, ts_FileTools.FileFormat format);

        /// <summary>
        /// Lets the writer fill a copy of the template file in the module's output folder, named after the name;
        /// returns the file.
        /// </summary>
        string SaveDocument(ts_FileTools.FileFormat format, string module, string name, string templateFileName, Action<string> writer, bool openDocument);

        /// <summary>
        /// Lets the writer fill the file of that name in the output folder; returns the file.
        /// </summary>
        string SaveDocument(ts_FileTools.FileFormat format, string fileName, Action<string> writer);
        TemplateResult GetTemplateResult(tsReportType reportType, ts_Module module);

        Stream GetTemplateStream(ts_DataTemplate template, bool readOnly);

        /// <summary>
        /// Saves the document at the given path.
        /// </summary>
        void SaveDocumentWithPath(string fileName, FileOperationHandler handler);

        /// <summary>
        /// Saves the document under the name in the output folder; returns the file written.
        /// </summary>
        string SaveDocument(ts_FileTools.FileFormat format, string name, FileOperationHandler handler, bool openDocument, object owner, bool askForFileName);

        /// <summary>
        /// Saves the document as a spreadsheet in the output folder; returns the file written.
        /// </summary>
        string SaveDocument(TsDocument document);

        CompatibilityMode GetCurrentCompatibilityMode();
    }
}
