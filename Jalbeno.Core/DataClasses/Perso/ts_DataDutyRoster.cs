using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A day of a contract in a duty roster of one roster type: up to three shifts (period, shift type,
    /// note) and the working time calculated from them.
    /// </summary>
    [Table("ts_dutyroster", "dutyrosterid")]
    public class ts_DataDutyRoster : ts_DataObject, IDataDienstplanEintrag, IDutyRoster
    {
        /// <summary>
        /// A span of work: one shift with a period that is no absence.
        /// </summary>
        public class WorkTimeBlock
        {
            public WorkTimeBlock(Zeitraum period, int paidWorkTime)
            {
                Period = period;
                PaidWorkTime = paidWorkTime;
            }

            public Zeitraum Period { get; }

            public DateTime Start => Period.Start;

            public DateTime End => Period.End;

            public int PaidWorkTime { get; }
        }

        public enum UseCreditableWorkingTime
        {
            No,
            Yes
        }

        public enum PlanningStatus
        {
            Planned,
            Confirmed
        }

        private Dictionary<PropertyInfo, object> m_original;
        private ts_DataContract m_contract;
        private ts_DataRosterType m_rosterType;
        private List<ts_DataCostUnitWorkingTime> m_costUnitWorkingTime;
        private readonly Dictionary<ts_Schicht, WorkShift> m_workShifts = new Dictionary<ts_Schicht, WorkShift>();

        public int DutyRosterId { get; set; }

        public int ContractId { get; set; }

        public int DutyRosterTypeId { get; set; }

        public DateTime Date { get; set; }

        public DateTime? Shift1Start { get; set; }
        public DateTime? Shift1End { get; set; }
        public int? Shift1TypeId { get; set; }
        public string Shift1Note { get; set; }

        public DateTime? Shift2Start { get; set; }
        public DateTime? Shift2End { get; set; }
        public int? Shift2TypeId { get; set; }
        public string Shift2Note { get; set; }

        public DateTime? Shift3Start { get; set; }
        public DateTime? Shift3End { get; set; }
        public int? Shift3TypeId { get; set; }
        public string Shift3Note { get; set; }

        /// <summary>
        /// The note of the day.
        /// </summary>
        public string Note { get; set; }

        public int TotalWorkingMinutes { get; set; }

        public int RegularWorkingTimeMinutes { get; set; }

        public bool RegularWorkingTimeIsManual { get; set; }

        public int PaidOffWorkingMinutes { get; set; }

        public int OtherWorkingMinutes { get; set; }

        public double DayOffCount { get; set; }

        public double DayOffCredit { get; set; }

        public bool IsDayOffCountManual { get; set; }

        public bool IsDayOffCreditManual { get; set; }

        public bool IsLocked { get; set; }

        public bool HasNoBreak { get; set; }

        public Date Date2 => Framework.Tools.Date.FromDateTime(Date);

        public ts_DataContract Contract
        {
            get => m_contract ?? (m_contract = ContractId == 0 ? null : DataObjectCache.Get<ts_DataContract>(ContractId));
            set
            {
                m_contract = value;
                ContractId = value?.ContractId ?? 0;
            }
        }

        public ts_DataRosterType DutyRosterTypes
        {
            get => m_rosterType ?? (m_rosterType = ts_DataRosterType_C.GetById(DutyRosterTypeId));
            set
            {
                m_rosterType = value;
                DutyRosterTypeId = value?.RosterTypeId ?? 0;
            }
        }

        public int WorkingMinutesWithPaidOffWorkingMinutes => TotalWorkingMinutes + PaidOffWorkingMinutes;

        public bool IsNew => DutyRosterId == 0;

        public bool IsDirty => IsNew || m_original == null || Columns().Any(p => !Equals(p.GetValue(this), m_original[p]));

        /// <summary>
        /// True when a shift period or shift type differs from the loaded values.
        /// </summary>
        public bool ShiftTimesChanged => IsNew || m_original == null ||
                                         Columns().Where(p => p.Name.StartsWith("Shift") && !p.Name.EndsWith("Note")).Any(p => !Equals(p.GetValue(this), m_original[p]));

        public List<ts_DataCostUnitWorkingTime> CostUnitWorkingTime => m_costUnitWorkingTime ?? (m_costUnitWorkingTime = new List<ts_DataCostUnitWorkingTime>());

        public List<ts_DataBonusValue> ZulagenWert { get; } = new List<ts_DataBonusValue>();

        public IEnumerable<WorkShift> WorkShifts => new[] { ts_Schicht.Früh, ts_Schicht.Spät, ts_Schicht.Nacht }.Select(GetWorkShift);

        public IList<IWorkShift> Shifts => WorkShifts.Cast<IWorkShift>().ToList();

        public WorkShift GetWorkShift(ts_Schicht shift)
        {
            if (!m_workShifts.TryGetValue(shift, out var ws))
            {
                ws = new WorkShift(this, shift);
                m_workShifts.Add(shift, ws);
            }
            return ws;
        }

        public IEnumerable<IWorkShift> GetWorkShifts()
        {
            return WorkShifts.Where(s => s.Period.HasValue || s.ShiftType != null);
        }

        public IList<IWorkShift> GetAbsenceShifts()
        {
            return WorkShifts.Where(s => s.IsAbsenceType).Cast<IWorkShift>().ToList();
        }

        public IEnumerable<ts_DataCostUnitActivityCast> GetActivityWorkingTimes()
        {
            return CostUnitWorkingTime.OfType<ts_DataCostUnitActivityCast>();
        }

        public IList<Zeitraum> GetPeriods()
        {
            return WorkShifts.Where(s => s.Period.HasValue && !s.IsAbsenceType).Select(s => s.Period.Value).ToList();
        }

        public IList<WorkTimeBlock> GetWorkBlocks()
        {
            return WorkShifts.Where(s => s.Period.HasValue && !s.IsAbsenceType).Select(s => new WorkTimeBlock(s.Period.Value, s.WorkingMinutes)).ToList();
        }

        public int GetNumberOfShifts()
        {
            return GetWorkShifts().Count();
        }

        /// <summary>
        /// True when a shift has working time: a period that is no absence.
        /// </summary>
        public bool HasArbeitszeit()
        {
            return GetPeriods().Count > 0;
        }

        /// <summary>
        /// True when a shift has a shift type.
        /// </summary>
        public bool HasArbeitszeitTypen()
        {
            return WorkShifts.Any(s => s.ShiftType != null);
        }

        public bool ContainsFormula(ts_DataTimeAccount.eFormula formula)
        {
            return WorkShifts.Any(s => s.ShiftType?.TimeAccount?.Formula == formula);
        }

        /// <summary>
        /// The value of a time account on this day: the minutes of its shifts, or for day accounts the
        /// number of its shifts.
        /// </summary>
        public double AccountValue(ts_DataTimeAccount.eFormula formula)
        {
            var shifts = WorkShifts.Where(s => s.ShiftType?.TimeAccount?.Formula == formula).ToList();
            return shifts.Sum(s => s.ShiftType.TimeAccount.IsMinute ? s.WorkingMinutes : 1d);
        }

        public DateTime GetFirstVon()
        {
            var periods = GetPeriods();
            return periods.Count == 0 ? Date : periods.Min(p => p.Start);
        }

        public DateTime GetLatestBis()
        {
            var periods = GetPeriods();
            return periods.Count == 0 ? Date : periods.Max(p => p.End);
        }

        /// <summary>
        /// The entry of the same contract and day in the regular plan, if this is not the regular plan.
        /// </summary>
        public ts_DataDutyRoster GetRegularPlanDutyRosterEntry()
        {
            var regularPlan = ts_DataRosterType_C.GetRegularPlan();
            if (regularPlan == null || regularPlan.RosterTypeId == DutyRosterTypeId || ContractId == 0)
            {
                return null;
            }
            return ts_DataDutyRoster_C.LoadEntries(ts_evt.aktConnection, "contractid = @p0 and date = @p1 and dutyrostertypeid = @p2", ContractId, Date.Date, regularPlan.RosterTypeId).FirstOrDefault();
        }

        public void BerechneStunden(ts_DataDutyRoster debit)
        {
            BerechneStunden(new List<IDutyRosterEntryWarning>(), debit, UseCreditableWorkingTime.No);
        }

        /// <summary>
        /// Calculates the working minutes of the day from its shifts: work shifts count with their
        /// period less the breaks of the contract's rules, absences with the contract's daily minutes.
        /// The regular working time, unless set by hand, is the debit's or else the contract's.
        /// </summary>
        public void BerechneStunden(IList<IDutyRosterEntryWarning> warnings, ts_DataDutyRoster debit, UseCreditableWorkingTime useCreditableWorkingTime)
        {
            var work = WorkShifts.Where(s => s.Period.HasValue && !s.IsAbsenceType).ToList();
            TotalWorkingMinutes = work.Sum(s => s.WorkingMinutes);
            var absences = WorkShifts.Where(s => s.IsAbsenceType).ToList();
            PaidOffWorkingMinutes = absences.Count > 0 && Contract != null ? Contract.WorkingMinutesByDate(Date) : 0;
            if (!RegularWorkingTimeIsManual)
            {
                RegularWorkingTimeMinutes = debit?.RegularWorkingTimeMinutes ?? (Contract?.WorkingMinutesByDate(Date) ?? 0);
            }
        }

        /// <summary>
        /// Minutes of a period less the breaks whose threshold the minutes exceed.
        /// </summary>
        internal int GetPaidMinutes(Zeitraum period)
        {
            var minutes = (int)period.GetTimeSpan().TotalMinutes;
            if (HasNoBreak || Contract?.ContractType?.PersoParameter == null)
            {
                return minutes;
            }
            var breaks = Contract.ContractType.PersoParameter.BreakRulesSettings.Break.Where(b => minutes > b.AfterWorkingMinutes).Sum(b => b.DurationMinutes);
            return Math.Max(0, minutes - breaks);
        }

        public void AcceptChanges()
        {
            m_original = Columns().ToDictionary(p => p, p => p.GetValue(this));
        }

        /// <summary>
        /// Restores the loaded values; a new entry loses its shifts.
        /// </summary>
        public void RejectChanges()
        {
            if (m_original == null)
            {
                foreach (var p in ShiftColumns())
                {
                    p.SetValue(this, null);
                }
                return;
            }
            foreach (var value in m_original)
            {
                value.Key.SetValue(this, value.Value);
            }
        }

        /// <summary>
        /// True when the other entry's shifts and notes equal this entry's loaded values.
        /// </summary>
        public bool CompareOriginalValueWith(ts_DataDutyRoster other)
        {
            if (m_original == null)
            {
                return false;
            }
            return ShiftColumns().All(p => Equals(m_original[p], p.GetValue(other)));
        }

        /// <summary>
        /// Takes the shifts and notes of the other entry.
        /// </summary>
        public void ApplyDataFrom(ts_DataDutyRoster other)
        {
            foreach (var p in ShiftColumns())
            {
                var value = p.GetValue(other);
                if (value is DateTime time)
                {
                    value = Date.Date + (time - other.Date.Date);
                }
                p.SetValue(this, value);
            }
        }

        public new void Save(TsDBA db = null)
        {
            base.Save(db);
            AcceptChanges();
        }

        private static IEnumerable<PropertyInfo> Columns()
        {
            return typeof(ts_DataDutyRoster).GetProperties().Where(p => p.CanWrite && p.DeclaringType == typeof(ts_DataDutyRoster) &&
                                                                        (p.PropertyType.IsValueType || p.PropertyType == typeof(string)));
        }

        private static IEnumerable<PropertyInfo> ShiftColumns()
        {
            return Columns().Where(p => p.Name.StartsWith("Shift"));
        }
    }
}
