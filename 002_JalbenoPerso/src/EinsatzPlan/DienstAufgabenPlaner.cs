/*
 * Keeps the activity tasks of one duty roster day in step with its shifts. GetCast reads the day's
 * booked tasks, RemoveOrphanedDuties deletes those no shift overlaps any more, and
 * PlanBestMatchingDuties books new ones for overlapping activities. Both change the database and
 * the Duty's CostUnitWorkingTime list together, so the loaded entry matches what is stored.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// Plans the tasks (jobs of activities) of a duty roster day into its shifts.
    /// </summary>
    public class DienstAufgabenPlaner
    {
        public DienstAufgabenPlaner(ts_DataDutyRoster duty)
        {
            Duty = duty;
        }

        public ts_DataDutyRoster Duty { get; }

        /// <summary>
        /// The tasks booked on the day.
        /// </summary>
        public IList<ts_DataCostUnitWorkingTime> GetCast()
        {
            // An unsaved entry has no stored tasks, so nothing is loaded for it.
            if (Duty.IsNew)
            {
                return new List<ts_DataCostUnitWorkingTime>();
            }
            // Only activity casts count as tasks; other working-time rows of the day are left out.
            return ts_DataDutyRoster_C.LoadCostUnitWorkingTime(new List<ts_DataDutyRoster> { Duty }).OfType<ts_DataCostUnitActivityCast>().Cast<ts_DataCostUnitWorkingTime>().ToList();
        }

        /// <summary>
        /// Deletes the tasks that no shift of the day covers any more.
        /// </summary>
        public void RemoveOrphanedDuties()
        {
            var periods = Duty.GetPeriods();
            foreach (var task in GetCast().ToList())
            {
                // A task is kept when any shift period overlaps it, even partly.
                if (!periods.Any(p => p.OverlapsWith(task.Period)))
                {
                    task.Delete();
                    Duty.CostUnitWorkingTime.Remove(task);
                }
            }
        }

        /// <summary>
        /// Books each activity that overlaps a shift of the day, and has a job fitting the contract, as a task.
        /// </summary>
        public void PlanBestMatchingDuties()
        {
            var contractPerso = Duty.Contract.ContractPerso;
            // Booked activities are skipped, and each new booking is added here, so an activity
            // spanning two shifts is booked once, for the first shift.
            var booked = GetCast().Select(t => t.ActivityId).ToHashSet();
            // Shifts without a period and absence shifts get no tasks.
            foreach (var shift in Duty.WorkShifts.Where(s => s.Period.HasValue && !s.IsAbsenceType))
            {
                var period = shift.Period.Value;
                // Selects activities that start before the shift ends and end after it starts; one
                // only touching an edge is left out.
                var activities = ts_DataObject.Load<ts_DataActivity>(ts_evt.aktConnection, "startdate < @p1 and enddate > @p0", period.Start, period.End)
                                              .Select(DataObjectCache.Merge);
                foreach (var activity in activities.Where(a => !booked.Contains(a.ActivityId)))
                {
                    var job = DienstplanManager.GetBestMatchingActivityJob(activity, Duty, contractPerso);
                    if (job == null)
                    {
                        continue;
                    }
                    // The load condition ensures an overlap. Activity 18:00–23:00 in shift
                    // 19:00–22:00 gives 19:00–22:00, 180 minutes.
                    var overlap = activity.Period.GetOverlappingPeriod(period).Value;
                    var task = new ts_DataCostUnitActivityCast
                    {
                        DutyRosterId = Duty.DutyRosterId,
                        Shift = shift.Shift,
                        StartDate = overlap.Start,
                        EndDate = overlap.End,
                        Minutes = (int)overlap.GetTimeSpan().TotalMinutes,
                        ActivityId = activity.ActivityId,
                        TechnicalJobId = job.TechnicalJobId
                    };
                    task.Save();
                    Duty.CostUnitWorkingTime.Add(task);
                    booked.Add(activity.ActivityId);
                }
            }
        }
    }
}
