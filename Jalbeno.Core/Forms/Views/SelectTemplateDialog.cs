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
            m_templates.Items.AddRange(templates.Cast<object>().ToArray());
            m_templates.SelectedIndex = 0;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(m_templates);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public static TemplateSelectResult ShowTemplateSelector(tsReportType reportType, ts_FileTools.FileFormat fileFormat)
        {
            var templates = new ts_DataTemplate_C(reportType).ToArray();
            if (templates.Length <= 1)
                return new TemplateSelectResult { Template = templates.FirstOrDefault() };

            using (var dialog = new SelectTemplateDialog(templates))
            {
                return new TemplateSelectResult { Template = dialog.ShowDialog() == DialogResult.OK ? (ts_DataTemplate)dialog.m_templates.SelectedItem : null };
            }
        }
    }
}
