using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A season with its period.
    /// </summary>
    [Table("season", "seasonid")]
    public class ts_DataSeason : ts_DataObject
    {
        public int SeasonId { get; set; }
        public string Name { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public Zeitraum Period => new Zeitraum(StartDate, EndDate);

        public override string ToString() => Name;
    }
}
