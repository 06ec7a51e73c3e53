using Jalbeno.Core.Forms;

namespace Jalbeno.Chor.Forms
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public class CollectiveDutyReport : ArtisticReportWithoutPeriod
    {
    }
}
