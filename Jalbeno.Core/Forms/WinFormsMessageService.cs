/*
 * Shows the program's message boxes through Windows Forms and turns each dialog result into a
 * MessageServiceResult or a bool. Several overloads without a caption pass the fixed caption on to
 * their captioned counterparts. The top-most variants add the desktop-only option so the box shows
 * even when the program's window is not in front.
 */
using System.Windows.Forms;

namespace Jalbeno.Core.Forms
{
    public class WinFormsMessageService : IMessageService
    {
        /// <summary>
        /// Title of every box whose caller gives no caption.
        /// </summary>
        private const string Caption = "Jalbeno";

        public void ShowInformation(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ShowWarning(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public void ShowError(string message)
        {
            ShowError(message, Caption);
        }

        public void ShowError(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public MessageServiceResult AskYesNoQuestion(string question)
        {
            return AskYesNoQuestion(question, Caption);
        }

        public MessageServiceResult AskYesNoCancelQuestion(string question, string caption)
        {
            // Yes and No map directly; any other result, such as Cancel or closing the box with
            // Escape or its close button, becomes Cancel.
            switch (MessageBox.Show(question, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    return MessageServiceResult.Yes;
                case DialogResult.No:
                    return MessageServiceResult.No;
                default:
                    return MessageServiceResult.Cancel;
            }
        }

        public MessageServiceResult AskYesNoQuestion(string question, string caption)
        {
            // Only Yes counts as Yes; whatever else the box returns is reported as No.
            return MessageBox.Show(question, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
                ? MessageServiceResult.Yes
                : MessageServiceResult.No;
        }

        public void ShowWarningTopMost(string message)
        {
            // DefaultDesktopOnly shows the box on the active desktop with no owner window, so it
            // appears even when the program is in the background.
            MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        public MessageServiceResult AskYesNoWarning(string question)
        {
            return MessageBox.Show(question, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes
                ? MessageServiceResult.Yes
                : MessageServiceResult.No;
        }

        public MessageServiceResult AskYesNoQuestionTopMost(string question, string caption)
        {
            return MessageBox.Show(question, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly) == DialogResult.Yes
                ? MessageServiceResult.Yes
                : MessageServiceResult.No;
        }

        public void ShowError(string message, System.Exception error)
        {
            // A null exception shows the message alone; otherwise the exception's Message follows
            // on a new line, e.g. "Save failed" and "Disk full" give two lines. The default
            // caption is used either way.
            ShowError(error == null ? message : message + System.Environment.NewLine + error.Message);
        }

        public void ShowInformation(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public MessageServiceResult AskYesNoCancelQuestion(string question)
        {
            switch (MessageBox.Show(question, Caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
            {
                case DialogResult.Yes:
                    return MessageServiceResult.Yes;
                case DialogResult.No:
                    return MessageServiceResult.No;
                default:
                    return MessageServiceResult.Cancel;
            }
        }

        public bool AskConfirmationQuestion(string question, string caption, string confirmation)
        {
            // The confirmation text follows the question after an empty line. Button2, Cancel, is
            // the default, so pressing Enter declines; only OK returns true.
            return MessageBox.Show(question + System.Environment.NewLine + System.Environment.NewLine + confirmation, caption,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.OK;
        }
    }
}
