/*
 * One day of a person in the artistic roster, which joins a stored duty roster entry, if any, with
 * the extra shifts passed in. The cast shifts among them are sorted into firm, cancelled and
 * possible ones. Working time is counted only from the periods of shifts that are neither absences
 * nor cancelled or possible casts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// A day of the artistic roster: the stored duty roster entry, if any, with the person's cast shifts and
    /// absences.
    /// </summary>
    public class DutyRosterEntryForCast : IDataDienstplanEintrag
    {
        private readonly Date m_date;

        public DutyRosterEntryForCast(IDataDienstplanEintrag dutyEntry, Date date, ts_DataContract contract, IEnumerable<IWorkShift> shifts)
        {
            DutyEntry = dutyEntry;
            m_date = date;
            Contract = contract;
            // When there is no stored entry, only the passed shifts remain, and they follow the
            // entry's own shifts. shifts must not be null, or Concat throws.
            Shifts = (dutyEntry?.Shifts ?? new List<IWorkShift>()).Concat(shifts).ToList();
        }

        public IDataDienstplanEintrag DutyEntry { get; }

        public ts_DataContract Contract { get; }

        public DateTime Date => m_date.ToDateTime();

        public Date Date2 => m_date;

        public IList<IWorkShift> Shifts { get; }

        /// <summary>
        /// Only PossibleCastWorkShift items carry a cast shift, so any other shift is skipped.
        /// </summary>
        private IEnumerable<CastShift> CastShifts => Shifts.OfType<PossibleCastWorkShift>().Select(s => s.CastShift);

        /// <summary>
        /// A shift marked as both cancelled and possible appears in both of the other lists and not
        /// in this one.
        /// </summary>
        public IList<CastShift> GetCastShifts() => CastShifts.Where(c => !c.IsPossibleCast && !c.IsCanceled).ToList();

        public IList<CastShift> GetCanceledCastShifts() => CastShifts.Where(c => c.IsCanceled).ToList();

        public IList<CastShift> GetPossibleCastShifts() => CastShifts.Where(c => c.IsPossibleCast).ToList();

        /// <summary>
        /// The minutes of every cast shift are added, whatever its status: a 240-minute entry with
        /// a 180-minute cast gives 420.
        /// </summary>
        public int WorkingMinutesWithPaidOffWorkingMinutes => (DutyEntry?.WorkingMinutesWithPaidOffWorkingMinutes ?? 0) + Shifts.OfType<PossibleCastWorkShift>().Sum(s => s.WorkingMinutes);

        public int OtherWorkingMinutes => DutyEntry?.OtherWorkingMinutes ?? 0;

        public bool HasArbeitszeit() => GetPeriods().Count > 0;

        public bool ContainsFormula(ts_DataTimeAccount.eFormula formula) => DutyEntry?.ContainsFormula(formula) ?? false;

        /// <summary>
        /// The periods of the work shifts and of the casts that are not cancelled.
        /// </summary>
        public IList<Zeitraum> GetPeriods()
        {
            // Possible casts are left out as well as cancelled ones, as are absences and shifts
            // without a period.
            return GetWorkShifts().Where(s => s.Period.HasValue && !s.IsAbsenceType && !(s is PossibleCastWorkShift c && (c.CastShift.IsCanceled || c.CastShift.IsPossibleCast)))
                                  .Select(s => s.Period.Value).ToList();
        }

        public IList<ts_DataDutyRoster.WorkTimeBlock> GetWorkBlocks()
        {
            // A block's minutes are the whole minutes of its period: 10:00 to 13:30 gives 210.
            return GetPeriods().Select(p => new ts_DataDutyRoster.WorkTimeBlock(p, (int)p.GetTimeSpan().TotalMinutes)).ToList();
        }

        public IEnumerable<IWorkShift> GetWorkShifts() => Shifts;

        public IList<IWorkShift> GetAbsenceShifts() => Shifts.Where(s => s.IsAbsenceType).ToList();
    }
}
