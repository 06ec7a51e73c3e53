using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A season (theatre year) from StartDate to EndDate.
    /// </summary>
    [Table("ts_season", "seasonid")]
    public class ts_DataSeason : ts_DataObject
    {
        public static class PropertyNames
        {
            public const string Name = "Name";
            public const string DisplayName = "DisplayName";
        }

        public int SeasonId { get; set; }
        public string Name { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public string DisplayName => Name;

        /// <summary>
        /// From the start of the first day to the end of the last.
        /// </summary>
        public Zeitraum Period => new Zeitraum(StartDate.Date, EndDate.Date.AddDays(1).AddTicks(-1));

        public override bool Equals(object obj) => obj is ts_DataSeason other && other.SeasonId == SeasonId;

        public override int GetHashCode() => SeasonId;

        public override string ToString() => Name;
    }
}
