using System;
using System.Collections.Generic;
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
    /// Who is cast in a role of a production by default.
    /// </summary>
    [Table("ts_basiccast", "basiccastid")]
    public class ts_DataBasicCast : ts_DataObject
    {
        public int BasicCastId { get; set; }
        public int? ProductionId { get; set; }
        public int? SeasonId { get; set; }
        public int RoleId { get; set; }
        public int PersonId { get; set; }
        public int GroupPosition { get; set; }
        public int? OwnerGroupId { get; set; }
        public string Note { get; set; }

        /// <summary>
        /// The period of its season; without season, all time.
        /// </summary>
        public Zeitraum Period => (SeasonId.HasValue ? DataObjectCache.Get<ts_DataSeason>(SeasonId.Value)?.Period : null) ?? new Zeitraum(DateTime.MinValue, DateTime.MaxValue);

        /// <summary>
        /// The position in the role's cast: 1 plays it, higher positions are its understudies.
        /// </summary>
        [NotStored]
        public int UnderstudyPosition
        {
            get => GroupPosition;
            set => GroupPosition = value;
        }

        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPK<ts_DataPerson_C, ts_DataPerson>(PersonId);

        public ts_DataRole Role => ts_evt.DataCache.GetDataByPK<ts_DataRole_C, ts_DataRole>(RoleId);

        public ts_DataProduction Production => (ProductionId.HasValue ? DataObjectCache.Get<ts_DataProduction>(ProductionId.Value) : null);
    }
}
