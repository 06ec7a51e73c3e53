using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataSeason_C : List<ts_DataSeason>
    {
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
    }
}
