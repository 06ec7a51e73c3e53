using DevExpress.XtraEditors;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// A look-up editor whose editor buttons (new, settings, delete) act on the chosen entry.
    /// </summary>
    public class LookUpEditWithToolStrip : LookUpEdit
    {
    }
}
