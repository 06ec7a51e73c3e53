using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Jalbeno.Framework.Forms.Controls
{
    /// <summary>
    /// A look-up editor in a tool strip.
    /// </summary>
    public class LookUpEditToolStripItem : ToolStripControlHost
    {
        public LookUpEditToolStripItem()
            : base(new LookUpEdit { Width = 180 })
        {
        }

        public LookUpEdit LookUpEditControl => (LookUpEdit)Control;
    }
}
