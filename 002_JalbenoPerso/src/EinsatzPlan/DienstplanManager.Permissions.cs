using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// Construction, permissions, locks and warnings of the duty roster.
    /// </summary>
    public partial class DienstplanManager
    {
        private DienstplanManager(ts_DataDepartment department)
        {
            Department = department;
            m_warningsCache = new Dictionary<ts_DataDutyRoster, List<IDutyRosterEntryWarning>>();
            m_dutyRosterPeriodsLookup = new Dictionary<ts_DataDepartment, Dictionary<Zeitraum, ts_DataDutyRosterPeriod>>();
            m_settingInfo = new SettingsInfo("DutyRoster", "AllowEditCostUnitWorkingTimeInClosedMonth");
        }

        /// <summary>
        /// A manager for the department's roster; load it with LoadData. Work areas limit the rows to their
        /// contracts.
        /// </summary>
        public static DienstplanManager GetManager(ts_DataDepartment department, [CanBeNull] IList<ts_DataWorkArea> workAreas = null, bool? showOnlyEnsemble = null)
        {
            return new DienstplanManager(department)
            {
                WorkAreas = workAreas,
                ShowOnlyEnsemble = showOnlyEnsemble ?? false
            };
        }

        /// <summary>
        /// The status of the roster period (week) of the department that holds the day, null when none is stored.
        /// </summary>
        [CanBeNull]
        public ts_DataDutyRosterPeriodStatus GetDutyRosterPeriodStatus(DateTime day, ts_DataDepartment department)
        {
            var week = new Zeitraum(day.GetFirstDayInWeek(), day.GetLastDayInWeek());
            if (!m_dutyRosterPeriodsLookup.TryGetValue(department, out var periods) || !periods.Keys.Any(p => p.ContainsPeriod(week)))
            {
                var loadPeriod = m_period.NumDays > 0 && m_period.ContainsDate(day) ? m_internalPeriod : week;
                periods = LoadDutyRosterPeriods(department, loadPeriod.Expand(week));
                m_dutyRosterPeriodsLookup[department] = periods;
            }
            return periods.TryGetValue(week, out var period) ? period.Status : null;
        }

        /// <summary>
        /// A day is locked when the department's month is closed up to it, or (with checkDepartment) when its
        /// roster period has a read-only status.
        /// </summary>
        public bool IsLockedDay(DateTime day, ts_DataDepartment department, bool checkDepartment)
        {
            if (day.Date <= department.MonthClosedUntil.Date)
            {
                return true;
            }
            return checkDepartment && IsDayStatusLocked(day, department);
        }

        /// <summary>
        /// The contract's day may not be changed: it is hidden, locked, or the user has no write right on the
        /// department and none from the own contract.
        /// </summary>
        public bool IsLocked(DateTime day, [NotNull] ts_DataContract contract)
        {
            var ownContract = IsWritableByOwnContract(day, contract);
            if (IsReadLockedDay(day) || IsLockedDay(day, Department, !ownContract))
            {
                return true;
            }
            return Department.PermissionDataEntry < SQLRight.Write && !ownContract;
        }

        public bool IsLocked([NotNull] ts_DataDutyRoster entry)
        {
            return IsLocked(entry.Date, entry.Contract);
        }

        /// <summary>
        /// None on hidden days, read on locked days, else the department's right (at least write for the own
        /// contract).
        /// </summary>
        public SQLRight GetPermission(DateTime day, [NotNull] ts_DataContract contract)
        {
            if (IsReadLockedDay(day))
            {
                return SQLRight.Keine;
            }
            if (IsLocked(day, contract))
            {
                return SQLRight.Lesen;
            }
            return Department.PermissionDataEntry < SQLRight.Write ? SQLRight.Write : Department.PermissionDataEntry;
        }

        public SQLRight GetPermission(Date day, [NotNull] ts_DataContract contract)
        {
            return GetPermission(day.ToDateTime(), contract);
        }

        /// <summary>
        /// The warnings of the entry: rest periods, the 24-hour rule and the policies of the contract type;
        /// kept until the contract's entries are saved again.
        /// </summary>
        public IList<IDutyRosterEntryWarning> GetWarnings([NotNull] ts_DataContractDepartment persoContract, [CanBeNull] IDataDienstplanEintrag entry)
        {
            if (!(entry is ts_DataDutyRoster dutyRosterEntry))
            {
                return new List<IDutyRosterEntryWarning>(0);
            }

            if (m_warningsCache.TryGetValue(dutyRosterEntry, out var cached))
            {
                return cached;
            }

            var warnings = new List<IDutyRosterEntryWarning>();
            CheckNightSleepTime(dutyRosterEntry, warnings);

            if (m_validationsDictionary != null &&
                m_validationsDictionary.TryGetValue(dutyRosterEntry.Contract.ContractType.PersoParameter, out var validationRules))
            {
                foreach (var rule in validationRules)
                {
                    if (!rule.ValidateEntry(persoContract, dutyRosterEntry, out var warning) && warning != null)
                    {
                        warnings.Add(warning);
                    }
                }
            }

            m_warningsCache[dutyRosterEntry] = warnings;
            return warnings;
        }
    }
}
