/*
 * Tests for the collective modules: each one runs behind the licence check, builds its own rows
 * through Saved and Member, and then drives a report, view or person tab. Views are reached as a
 * user would reach them. OpenFromMenu shows the main window, clicks a menu entry from inside the
 * window's shown event, hands the newest document view to a check, and rethrows any failure as an
 * assertion after the window closes. Start must run before anything is resolved from Dependency.
 * It also empties the cast credit tables and the data cache, so counts and orders depend only on
 * what the test itself saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Collective.Forms;
using Jalbeno.Collective.Forms.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Views;
using Jalbeno.Core.Regions;
using Jalbeno.Framework.Composite.Regions;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Modularity;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Orchester;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Tools;
using Unity;
using PerformanceList = Jalbeno.Collective.Forms.PerformanceListReport;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The modules, reports and person tab of TS_Collective.Forms behind the licence check.
    /// </summary>
    public class CollectiveFormsTests
    {
        /// <summary>
        /// Fixed anchor day for every contract, activity and period in these tests, so expected
        /// texts such as the "19:00" start time stay the same on every run. For example,
        /// Monday.AddHours(19) gives the 19:00 show.
        /// </summary>
        private static readonly DateTime Monday = new DateTime(2026, 3, 2);

        /// <summary>
        /// Runs at the head of each test that touches the database or the container. It starts the
        /// program and initializes the listed products before any service is resolved.
        /// </summary>
        private static void Start()
        {
            BehindLicence.Start();
            ts_evt.InitializeModules(new[] { JalbenoProduct.Contact, JalbenoProduct.Dispo, JalbenoProduct.Disposition, JalbenoProduct.Chor, JalbenoProduct.Orchestra, JalbenoProduct.Ballett });
            // The cast credit test expects exactly six table rows, so credits and credit types
            // left from an earlier test are removed first.
            ts_evt.aktConnection.ExecuteNonQuery("delete from castcredits; delete from castcredittypes");
            // Clears cached objects so that reads afterwards are not served from data loaded
            // before the delete.
            ts_evt.DataCache.Clear();
        }

        /// <summary>
        /// Saves the object and hands back the same instance, so a row can be built, stored and
        /// kept in one expression. Ids such as PersonId are read from it afterwards.
        /// </summary>
        private static T Saved<T>(T item) where T : ts_DataObject
        {
            item.Save();
            return item;
        }

        /// <summary>
        /// A choir department with one work area and a person with a contract in it.
        /// </summary>
        private static ts_DataContractDepartment Member(ts_DataWorkArea workArea, string name, int sort)
        {
            var person = Saved(new ts_DataPerson { LastName = name, FirstName = "A" });
            // Takes the first contract type already stored and creates "Permanent" only when there
            // is none, so the several Member calls in one test share one type.
            var type = ts_DataObject.Load<ts_DataContractType>(null).FirstOrDefault() ?? Saved(new ts_DataContractType { Name = "Permanent" });
            // The contract runs from one month before to one month after Monday, so the one-week
            // periods used by the reports lie fully inside it.
            var contract = Saved(new ts_DataContract { PersonId = person.PersonId, ContractTypeId = type.ContractTypeId, StartDate = Monday.AddMonths(-1), EndDate = Monday.AddMonths(1) });
            // The department assignment copies the contract's dates, which were just set, so
            // .Value cannot meet null here. Sort fixes the order of the members in the report
            // rows.
            return Saved(new ts_DataContractDepartment { ContractId = contract.ContractId, WorkAreaId = workArea.WorkAreaId, StartDate = contract.StartDate.Value, EndDate = contract.EndDate.Value, Sort = sort });
        }

        /// <summary>
        /// Shows the main window, opens Output > Artistic report with the report type and hands the preview to check.
        /// </summary>
        private static void ChooseArtisticReport(string reportType, Action<TsDocumentPreviewView> check) =>
            OpenFromMenu<TsDocumentPreviewView>("mainmenu.output", "mainmenu.output.showartisticreportview", view =>
            {
                // Selecting the report type through Configure replaces the empty selection, so
                // check sees the chosen report and not the bare selection view.
                view.Configure(new Dictionary<string, object> { { "reporttype", reportType } });
                check(view);
            });

        /// <summary>
        /// Shows the main window, clicks the menu's entry and hands the view it opened to check.
        /// </summary>
        private static void OpenFromMenu<TView>(string menu, string entry, Action<TView> check)
        {
            // The menus exist only once the main window is shown, so all clicking happens in the
            // MainWindowShown handler. That handler is attached before ShowMainWindow is called.
            var shell = Dependency.Resolve<IShell>();
            Exception failure = null;
            shell.MainWindowShown += (sender, e) =>
            {
                // Exceptions thrown inside the window event are kept in failure rather than thrown
                // there, and Assert.Null below turns them into a test failure after the window is
                // gone.
                try
                {
                    // The menu strip is reached through the window's non-public toolStripContainer
                    // field, read by reflection; a renamed field makes this throw.
                    var container = (ToolStripContainer)shell.MainWindow.GetType().GetField("toolStripContainer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shell.MainWindow);
                    var items = (ToolStripMenuItem)container.TopToolStripPanel.Controls.OfType<MenuStrip>().Single().Items[menu];
                    items.DropDownItems[entry].PerformClick();
                    // The view opened by the click is taken to be the last one in the document
                    // region.
                    check((TView)Dependency.Resolve<IRegionManager>().Regions[MainRegionNames.DocumentRegion].Views.Last());
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                // Closes the window on success and on failure alike, so that ShowMainWindow
                // returns and the assertion below runs.
                shell.CloseMainWindow();
            };
            shell.ShowMainWindow();
            Assert.Null(failure);
        }

        /// <summary>
        /// Resolves the artistic report registered under the name. The cast throws if that
        /// registration is not a TSDocumentReportBase.
        /// </summary>
        private static TSDocumentReportBase Report(string name) => (TSDocumentReportBase)Dependency.Resolve<ITSDocumentArtisticReport>(name);

        [Fact]
        public void Modules_LoadForTheirProductsAndRegisterTheirEntries()
        {
            Start();
            // Modules that fail to load are collected by name rather than thrown, so the test
            // checks that none of the collective ones are among them.
            var failed = Dependency.Resolve<IModuleManager>().FailedModules;
            Assert.DoesNotContain(failed.Keys, k => new[] { "Ballett", "Chor", "Orchestra", "DispoTemp", "ChorAndOrchestraReport" }.Contains(k));
            var actions = Dependency.Resolve<IActionService>();
            Assert.Contains(actions.GetChildren("mainmenu.output"), a => a.Id == "mainmenu.output.showpersonsreportsview");
            Assert.Contains(actions.GetChildren("mainmenu.management"), a => a.Id == "mainmenu.management.showinstrumentmanagementview");
            Assert.Equal("Instruments", Dependency.Resolve<IResourceService>().GetString("mainmenu_management_showinstrumentmanagementview"));
            // All named IEnsembleCastViewSettings registrations are resolved. The expected order
            // is not alphabetical, so it follows the ordering of the Modul values before they are
            // turned into text.
            Assert.Equal(new[] { "Dispo", "Collective", "Ensemble", "Orchestra" },
                Dependency.Resolve<IUnityContainer>().ResolveAll<IEnsembleCastViewSettings>().Select(s => s.Modul).OrderBy(m => m).Select(m => m.ToString()));
            // A selection built on the container lists the registered report types by name, which
            // shows that both collective reports were registered.
            var selection = new TSDocumentArtisticReportSelection(Dependency.Resolve<IUnityContainer>());
            Assert.Contains("CastCreditsReport", selection.ReportTypes);
            Assert.Contains("PerformanceListReport", selection.ReportTypes);
        }

        [Fact]
        public void PerformanceList_MarksCastsUnderstudiesAndAbsencesOfTheChosenActivityTypes()
        {
            Start();
            var group = Saved(new ts_DataOwnerGroup { Name = "Chor", Modul = ts_Module.Collective });
            var department = Saved(new ts_DataDepartment { Name = "Choir", OwnerGroupId = group.OwnerGroupId });
            var sopran = Saved(new ts_DataWorkArea { DepartmentId = department.DepartmentId, Name = "Soprano", Sort = 1 });
            // Four members of the same work area; their Sort values 1 to 4 give the row order
            // asserted at the end.
            var cast = Member(sopran, "Cast", 1);
            var cover = Member(sopran, "Cover", 2);
            var understudy = Member(sopran, "Understudy", 3);
            var canceled = Member(sopran, "Canceled", 4);
            var performance = Saved(new ts_DataActivityType { Name = "Performance", ShortName = "Perf" });
            var rehearsal = Saved(new ts_DataActivityType { Name = "Rehearsal", ShortName = "Reh" });
            var production = Saved(new ts_DataProduction { Name = "Nabucco" });
            var role = Saved(new ts_DataRole { ProductionId = production.ProductionId, Name = "Chorus" });
            var show = Saved(new ts_DataActivity { ProductionId = production.ProductionId, ActivityTypeId = performance.ActivityTypeId, Start = Monday.AddHours(19), EndTime = Monday.AddHours(22) });
            // A rehearsal on the next day whose type is not checked below, so it must not appear
            // in the table.
            Saved(new ts_DataActivity { ProductionId = production.ProductionId, ActivityTypeId = rehearsal.ActivityTypeId, Start = Monday.AddDays(1).AddHours(10), EndTime = Monday.AddDays(1).AddHours(13) });
            Saved(new ts_DataCast { ActivityId = show.ActivityId, PersonId = cast.Contract.PersonId });
            Saved(new ts_DataCast { ActivityId = show.ActivityId, PersonId = cover.Contract.PersonId, IsCover = true });
            // Cast row marked canceled: the person still gets a row, but with an empty mark.
            Saved(new ts_DataCast { ActivityId = show.ActivityId, PersonId = canceled.Contract.PersonId, IsCanceled = true });
            // The understudy has no cast on the show; it comes only from the production's basic
            // cast for this owner group, and the report marks it "E".
            Saved(new ts_DataBasicCast { ProductionId = production.ProductionId, OwnerGroupId = group.OwnerGroupId, RoleId = role.RoleId, PersonId = understudy.Contract.PersonId, UnderstudyPosition = 2 });
            // An "ill" status covering Monday, so the cover's name is shown with "(ill)".
            Saved(new ts_DataPersStatus { PersonId = cover.Contract.PersonId, Status = "ill", StartDate = Monday, EndDate = Monday.AddDays(1) });

            var period = new Zeitraum(Monday, Monday.AddDays(6));
            TsDocument document = null;
            ChooseArtisticReport("PerformanceListReport", view =>
            {
                var report = (PerformanceList.PerformanceListReport)((TSDocumentArtisticReportSelection)view.Report).SelectedReport;
                report.Period = period;
                // Only the department and the performance type are chosen; the rehearsal type
                // stays unchecked.
                var departments = (ComboBox)view.Controls.Find("cboDepartment", true).Single();
                departments.SelectedItem = departments.Items.Cast<ts_DataDepartment>().Single(d => d.DepartmentId == department.DepartmentId);
                var types = (CheckedListBox)view.Controls.Find("lstActivityTypes", true).Single();
                types.SetItemChecked(types.Items.Cast<ts_DataActivityType>().ToList().FindIndex(t => t.ActivityTypeId == performance.ActivityTypeId), true);
                document = view.CreateDocument();
            });
            // The first element is the title, built from the department name and the
            // pretty-printed period.
            Assert.Equal("Performance list Choir, " + period.PrettyPrint(string.Empty), ((TextElement)document.Elements[0]).Text);
            var table = document.Elements.OfType<TableElement>().Single();
            Assert.Equal(2, table.Cols.Count);
            // Row 1 holds the activity: start time, short type name and production name.
            Assert.StartsWith("19:00 Perf Nabucco", table.Rows[1].Cells[0].Text);
            // The rows from index 3 on are the persons, as mark and "FirstName LastName". The cast
            // and cover get "X", the understudy "E" and the canceled one nothing.
            var rows = table.Rows.Skip(3).Select(r => r.Cells[0].DisplayText + "|" + r.Cells[1].DisplayText).ToList();
            Assert.Equal(new[] { "X|A Cast", "X|A Cover(ill)", "E|A Understudy", "|A Canceled" }, rows);
            // Row 4 is the cover, whose mark is written in italics.
            Assert.Equal(System.Drawing.FontStyle.Italic, table.Rows[4].Cells[0].ChildElements.Single().Format.Font.Style);
        }

        [Fact]
        public void PerformanceList_WithoutWorkAreaTellsTheUserAndGivesAnEmptyDocument()
        {
            Start();
            var group = Saved(new ts_DataOwnerGroup { Name = "Chor", Modul = ts_Module.Collective });
            Saved(new ts_DataDepartment { Name = "Choir", OwnerGroupId = group.OwnerGroupId });
            // Messages are recorded with their kind as a prefix, as the assertion below shows.
            var messages = new TestMessageService { Answer = MessageServiceResult.No };
            // The report is built directly, without the menu, with lazy settings control and
            // builder and the recording message service.
            var report = new PerformanceList.PerformanceListReport(
                new Lazy<PerformanceList.PerformanceListReportSettingsControl>(() => new PerformanceList.PerformanceListReportSettingsControl()),
                new Lazy<PerformanceList.PerformanceListReportBuilder>(() => new PerformanceList.PerformanceListReportBuilder()),
                messages) { Period = new Zeitraum(Monday, Monday.AddDays(6)) };
            // With no work area chosen, the document has no elements and one info message asks for
            // a work area.
            Assert.Empty(report.BuildDocument(out _).Elements);
            Assert.Equal(new[] { "info: Please choose at least one work area." }, messages.Messages);
        }

        [Fact]
        public void CastCredits_ListsTheCreditsOfThePeriodPerContractAndSavesAFile()
        {
            Start();
            var group = Saved(new ts_DataOwnerGroup { Name = "Orchestra", Modul = ts_Module.Orchestra });
            var department = Saved(new ts_DataDepartment { Name = "Strings", OwnerGroupId = group.OwnerGroupId });
            var violin = Saved(new ts_DataWorkArea { DepartmentId = department.DepartmentId, Name = "Violin" });
            // Berger gets sort 1 and Adler sort 2; Berger comes first in the expected rows, so the
            // grouping does not follow the last name.
            var anna = Member(violin, "Berger", 1);
            var max = Member(violin, "Adler", 2);
            var type = Saved(new ts_DataActivityType { Name = "Performance", ShortName = "P" });
            var show = Saved(new ts_DataActivity { ActivityTypeId = type.ActivityTypeId, Title = "Aida", Start = Monday.AddHours(19), EndTime = Monday.AddHours(22) });
            var service = Saved(new ts_DataCast { ActivityId = show.ActivityId, PersonId = anna.Contract.PersonId });
            Saved(new ts_DataCastCredits { ContractId = anna.ContractId, AcquiredOnDate = Monday, ServiceCastId = service.CastId, Note = "extra" });
            // Redeemed credits inside the period are still listed.
            Saved(new ts_DataCastCredits { ContractId = max.ContractId, AcquiredOnDate = Monday.AddDays(2), Note = "redeemed", IsRedeemed = true });
            // Acquired two months later, outside the week, so it is left out. Six rows remain:
            // header, two contract rows and three credits.
            Saved(new ts_DataCastCredits { ContractId = max.ContractId, AcquiredOnDate = Monday.AddMonths(2), Note = "later" });
            // A credit with neither service cast nor note gives empty cells after its date.
            Saved(new ts_DataCastCredits { ContractId = anna.ContractId, AcquiredOnDate = Monday.AddDays(3) });

            var report = Report("CastCreditsReport");
            // Report returns the base type, so Period is set by reflection on the concrete report.
            report.GetType().GetProperty("Period").SetValue(report, new Zeitraum(Monday, Monday.AddDays(6)));
            var control = ((ITSDocumentReport)report).SettingsControl;
            // The settings control is placed on a shown form while the document is built, and the
            // form is closed right after.
            var form = new Form();
            form.Controls.Add(control);
            form.Show();
            var document = report.BuildDocument(out _);
            form.Close();
            var table = document.Elements.OfType<TableElement>().Single();
            var texts = table.Rows.Select(r => string.Join("|", r.Cells.Select(c => c.DisplayText))).ToList();
            Assert.Equal("Acquired on|Service cast|Replacement cast|Note", texts[0]);
            // The contract row spans all four columns and starts with name, first name and
            // department.
            Assert.Equal(4, table.Rows[1].Cells[0].ColSpan);
            Assert.StartsWith("Berger, A, Strings", texts[1]);
            // The service cast cell reads date, short time, short type name and title of the
            // activity the credit refers to.
            Assert.Equal(Monday.ToShortDateString() + "|" + Monday.ToShortDateString() + " " + Monday.AddHours(19).ToShortTimeString() + " P Aida||extra", texts[2]);
            Assert.Equal(Monday.AddDays(3).ToShortDateString() + "|||", texts[3]);
            Assert.StartsWith("Adler, A, Strings", texts[4]);
            Assert.EndsWith("||redeemed", texts[5]);
            Assert.Equal(6, texts.Count);

            var dir = Path.Combine(Path.GetTempPath(), "jalbeno-castcredits");
            Directory.CreateDirectory(dir);
            var xlsx = Dependency.Resolve<Core.Documents.IDocumentOutputService>().Save(document, Path.Combine(dir, "credits"), ts_FileTools.FileFormat.Xlsx);
            // Cell strings sit in the shared strings part when there is one; otherwise the first
            // worksheet is searched.
            using (var zip = ZipFile.OpenRead(xlsx))
            using (var reader = new StreamReader(zip.GetEntry("xl/sharedStrings.xml")?.Open() ?? zip.GetEntry("xl/worksheets/sheet1.xml").Open()))
            {
                Assert.Contains("redeemed", reader.ReadToEnd());
            }
        }

        [Fact]
        public void PersonResources_SavesThePersonsInstrumentsAndDeletesTheRemovedOnes()
        {
            Start();
            var group = Saved(new ts_DataOwnerGroup { Name = "Instruments", Modul = ts_Module.Orchestra });
            // Grants the current user write rights on the resource area for the owner group before
            // the tab is opened.
            Saved(new ts_DataUserGroup { UserId = ts_evt.Security.User.Id, OwnerGroupId = group.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.Resource, HasWriteRight = true });
            var person = Saved(new ts_DataPerson { LastName = "Adler" });
            var tab = new ctrlPersonResources(null, null) { Person = person };
            Assert.Equal("Instruments", tab.Caption);
            var grid = tab.Controls.OfType<Collective.Forms.Instruments.InstrumentsGridControl>().Single();
            ((DataGridView)grid.Controls["grid"]).Rows.Add("Viola", "V-1", null);
            tab.Save();
            // Reads the instruments back from the database, not from the tab, to prove the save.
            Assert.Equal(new[] { "Viola" }, new ts_DataInstrumentResourceObject_C(ts_evt.aktConnection, person).Select(i => i.Name));
            var again = new ctrlPersonResources(null, null) { Person = person };
            var rows = (DataGridView)again.Controls.OfType<Collective.Forms.Instruments.InstrumentsGridControl>().Single().Controls["grid"];
            Assert.Equal("Viola", rows.Rows[0].Cells[0].Value);
            rows.Rows[0].Selected = true;
            // Calls the grid's non-public delete key handling by reflection to remove the selected
            // row as the Delete key would; Save must then delete it from the database.
            typeof(DataGridView).GetMethod("ProcessDeleteKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(rows, new object[] { Keys.Delete });
            again.Save();
            Assert.Empty(new ts_DataInstrumentResourceObject_C(ts_evt.aktConnection, person));
        }

        [Fact]
        public void InstrumentManagement_AddsChangesAndDeletesTheInstrumentsOfThePersons()
        {
            Start();
            var group = Saved(new ts_DataOwnerGroup { Name = "Instruments", Modul = ts_Module.Orchestra });
            Saved(new ts_DataUserGroup { UserId = ts_evt.Security.User.Id, OwnerGroupId = group.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.Resource, HasWriteRight = true });
            var zangl = Saved(new ts_DataPerson { LastName = "Zangl" });
            var imhof = Saved(new ts_DataPerson { LastName = "Imhof" });
            var viola = Saved(new ts_DataInstrumentResourceObject { Name = "Viola", PersonId = imhof.PersonId });
            var cello = Saved(new ts_DataInstrumentResourceObject { Name = "Cello", PersonId = imhof.PersonId });
            OpenFromMenu<Collective.Forms.Management.InstrumentManagementView>("mainmenu.management", "mainmenu.management.showinstrumentmanagementview", view =>
            {
                Assert.Equal("Instruments", view.Caption);
                var grid = (DataGridView)view.Controls.Find("grid", true).Single();
                // Finds a grid row by the ResourceObjectId of the instrument kept in its Tag; rows
                // without such a Tag are skipped.
                DataGridViewRow Row(ts_DataInstrumentResourceObject instrument) => grid.Rows.Cast<DataGridViewRow>().Single(r => (r.Tag as ts_DataInstrumentResourceObject)?.ResourceObjectId == instrument.ResourceObjectId);
                Assert.Equal("Imhof", Row(viola).Cells["colPerson"].Value);
                Row(viola).Cells["colName"].Value = "Viola d'amore";
                Row(cello).Selected = true;
                typeof(DataGridView).GetMethod("ProcessDeleteKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { Keys.Delete });
                // The new harp row names its owner by last name in the fourth cell.
                grid.Rows.Add("Harp", "H-1", null, "Zangl");
                // Saving goes through the view's own toolbar button, so rename, delete and add are
                // stored in one save.
                view.Controls.Find("tsActions", true).OfType<ToolStrip>().Single().Items["tsbtnSave"].PerformClick();
            });
            // Imhof keeps only the renamed viola; the cello was deleted.
            Assert.Equal(new[] { "Viola d'amore" }, new ts_DataInstrumentResourceObject_C(ts_evt.aktConnection, imhof).Select(i => i.Name));
            // The harp is read back through a new person tab for Zangl.
            Assert.Equal(new[] { "Harp" }, new ctrlPersonResources(null, null) { Person = zangl }.Controls.OfType<Collective.Forms.Instruments.InstrumentsGridControl>().Single().Instruments.Select(i => i.Name));
        }

        [Fact]
        public void ProductionOrWeeks_ShowsItsModesByTheResources()
        {
            // Needs no Start: only the type converter of the enum is asked for the display text of
            // each value, in declaration order.
            Assert.Equal(new[] { "Production", "Week", "Period" },
                Enum.GetValues(typeof(ProductionOrWeeks)).Cast<object>().Select(v => TypeDescriptor.GetConverter(typeof(ProductionOrWeeks)).ConvertToString(v)));
        }

    }
}
