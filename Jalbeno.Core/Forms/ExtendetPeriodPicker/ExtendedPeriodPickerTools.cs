using System;
using System.Windows.Forms;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.ExtendetPeriodPicker
{
    /// <summary>
    /// Makes a start and an end date picker one period picker: the period runs from the start of the first day to the
    /// end of the last. Setting the main period (e.g. a season's) shows it whole; with the season items the pickers'
    /// context menu offers it again.
    /// </summary>
    public class ExtendedPeriodPickerTools
    {
        private readonly DateTimePicker m_start;
        private readonly DateTimePicker m_end;
        private readonly ToolStripMenuItem m_seasonItem = new ToolStripMenuItem();
        private Zeitraum m_mainPeriod;
        private bool m_setting;

        public ExtendedPeriodPickerTools(DateTimePicker start, DateTimePicker end)
        {
            m_start = start;
            m_end = end;
            m_start.ValueChanged += OnValueChanged;
            m_end.ValueChanged += OnValueChanged;
            m_seasonItem.Click += (s, e) => Period = MainPeriod;
        }

        public event EventHandler PeriodChanged;

        /// <summary>
        /// The chosen period; null while the start lies after the end.
        /// </summary>
        public Zeitraum? Period
        {
            get
            {
                if (m_start.Value.Date > m_end.Value.Date)
                {
                    return null;
                }
                return new Zeitraum(m_start.Value.Date, m_end.Value.Date.AddDays(1).AddTicks(-1));
            }
            set
            {
                if (!value.HasValue || Equals(Period, value))
                {
                    return;
                }
                m_setting = true;
                try
                {
                    m_start.Value = value.Value.Start.Date;
                    m_end.Value = value.Value.End.Date;
                }
                finally
                {
                    m_setting = false;
                }
                PeriodChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Zeitraum MainPeriod
        {
            get => m_mainPeriod;
            set
            {
                m_mainPeriod = value;
                m_seasonItem.Text = value.PrettyPrint(null);
                Period = value;
            }
        }

        public bool ShowSeasonItems
        {
            get => m_start.ContextMenuStrip != null;
            set
            {
                var menu = value ? new ContextMenuStrip() : null;
                menu?.Items.Add(m_seasonItem);
                m_start.ContextMenuStrip = menu;
                m_end.ContextMenuStrip = menu;
            }
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            if (!m_setting)
            {
                PeriodChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
