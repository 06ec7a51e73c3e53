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
    }
}
