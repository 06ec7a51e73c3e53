/*
 * Setting NoteResource fills the controls and titles the form with the resource type's name. An OK
 * close copies count, code and note back into that same object, so the caller keeps its reference.
 */
using System.Windows.Forms;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Library.Forms.Notes
{
    /// <summary>
    /// Edits a score: its planned count, code and note; OK keeps the changes for the caller to save.
    /// </summary>
    public class NoteResourceDetailsDialog : Form
    {
        /// <summary>
        /// Setting a Value outside 0 to 10000 throws, so the NoteResource setter fails for counts
        /// outside that range.
        /// </summary>
        private readonly NumericUpDown m_count = new NumericUpDown { Dock = DockStyle.Top, Maximum = 10000 };
        private readonly TextBox m_code = new TextBox { Dock = DockStyle.Top };
        private readonly TextBox m_note = new TextBox { Dock = DockStyle.Top };
        private ts_DataNoteResource m_noteResource;

        public NoteResourceDetailsDialog()
        {
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { ok, m_note, m_code, m_count });
            AcceptButton = ok;
        }

        public ts_DataNoteResource NoteResource
        {
            get => m_noteResource;
            set
            {
                m_noteResource = value;
                // With no resource type the title is null and shows as empty; a null value throws
                // here.
                Text = value.ResourceType?.Name;
                m_count.Value = value.Count;
                m_code.Text = value.Code;
                m_note.Text = value.Note;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult != DialogResult.OK)
                return;

            m_noteResource.Count = (int)m_count.Value;
            m_noteResource.Code = m_code.Text;
            m_noteResource.Note = m_note.Text;
        }
    }
}
