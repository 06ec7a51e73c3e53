/*
 * A panel that grows and shrinks with its content and stacks one line per added information, each
 * with a button that removes and disposes only that line.
 */
using System.Drawing;
using System.Windows.Forms;
using Jalbeno.Core.Notification;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// A bar above the documents with one closable line per information.
    /// </summary>
    public class InfoBarControl : Panel
    {
        public InfoBarControl()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            BackColor = SystemColors.Info;
        }

        public void AddInfo(IInfoBarData data)
        {
            var line = new Panel { Dock = DockStyle.Top, Height = 24 };
            var label = new Label { Text = data.Text, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
            var close = new Button { Text = "x", Dock = DockStyle.Right, Width = 24, FlatStyle = FlatStyle.Flat };
            // The handler closes over this line, so each button removes only its own line;
            // disposing the line also disposes its label and button.
            close.Click += (sender, e) =>
            {
                Controls.Remove(line);
                line.Dispose();
            };
            line.Controls.Add(label);
            line.Controls.Add(close);
            Controls.Add(line);
        }
    }
}
