/*
 * Builds the artistic roster manager and works out its no-free-day warnings. Warnings are cached
 * per contract and per calendar week. Each list is filled once from the loaded roster row and is
 * then returned as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas.Formulas;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// Construction and warnings of the artistic roster.
    /// </summary>
    public partial class ArtisticDutyRosterManager
    {
        public ArtisticDutyRosterManager(ts_DataDepartment department)
        {
            m_department = department;
            Dependency.TryResolve<IActivityDepartmentInformationService>(out var departmentInformationService);
            // departmentInformationService is passed on whether or not TryResolve found a service.
            m_castFormulaTools = new CastFormulaTools(departmentInformationService);
            m_warningsCache = new Dictionary<ts_DataContractDepartment, Dictionary<YearWeek, List<IDutyRosterEntryWarning>>>();
        }

        /// <summary>
        /// With ShowNoFreeDayWarning, a week of the loaded roster in which the contract works every day gives a
        /// warning on each of its days.
        /// </summary>
        public IList<IDutyRosterEntryWarning> GetWarnings([Framework.Annotations.NotNull] ts_DataContractDepartment persoContract, DateTime date)
        {
            // With the warning switched off, an empty list is returned and nothing is cached.
            if (!ShowNoFreeDayWarning)
            {
                return new List<IDutyRosterEntryWarning>(0);
            }
            if (!m_warningsCache.TryGetValue(persoContract, out var weeks))
            {
                weeks = new Dictionary<YearWeek, List<IDutyRosterEntryWarning>>();
                m_warningsCache.Add(persoContract, weeks);
            }
            var week = date.GetYearWeek();
            if (!weeks.TryGetValue(week, out var warnings))
            {
                var row = m_dutyRoster.GetRow(persoContract.Contract);
                var workingDays = week.Period.Days.Count(d =>
                {
                    // Offset of the day from the start of the internal period: if that period
                    // starts on a Monday the 1st, then Wednesday the 3rd gives index 2. Every day
                    // of the week must therefore lie within the loaded row.
                    var index = (d - m_internalPeriod.Start.ToDateTime()).Days;
                    return row[index]?.HasArbeitszeit() == true;
                });
                warnings = new List<IDutyRosterEntryWarning>();
                // Only a week whose seven days all have working time gets a warning, and that
                // warning is dated at the week's first day.
                if (workingDays == 7)
                {
                    warnings.Add(new DutyRosterEntryWarning(string.Format(Resources.ArtisticDutyRosterManager_NoFreeDayWarning, week.Period.Start.ToShortDateString()), 10));
                }
                // A week with no warning also stores an empty list, so it is not counted again.
                weeks.Add(week, warnings);
            }
            return warnings;
        }
    }
}
