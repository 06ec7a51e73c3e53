using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Global
{
    public partial class BasicCache
    {
        public IDictionary<DateTime, ts_DataHoliday> Holidays =>
            ts_DataObject.Load<ts_DataHoliday>(null).GroupBy(h => h.Date.Date).ToDictionary(g => g.Key, g => g.First());
    }
}
