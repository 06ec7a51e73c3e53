using Jalbeno.Core.Commands;

namespace Jalbeno.Core.Forms.Views
{
    /// <summary>
    /// A view that shows the document of the report type ReportType (assembly-qualified) in the document preview.
    /// </summary>
    public class TsDocumentPreviewViewConfiguration : ViewConfiguration
    {
        public TsDocumentPreviewViewConfiguration()
        {
            ImplementingType = typeof(TsDocumentPreviewView).AssemblyQualifiedName;
        }

        public string ReportType { get; set; }
    }
}
