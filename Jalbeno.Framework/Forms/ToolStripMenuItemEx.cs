using System.Windows.Forms;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// A menu item that a menu sorts by its group and its place in the group; it may be meant only for cells with an
    /// activity.
    /// </summary>
    public class ToolStripMenuItemEx : ToolStripMenuItem
    {
        public ToolStripMenuItemEx()
        {
        }

        public ToolStripMenuItemEx(string text)
            : base(text)
        {
        }

        public int GroupId { get; set; }

        public int SortId { get; set; }

        public bool ShowOnlyWithActivity { get; set; }
    }
}
