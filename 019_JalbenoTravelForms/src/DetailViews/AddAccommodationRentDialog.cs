/*
 * Builds a fixed-size dialog for a rented stay, fills its three drop-down lists from loaded data
 * in the constructor and exposes each input through a property that reads or sets its control
 * directly. The OK button closes the dialog only once an apartment, a guest and a kind are chosen
 * and the start is not after the end; otherwise the click does nothing and the dialog stays open.
 * Callers can preset values through the properties before showing it and read them back after an
 * OK result.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Travel.Forms.DetailViews
{
    /// <summary>
    /// Asks for a rented accommodation: the apartment, the days, the guest, the kind of stay and a description.
    /// </summary>
    public class AddAccommodationRentDialog : Form
    {
        private readonly ComboBox m_stage = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
        private readonly ComboBox m_person = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
        private readonly ComboBox m_stepType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
        private readonly DateTimePicker m_start = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private readonly DateTimePicker m_end = new DateTimePicker { Format = DateTimePickerFormat.Short };
        private readonly TextBox m_description = new TextBox { Width = 250 };

        public AddAccommodationRentDialog()
        {
            Text = "Rent accommodation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // Only active locations marked as accommodations are offered as apartments.
            m_stage.Items.AddRange(new ts_DataLocation_C().Where(l => l.IsAccommodation && !l.IsInactive).Cast<object>().ToArray());
            m_person.Items.AddRange(new ts_DataPerson_C().OrderBy(p => p.KeyName).Cast<object>().ToArray());
            // Only travel step types flagged as overnight stays are offered; the first is
            // preselected, so the kind is set unless no such type exists.
            var stepTypes = ts_DataObject.Load<ts_DataTravelStepType>(null).Where(t => t.IsOvernightStay).ToArray();
            m_stepType.Items.AddRange(stepTypes.Cast<object>().ToArray());
            if (stepTypes.Length > 0)
            {
                m_stepType.SelectedIndex = 0;
            }
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            // The panel has two columns, so each label and its control fill one row, in the order
            // added.
            void Row(string caption, Control control)
            {
                layout.Controls.Add(new Label { Text = caption, AutoSize = true });
                layout.Controls.Add(control);
            }
            Row("Apartment", m_stage);
            Row("From", m_start);
            Row("To", m_end);
            Row("Guest", m_person);
            Row("Kind", m_stepType);
            Row("Description", m_description);
            // The button has no DialogResult of its own; the handler sets it only when the inputs
            // pass the check below, and AcceptButton makes Enter run the same check.
            var ok = new Button { Text = "OK", Name = "btnOk" };
            ok.Click += (s, e) =>
            {
                // Example: From 5 March and To 4 March fails even with all three lists chosen,
                // while From and To on the same day passes; times of day are ignored.
                if (Stage != null && Person != null && TravelStepType != null && m_start.Value.Date <= m_end.Value.Date)
                {
                    DialogResult = DialogResult.OK;
                }
            };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            layout.Controls.Add(ok);
            layout.Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(layout);
            ClientSize = new System.Drawing.Size(380, 230);
        }

        /// <summary>
        /// The days of the stay, from the first to the last.
        /// </summary>
        public Zeitraum Period
        {
            get { return new Zeitraum(m_start.Value.Date, m_end.Value.Date); }
            set
            {
                m_start.Value = value.Start.Date;
                m_end.Value = value.End.Date;
            }
        }

        public ts_DataLocation Stage
        {
            get { return (ts_DataLocation)m_stage.SelectedItem; }
            set { m_stage.SelectedItem = value; }
        }

        public ts_DataPerson Person
        {
            get { return (ts_DataPerson)m_person.SelectedItem; }
            set { m_person.SelectedItem = value; }
        }

        public ts_DataTravelStepType TravelStepType
        {
            get { return (ts_DataTravelStepType)m_stepType.SelectedItem; }
            // Matched by StepTypeId rather than by reference, so an object loaded elsewhere
            // selects the list's own instance; with no match, FirstOrDefault yields null and the
            // selection is cleared.
            set { m_stepType.SelectedItem = m_stepType.Items.Cast<ts_DataTravelStepType>().FirstOrDefault(t => t.StepTypeId == value?.StepTypeId); }
        }

        public string Description
        {
            get { return m_description.Text; }
            set { m_description.Text = value; }
        }
    }
}
