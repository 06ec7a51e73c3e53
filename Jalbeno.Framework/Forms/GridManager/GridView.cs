using System.Windows.Forms;

namespace Jalbeno.Framework.Forms.GridManager
{
    /// <summary>
    /// A grid whose layout is held back between BeginUpdate and EndUpdate.
    /// </summary>
    public class GridView : DataGridView
    {
        public GridView()
        {
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            ShowCellToolTips = true;
        }

        public void BeginUpdate()
        {
            SuspendLayout();
        }

        public void EndUpdate()
        {
            ResumeLayout();
            Invalidate();
        }
    }
}
