using System;

namespace Jalbeno.Framework.Tools
{
    /// <summary>
    /// A range of times of day, e.g. 22:00 to 06:00.
    /// </summary>
    public struct TimeRange
    {
        public TimeRange(TimeSpan start, TimeSpan end)
            : this()
        {
            Start = start;
            End = end;
        }

        public TimeSpan Start { get; set; }

        public TimeSpan End { get; set; }
    }
}
