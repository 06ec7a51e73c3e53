using System;
using System.Windows.Forms;
using Jalbeno.Core.Properties;

namespace Jalbeno.Core.Forms.Disposition
{
    /// <summary>
    /// Asks for the date a plan is to show.
    /// </summary>
    public class GoToDateDialog : Form
    {
        /// <summary>
        /// Asks for the single date a plan is to show.
        /// </summary>
        private readonly MonthCalendar m_calendar = new MonthCalendar { MaxSelectionCount = 1, Dock = DockStyle.Fill };

        public GoToDateDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            // Sized from the calendar's default size, with room below it for the 30-pixel button
            // panel.
            ClientSize = new System.Drawing.Size(m_calendar.Size.Width + 20, m_calendar.Size.Height + 40);
            var ok = new Button { Text = Resources.Dialog_OK, DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = Resources.Dialog_Cancel, DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(m_calendar);
            // Adding the calendar first makes the bottom panel dock first, so Fill takes only the
            // space above it.
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            // Selecting a date closes the dialog with OK at once, without the button.
            m_calendar.DateSelected += (s, e) => DialogResult = DialogResult.OK;
        }

        public DateTime Date
        {
            // The time of day is dropped.
            get => m_calendar.SelectionStart.Date;
            // MonthCalendar throws for dates outside its MinDate to MaxDate range.
            set => m_calendar.SetDate(value);
        }
    }
}
