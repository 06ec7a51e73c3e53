using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A job of an activity for a work area group.
    /// </summary>
    [Table("ts_technicaljob", "technicaljobid")]
    public class ts_DataTechnicalJob : ts_DataObject
    {
        public int TechnicalJobId { get; set; }

        public int ActivityId { get; set; }

        public string Name { get; set; }

        public int WorkAreaGroupId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// The role the job needs persons for, and how many; it replaces the role's own count.
        /// </summary>
        public int? RoleId { get; set; }

        public int PersonCount { get; set; }

        public int? RoleTypeId { get; set; }

        public ts_DataRoleType RoleType
        {
            get => RoleTypeId.HasValue ? DataObjectCache.Get<ts_DataRoleType>(RoleTypeId.Value) : null;
            set => RoleTypeId = value?.RoleTypeId;
        }

        public ts_DataWorkAreaGroup WorkAreaGroup => DataObjectCache.Get<ts_DataWorkAreaGroup>(WorkAreaGroupId);

        public Zeitraum Period => new Zeitraum(StartDate, EndDate);

        public string GetNameOrWorkAreaShortName() => string.IsNullOrEmpty(Name) ? WorkAreaGroup?.ShortName : Name;
    }
}
