/*
 * Shows a fixed-size dialog with a name box and two date pickers limited to the possible period
 * passed in; OK or Enter closes it with OK, and Cancel or Escape closes it with Cancel, with no
 * further check.
 */
using System.Windows.Forms;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Travel.Forms.DetailViews
{
    /// <summary>
    /// Asks for the days template steps are inserted for, within the possible period, and the travel's name.
    /// </summary>
    public class AddTemplateStepsDialog : Form
    {
        private readonly DateTimePicker m_start = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker m_end = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private readonly TextBox m_name = new TextBox { Width = 200 };

        public AddTemplateStepsDialog(Zeitraum possiblePeriod)
        {
            Text = "Insert template steps";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // The pickers accept only days within the possible period; MinDate is set before
            // MaxDate, so a possible period that ends before it starts makes the MaxDate
            // assignment throw.
            m_start.MinDate = m_end.MinDate = possiblePeriod.Start.Date;
            m_start.MaxDate = m_end.MaxDate = possiblePeriod.End.Date;
            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill };
            layout.Controls.AddRange(new Control[] { m_name, m_start, m_end });
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            layout.Controls.Add(ok);
            layout.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(layout);
        }

        public Zeitraum Period
        {
            // Both ends are cut to whole days.
            get { return new Zeitraum(m_start.Value.Date, m_end.Value.Date); }
            set
            {
                // Setting a day outside the possible period throws, because DateTimePicker rejects
                // values beyond its MinDate and MaxDate.
                m_start.Value = value.Start.Date;
                m_end.Value = value.End.Date;
            }
        }

        public string TravelName
        {
            get { return m_name.Text; }
            set { m_name.Text = value; }
        }
    }
}
