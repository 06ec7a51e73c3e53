/*
 * Builds a department with one contract through the data classes and drives DienstplanManager over
 * a one-week period that starts on a Monday. Tests type shift texts into a day, save them, reload,
 * and check the computed minutes. Other tests cover rest-period and 24-hour warnings, policies
 * stored as XML in the perso parameter, locked days, and style managers that colour shifts and
 * compare them with a second roster type. Each PersoData uses a new eight-character name, so
 * records from earlier runs in the same database do not collide. The roster types and shift types
 * are shared across tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.DutyRosterPolicies;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Perso.EinsatzPlan.DutyRosterPolicies;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// A department with one contract, made through the data classes; the roster and shift types are made once.
    /// </summary>
    public class PersoData
    {
        /// <summary>
        /// 2 March 2026 is a Monday; Load starts there by default and covers the seven days up to
        /// Sunday.
        /// </summary>
        public static readonly DateTime Monday = new DateTime(2026, 3, 2);

        public ts_DataDepartment Department;
        public ts_DataWorkArea WorkArea;
        public ts_DataPersoParameter Parameter;
        public ts_DataContract Contract;
        public ts_DataContractDepartment ContractDepartment;
        public Unity.IUnityContainer Container;

        /// <summary>
        /// Each callback runs after the defaults are set and before Save, so a test can override a
        /// value.
        /// </summary>
        public PersoData(Action<ts_DataPersoParameter> parameters = null, Action<ts_DataDepartment> department = null)
        {
            Container = BehindLicence.Start();
            ts_evt.InitializeModules(new[] { JalbenoProduct.Perso });
            CreateTypes();
            var name = Guid.NewGuid().ToString("N").Substring(0, 8);
            // 660 sleep minutes is the 11:00 hours named in the rest-period warning;
            // MaxWorkingTime is 1440 minutes.
            Parameter = new ts_DataPersoParameter { Name = name, NightTimeSleepMinutes = 660, MaxWorkingTime = 24 * 60 };
            parameters?.Invoke(Parameter);
            Parameter.Save();
            var type = new ts_DataContractType { Name = name, PersoParameterId = Parameter.PersoParameterId, FreeWeekDays = "0,6" };
            type.Save();
            // MonthClosedUntil in 2000 leaves every test day open unless a test overrides it.
            Department = new ts_DataDepartment { Name = "Roster " + name, Modul = ts_Module.Personaleinsatzplanung, PermissionDataEntry = SQLRight.Loeschen, MonthClosedUntil = new DateTime(2000, 1, 1) };
            department?.Invoke(Department);
            Department.Save();
            WorkArea = new ts_DataWorkArea { DepartmentId = Department.DepartmentId, Name = name, Sort = 1 };
            WorkArea.Save();
            var person = new ts_DataPerson { FirstName = "Anna", LastName = name, Email = name + "@example.org" };
            person.Save();
            // The contract starts in 2020, so it covers every test week; 480 daily working
            // minutes.
            var contract = new ts_DataContract { PersonId = person.PersonId, ContractTypeId = type.ContractTypeId, StartDate = new DateTime(2020, 1, 1), DailyWorkingMinutes = 480 };
            contract.Save();
            // Contract comes from DataObjectCache, and ContractDepartment is read back from its
            // ContractDepartments. That list must hold exactly one entry, so the tests use the
            // cached objects.
            Contract = DataObjectCache.Get<ts_DataContract>(contract.ContractId);
            ContractDepartment = new ts_DataContractDepartment { ContractId = contract.ContractId, WorkAreaId = WorkArea.WorkAreaId, SortKey = name, StartDate = contract.StartDate.Value, EndDate = new DateTime(2099, 12, 31) };
            ContractDepartment.Save();
            ContractDepartment = Contract.ContractDepartments.Single();
        }

        private static void CreateTypes()
        {
            // Once a working-plan roster type exists, the shared types are not created again.
            if (ts_DataRosterType_C.GetArbeitsplan() != null)
            {
                return;
            }
            // The working plan has rank 2 and the compared plan rank 1. Early (F, 06:00-14:00,
            // yellow) and Late (S, 14:00-22:00) give the times and colour the assertions expect.
            new ts_DataRosterType { Name = "Working plan", IsWorkingPlan = true, DutyRosterEntryTypeRank = 2 }.Save();
            new ts_DataRosterType { Name = "Compared plan", DutyRosterEntryTypeRank = 1 }.Save();
            new ts_DataAZTypen { Name = "Early", ShortCut = "F", StartMinute = 6 * 60, EndMinute = 14 * 60, BackColorArgb = Color.Yellow.ToArgb() }.Save();
            new ts_DataAZTypen { Name = "Late", ShortCut = "S", StartMinute = 14 * 60, EndMinute = 22 * 60 }.Save();
        }

        public DienstplanManager Load(DateTime? start = null)
        {
            var manager = DienstplanManager.GetManager(Department);
            var from = start ?? Monday;
            // Loads seven days from the start with the working-plan roster type.
            manager.LoadData(new Zeitraum(from, from.AddDays(6)), ts_DataRosterType_C.GetArbeitsplan(), from);
            return manager;
        }

        /// <summary>
        /// Types the text into the early shift of the day and saves the entry.
        /// </summary>
        public ts_DataDutyRoster Enter(DienstplanManager manager, DateTime day, string text)
        {
            // Passing true yields an entry even when the day has none. ApplyString must accept the
            // text before the entry is saved.
            var entry = manager.GetDienstplanEintrag(Contract, day, true);
            Assert.True(manager.ApplyString(entry, ts_Schicht.Früh, text));
            manager.Save(new List<ts_DataDutyRoster> { entry });
            return entry;
        }

        public void SetPolicy(string ruleId, DutyRosterEntryValidationRuleConfigurationBase configuration)
        {
            // Replaces the parameter's policies with this single serialized rule. The merge puts
            // the changed parameter into the cache, and tests load the manager after calling this.
            var settings = new DutyRosterPolicySettings();
            settings.Policies.Add(new DutyRosterPolicyEntry { ValidationRuleId = ruleId, ValidationRuleConfiguration = ts_Serialization.SerializeToXmlString(configuration) });
            Parameter.PolicySettingsXml = settings.ToXml();
            Parameter.Save();
            DataObjectCache.Merge(Parameter);
        }
    }

    /// <summary>
    /// Each test builds its own PersoData and manager.
    /// </summary>
    public class DutyRosterTests
    {
        [Fact]
        public void DienstplanManager_TypedShiftsAreCalculatedSavedAndLoadedAgain()
        {
            var data = new PersoData();
            var manager = data.Load();
            var saved = new List<ts_DataDutyRoster>();
            // EintragSaved is raised once per saved entry, so two Enter calls give two events.
            manager.EintragSaved += (s, e) => saved.Add(e.Entry);

            var entry = data.Enter(manager, PersoData.Monday, "F");
            data.Enter(manager, PersoData.Monday.AddDays(1), "08:30-12:00");

            Assert.Equal(2, saved.Count);
            // F runs 06:00-14:00, which is 480 minutes.
            Assert.Equal(480, entry.TotalWorkingMinutes);
            // A fresh Load shows that the values come from storage.
            var reloaded = data.Load().GetDutyRosterRow(data.ContractDepartment);
            Assert.Equal("06:00-14:00 F", reloaded[PersoData.Monday].GetWorkShifts().Single().DisplayString);
            // 08:30-12:00 is 210 minutes.
            Assert.Equal(210, ((ts_DataDutyRoster)reloaded[PersoData.Monday.AddDays(1)]).TotalWorkingMinutes);
            // Only shifts within the asked period count, not all of the loaded week.
            Assert.Equal(new[] { PersoData.Monday.AddDays(1) }, manager.GetDutyRosterEntries(data.Contract, new Zeitraum(PersoData.Monday.AddHours(15), PersoData.Monday.AddDays(1).AddHours(9))).Select(e => e.Date));
            // Text that is neither a shift shortcut nor a time range is rejected with false.
            Assert.False(manager.ApplyString(entry, ts_Schicht.Früh, "no shift"));
        }

        [Theory]
        [InlineData("06:00-14:00", true)]
        [InlineData("10:00-14:00", false)]
        public void RestPeriod_ShiftStartingBeforeTheSleepMinutesAfterYesterdaysEndIsWarned(string today, bool warned)
        {
            var data = new PersoData();
            var manager = data.Load();
            // Monday ends at 23:00; with 660 sleep minutes Tuesday may start at 10:00 at the
            // earliest. 06:00 is only 7 hours later and is warned; 10:00 is exactly 11 hours and
            // is not.
            data.Enter(manager, PersoData.Monday, "14:00-23:00");
            var entry = data.Enter(manager, PersoData.Monday.AddDays(1), today);

            var warnings = manager.GetWarnings(data.ContractDepartment, entry);

            Assert.Equal(warned, warnings.Any(w => w.Text.StartsWith("Rest period broken: 11:00 hours")));
            // The one warning is bound to shift index 0. With no warning, DefaultIfEmpty yields
            // -1.
            Assert.Equal(warned ? 0 : -1, warnings.Select(w => w.ShiftIndex).DefaultIfEmpty(-1).Single());
        }

        [Theory]
        [InlineData(15 * 60, true)]
        [InlineData(16 * 60, false)]
        public void TwentyFourHours_WorkInAWindowOverTheMaximumIsWarned(int maxMinutes, bool warned)
        {
            // The 24-hour check is switched on through the parameter callback.
            var data = new PersoData(p => p.Check24HourMaxWorkingTime = true);
            var manager = data.Load();
            var entry = data.Enter(manager, PersoData.Monday, "06:00-14:00");
            // The late shift runs from 22:00 to 06:00 next day. Together with 06:00-14:00 that is
            // 16 hours in the window. A 15-hour maximum is exceeded, while 16 hours equals the
            // maximum and is not warned.
            entry.GetWorkShift(ts_Schicht.Spät).Period = new Zeitraum(PersoData.Monday.AddHours(22), PersoData.Monday.AddHours(30));
            var log = new List<IDutyRosterEntryWarning>();

            // The static check is called directly and appends any warning to log.
            DienstplanManager.CheckWorkingTime(entry.GetWorkBlocks(), maxMinutes, log, entry);

            Assert.Equal(warned, log.Count == 1);
            Assert.All(log, w => Assert.Contains("16:00 hours", w.Text));
        }

        [Fact]
        public void LockedDays_ClosedMonthAndReadOnlyPeriodLockTheDayAndSaveRejectsTheEdit()
        {
            // Closing up to Monday locks Monday itself but not Tuesday.
            var data = new PersoData(department: d => d.MonthClosedUntil = PersoData.Monday);
            var manager = data.Load();
            Assert.True(manager.IsLockedDay(PersoData.Monday));
            Assert.False(manager.IsLockedDay(PersoData.Monday.AddDays(1)));

            var status = new ts_DataDutyRosterPeriodStatus { Name = "Closed", IsReadonlyStatus = true };
            status.Save();
            // The following week, day 7 to day 13, gets a period whose status is read-only.
            new ts_DataDutyRosterPeriod { DepartmentId = data.Department.DepartmentId, Period = new Zeitraum(PersoData.Monday.AddDays(7), PersoData.Monday.AddDays(13)), StatusId = status.StatusId }.Save();
            manager = data.Load(PersoData.Monday.AddDays(7));
            Assert.True(manager.IsLocked(PersoData.Monday.AddDays(8), data.Contract));
            // Inside the read-only period the permission drops to SQLRight.Lesen.
            Assert.Equal(SQLRight.Lesen, manager.GetPermission(PersoData.Monday.AddDays(8), data.Contract));

            var entry = manager.GetDienstplanEintrag(data.Contract, PersoData.Monday.AddDays(8), true);
            manager.ApplyString(entry, ts_Schicht.Früh, "F");
            // Save refuses the entry: it stays new and its early shift has no period.
            Assert.False(manager.Save(new List<ts_DataDutyRoster> { entry }));
            Assert.True(entry.IsNew);
            Assert.Null(entry.GetWorkShift(ts_Schicht.Früh).Period);
        }

        [Theory]
        [InlineData("06:30-14:00", false)]
        [InlineData("10:00-14:00", true)]
        public void ShiftInDefaultPeriodPolicy_WarnsAShiftStartingOutsideTheDepartmentsPeriods(string shift, bool warned)
        {
            // 06:30 lies in 06:00-07:00 and is not warned; 10:00 lies in neither period and is.
            var data = new PersoData(department: d => d.DefaultShiftBeginPeriods = "06:00-07:00;13:00-14:00");
            data.SetPolicy(DutyRosterShiftInDefaultPeriodValueValidationRule.ValidationRuleId, new DutyRosterShiftInDefaultPeriodValueValidationRuleConfiguration());
            var manager = data.Load();

            var warnings = manager.GetWarnings(data.ContractDepartment, data.Enter(manager, PersoData.Monday, shift));

            // The message lists the department's periods joined by a slash.
            Assert.Equal(warned, warnings.Any(w => w.Text == "The shift does not start in the default periods (06:00-07:00/13:00-14:00)."));
        }

        [Theory]
        [InlineData(ComparisonPredicate.Greater, 600, true)]
        [InlineData(ComparisonPredicate.Greater, 700, false)]
        public void AccountValuePolicy_WarnsWhenTheSpanBetweenFirstStartAndLastEndMeetsTheCondition(ComparisonPredicate predicate, double value, bool warned)
        {
            var data = new PersoData();
            // Shifts 06:00-10:00 and 13:00-17:00 span 660 minutes from the first start to the last
            // end. Greater than 600 is warned, greater than 700 is not.
            var account = new ts_DataTimeAccount { Name = "Split shift", Formula = ts_DataTimeAccount.eFormula.BonusZwischenSchichten };
            account.Save();
            data.SetPolicy(AccountValueValidationRule.ValidationRuleId,
                           new AccountValueValidationRuleConfiguration { AccountId = account.TimeAccountId, ComparisonOperator = predicate, ComparisonValue = value, Message = "split shift" });
            var manager = data.Load();
            var entry = data.Enter(manager, PersoData.Monday, "06:00-10:00");
            entry.GetWorkShift(ts_Schicht.Spät).Period = new Zeitraum(PersoData.Monday.AddHours(13), PersoData.Monday.AddHours(17));
            // Saved again after the late shift is set, so the account sees both shifts.
            manager.Save(new List<ts_DataDutyRoster> { entry });

            Assert.Equal(warned, manager.GetWarnings(data.ContractDepartment, entry).Any(w => w.Text == "split shift"));
        }

        [Theory]
        [InlineData(ComparisonPredicate.GreaterOrEqual, 960, true)]
        [InlineData(ComparisonPredicate.GreaterOrEqual, 961, false)]
        public void SumPolicy_WarnsAnEntryOfAWeekWhoseAccountSumMeetsTheCondition(ComparisonPredicate predicate, double value, bool warned)
        {
            var data = new PersoData();
            var account = new ts_DataTimeAccount { Name = "Worked", Formula = ts_DataTimeAccount.eFormula.Urlaub, IsMinute = true };
            account.Save();
            // A shift type W plus the account id runs 08:00-16:00 and books onto the account; the
            // id keeps the shortcut unique per run. Two days make 960 minutes, so the sum is at
            // least 960 but not at least 961.
            new ts_DataAZTypen { Name = "Worked " + account.TimeAccountId, ShortCut = "W" + account.TimeAccountId, StartMinute = 8 * 60, EndMinute = 16 * 60, TimeAccountId = account.TimeAccountId }.Save();
            var manager = data.Load();
            data.Enter(manager, PersoData.Monday, "W" + account.TimeAccountId);
            var entry = data.Enter(manager, PersoData.Monday.AddDays(1), "W" + account.TimeAccountId);
            // The policy is set after the entries exist, and the manager is reloaded so its
            // warnings use the new policy.
            data.SetPolicy(DutyRosterSumValueValidationRule.ValidationRuleId,
                           new DutyRosterSumValueValidationRuleConfiguration { TimeAccountId = account.TimeAccountId, ComparisonOperator = predicate, ComparisonValue = value, Message = "too much" });
            manager = data.Load();

            Assert.Equal(warned, manager.GetWarnings(data.ContractDepartment, manager.GetDienstplanEintrag(data.Contract, entry.Date)).Any(w => w.Text == "too much"));
        }

        [Theory]
        [InlineData(2, true)]
        [InlineData(3, false)]
        public void BonusPolicy_WarnsWhenTheBookedBonusMeetsTheCondition(double value, bool warned)
        {
            var data = new PersoData();
            var bonus = new ts_DataBonus { Name = "Night" };
            bonus.Save();
            data.SetPolicy(BonusValueValidationRule.ValidationRuleId,
                           new BonusValueValidationRuleConfiguration { BonusId = bonus.BonusId, ComparisonOperator = ComparisonPredicate.Less, ComparisonValue = 3, Message = "bonus" });
            var manager = data.Load();
            var entry = data.Enter(manager, PersoData.Monday, "F");
            // The bonus value is saved directly against the entry, so the manager must be reloaded
            // to see it.
            new ts_DataBonusValue { DutyRosterId = entry.DutyRosterId, BonusId = bonus.BonusId, Value = value }.Save();
            manager = data.Load();

            Assert.Equal(warned, manager.GetWarnings(data.ContractDepartment, manager.GetDienstplanEintrag(data.Contract, PersoData.Monday)).Any(w => w.Text == "bonus"));
        }

        [Fact]
        public void StyleManagers_ShowTheShiftColoursAndMarkDifferencesToTheComparedRoster()
        {
            var data = new PersoData();
            var manager = data.Load();
            var entry = data.Enter(manager, PersoData.Monday, "F");
            var compared = DienstplanManager.GetManager(data.Department);
            // The second roster type is found by the name CreateTypes gave it.
            var comparedType = new ts_DataRosterType_C().First(t => t.Name == "Compared plan");
            compared.LoadData(new Zeitraum(PersoData.Monday, PersoData.Monday.AddDays(6)), comparedType, PersoData.Monday);
            var other = compared.GetDienstplanEintrag(data.Contract, PersoData.Monday, true);
            compared.ApplyString(other, ts_Schicht.Früh, "S");
            compared.Save(new List<ts_DataDutyRoster> { other });

            // The default style manager uses the shift type's back colour.
            Assert.Equal(Color.Yellow.ToArgb(), new DefaultDutyRosterStyleManager().GetDisplayColor(data.ContractDepartment, entry.GetWorkShift(ts_Schicht.Früh)).BackColor.ToArgb());
            var comparer = new ComparerDutyRosterStyleManager(manager);
            // The compared Monday has S where the working plan has F, so the comparer marks it
            // Bisque. The late shift, empty in both rosters, gets an empty style.
            Assert.Equal(Color.Bisque, comparer.GetDisplayColor(data.ContractDepartment, other.GetWorkShift(ts_Schicht.Früh)).BackColor);
            Assert.True(comparer.GetDisplayColor(data.ContractDepartment, other.GetWorkShift(ts_Schicht.Spät)).IsEmpty);
            // The change text gives the shift name, then each roster type's name with its period
            // and shortcut.
            Assert.Equal("Früh: Working plan 06:00-14:00 F / Compared plan 14:00-22:00 S", comparer.GetChangeText(data.ContractDepartment, other));
        }
    }
}
