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
    /// Who plays a role in an activity, under which contract.
    /// </summary>
    [Table("ts_cast", "castid")]
    public class ts_DataCast : ts_DataObject
    {
        private ts_DataActivity m_activity;
        private ts_DataRole m_role;

        public int CastId { get; set; }
        public int ActivityId { get; set; }
        public int PersonId { get; set; }
        public int RoleId { get; set; }
        public int YPos { get; set; }
        public int CastOrderIndex { get; set; }
        public int? ContractId { get; set; }
        public int? CastStatusId { get; set; }
        public int? PersContractDateStatusId { get; set; }

        /// <summary>
        /// When the person is needed; null: from the start or to the end of the activity.
        /// </summary>
        public DateTime? NeedStart { get; set; }
        public DateTime? NeedEnd { get; set; }
        public bool Canceled { get; set; }
        public bool IsCover { get; set; }
        public string Note { get; set; }

        [NotStored]
        public bool IsCanceled
        {
            get => Canceled;
            set => Canceled = value;
        }

        /// <summary>
        /// Set once the cast has been deleted from the database.
        /// </summary>
        [NotStored]
        public bool IsDeleted { get; set; }

        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPK<ts_DataPerson_C, ts_DataPerson>(PersonId);

        public ts_DataRole Role
        {
            get => m_role ?? ts_evt.DataCache.GetDataByPK<ts_DataRole_C, ts_DataRole>(RoleId);
            set => m_role = value;
        }

        public ts_DataActivity Activity
        {
            get => m_activity ?? ts_evt.DataCache.GetDataByPK<ts_DataActivity_C, ts_DataActivity>(ActivityId);
            set => m_activity = value;
        }

        public ts_DataContract Contract { get; set; }
        public ts_DataCastStatus CastStatus { get; set; }
        public ts_DataPersContractDateStatus PersContractDateStatus { get; set; }

        /// <summary>
        /// The format's [Name] parts replaced by the values: [Date], [StartTime], [Title], [ActivityType.ShortName],
        /// [Person.SearchName].
        /// </summary>
        public string ToString(string format)
        {
            var activity = Activity;
            return format.Replace("[Date]", activity?.Date.ToShortDateString())
                         .Replace("[StartTime]", activity?.Start.ToShortTimeString())
                         .Replace("[Title]", activity?.Title)
                         .Replace("[ActivityType.ShortName]", activity?.ActivityType?.ShortName)
                         .Replace("[Person.SearchName]", Person?.ToString("NS"));
        }

        public override bool Equals(object obj) => obj is ts_DataCast other && other.CastId == CastId;

        public override int GetHashCode() => CastId;

        public override string ToString() => Person + (string.IsNullOrEmpty(Role?.Name) ? string.Empty : " (" + Role.Name + ")");

        public string Description { get; set; }
    }
}
