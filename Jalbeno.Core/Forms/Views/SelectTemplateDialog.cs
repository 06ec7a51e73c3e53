/*
 * Loads the templates stored for a report type and returns one. No templates gives a message, a
 * single template is returned without a dialog, and with several a modal list lets the user pick.
 */
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.Views
{
    /// <summary>
    /// Lets the user choose one of the templates stored for a report; a single one is taken without asking.
    /// </summary>
    public class SelectTemplateDialog : Form
    {
        private readonly ListBox m_templates = new ListBox { Dock = DockStyle.Fill };

        private SelectTemplateDialog(ts_DataTemplate[] templates)
        {
            Text = Properties.AttachmentResources.SelectTemplateDialog_Caption;
            m_templates.Items.AddRange(templates);
            // Index 0 exists because ShowTemplateSelector creates the dialog only for two or more
            // templates, so OK always returns a selected template.
            m_templates.SelectedIndex = 0;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_templates);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public static TemplateSelectResult ShowTemplateSelector(tsReportType reportType, ts_FileTools.FileFormat fileFormat)
        {
            var templates = new ts_DataTemplate_C(reportType).ToArray();
            if (templates.Length == 0)
            {
                return new TemplateSelectResult { Message = new TemplateSelectMessage { Description = "No template is stored for " + reportType + "." } };
            }
            if (templates.Length == 1)
            {
                return new TemplateSelectResult { Template = templates[0] };
            }
            using (var dialog = new SelectTemplateDialog(templates))
            {
                // Closing the window any way other than OK, for example with its close box, counts
                // as cancelled by the user.
                return dialog.ShowDialog() == DialogResult.OK
                    ? new TemplateSelectResult { Template = (ts_DataTemplate)dialog.m_templates.SelectedItem }
                    : new TemplateSelectResult { CanceledByUser = true };
            }
        }
    }
}
