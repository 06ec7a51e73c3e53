using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSeason_C : List<ts_DataSeason>
    {
        public ts_DataSeason_C()
        {
            AddRange(ts_DataObject.Load<ts_DataSeason>(null).OrderBy(s => s.StartDate));
        }

        /// <summary>
        /// The season containing the date; null when none does.
        /// </summary>
        public static ts_DataSeason GetSeasonFromDate(DateTime date)
        {
            return new ts_DataSeason_C().FirstOrDefault(s => s.Period.ContainsDate(date));
        }

        /// <summary>
        /// The season of today, else the next one to come, else the last one.
        /// </summary>
        public static ts_DataSeason GetCurrentOrBestFittingSeason()
        {
            var seasons = new ts_DataSeason_C();
            return seasons.FirstOrDefault(s => s.Period.ContainsDate(DateTime.Today))
                   ?? seasons.FirstOrDefault(s => s.StartDate > DateTime.Today)
                   ?? seasons.LastOrDefault();
        }
    }
}
