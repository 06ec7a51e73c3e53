using System;
using System.Windows.Forms;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.ExtendetPeriodPicker
{
    /// <summary>
    /// Picks a period of days: from the start of the first to the end of the last.
    /// </summary>
    public class ExtendedSeasonPeriodPicker : UserControl
    {
        private readonly DateTimePicker m_start = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100 };
        private readonly DateTimePicker m_end = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100, Left = 110 };

        public ExtendedSeasonPeriodPicker()
        {
            Controls.Add(m_start);
            Controls.Add(m_end);
            Height = m_start.Height;
        }

        public Zeitraum Period
        {
            get { return new Zeitraum(m_start.Value.Date, m_end.Value.Date.AddDays(1).AddTicks(-1)); }
            set
            {
                m_start.Value = value.Start.Date;
                m_end.Value = value.End.Date;
            }
        }
    }
}
