// Stand-in for DevExpress.XtraScheduler.Appointment (DevExpress is not served): a bar from Start to End (exclusive) on a
// resource row.
using System;
using System.Drawing;

namespace DevExpress.XtraScheduler
{
    public class Appointment
    {
        public object Id { get; set; }

        public DateTime Start { get; set; }

        public DateTime End { get; set; }

        public object ResourceId { get; set; }

        public string Subject { get; set; }

        public string ToolTip { get; set; }

        public Color BackColor { get; set; }

        public bool ReadOnly { get; set; }
    }
}
