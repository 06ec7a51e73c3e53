/*
 * Tests of the budget module: loading it after the disposition module, the workforce cost rules,
 * the plan grid built on them, and the income, fee and tax figures of a performance row.
 * Performance saves an activity type, an activity and an optional break, then reads the activity
 * back from the test database so each row works on loaded data. StageHands, Sunday and Night hold
 * the figures that the worked sums in the test comments are traced from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Budget;
using Jalbeno.Budget.Forms.WorkforceCostCalculation;
using Jalbeno.Budget.PerformanceBudgetRapport;
using Jalbeno.Budget.WorkforceCostCalculation;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Modularity;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// 011 budget: modules, workforce cost calculation and the performance budget rows.
    /// </summary>
    public class BudgetTests
    {
        /// <summary>
        /// The stage is created on the first call of Performance and reused by all later calls, so
        /// every performance saved here is on the same stage.
        /// </summary>
        private static ts_DataLocation m_stage;

        /// <summary>
        /// A performance saved in the test database and read back through ts_DataActivity_C.
        /// </summary>
        private static ts_DataActivity Performance(DateTime start, DateTime end, DateTime? breakStart = null, int breakMinutes = 0)
        {
            // The login comes first because each Save below writes to the test database.
            TestDatabase.Login();
            if (m_stage == null)
            {
                m_stage = new ts_DataLocation { Name = "Großes Haus", ShortName = "GH" };
                m_stage.Save();
            }
            var type = new ts_DataActivityType { Name = "Vorstellung", ShortName = "V", BaseCategory = ts_DataActivityType_C.ts_BaseCategorys.Vorstellung };
            type.Save();
            var activity = new ts_DataActivity { Title = "Carmen", Start = start, End = end, LocationId = m_stage.LocationId, ActivityTypeId = type.ActivityTypeId };
            activity.Save();
            if (breakStart.HasValue)
            {
                new ts_DataActivityBreak { ActivityId = activity.ActivityId, Start = breakStart.Value, Duration = breakMinutes }.Save();
            }
            // The filter covers the start day, and Single by id picks this activity out of any
            // others saved on the same day.
            return new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(new Zeitraum(start, start))).Single(a => a.ActivityId == activity.ActivityId);
        }

        /// <summary>
        /// These figures feed every sum below. The wage is 20 per hour per worker and the fixed
        /// amount is 50 per worker. Three workers cover the full time and two work up to the break.
        /// The crew comes 60 minutes before the performance and stays 30 minutes after it.
        /// </summary>
        private static WorkforceSettings StageHands(params BonusPayment[] bonuses) => new WorkforceSettings
        {
            WorkforceTypeName = "Bühne",
            GeneralWorkforce = new GeneralWorkforce
            {
                Name = "Bühnentechnik",
                Amounts = { new GeneralWorkforceAmount { ValidFrom = new DateTime(2020, 1, 1), BasicAmount = 20, FixAmount = 50 } }
            },
            Count = 3,
            ReducedCount = 2,
            PrePerformanceOffsetMinutes = 60,
            PastPerformanceOffsetMinutes = 30,
            BonusPayment = bonuses
        };

        /// <summary>
        /// The Sunday bonus is 5 per hour. The night bonus is 10 per hour from 22:00 to 6:00, a
        /// range that runs past midnight.
        /// </summary>
        private static readonly BonusPayment Sunday = new BonusPayment { Name = "Sonntag", BonusType = BonusPaymentType.Sunday, HourlyBonusValue = 5 };
        private static readonly BonusPayment Night = new BonusPayment { Name = "Nacht", BonusType = BonusPaymentType.Night, HourlyBonusValue = 10, NightTimeRange = new TimeRange(TimeSpan.FromHours(22), TimeSpan.FromHours(6)) };

        [Fact]
        public void BudgetManagementModule_LoadsThroughTheCatalogAfterTheDispositionModule()
        {
            BehindLicence.Start();
            // Framework and Disposition are both licensed, because the budget module is expected
            // to load only after the disposition module.
            ts_evt.InitializeModules(new[] { JalbenoProduct.Framework, JalbenoProduct.Disposition });
            var manager = Dependency.Resolve<IModuleManager>();
            Assert.Equal(ModuleState.Initialized, manager.KnownModules.Single(m => m.ModuleName == nameof(BudgetManagementModule)).State);
            // The label is read through the resource service and compared with the English text,
            // so the test expects English resources.
            var action = Dependency.Resolve<IActionService>().GetChildren("mainmenu.management").Single(a => a.Id == "mainmenu.management.ShowBudgetManagementView");
            Assert.Equal("Budget management", Dependency.Resolve<IResourceService>().GetString(action.LabelId));
        }

        [Fact]
        public void CalculateWorkforceCosts_FillsTheWorkforceCostsOfAPerformanceRow()
        {
            // Sunday 19:30 to 21:35 (125 minutes), break at 20:40 for 20 minutes.
            var activity = Performance(new DateTime(2026, 12, 13, 19, 30, 0), new DateTime(2026, 12, 13, 21, 35, 0), new DateTime(2026, 12, 13, 20, 40, 0), 20);
            var row = new PerformancesBg(activity, new ReportSettings(new List<ts_DataSeason>()), new TaxService());
            var stage = new StageCalculationSettings { Stage = activity.Stage, Workforces = new[] { StageHands(Sunday, Night) } };

            // The results go into row.WorkForceDic, keyed by workforce name and the part of the
            // calculation.
            WorkforceCostCalculationService.CalculateWorkforceCosts(row, new[] { stage });

            // Durations are rounded up to whole quarter hours, so 215 minutes count as 3.75 h.
            double Part(tsWorkForceCalculationType type) => row.WorkForceDic[Tuple.Create("Bühnentechnik", type)];
            // Full time: 60 + 125 + 30 = 215 minutes, 3.75 h x 20 x 3 workers.
            Assert.Equal(225, Part(tsWorkForceCalculationType.Full));
            // Up to the break: 60 + 70 + 20 = 150 minutes, 2.5 h x 20 x 2 workers.
            Assert.Equal(100, Part(tsWorkForceCalculationType.Break));
            // Sunday (16.25 h x 5 = 81.25) beats night (5 minutes after 22:00 rounded to 0.25 h x 3 x 10 = 7.5).
            Assert.Equal(81.25, Part(tsWorkForceCalculationType.Bonus));
            // The total is full time plus break plus bonus: 225 + 100 + 81.25. The 16.25 h behind
            // the Sunday bonus are the man hours 3.75 x 3 + 2.5 x 2.
            Assert.Equal(406.25, Part(tsWorkForceCalculationType.Total));
            Assert.Equal(406.25, row.WorkforceTotalFee);
        }

        [Fact]
        public void WorkforceCalculationPlanGrid_ComputesTheColumnsOfThePlanAndTheirSums()
        {
            TestDatabase.Login();
            var group = new ts_DataOwnerGroup { Name = "Technik" };
            group.Save();
            // The user needs write rights on plan layouts through an owner group. This is saved
            // before BehindLicence.Start empties the caches, so the rights are read fresh.
            new ts_DataUserGroup { UserId = ts_evt.Security.User.Id, OwnerGroupId = group.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.PlanLayoutArt, HasWriteRight = true }.Save();
            BehindLicence.Start();
            // The control loads data only when it is not in design mode.
            Jalbeno.Core.DesignUtilities.InDesignMode = false;
            // Sunday 19:30 to 21:35 with a 20 minute break at 20:40, as above.
            var activity = Performance(new DateTime(2027, 2, 14, 19, 30, 0), new DateTime(2027, 2, 14, 21, 35, 0), new DateTime(2027, 2, 14, 20, 40, 0), 20);
            var plan = (ts_DataWorkforceCostCalculationPlan)new ts_DataPlanLayout_C(ts_evt.aktConnection, -100).GetNew(ts_DataPlanLayout.PlanLayoutType.Kosten);
            // A new Guid in the name keeps the plan name unique across runs on the same database.
            plan.Name = "Technik " + Guid.NewGuid();
            plan.Owner = group;
            plan.PlanSettings = new WorkforceCostCalculationPlanSettings { StageCalculationSettings = new[] { new StageCalculationSettings { Stage = activity.Stage, Workforces = new[] { StageHands(Sunday, Night) } } } };
            plan.Save();

            using (var control = new ctrlWorkforceCalculationPlanGrid())
            {
                var lookUp = control.Controls.OfType<Panel>().Single().Controls.OfType<LookUpEditWithToolStrip>().Single();
                // The plan is taken from the lookup's own data source, so the value selected is an
                // item the lookup already holds.
                lookUp.EditValue = ((IEnumerable<ts_DataWorkforceCostCalculationPlan>)lookUp.Properties.DataSource).Single(p => p.PlanLayoutId == plan.PlanLayoutId);
                control.LoadData(new ActivityFilter(new Zeitraum(activity.Start, activity.Start)));

                var grid = control.Controls.OfType<ctrlDataClassGrid>().Single();
                // Column names are # plus the workforce type name "Bühne" plus # plus the value,
                // so they follow WorkforceTypeName and not the workforce name.
                Assert.Equal(3, grid.GetTotal("#Bühne#Count"));
                Assert.Equal(225, grid.GetTotal("#Bühne#FullTimeAmount"));
                Assert.Equal(100, grid.GetTotal("#Bühne#BreakAmount"));
                // The higher of Sunday (81.25) and night (7.5) bonus.
                Assert.Equal(81.25, grid.GetTotal("#Bühne#BonusMax"));
                Assert.Equal(406.25, grid.GetTotal("#SumAll"));
                // The man hours are 3.75 h x 3 workers + 2.5 h x 2 workers = 16.25.
                Assert.Equal(16.25, grid.GetTotal("#ManHoursSum"));
            }
        }

        [Fact]
        public void WorkforceRules_NightHolidayMonthCountsAndBreaks()
        {
            // Monday 20:00 to 23:00 without a break.
            var activity = Performance(new DateTime(2026, 12, 14, 20, 0, 0), new DateTime(2026, 12, 14, 23, 0, 0));
            var data = new WorkforceCostCalculationModelData(activity);
            var hands = StageHands(Night);
            // The rule methods take the stage and workforce as one tuple, and each bonus as a
            // tuple of bonus, workforce and stage.
            var setting = Tuple.Create(activity.Stage, hands);
            var bonus = Tuple.Create(Night, hands, activity.Stage);

            // Without a break the reduced shift has no period, no hours and no costs.
            Assert.Null(WorkforceCostCalculationService.GetReducedPeriod(data, bonus));
            Assert.Equal(0, WorkforceCostCalculationService.GetReducedAttendanceDuration(setting, data));
            Assert.Equal(0, WorkforceCostCalculationService.GetBreakAmount(setting, data));
            // Crew until 23:30: 90 night minutes, 1.5 h x 3 workers x 10.
            Assert.Equal(45, WorkforceCostCalculationService.GetNightAmount(data, bonus));
            // The performance is on a Monday, so the Sunday bonus is 0.
            Assert.Equal(0, WorkforceCostCalculationService.GetSundayAmount(data, Tuple.Create(Sunday, hands, activity.Stage)));
            // Another stage counts no workers.
            Assert.Equal(0, WorkforceCostCalculationService.GetFulltimeWorkerCount(data, Tuple.Create(new ts_DataLocation { LocationId = -1 }, hands)));

            // A month count overrides the default count.
            hands.DifferentMonthCounts = new[] { new WorkforceMonthCount { From = new DateTime(2026, 12, 1), To = new DateTime(2026, 12, 31), Count = 5, ReducedCount = 4 } };
            // The month count covers December 2026, the month of the performance, so it replaces
            // the default counts of 3 and 2.
            Assert.Equal(5, WorkforceCostCalculationService.GetFulltimeWorkerCount(data, setting));
            Assert.Equal(4, WorkforceCostCalculationService.GetBreakWorkerCount(data, setting));

            // A holiday in the database earns the holiday surcharge for the whole attendance: 4.5 h x 5 workers x 8.
            var holiday = new BonusPayment { BonusType = BonusPaymentType.Holiday, HourlyBonusValue = 8 };
            // The holiday is not in the database yet, so the bonus is 0.
            Assert.Equal(0, WorkforceCostCalculationService.GetBonusAmount(data, Tuple.Create(holiday, hands, activity.Stage)));
            new ts_DataHoliday { Date = new DateTime(2026, 12, 14), Name = "Test" }.Save();
            // Holidays are read through the basic cache. Without clearing it, the holiday just
            // saved would not be seen and the bonus would stay 0.
            ts_evt.BasicCache.Clear();
            // The attendance is 60 + 180 + 30 = 270 minutes, or 4.5 h, times the 5 workers of the
            // month count, times 8.
            Assert.Equal(180, WorkforceCostCalculationService.GetBonusAmount(data, Tuple.Create(holiday, hands, activity.Stage)));
        }

        [Fact]
        public void WorkforceRules_AFixedPaymentReplacesTheWageOfShortAttendances()
        {
            // Monday 11:00 to 11:30 with a 10 minute break at 11:10: 2 h full time, 1.33 h up to the break.
            var activity = Performance(new DateTime(2026, 12, 14, 11, 0, 0), new DateTime(2026, 12, 14, 11, 30, 0), new DateTime(2026, 12, 14, 11, 10, 0), 10);
            // With FixDuration 2, any attendance under 2 h earns the fixed amount of 50 per worker
            // instead of the hourly wage.
            var fix = new BonusPayment { Name = "Fix", BonusType = BonusPaymentType.Fix, FixDuration = 2 };
            var row = new PerformancesBg(activity, new ReportSettings(new List<ts_DataSeason>()), new TaxService());

            WorkforceCostCalculationService.CalculateWorkforceCosts(row, new[] { new StageCalculationSettings { Stage = activity.Stage, Workforces = new[] { StageHands(fix) } } });

            double Part(tsWorkForceCalculationType type) => row.WorkForceDic[Tuple.Create("Bühnentechnik", type)];
            // Full time is not below 2 h: wage 2 x 20 x 3; up to the break is: 2 workers get 50 each instead.
            Assert.Equal(120, Part(tsWorkForceCalculationType.Full));
            Assert.Equal(0, Part(tsWorkForceCalculationType.Break));
            Assert.Equal(100, Part(tsWorkForceCalculationType.Fix));
            // The total adds the fixed part: 120 + 0 + 100.
            Assert.Equal(220, Part(tsWorkForceCalculationType.Total));
        }

        [Fact]
        public void PerformanceRow_OccupancyIncomeFeesAndTax()
        {
            // 15 December 2026 is a Tuesday, which is the day given a value in the settings below.
            var activity = Performance(new DateTime(2026, 12, 15, 19, 30, 0), new DateTime(2026, 12, 15, 22, 0, 0));
            new ts_DataTaxes { SalesTaxType = ts_DataTaxes.TaxType.VAT, SalesTaxValue = 19, ValidFrom = new DateTime(2026, 1, 1), ValidTo = new DateTime(2026, 12, 31) }.Save();
            activity.Season = new ts_DataSeason { SeasonId = 1 };
            activity.AuffDetails = new ts_DataActivityDetails { NumberOfSeats = 500, PriceCategory = new ts_DataPriceCategory { AveragePriceEmpty = 10, AveragePriceFull = 30 } };
            activity.Subscriptions.Add(new ts_DataActivitySubscription { Subscription = new ts_DataSubscription { Code = "A", Places = 200, AvaragePrice = 20 } });
            var settings = new ReportSettings(new List<ts_DataSeason>()) { AverageOldSeasons = 0.9 };
            // The Tuesday value lowers the base of 100 % by 10 points before the old-season
            // average of 0.9 is applied.
            settings.SetDayValue(DayOfWeek.Tuesday, -10);
            var row = new PerformancesBg(activity, settings, new TaxService());

            // (100 - 10) x 0.9 = 81 %: 300 free places x 0.81 = 243 at the price for 81 % (26.20).
            Assert.Equal(0.81, row.Frequency, 6);
            // 500 seats less 200 subscription places leave 300 places for free sale.
            Assert.Equal(243, row.FreeSalePlaces);
            Assert.Equal(443, row.Visitors);
            // The price at 81 % lies on a straight line between empty and full: 10 + 0.81 x (30 -
            // 10) = 26.2. Subscription places sell at the subscription's average price of 20.
            Assert.Equal(243 * 26.2 + 200 * 20, row.TicketSale, 6);
            Assert.Equal(19, row.SalesTaxValue);

            var actor = new ts_DataRole { RoleType = new ts_DataRoleType { MainTypeCategoryArea = ts_DataRoleType.RoleTypeCategoryGroups.Schauspiel } };
            var director = new ts_DataRole { RoleType = new ts_DataRoleType { MainTypeCategoryArea = ts_DataRoleType.RoleTypeCategoryGroups.Regie } };
            var contract = new ts_DataContract { ContractType = new ts_DataContractType { Dues = 10 } };
            FeeCastItems Fee(ts_DataRole role, MaturityCostType type, double fee) =>
                new FeeCastItems(contract, role, new Zeitraum(activity.Start, activity.End), fee, new List<ts_DataCast>(), new ts_DataTimeAccount { Formula = ts_DataTimeAccount.FeeFormula, MaturityCostType = type });
            var uncast = new NotCastedFeeItem(actor) { CostType = MaturityCostType.Acter, Fee = 1000 };
            row.CastFees = new List<IFeeSelector> { Fee(actor, MaturityCostType.Acter, 500), Fee(director, MaturityCostType.Leading, 300), Fee(null, MaturityCostType.Ensemble, 70), uncast };

            // Only cast fees of the acting roles count (the ensemble fee without a role passes the role filter but not its cost type).
            Assert.Equal(500, row.GuestActerFee);
            Assert.Equal(300, row.GuestLeadingFee);
            Assert.Equal(70, row.EnsembleBonusFee);
            // The uncast item counts only under NonCastRoles, where GetFee with these arguments
            // returns its full 1000.
            Assert.Equal(1000d, row.GetFee(FeeOutput.NonCastRoles, 0, new List<MaturityCostType>()));
            // Dues of 10 % on the cast fees.
            Assert.Equal(87, row.SocialCosts, 6);
            // The total fees are the three cast fees plus their social costs; the uncast 1000 is
            // left out.
            Assert.Equal(500 + 300 + 70 + 87, row.TotalFees, 6);
        }
    }
}
