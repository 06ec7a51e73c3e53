using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// An activity of the plan (performance, rehearsal, ...) on a stage; its related rows are filled by ts_DataActivity_C.
    /// </summary>
    [Table("ts_activity", "activityid")]
    public class ts_DataActivity : ts_DataObject
    {
        private object[] m_loaded;

        public int ActivityId { get; set; }
        public string Title { get; set; }
        public DateTime Start { get; set; }
        public DateTime EndTime { get; set; }

        [NotStored]
        public DateTime End { get => EndTime; set => EndTime = value; }
        public int? ActivityTypeId { get; set; }
        public int? ProductionId { get; set; }
        public int? StageId { get; set; }
        public int? PriceCategoryId { get; set; }
        public int? CostUnitId { get; set; }
        public int? SeasonId { get; set; }

        public DateTime Date => Start.Date;

        public int PrimaryKeyValue => ActivityId;

        public ts_DataActivityType ActivityType { get; set; }
        public ts_DataProduction Production { get; set; }
        public ts_DataLocation Stage { get; set; }
        public ts_DataVariant Variant { get; set; }
        public ts_DataPriceCategory PriceCategory { get; set; }
        public ts_DataCostUnit CostUnit { get; set; }
        public ts_DataSeason Season { get; set; }
        public ts_DataActivityDetails AuffDetails { get; set; }
        public List<ts_DataActivityBreak> Breaks { get; set; } = new List<ts_DataActivityBreak>();
        public List<ts_DataActivitySubscription> Subscriptions { get; set; } = new List<ts_DataActivitySubscription>();
        public ts_DataActivityCosts_C Costs { get; set; } = new ts_DataActivityCosts_C();

        /// <summary>
        /// The price category of the details, else the activity's own.
        /// </summary>
        public ts_DataPriceCategory EffectivPriceCategory => AuffDetails?.PriceCategory ?? PriceCategory;

        public ts_DataSeatingPlan SeatingPlan => AuffDetails?.SpecialSeatingPlan;

        /// <summary>
        /// The seats of the details, else those of the seating plan.
        /// </summary>
        public int? EffectivPlaces => AuffDetails?.NumberOfSeats ?? SeatingPlan?.Places;

        public bool IsDirty => m_loaded != null && !m_loaded.SequenceEqual(Values());

        public void AcceptChanges() => m_loaded = Values();

        public void RejectChanges()
        {
            if (m_loaded == null)
            {
                return;
            }
            Title = (string)m_loaded[0];
            Start = (DateTime)m_loaded[1];
            End = (DateTime)m_loaded[2];
        }

        private object[] Values() => new object[] { Title, Start, End };

        public override string ToString() => Title;
    }
}
