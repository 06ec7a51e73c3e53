/*
 * Edits one travel step in a fixed-size dialog: the constructor copies the step's start, end,
 * daily costs and notes into controls, and only the OK click writes them back and saves the step.
 * Cancel or Escape leaves the step untouched, and with no accept button Enter does not save.
 */
using System.Windows.Forms;
using Jalbeno.DataClasses;

namespace Jalbeno.Travel.Forms.DetailViews
{
    /// <summary>
    /// Shows a travel step's days, costs and notes; OK saves the changes, Cancel drops them.
    /// </summary>
    public class TravelStepDetailsDialog : Form
    {
        private readonly ts_DataTravelStep m_travelStep;
        private readonly DateTimePicker m_start = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker m_end = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private readonly NumericUpDown m_dailyCosts = new NumericUpDown { DecimalPlaces = 2, Maximum = 100000 };
        private readonly TextBox m_notes = new TextBox { Width = 250 };

        public TravelStepDetailsDialog(ts_DataTravelStep travelStep)
        {
            m_travelStep = travelStep;
            // The caption is the traveller's full name, or empty when the step has no travel or
            // the travel has no person.
            Text = travelStep.Travel?.Person?.Fullname;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            m_start.Value = travelStep.StartDate;
            // A step without an end date shows its start as the end, and OK then stores that day
            // as the end date.
            m_end.Value = travelStep.EndDate ?? travelStep.StartDate;
            // The costs must lie within the control's range of 0 to 100000, or this assignment
            // throws.
            m_dailyCosts.Value = travelStep.DailyCosts;
            m_notes.Text = travelStep.Notes;
            var layout = new FlowLayoutPanel { Dock = DockStyle.Fill };
            layout.Controls.AddRange(new Control[] { m_start, m_end, m_dailyCosts, m_notes });
            var ok = new Button { Text = "OK" };
            ok.Click += (s, e) =>
            {
                m_travelStep.StartDate = m_start.Value;
                m_travelStep.EndDate = m_end.Value;
                m_travelStep.DailyCosts = m_dailyCosts.Value;
                m_travelStep.Notes = m_notes.Text;
                // DialogResult is set only after Save returns, so if saving throws, the dialog
                // stays open although the step's properties are already changed.
                m_travelStep.Save();
                DialogResult = DialogResult.OK;
            };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            layout.Controls.Add(ok);
            layout.Controls.Add(cancel);
            CancelButton = cancel;
            Controls.Add(layout);
        }
    }
}
