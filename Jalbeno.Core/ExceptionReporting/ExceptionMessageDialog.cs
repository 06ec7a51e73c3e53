/*
 * Shows an exception in a read-only text box and records which button closed the form. On load, it
 * lists the messages of the root exception and its inner exceptions, then the root's full text,
 * and picks the buttons from Buttons. The caller sets Buttons, RootException and MessageLevel
 * before showing the form and reads CustomDialogResult after it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalbeno.Core.ExceptionReporting
{
    public enum ExceptionMessageBoxButtons
    {
        OK,
        YesNo
    }

    public enum ExceptionMessageDialogResult
    {
        None,
        OK,
        Yes,
        No
    }

    /// <summary>
    /// Shows an exception with its inner exceptions down to MessageLevel, and asks whether to go on.
    /// </summary>
    public class ExceptionMessageDialog : Form
    {
        private readonly TextBox m_text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both };
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };

        public ExceptionMessageDialog()
        {
            ClientSize = new Size(520, 300);
            StartPosition = FormStartPosition.CenterScreen;
            // The fill text box is added before the bottom panel so that the panel docks first and
            // the text box takes the remaining space.
            Controls.Add(m_text);
            Controls.Add(m_buttons);
        }

        public ExceptionMessageBoxButtons Buttons { get; set; }

        public Exception RootException { get; set; }

        /// <summary>
        /// The deepest inner level listed; the default 1 shows the root message and one inner
        /// message.
        /// </summary>
        public int MessageLevel { get; set; } = 1;

        /// <summary>
        /// Stays None when the form is closed by any means other than one of its buttons.
        /// </summary>
        public ExceptionMessageDialogResult CustomDialogResult { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var text = string.Empty;
            var exception = RootException;
            // Walks from level 0 to MessageLevel inclusive and stops early at the end of the
            // chain; with MessageLevel 2 and a root holding one inner exception, two lines are
            // listed.
            for (int level = 0; exception != null && level <= MessageLevel; level++, exception = exception.InnerException)
            {
                text += exception.Message + Environment.NewLine;
            }
            m_text.Text = text + Environment.NewLine + RootException;
            if (Buttons == ExceptionMessageBoxButtons.YesNo)
            {
                // The panel flows right to left, so No ends up at the right edge and Continue sits
                // to its left.
                AddButton("No", ExceptionMessageDialogResult.No);
                AddButton("Continue", ExceptionMessageDialogResult.Yes);
            }
            else
            {
                AddButton("OK", ExceptionMessageDialogResult.OK);
            }
        }

        private void AddButton(string text, ExceptionMessageDialogResult result)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (sender, e) =>
            {
                // Set before Close so the result is in place by the time the form has closed.
                CustomDialogResult = result;
                Close();
            };
            m_buttons.Controls.Add(button);
        }
    }
}
