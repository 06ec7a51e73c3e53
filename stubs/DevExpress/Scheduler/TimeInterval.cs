// Stand-in for DevExpress.XtraScheduler.TimeInterval (DevExpress is not served): a span of time, End exclusive.
using System;

namespace DevExpress.XtraScheduler
{
    public class TimeInterval
    {
        public TimeInterval(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; }

        public DateTime End { get; }
    }
}
