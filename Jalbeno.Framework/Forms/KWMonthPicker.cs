/*
 * A user control that pairs a DateTimePicker with a label. Value holds only dates snapped to the
 * first day of the week, through GetFirstDayInWeek, or of the month, as TimeUnit says. Picker
 * changes go through the Value setter, which snaps the date, writes it back to the picker, updates
 * the label and raises ValueChanged when the snapped date changes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// Picks a calendar week (its Monday) or a month (its first day): a date picker and the week number or month beside it.
    /// </summary>
    public class KWMonthPicker : UserControl
    {
        public enum eTimeUnit
        {
            Week,
            Month
        }

        private readonly DateTimePicker m_picker = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100 };
        private readonly Label m_label = new Label { AutoSize = true, Left = 104, TextAlign = ContentAlignment.MiddleLeft };
        private eTimeUnit m_timeUnit;
        private DateTime m_value;

        public KWMonthPicker()
        {
            Controls.Add(m_picker);
            Controls.Add(m_label);
            Size = new Size(170, m_picker.Height);
            m_label.Top = (m_picker.Height - m_label.Height) / 2;
            // TimeUnit still has its default, Week, here, so the start value is the first day of
            // the current week.
            m_value = Snap(DateTime.Today);
            m_picker.Value = m_value;
            ShowValue();
            // Subscribed after the first value is set, so building the control raises no
            // ValueChanged.
            m_picker.ValueChanged += (s, e) => Value = m_picker.Value;
        }

        public event EventHandler ValueChanged;

        public eTimeUnit TimeUnit
        {
            get => m_timeUnit;
            set
            {
                m_timeUnit = value;
                // Re-snaps under the new unit; switching to Month, for example, moves a week's
                // first day to the first of its month.
                Value = m_value;
                // Called again because the label's format depends on the unit, even when the
                // snapped date stays the same.
                ShowValue();
            }
        }

        /// <summary>
        /// The first day of the week or month that holds the date set.
        /// </summary>
        public DateTime Value
        {
            get => m_value;
            set
            {
                var day = Snap(value);
                // Writing to the picker re-enters this setter through its handler; the inner call
                // stores the day and raises ValueChanged, and the outer call then finds day equal
                // to m_value and returns, so the event fires once.
                if (m_picker.Value.Date != day)
                {
                    m_picker.Value = day;
                }
                if (day == m_value)
                {
                    return;
                }
                m_value = day;
                ShowValue();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private DateTime Snap(DateTime date)
        {
            return m_timeUnit == eTimeUnit.Week ? date.GetFirstDayInWeek() : new DateTime(date.Year, date.Month, 1);
        }

        private void ShowValue()
        {
            // Week shows "KW " and the week number from GetYearWeek; month shows the full month
            // name and year in the current culture.
            m_label.Text = m_timeUnit == eTimeUnit.Week ? "KW " + m_value.GetYearWeek().Week : m_value.ToString("MMMM yyyy", CultureInfo.CurrentCulture);
        }
    }
}
