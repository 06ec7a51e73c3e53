using System.Collections.Generic;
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
    /// column of its own), the contracts of the department's work areas as rows, and their casts.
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
            bool loadCanceledActivities, bool showActivitiesWithoutCollective, [CanBeNull] IList<ts_DataActivityType> activityTypes,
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
            CastPerAuffManager = new CastPerAuffManager(contracts, activities, showAllCasts);
            if (!showActivitiesWithoutCollective)
            {
                activities = activities.Where(a => CastPerAuffManager.Personen.Any(p => CastPerAuffManager.GetCast(a, p) != null)).ToList();
            }

            DayCols = period.Days.Select(day =>
            {
                var set = new DayColSet(day);
                set.Cols.AddRange(activities.Where(a => a.Start.Date == day).Select(a => new ActivityOrPeriodCol(a, a.Period)));
                if (set.Cols.Count == 0)
                {
                    set.Cols.Add(new ActivityOrPeriodCol(null, new Zeitraum(day, day.AddDays(1).AddTicks(-1))));
                }
                return set;
            }).ToList();
        }

        public ts_DataDepartment Department { get; }

        public Zeitraum Period { get; }

        public CollectivDispositionSettings Settings { get; }

        public IList<DayColSet> DayCols { get; }

        public CastPerAuffManager CastPerAuffManager { get; }

        /// <summary>
        /// The statuses (absences) of the contract's person that overlap the column's period, as texts of the cell.
        /// </summary>
        public void GetAbsentEntry(ActivityOrPeriodCol col, ts_DataContractDepartment contract, ref TsCellSettings cellData, bool forPrint)
        {
            var statuses = ts_DataObject.Load<ts_DataPersStatus>(null, "personid = @p0 and startdate <= @p1 and enddate >= @p2",
                contract.Contract.PersonId, col.Period.End, col.Period.Start);
            if (statuses.Count == 0)
            {
                return;
            }
            cellData.Text = cellData.Text ?? new List<TextElement>();
            cellData.Text.AddRange(statuses.Select(s => new TextElement(null, s.Status) { Format = null }));
        }
    }
}
