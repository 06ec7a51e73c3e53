using System;
using System.Collections.Generic;
using Jalbeno.Core.Forms;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Chor.Forms
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public class CollectiveDutyReport : ITSDocumentArtisticReport
    {
        public Zeitraum Period { get; set; }

        public bool AllowFreePeriodSelection => false;

        public void OnSeasonChanged(ts_DataSeason season)
        {
        }

        public IList<Tuple<Zeitraum, string, ts_DataSeason>> GetPeriod() => null;
    }
}
