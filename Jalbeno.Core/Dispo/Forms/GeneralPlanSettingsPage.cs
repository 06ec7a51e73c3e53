/*
 * Shows a plan's name and note in two text boxes and writes them back. Setting Plan fills the
 * boxes from the plan, and EndPageEdit copies the edited text into that same plan object.
 */
using System.Drawing;
using System.Windows.Forms;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Dispo.Forms
{
    /// <summary>
    /// The name and note of a plan; a plan needs a name.
    /// </summary>
    public class GeneralPlanSettingsPage : UserControl, IPlanSettingsPage
    {
        private readonly TextBox txtName = new TextBox { Name = "txtName", Location = new Point(100, 12), Width = 250 };
        private readonly TextBox txtNote = new TextBox { Name = "txtNote", Location = new Point(100, 42), Width = 250, Height = 60, Multiline = true };
        private ts_DataPlanLayout m_plan;

        public GeneralPlanSettingsPage()
        {
            Controls.AddRange(new Control[]
            {
                new Label { Text = "Name", Location = new Point(12, 15), AutoSize = true }, txtName,
                new Label { Text = "Note", Location = new Point(12, 45), AutoSize = true }, txtNote
            });
        }

        public ts_DataPlanLayout Plan
        {
            get { return m_plan; }
            set
            {
                // A null plan clears both boxes. The reference is kept so that EndPageEdit writes
                // to it later.
                m_plan = value;
                txtName.Text = value?.Name;
                txtNote.Text = value?.Note;
            }
        }

        public string Caption => "General";

        public int Sort => 100;

        public virtual string NameIdentifier => "GeneralPlanSettingsPage";

        public bool EndPageEdit()
        {
            // Without a plan there is nothing to write, so the dialog may close.
            if (m_plan == null)
                return true;
            // A blank or whitespace-only name keeps the dialog open and leaves the plan unchanged.
            // For example, "  " fails, while " A " is saved as "A".
            if (txtName.Text.Trim().Length == 0)
                return false;
            m_plan.Name = txtName.Text.Trim();
            // Unlike the name, the note is stored untrimmed.
            m_plan.Note = txtNote.Text;
            return true;
        }
    }
}
