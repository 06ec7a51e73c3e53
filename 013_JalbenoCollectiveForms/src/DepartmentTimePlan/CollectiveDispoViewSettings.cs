using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Newtonsoft.Json;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// What the department time plan shows of a department, stored per user and department: the mode, the work
    /// areas and the activity types.
    /// </summary>
    public class CollectiveDispoViewSettings
    {
        public ProductionOrWeeks Selector { get; set; }

        /// <summary>
        /// The ids of the work areas shown; null: all.
        /// </summary>
        public List<int> WorkAreaIds { get; set; }

        [JsonIgnore]
        public IList<ts_DataWorkArea> WorkAreas
        {
            get => WorkAreaIds?.Select(DataObjectCache.Get<ts_DataWorkArea>).Where(w => w != null).ToList();
            set => WorkAreaIds = value?.Select(w => w.WorkAreaId).ToList();
        }

        public bool ActivityTypesAll { get; set; }
        public bool ActivityTypesPerformances { get; set; }
        public bool ActivityTypesPerformancesAndEndRehearsals { get; set; }
        public bool ActivityTypesCustom { get; set; }

        /// <summary>
        /// The names of the activity types and categories of the custom filter.
        /// </summary>
        public List<string> ActivityTypeFilterData { get; set; }

        public bool ShowCanceled { get; set; }
    }
}
