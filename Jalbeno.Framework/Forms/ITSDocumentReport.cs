using System.Windows.Forms;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// A report that builds a document; its settings control is shown beside the preview.
    /// </summary>
    public interface ITSDocumentReport
    {
        Control SettingsControl { get; }
    }
}
