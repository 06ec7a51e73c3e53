using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms
{
    /// <summary>
    /// A report offered by the artistic report selection, registered under its type's full name.
    /// </summary>
    public interface ITSDocumentArtisticReport
    {
        Zeitraum Period { get; set; }

        /// <summary>
        /// Whether the user may choose any start and end.
        /// </summary>
        bool AllowFreePeriodSelection { get; }

        void OnSeasonChanged(ts_DataSeason season);

        /// <summary>
        /// The predefined periods with their caption and season; null without any.
        /// </summary>
        IList<Tuple<Zeitraum, string, ts_DataSeason>> GetPeriod();
    }

    /// <summary>
    /// A registered report whose own members come with another part of the program: it offers no period.
    /// </summary>
    public abstract class ArtisticReportWithoutPeriod : ITSDocumentArtisticReport
    {
        public Zeitraum Period { get; set; }

        public bool AllowFreePeriodSelection => false;

        public void OnSeasonChanged(ts_DataSeason season)
        {
        }

        public IList<Tuple<Zeitraum, string, ts_DataSeason>> GetPeriod() => null;
    }
}
