/*
 * Edits a PrintLabelsSettings object in a dialog. Configure puts in the model's default label
 * text. The Settings setter copies the object's values into the controls, but keeps the label text
 * already shown when the object's text is empty. Closing with OK writes the control values back
 * into that same object.
 */
using System.Windows.Forms;

namespace Jalbeno.Core.Forms.Printing
{
    /// <summary>
    /// Asks for the label settings of a print: label text, bar code text, labels per row and column, printer.
    /// </summary>
    public class PrintLabelsSettingsDialog : Form
    {
        private readonly TextBox m_labelText = new TextBox { Dock = DockStyle.Top, Multiline = true, Height = 60 };
        private readonly TextBox m_barCodeText = new TextBox { Dock = DockStyle.Top };
        private readonly NumericUpDown m_columns = new NumericUpDown { Dock = DockStyle.Top, Minimum = 1, Maximum = 10 };
        private readonly NumericUpDown m_rows = new NumericUpDown { Dock = DockStyle.Top, Minimum = 1, Maximum = 30 };
        private readonly ComboBox m_printer = new ComboBox { Dock = DockStyle.Top };
        private PrintLabelsSettings m_settings;

        public PrintLabelsSettingsDialog()
        {
            Text = Properties.AttachmentResources.PrintLabelsSettingsDialog_Caption;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // Docked controls are laid out from the last one added, so the label text ends up at
            // the top and the OK button at the bottom.
            Controls.AddRange(new Control[] { ok, m_printer, m_rows, m_columns, m_barCodeText, m_labelText });
            AcceptButton = ok;
            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                m_printer.Items.Add(printer);
        }

        /// <summary>
        /// Takes the model's default label text.
        /// </summary>
        public void Configure<T>(PrintLabelsModel<T> model)
        {
            m_labelText.Text = model.DefaultLabelText;
        }

        public PrintLabelsSettings Settings
        {
            get => m_settings;
            set
            {
                m_settings = value;
                if (!string.IsNullOrEmpty(value.LabelText))
                    m_labelText.Text = value.LabelText;
                m_barCodeText.Text = value.BarCodeText;
                // Setting Value outside 1 to 10 columns or 1 to 30 rows throws, so the settings
                // must hold counts within those ranges.
                m_columns.Value = value.Columns;
                m_rows.Value = value.Rows;
                m_printer.Text = value.PrinterName;
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Without OK, or if Settings was never set, no object is changed.
            if (DialogResult != DialogResult.OK || m_settings == null)
                return;

            m_settings.LabelText = m_labelText.Text;
            m_settings.BarCodeText = m_barCodeText.Text;
            m_settings.Columns = (int)m_columns.Value;
            m_settings.Rows = (int)m_rows.Value;
            m_settings.PrinterName = m_printer.Text;
        }
    }
}
