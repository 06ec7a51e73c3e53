/*
 * Loads, looks up, checks and saves duty roster entries for one department over a visible period.
 * LoadData must run first: it builds the sorted contract rows, widens the period to an internal
 * window, sets up validation rules per perso parameter, loads the entries into a DutyRoster grid
 * and runs the shift formulas. Most accessors and lookups throw until that has happened. Save and
 * RecalculateWorkingTime recompute hours, day-off counts and credits in one transaction and raise
 * TransactionAdded with its id. Save also runs rest-time, 24-hour and configured rule checks, and
 * passes doubtful entries to ValidationError subscribers as check objects with apply and reject
 * handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Settings;
using Jalbeno.Core.ToolTips;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Matrix;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan
{
    public partial class DienstplanManager : IDutyRosterManager
    {
        /// <summary>
        /// Entries loaded for the internal period. When no roster type is given, this holds the
        /// result of GetLatestDebit rather than the raw collection.
        /// </summary>
        private IList<ts_DataDutyRoster> m_planEintraege;
        /// <summary>
        /// Contract rows sorted by SortKey, with section start and end flags set wherever the work
        /// area changes.
        /// </summary>
        private DutyRosterContractRow[] m_contractPerso;
        /// <summary>
        /// Lookup by ContractDepartmentId, used by GetDutyRosterRow to copy the section flags;
        /// LoadData's ToDictionary throws if two rows share an id.
        /// </summary>
        private IDictionary<int, DutyRosterContractRow> m_contractPersoIdDict;
        private IndexedDataClassList<ts_DataContract> m_contracts;
        /// <summary>
        /// Built lazily from m_contracts by Personen.
        /// </summary>
        private IndexedDataClassList<ts_DataPerson> m_personal;
        private IList<ts_DataAZTypen> m_shiftTypes;
        private DutyRoster m_dutyRoster;
        private IEnumerable<ts_DataBonus> m_bonus;
        /// <summary>
        /// Last day of the week holding the summing start date, after that date has been clamped
        /// into the visible period in LoadData.
        /// </summary>
        private DateTime m_formulaSunday;
        /// <summary>
        /// Lowercased shortcut and name keys; filled lazily by GetShiftFromShortcut and cleared by
        /// LoadData.
        /// </summary>
        private Dictionary<string, ts_DataAZTypen> m_shortCuts;
        private IList<FormulaInstanz> m_formulas;
        /// <summary>
        /// Save removes every key whose contract is among the saved entries' contracts.
        /// </summary>
        private readonly Dictionary<ts_DataDutyRoster, List<IDutyRosterEntryWarning>> m_warningsCache;
        /// <summary>
        /// Loaded window: the visible period widened to whole weeks plus two days on each side, and
        /// further for entry formulas. Grid column indexes count from its start.
        /// </summary>
        private Zeitraum m_internalPeriod;
        /// <summary>
        /// Visible period as passed to LoadData; NumTage and GetDutyRosterRow work from it.
        /// </summary>
        private Zeitraum m_period;
        /// <summary>
        /// Set by LoadData when every department work area has Sort -1; rows then carry no section
        /// flags.
        /// </summary>
        private bool m_isGroupingByWorkareaDisabled;
        private readonly Dictionary<ts_DataDepartment, Dictionary<Zeitraum, ts_DataDutyRosterPeriod>> m_dutyRosterPeriodsLookup;

        public event TransactionAddedEventHandler TransactionAdded;
        public bool PreLoadTasks { get; set; }
        public bool PreLoadBirthday { get; set; }

        private void OnTransactionAdded(int transactionId)
        {
            TransactionAdded?.Invoke(this, new TransactionAddedEventArgs(transactionId));
        }


        /// <summary>
        /// Only perso parameters that have at least one policy get a key, so lookups for the others
        /// find nothing and run no rules.
        /// </summary>
        private Dictionary<ts_DataPersoParameter, IList<IDutyRosterEntryValidationRule>> m_validationsDictionary;
        /// <summary>
        /// Global boolean setting read by AllowEditCostUnitWorkingTime; when true, editing is
        /// allowed even on days the department month is closed for.
        /// </summary>
        private readonly SettingsInfo m_settingInfo;

        public IList<FormulaInstanz> Formulas => m_formulas;

        public bool ShowWarningsDialog { get; set; }

        public Zeitraum Period => m_period;

        public bool ShowOnlyEnsemble { get; set; }

        public int NumTage => m_period.NumDays;

        /// <summary>
        /// Null means no work area filter; LoadPersoContracts then filters by department instead.
        /// </summary>
        [CanBeNull]
        public IList<ts_DataWorkArea> WorkAreas { get; set; }

        /// <summary>
        /// The getter reports whether a filter list exists. The setter always clears it first and,
        /// for true, rebuilds it from the user's stored id list for this department. Tokens that
        /// are not integers or not in the basic cache are skipped. For example "{3,7}" becomes
        /// "3,7" and yields areas 3 and 7. If no id resolves, WorkAreas stays null, so reading the
        /// property gives false even right after setting it to true.
        /// </summary>
        public bool UseWorkAreaFilter { get { return WorkAreas != null; } set
        {
            WorkAreas = null;

            if (!value)
            {
                return;
            }

            var settings = ts_DataSetting_C.GetUserSetting("DutyRoster", $"Abteilung({Department.DepartmentId}).Arbeitsbereiche", string.Empty);

            // Braces are stripped before splitting on commas, so both "{3,7}" and "3,7" give the
            // same ids.
            foreach (var id in settings.Replace("{", string.Empty).Replace("}", string.Empty).Split(new[] { ',' }))
            {
                int workAreaId;
                if (int.TryParse(id, out workAreaId))
                {
                    var wa = ts_evt.BasicCache.GetDataByPK<ts_DataWorkArea>(ts_BasicData.d_Arbeitsbereich, workAreaId);

                    if (wa != null)
                    {
                        if (WorkAreas == null)
                        {
                            WorkAreas = new List<ts_DataWorkArea>();
                        }

                        WorkAreas.Add(wa);
                    }
                }
            }

            // A selection whose size equals the department's work area count is treated as no
            // filter. Only the counts are compared.
            if (WorkAreas != null && WorkAreas.Count == Department.Arbeitsbereiche.Count)
            {
                WorkAreas = null;
            }
        } }

        /// <summary>
        /// Work areas that have at least one loaded contract row and also pass the filter (all
        /// department areas when unfiltered). Intersect keeps the order in which areas first appear
        /// in ContractRows. Reading it before LoadData throws via ContractRows.
        /// </summary>
        [NotNull]
        public IList<ts_DataWorkArea> VisibleWorkAreas
        {
            get
            {
                var workAreasFromFilter = WorkAreas ?? Department.Arbeitsbereiche;
                var workAreasOfContracts = ContractRows.GroupBy(c => c.ContractPerso.WorkArea).Select(g => g.Key);

                return workAreasOfContracts.Intersect(workAreasFromFilter).ToList();
            }
        }

        public ts_DataDepartment Department { get; }

        /// <summary>
        /// Throws before LoadData, because m_contracts is only filled there.
        /// </summary>
        public IndexedDataClassList<ts_DataContract> Contracts
        {
            get
            {
                if (m_contracts == null)
                {
                    throw new NullReferenceException("Internal Data not loaded! Use LoadData first!");
                }

                return m_contracts;
            }
        }

        /// <summary>
        /// Throws until LoadData has built the rows.
        /// </summary>
        public DutyRosterContractRow[] ContractRows
        {
            get
            {
                if (m_contractPerso == null)
                {
                    throw new NullReferenceException("Internal Data not loaded! Use LoadData first!");
                }
                return m_contractPerso;
            }
        }

        /// <summary>
        /// Distinct persons of the loaded contracts, built on first read. LoadData does not clear
        /// this cache.
        /// </summary>
        public IndexedDataClassList<ts_DataPerson> Personen
        {
            get
            {
                return m_personal ??
                       (m_personal =
                           new IndexedDataClassList<ts_DataPerson>(
                               m_contracts.Select(n => n.Person).Distinct().ToArray()));
            }
        }

        /// <summary>
        /// Shift types visible in the department, not inactive and with a non-zero id. Cached until
        /// ResetShiftTypesCache or the next LoadData.
        /// </summary>
        public IList<ts_DataAZTypen> ShiftTypes
        {
            get
            {
                if (m_shiftTypes == null)
                {
                    var az = ts_evt.BasicCache.GetData_C<ts_DataAZTypen_C>(ts_BasicData.d_AZTypen);

                    m_shiftTypes = az.Where(n => n.IsVisibleInDepartment(Department) == true && n.IsInactive == false
                                                 && n.ShiftTypeId != 0).ToList();
                }

                return m_shiftTypes;
            }
        }

        /// <summary>
        /// Clears only the shift type list; the shortcut lookup built from it stays until LoadData
        /// resets it.
        /// </summary>
        public void ResetShiftTypesCache()
        {
            m_shiftTypes = null;
        }

        /// <summary>
        /// Case-insensitive lookup: both stored keys and the query are lowercased. Returns null for
        /// null or empty input and for unknown keys.
        /// </summary>
        private ts_DataAZTypen GetShiftFromShortcut(string shortcut)
        {
            if (string.IsNullOrEmpty(shortcut))
            {
                return null;
            }

            if (m_shortCuts == null)
            {
                m_shortCuts = GetShortcuts();
            }

            ts_DataAZTypen azt;
            m_shortCuts.TryGetValue(shortcut.ToLower(), out azt);
            return azt;
        }

        /// <summary>
        /// Each shift type adds both its ShortCut and its Name as keys. When two types share a key,
        /// TryAdd keeps the first one in ShiftTypes order. The capacity of 20 only sets the initial
        /// size.
        /// </summary>
        private Dictionary<string, ts_DataAZTypen> GetShortcuts()
        {
            var shortcuts = new Dictionary<string, ts_DataAZTypen>(20);

            foreach (var azt in ShiftTypes)
            {
                AddShortcut(azt, azt.ShortCut, shortcuts);
                AddShortcut(azt, azt.Name, shortcuts);
            }

            return shortcuts;
        }

        /// <summary>
        /// Applies typed text to one shift of an entry. The first 11 characters are tried as a time
        /// range; only when that fails is the whole text tried as a shift shortcut, so times win
        /// over shortcuts. If the times parse, the shift period is set. When the text is exactly 12
        /// characters, the last one selects a time account. Returns false when no shift is given or
        /// neither form matches.
        /// </summary>
        public bool ApplyString(ts_DataDutyRoster entry, ts_Schicht? shift, string value)
        {
            if (!shift.HasValue)
            {
                return false;
            }

            var zr = ts_DateTime.GetTimes(value.Left(11));

            if (!zr.HasValue && GetShiftFromShortcut(value) != null)
            {
                // The shortcut is looked up a second time here; the lookup has no side effects
                // beyond filling the cache.
                DutyRosterTools.ApplyShift(entry, shift.Value, GetShiftFromShortcut(value));
                return true;
            }
            if (zr.HasValue)
            {
                var ws = entry.GetWorkShift(shift.Value);

                ws.Period = zr.Value;

                string account = null;
                // Only a 12th character counts: a 13-character value sets the period but leaves
                // the account unchanged.
                if (value.Length == 12)
                {
                    account = value[11].ToString();
                }

                if (!string.IsNullOrEmpty(account))
                {
                    ws.ShiftType = ts_evt.BasicCache.GetTimeAccountByChar(account);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Empty shortcuts are skipped so that shift types without a code or name don't claim the
        /// empty key.
        /// </summary>
        private static void AddShortcut(ts_DataAZTypen azt, string shortcut, [NotNull] Dictionary<string, ts_DataAZTypen> list)
        {
            if (shortcut == string.Empty)
            {
                return;
            }

            list.TryAdd(shortcut.ToLower(), azt);
        }

        /// <summary>
        /// Uses the bonuses passed to LoadData. When none were passed, it loads the department's
        /// bonuses once on first read.
        /// </summary>
        public IEnumerable<ts_DataBonus> Bonus
        {
            get
            {
                if (m_bonus == null)
                {
                    LoadZulagen();
                }

                return m_bonus;
            }
        }

        /// <summary>
        /// Roster type passed to LoadData. Null selects latest-debit mode, in which
        /// GetDienstplanEintrag throws and LoadShiftFormulas does nothing.
        /// </summary>
        [CanBeNull]
        public ts_DataRosterType ShiftDayPlan { get; private set; }


        /// <summary>
        /// Display strings of all work shifts, separated by HTML line breaks.
        /// </summary>
        public string GetDutyRosterEntryToolTipText([NotNull] IDataDienstplanEintrag userData)
        {
            return userData.GetWorkShifts().JoinToString("<br>", n => n.DisplayString);
        }

        /// <summary>
        /// All three conditions must hold. First, the department data-entry permission is above
        /// SQLRight.Write, or the user may write this contract on that day. Second, the day lies
        /// after MonthClosedUntil, or the global setting is on; the settings service is only
        /// resolved when the month is closed. Third, the cost unit working time permission is above
        /// SQLRight.Write.
        /// </summary>
        public bool AllowEditCostUnitWorkingTime(DateTime date, [CanBeNull] ts_DataContract contract)
        {
            bool showEdit = ((Department.PermissionDataEntry > SQLRight.Write) ||
                             (contract != null && IsWritableByOwnContract(date, contract))) &&
                            (Department.MonthClosedUntil < date ||
                             Dependency.Resolve<ISettingsService>().GetGlobalSetting<bool>(m_settingInfo)) &&
                            ts_DataCostUnitWorkingTime_C.GetPermission() > SQLRight.Write;
            return showEdit;
        }

        /// <summary>
        /// Activity casts that have an activity job, optionally limited to the given shifts. An
        /// empty group set means no group filter; a non-empty one keeps only jobs in those groups.
        /// </summary>
        private static IEnumerable<ts_DataCostUnitActivityCast> GetCostUnitActivityWithJob(
            ts_DataDutyRoster scheduleEntry, HashSet<ts_DataWorkAreaGroup> workGroupsToPrint, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            var costUnits =
                scheduleEntry.GetActivityWorkingTimes().Where(wg => wg.ActivityJob != null && (includedShifts == null || includedShifts.Contains(wg.Shift)));

            if (workGroupsToPrint.Count > 0)
            {
                return costUnits.Where(wg => workGroupsToPrint.Contains(wg.ActivityJob.WorkAreaGroup));
            }

            return costUnits;
        }

        /// <summary>
        /// Unlike the method above, casts without a job are kept; the group filter only drops casts
        /// whose job lies in another group.
        /// </summary>
        private static IEnumerable<ts_DataCostUnitActivityCast> GetCostUnitActivity(
            ts_DataDutyRoster scheduleEntry, HashSet<ts_DataWorkAreaGroup> workGroupsToPrint, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            var costUnits = scheduleEntry.GetActivityWorkingTimes().Where(wg => includedShifts == null || includedShifts.Contains(wg.Shift));

            if (workGroupsToPrint.Count > 0)
            {
                return costUnits.Where(wg => wg.ActivityJob == null || workGroupsToPrint.Contains(wg.ActivityJob.WorkAreaGroup));
            }

            return costUnits;
        }

        /// <summary>
        /// Distinct work area groups of the jobs, as short names joined by ", ". Empty when there
        /// is none or when the only one is the contract's default group. For example {Default}
        /// gives "", while {Default, B} gives both names.
        /// </summary>
        public static string GetWorkGroupString(ts_DataDutyRoster scheduleEntry, HashSet<ts_DataWorkAreaGroup> workGroupsToPrint, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            var list = GetCostUnitActivityWithJob(scheduleEntry, workGroupsToPrint, includedShifts).Select(t => t.ActivityJob.WorkAreaGroup).Distinct().ToList();

            if (list.Count == 0 || (list.Count == 1 && list[0] == scheduleEntry.Contract.ContractPerso.DefaultWorkAreaGroup))
            {
                return string.Empty;
            }

            return list.JoinToString(", ", false, a => a.ShortName);
        }

        /// <summary>
        /// Name of each job, or its work area short name, joined by ", ".
        /// </summary>
        public static string GetWorkGroupStringTaskName(ts_DataDutyRoster scheduleEntry, HashSet<ts_DataWorkAreaGroup> workGroupsToPrint, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            return GetCostUnitActivityWithJob(scheduleEntry, workGroupsToPrint, includedShifts).Select(t => t.ActivityJob.GetNameOrWorkAreaShortName()).JoinToString(", ", true, n => n);
        }

        /// <summary>
        /// Start time of each cast plus the job name, joined by ", ".
        /// </summary>
        public static string GetWorkGroupStringTimeAndTaskName(ts_DataDutyRoster scheduleEntry, HashSet<ts_DataWorkAreaGroup> workGroupsToPrint, ts_TimeFormat format, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            return GetCostUnitActivityWithJob(scheduleEntry, workGroupsToPrint, includedShifts)
                .Select(t => ts_DateTime.TimeFormat(t.Period.Start, format) + " " + t.ActivityJob.GetNameOrWorkAreaShortName())
                .JoinToString(", ", true, n => n);
        }

        /// <summary>
        /// Start and end time of each cast plus the job name, one cast per line.
        /// </summary>
        public static string GetWorkGroupStringTimesAndTaskName(ts_DataDutyRoster scheduleEntry, HashSet<ts_DataWorkAreaGroup> workGroupsToPrint, ts_TimeFormat format, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            return GetCostUnitActivityWithJob(scheduleEntry, workGroupsToPrint, includedShifts).Select(t => ts_DateTime.TimeFormat(t.Period.Start, format) + "-" + ts_DateTime.TimeFormat(t.Period.End, format) + " " + t.ActivityJob.GetNameOrWorkAreaShortName()).JoinToString("\n", true, n => n);
        }

        /// <summary>
        /// Uses GetCostUnitActivity, so activities without a job also contribute their stage short
        /// name.
        /// </summary>
        public static string GetWorkGroupStringTaskStage(ts_DataDutyRoster scheduleEntry, HashSet<ts_DataWorkAreaGroup> workGroupsToPrint, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            return GetCostUnitActivity(scheduleEntry, workGroupsToPrint, includedShifts).Select(t => t.Activity.Stage.ShortName).JoinToString(", ", true, n => n);
        }

        /// <summary>
        /// Start time and stage short name of each cast, jobs not required.
        /// </summary>
        public static string GetWorkGroupStringTaskTimeStage(ts_DataDutyRoster scheduleEntry, HashSet<ts_DataWorkAreaGroup> workGroupsToPrint, ts_TimeFormat format, [CanBeNull] HashSet<ts_Schicht> includedShifts)
        {
            return GetCostUnitActivity(scheduleEntry, workGroupsToPrint, includedShifts)
                .Select(t => ts_DateTime.TimeFormat(t.Period.Start, format) + " " + t.Activity.Stage.ShortName)
                .JoinToString(", ", true, n => n);
        }

        /// <summary>
        /// Recomputes each entry's hours against its regular plan entry. It then runs the weekly
        /// regular working time calculation over the whole list, assigns day-off credits, and sets
        /// day-off counts for contracts without dynamic assignment. Unlike Save, it checks no locks
        /// and runs no validation rules.
        /// </summary>
        public void RecalculateWorkingTime(IList<ts_DataDutyRoster> entries)
        {
            var actuals = entries.Select(e => new ActualDebitDuty(e, e.GetRegularPlanDutyRosterEntry())).ToList();
            actuals.ForEach(e => e.Actual.BerechneStunden(e.Debit));
            AssignRegularWorkingTime(actuals);
            AssignDayOffCredits(entries);
            actuals.ForEach(e =>
            {
                if (!e.Actual.Contract.ContractType.PersoParameter.DynamicAssignRegularWorkingtime)
                {
                    AssignDayOffCount(e.Actual, e.Debit);
                }
            });

            // A transaction is opened only if some entry is dirty. Save is then called on every
            // entry, and TransactionAdded reports the transaction id.
            if (entries.Any(n => n.IsDirty))
            {
                ts_evt.aktConnection.StartTransaction();

                entries.ForEach(n => n.Save());

                OnTransactionAdded(ts_evt.aktConnection.EndTransaction());
            }
        }

        public bool IsLockedDay(DateTime day)
        {
            return IsLockedDay(day, Department, true);
        }

        /// <summary>
        /// The read-lock icon takes precedence over the lock icon; null means the day is neither.
        /// </summary>
        [CanBeNull]
        public Image GetSatusImage(DateTime day, bool checkDepartment = true)
        {
            if (IsReadLockedDay(day))
            {
                return ImageResources.NoSearch_8x8;
            }
            if (IsLockedDay(day, Department, checkDepartment))
            {
                return ImageResources.Lock_8x8;
            }

            return null;
        }

        /// <summary>
        /// Passes the negation of IsWritableByOwnContract as the department check flag.
        /// </summary>
        [CanBeNull]
        public Image GetSatusImage(DateTime day, ts_DataContractDepartment contract)
        {
            return GetSatusImage(day, !IsWritableByOwnContract(day, contract.Contract));
        }

        /// <summary>
        /// True in two cases. The department is in the no-past-read list and the day lies before
        /// the Monday from GetLastWeekday. Or the department is in the no-unreleased list and the
        /// day's roster period has no status or a status that is not released.
        /// </summary>
        public bool IsReadLockedDay(DateTime day)
        {
            if (ts_evt.Security.DepartmentWithouReadPastRosterRights.Contains(Department) && day < DateTime.Today.GetLastWeekday(DayOfWeek.Monday))
            {
                return true;
            }

            if (ts_evt.Security.DepartmentWithoutReleasedRosterRights.Contains(Department))
            {
                var status = GetDutyRosterPeriodStatus(day, Department);

                if (status == null || !status.IsReleasedStatus)
                {
                    return true;
                }
            }

            return false;
        }

        public bool IsLocked(Date day, [NotNull] ts_DataContract contract)
        {
            return IsLocked(day.ToDateTime(), contract);
        }

        /// <summary>
        /// False when the user may write neither own data nor own regular data. With a release
        /// model, writing is allowed unless the day's status is read-only; a missing status counts
        /// as writable. Without one, the own-data right permits writing in a period with the close
        /// status, and the own-regular-data right permits writing outside it. For example, a user
        /// with only the regular right on a closed period gets false.
        /// </summary>
        private bool IsWritableByOwnContract(DateTime day, [NotNull] ts_DataContract contract)
        {
            if (!contract.ContractPerso.CanCurrentUserWriteOwnData && !contract.ContractPerso.CanCurrentUserWriteOwnRegularData)
            {
                return false;
            }

            var contractStatus = GetDutyRosterPeriodStatus(day, Department);

            if (Department.DutyRosterReleaseModel != null)
            {
                return contractStatus == null || contractStatus.IsReadonlyStatus == false;
            }

            var closeStatus = ts_DataDutyRosterPeriodStatus_C.GetCloseStatus();
            var isReadOnlyPeriod = contractStatus != null && contractStatus == closeStatus;

            if (contract.ContractPerso.CanCurrentUserWriteOwnData && isReadOnlyPeriod)
            {
                return true;
            }

            if (contract.ContractPerso.CanCurrentUserWriteOwnRegularData && isReadOnlyPeriod == false)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Locked only when the day has a status and that status is read-only.
        /// </summary>
        private bool IsDayStatusLocked(DateTime day, ts_DataDepartment department)
        {
            var contractStatus = GetDutyRosterPeriodStatus(day, department);

            if (contractStatus != null && contractStatus.IsReadonlyStatus)
            {
                return true;
            }

            return false;
        }

        public void LoadData(Zeitraum period, [CanBeNull] ts_DataRosterType art, DateTime startSumWeek,
            [CanBeNull] IList<FormulaInstanz> shiftFormulas = null,
            [CanBeNull] IEnumerable<ts_DataContractDepartment> contracts = null,
            IEnumerable<ts_DataBonus> bonuses = null)
        {
            if (Department.OwnerGroup.Modul != ts_Module.Department)
            {
                //Datenabgleich nur für Abteilungsmodul
                shiftFormulas = null;
            }

            // Set from the unclamped date first; when formulas are present it is overwritten
            // further down with the clamped week end.
            FormulaSunday = startSumWeek.GetLastDayInWeek();
            m_period = period;

            // Whole weeks plus two days on each side are loaded. The rest checks look up to two
            // days past an entry and only query the database for days outside the grid. If weeks
            // run Monday to Sunday, Wed 10th to Fri 12th gives Sat 6th to Tue 16th.
            m_internalPeriod = new Zeitraum(period.Start.GetFirstDayInWeek().AddDays(-2), period.End.GetLastDayInWeek().AddDays(2));

            ShiftDayPlan = art;

            // Rows come either from the caller's contracts or from the department or work area
            // filter.
            if (contracts == null)
            {
                m_contractPerso = LoadPersoContracts(m_period);
            }
            else
            {
                m_contractPerso = CreateDutyRosterContractRow(contracts);
            }

            m_contractPersoIdDict = m_contractPerso.ToDictionary(n => n.ContractPerso.ContractDepartmentId, n => n);

            m_contracts = new IndexedDataClassList<ts_DataContract>(m_contractPerso.Select(cp => cp.ContractPerso.Contract).Distinct().ToArray());

            if (shiftFormulas != null)
            {
                // A summing start outside the visible period is clamped: an earlier date moves to
                // the period start, a later one to the period end.
                if (!period.ContainsDate(startSumWeek, false))
                {
                    if (startSumWeek < period.Start)
                    {
                        startSumWeek = period.Start;
                    }
                    else
                    {
                        startSumWeek = period.End;
                    }
                }

                m_formulaSunday = startSumWeek.GetLastDayInWeek();
                FormulaSunday = m_formulaSunday;

                // Only entry formulas widen the window, so that every period they compute over is
                // in the grid.
                foreach (var formula in shiftFormulas.Where(n => n.Formula is IEntryFormula).Select(n => (IEntryFormula)n.Formula))
                {
                    var formulaPeriod = formula.GetPeriod(m_formulaSunday, Department);

                    if (!m_internalPeriod.ContainsPeriod(formulaPeriod))
                    {
                        m_internalPeriod = m_internalPeriod.Expand(formulaPeriod);
                    }
                }
            }

            // Cleared so they are rebuilt on next use from the current data.
            m_shortCuts = null;
            m_shiftTypes = null;

            // All on an empty work area list is true, so a department without work areas also
            // disables grouping.
            m_isGroupingByWorkareaDisabled = Department.Arbeitsbereiche.All(c => c.Sort == -1 );

            // A null here makes Bonus load the department bonuses lazily.
            m_bonus = bonuses;
            // Must run before the entries are loaded, because PreloadBonus reads the rules it
            // creates.
            InitializeValidatingLookup(m_contractPerso);

            // Formulas run after loading because they read row ranges from the new grid.
            LoadDienstplanEintraege(m_internalPeriod, art);
            LoadShiftFormulas(shiftFormulas);
        }

        public static Dictionary<Zeitraum, ts_DataDutyRosterPeriod> LoadDutyRosterPeriods(ts_DataDepartment department, Zeitraum period)
        {
            // Periods are keyed with a comparer that treats overlapping periods as equal, so a
            // lookup with a single day finds the period that contains it. The comparer gives all
            // periods one hash code, so the dictionary always falls back to that equality.
            var comp = new DynamicEqualityComparer<Zeitraum>((p1, p2) => p1.OverlapsWith(p2));
            var periodCol = new ts_DataDutyRosterPeriod_C(ts_evt.aktConnection, new [] { department }, period);

            // Because overlapping periods compare equal, two overlapping periods of the department
            // would collide here and ToDictionary would throw.
            return periodCol.ToDictionary(p => p.Period, comp);
        }

        public DateTime FormulaSunday { get; set; }

        /// <summary>
        /// Computes formulas for one contract or for all loaded ones. It returns without touching
        /// m_formulas when ShiftDayPlan is null. Entry formulas are grouped by the period they
        /// report for the reference date (FormulaSunday by default), and each group gets the
        /// contracts' row slices for that period. Other formulas get a one-day period with empty
        /// entry arrays. Each formula is reset, then calculated with its configured parameter.
        /// </summary>
        public void LoadShiftFormulas([CanBeNull] IList<FormulaInstanz> shiftFormulas,
            [CanBeNull] ts_DataContract contract = null, DateTime? date = default(DateTime?))
        {
            if (ShiftDayPlan == null)
            {
                return;
            }

            var contracts = contract == null ? m_contracts.Select(n => n) : new[] { contract };

            m_formulas = shiftFormulas ?? new List<FormulaInstanz>(0);

            if (m_formulas.Count == 0)
            {
                return;
            }

            var date2 = date ?? FormulaSunday;

            foreach (var group in m_formulas.GroupBy(n => n.Formula is IEntryFormula))
            {
                if (group.Key)
                {
                    foreach (var dateFormulas in group.GroupBy(n => ((IEntryFormula)n.Formula).GetPeriod(date2, Department)))
                    {
                        var period = dateFormulas.Key;
                        // Offset of the formula period into the grid. With the internal start on
                        // Sat 6th and a period Mon 8th to Sun 14th, indexMo is 2 and the range is
                        // 2 to 8, seven days.
                        var indexMo = period.Start.Subtract(m_internalPeriod.Start).Days;

                        var contractRosterRows =
                            contracts.ToDictionary(n => n, n => m_dutyRoster.GetRow(n).GetRawDataRange(indexMo, indexMo + period.NumDays - 1));

                        var calculationModel = new Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulaCalculationModel(period, ShiftDayPlan, contractRosterRows, Department);
                        
                        foreach (var fi in dateFormulas)
                        {
                            fi.Formula.Reset();
                            fi.Formula.Calculate(calculationModel, fi.FormulaConfiguration.FormulaParameter);
                        }
                    }

                    continue;
                }

                // Non-entry formulas get an empty entry array per contract, so they see no roster
                // data.
                var contractAbsences = contracts.ToDictionary(n => n,
                    n => new IDataDienstplanEintrag[0]);

                var shiftCalculationModel = new Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulaCalculationModel(new Zeitraum(date2), ShiftDayPlan, contractAbsences, Department);
                foreach (var fi in group)
                {
                    fi.Formula.Reset();
                    fi.Formula.Calculate(shiftCalculationModel, fi.FormulaConfiguration.FormulaParameter);
                }
            }
        }

        /// <summary>
        /// Builds one rule list per distinct perso parameter of the loaded contracts. Each policy's
        /// rule is resolved by id and gets its configuration deserialized from XML when both the
        /// rule's configuration type and the stored text exist. A null result falls back to a new
        /// default configuration. Every rule is initialized with this manager before being stored.
        /// </summary>
        private void InitializeValidatingLookup(IEnumerable<DutyRosterContractRow> contracts)
        {
            m_validationsDictionary = new Dictionary<ts_DataPersoParameter, IList<IDutyRosterEntryValidationRule>>();

            var ruleSettings = contracts.Select(c => c.ContractPerso.Contract.ContractType.PersoParameter).Distinct();

            foreach (var ruleSetting in ruleSettings)
            {
                var settings = ruleSetting.PolicySettings;

                if (settings.Policies == null || settings.Policies.Count == 0)
                {
                    continue;
                }

                var validationRules = new List<IDutyRosterEntryValidationRule>();

                foreach (var policyEntry in settings.Policies)
                {
                    var rule = Dependency.Resolve<IDutyRosterEntryValidationRule>(policyEntry.ValidationRuleId);

                    IDutyRosterEntryValidationRuleConfiguration configuration = null;

                    if (rule.ConfigurationType != null && policyEntry.ValidationRuleConfiguration != null)
                    {
                        configuration = (IDutyRosterEntryValidationRuleConfiguration) ts_Serialization.DeserializeFromXmlString(rule.ConfigurationType, policyEntry.ValidationRuleConfiguration) ?? rule.GetNewConfigurationData();
                    }

                    rule.Initialize(this, configuration);
                    validationRules.Add(rule);
                }

                m_validationsDictionary.Add(ruleSetting, validationRules);
            }
        }

        /// <summary>
        /// Window of the last entry load; set to the internal period.
        /// </summary>
        private Zeitraum DataPeriod
        {
            get;
            set;
        }

        /// <summary>
        /// Loads entries of the loaded contracts for the window, either of one roster type or, when
        /// none is given, of all ranked roster types reduced by GetLatestDebit. It builds a fresh
        /// grid over the window and hands each entry the matching contract object from m_contracts.
        /// </summary>
        private void LoadDienstplanEintraege(Zeitraum period, [CanBeNull] ts_DataRosterType art)
        {
            DataPeriod = period;

            var filter = new DienstplanFilter(period)
            {
                DutyRosterTypes = art,
                PersoContracts = m_contractPerso.Select(n => n.ContractPerso)
            };

            if (art == null)
            {
                filter.DienstplanEintragArten =
                    ts_evt.BasicCache.GetData_C<ts_DataRosterType_C>(ts_BasicData.d_DienstplanArt)
                        .Where(n => n.DutyRosterEntryTypeRank.HasValue).ToList();
            }

            var entries = new ts_DataDutyRoster_C(ts_evt.aktConnection, filter);

            // Cost unit tasks and bonus values are fetched with the entries only when a flag or
            // the validation rules ask for them.
            if (PreLoadTasks)
            {
                LoadTasks(entries);
            }

            if (PreloadBonus())
            {
                entries.LoadZulagen();
            }

            if (art == null)
            {
                m_planEintraege = ts_DataDutyRoster_C.GetLatestDebit(entries);
            }
            else
            {
                m_planEintraege = entries;
            }

            // A new grid replaces the old one, so entries created earlier through
            // GetDienstplanEintrag but not loaded from the database are dropped.
            m_dutyRoster = new DutyRoster(period, m_contracts);

            foreach (var contractGroup in m_planEintraege.GroupBy(n => n.ContractId))
            {
                var contract = m_contracts.GetValueByKey(contractGroup.Key);
                contractGroup.ForEach(n => n.Contract = contract);
                m_dutyRoster.AddEintraege(contract, contractGroup);
            }
        }

        /// <summary>
        /// Decides whether bonus values must be loaded with the entries, based on the rule types
        /// set up by InitializeValidatingLookup.
        /// </summary>
        private bool PreloadBonus()
        {
            var containsBonusValidationRules = m_validationsDictionary.Values.Select(n => n.OfType<BonusValueValidationRule>()).Any();
            var containsAccountValidationRules = m_validationsDictionary.Values.SelectMany(n => n.OfType<AccountValueValidationRule>()).Any(nn => nn.NeedsBonus);
            return containsBonusValidationRules || containsAccountValidationRules;
        }

        /// <summary>
        /// Loads the cost unit working times of the entries and keeps the activity casts. It loads
        /// their tasks, then fetches in one query the activities not yet in the data cache and adds
        /// them there.
        /// </summary>
        private void LoadTasks(IList<ts_DataDutyRoster> roster)
        {
            var costUnits = ts_DataDutyRoster_C.LoadCostUnitWorkingTime(roster).OfType<ts_DataCostUnitActivityCast>().ToList();

            if (costUnits.Count > 0)
            {
                ts_DataCostUnitActivityCast_C.LoadTasks(costUnits);

                var missingActivities = costUnits.Where(n => ts_evt.DataCache.IsInCache<ts_DataActivity_C, ts_DataActivity>(n.ActivityId) == false);

                if (missingActivities.Any())
                {
                    var activities = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(missingActivities.JoinIdString(n => n.ActivityId)));
                    ts_evt.DataCache.AddRangeDataClass(activities);
                }
            }
        }

        /// <summary>
        /// Returns the grid entry for a contract and day, or null when the day is outside the
        /// contract period. With addNew, a missing entry is created from the data cache with
        /// contract, roster type and date, and added to the grid. It throws before LoadData and in
        /// latest-debit mode.
        /// </summary>
        [CanBeNull]
        public ts_DataDutyRoster GetDienstplanEintrag(ts_DataContract contract, DateTime date, bool addNew)
        {
            if (m_dutyRoster == null)
            {
                throw new InvalidOperationException("Internal Data not loaded! Use LoadData first!");
            }

            // Thrown even for plain reads with addNew false, so no entry lookup works when
            // ShiftDayPlan is null.
            if (ShiftDayPlan == null)
            {
                throw new InvalidOperationException("Im Modus für letzten Sollplan können keine Daten erstellt werden!");
            }

            if (!contract.Period.ContainsDate(date, false))
            {
                return null;
            }

            var entry = m_dutyRoster.GetEintrag(contract, date);

            if (entry == null && addNew)
            {
                var t = ts_evt.DataCache.GetDataNew<ts_DataDutyRoster_C, ts_DataDutyRoster>();

                t.Contract = contract;
                t.DutyRosterTypes = ShiftDayPlan;
                t.Date = date;

                entry = t;
                m_dutyRoster.AddEintrag(entry);
            }

            return (ts_DataDutyRoster)entry;
        }

        [CanBeNull]
        public IDataDienstplanEintrag GetDienstplanEintrag(ts_DataContract contract, DateTime date)
        {
            return GetDienstplanEintrag(contract, date, false);
        }

        public void SetDienstplanEintrag(ts_DataDutyRoster entry)
        {
            m_dutyRoster.SetEntry(entry);
        }

        /// <summary>
        /// Exact match on shift start time; the end variant below matches on end time.
        /// </summary>
        public ts_DataDutyRoster[] GetEintraegeByDateAndShiftStart(DateTime datumVonZeit)
        {
            return m_planEintraege.Where(a => a.WorkShifts.Any(n => n.Start == datumVonZeit)).ToArray();
        }

        /// <summary>
        /// Returns the stored list itself, so changes to it affect this manager.
        /// </summary>
        public IList<ts_DataDutyRoster> GetEintraege()
        {
            return m_planEintraege;
        }

        public ts_DataDutyRoster[] GetEintraegeByDateAndShiftEnd(DateTime datumBisZeit)
        {
            return m_planEintraege.Where(a => a.WorkShifts.Any(n => n.End == datumBisZeit)).ToArray();
        }

        /// <summary>
        /// Collects the entries of each day in the period that have a work shift overlapping the
        /// period, boundaries included, or have absence shifts. The absence test sits inside Any,
        /// so it only counts when the entry yields at least one work shift.
        /// </summary>
        public List<ts_DataDutyRoster> GetDutyRosterEntries(ts_DataContract contract, Zeitraum period)
        {
            var list = new List<ts_DataDutyRoster>();

            foreach (var day in period.Days)
            {
                var entry = GetDienstplanEintrag(contract, day, false);

                if (entry != null && entry.GetWorkShifts().Any(s => s.Period.HasValue && s.Period.Value.OverlapsWith(period, PeriodComparisonType.IncludeBoundaries) || entry.GetAbsenceShifts().Count > 0))
                {
                    list.Add(entry);
                }
            }

            return list;
        }

        public void ReLoadTasks()
        {
            LoadTasks(m_planEintraege);
        }

        /// <summary>
        /// Wraps the contract's grid row in a view that starts at the visible period. rowStart is
        /// the day offset from the internal start, e.g. 4 for an internal start of Sat 6th and a
        /// visible start of Wed 10th. The section flags are copied unless grouping is disabled; a
        /// contract department missing from the rows throws KeyNotFoundException there.
        /// </summary>
        public IDutyRosterRow GetDutyRosterRow(ts_DataContractDepartment contractPerso)
        {
            if (m_dutyRoster == null)
            {
                throw new NullReferenceException("Internal Data not loaded! Use LoadData first!");
            }

            var row = m_dutyRoster.GetRow(contractPerso.Contract);
            var rowStart = m_period.Start.Subtract(m_internalPeriod.Start).Days;

            var persoRow = new DienstplanZeile(contractPerso, row, FormulaSunday, rowStart, NumTage);

            if (m_isGroupingByWorkareaDisabled)
            {
                return persoRow;
            }

            persoRow.IsStartOfSection = m_contractPersoIdDict[contractPerso.ContractDepartmentId].IsStartOfSection;
            persoRow.IsEndOfSection = m_contractPersoIdDict[contractPerso.ContractDepartmentId].IsEndOfSection;

            return persoRow;
        }

        /// <summary>
        /// Reject handler for check objects: reverts the entry's changes and reports the action as
        /// handled.
        /// </summary>
        private bool co_PerformReject(object sender, PerformActionEventArgs<ts_DataDutyRoster> e)
        {
            e.Data.RejectChanges();
            return true;
        }

        /// <summary>
        /// Adds rest-time warnings for an entry against its neighbours. Previous to entry and entry
        /// to next are checked against the night sleep minutes. When minimum free time is set and a
        /// neighbour or the entry itself has the regular-time formula, the span across that day is
        /// checked against the minimum free time. Optionally a 24-hour maximum over three days
        /// follows.
        /// </summary>
        private void CheckNightSleepTime(ts_DataDutyRoster eintrag,
            IList<IDutyRosterEntryWarning> errorLog)
        {
            var parameters = eintrag.Contract.ContractType.PersoParameter;

            // Neighbours come from the grid when the day is loaded, otherwise from a database
            // query.
            var previous = GetDienstplanEintragOutOfRange(eintrag.Contract, eintrag.Date.AddDays(-1));

            if (previous != null)
            {
                CheckNightSleepTime(previous, eintrag, errorLog, true);

                if (parameters.MinimumFreeTimeMinutes > 0 && previous.ContainsFormula(ts_DataTimeAccount.eFormula.Regulartime))
                {
                    var previousPrevious = GetDienstplanEintragOutOfRange(eintrag.Contract, eintrag.Date.AddDays(-2));

                    CheckNightSleepAndFreeTime(previousPrevious, eintrag, errorLog, true);
                }
            }

            var next = GetDienstplanEintragOutOfRange(eintrag.Contract, eintrag.Date.AddDays(1));
            if (next != null)
            {
                CheckNightSleepTime(eintrag, next, errorLog, false);

                if (parameters.MinimumFreeTimeMinutes > 0 && next.ContainsFormula(ts_DataTimeAccount.eFormula.Regulartime))
                {
                    var nextNext = GetDienstplanEintragOutOfRange(eintrag.Contract, eintrag.Date.AddDays(2));
                    CheckNightSleepAndFreeTime(eintrag, nextNext, errorLog, false);
                }
            }

            if (parameters.MinimumFreeTimeMinutes > 0 && eintrag.ContainsFormula(ts_DataTimeAccount.eFormula.Regulartime) && previous != null && next != null)
            {
                CheckNightSleepAndFreeTime(previous, next, errorLog, true);
            }

            // Work blocks of the previous, current and next day are listed in that order, which
            // CheckWorkingTime relies on when it stops its scans early.
            if (parameters.Check24HourMaxWorkingTime)
            {
                IList<ts_DataDutyRoster.WorkTimeBlock> shifts = new List<ts_DataDutyRoster.WorkTimeBlock>();

                if (previous != null)
                {
                    shifts.AddRange(previous.GetWorkBlocks());
                }

                shifts.AddRange(eintrag.GetWorkBlocks());

                if (next != null)
                {
                    shifts.AddRange(next.GetWorkBlocks());
                }

                CheckWorkingTime(shifts, parameters.MaxWorkingTime, errorLog, eintrag);
            }
        }

        /// <summary>
        /// Checks that no 24-hour window holds more paid minutes than allowed. The forward pass
        /// opens a window at each block's start; the backward pass, run only when the forward one
        /// found nothing, closes one at each block's end. Blocks fully inside count their paid
        /// time, a block crossing the edge its overlap minutes. Example with a limit of 600: blocks
        /// 08:00-14:00 (360), 20:00-02:00 (360) and next day 07:00-10:00 give 360+360+60=780 for
        /// the window starting 08:00.
        /// </summary>
        public static void CheckWorkingTime(IList<ts_DataDutyRoster.WorkTimeBlock> shifts, int maxWorkingMinutes, IList<IDutyRosterEntryWarning> errorLog, ts_DataDutyRoster eintrag)
        {
            bool hasMessages = false;

            for (var i = 0; i <= shifts.Count - 1; i++)
            {
                var period24h = new Zeitraum(shifts[i].Start, shifts[i].Start.AddHours(24));
                var minutesIn24HourPeriod = shifts[i].PaidWorkTime;

                for (int j = i + 1; j < shifts.Count; j++)
                {
                    // Blocks are in time order, so the first block starting at or after the window
                    // end ends the scan.
                    if (shifts[j].Start >= period24h.End)
                    {
                        break;
                    }

                    if (shifts[j].End <= period24h.End)
                    {
                        minutesIn24HourPeriod += shifts[j].PaidWorkTime;
                    }
                    else
                    {
                        minutesIn24HourPeriod += shifts[j].Period.OverlapsMinutesWith(period24h);
                    }
                }

                hasMessages = AddError(maxWorkingMinutes, errorLog, eintrag, minutesIn24HourPeriod, hasMessages, period24h);
            }

            if (hasMessages)
            {
                return;
            }

            // The loop stops at index 1, so the first block never anchors a backward window; it
            // has no earlier block to add.
            for (var i = shifts.Count - 1; i > 0; i--)
            {
                var period24h = new Zeitraum(shifts[i].End.AddHours(-24), shifts[i].End);
                var minutesIn24HourPeriod = shifts[i].PaidWorkTime;

                for (int j = i - 1; j >= 0; j--)
                {
                    if (shifts[j].End <= period24h.Start)
                    {
                        break;
                    }

                    if (shifts[j].Start > period24h.Start)
                    {
                        minutesIn24HourPeriod += shifts[j].PaidWorkTime;
                    }
                    else
                    {
                        minutesIn24HourPeriod += shifts[j].Period.OverlapsMinutesWith(period24h);
                    }
                }

                hasMessages = AddError(maxWorkingMinutes, errorLog, eintrag, minutesIn24HourPeriod, hasMessages, period24h);
            }
        }

        /// <summary>
        /// Returns true whenever the limit is exceeded, but logs a warning only when the window
        /// touches the entry's own span from first start to latest end. A breach lying only in
        /// neighbouring days therefore suppresses the backward pass without adding a message.
        /// </summary>
        private static bool AddError(int maxWorkingMinutes, IList<IDutyRosterEntryWarning> errorLog, ts_DataDutyRoster eintrag, int minutesIn24HourPeriod, bool hasMessages, Zeitraum h24HourPeriod)
        {
            if (maxWorkingMinutes < minutesIn24HourPeriod)
            {
                hasMessages = true;
                var period = new Zeitraum(eintrag.GetFirstVon(), eintrag.GetLatestBis());

                if (h24HourPeriod.OverlapsWith(period, PeriodComparisonType.IncludeBoundaries))
                {
                    errorLog.Add(new DutyRosterEntryWarning(
                        string.Format(Resources.DienstplanManager_CheckWorkingTimein24h, h24HourPeriod.Start, minutesIn24HourPeriod.ToHourString(),
                            maxWorkingMinutes.ToHourString()), 10));
                }
            }

            return hasMessages;
        }

        /// <summary>
        /// Grid entry when the day is loaded; otherwise the first database entry of the same roster
        /// type for that contract and day, or null.
        /// </summary>
        [CanBeNull]
        private IDataDienstplanEintrag GetDienstplanEintragOutOfRange(ts_DataContract contract, DateTime date)
        {
            return m_dutyRoster.ContainsDay(date)
                ? GetDienstplanEintrag(contract, date)
                : new ts_DataDutyRoster_C(ts_evt.aktConnection,
                    new DienstplanFilter(new Zeitraum(date, date))
                    {
                        DutyRosterTypes = ShiftDayPlan,
                        Contract = contract
                    }).FirstOrDefault();
        }

        /// <summary>
        /// Both entries must have working time. The wake-up time is the end of the first entry's
        /// last timed shift plus the night sleep minutes from the first entry's parameters. It must
        /// not fall after the second entry's first timed shift. Example: end 22:00 plus 660 minutes
        /// gives 09:00, so a 06:00 start is warned.
        /// </summary>
        private void CheckNightSleepTime(IDataDienstplanEintrag eintrag1, IDataDienstplanEintrag eintrag2,
            IList<IDutyRosterEntryWarning> errorLog, bool checkFirstShift)
        {
            if (!eintrag1.HasArbeitszeit() || !eintrag2.HasArbeitszeit())
            {
                return;
            }

            var lastShiftToCheck = eintrag1.Shifts.Last(n => n.Period != null);

            var firstShiftToCheck = eintrag2.Shifts.First(n => n.Period != null);

            var sleepMinutes = eintrag1.Contract.ContractType.PersoParameter.NightTimeSleepMinutes;

            var wakupTime = lastShiftToCheck.Period.Value.End.AddMinutes(sleepMinutes);

            if (wakupTime > firstShiftToCheck.Start)
            {
                errorLog.Add(new DutyRosterEntryWarning(string.Format(Resources.DienstplanManager_RestPeriodRuleBrokenError,
                    sleepMinutes.ToHourString(), lastShiftToCheck.Period.Value.End.ToShortTimeString(), firstShiftToCheck.Period.Value.Start.ToShortTimeString()), 10)
                {
                    // Points at the shift of the entry being checked: its first shift when it is
                    // the later entry, its last when it is the earlier one. The shift enum value
                    // minus one gives the index.
                    ShiftIndex = checkFirstShift ? (int)firstShiftToCheck.Shift - 1 : (int)lastShiftToCheck.Shift - 1
                });
            }
        }

        /// <summary>
        /// Same check with the minimum free time; it also accepts null entries, since the day-two
        /// lookups may find none.
        /// </summary>
        private void CheckNightSleepAndFreeTime(IDataDienstplanEintrag eintrag1, IDataDienstplanEintrag eintrag2,
                IList<IDutyRosterEntryWarning> errorLog, bool checkFirstShift)
        {
            if (eintrag1 == null || !eintrag1.HasArbeitszeit() || eintrag2 == null || !eintrag2.HasArbeitszeit())
            {
                return;
            }

            var lastShiftToCheck = eintrag1.Shifts.Last(n => n.Period != null);

            var firstShiftToCheck = eintrag2.Shifts.First(n => n.Period != null);

            var sleepMinutes = eintrag1.Contract.ContractType.PersoParameter.MinimumFreeTimeMinutes;

            var wakupTime = lastShiftToCheck.Period.Value.End.AddMinutes(sleepMinutes);

            if (wakupTime > firstShiftToCheck.Start)
            {
                errorLog.Add(new DutyRosterEntryWarning(string.Format(Resources.DienstplanManager_RestPeriodOnFreeDayRuleBrokenError,
                    sleepMinutes.ToHourString(), lastShiftToCheck.Period.Value.End.ToShortTimeString(), firstShiftToCheck.Period.Value.Start.ToShortTimeString()), 10)
                {
                    ShiftIndex = checkFirstShift ? (int)firstShiftToCheck.Shift - 1 : (int)lastShiftToCheck.Shift - 1
                });
            }
        }

        /// <summary>
        /// Recalculates and checks each entry and saves it directly or defers it to a
        /// ValidationError dialog. Cached warnings of the affected contracts are dropped first.
        /// Returns whether any unlocked entry was dirty. With noNewTransaction the caller's
        /// transaction is used and no TransactionAdded event is raised here; CoPerformApply relies
        /// on this for copied entries.
        /// </summary>
        public bool Save([NotNull] IList<ts_DataDutyRoster> entries, bool noNewTransaction = false)
        {
            var changed = false;
            var contracts = entries.Select(e => e.Contract).ToHashSet();
            // Removes the cached warnings of every entry of an affected contract, including
            // entries not being saved.
            var removeFromWarningsCache = m_warningsCache.Keys.Where(e => contracts.Contains(e.Contract)).ToList();

            foreach (var item in removeFromWarningsCache)
            {
                m_warningsCache.Remove(item);
            }

            if (!noNewTransaction)
            {
                ts_evt.aktConnection.StartTransaction();
            }

            try
            {
                var actuals = new List<ActualDebitDuty>();

                foreach (var entry in entries)
                {
                    var actualDebit = new ActualDebitDuty(entry, entry.GetRegularPlanDutyRosterEntry());
                    actuals.Add(actualDebit);
                }

                var checkObjects = new List<ICheckObjects>();

                foreach (var actualDebit in actuals)
                {
                    // Entries already flagged locked are skipped untouched; entries IsLocked
                    // reports as locked lose their changes.
                    if (actualDebit.Actual.IsLocked)
                    {
                        continue;
                    }

                    if (IsLocked(actualDebit.Actual))
                    {
                        actualDebit.Actual.RejectChanges();
                        continue;
                    }

                    if (actualDebit.Actual.IsDirty)
                    {
                        changed = true;
                    }

                    var warnings = new List<IDutyRosterEntryWarning>(2);
                    // Contracts with dynamic regular working time assignment are calculated with
                    // creditable working time.
                    actualDebit.Actual.BerechneStunden(warnings, actualDebit.Debit, actualDebit.Actual.Contract.ContractType.PersoParameter.DynamicAssignRegularWorkingtime ? ts_DataDutyRoster.UseCreditableWorkingTime.Yes : ts_DataDutyRoster.UseCreditableWorkingTime.No);

                    if (!actualDebit.Actual.Contract.ContractType.PersoParameter.DynamicAssignRegularWorkingtime)
                    {
                        AssignDayOffCount(actualDebit.Actual, actualDebit.Debit);
                    }

                    AssignDayOffCredit(actualDebit.Actual);

                    CheckNightSleepTime(actualDebit.Actual, warnings);

                    if (m_validationsDictionary.TryGetValue(actualDebit.Actual.Contract.ContractType.PersoParameter, out IList<IDutyRosterEntryValidationRule> validationRules))
                    {
                        foreach (var rule in validationRules)
                        {
                            var isValid = rule.ValidateEntry(actualDebit.Actual.Contract.ContractPerso, actualDebit.Actual, out IDutyRosterEntryWarning error);

                            // Only failing rules whose warning has priority 10 or less are
                            // collected.
                            if (!isValid && error != null && error.Priority <= 10)
                            {
                                warnings.Add(error);
                            }
                        }
                    }

                    var bonusDeleteMessage = GetBonusDeleteMessage(actualDebit.Actual);
                    var costUnitWorkingTimeDeleteMessage = GetCostUnitWorkingTimeDeleteMessage(actualDebit.Actual);
                    // With automatic task scheduling, linked activities are not reported as
                    // deleted.
                    var activitiesDeleteMessage = Department.AutoScheduleTasks ? null : GetActivitiesDeleteMessage(new DienstAufgabenPlaner(actualDebit.Actual));

                    // With a subscriber, an entry that has collected warnings (given
                    // ShowWarningsDialog and the comparison result) or would lose bonuses,
                    // activities or cost unit times becomes a check object and is not saved here.
                    // Without a subscriber, every dirty entry is applied directly whatever its
                    // warnings.
                    if (ValidationError != null)
                    {
                        if ((warnings.Count > 0 && actualDebit.Actual.CompareOriginalValueWith(actualDebit.Actual) == false && ShowWarningsDialog) || bonusDeleteMessage != null || activitiesDeleteMessage != null || costUnitWorkingTimeDeleteMessage != null)
                        {
                            var checkObject = new CheckObject<ts_DataDutyRoster>(actualDebit.Actual, $"{actualDebit.Actual.Contract.PersonName} - {actualDebit.Actual.Date.ToShortDateString()}", true);
                            foreach (var warning in warnings)
                            {
                                checkObject.AddWarning(warning.Text);
                            }
                            if (bonusDeleteMessage != null)
                            {
                                checkObject.AddWarning(bonusDeleteMessage);
                            }
                            if (activitiesDeleteMessage != null)
                            {
                                checkObject.AddWarning(activitiesDeleteMessage);
                            }
                            if (costUnitWorkingTimeDeleteMessage != null)
                            {
                                checkObject.AddWarning(costUnitWorkingTimeDeleteMessage);
                            }
                            checkObject.PerformApply += CoPerformApply;
                            checkObject.PerformReject += co_PerformReject;
                            checkObjects.Add(checkObject);
                            continue;
                        }
                    }

                    if (actualDebit.Actual.IsDirty)
                    {
                        CoPerformApply(null, new PerformActionEventArgs<ts_DataDutyRoster>(actualDebit.Actual));
                    }
                }

                // Runs for all entries, deferred ones included, while the transaction is still
                // open.
                AssignRegularWorkingTime(actuals);

                if (ValidationError != null && checkObjects.Count > 0)
                {
                    // The event fires inside the open transaction, before the finally block ends
                    // it.
                    ValidationError(this, new ValidationErrorEventArgs(checkObjects));
                }
            }
            finally
            {
                // The transaction is ended even when an exception is thrown; TransactionAdded
                // fires only if something changed.
                if (!noNewTransaction)
                {
                    var id = ts_evt.aktConnection.EndTransaction();
                    
                    if (changed)
                    {
                        OnTransactionAdded(id);
                    }
                }
            }

            return changed;
        }

        /// <summary>
        /// Sets the day-off count unless it was entered manually. Days up to the Sunday from
        /// GetNextWeekday after a non-Monday contract start get 0. Otherwise the count is the
        /// regular-time account value, plus the free-time value when the settings count free time
        /// as free. Only when that stays at 0 do the fallbacks below apply.
        /// </summary>
        public static void AssignDayOffCount([NotNull] ts_DataDutyRoster entry, [CanBeNull] ts_DataDutyRoster regularEntry)
        {
            var dayOff = ts_DataTimeAccount_C.GetFreeDay();
            // Without a free-day account, or with settings of another type, default settings are
            // used.
            var freeSettings = dayOff?.Settings as FreeSettings ?? new FreeSettings();

            if (entry.IsDayOffCountManual)
            {
                return;
            }
            
            if (entry.Contract.StartDate.HasValue)
            {
                if (entry.Date <= entry.Contract.StartDate.Value.GetNextWeekday(DayOfWeek.Sunday))
                {
                    if (entry.Contract.StartDate.Value.DayOfWeek != DayOfWeek.Monday)
                    {
                        entry.DayOffCount = 0;
                        return;
                    }
                }
            }

            entry.DayOffCount = entry.AccountValue(ts_DataTimeAccount.eFormula.Regulartime);

            var workOff = entry.AccountValue(ts_DataTimeAccount.eFormula.Freizeit);

            if (workOff > 0 && freeSettings.FormulasCountAsFree.Contains(ts_DataTimeAccount.eFormula.Freizeit))
            {
                entry.DayOffCount += workOff;
            }

            if (entry.DayOffCount > 0)
            {
                return;
            }

            // A day with no worked minutes but paid-off minutes counts as one full day off.
            if (entry.TotalWorkingMinutes == 0 && entry.PaidOffWorkingMinutes > 0)
            {
                entry.DayOffCount = 1;
            }
            else if (entry.TotalWorkingMinutes <= 0 && entry.HasArbeitszeitTypen())
            {
                // For contracts that take sick time from the quota, the regular plan entry's count
                // is copied. Otherwise the free-counting accounts are summed when the free days
                // per week match the week's non-working days or the weekday is a free day.
                if (regularEntry != null && entry.Contract.ContractType.PersoParameter.SickTimeFromQuota)
                {
                    entry.DayOffCount = regularEntry.DayOffCount;
                }
                else if (entry.Contract.ContractType.PersoParameter.FreeDaysPerWeek == 7 - entry.Contract.ContractType.GetNumberOfWorkdays() || entry.Contract.ContractType.IsFreeDay(entry.Date.DayOfWeek))
                {
                    entry.DayOffCount = freeSettings.FormulasCountAsFree.Sum(n => entry.AccountValue(n));
                }
            }
        }

        /// <summary>
        /// Only existing entries that no longer have working time can lose presence bonuses;
        /// returns a message naming them, or null.
        /// </summary>
        [CanBeNull]
        private string GetBonusDeleteMessage([NotNull] ts_DataDutyRoster t)
        {
            if (t.IsNew)
            {
                return null;
            }

            if (t.HasArbeitszeit())
            {
                return null;
            }

            var nameZulagen = t.ZulagenWert.Where(n => n.Zulage.IsPresenceBonus).JoinToString(", ", n => n.Zulage.Name);

            if (string.IsNullOrEmpty(nameZulagen))
            {
                return null;
            }

            return string.Format(Resources.DienstplanManager_GetBonusDeleteMessage, nameZulagen);
        }

        /// <summary>
        /// Same rule for linked activities of the entry; the message lists them grouped by shift.
        /// </summary>
        [CanBeNull]
        private string GetActivitiesDeleteMessage([NotNull] DienstAufgabenPlaner t)
        {
            if (t.Duty.IsNew)
            {
                return null;
            }

            if (t.Duty.HasArbeitszeit())
            {
                return null;
            }

            var costUnitstring = GetCostUnitWorkingTimeGroupedActivitiesString(t.GetCast());

            if (string.IsNullOrEmpty(costUnitstring))
            {
                return null;
            }

            return string.Format(Resources.DienstplanManager_RemoveLinkedActivities, costUnitstring);
        }

        /// <summary>
        /// Same rule for cost unit times that are not activity casts; a missing cost unit is shown
        /// as "*".
        /// </summary>
        [CanBeNull]
        private string GetCostUnitWorkingTimeDeleteMessage([NotNull] ts_DataDutyRoster entry)
        {
            if (entry.IsNew)
            {
                return null;
            }
            if (entry.HasArbeitszeit())
            {
                return null;
            }

            var workingTimeCostunits = entry.CostUnitWorkingTime.Where(n => n.GetType() != typeof(ts_DataCostUnitActivityCast)).JoinToString(",", n => n.CostUnit == null ? "*" : n.CostUnit.Description);

            if (string.IsNullOrEmpty(workingTimeCostunits))
            {
                return null;
            }

            return string.Format(Resources.DienstplanManager_RemoveCostUnitTimes, workingTimeCostunits);
        }

        public string GetCostUnitWorkingTimeGroupedActivitiesString([CanBeNull] ts_DataDutyRoster dpe)
        {
            if (dpe == null)
            {
                return string.Empty;
            }

            return GetCostUnitWorkingTimeGroupedActivitiesString(dpe.CostUnitWorkingTime);
        }

        /// <summary>
        /// Splits the times into activity casts and other cost unit times. Casts are grouped by
        /// shift in shift order, one formatted note per shift listing its activities by
        /// StartWithOffset on tab-indented lines. Other times read "description(h:mm hours)". Group
        /// order follows the first item seen.
        /// </summary>
        private string GetCostUnitWorkingTimeGroupedActivitiesString([NotNull] IEnumerable<ts_DataCostUnitWorkingTime> costUnitWorkingTimes)
        {
            var text = string.Empty;

            var costUnits = costUnitWorkingTimes.GroupBy(awt => awt is ts_DataCostUnitActivityCast);

            foreach (var unitList in costUnits)
            {
                if (unitList.Key == true)
                {
                    text = text.AddLine(unitList.Cast<ts_DataCostUnitActivityCast>().GroupBy(n => n.Shift).OrderBy(n => n.Key)
                        .JoinToString("\r\n", g => string.Format(Resources.DienstplanManager_ShiftActivitiesNote, g.Key.ConvertToString(), g.OrderBy(n2 => n2.StartWithOffset).JoinToString("\r\n\t", GetJobText))));
                }
                else
                {
                    text = text.AddLine(unitList.JoinToString("\r\n", n => $"{n.CostUnit?.Description}({n.Minutes.ToHourMinuteString()} {Resources.DienstplanManager_Hours})"));
                }
            }

            return text;
        }

        /// <summary>
        /// Summary activities show the cast's time span, others their times and stage short name.
        /// With a job, its own time span is added when it differs from the activity's, then the job
        /// and work area group names, joined with " - ".
        /// </summary>
        private string GetJobText(ts_DataCostUnitActivityCast activityCast)
        {
            if (activityCast.Activity == null)
            {
                return string.Empty;
            }

            string jobText;
            if (activityCast.Activity.ActivityType.ActivityTypeCategory == ActivityTypeCategory.Summary)
            {
                jobText = activityCast.Period.ToString("HH:mm");
            }
            else
            {
                jobText = activityCast.Activity.ToString("times stage.shortname");
            }


            if (activityCast.ActivityJob != null)
            {
                string jobPeriod = string.Empty;

                if (activityCast.Activity.Period != activityCast.ActivityJob.Period)
                {
                    jobPeriod = activityCast.ActivityJob.Period.ToString("HH:mm");
                }

                jobPeriod = jobPeriod.AddWithSpace(activityCast.ActivityJob.Name.Add(activityCast.ActivityJob.WorkAreaGroup.Name, " / "));
                jobText = jobText.Add(jobPeriod, " - ");
            }

            return jobText;
        }

        /// <summary>
        /// Places the early shift as early as the rest rule allows after the previous day's last
        /// end, and always clears the late and night shifts. Only when the contract has working
        /// minutes for that day and the entry is not marked as having no break is the early shift
        /// set. Its length is those minutes plus the break rules that apply. Example: 480 minutes
        /// plus a 30-minute break, after a 22:00 end with 660 sleep minutes, gives 09:00-17:30.
        /// </summary>
        public void SetEarliestShift(ts_DataDutyRoster dpe)
        {
            var previousDutyRosterEntry = GetDienstplanEintrag(dpe.Contract, dpe.Date.AddDays(-1));

            if (previousDutyRosterEntry == null)
            {
                return;
            }

            var times = previousDutyRosterEntry.GetPeriods();

            if (times.Count == 0)
            {
                return;
            }

            var maxTime = times.Max(n => n.End);

            dpe.GetWorkShift(ts_Schicht.Spät).ClearShift();
            dpe.GetWorkShift(ts_Schicht.Nacht).ClearShift();

            var workingMinutes = dpe.Contract.WorkingMinutesByDate(dpe.Date);

            if (workingMinutes > 0 && !dpe.HasNoBreak)
            {
                foreach (var breakrule in dpe.Contract.ContractType.PersoParameter.BreakRulesSettings.Break)
                {
                    // Rules are checked against the already increased total, so order matters.
                    // With 480 minutes and rules after 360 (+30) and after 500 (+15), the total
                    // becomes 510 and then 525.
                    if (workingMinutes > breakrule.AfterWorkingMinutes)
                    {
                        workingMinutes += breakrule.DurationMinutes;
                    }
                }

                var dms = dpe.GetWorkShift(ts_Schicht.Früh);
                var start = maxTime.AddMinutes(dpe.Contract.ContractType.PersoParameter.NightTimeSleepMinutes);
                var end = start.AddMinutes(workingMinutes);

                dms.Period = new Zeitraum(start, end);
            }
        }

        /// <summary>
        /// Apply handler, also called directly by Save. For persons whose category copies shifts,
        /// the entry's data goes to each target contract's entry for that day. Targets are created
        /// if missing and only overwritten when new or when CompareOriginalValueWith holds, then
        /// saved in the current transaction. Afterwards the entry is saved, its tasks replanned if
        /// shift times changed, and EintragSaved raised.
        /// </summary>
        private bool CoPerformApply(object sender, PerformActionEventArgs<ts_DataDutyRoster> e)
        {
            if (e.Data.Contract.Person.ContactCategory.PersonCategoryType == ts_DataContactCategory.CategoryType.Dienstplan_Kopieren)
            {
                var copyEntries = new List<ts_DataDutyRoster>(e.Data.Contract.ContractPerso.CopyShiftToContracts.Count);

                foreach (var contract in e.Data.Contract.ContractPerso.CopyShiftToContracts)
                {
                    var dataDienstplanEintrag = GetDienstplanEintrag(contract.ContractPerso.Contract, e.Data.Date, true);

                    if (dataDienstplanEintrag != null)
                    {
                        if (dataDienstplanEintrag.IsNew || e.Data.CompareOriginalValueWith(dataDienstplanEintrag))
                        {
                            dataDienstplanEintrag.ApplyDataFrom(e.Data);
                            copyEntries.Add(dataDienstplanEintrag);
                        }
                    }
                }

                Save(copyEntries, true);
            }

            // Read before Save so they reflect the entry's state as it was applied.
            var shiftTimesChanged = e.Data.ShiftTimesChanged;
            var isNew = e.Data.IsNew;

            // In dynamic assignment mode the entry is saved here only when the week uses the work
            // time model debit without dynamic distribution.
            if (!e.Data.Contract.ContractType.PersoParameter.DynamicAssignRegularWorkingtime ||
                e.Data.Contract.UseWorkTimeModellDebitWithoutDynamicDistribution(new DatePeriod(e.Data.Date2)))
            {
                e.Data.Save();
            }

            if (shiftTimesChanged)
            {
                var plan = new DienstAufgabenPlaner(e.Data);

                if (!isNew)
                {
                    // Only existing entries can have orphaned tasks; new tasks are planned
                    // automatically only when no cost unit times exist.
                    plan.RemoveOrphanedDuties();
                }

                if (Department.AutoScheduleTasks && e.Data.CostUnitWorkingTime.Count == 0)
                {
                    plan.PlanBestMatchingDuties();
                }
            }

            OnEintragSaved(e.Data);

            return true;
        }


        /// <summary>
        /// Copies the day-off credit from the contract's working cycle entry for that day unless
        /// entered manually. Days without shifts, without a cycle or with an invalid cycle offset
        /// get 0.
        /// </summary>
        private void AssignDayOffCredit(ts_DataDutyRoster entry)
        {
            if (entry.IsDayOffCreditManual)
            {
                return;
            }

            if (entry.GetNumberOfShifts() == 0)
            {
                entry.DayOffCredit = 0;
                return;
            }

            var contractWorkingTimeModel = entry.Contract.ContractPerso.GetContractPersoWorkingCycle(entry.Date);

            if (contractWorkingTimeModel == null || !contractWorkingTimeModel.IsOffsetValid)
            {
                entry.DayOffCredit = 0;
                return;
            }

            var cycleEntry = WorkingTimeModelTools.GetCycleEntry(contractWorkingTimeModel, entry.Date);

            entry.DayOffCredit = cycleEntry.DayOffCredit;
        }

        private void AssignDayOffCredits(IList<ts_DataDutyRoster> entries)
        {
            foreach (var entry in entries)
            {
                AssignDayOffCredit(entry);
            }
        }

        /// <summary>
        /// For contracts with dynamic assignment or positive unpaid overtime, works week by week.
        /// Weeks using the work time model debit without distribution are skipped. The other days
        /// of each week come from the grid where an entry exists. The merged, date-ordered list
        /// goes to RegularWorkingTimeManager.
        /// </summary>
        private void AssignRegularWorkingTime(IList<ActualDebitDuty> entries)
        {
            var allContractPerso = entries.GroupBy(n => n.Actual.Contract);

            foreach (var contractPerso in allContractPerso)
            {
                if (!contractPerso.Key.ContractType.PersoParameter.DynamicAssignRegularWorkingtime &&
                    contractPerso.Key.ContractType.UnpaidOvertimeMinutes <= 0)
                {
                    continue;
                }

                var contract = contractPerso.Key;

                foreach (var weekGroup in contractPerso.GroupBy(n => n.Date.GetYearWeek()))
                {
                    var period = weekGroup.Key.Period;
                    var datePeriod = DatePeriod.GetDatePeriodFromDateTimePeriod(period);

                    if (contractPerso.Key.UseWorkTimeModellDebitWithoutDynamicDistribution(datePeriod))
                    {
                        continue;
                    }

                    // Days of the week that are not among the given entries; they are filled from
                    // the grid so the calculation sees the full week.
                    var weekEntryDates = period.Days.Except(weekGroup.Select(n => n.Date));

                    var weekEntries = weekEntryDates.Select(n => GetDienstplanEintrag(contract, n, false)).Where(n => n != null)
                        .Select(n => new ActualDebitDuty(n, n.GetRegularPlanDutyRosterEntry()));

                    var weekData = weekGroup.Union(weekEntries).OrderBy(n => n.Date).ToList();
                    RegularWorkingTimeManager.Calculate(period, contract, weekData);
                }
            }
        }

        public Schichtanwesenheitsplan GetSchichtanwesenheiten()
        {
            return new Schichtanwesenheitsplan(this);
        }

        public ZulagenManager GetZulagenManager(DateTime day)
        {
            return new ZulagenManager(this, day);
        }

        public DienstplanSpalte GetDienstplanSpalte(DateTime tag)
        {
            // Wraps the grid column for that day; throws NullReferenceException if no data is
            // loaded.
            return new DienstplanSpalte(m_dutyRoster.GetColumn(tag));
        }

        /// <summary>
        /// Looks up the loaded entry (null if none) and passes it to the entry-based overload.
        /// </summary>
        public IList<IDutyRosterEntryWarning> GetWarnings([NotNull] ts_DataContractDepartment persoContract,
            DateTime date)
        {
            return GetWarnings(persoContract, GetDienstplanEintrag(persoContract.Contract, date));
        }

        /// <summary>
        /// Empty unless the department's print permission has the OutputYes flag.
        /// </summary>
        public static string GetToolTip(ts_DataContractDepartment contractPerso, DateTime date)
        {
            return contractPerso.WorkArea.Department.PrintPermission.HasFlag(DienstplanArtenPermission.OutputYes)
                ? ToolTipTools.GetContractToolTipText(contractPerso, date)
                : string.Empty;
        }

        /// <summary>
        /// Loads contracts active in the period across all departments, limited by the work area
        /// filter or otherwise by department, optionally to ensemble contract types. It preloads
        /// categories, departments and persons, loads person data (with birthdays if asked) and
        /// turns the matching contract departments into rows.
        /// </summary>
        private DutyRosterContractRow[] LoadPersoContracts(Zeitraum period)
        {
            var filter = new ContractFilter
            {
                Period = period,
                OnlyMainDepartment = false,
            };
            if (WorkAreas != null)
            {
                filter.Workareas = WorkAreas;
            }
            else
            {
                filter.Department = Department;
            }

            if (ShowOnlyEnsemble)
            {
                filter.ContractTypeTypes = new[] { ts_DataContractType.ts_ContractTypesCategory.Ensemble };
            }

            filter.PreLoadingData = ContractFilter.PreLoading.ContractTypesCategory | ContractFilter.PreLoading.Departments |
                                    ContractFilter.PreLoading.Person;

            var contracts = new ts_DataContract_C(ts_evt.aktConnection, filter);

            if (contracts.Count > 0)
            {
                var loadParam = PreLoadBirthday ? PersonPreload.Birthday : PersonPreload.None;

                contracts.LoadPersonen(loadParam);

                return CreateDutyRosterContractRow(contracts.GetFilterMatchingPersoContracts());
            }

            return new DutyRosterContractRow[0];
        }

        /// <summary>
        /// Sorts by SortKey and marks a section start whenever the work area id changes, ending the
        /// previous row's section. Work areas 5,5,8,8,8 mark rows 0 and 2 as starts and row 1 as an
        /// end; the last row gets no end flag.
        /// </summary>
        private DutyRosterContractRow[] CreateDutyRosterContractRow(IEnumerable<ts_DataContractDepartment> contracts)
        {
            var persoArr = contracts.OrderBy(n => n.SortKey).Select(n => new DutyRosterContractRow(n)).ToArray();

            int lastWorkArea = -1;
            for (int i = 0; i < persoArr.Length; i++)
            {
                if (persoArr[i].ContractPerso.WorkAreaId != lastWorkArea)
                {
                    lastWorkArea = persoArr[i].ContractPerso.WorkAreaId;
                    persoArr[i].IsStartOfSection = true;

                    if (i > 0)
                    {
                        persoArr[i - 1].IsEndOfSection = true;
                    }
                }
            }

            return persoArr;
        }

        /// <summary>
        /// Snapshot of the department's bonuses.
        /// </summary>
        private void LoadZulagen()
        {
            m_bonus = new List<ts_DataBonus>(Department.Bonuses.Select(n => n.Zulage));
        }

        /// <summary>
        /// One caption per work shift: its absence code if absent, otherwise its hours or "*"
        /// depending on issueWorkingMinutes.
        /// </summary>
        public IList<CellFormatAndText> GetShortCaption(bool issueWorkingMinutes, [NotNull] IDataDienstplanEintrag entry)
        {
            var captions = new List<CellFormatAndText>(2);

            foreach (var shift in entry.GetWorkShifts())
            {
                captions.Add(new CellFormatAndText
                {
                    Colors = shift.Colors,
                    FontStyle = shift.FontStyle,
                    Text = shift.AbsentShift == null
                        ? issueWorkingMinutes ? shift.WorkingMinutes.ToHourString() : "*"
                        : shift.AbsentShift.Code,
                });
            }

            return captions;
        }

        public event EventHandler<DienstplanEventArgs> EintragSaved;

        protected virtual void OnEintragSaved(ts_DataDutyRoster eintrag)
        {
            EintragSaved?.Invoke(this, new DienstplanEventArgs(eintrag));
        }

        public event ValidationErrorEventHandler ValidationError;

        /// <summary>
        /// Prefers a job in the contract's default work area group. Otherwise it takes, among jobs
        /// whose group includes the contract's work area, the one whose group has the fewest work
        /// areas. Returns null when neither exists.
        /// </summary>
        [CanBeNull]
        public static ts_DataTechnicalJob GetBestMatchingActivityJob(ts_DataActivity activity, ts_DataDutyRoster entry, ts_DataContractDepartment contractPerso)
        {
            var activityJobs = activity.TechnicalJobs;

            var t = activityJobs.FirstOrDefault(n => n.WorkAreaGroupId == contractPerso.DefaultWorkAreaGroupId);

            if (t != null)
            {
                return t;
            }

            t = activityJobs.Where(n => n.WorkAreaGroup.WorkAreas.Any(n2 => n2.WorkAreaId == contractPerso.WorkAreaId)).OrderBy(n => n.WorkAreaGroup.WorkAreas.Count).FirstOrDefault();

            return t;
        }
    }
}
