/*
 * Tests the budget output: the Output > Budget menu and the reports it opens in the main window,
 * the settings dialog of the performance budget report, the report's tables, and the performance
 * rows the report reads. The tables hold workforce costs per production with subtotals and a grand
 * total. The performance rows count subscriptions and the season's occupancy assumptions. Data is
 * saved through the data classes, and reports are built and read back as TsDocument elements
 * without being shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Budget;
using Jalbeno.Budget.Forms;
using Jalbeno.Budget.PerformanceBudgetRapport;
using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Modularity;
using Jalbeno.Core.Regions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Modularity;
using Jalbeno.Framework.Composite.Regions;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// 011 budget module (Output > Budget) and the performance budget report.
    /// </summary>
    public class PerformanceBudgetTests
    {
        /// <summary>
        /// A month-long Zeitraum that ends at 23:59 on its last day. Its ToString is the header
        /// text the first test expects to find exactly once.
        /// </summary>
        private static readonly Zeitraum March = new Zeitraum(new DateTime(2031, 3, 1), new DateTime(2031, 3, 31, 23, 59, 0));

        [Fact]
        public void BudgetModule_OutputBudgetEntriesHaveCaptionsAndPrintContractsOpensPrintContract()
        {
            BehindLicence.Start();
            ts_evt.InitializeModules(new[] { JalbenoProduct.Framework, JalbenoProduct.Disposition, JalbenoProduct.Dispo });
            // The budget module must be initialized for these three products.
            Assert.Equal(ModuleState.Initialized, Dependency.Resolve<IModuleManager>().KnownModules.Single(m => m.ModuleName == nameof(BudgetModule)).State);
            // A saved plan with one date column, so Menu plan is in the report's plan list.
            new ts_DataPerformanceBudgetPlan { PlanArt = ts_DataPlanLayout.PlanLayoutType.PerformanceBudgetPlan, Name = "Menu plan", PlanCols = { Column("date", "Date") } }.Save();

            var shell = Dependency.Resolve<IShell>();
            Exception failure = null;
            // The checks run once the main window is shown. Any exception is kept so that it can
            // be asserted after ShowMainWindow returns, and the window is closed either way.
            shell.MainWindowShown += (sender, e) =>
            {
                try
                {
                    // The tool strip container is a private field of the main window, read by
                    // reflection to reach the menu strip.
                    var container = (ToolStripContainer)shell.MainWindow.GetType().GetField("toolStripContainer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shell.MainWindow);
                    var output = (ToolStripMenuItem)container.TopToolStripPanel.Controls.OfType<MenuStrip>().Single().Items["mainmenu.output"];
                    var budget = (ToolStripMenuItem)output.DropDownItems["mainmenu.output.budget"];
                    Assert.Equal("Budget", budget.Text);
                    Assert.Equal(new[] { "Print contracts", "Performance costs and income" }, budget.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                    // Each click is expected to open a preview view in the document region. The
                    // last view there is the one just opened.
                    budget.DropDownItems["mainmenu.output.budget.printdispocontracts"].PerformClick();
                    var view = (TsDocumentPreviewView)Dependency.Resolve<IRegionManager>().Regions[MainRegionNames.DocumentRegion].Views.Last();
                    Assert.IsType<PrintContract>(((TSDocumentArtisticReportSelection)view.Report).SelectedReport);
                    budget.DropDownItems["mainmenu.output.budget.showbudgetcostincomeview"].PerformClick();
                    view = (TsDocumentPreviewView)Dependency.Resolve<IRegionManager>().Regions[MainRegionNames.DocumentRegion].Views.Last();
                    Assert.IsType<PerformanceBudgetRapport>(((TSDocumentArtisticReportSelection)view.Report).SelectedReport);
                    // The chosen month heads the document once, however often it is created.
                    var settings = ((PerformanceBudgetRapport)((TSDocumentArtisticReportSelection)view.Report).SelectedReport).SettingsControl;
                    var plans = settings.Controls.OfType<ComboBox>().Single(c => c.Items.OfType<ts_DataPerformanceBudgetPlan>().Any());
                    plans.SelectedItem = plans.Items.Cast<ts_DataPerformanceBudgetPlan>().First(p => p.Name == "Menu plan");
                    ((DateTimePicker)view.Controls.Find("dtpStart", true).Single()).Value = March.Start;
                    ((DateTimePicker)view.Controls.Find("dtpEnd", true).Single()).Value = March.End;
                    view.CreateDocument();
                    // Texts are trimmed and kept only where they contain the period text. After
                    // the second build exactly one such element must remain.
                    Assert.Equal(new[] { March.ToString() }, view.CreateDocument().Elements.OfType<TextElement>().Select(t => t.Text?.Trim()).Where(t => t != null && t.Contains(March.ToString())));
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                shell.CloseMainWindow();
            };
            shell.ShowMainWindow();
            // Null means every check inside the handler passed.
            Assert.Null(failure);
        }

        /// <summary>
        /// The settings dialog shows the plan's settings and its columns (the default cost columns) with the
        /// descriptions of their field settings.
        /// </summary>
        [Fact]
        public void SettingsDialog_ShowsThePlanSettingsAndTheColumnsWithTheirFieldSettings()
        {
            BehindLicence.Start();
            // As Program.Main does.
            DesignUtilities.InDesignMode = false;
            // The default cost columns, with Field1 as the text expected in the first header box.
            var plan = new ts_DataPerformanceBudgetPlan { Field1 = "Kosten", PlanCols = ReportLayout.GetDefaultColumns(ReportType.Costs).ToList() };
            plan.PerformanceBudgetPlanSettings.OnlySum = true;
            plan.PerformanceBudgetPlanSettings.PageSettings.LandScape = true;
            using (var dialog = new PerformanceBudgetRapportSettingsDialog(plan, Dependency.Resolve<Jalbeno.Core.Forms.Plan.IPlanSettingsService>()))
            {
                dialog.Show();
                // Reads four controls as one string: the header text, the only-sum box, the
                // landscape box and the grouping lookup, whose value is expected to be Month.
                Assert.Equal("Kosten|True|True|Month", dialog.Controls.Find("txtHeader1", true).Single().Text + "|" + ((CheckBox)dialog.Controls.Find("chkOnlySum", true).Single()).Checked + "|" + ((CheckBox)dialog.Controls.Find("chkLandscape", true).Single()).Checked + "|" + ((DevExpress.XtraEditors.LookUpEdit)dialog.Controls.Find("cboBudgetGroupBy", true).Single()).EditValue);
                var grid = ((Jalbeno.Core.Forms.Grid.ctrlDataClassGrid)dialog.Controls.Find("ctrlDataClassGrid1", true).Single()).Grid;
                // Eight activity columns, seven fee columns, royalties, extra costs and the sum.
                Assert.Equal(18, grid.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
                // The description is the formatted value of the column named #btn#. The third row
                // has none, and the ninth mentions CastRoles.
                string Description(int row) => (string)grid.Rows[row].Cells["#btn#"].FormattedValue;
                Assert.Equal(string.Empty, Description(2));
                Assert.Contains("CastRoles", Description(8));
                dialog.Close();
            }
        }

        /// <summary>
        /// A performance that starts at 19:00 on the given March day and lasts the given number of
        /// hours.
        /// </summary>
        private static ts_DataActivity Show(ts_DataProduction production, ts_DataLocation stage, ts_DataActivityType type, int day, int hours)
        {
            var activity = new ts_DataActivity { Title = production.Title, Start = new DateTime(2031, 3, day, 19, 0, 0), End = new DateTime(2031, 3, day, 19 + hours, 0, 0), LocationId = stage.LocationId, ActivityTypeId = type.ActivityTypeId, ProductionId = production.ProductionId };
            activity.Save();
            return activity;
        }

        /// <summary>
        /// A column of width 20 with one content entry for the given path.
        /// </summary>
        private static ts_DataPlanColumn Column(string path, string caption) =>
            new ts_DataPlanColumn { ColumnCaption = caption, ColumnWidth = 20, Layout = { new ts_DataPlanColumnContent { ContentPath = path } } };

        /// <summary>
        /// Performances of two productions on one stage with three stage hands (20 an hour, from an hour before to half
        /// an hour after): each row gets its workforce costs, each production a subtotal, the report the grand total.
        /// </summary>
        [Fact]
        public void PerformanceBudget_GroupsAsThePlanSaysWithWorkforceCostsSubtotalsAndGrandTotal()
        {
            BehindLicence.Start();
            var stage = new ts_DataLocation { Name = "Kleines Haus", ShortName = "KH" };
            stage.Save();
            var type = new ts_DataActivityType { Name = "Vorstellung", ShortName = "V", BaseCategory = ts_DataActivityType_C.ts_BaseCategorys.Vorstellung };
            type.Save();
            var faust = new ts_DataProduction { Title = "Faust" };
            faust.Save();
            var tosca = new ts_DataProduction { Title = "Tosca" };
            tosca.Save();
            // Faust 2 h twice (3.5 h x 20 x 3 = 210 each), Tosca 1 h (2.5 h x 20 x 3 = 150).
            Show(faust, stage, type, 4, 2);
            Show(tosca, stage, type, 5, 1);
            Show(faust, stage, type, 6, 2);

            // The amount is valid from a date before the performances, so it applies to all three.
            var hands = new WorkforceSettings
            {
                WorkforceTypeName = "Bühne",
                GeneralWorkforce = new GeneralWorkforce { Name = "Bühnentechnik", Amounts = { new GeneralWorkforceAmount { ValidFrom = new DateTime(2020, 1, 1), BasicAmount = 20 } } },
                Count = 3,
                PrePerformanceOffsetMinutes = 60,
                PastPerformanceOffsetMinutes = 30
            };
            // The columns are date, production title, workforce costs and the sum of the cost
            // columns. Grouping by production gives each production its own table.
            var plan = new ts_DataPerformanceBudgetPlan
            {
                Field1 = "Budget",
                PlanCols = { Column("date", "Date"), Column("production.title", "Production"), Column(PerformanceBudgetRowConverter.WorkforceCosts, "Workforces"), Column(PerformanceBudgetRapport.CostsSumFromColumns, "Sum") },
                PerformanceBudgetPlanSettings =
                {
                    BudgetGroupBy = BudgetGroupBy.Production,
                    WithWorkforces = true,
                    WorkforcePlan = new ts_DataWorkforceCostCalculationPlan { PlanSettings = new WorkforceCostCalculationPlanSettings { StageCalculationSettings = new[] { new StageCalculationSettings { Stage = stage, Workforces = new[] { hands } } } } }
                }
            };

            // Builds a fresh report on each call, so the second build sees OnlySum. A null
            // document fails the test with the report's message.
            TsDocument Build()
            {
                var report = new PerformanceBudgetRapport(null) { Period = March };
                ((PerformanceBudgetRapportSettingControl)report.SettingsControl).Settings = new PerformanceBudgetRapportRuntimeSettings { Plan = plan, Filter = new ActivityFilter() };
                var document = report.BuildDocument(out var message);
                Assert.True(document != null, message);
                return document;
            }

            var tables = Build().Elements.OfType<TableElement>().ToList();
            // One table per production (captions, group title, rows, subtotal) and the grand total table.
            Assert.Equal(3, tables.Count);
            // Row 0 holds the captions, row 1 the group title, rows 2 and 3 the two Faust
            // performances, and row 4 the subtotal.
            Assert.Equal("Faust", tables[0].Rows[1].Cells[0].Text);
            Assert.Equal(new object[] { "Faust", "Faust" }, tables[0].Rows.Skip(2).Take(2).Select(r => r.Cells[1].Value));
            Assert.Equal(210.ToString("N2"), tables[0].Rows[2].Cells[2].Value);
            // Subtotal 210 + 210 = 420, in both the workforce column and the sum column.
            Assert.Equal(new object[] { 420.ToString("N2"), 420.ToString("N2") }, tables[0].Rows[4].Cells.Skip(2).Select(c => c.Value));
            // Tosca's last row, its subtotal, holds 150 in the sum column.
            Assert.Equal(150.ToString("N2"), tables[1].Rows.Last().Cells[3].Value);
            // Grand total 420 + 150 = 570. Values are compared as N2 text in the current culture.
            Assert.Equal(570.ToString("N2"), tables[2].Rows.Last().Cells[2].Value);
            Assert.Equal("Total: 3 performances", tables[2].Rows.Last().Cells[0].Value);

            // Only the sums: one table with a line per group and the grand total.
            plan.PerformanceBudgetPlanSettings.OnlySum = true;
            var sums = Build().Elements.OfType<TableElement>().Single();
            // Each group line shows the title with two counts in brackets; the first equals the
            // number of performances, and the second is 0 here.
            Assert.Equal(new[] { "Faust (2 / 0)", "Tosca (1 / 0)" }, sums.Rows.Skip(1).Take(2).Select(r => (string)r.Cells[0].Value));
            // Row 3 comes after the caption row and the two group lines and holds the grand total,
            // 570, in the sum column.
            Assert.Equal(570.ToString("N2"), sums.Rows[3].Cells[3].Value);
        }

        /// <summary>
        /// A Friday performance with 400 seats and a subscription of 100 places at 25, in a season whose setting gives
        /// a past-season average of 0.8, a Friday offset of -5 and a price of 20 where there is no price category: the
        /// rows the report reads count the subscription and the assumptions.
        /// </summary>
        [Fact]
        public void PerformanceRows_CountTheSubscriptionsAndTheOccupancyAssumptionsOfTheSeason()
        {
            BehindLicence.Start();
            var may = new Zeitraum(new DateTime(2031, 5, 1), new DateTime(2031, 5, 31, 23, 59, 0));
            var season = new ts_DataSeason { Name = "Mai 2031", StartDate = may.Start, EndDate = may.End };
            season.Save();
            // The season's budget setting as JSON: past-season average 0.8, price 20 where there
            // is no price category, and an offset of -5 for Friday.
            ts_DataSetting_C.SetGlobalSetting("Budget", season.SeasonId.ToString(), "{\"AverageOldSeasons\": 0.8, \"AveragePriceForNoEntry\": 20, \"Days\": {\"Friday\": -5}}");
            var stage = new ts_DataLocation { Name = "Großes Haus", ShortName = "GH" };
            stage.Save();
            var type = new ts_DataActivityType { Name = "Vorstellung", ShortName = "V", BaseCategory = ts_DataActivityType_C.ts_BaseCategorys.Vorstellung };
            type.Save();
            var production = new ts_DataProduction { Title = "Carmen" };
            production.Save();
            var activity = new ts_DataActivity { Title = "Carmen", Start = new DateTime(2031, 5, 9, 19, 0, 0), End = new DateTime(2031, 5, 9, 22, 0, 0), LocationId = stage.LocationId, ActivityTypeId = type.ActivityTypeId, ProductionId = production.ProductionId };
            activity.Save();
            new ts_DataActivityDetails { ActivityId = activity.ActivityId, NumberOfSeats = 400 }.Save();
            var subscription = new ts_DataSubscription { Code = "FR", Places = 100, AvaragePrice = 25 };
            subscription.Save();
            // Links the subscription to the performance, so its code, places and price count for
            // that performance.
            new ts_DataActivitySubscription { ActivityId = activity.ActivityId, SubscriptionId = subscription.SubscriptionId }.Save();

            // The rows as the report asks for them.
            var row = PerformancesBg.GetPerformanceBGList(new ActivityFilter { Period = may, Preload = ActivityFilter.PreLoading.Persons }, true).Single();
            // (100 - 5) x 0.8 = 76 %: 300 free places x 0.76 = 228 at 20, and the 100 subscription places at 25.
            Assert.Equal("FR", row.SubscriptionNames);
            // The occupancy is kept as a fraction, 0.76.
            Assert.Equal(0.76, row.Frequency, 6);
            Assert.Equal(228, row.FreeSalePlaces);
            // Visitors: 228 free-sale places + 100 subscription places = 328.
            Assert.Equal(328, row.Visitors);
            // Ticket sale: 228 x 20 + 100 x 25 = 4560 + 2500 = 7060.
            Assert.Equal(228 * 20 + 100 * 25, row.TicketSale, 6);
        }
    }
}
