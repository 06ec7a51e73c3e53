using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A break (interval) of an activity: its start and its length in minutes.
    /// </summary>
    [Table("ts_activitybreak", "activitybreakid")]
    public class ts_DataActivityBreak : ts_DataObject
    {
        public int ActivityBreakId { get; set; }
        public int ActivityId { get; set; }
        public DateTime Start { get; set; }
        public int Duration { get; set; }
    }
}
