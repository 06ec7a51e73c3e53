/*
 * A tool strip drop-down button that hosts a control as its drop-down, sized 250 by 300. Its
 * button text is set by the DropDownTreeNewControl helper, which asks the control for its display
 * text if it implements IDropDownTree.
 */
using System.Windows.Forms;

namespace Jalbeno.Framework.Forms.Controls
{
    /// <summary>
    /// A tool strip button whose drop-down shows a tree.
    /// </summary>
    public class DropDownTreeToolStripItem : ToolStripDropDownButton
    {
        private Control m_tree;

        public DropDownTreeToolStripItem()
        {
            DropDownTreeNewControl = new DropDownTreeNewControl(this);
        }

        public DropDownTreeNewControl DropDownTreeNewControl { get; }

        public bool NullValuePromptShowForEmptyValue { get; set; }

        public Control Tree
        {
            get { return m_tree; }
            set
            {
                m_tree = value;
                // Clearing first means that assigning again, or assigning null, leaves no old host
                // behind.
                DropDownItems.Clear();
                if (value != null)
                {
                    value.Size = new System.Drawing.Size(250, 300);
                    DropDownItems.Add(new ToolStripControlHost(value) { AutoSize = false, Size = value.Size });
                }
            }
        }
    }
}
