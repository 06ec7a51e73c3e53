using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Documents
{
    /// <summary>
    /// Where documents are saved.
    /// </summary>
    public interface IDocumentOutputService
    {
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
