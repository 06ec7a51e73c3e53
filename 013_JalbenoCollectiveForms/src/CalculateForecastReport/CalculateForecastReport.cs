using Jalbeno.Core.Forms;

namespace Jalbeno.Collective.Forms.CalculateForecastReport
{
    // Registered by OrchesterModule (not in the first commit); its own members come with the part of the program that
    // holds it.

    public class ServiceForcastByProductionReport : ArtisticReportWithoutPeriod
    {
    }
}
