/*
 * Seeds one production with a cast guest contract and an uncast role, prints the contract report
 * over it, and checks the resulting document's tables. Each test first calls Data, which clears
 * some tables, adds fresh rows and reuses a season that already overlaps the December period.
 * Print injects the settings into the report's settings view and builds the document. Amount then
 * looks up single values by row label across all tables. The last test reaches the same report
 * through the main menu of a running shell instead of constructing it directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Budget;
using Jalbeno.Budget.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Regions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Regions;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// 011 contract print: fees per contract and role, fees of roles no one is cast for, totals, the flat list.
    /// </summary>
    public class PrintContractTests
    {
        /// <summary>
        /// Default print period; Data creates a season only when none overlaps it, and the
        /// role-season fee for Don José is tied to whichever season does.
        /// </summary>
        private static readonly Zeitraum December = new Zeitraum(new DateTime(2026, 12, 1), new DateTime(2026, 12, 31, 23, 59, 0));

        /// <summary>
        /// A season with the production Carmen: Anna sings Carmen in two performances (1000 each) and a rehearsal
        /// (200) under a contract with 5 % agency and 10 % dues; Don José has no one and is planned at 500 per
        /// performance with 10 % agency. The user may see the guests' owner group.
        /// </summary>
        internal static void Data()
        {
            // Data is internal static, so other tests can seed the same scenario.
            BehindLicence.Start();
            var db = ts_evt.aktConnection;
            // Clears role-season fees, time accounts and user-group links so repeated runs do not
            // add a second José fee or duplicate fee accounts; the other tables keep growing,
            // which is why later lookups go through the saved objects' ids.
            db.ExecuteNonQuery("delete from ts_role_season; delete from ts_timeaccount; delete from ts_usergroup");
            var group = new ts_DataOwnerGroup { Name = "Gäste", Modul = ts_Module.Guest };
            group.Save();
            // Links the current user to the new owner group; the contract below is saved in that
            // group.
            new ts_DataUserGroup { UserId = ts_evt.Security.User.Id, OwnerGroupId = group.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.Module }.Save();
            if (ts_DataSeason_C.GetFirstOverlappingSeasons(December) == null)
            {
                new ts_DataSeason { Name = "2026/27", StartDate = new DateTime(2026, 9, 1), EndDate = new DateTime(2027, 7, 31) }.Save();
            }
            // One fee account per maturity cost type, performance and rehearsal, both using the
            // fee formula.
            new ts_DataTimeAccount { Name = "Vst-Honorar", Formula = ts_DataTimeAccount.FeeFormula, MaturityCostType = MaturityCostType.Performance }.Save();
            new ts_DataTimeAccount { Name = "Proben-Honorar", Formula = ts_DataTimeAccount.FeeFormula, MaturityCostType = MaturityCostType.Rehearsal }.Save();
            // Source of the 19 % VAT that the first test adds on agency costs, valid across the
            // whole period.
            new ts_DataTaxes { SalesTaxType = ts_DataTaxes.TaxType.VAT, SalesTaxValue = 19, ValidFrom = new DateTime(2026, 1, 1), ValidTo = new DateTime(2027, 12, 31) }.Save();
            var production = new ts_DataProduction { Title = "Carmen" };
            production.Save();
            var singer = new ts_DataRoleType { Name = "Solo", MainTypeCategoryArea = ts_DataRoleType.RoleTypeCategoryGroups.Schauspiel };
            singer.Save();
            var carmen = new ts_DataRole { Name = "Carmen", ShortName = "Carmen", ProductionId = production.ProductionId, RoleTypeId = singer.RoleTypeId };
            carmen.Save();
            var jose = new ts_DataRole { Name = "Don José", ShortName = "José", ProductionId = production.ProductionId, RoleTypeId = singer.RoleTypeId };
            jose.Save();
            // Don José gets no engagement and no cast; this season fee of 500 with 10 % agency is
            // what the report prices as NN.
            new ts_DataRole_Season { RoleId = jose.RoleId, SeasonId = ts_DataSeason_C.GetFirstOverlappingSeasons(December).SeasonId, PerformanceFee = 500, AgencyPercent = 10 }.Save();
            var performance = new ts_DataActivityType { Name = "Vorstellung", ShortName = "V", BaseCategory = ts_DataActivityType_C.ts_BaseCategorys.Vorstellung };
            performance.Save();
            var rehearsal = new ts_DataActivityType { Name = "Probe", ShortName = "P", BaseCategory = ts_DataActivityType_C.ts_BaseCategorys.Probe };
            rehearsal.Save();
            var person = new ts_DataPerson { Name = "Muster", FirstName = "Anna", PersonnelNo = "4711" };
            person.Save();
            // Dues of 10 match the 10 % social costs the first test expects.
            var type = new ts_DataContractType { Name = "Gast", Dues = 10 };
            type.Save();
            // Contract-level agency of 5 %, as opposed to the 10 % agency on José's season fee.
            var contract = new ts_DataContract { PersonId = person.PersonId, ContractTypeId = type.ContractTypeId, OwnerGroupId = group.OwnerGroupId, AgencyPercent = 5, StartDate = new DateTime(2026, 9, 1), EndDate = new DateTime(2027, 7, 31) };
            contract.Save();
            // Engagement fees that each cast is priced by: 1000 per performance, 200 per
            // rehearsal.
            new ts_DataContractEngagement { ContractId = contract.ContractId, RoleId = carmen.RoleId, PerformanceFee = 1000, RehearsalFee = 200 }.Save();
            // One rehearsal and two performances in the period, each cast with Anna in Carmen
            // under the contract; José's role gets no cast.
            foreach (var (day, activityType) in new[] { (10, rehearsal), (12, performance), (19, performance) })
            {
                var activity = new ts_DataActivity { Title = "Carmen", Start = new DateTime(2026, 12, day, 19, 30, 0), End = new DateTime(2026, 12, day, 22, 30, 0), ProductionId = production.ProductionId, ActivityTypeId = activityType.ActivityTypeId };
                activity.Save();
                new ts_DataCast { ActivityId = activity.ActivityId, PersonId = person.PersonId, RoleId = carmen.RoleId, ContractId = contract.ContractId }.Save();
            }
        }

        /// <summary>
        /// A null period falls back to December, so callers only pass one to test another range.
        /// </summary>
        private static TsDocument Print(PrintContractSettings settings, Zeitraum? period = null)
        {
            var report = new PrintContract { Period = period ?? December };
            ((ContractBudgetReportSettingsView)report.SettingsControl).Settings = settings;
            // BuildDocument returns null with a reason in message on failure; the assert shows
            // that reason.
            var document = report.BuildDocument(out var message);
            Assert.True(document != null, message);
            return document;
        }

        /// <summary>
        /// Returns the second cell's boxed value of the first row, in any table, whose first cell
        /// equals the label; First throws if no row matches. Expected values are written as doubles
        /// (1000d), because a boxed int would not equal a boxed double.
        /// </summary>
        private static object Amount(TsDocument document, string label)
        {
            return document.Elements.OfType<TableElement>().SelectMany(t => t.Rows).First(r => r.Cells[0].Text == label).Cells[1].Value;
        }

        [Fact]
        public void CreateDocument_ListsTheFeesPerContractAndRoleTheUncastRolesAndTheTotalsAndIsSaved()
        {
            Data();
            // Turns on agency, agency VAT and social costs, so the totals below carry each
            // surcharge.
            var document = Print(new PrintContractSettings { WithAgency = true, WithAgencySalesTax = true, WithSocialCost = true, WithCalculatedGuestFee = true });

            // The first table is Anna's contract: a person row, then a contract-and-role row, then
            // one row per cast activity.
            var contractTable = document.Elements.OfType<TableElement>().First();
            Assert.Equal("Muster, Anna", contractTable.Rows[0].Cells[0].Text);
            Assert.Equal("Carmen (Carmen)", contractTable.Rows[1].Cells[0].Text);
            // Rows ending in " V" are the performances, named with the activity type's short name;
            // the rehearsal row ends in " P" and is excluded.
            Assert.Equal(new object[] { 1000d, 1000d }, contractTable.Rows.Where(r => r.Cells[0].Text != null && r.Cells[0].Text.EndsWith(" V")).Select(r => r.Cells[1].Value));
            // The performance count is compared as text, not as a value.
            Assert.Equal("2", contractTable.Rows.Single(r => r.Cells[0].Text == "Performances total").Cells[1].Text);
            // 5 % of the 2200 fees gives 110.
            Assert.Equal(110d, Amount(document, "Agency costs (5 %)"));
            // 10 % of 2200 gives 220.
            Assert.Equal(220d, Amount(document, "Social costs (10 %)"));

            // Totals: fees 2000 + 200, agency 110 with 19 % VAT (20.90), social costs 220.
            Assert.Equal(2000d, Amount(document, "Performance fee"));
            // Counts only the one rehearsal.
            Assert.Equal(200d, Amount(document, "Rehearsal fee"));
            // 2200 + 110 + 20.9 + 220 = 2550.9, compared to 6 decimals because the VAT part is a
            // fractional double.
            Assert.Equal(2550.9, (double)Amount(document, "Final sum"), 6);
            // Don José: 2 performances x 500, 10 % agency (100) with VAT (19).
            Assert.Equal(1000d, Amount(document, "Carmen (José)"));
            // José adds 1000 + 100 + 19 = 1119 to Anna's 2550.9.
            Assert.Equal(2550.9 + 1119, (double)Amount(document, "Total with uncast roles (NN)"), 6);

            // Renders the same document to PDF in a new folder; Save returns the written path.
            var file = Dependency.Resolve<IDocumentOutputService>().Save(document, Path.Combine(TestDatabase.NewFolder(), "contracts"), ts_FileTools.FileFormat.PDF);
            Assert.True(new FileInfo(file).Length > 0);
        }

        [Fact]
        public void CreateDocument_ForAPeriodInNoSeasonGivesTheEmptyTotals()
        {
            Data();
            // No season overlaps this period, so no fees are found.
            var document = Print(new PrintContractSettings { WithCalculatedGuestFee = true }, new Zeitraum(new DateTime(2040, 1, 1), new DateTime(2040, 1, 31)));
            // Even with nothing to price, the report still contains a Final sum row, with 0.
            Assert.Equal(0d, Amount(document, "Final sum"));
        }

        [Fact]
        public void FlatList_HasOneRowPerFeeAndTheNNRowsBeforeTheTotals()
        {
            Data();
            // The flat list produces exactly one table; Single fails if another one is added.
            var table = Print(new PrintContractSettings { PlainList = true, WithAgency = true, WithSocialCost = true, WithCalculatedGuestFee = true }).Elements.OfType<TableElement>().Single();

            // Header, three fees, two NN performances of Don José, totals.
            Assert.Equal(7, table.Rows.Count);
            // Anna's three fee rows come before the two NN rows for José.
            Assert.Equal(new[] { "Muster, Anna", "Muster, Anna", "Muster, Anna", "NN", "NN" }, table.Rows.Skip(1).Take(5).Select(r => r.Cells[0].Text));
            // The second column holds the personnel number.
            Assert.Equal("4711", table.Rows[1].Cells[1].Text);
            // Rehearsal 200: agency 10, dues 20, row sum 230.
            Assert.Equal(230d, table.Rows[1].Cells[13].Value);
            // NN: 500 with 10 % agency, no dues.
            Assert.Equal(550d, table.Rows[4].Cells[13].Value);
            // Totals: fees 2200 + 1000, agency 110 + 100, dues 220.
            Assert.Equal(3200d, table.Rows[6].Cells[9].Value);
            // Column 13 is the row sum: 3200 + 210 agency + 220 dues = 3630; no VAT, since
            // WithAgencySalesTax is off here.
            Assert.Equal(3630d, table.Rows[6].Cells[13].Value);
        }

        /// <summary>
        /// Output > Budget > Print contracts, as the menu opens it: the report selection offers the period, December
        /// gives the season's productions and, on Create, the month's fees.
        /// </summary>
        [Fact]
        public void ReportSelection_FromTheMenuTakesTheChosenPeriodAndItsSeason()
        {
            // Same data as the direct tests, but reached through the shell that the products below
            // set up.
            Data();
            ts_evt.InitializeModules(new[] { JalbenoProduct.Framework, JalbenoProduct.Disposition, JalbenoProduct.Dispo });
            // The shell's window loop blocks in ShowMainWindow, so all UI steps run inside the
            // MainWindowShown handler.
            var shell = Dependency.Resolve<IShell>();
            TsDocumentPreviewView view = null;
            Exception failure = null;
            shell.MainWindowShown += (sender, e) =>
            {
                try
                {
                    // The menu container is a private field of the main window and is read by
                    // reflection.
                    var container = (ToolStripContainer)shell.MainWindow.GetType().GetField("toolStripContainer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shell.MainWindow);
                    // Menu items are found by their name keys, not by their displayed text.
                    var budget = (ToolStripMenuItem)((ToolStripMenuItem)container.TopToolStripPanel.Controls.OfType<MenuStrip>().Single().Items["mainmenu.output"]).DropDownItems["mainmenu.output.budget"];
                    budget.DropDownItems["mainmenu.output.budget.printdispocontracts"].PerformClick();
                    // The click opens a preview view in the document region; the newest view there
                    // is the one just opened.
                    view = (TsDocumentPreviewView)Dependency.Resolve<IRegionManager>().Regions[MainRegionNames.DocumentRegion].Views.Last();
                    var report = (PrintContract)((TSDocumentArtisticReportSelection)view.Report).SelectedReport;
                    ((ContractBudgetReportSettingsView)report.SettingsControl).Settings = new PrintContractSettings { WithCalculatedGuestFee = true };
                    ((DateTimePicker)view.Controls.Find("dtpStart", true).Single()).Value = December.Start;
                    ((DateTimePicker)view.Controls.Find("dtpEnd", true).Single()).Value = December.End;
                    // The production list only holds Carmen once the chosen period resolves to its
                    // season, so this checks that the period was taken over.
                    Assert.Contains("Carmen", report.SettingsControl.Controls.OfType<CheckedListBox>().Single().Items.Cast<ts_DataProduction>().Select(p => p.Title));
                    ((Button)view.Controls.Find("btnCreate", true).Single()).PerformClick();
                }
                catch (Exception exception)
                {
                    // Exceptions are kept here, not rethrown, so the window still closes and the
                    // test thread can report them.
                    failure = exception;
                }
                // Runs in every case so that ShowMainWindow returns.
                shell.CloseMainWindow();
            };
            // Returns after the handler closes the window.
            shell.ShowMainWindow();
            // Checked first, so a failure inside the handler is reported instead of a null view.
            Assert.Null(failure);
            // Only WithCalculatedGuestFee is set, so the final sum is the bare 2200 fees, and
            // José's 1000 is still listed.
            Assert.Equal(2200d, Amount(view.Document, "Final sum"));
            Assert.Equal(1000d, Amount(view.Document, "Carmen (José)"));
        }
    }
}
