using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Newtonsoft.Json;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A plan's layout and settings; Kind tells which plan it belongs to.
    /// </summary>
    [Table("ts_planlayout", "planlayoutid")]
    public class ts_DataPlanLayout : ts_DataObject
    {
        public enum PlanLayoutType
        {
            ActivityCast
        }

        public int PlanLayoutId { get; set; }
        public ts_BasicData Kind { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The plan's settings as JSON.
        /// </summary>
        public string Settings { get; set; }

        public override string ToString() => Name;
    }

    public class ts_DataDailySchedule : ts_DataPlanLayout
    {
        public DailyScheduleSettings DailyScheduleSettings => JsonConvert.DeserializeObject<DailyScheduleSettings>(Settings ?? "{}");
    }

    public class DailyScheduleSettings
    {
        /// <summary>
        /// The owner groups whose casts the daily schedule plans.
        /// </summary>
        public List<string> OwnerGroups { get; set; }

        /// <summary>
        /// The owner groups whose persons the daily schedule plans free days for.
        /// </summary>
        public List<string> OwnerGroupsPersons { get; set; }
    }

    /// <summary>
    /// What a daily schedule document is made for: the days from Date on, and the schedule.
    /// </summary>
    public class DailySchedulePlanConfiguration
    {
        public DateTime Date { get; set; }
        public int Days { get; set; }
        public ts_DataDailySchedule DailySchedule { get; set; }
    }
}

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// The kinds of master data that the basic cache holds.
    /// </summary>
    public enum ts_BasicData
    {
        DailySchedule = 1,
        Season = 2,
        Templates = 3,
        TravelStepTemplate = 4,
        PersAttachCategory_C,
        NoteResource,
        DamageCondition,
        NoteResourceObjectConditions,
        ResourceObjectCondition
    }
}
