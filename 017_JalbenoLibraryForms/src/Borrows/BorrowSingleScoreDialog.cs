/*
 * Collects what borrowing one score copy needs and exposes it as properties. The dialog saves no
 * borrow and sends no mail, so after OK the caller reads BorrowPerson, BorrowStartDate, Note and
 * SendAttachmentsByMail and acts on them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Library.Forms.Borrows
{
    /// <summary>
    /// Asks who borrows a score copy, from when, with a note, and whether its attachments go to the borrower by mail.
    /// </summary>
    public class BorrowSingleScoreDialog : Form
    {
        private readonly ComboBox m_person = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DateTimePicker m_startDate = new DateTimePicker { Dock = DockStyle.Top };
        private readonly TextBox m_note = new TextBox { Dock = DockStyle.Top };
        private readonly CheckBox m_sendAttachments = new CheckBox { Dock = DockStyle.Top, Text = "Send the attachments by mail" };

        public BorrowSingleScoreDialog()
        {
            Text = "Borrow";
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Docking lays out the last control in the collection first, so this array runs
            // bottom-up: on screen the person list is at the top and OK is at the bottom.
            Controls.AddRange(new Control[] { ok, m_sendAttachments, m_note, m_startDate, m_person });
            AcceptButton = ok;
            // AddRange takes object[], hence the Cast; the persons are loaded once, here, not each
            // time the dialog is shown.
            m_person.Items.AddRange(ts_DataObject.Load<ts_DataPerson>(null).Cast<object>().ToArray());
        }

        public ts_DataNoteResourceObject NoteResourceObject { get; set; }

        public ts_DataPerson BorrowPerson
        {
            get => m_person.SelectedItem as ts_DataPerson;
            set => m_person.SelectedItem = value;
        }

        public DateTime BorrowStartDate
        {
            // Drops the time of day, so a picker showing 14:30 yields midnight of that day.
            get => m_startDate.Value.Date;
            set => m_startDate.Value = value;
        }

        public string Note
        {
            get => m_note.Text;
            set => m_note.Text = value;
        }

        public bool SendAttachmentsByMail
        {
            get => m_sendAttachments.Checked;
            set => m_sendAttachments.Checked = value;
        }
    }
}
