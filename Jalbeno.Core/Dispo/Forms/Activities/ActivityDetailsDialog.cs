/*
 * Edits one activity in place: the constructor builds a two-column form, fills the type,
 * production and location lists from the database connection and preselects the activity's current
 * values. The OK button's click goes to OnOk, which checks the times, writes every field back,
 * saves and sets DialogResult, which closes the modal dialog; Cancel closes with the activity
 * unchanged.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.Dispo.Forms.Activities
{
    /// <summary>
    /// Type, production, location and times of an activity; OK saves it.
    /// </summary>
    public class ActivityDetailsDialog : Form
    {
        private readonly ts_DataActivity m_activity;

        /// <summary>
        /// DropDownList lets the user pick only listed items, so each SelectedItem read in OnOk is
        /// an item of the list or null.
        /// </summary>
        public readonly ComboBox cbType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public readonly ComboBox cbProduction = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public readonly ComboBox cbLocation = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        public readonly DateTimePicker dtpStart = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd.MM.yyyy HH:mm" };
        public readonly DateTimePicker dtpEnd = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd.MM.yyyy HH:mm" };
        /// <summary>
        /// OK carries no DialogResult of its own, so pressing it or Enter does not close the form;
        /// OnOk sets the result only after its check passes.
        /// </summary>
        public readonly Button btnOK = new Button { Text = Resources.Dialog_OK };
        public readonly Button btnCancel = new Button { Text = Resources.Dialog_Cancel, DialogResult = DialogResult.Cancel };

        public ActivityDetailsDialog(ts_DataActivity activity)
        {
            m_activity = activity;
            Text = Resources.ActivityDetailsDialog_Caption + " " + activity;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(380, 220);
            var table = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2 };
            AddRow(table, Resources.ActivityDetailsDialog_Type, cbType);
            AddRow(table, Resources.ActivityDetailsDialog_Production, cbProduction);
            AddRow(table, Resources.ActivityDetailsDialog_Location, cbLocation);
            AddRow(table, Resources.ActivityDetailsDialog_Start, dtpStart);
            AddRow(table, Resources.ActivityDetailsDialog_End, dtpEnd);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            // RightToLeft puts the first-added Cancel at the far right with OK to its left.
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOK);
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            var types = new ts_DataActivityType_C(ts_evt.aktConnection);
            cbType.Items.AddRange(types.ToArray<object>());
            // Matches only if a loaded type equals the activity's own type object; with no match
            // nothing is selected and OnOk writes a null type id.
            cbType.SelectedItem = activity.ActivityType;
            cbProduction.Items.AddRange(DataClasses.ts_DataObject.Load<ts_DataProduction>(ts_evt.aktConnection).ToArray<object>());
            // Production and location are matched by id instead, so freshly loaded objects find
            // the activity's values; an unknown or null id leaves no selection.
            cbProduction.SelectedItem = cbProduction.Items.Cast<ts_DataProduction>().FirstOrDefault(p => p.ProductionId == activity.ProductionId);
            cbLocation.Items.AddRange(new ts_DataLocation_C(ts_evt.aktConnection).ToArray<object>());
            cbLocation.SelectedItem = cbLocation.Items.Cast<ts_DataLocation>().FirstOrDefault(l => l.LocationId == activity.LocationId);
            dtpStart.Value = activity.Start;
            dtpEnd.Value = activity.End;
            btnOK.Click += (sender, e) => OnOk();
        }

        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            control.Dock = DockStyle.Fill;
            // RowCount serves as the index of the new row and is raised after both controls are
            // placed, e.g. the first call fills row 0 and leaves RowCount at 1.
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, table.RowCount);
            table.Controls.Add(control, 1, table.RowCount);
            table.RowCount++;
        }

        /// <summary>
        /// Saves the activity and closes, unless its end lies before its start.
        /// </summary>
        public bool OnOk()
        {
            // Equal times pass; a start of 10:00 and an end of 09:30 the same day warn and return
            // false, leaving the dialog open and the activity untouched.
            if (dtpEnd.Value < dtpStart.Value)
            {
                MessageBox.Show(this, Resources.ActivityDetailsDialog_EndBeforeStart, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // An empty selection clears the id rather than keeping the old one.
            m_activity.ActivityTypeId = (cbType.SelectedItem as ts_DataActivityType)?.ActivityTypeId;
            m_activity.ProductionId = (cbProduction.SelectedItem as ts_DataProduction)?.ProductionId;
            m_activity.LocationId = (cbLocation.SelectedItem as ts_DataLocation)?.LocationId;
            m_activity.Start = dtpStart.Value;
            m_activity.End = dtpEnd.Value;
            // Saved before DialogResult is set, so if Save throws the dialog stays open and the
            // caller never sees OK.
            m_activity.Save();
            DialogResult = DialogResult.OK;
            return true;
        }
    }
}
