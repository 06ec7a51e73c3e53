using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Which activities ts_DataActivity_C loads: the period, and optionally stages, productions and base categories.
    /// </summary>
    public class ActivityFilter
    {
        [Flags]
        public enum PreLoading
        {
            None = 0,
            Production = 1,
            ActivityDetails = 2,
            Subscriptions = 4,
            EventCosts = 8,
            ProductionFields = 16,
            Persons = 32,
            ActivityType = 64
        }

        public ActivityFilter()
        {
        }

        public ActivityFilter(Zeitraum period)
        {
            Period = period;
        }

        /// <summary>
        /// The activities of these ids (e.g. "1,2,3"), whatever their period.
        /// </summary>
        public ActivityFilter(string ids)
        {
            Ids = (ids ?? string.Empty).Split(',').Where(s => int.TryParse(s, out _)).Select(int.Parse).ToList();
        }

        public IList<int> Ids { get; }

        public Zeitraum Period { get; set; }

        /// <summary>
        /// Without the activities of these ids (e.g. "1,2,3"); null: none.
        /// </summary>
        public string ExcludeActivityIds { get; set; }

        public IEnumerable<ts_DataLocation> Stages { get; set; }

        public IEnumerable<ts_DataProduction> Productions { get; set; }

        public IEnumerable<ts_DataGenre> Genre { get; set; }

        public ts_DataActivityType_C.ts_BaseCategorys BaseCategories { get; set; }

        public PreLoading Preload { get; set; }
    }
}
