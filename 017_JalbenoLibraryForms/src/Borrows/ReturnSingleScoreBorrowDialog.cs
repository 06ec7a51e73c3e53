/*
 * Writes back only in OnFormClosing. The caller sets ResourceObjectBorrow before showing the
 * dialog and finds that object changed in place after OK; saving it is left to the caller.
 */
using System.Windows.Forms;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Library.Forms.Borrows
{
    /// <summary>
    /// Asks when a borrowed score copy came back; OK writes the date into the borrow.
    /// </summary>
    public class ReturnSingleScoreBorrowDialog : Form
    {
        private readonly DateTimePicker m_endDate = new DateTimePicker { Dock = DockStyle.Top };
        private readonly TextBox m_note = new TextBox { Dock = DockStyle.Top };

        public ReturnSingleScoreBorrowDialog()
        {
            Text = "Return";
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { ok, m_note, m_endDate });
            AcceptButton = ok;
        }

        public ts_DataResourceObjectBorrow ResourceObjectBorrow { get; set; }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Closing by any other route, or with no borrow set, changes nothing.
            if (DialogResult != DialogResult.OK || ResourceObjectBorrow == null)
                return;

            ResourceObjectBorrow.EndDate = m_endDate.Value.Date;
            // An empty box keeps the borrow's existing note rather than clearing it; the end date
            // has already lost its time of day.
            if (!string.IsNullOrEmpty(m_note.Text))
                ResourceObjectBorrow.Note = m_note.Text;
        }
    }
}
