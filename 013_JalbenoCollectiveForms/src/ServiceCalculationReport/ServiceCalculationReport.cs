using Jalbeno.Core.Forms;

namespace Jalbeno.Collective.Forms.ServiceCalculationReport
{
    // Registered by OrchesterModule (not in the first commit); its own members come with the part of the program that
    // holds it.

    public class ServiceForcastByWeekReport : ArtisticReportWithoutPeriod
    {
    }
}
