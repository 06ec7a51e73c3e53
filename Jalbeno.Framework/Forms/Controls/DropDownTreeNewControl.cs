namespace Jalbeno.Framework.Forms.Controls
{
    /// <summary>
    /// The text part of a drop-down tree item.
    /// </summary>
    public class DropDownTreeNewControl
    {
        private readonly DropDownTreeToolStripItem m_item;

        internal DropDownTreeNewControl(DropDownTreeToolStripItem item)
        {
            m_item = item;
        }

        /// <summary>
        /// Shows what the tree's selection reads as.
        /// </summary>
        public void ShowText()
        {
            m_item.Text = (m_item.Tree as IDropDownTree)?.GetDisplayText() ?? string.Empty;
        }
    }
}
