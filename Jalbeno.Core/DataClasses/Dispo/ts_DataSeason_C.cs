using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSeason_C : List<ts_DataSeason>
    {
        public ts_DataSeason_C()
        {
        }

        /// <summary>
        /// All seasons, in order (the basic cache's list).
        /// </summary>
        public ts_DataSeason_C(TsDBA connection)
        {
            AddRange(ts_DataObject.Load<ts_DataSeason>(connection).OrderBy(s => s.StartDate));
        }

        /// <summary>
        /// The season of today, else the next one to come, else the last one.
        /// </summary>
        public static ts_DataSeason GetCurrentOrBestFittingSeason()
        {
            var seasons = new ts_DataSeason_C(Global.ts_evt.aktConnection);
            return seasons.FirstOrDefault(s => s.Period.ContainsDate(DateTime.Today))
                   ?? seasons.FirstOrDefault(s => s.StartDate > DateTime.Today)
                   ?? seasons.LastOrDefault();
        }

        /// <summary>
        /// The seasons that overlap the period, in order.
        /// </summary>
        public static IEnumerable<ts_DataSeason> GetOverlappingSeasons(Zeitraum period)
        {
            return ts_DataObject.Load<ts_DataSeason>(Global.ts_evt.aktConnection, "startdate <= @p0 and enddate >= @p1", period.End, period.Start).OrderBy(s => s.StartDate);
        }

        /// <summary>
        /// The first season that overlaps the period, null when none does.
        /// </summary>
        public static ts_DataSeason GetFirstOverlappingSeasons(Zeitraum period)
        {
            return GetOverlappingSeasons(period).FirstOrDefault();
        }

        public static ts_DataSeason GetSeasonFromDate(DateTime date)
        {
            return GetOverlappingSeasons(new Zeitraum(date, date)).FirstOrDefault();
        }

        /// <summary>
        /// The season that holds the period's start, null when none does.
        /// </summary>
        public static ts_DataSeason GetSeasonFromPeriod(DatePeriod period)
        {
            var start = period.Start.ToDateTime();
            return DataObjectCache.All<ts_DataSeason>().FirstOrDefault(s => s.StartDate <= start && start <= s.EndDate);
        }

        public static ts_DataSeason GetSeasonFromPeriod(Zeitraum period) => GetSeasonFromPeriod(new DatePeriod(period.Start, period.End));
    }
}
