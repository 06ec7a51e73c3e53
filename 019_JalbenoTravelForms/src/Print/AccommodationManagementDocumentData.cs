/*
 * Holds the period and the stays handed to the accommodation list's converter; the list is stored
 * as given, so later changes to it show through.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Travel.Print
{
    /// <summary>
    /// The stays printed for a period.
    /// </summary>
    public class AccommodationManagementDocumentData
    {
        public AccommodationManagementDocumentData(Zeitraum period, IList<ts_DataTravelStep> travelSteps)
        {
            Period = period;
            TravelSteps = travelSteps;
        }

        public Zeitraum Period { get; }

        public IList<ts_DataTravelStep> TravelSteps { get; }
    }
}
