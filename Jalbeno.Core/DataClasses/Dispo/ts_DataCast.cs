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
    /// Who plays a role in an activity, under which contract.
    /// </summary>
    [Table("ts_cast", "castid")]
    public class ts_DataCast : ts_DataObject
    {
        private ts_DataActivity m_activity;
        private ts_DataRole m_role;
        private ts_DataContract m_contract;
        private ts_DataCastStatus m_castStatus;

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

        /// <summary>
        /// Setting the contract or the status sets its id; unset, they are read by their id.
        /// </summary>
        public ts_DataContract Contract
        {
            get => m_contract ?? (ContractId.HasValue ? m_contract = Load<ts_DataContract>(null, "contractid = @p0", ContractId.Value).FirstOrDefault() : null);
            set
            {
                m_contract = value;
                ContractId = value?.ContractId;
            }
        }

        public ts_DataCastStatus CastStatus
        {
            get => m_castStatus ?? (CastStatusId.HasValue ? DataObjectCache.Get<ts_DataCastStatus>(CastStatusId.Value) : null);
            set
            {
                m_castStatus = value;
                CastStatusId = value?.CastStatusId;
            }
        }

        public bool IsReplacement { get; set; }
        public bool IsSecret { get; set; }
        public bool IsLocked { get; set; }

        /// <summary>
        /// What the cast counts for (e.g. services); null: the default.
        /// </summary>
        public double? CreditableValue { get; set; }

        /// <summary>
        /// Minutes the person is needed before (negative) or after the activity's start, and likewise at its end.
        /// </summary>
        public int StartOffsetMinutes { get; set; }
        public int EndOffsetMinutes { get; set; }
        public int CastBackColorArgb { get; set; }

        public Color CastBackColor
        {
            get => CastBackColorArgb == 0 ? Color.Empty : Color.FromArgb(CastBackColorArgb);
            set => CastBackColorArgb = value.IsEmpty ? 0 : value.ToArgb();
        }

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
