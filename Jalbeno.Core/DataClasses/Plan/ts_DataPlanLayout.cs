using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Newtonsoft.Json;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A plan's layout and settings; Kind tells which plan it belongs to. Export profiles have a plan type (PlanArt),
    /// an owner group and columns (stored as XML).
    /// </summary>
    [Table("ts_planlayout", "planlayoutid")]
    public class ts_DataPlanLayout : ts_DataObject
    {
        public enum PlanLayoutType
        {
            ActivityCast,
            Export_Order = 40,
            Export_OrderGroup = 41,
            // The export job's names for the same profiles.
            OrderExportPlan = Export_Order,
            InvoicingOrderExportPlan = Export_OrderGroup,
            ActivityDepartmentPlanLayout = 50,
            PerformanceBudgetPlan = 60,
            WorkforceCostCalculation = 61
        }

        public int PlanLayoutId { get; set; }
        public ts_BasicData Kind { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The plan's settings as JSON.
        /// </summary>
        public virtual string Settings { get; set; }

        public string Note { get; set; }

        public PlanLayoutType PlanArt { get; set; }

        public int? OwnerGroupId { get; set; }

        public string PlanArtName => PlanArt.ToString();

        /// <summary>
        /// The owner group by OwnerGroupId, from the basic cache.
        /// </summary>
        public ts_DataOwnerGroup Owner
        {
            get { return OwnerGroupId == null ? null : ts_DataOwnerGroup_C.Cached.FirstOrDefault(g => g.OwnerGroupId == OwnerGroupId); }
            set { OwnerGroupId = value?.OwnerGroupId; }
        }

        public List<PlanColumn> PlanColumns { get; set; } = new List<PlanColumn>();

        public string Columns
        {
            get { return ToXml(PlanColumns); }
            set { PlanColumns = FromXml<List<PlanColumn>>(value) ?? new List<PlanColumn>(); }
        }

        protected static string ToXml<T>(T value)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(writer, value);
            return writer.ToString();
        }

        protected static T FromXml<T>(string xml) where T : class
        {
            return string.IsNullOrEmpty(xml) ? null : (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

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
