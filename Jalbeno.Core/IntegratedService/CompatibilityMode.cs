using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.IntegratedService
{
    /// <summary>
    /// The office format documents are written in.
    /// </summary>
    public class CompatibilityMode
    {
        public string GetDefaultDocumentExtension(ts_FileTools.FileFormat format) => ts_FileTools.GetExtension(format);
    }
}
