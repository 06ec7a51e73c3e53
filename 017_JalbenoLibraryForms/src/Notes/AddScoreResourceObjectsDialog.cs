/*
 * Edits a ScoreResourceObjectCreationParameters in place. The Model setter copies its values into
 * the controls, and only an OK close copies the controls back into that same object, so the caller
 * keeps its reference and reads the result from it. ShowAutomatically sits outside the model, and
 * the caller reads and writes it separately.
 */
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.Library.Forms.Notes
{
    /// <summary>
    /// Asks how copies of a score are made: count, condition, signature and code formats with their start values,
    /// and whether the dialog opens by itself when the planned count grows.
    /// </summary>
    public class AddScoreResourceObjectsDialog : Form
    {
        /// <summary>
        /// NumericUpDown keeps its default minimum of 0, and setting a Value outside its range
        /// throws. The Model setter therefore fails for a count above 1000 or a start value above
        /// 100000.
        /// </summary>
        private readonly NumericUpDown m_count = new NumericUpDown { Dock = DockStyle.Top, Maximum = 1000 };
        private readonly ComboBox m_condition = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox m_signatureFormat = new TextBox { Dock = DockStyle.Top };
        private readonly NumericUpDown m_signatureStart = new NumericUpDown { Dock = DockStyle.Top, Maximum = 100000 };
        private readonly TextBox m_codeFormat = new TextBox { Dock = DockStyle.Top };
        private readonly NumericUpDown m_codeStart = new NumericUpDown { Dock = DockStyle.Top, Maximum = 100000 };
        private readonly CheckBox m_showAutomatically = new CheckBox { Dock = DockStyle.Top, Text = "Open when the planned count grows" };
        private ScoreResourceObjectCreationParameters m_model;

        public AddScoreResourceObjectsDialog()
        {
            Text = "Add copies";
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { ok, m_showAutomatically, m_codeStart, m_codeFormat, m_signatureStart, m_signatureFormat, m_condition, m_count });
            AcceptButton = ok;
            // The empty entry stands for no condition; the conditions themselves are loaded once,
            // at construction.
            m_condition.Items.Add(string.Empty);
            m_condition.Items.AddRange(new ts_DataResourceObjectCondition_C(ts_evt.aktConnection).Cast<object>().ToArray());
        }

        public ScoreResourceObjectCreationParameters Model
        {
            get => m_model;
            set
            {
                m_model = value;
                m_count.Value = value.Count;
                m_signatureFormat.Text = value.SignatureFormat;
                m_signatureStart.Value = value.SignatureStart;
                m_codeFormat.Text = value.CodeFormat;
                m_codeStart.Value = value.CodeStart;
                // Picks the condition whose id matches; a null id, or one not in the list, falls
                // back to the empty entry.
                m_condition.SelectedItem = m_condition.Items.OfType<ts_DataResourceObjectCondition>().FirstOrDefault(c => c.ResourceObjectConditionId == value.ConditionId) ?? (object)string.Empty;
            }
        }

        public bool ShowAutomatically
        {
            get => m_showAutomatically.Checked;
            set => m_showAutomatically.Checked = value;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult != DialogResult.OK)
                return;

            // Model must be set before an OK close, or this throws; the decimal values are cast to
            // int.
            m_model.Count = (int)m_count.Value;
            m_model.SignatureFormat = m_signatureFormat.Text;
            m_model.SignatureStart = (int)m_signatureStart.Value;
            m_model.CodeFormat = m_codeFormat.Text;
            m_model.CodeStart = (int)m_codeStart.Value;
            // The empty entry is a string, so the cast yields null and ConditionId is cleared.
            m_model.ConditionId = (m_condition.SelectedItem as ts_DataResourceObjectCondition)?.ResourceObjectConditionId;
        }
    }
}
