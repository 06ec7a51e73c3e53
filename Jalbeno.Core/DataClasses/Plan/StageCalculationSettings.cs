using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// The workforces of one stage in a workforce cost plan.
    /// </summary>
    public class StageCalculationSettings
    {
        public int StageId => Stage?.LocationId ?? 0;

        public ts_DataLocation Stage { get; set; }

        public WorkforceSettings[] Workforces { get; set; }
    }
}
