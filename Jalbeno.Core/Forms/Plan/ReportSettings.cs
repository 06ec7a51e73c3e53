using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Core.Forms.Plan
{
    /// <summary>
    /// The occupancy assumptions of the budget for the given seasons: offsets in percent points by weekday, month,
    /// time, price category, production and activity type, the average occupancy of past seasons and the price used
    /// where there is no price category. Each season's assumptions are its global setting in section Budget under its
    /// id (SeasonSettings as JSON); they are taken in the order of the seasons, a later season's value replacing an
    /// earlier one. A season without the setting changes nothing.
    /// </summary>
    public class ReportSettings
    {
        public const string SettingsSection = "Budget";

        private readonly Dictionary<DayOfWeek, double> m_days = new Dictionary<DayOfWeek, double>();
        private readonly Dictionary<int, double> m_months = new Dictionary<int, double>();

        public ReportSettings(IList<ts_DataSeason> seasons)
        {
            Seasons = seasons;
            foreach (var season in seasons)
            {
                var stored = ts_DataSetting_C.GetGlobalSetting<SeasonSettings>(SettingsSection, season.SeasonId.ToString(CultureInfo.InvariantCulture));
                if (stored == null)
                {
                    continue;
                }
                AverageOldSeasons = stored.AverageOldSeasons;
                AveragePriceForNoEntry = stored.AveragePriceForNoEntry;
                CapacityOffsetSubPerfomance = stored.CapacityOffsetSubPerfomance;
                Add(m_days, stored.Days);
                Add(m_months, stored.Months);
                Add(TimeOffsets, stored.Times);
                Add(PriceCategoryOffsets, stored.PriceCategories);
                Add(ProductionOffsets, stored.Productions?.ToDictionary(p => Tuple.Create(p.Key, season.SeasonId), p => p.Value));
                Add(ActivityTypeOffsets, stored.ActivityTypes);
            }
        }

        private static void Add<TKey>(IDictionary<TKey, double> offsets, IDictionary<TKey, double> values)
        {
            foreach (var value in values ?? new Dictionary<TKey, double>())
            {
                offsets[value.Key] = value.Value;
            }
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

    /// <summary>
    /// The assumptions of one season as kept in its setting; offsets in percent points, productions, price categories
    /// and activity types by id.
    /// </summary>
    public class SeasonSettings
    {
        public double AverageOldSeasons { get; set; }
        public double AveragePriceForNoEntry { get; set; }
        public double CapacityOffsetSubPerfomance { get; set; }
        public Dictionary<DayOfWeek, double> Days { get; set; }
        public Dictionary<int, double> Months { get; set; }
        public Dictionary<TimeSpan, double> Times { get; set; }
        public Dictionary<int, double> PriceCategories { get; set; }
        public Dictionary<int, double> Productions { get; set; }
        public Dictionary<int, double> ActivityTypes { get; set; }
    }
}
