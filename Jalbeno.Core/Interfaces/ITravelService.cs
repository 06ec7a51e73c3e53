using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// Travels and their steps: stays in apartments, their overlaps and details.
    /// </summary>
    public interface ITravelService
    {
        /// <summary>
        /// Checks the step against the other stays in its apartment; the user may accept an overlap.
        /// </summary>
        OperationResult CheckAndConfirmOverlapping(ts_DataTravelStep travelStep);

        ts_DataTravel AddRentAccommodation(Zeitraum possiblePeriod, Zeitraum preSelectedPeriod, ts_DataLocation preSelectedStage);

        bool DeleteTravelStep(ts_DataTravelStep travelStep);

        bool ShowTravelStepDetailView(ts_DataTravelStep travelStep);

        void ShowTravelsOfContractOrPerson(ts_DataTravel travel, DatePeriod datePeriod);
    }
}
