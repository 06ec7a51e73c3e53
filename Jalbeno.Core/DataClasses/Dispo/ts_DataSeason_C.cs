using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The seasons.
    /// </summary>
    public class ts_DataSeason_C : List<ts_DataSeason>
    {
        /// <summary>
        /// The season that holds the period's start, null when none does.
        /// </summary>
        public static ts_DataSeason GetSeasonFromPeriod(DatePeriod period)
        {
            var start = period.Start.ToDateTime();
            return DataObjectCache.All<ts_DataSeason>().FirstOrDefault(s => s.StartDate <= start && start <= s.EndDate);
        }
    }
}
