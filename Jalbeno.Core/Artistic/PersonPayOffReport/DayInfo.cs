using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Core.Artistic.PersonPayOffReport
{
    /// <summary>
    /// Information on a day of a report row.
    /// </summary>
    public class DayInfo
    {
        public DateTime Date { get; set; }
    }
}
