using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// Details of a contract: the agency's share in percent of the fees.
    /// </summary>
    public class ts_DataContractDetail
    {
        public double AgencyPercentThaeater { get; set; }

        public bool? JourneyIsOrganizedByUs { get; set; }

        public bool? AccommodationIsOrganizedByUs { get; set; }
    }
}
