/*
 * Stores a performance budget plan's heading, report settings, output settings and columns as one
 * JSON document in the inherited Settings string. Reading Settings serializes the four NotStored
 * properties through the private Stored envelope. Assigning Settings replaces all four and fills
 * missing parts with defaults.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A performance budget plan: its heading (Field1), settings and columns, kept as JSON in the layout's settings.
    /// </summary>
    public class ts_DataPerformanceBudgetPlan : ts_DataPlanLayout
    {
        /// <summary>
        /// Its property names are the JSON keys. Renaming one makes values already stored under the
        /// old name read back as null, which the setter turns into defaults.
        /// </summary>
        private class Stored
        {
            public string Field1 { get; set; }
            public PerformanceBudgetPlanSettings PerformanceBudgetPlanSettings { get; set; }
            public List<ts_DataPlanColumn> PlanCols { get; set; }
            public PlanOutputSettings PlanSettings { get; set; }
        }

        public override string Settings
        {
            get => JsonConvert.SerializeObject(new Stored { Field1 = Field1, PerformanceBudgetPlanSettings = PerformanceBudgetPlanSettings, PlanCols = PlanCols, PlanSettings = PlanSettings });
            set
            {
                // Null or empty settings give a fresh envelope, so a new layout gets default
                // sections.
                var stored = string.IsNullOrEmpty(value) ? new Stored() : JsonConvert.DeserializeObject<Stored>(value);
                Field1 = stored.Field1;
                // Each missing section falls back to a new instance, so callers get non-null
                // settings objects and column list; only Field1 may become null.
                PerformanceBudgetPlanSettings = stored.PerformanceBudgetPlanSettings ?? new PerformanceBudgetPlanSettings();
                PlanCols = stored.PlanCols ?? new List<ts_DataPlanColumn>();
                PlanSettings = stored.PlanSettings ?? new PlanOutputSettings();
            }
        }

        [NotStored]
        public string Field1 { get; set; }

        [NotStored]
        public PerformanceBudgetPlanSettings PerformanceBudgetPlanSettings { get; set; } = new PerformanceBudgetPlanSettings();

        [NotStored]
        public PlanOutputSettings PlanSettings { get; set; } = new PlanOutputSettings();

        [NotStored]
        public List<ts_DataPlanColumn> PlanCols { get; set; } = new List<ts_DataPlanColumn>();
    }
}
