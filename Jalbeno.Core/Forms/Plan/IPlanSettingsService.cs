using System.Collections.Generic;
using Jalbeno.DataClasses.Plan;

namespace Jalbeno.Core.Forms.Plan
{
    public interface IPlanSettingsService
    {
        /// <summary>
        /// The fields a column of the plan can show.
        /// </summary>
        IList<string> GetAvailableFields(ts_DataPlanLayout plan);
    }
}
