using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A production (a staged piece) with its parts, genre, work version and planned costs.
    /// </summary>
    [Table("ts_production", "productionid")]
    public class ts_DataProduction : ts_DataObject
    {
        public class ProductionFormatSettings
        {
            public Color PerformanceBackColor { get; set; }
        }

        public class PremiereActivityType
        {
            public string ShortName { get; set; }
        }

        public class ProductionPremiere
        {
            public DateTime Date { get; set; }

            public PremiereActivityType ActivityType { get; set; }
        }

        public class ProductionCostUnit
        {
            public ts_DataCostUnit CostUnit { get; set; }
        }

        public int ProductionId { get; set; }
        public string Name { get; set; }
        public int? ParentProductionId { get; set; }
        public bool IsSoliRehearsal { get; set; }
        public int? GenreId { get; set; }
        public int PerformanceBackColorArgb { get; set; }
        public DateTime? PremiereDate { get; set; }
        public string PremiereActivityShortName { get; set; }

        public ProductionFormatSettings FormatSettings => new ProductionFormatSettings { PerformanceBackColor = PerformanceBackColorArgb == 0 ? Color.Empty : Color.FromArgb(PerformanceBackColorArgb) };

        /// <summary>
        /// The first performance; null when none is set.
        /// </summary>
        public ProductionPremiere Premiere => PremiereDate.HasValue ? new ProductionPremiere { Date = PremiereDate.Value, ActivityType = new PremiereActivityType { ShortName = PremiereActivityShortName } } : null;

        /// <summary>
        /// The cost units booked for the production.
        /// </summary>
        public List<ProductionCostUnit> CostUnits => Load<ts_DataCostUnit>(null, "productionid = @p0", ProductionId).Select(c => new ProductionCostUnit { CostUnit = c }).ToList();

        /// <summary>
        /// The name under the name reports use.
        /// </summary>
        [NotStored]
        public string Title
        {
            get => Name;
            set => Name = value;
        }

        /// <summary>
        /// The production itself and the productions that are parts of it.
        /// </summary>
        public IEnumerable<ts_DataProductionPart> ProductionParts =>
            new[] { this }.Concat(new ts_DataQuery().Add("parentproductionid = {0}", ProductionId).Load<ts_DataProduction>(ts_evt.aktConnection))
                          .Select(p => new ts_DataProductionPart { ChildProduction = p });

        private ts_DataGenre m_genre;

        /// <summary>
        /// The genre set on the object, else the one of GenreId, read once.
        /// </summary>
        public ts_DataGenre Genre
        {
            get => m_genre ?? (GenreId == null ? null : m_genre = Load<ts_DataGenre>(null, "genreid = @p0", GenreId).FirstOrDefault());
            set => m_genre = value;
        }
        public ts_DataWorkVersion WorkVersion { get; set; }
        public List<ts_DataProductionCosts> Costs { get; set; } = new List<ts_DataProductionCosts>();
        public List<ts_DataSeason> Seasons { get; set; } = new List<ts_DataSeason>();
        private List<ts_DataRole> m_roles;

        /// <summary>
        /// The roles set on the object, else the production's, read once (as the cache's instances).
        /// </summary>
        public List<ts_DataRole> Roles
        {
            get => m_roles ?? (m_roles = ts_DataIdentity.Intern(Load<ts_DataRole>(null, "productionid = @p0", ProductionId)).ToList());
            set => m_roles = value;
        }

        public override bool Equals(object obj) => obj is ts_DataProduction other && other.ProductionId == ProductionId;

        public override int GetHashCode() => ProductionId;

        public override string ToString() => Name;

        public string Code { get; set; }

        /// <summary>
        /// The code the production is identified by in lists.
        /// </summary>
        public string Identifier => Code;

        /// <summary>
        /// The production itself and its parts.
        /// </summary>
        public IEnumerable<ts_DataProduction> Productions => ProductionParts.Select(p => p.ChildProduction);

        /// <summary>
        /// The production has parts.
        /// </summary>
        public bool IsMultiPart => Productions.Skip(1).Any();
    }
}
