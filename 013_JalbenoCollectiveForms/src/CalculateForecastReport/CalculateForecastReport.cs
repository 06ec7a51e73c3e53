using System;
using System.Collections.Generic;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Collective.Forms.CalculateForecastReport
{
    // Registered by OrchesterModule (not in the first commit); its own members come with the part of the program that
    // holds it.

    public class ServiceForcastByProductionReport : ITSDocumentArtisticReport
    {
        public Zeitraum Period { get; set; }

        public bool AllowFreePeriodSelection => false;

        public void OnSeasonChanged(ts_DataSeason season)
        {
        }

        public IList<Tuple<Zeitraum, string, ts_DataSeason>> GetPeriod() => null;
    }
}
