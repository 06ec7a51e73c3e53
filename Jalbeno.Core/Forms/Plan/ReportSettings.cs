using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Forms.Plan
{
    /// <summary>
    /// The occupancy assumptions of the budget for the given seasons: offsets in percent points by weekday, month,
    /// time, price category, production and activity type, the average occupancy of past seasons and the price used
    /// where there is no price category.
    /// </summary>
    public class ReportSettings
    {
        private readonly Dictionary<DayOfWeek, double> m_days = new Dictionary<DayOfWeek, double>();
        private readonly Dictionary<int, double> m_months = new Dictionary<int, double>();

        public ReportSettings(IList<ts_DataSeason> seasons)
        {
            Seasons = seasons;
        }

        public IList<ts_DataSeason> Seasons { get; }

        public double AverageOldSeasons { get; set; }

        public double AveragePriceForNoEntry { get; set; }

        public double CapacityOffsetSubPerfomance { get; set; }

        /// <summary>
        /// Offsets for performances starting at or after the time of day, the latest applying.
        /// </summary>
        public SortedDictionary<TimeSpan, double> TimeOffsets { get; } = new SortedDictionary<TimeSpan, double>();

        public Dictionary<int, double> PriceCategoryOffsets { get; } = new Dictionary<int, double>();

        public Dictionary<Tuple<int, int>, double> ProductionOffsets { get; } = new Dictionary<Tuple<int, int>, double>();

        public Dictionary<int, double> ActivityTypeOffsets { get; } = new Dictionary<int, double>();

        public double GetDayValue(DayOfWeek day) => m_days.TryGetValue(day, out var value) ? value : 0d;

        public void SetDayValue(DayOfWeek day, double value) => m_days[day] = value;

        public double GetMonthValue(int month) => m_months.TryGetValue(month, out var value) ? value : 0d;

        public void SetMonthValue(int month, double value) => m_months[month] = value;

        public double GetCapacityOffsetByTime(DateTime start)
        {
            return TimeOffsets.Where(t => t.Key <= start.TimeOfDay).Select(t => t.Value).LastOrDefault();
        }

        public double GetPriceGroupCapacityOffset(int? priceCategoryId)
        {
            return priceCategoryId.HasValue && PriceCategoryOffsets.TryGetValue(priceCategoryId.Value, out var value) ? value : 0d;
        }

        public double GetProductionCapacityOffset(int? productionId, int seasonId)
        {
            return productionId.HasValue && ProductionOffsets.TryGetValue(Tuple.Create(productionId.Value, seasonId), out var value) ? value : 0d;
        }

        public double GetActivityTypeCapacityOffset(int activityTypeId)
        {
            return ActivityTypeOffsets.TryGetValue(activityTypeId, out var value) ? value : 0d;
        }
    }
}
