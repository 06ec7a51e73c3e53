using Jalbeno.Core.Forms;

namespace Jalbeno.Dispo.Forms.Cast.WorkloadReport
{
    /// <summary>
    /// Registered by the modules of TS_Collective.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public class WorkloadReport : ArtisticReportWithoutPeriod
    {
    }
}
