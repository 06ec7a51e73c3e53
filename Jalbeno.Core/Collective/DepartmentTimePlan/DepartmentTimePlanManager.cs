using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Collective.DepartmentTimePlan
{
    /// <summary>
    /// The department time plan of a period: one column per activity of each day (a day without activity gets one
    /// column of its own, unless the plan is of one production), the contracts of the department's work areas as rows,
    /// and their casts.
    /// </summary>
    public class DepartmentTimePlanManager
    {
        /// <param name="production">Only this production's activities; null: all.</param>
        /// <param name="workAreas">Only these work areas; null or empty: all of the department.</param>
        /// <param name="showActivitiesWithoutCollective">False: only activities in which a person of the rows is cast.</param>
        /// <param name="activityTypes">Only activities of these types; null: all.</param>
        /// <param name="contracts">The rows' contracts; null: those of the work areas in the period.</param>
        public DepartmentTimePlanManager(ts_DataDepartment department, ICastService castService, Zeitraum period, [CanBeNull] ts_DataProduction production,
            CollectivDispositionSettings settings, [CanBeNull] IList<ts_DataWorkArea> workAreas, bool filterProductionContracts, bool filterRoles, bool showAllCasts,
            bool loadCanceledActivities, bool showActivitiesWithoutCollective, [CanBeNull] IEnumerable<ts_DataActivityType> activityTypes,
            [CanBeNull] IEnumerable<ts_DataContractDepartment> contracts = null, IColorService colorService = null,
            IActivityDepartmentInformationService activityDepartmentInformation = null)
        {
            Department = department;
            Period = period;
            Settings = settings;

            var workAreaIds = (workAreas != null && workAreas.Count > 0 ? workAreas : department.WorkAreas).Select(w => w.WorkAreaId).ToArray();
            contracts = contracts ?? ts_DataObject.Load<ts_DataContractDepartment>(null, "workareaid = any(@p0) and startdate <= @p1 and enddate >= @p2",
                workAreaIds, period.End, period.Start);

            var activities = ts_DataObject.Load<ts_DataActivity>(null, "starttime >= @p0 and starttime <= @p1", period.Start, period.End)
                                          .Where(a => production == null || a.ProductionId == production.ProductionId)
                                          .Where(a => loadCanceledActivities || !a.IsCanceled)
                                          .Where(a => activityTypes == null || activityTypes.Any(t => t.ActivityTypeId == a.ActivityTypeId))
                                          .OrderBy(a => a.Start).ToList();
            if (filterProductionContracts && production != null)
            {
                contracts = contracts.Where(c => c.Contract.GetProductionAssignments().Any(a => a.ProductionId == production.ProductionId));
            }
            CastPerAuffManager = new CastPerAuffManager(contracts, activities, showAllCasts, castService);
            if (!showActivitiesWithoutCollective)
            {
                activities = activities.Where(a => CastPerAuffManager.Personen.Any(p => CastPerAuffManager.GetCast(a, p) != null)).ToList();
            }

            DayCols = period.Days.Select(day =>
            {
                var set = new DayColSet(day);
                set.Cols.AddRange(activities.Where(a => a.Start.Date == day).Select(a => new ActivityOrPeriodCol(a, a.Period)));
                if (set.Cols.Count == 0 && production == null)
                {
                    set.Cols.Add(new ActivityOrPeriodCol(null, new Zeitraum(day, day.AddDays(1).AddTicks(-1))));
                }
                return set;
            }).Where(set => set.Cols.Count > 0).ToList();
        }

        public ts_DataDepartment Department { get; }

        public Zeitraum Period { get; }

        public CollectivDispositionSettings Settings { get; }

        public IList<DayColSet> DayCols { get; }

        public CastPerAuffManager CastPerAuffManager { get; }

        private Dictionary<(int ActivityId, int WorkAreaId), (int count, string detailedNeeds)> m_workAreaNeeds;
        private ILookup<int, ts_DataPersStatus> m_statuses;

        /// <summary>
        /// The number of activity and day columns.
        /// </summary>
        public int ColsCount() => DayCols.Sum(d => d.Cols.Count);

        public Dictionary<ts_DataContract, List<ts_DataCast>> GetCastByContract() => CastPerAuffManager.GetCastByContract();

        /// <summary>
        /// The persons each work area has to provide for each activity of the plan, with the roles they are needed in.
        /// </summary>
        public Dictionary<(int ActivityId, int WorkAreaId), (int count, string detailedNeeds)> WorkAreaNeedsDict =>
            m_workAreaNeeds ?? (m_workAreaNeeds = DayCols.SelectMany(d => d.Cols).Where(c => c.Activity != null).Select(c => c.Activity)
                                                         .SelectMany(a => CastPerAuffManager.WorkAreaContracts.Select(w => (a, w.Key)))
                                                         .ToDictionary(x => (x.a.ActivityId, x.Key.WorkAreaId), x => GetDetailedWorkAreaNeeds(x.a, x.Key)));

        /// <summary>
        /// The persons the work area has to provide for the activity: for each role of the production of the
        /// department's owner group and the work area's category, the persons of its jobs in the activity, else its
        /// own count.
        /// </summary>
        public (int count, string detailedNeeds) GetDetailedWorkAreaNeeds(ts_DataActivity activity, ts_DataWorkArea workArea)
        {
            if (activity.Production == null)
            {
                return (0, string.Empty);
            }
            var jobs = activity.TechnicalJobs;
            var needs = activity.Production.Roles.Where(r => r.OwnerGroupId == Department.OwnerGroupId && r.QualificationCategory == workArea.QualificationCategory)
                                .Select(r => (role: r, count: jobs.Any(j => j.RoleId == r.RoleId) ? jobs.Where(j => j.RoleId == r.RoleId).Sum(j => j.PersonCount) : r.PersonCount))
                                .Where(n => n.count > 0).ToList();
            return (needs.Sum(n => n.count), string.Join(Environment.NewLine, needs.Select(n => n.role.Name + ": " + n.count)));
        }

        /// <summary>
        /// The person's uncancelled statuses that overlap the period.
        /// </summary>
        public IEnumerable<ts_DataPersStatus> GetPersstatus(ts_DataPerson person, Zeitraum period)
        {
            m_statuses = m_statuses ?? ts_DataObject.Load<ts_DataPersStatus>(null, "personid = any(@p0) and startdate <= @p1 and enddate >= @p2 and not iscanceled",
                CastPerAuffManager.Personen.Select(p => p.PersonId).ToArray(), Period.End, Period.Start).ToLookup(s => s.PersonId);
            return m_statuses[person.PersonId].Where(s => s.StartDate <= period.End && s.EndDate >= period.Start);
        }

        /// <summary>
        /// The person has no status in the period.
        /// </summary>
        public bool HasNoLeave(Zeitraum period, ts_DataPerson person) => !GetPersstatus(person, period).Any();

        /// <summary>
        /// The statuses (absences) of the contract's person that overlap the column's period, as texts of the cell.
        /// </summary>
        public void GetAbsentEntry(ActivityOrPeriodCol col, ts_DataContractDepartment contract, ref TsCellSettings cellData, bool forPrint)
        {
            var statuses = GetPersstatus(contract.Contract.Person, col.Period).ToList();
            if (statuses.Count == 0)
            {
                return;
            }
            cellData.Text = cellData.Text ?? new List<TextElement>();
            cellData.Text.AddRange(statuses.Select(s => new TextElement(null, s.StatusTyp?.ShortCut ?? s.Status) { Format = null }));
        }

        /// <summary>
        /// The cell of the contract's row in the column: the person's statuses, then a text per cast as the display
        /// style and settings have it (cover casts in italics, cancelled ones struck out).
        /// </summary>
        public TsCellSettings CastTextFunction(ActivityOrPeriodCol col, ts_DataContractDepartment contract)
        {
            var cellData = new TsCellSettings();
            GetAbsentEntry(col, contract, ref cellData, false);
            var casts = col.Activity == null ? null : CastPerAuffManager.GetCast(col.Activity, contract.Contract.Person);
            if (casts == null)
            {
                return cellData;
            }
            cellData.Text = cellData.Text ?? new List<TextElement>();
            foreach (var cast in casts)
            {
                var role = string.IsNullOrEmpty(cast.Role?.Name) ? null : cast.Role.ShortName ?? cast.Role.Name;
                var text = Settings.EnsembleCastDisplayStyle == EnsembleCastDisplayStyle.RolesPerCast ? role ?? "X"
                    : Settings.EnsembleCastDisplayStyle == EnsembleCastDisplayStyle.CastsWithRoles && role != null ? "X " + role : "X";
                if (Settings.DisplayCastStatus && cast.CastStatus != null)
                {
                    text += " " + cast.CastStatus.NameShort;
                }
                if (Settings.DisplayCastNotes && !string.IsNullOrEmpty(cast.Note))
                {
                    text += " " + cast.Note;
                }
                var style = cast.IsCanceled ? FontStyle.Strikeout : cast.IsCover ? FontStyle.Italic : FontStyle.Regular;
                cellData.Text.Add(new TextElement(null, (cellData.Text.Count > 0 ? " " : string.Empty) + text)
                                  {
                                      Format = style == FontStyle.Regular ? null : new TsFormat { Font = new Font(FontFamily.GenericSansSerif, 10, style) }
                                  });
            }
            return cellData;
        }

        /// <summary>
        /// A line per cast of the contract's person in the column's activity: role, production, status and note.
        /// </summary>
        public string GetCastTooltip(ActivityOrPeriodCol col, ts_DataContractDepartment contract)
        {
            var casts = col.Activity == null ? null : CastPerAuffManager.GetCast(col.Activity, contract.Contract.Person);
            return casts == null ? string.Empty
                : string.Join(Environment.NewLine, casts.Select(c => string.Join(" - ", new[] { c.Role?.Name, c.Role?.Production?.Name, c.CastStatus?.Name, c.Note }
                                                                                            .Where(t => !string.IsNullOrEmpty(t)))));
        }
    }
}
