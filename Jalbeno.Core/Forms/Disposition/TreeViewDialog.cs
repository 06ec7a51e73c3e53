using System.Drawing;
using System.Windows.Forms;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.Forms.Disposition
{
    /// <summary>
    /// Shows a tree control with a caption and a description above it and OK and Cancel below.
    /// </summary>
    public class TreeViewDialog : Form
    {
        private readonly Label m_caption = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font(DefaultFont, FontStyle.Bold) };
        private readonly Label m_description = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 0 };

        public TreeViewDialog(Control tree)
        {
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 480);
            tree.Dock = DockStyle.Fill;
            var ok = new Button { Text = Resources.Dialog_OK, DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = Resources.Dialog_Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(tree);
            Controls.Add(m_description);
            Controls.Add(m_caption);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string Caption
        {
            get => m_caption.Text;
            set => m_caption.Text = value;
        }

        public string Description
        {
            get => m_description.Text;
            set
            {
                m_description.Text = value;
                m_description.Height = string.IsNullOrEmpty(value) ? 0 : 40;
            }
        }
    }
}
