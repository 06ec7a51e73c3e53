/*
 * The form is empty until BuildForm runs, so callers set Title, MainInstruction, CommandButtons
 * and Buttons first and call BuildForm once before showing it. After the dialog closes,
 * CommandButtonClickedIndex and DialogResult tell which button ended it.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Jalbeno.Framework.Forms.TaskDialog
{
    /// <summary>
    /// A dialog with a main instruction and one command button per "|"-separated entry of CommandButtons; a click on a
    /// command button closes it with OK and the button's index.
    /// </summary>
    public class frmTaskDialog : Form
    {
        public string MainInstruction { get; set; }

        public string CommandButtons { get; set; }

        public eTaskDialogButtons Buttons { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Stays -1 when OK, Cancel or closing the window ended the dialog.
        /// </summary>
        public int CommandButtonClickedIndex { get; private set; } = -1;

        public void BuildForm()
        {
            Text = Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };
            panel.Controls.Add(new Label { Text = MainInstruction, AutoSize = true });
            var commands = (CommandButtons ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < commands.Length; i++)
            {
                // Copied so that each click handler keeps its own index and not the loop's last
                // value.
                var index = i;
                var button = new Button { Text = commands[i], AutoSize = true, Name = "command" + i };
                button.Click += (s, e) =>
                {
                    CommandButtonClickedIndex = index;
                    DialogResult = DialogResult.OK;
                };
                panel.Controls.Add(button);
            }
            // Only OK and Cancel become buttons; the Yes and No flags are not shown.
            foreach (var flag in new[] { eTaskDialogButtons.OK, eTaskDialogButtons.Cancel }.Where(f => Buttons.HasFlag(f)))
            {
                var button = new Button { Text = flag.ToString(), DialogResult = flag == eTaskDialogButtons.OK ? DialogResult.OK : DialogResult.Cancel };
                panel.Controls.Add(button);
                if (flag == eTaskDialogButtons.Cancel)
                {
                    CancelButton = button;
                }
            }
            Controls.Add(panel);
            // Height grows by 32 pixels per command: three commands give 400 by 176.
            ClientSize = new System.Drawing.Size(400, 80 + 32 * commands.Length);
        }
    }
}
