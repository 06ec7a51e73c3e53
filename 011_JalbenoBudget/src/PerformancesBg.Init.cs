/*
 * Keeps the activity, the report settings and the tax service that the rest of this partial class
 * works from.
 */
using Jalbeno.Core.Forms.Plan;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Budget
{
    public partial class PerformancesBg
    {
        public PerformancesBg(ts_DataActivity activity, ReportSettings reportSettings, ITaxService taxService)
        {
            m_activity = activity;
            m_reportSettings = reportSettings;
            m_taxService = taxService;
        }
    }
}
