/*
 * Shows a modal, fixed-size dialog with a prompt, a text box and an OK button, and returns the
 * text entered.
 */
using System.Windows.Forms;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// Asks for one line of text.
    /// </summary>
    public static class InputBox
    {
        public static string ShowInputBox(string defaultText, string prompt, string title, out bool cancelPressed)
        {
            using (var form = new Form { Text = title, Size = new System.Drawing.Size(400, 150), FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                var label = new Label { Text = prompt, Dock = DockStyle.Top };
                var text = new TextBox { Text = defaultText, Dock = DockStyle.Top };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                // Docking goes from the last control added to the first, so the label sits on top
                // with the text box under it.
                form.Controls.AddRange(new Control[] { ok, text, label });
                form.AcceptButton = ok;
                // Any close other than OK, such as the title bar's close button, counts as cancel
                // and returns defaultText; Enter presses OK through AcceptButton.
                cancelPressed = form.ShowDialog() != DialogResult.OK;
                return cancelPressed ? defaultText : text.Text;
            }
        }
    }
}
