/*
 * A season row with a name and optional start and end dates. Its period and display name derive
 * from these. Equality and hash use SeasonId alone, so seasons loaded separately match as
 * dictionary keys or in list lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    [Table("ts_season", "seasonid")]
    public class ts_DataSeason : ts_DataObject
    {
        /// <summary>
        /// The constants spell the property names as strings, so renaming Name or DisplayName needs
        /// them changed too.
        /// </summary>
        public static class PropertyNames
        {
            public const string Name = "Name";
            public const string DisplayName = "DisplayName";
        }

        public int SeasonId { get; set; }
        public string Name { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// A missing date leaves the period open on that side. For example, a season with only
        /// StartDate set reaches to DateTime.MaxValue and contains every later date.
        /// </summary>
        public Zeitraum Period => new Zeitraum(StartDate ?? DateTime.MinValue, EndDate ?? DateTime.MaxValue);

        /// <summary>
        /// Income maxima of a price category on a seating plan in this season.
        /// </summary>
        public Dictionary<Tuple<ts_DataSeatingPlan, ts_DataPriceCategory>, ts_DataPriceCategory> SeasonSeatingPlanPriceCategories { get; } =
            new Dictionary<Tuple<ts_DataSeatingPlan, ts_DataPriceCategory>, ts_DataPriceCategory>();

        /// <summary>
        /// Only the id is compared, so two instances with different names but the same SeasonId are
        /// equal.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataSeason other && other.SeasonId == SeasonId;

        public override int GetHashCode() => SeasonId;

        public string DisplayName => Name;

        public override string ToString() => Name;
    }
}
