/*
 * Models an activity of the plan, with the lists and filters used to read casts, locations and
 * cast repertoire. The activity takes its type, production, season and location from objects set
 * on it, else from the data cache by id. It reads its casts on first use through ts_DataCast_C
 * with itself as filter, and keeps the technical jobs it adds in a local list until Save writes
 * them after the activity. Change tracking covers only Title, Start and End, and works only after
 * AcceptChanges has taken a snapshot. ts_DataCast_C turns each set CastFilter property into a
 * query condition and drops canceled rows in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// An activity of the plan (performance, rehearsal, ...) at a location (stage); related rows are read from the
    /// caches on first use unless ts_DataActivity_C has filled them.
    /// </summary>
    [Table("ts_activity", "activityid")]
    public class ts_DataActivity : ts_DataObject
    {
        /// <summary>
        /// Null until Cast is first read; assigning null through Cast makes the next read query
        /// again.
        /// </summary>
        private List<ts_DataCast> m_cast;
        /// <summary>
        /// When set, these four fields win over the cache lookup by id; while null, each getter
        /// falls back to the cache.
        /// </summary>
        private ts_DataActivityType m_activityType;
        private ts_DataProduction m_production;
        private ts_DataSeason m_season;
        private ts_DataLocation m_location;
        /// <summary>
        /// The snapshot of Title, Start and End taken by AcceptChanges. While it is null, IsDirty
        /// is false and RejectChanges does nothing.
        /// </summary>
        private object[] m_loaded;
        /// <summary>
        /// Holds the jobs added by AddTechnicalJob. Each read of TechnicalJobs replaces it with the
        /// cached jobs of this activity plus the unsaved ones, and Save saves whatever it holds
        /// then.
        /// </summary>
        private List<ts_DataTechnicalJob> m_technicalJobs = new List<ts_DataTechnicalJob>();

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
        public int? PriceCategoryId { get; set; }
        public int? CostUnitId { get; set; }

        /// <summary>
        /// Start and StartDate both read and write StartTime, and End and EndDate both read and
        /// write EndTime, so every name changes the one value; only the aliases carry NotStored.
        /// </summary>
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

        /// <summary>
        /// Drops the time of day, so a start at 19:30 gives midnight of the same day.
        /// </summary>
        public DateTime Date => Start.Date;

        [NotStored]
        public DateTime StartDate
        {
            get => StartTime;
            set => StartTime = value;
        }

        [NotStored]
        public DateTime EndDate
        {
            get => EndTime;
            set => EndTime = value;
        }

        /// <summary>
        /// Another name for LocationId, in the same way that Stage is another name for Location.
        /// </summary>
        [NotStored]
        public int? StageId
        {
            get => LocationId;
            set => LocationId = value;
        }

        /// <summary>
        /// Built anew from Start and End on each read.
        /// </summary>
        public Zeitraum Period => new Zeitraum(Start, End);

        /// <summary>
        /// The key value, the same as ActivityId.
        /// </summary>
        public int PrimaryKeyValue => ActivityId;

        public ts_DataActivityType ActivityType
        {
            // The cache result is not kept in m_activityType, so each read asks the cache again; a
            // null ActivityTypeId gives null. Production, Season and Location resolve in the same
            // way.
            get => m_activityType ?? (ActivityTypeId.HasValue ? ts_evt.DataCache.GetDataByPK<ts_DataActivityType_C, ts_DataActivityType>(ActivityTypeId.Value) : null);
            // Assigning an instance does not change ActivityTypeId; assigning null brings back the
            // lookup by id.
            set => m_activityType = value;
        }

        public ts_DataProduction Production
        {
            get => m_production ?? (ProductionId.HasValue ? ts_evt.DataCache.GetDataByPK<ts_DataProduction_C, ts_DataProduction>(ProductionId.Value) : null);
            set => m_production = value;
        }

        public ts_DataSeason Season
        {
            get => m_season ?? (SeasonId.HasValue ? ts_evt.DataCache.GetDataByPK<ts_DataSeason_C, ts_DataSeason>(SeasonId.Value) : null);
            set => m_season = value;
        }

        public ts_DataLocation Location
        {
            get => m_location ?? (LocationId.HasValue ? ts_evt.DataCache.GetDataByPK<ts_DataLocation_C, ts_DataLocation>(LocationId.Value) : null);
            set => m_location = value;
        }

        /// <summary>
        /// The location, as the stage the activity plays on.
        /// </summary>
        public ts_DataLocation Stage
        {
            // Reads and writes go through Location, so m_location and the LocationId lookup apply
            // here as well.
            get => Location;
            set => Location = value;
        }

        public ts_DataVariant Variant { get; set; }
        public ts_DataPriceCategory PriceCategory { get; set; }
        public ts_DataCostUnit CostUnit { get; set; }
        public ts_DataActivityDetails AuffDetails { get; set; }
        public List<ts_DataActivityBreak> Breaks { get; set; } = new List<ts_DataActivityBreak>();
        public List<ts_DataActivitySubscription> Subscriptions { get; set; } = new List<ts_DataActivitySubscription>();
        public ts_DataActivityCosts_C Costs { get; set; } = new ts_DataActivityCosts_C();

        /// <summary>
        /// The price category of the details, else the activity's own.
        /// </summary>
        public ts_DataPriceCategory EffectivPriceCategory => AuffDetails?.PriceCategory ?? PriceCategory;

        public ts_DataSeatingPlan SeatingPlan => AuffDetails?.SpecialSeatingPlan;

        /// <summary>
        /// The seats of the details, else those of the seating plan.
        /// </summary>
        public int? EffectivPlaces => AuffDetails?.NumberOfSeats ?? SeatingPlan?.Places;

        /// <summary>
        /// The casts of the activity, read when first asked for; set to null to read them again.
        /// </summary>
        public List<ts_DataCast> Cast
        {
            // The first read filters on this activity only. WithCanceledCast is unset, so canceled
            // casts are included, and rows come ordered by YPos, then CastOrderIndex.
            get => m_cast ?? (m_cast = new ts_DataCast_C(ts_evt.aktConnection, new CastFilter { Activity = this }));
            set => m_cast = value;
        }

        public IList<ts_DataCast> GetCastWithoutCanceled()
        {
            // Filters in memory over Cast, so the first call also runs the cast query.
            return Cast.Where(c => !c.Canceled).ToList();
        }

        /// <summary>
        /// Compares value by value with Equals. With a snapshot of title "A" and Title then changed
        /// to "B", it is dirty; setting "A" back makes it clean again.
        /// </summary>
        public bool IsDirty => m_loaded != null && !m_loaded.SequenceEqual(Values());

        /// <summary>
        /// Sets the baseline for IsDirty and RejectChanges; until the first call, no change is
        /// seen.
        /// </summary>
        public void AcceptChanges() => m_loaded = Values();

        public void RejectChanges()
        {
            if (m_loaded == null)
            {
                return;
            }
            // Only Title, Start and End are restored; every other property keeps its edits.
            Title = (string)m_loaded[0];
            Start = (DateTime)m_loaded[1];
            End = (DateTime)m_loaded[2];
        }

        private object[] Values() => new object[] { Title, Start, End };

        /// <summary>
        /// With no activity type, Trim removes the leading space and leaves only the start in the
        /// current culture's "g" format.
        /// </summary>
        public override string ToString() => (ActivityType?.Name + " " + Start.ToString("g")).Trim();

        public int ActivityStatusType { get; set; }

        public Date Date2 => Jalbeno.Framework.Tools.Date.FromDateTime(StartDate);

        public string ProductionCode => Production?.Code;

        /// <summary>
        /// Falls back to a new default BackAndForeColor when there is no activity type or the type
        /// has no colours.
        /// </summary>
        public BackAndForeColor Colors => ActivityType?.Colors ?? new BackAndForeColor();

        /// <summary>
        /// The title shows in the production's performance colour.
        /// </summary>
        public BackAndForeColor ColorsTitle => Production == null ? Colors : new BackAndForeColor(Production.FormatSettings.PerformanceBackColor, System.Drawing.Color.Empty);

        /// <summary>
        /// IsCanceled, or status 3 (Abgesagt), gives AppStatusDeleted whatever else is set. Status
        /// 0 (Fest) gives Busy, and 1, 2 or any other value gives Tentative.
        /// </summary>
        public eAppStatus AppStatus => IsCanceled || ActivityStatusType == (int)ts_AuffStatus.Abgesagt ? eAppStatus.AppStatusDeleted
            : ActivityStatusType == (int)ts_AuffStatus.Fest ? eAppStatus.Busy : eAppStatus.Tentative;

        /// <summary>
        /// IsCanceled wins over the stored status; otherwise the int is cast unchecked to
        /// ts_AuffStatus.
        /// </summary>
        public ts_DataActivityStatus ActivityStatus => new ts_DataActivityStatus(IsCanceled ? ts_AuffStatus.Abgesagt : (ts_AuffStatus)ActivityStatusType);

        /// <summary>
        /// The jobs of the activity, with those added and not yet saved; Save saves the jobs last read here.
        /// </summary>
        public IList<ts_DataTechnicalJob> TechnicalJobs =>
            m_technicalJobs = DataObjectCache.All<ts_DataTechnicalJob>().Where(j => j.ActivityId == ActivityId).Concat(m_technicalJobs.Where(j => j.TechnicalJobId == 0)).ToList();

        /// <summary>
        /// A new job of the activity for the role, saved with the activity.
        /// </summary>
        public ts_DataTechnicalJob AddTechnicalJob(ts_DataRole role)
        {
            // The job copies the ActivityId as it is now, and Save sets it again. Start and End
            // are copied once and do not follow later changes to the activity. A null role throws
            // here.
            var job = new ts_DataTechnicalJob { ActivityId = ActivityId, RoleId = role.RoleId, StartDate = Start, EndDate = End };
            // Added only to the local list; TechnicalJobs keeps it through the TechnicalJobId == 0
            // filter.
            m_technicalJobs.Add(job);
            return job;
        }

        /// <summary>
        /// The new modifier hides the base Save, so a call through a ts_DataObject reference does
        /// not save the jobs. The activity is saved first, and each job then takes ActivityId as it
        /// stands after that save.
        /// </summary>
        public new void Save(TsDBA db = null)
        {
            base.Save(db);
            foreach (var job in m_technicalJobs)
            {
                job.ActivityId = ActivityId;
                job.Save(db);
            }
        }

        /// <summary>
        /// "times" gives the start and end time, "stage.shortname" the stage, e.g. "times stage.shortname".
        /// </summary>
        public string ToString(string format)
        {
            // Plain text replacement, so "times" is replaced wherever it appears in the format. A
            // null ShortName gives empty text, and Trim drops the space that this leaves.
            return format.Replace("times", Period.ToString("HH:mm")).Replace("stage.shortname", Stage.ShortName ?? string.Empty).Trim();
        }
    }

    /// <summary>
    /// Holds one child production; the parameterless constructor leaves it null to be set later.
    /// </summary>
    public class ts_DataProductionPart
    {
        public ts_DataProductionPart()
        {
        }

        public ts_DataProductionPart(ts_DataProduction childProduction)
        {
            ChildProduction = childProduction;
        }

        public ts_DataProduction ChildProduction { get; set; }
    }

    /// <summary>
    /// Locations read through ts_DataQuery; the parameterless constructor uses
    /// ts_evt.aktConnection.
    /// </summary>
    public class ts_DataLocation_C : List<ts_DataLocation>
    {
        public ts_DataLocation_C()
            : this(ts_evt.aktConnection)
        {
        }

        public ts_DataLocation_C(TsDBA connection)
        {
            AddRange(new ts_DataQuery().Load<ts_DataLocation>(connection));
        }

        /// <summary>
        /// The placeholder stage that new activities start on.
        /// </summary>
        public static ts_DataLocation GetEmptyStage()
        {
            // Loads with the isemptystage condition and returns the first match, or null when
            // there is none.
            return new ts_DataQuery().Add("isemptystage").Load<ts_DataLocation>(ts_evt.aktConnection).FirstOrDefault();
        }
    }

    /// <summary>
    /// Read by ts_DataCast_C, where each non-null property adds one condition and an unset property
    /// adds none.
    /// </summary>
    public class CastFilter
    {
        public ts_DataActivity Activity { get; set; }
        public ts_DataPerson Person { get; set; }
        public IEnumerable<ts_DataPerson> Persons { get; set; }
        public ts_DataProduction Production { get; set; }

        /// <summary>
        /// Casts of activities that start in the period.
        /// </summary>
        public Zeitraum? Period { get; set; }

        /// <summary>
        /// Casts of activities of these owner groups.
        /// </summary>
        public IEnumerable<ts_DataOwnerGroup> Groups { get; set; }

        /// <summary>
        /// Casts of activities whose type has one of these base categories.
        /// </summary>
        public ts_DataActivityType_C.ts_BaseCategorys? BaseCategorys { get; set; }

        public bool PreloadActivities { get; set; }

        /// <summary>
        /// False: without canceled casts; not set: all.
        /// </summary>
        public bool? WithCanceledCast { get; set; }

        /// <summary>
        /// False: without casts of canceled activities; not set: all.
        /// </summary>
        public bool? WithCanceledActivities { get; set; }
    }

    public class ts_DataCast_C : List<ts_DataCast>
    {
        /// <summary>
        /// A filter with every property null adds no condition to the query.
        /// </summary>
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
                // The cast to object makes the id array bind to {0} as one value.
                query.Add("personid = ANY({0})", (object)ts_DataQuery.Ids(filter.Persons, p => p.PersonId));
            }
            if (filter.Production != null)
            {
                query.Add("activityid in (select activityid from ts_activity where productionid = {0})", filter.Production.ProductionId);
            }
            if (filter.Period != null)
            {
                // SQL between includes both ends, so an activity that starts exactly at Period.End
                // counts.
                query.Add("activityid in (select activityid from ts_activity where starttime between {0} and {1})", filter.Period.Value.Start, filter.Period.Value.End);
            }
            if (filter.Groups != null)
            {
                query.Add("activityid in (select activityid from ts_activity where ownergroupid = ANY({0}))", (object)ts_DataQuery.Ids(filter.Groups, g => g.OwnerGroupId));
            }
            if (filter.BaseCategorys.HasValue)
            {
                // Matches when the type's base category shares any bit with the filter. For
                // example, a filter of 3 matches 1, 2 or 3, but not 4.
                query.Add("activityid in (select a.activityid from ts_activity a join ts_activitytype t on t.activitytypeid = a.activitytypeid where t.basecategory & {0} <> 0)", (int)filter.BaseCategorys.Value);
            }
            // Only an explicit false removes canceled casts or casts of canceled activities; null
            // or true keep them. A cast whose Activity is null stays even when canceled activities
            // are excluded.
            AddRange(query.Load<ts_DataCast>(connection)
                          .Where(c => filter.WithCanceledCast != false || !c.IsCanceled)
                          .Where(c => filter.WithCanceledActivities != false || c.Activity == null || !c.Activity.IsCanceled)
                          .OrderBy(c => c.YPos).ThenBy(c => c.CastOrderIndex));
        }

        public ts_DataActivity_C LoadActivities(ActivityFilter.PreLoading preLoad)
        {
            // The casts' activity ids go to ActivityFilter's id-string constructor, so the
            // activities load by id whatever their period, with the given preloading.
            return new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(this.JoinIdString(c => c.ActivityId)) { Preload = preLoad });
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

        /// <summary>
        /// One role, looked up in the data cache by RoleId on each read.
        /// </summary>
        public ts_DataRole Roles => ts_evt.DataCache.GetDataByPK<ts_DataRole_C, ts_DataRole>(RoleId);
    }

    public class RepertoireFilter
    {
        public ts_DataProduction Production { get; set; }
        public ts_DataPerson Person { get; set; }
    }

    public class ts_DataCastRepertoire_C : List<ts_DataCastRepertoire>
    {
        /// <summary>
        /// A null filter property adds no condition, so an empty filter loads without a condition.
        /// </summary>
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

        /// <summary>
        /// A person shown as "X" with role "Hamlet" gives "X (Hamlet)"; with no role or an empty
        /// role name, only the person's text is left.
        /// </summary>
        public override string ToString() => Person + (string.IsNullOrEmpty(Role?.Name) ? string.Empty : " (" + Role.Name + ")");
    }
}
