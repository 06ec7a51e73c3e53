/*
 * A fixed-size dialog with one check box and OK and Cancel buttons edits a single print setting.
 * The caller must assign PrintSettings before showing it: the setter loads the check box from that
 * object, and OK writes the box's state back into the same object, while Cancel leaves it
 * unchanged.
 */
using System.Windows.Forms;
using Jalbeno.Collective.Forms.Properties;
using CoreResources = Jalbeno.Core.Properties.Resources;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// Edits the print settings of the department time plan; OK takes the changes into them.
    /// </summary>
    public class EnsembleCastPrintSettingsDialog : Form
    {
        private readonly CheckBox m_chkPrintCanceledActivities = new CheckBox { Text = Resources.EnsembleCastPrintSettingsDialog_PrintCanceledActivities, AutoSize = true };
        private EnsembleCastPrintSettings m_printSettings;

        public EnsembleCastPrintSettingsDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(320, 80);
            var btnOK = new Button { Text = CoreResources.Dialog_OK, DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = CoreResources.Dialog_Cancel, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            // With RightToLeft flow the first control added sits rightmost, so Cancel ends up on
            // the right with OK to its left.
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            m_chkPrintCanceledActivities.Location = new System.Drawing.Point(12, 12);
            Controls.Add(m_chkPrintCanceledActivities);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            // Enter also raises this through AcceptButton, while Escape goes to CancelButton and
            // writes nothing back.
            btnOK.Click += (s, e) => m_printSettings.PrintCanceledActivities = m_chkPrintCanceledActivities.Checked;
        }

        public string DispoCaption
        {
            get => Text;
            // The getter returns the whole formatted caption, not the value that was set.
            set => Text = string.Format(Resources.EnsembleCastPrintSettingsDialog_Caption, value);
        }

        public EnsembleCastPrintSettings PrintSettings
        {
            get => m_printSettings;
            set
            {
                m_printSettings = value;
                m_chkPrintCanceledActivities.Checked = value.PrintCanceledActivities;
            }
        }
    }
}
