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
        public int SeasonId { get; set; }
        public string Name { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }

        public override string ToString() => Name;
    }

    public class ts_DataSeason_C : List<ts_DataSeason>
    {
    }

    [Table("ts_production", "productionid")]
    public class ts_DataProduction : ts_DataObject
    {
        public int ProductionId { get; set; }
        public string Name { get; set; }
        public int? ParentProductionId { get; set; }
        public bool IsSoliRehearsal { get; set; }

        public string Title => Name;

        /// <summary>
        /// The production itself and the productions that are parts of it.
        /// </summary>
        public IEnumerable<ts_DataProductionPart> ProductionParts =>
            new[] { this }.Concat(new ts_DataQuery().Add("parentproductionid = {0}", ProductionId).Load<ts_DataProduction>(ts_evt.aktConnection))
                          .Select(p => new ts_DataProductionPart { ChildProduction = p });

        public override string ToString() => Name;
    }

    public class ts_DataProductionPart
    {
        public ts_DataProduction ChildProduction { get; set; }
    }

    public class ts_DataProduction_C : List<ts_DataProduction>
    {
        /// <summary>
        /// The production that solo rehearsals are planned in; null if there is none.
        /// </summary>
        public static ts_DataProduction GetSoliRehearsalProduction()
        {
            return new ts_DataQuery().Add("issolirehearsal").Load<ts_DataProduction>(ts_evt.aktConnection).FirstOrDefault();
        }
    }

    [Table("ts_role", "roleid")]
    public class ts_DataRole : ts_DataObject
    {
        public int RoleId { get; set; }
        public int? ProductionId { get; set; }
        public string Name { get; set; }

        public ts_DataProduction Production => ProductionId.HasValue ? ts_evt.DataCache.GetDataByPK<ts_DataProduction_C, ts_DataProduction>(ProductionId.Value) : null;

        public override string ToString() => Name;
    }

    public class ts_DataRole_C : List<ts_DataRole>
    {
    }

    [Table("ts_activitytype", "activitytypeid")]
    public class ts_DataActivityType : ts_DataObject
    {
        public int ActivityTypeId { get; set; }
        public string Name { get; set; }
        public ts_DataActivityType_C.ts_BaseCategorys BaseCategory { get; set; }
        public string ShortName { get; set; }
        public string ShortPrintName { get; set; }

        public override bool Equals(object obj) => obj is ts_DataActivityType other && other.ActivityTypeId == ActivityTypeId;

        public override int GetHashCode() => ActivityTypeId;

        public override string ToString() => Name;
    }

    public class ts_DataActivityType_C : List<ts_DataActivityType>
    {
        [Flags]
        public enum ts_BaseCategorys
        {
            None = 0,
            Performance = 1,
            Rehearsal = 2,
            Other = 4
        }

        public ts_DataActivityType_C(TsDBA connection)
        {
            AddRange(new ts_DataQuery().Load<ts_DataActivityType>(connection));
        }
    }

    [Table("ts_location", "locationid")]
    public class ts_DataLocation : ts_DataObject
    {
        public int LocationId { get; set; }
        public string Name { get; set; }
        public bool IsEmptyStage { get; set; }

        public override string ToString() => Name;
    }

    public class ts_DataLocation_C : List<ts_DataLocation>
    {
        public ts_DataLocation_C(TsDBA connection)
        {
            AddRange(new ts_DataQuery().Load<ts_DataLocation>(connection));
        }

        /// <summary>
        /// The placeholder stage that new activities start on.
        /// </summary>
        public static ts_DataLocation GetEmptyStage()
        {
            return new ts_DataQuery().Add("isemptystage").Load<ts_DataLocation>(ts_evt.aktConnection).FirstOrDefault();
        }
    }

    [Table("ts_activity", "activityid")]
    public class ts_DataActivity : ts_DataObject
    {
        private List<ts_DataCast> m_cast;

        public int ActivityId { get; set; }
        public int? ActivityTypeId { get; set; }
        public int? ProductionId { get; set; }
        public int? SeasonId { get; set; }
        public int? LocationId { get; set; }
        public int? OwnerGroupId { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string Title { get; set; }
        public bool IsCanceled { get; set; }

        [NotStored]
        public DateTime Start
        {
            get => StartTime;
            set => StartTime = value;
        }

        [NotStored]
        public DateTime End
        {
            get => EndTime;
            set => EndTime = value;
        }

        public DateTime Date => Start.Date;

        public Zeitraum Period => new Zeitraum(Start, End);

        public ts_DataActivityType ActivityType => ActivityTypeId.HasValue ? ts_evt.DataCache.GetDataByPK<ts_DataActivityType_C, ts_DataActivityType>(ActivityTypeId.Value) : null;

        public ts_DataProduction Production => ProductionId.HasValue ? ts_evt.DataCache.GetDataByPK<ts_DataProduction_C, ts_DataProduction>(ProductionId.Value) : null;

        public ts_DataSeason Season => SeasonId.HasValue ? ts_evt.DataCache.GetDataByPK<ts_DataSeason_C, ts_DataSeason>(SeasonId.Value) : null;

        public ts_DataLocation Location => LocationId.HasValue ? ts_evt.DataCache.GetDataByPK<ts_DataLocation_C, ts_DataLocation>(LocationId.Value) : null;

        /// <summary>
        /// The casts of the activity, read when first asked for; set to null to read them again.
        /// </summary>
        public List<ts_DataCast> Cast
        {
            get => m_cast ?? (m_cast = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter { Activity = this }));
            set => m_cast = value;
        }

        public IList<ts_DataCast> GetCastWithoutCanceled()
        {
            return Cast.Where(c => !c.Canceled).ToList();
        }

        public override string ToString() => (ActivityType?.Name + " " + Start.ToString("g")).Trim();
    }

    public class ts_DataActivity_C : List<ts_DataActivity>
    {
        /// <summary>
        /// The activities that start in the period, by start.
        /// </summary>
        public ts_DataActivity_C(TsDBA connection, Zeitraum period)
        {
            AddRange(new ts_DataQuery().Add("starttime between {0} and {1}", period.Start, period.End).Load<ts_DataActivity>(connection).OrderBy(a => a.Start));
        }
    }

    [Table("ts_cast", "castid")]
    public class ts_DataCast : ts_DataObject
    {
        public int CastId { get; set; }
        public int ActivityId { get; set; }
        public int PersonId { get; set; }
        public int RoleId { get; set; }
        public int YPos { get; set; }
        public int CastOrderIndex { get; set; }

        /// <summary>
        /// When the person is needed; null: from the start or to the end of the activity.
        /// </summary>
        public DateTime? NeedStart { get; set; }
        public DateTime? NeedEnd { get; set; }
        public bool Canceled { get; set; }
        public int? ContractId { get; set; }
        public bool IsCover { get; set; }
        public string Note { get; set; }

        [NotStored]
        public bool IsCanceled
        {
            get => Canceled;
            set => Canceled = value;
        }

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

        /// <summary>
        /// Set once the cast has been deleted from the database.
        /// </summary>
        [NotStored]
        public bool IsDeleted { get; set; }

        public ts_DataPerson Person => ts_evt.DataCache.GetDataByPK<ts_DataPerson_C, ts_DataPerson>(PersonId);

        public ts_DataRole Role => ts_evt.DataCache.GetDataByPK<ts_DataRole_C, ts_DataRole>(RoleId);

        public ts_DataActivity Activity => ts_evt.DataCache.GetDataByPK<ts_DataActivity_C, ts_DataActivity>(ActivityId);

        public override string ToString() => Person + (string.IsNullOrEmpty(Role?.Name) ? string.Empty : " (" + Role.Name + ")");
    }

    public class CastFilter
    {
        public ts_DataActivity Activity { get; set; }
        public ts_DataPerson Person { get; set; }
        public IEnumerable<ts_DataPerson> Persons { get; set; }
        public ts_DataProduction Production { get; set; }

        /// <summary>
        /// Casts of activities that start in the period.
        /// </summary>
        public Zeitraum Period { get; set; }

        /// <summary>
        /// Casts of activities of these owner groups.
        /// </summary>
        public IEnumerable<ts_DataOwnerGroup> Groups { get; set; }

        /// <summary>
        /// Casts of activities whose type has one of these base categories.
        /// </summary>
        public ts_DataActivityType_C.ts_BaseCategorys? BaseCategorys { get; set; }
    }

    public class ts_DataCast_C : List<ts_DataCast>
    {
        public ts_DataCast_C(TsDBA connection, CastFilter filter)
        {
            var query = new ts_DataQuery();
            if (filter.Activity != null)
            {
                query.Add("activityid = {0}", filter.Activity.ActivityId);
            }
            if (filter.Person != null)
            {
                query.Add("personid = {0}", filter.Person.PersonId);
            }
            if (filter.Persons != null)
            {
                query.Add("personid = ANY({0})", (object)ts_DataQuery.Ids(filter.Persons, p => p.PersonId));
            }
            if (filter.Production != null)
            {
                query.Add("activityid in (select activityid from ts_activity where productionid = {0})", filter.Production.ProductionId);
            }
            if (filter.Period != null)
            {
                query.Add("activityid in (select activityid from ts_activity where starttime between {0} and {1})", filter.Period.Start, filter.Period.End);
            }
            if (filter.Groups != null)
            {
                query.Add("activityid in (select activityid from ts_activity where ownergroupid = ANY({0}))", (object)ts_DataQuery.Ids(filter.Groups, g => g.OwnerGroupId));
            }
            if (filter.BaseCategorys.HasValue)
            {
                query.Add("activityid in (select a.activityid from ts_activity a join ts_activitytype t on t.activitytypeid = a.activitytypeid where t.basecategory & {0} <> 0)", (int)filter.BaseCategorys.Value);
            }
            AddRange(query.Load<ts_DataCast>(connection).OrderBy(c => c.YPos).ThenBy(c => c.CastOrderIndex));
        }
    }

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
    }

    public class BasicCastFilter
    {
        public ts_DataProduction Production { get; set; }
        public IEnumerable<ts_DataProduction> Productions { get; set; }
        public ts_DataSeason Season { get; set; }
        public ts_DataPerson Person { get; set; }
        public IEnumerable<ts_DataPerson> Persons { get; set; }
        public IEnumerable<ts_DataOwnerGroup> OwnerGroups { get; set; }
        public ts_DataOwnerGroup OwnerGroup { get; set; }

        /// <summary>
        /// Only basic casts of no season or of a season overlapping the period.
        /// </summary>
        public DatePeriod Period { get; set; }

        /// <summary>
        /// Only positions up to this one; 0: all.
        /// </summary>
        public int UpToUnderstudyPosition { get; set; }
    }

    public class ts_DataBasicCast_C : List<ts_DataBasicCast>
    {
        private readonly TsDBA m_connection;

        public ts_DataBasicCast_C(TsDBA connection, BasicCastFilter filter)
        {
            m_connection = connection;
            var query = new ts_DataQuery();
            if (filter.Production != null)
            {
                query.Add("productionid = {0}", filter.Production.ProductionId);
            }
            if (filter.Productions != null)
            {
                query.Add("productionid = ANY({0})", (object)ts_DataQuery.Ids(filter.Productions, p => p.ProductionId));
            }
            if (filter.Season != null)
            {
                query.Add("seasonid = {0}", filter.Season.SeasonId);
            }
            if (filter.Person != null)
            {
                query.Add("personid = {0}", filter.Person.PersonId);
            }
            if (filter.Persons != null)
            {
                query.Add("personid = ANY({0})", (object)ts_DataQuery.Ids(filter.Persons, p => p.PersonId));
            }
            if (filter.OwnerGroups != null)
            {
                query.Add("ownergroupid = ANY({0})", (object)ts_DataQuery.Ids(filter.OwnerGroups, g => g.OwnerGroupId));
            }
            if (filter.OwnerGroup != null)
            {
                query.Add("ownergroupid = {0}", filter.OwnerGroup.OwnerGroupId);
            }
            if (filter.Period != null)
            {
                query.Add("(seasonid is null or seasonid in (select seasonid from ts_season where startdate <= {0} and enddate >= {1}))", filter.Period.End, filter.Period.Start);
            }
            if (filter.UpToUnderstudyPosition > 0)
            {
                query.Add("groupposition <= {0}", filter.UpToUnderstudyPosition);
            }
            AddRange(query.Load<ts_DataBasicCast>(connection).OrderBy(b => b.GroupPosition));
        }

        /// <summary>
        /// Reads the persons of all basic casts at once.
        /// </summary>
        /// <summary>
        /// Reads the roles of the entries.
        /// </summary>
        public void LoadRoles()
        {
            foreach (var basicCast in this)
            {
                _ = basicCast.Role;
            }
        }

        public void LoadPersons()
        {
            new ts_DataQuery().Add("personid = ANY({0})", (object)this.Select(b => b.PersonId).Distinct().ToArray()).Load<ts_DataPerson>(m_connection);
        }
    }

    /// <summary>
    /// A role that a person can play in a production.
    /// </summary>
    [Table("ts_castrepertoire", "castrepertoireid")]
    public class ts_DataCastRepertoire : ts_DataObject
    {
        public int CastRepertoireId { get; set; }
        public int? ProductionId { get; set; }
        public int PersonId { get; set; }
        public int RoleId { get; set; }

        public ts_DataRole Roles => ts_evt.DataCache.GetDataByPK<ts_DataRole_C, ts_DataRole>(RoleId);
    }

    public class RepertoireFilter
    {
        public ts_DataProduction Production { get; set; }
        public ts_DataPerson Person { get; set; }
    }

    public class ts_DataCastRepertoire_C : List<ts_DataCastRepertoire>
    {
        public ts_DataCastRepertoire_C(TsDBA connection, RepertoireFilter filter)
        {
            var query = new ts_DataQuery();
            if (filter.Production != null)
            {
                query.Add("productionid = {0}", filter.Production.ProductionId);
            }
            if (filter.Person != null)
            {
                query.Add("personid = {0}", filter.Person.PersonId);
            }
            AddRange(query.Load<ts_DataCastRepertoire>(connection));
        }
    }

    /// <summary>
    /// A person in a role at a position, as picked in the cast dialogs.
    /// </summary>
    public class CastInfo
    {
        public CastInfo(ts_DataPerson person, ts_DataRole role, int yPos, int castOrderIndex)
        {
            Person = person;
            Role = role;
            YPos = yPos;
            CastOrderIndex = castOrderIndex;
        }

        public ts_DataPerson Person { get; }
        public ts_DataRole Role { get; }
        public int YPos { get; }
        public int CastOrderIndex { get; }

        public override string ToString() => Person + (string.IsNullOrEmpty(Role?.Name) ? string.Empty : " (" + Role.Name + ")");
    }
}
