using System;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// Writes documents to files.
    /// </summary>
    public interface IDocumentOutputService
    {
        /// <summary>
        /// Writes the document in the format to the file, with the format's extension; returns the file's path.
        /// </summary>
        string Save(TsDocument document, string fileName, ts_FileTools.FileFormat format);

        /// <summary>
        /// Lets the writer fill a new file in the module's output folder, named after the name; returns the file.
        /// </summary>
        string SaveDocument(ts_FileTools.FileFormat format, string module, string name, string templateFileName, Action<string> writer, bool openDocument);

        /// <summary>
        /// Lets the writer fill the file of that name in the output folder; returns the file.
        /// </summary>
        string SaveDocument(ts_FileTools.FileFormat format, string fileName, Action<string> writer);
    }
}
