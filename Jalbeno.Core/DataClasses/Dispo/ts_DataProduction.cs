using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A production (a staged piece) with its parts, genre, work version and planned costs.
    /// </summary>
    [Table("ts_production", "productionid")]
    public class ts_DataProduction : ts_DataObject
    {
        public int ProductionId { get; set; }
        public string Name { get; set; }
        public int? ParentProductionId { get; set; }
        public bool IsSoliRehearsal { get; set; }
        public int? GenreId { get; set; }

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

        public ts_DataGenre Genre { get; set; }
        public ts_DataWorkVersion WorkVersion { get; set; }
        public List<ts_DataProductionCosts> Costs { get; set; } = new List<ts_DataProductionCosts>();
        public List<ts_DataSeason> Seasons { get; set; } = new List<ts_DataSeason>();
        public List<ts_DataRole> Roles { get; set; } = new List<ts_DataRole>();

        public override bool Equals(object obj) => obj is ts_DataProduction other && other.ProductionId == ProductionId;

        public override int GetHashCode() => ProductionId;

        public override string ToString() => Name;
    }
}
