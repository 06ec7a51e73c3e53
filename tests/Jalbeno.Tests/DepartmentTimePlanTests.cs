/*
 * Drives the department time plan view through its real menus, reflection and simulated right
 * clicks, then checks the grid's text and the stored casts and statuses. Start builds shared data
 * in the fields: a department, two soprano members, a Tuesday performance with Berg cast, a cast
 * status and an absence status type. It also stores user settings that preselect this week and the
 * department. Open shows the main window and runs a test's actions in its MainWindowShown handler,
 * and always closes the window. Dialogs that open modally are answered from Application.Idle
 * handlers registered before the click that opens them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Collective.Forms.DepartmentTimePlan;
using Jalbeno.Core;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Regions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Composite.Regions;
using Unity;
using Xunit;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The department time plan of TS_Collective.Forms, opened from its menu entry behind the licence check.
    /// </summary>
    public class DepartmentTimePlanTests
    {
        /// <summary>
        /// The Monday of the current week. DayOfWeek counts Sunday as 0, so adding 6 and taking the
        /// result mod 7 gives the number of days back to Monday. Sunday: (0+6)%7 = 6 days back.
        /// Monday: 0. Wednesday: (3+6)%7 = 2.
        /// </summary>
        private static readonly DateTime Monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));

        /// <summary>
        /// These fields are set by Start and read by the tests and helpers, so Start must run
        /// before Open.
        /// </summary>
        private ts_DataDepartment m_department;
        private ts_DataRole m_role;
        private ts_DataActivity m_show;
        private ts_DataPerson m_berg;
        private ts_DataPerson m_adler;
        private ts_DataAZTypen m_statusType;
        private ts_DataCastStatus m_confirmed;

        /// <summary>
        /// Returns the saved item, so it can be created, saved and assigned in one expression.
        /// </summary>
        private static T Saved<T>(T item) where T : ts_DataObject
        {
            item.Save();
            return item;
        }

        /// <summary>
        /// A choir department of the user with two members in one work area, a performance on Tuesday of this week
        /// and Berg cast in its role.
        /// </summary>
        private void Start(bool castRight = true)
        {
            BehindLicence.Start();
            DesignUtilities.InDesignMode = false;
            ts_evt.InitializeModules(new[] { JalbenoProduct.Contact, JalbenoProduct.Dispo, JalbenoProduct.Disposition, JalbenoProduct.Chor });
            ts_evt.DataCache.Clear();
            // The view reads these user settings when it opens. The month picker starts on this
            // week's Monday, and any stored disposition settings are cleared.
            ts_DataSetting_C.SetUserSetting(nameof(frmMABesetzung), "kwMonthPicker1", Monday);
            ts_DataSetting_C.SetUserSetting<CollectivDispositionSettings>("Disposition", nameof(CollectivDispositionSettings), null);
            var group = Saved(new ts_DataOwnerGroup { Name = "Chor", Modul = ts_Module.Collective });
            // Without castRight the AditDispoBeigabe area is left out. The no-right case relies on
            // that to make casting by collective refuse.
            foreach (var area in new[] { ts_DataPermission.ts_PermissionArea.Module, ts_DataPermission.ts_PermissionArea.AditDispoBeigabe, ts_DataPermission.ts_PermissionArea.Personal }
                         .Where(a => castRight || a != ts_DataPermission.ts_PermissionArea.AditDispoBeigabe))
            {
                new ts_DataUserGroup { UserId = ts_evt.Security.User.Id, OwnerGroupId = group.OwnerGroupId, PermissionArea = area, HasWriteRight = true }.Save();
            }
            // A random suffix keeps the department name, and the status type name built from it,
            // distinct from those of other runs in the same database.
            m_department = Saved(new ts_DataDepartment { Name = "Choir " + Guid.NewGuid().ToString("N").Substring(0, 6), OwnerGroupId = group.OwnerGroupId });
            // Preselects the new department in the view's department drop-down.
            ts_DataSetting_C.SetUserSetting(nameof(frmMABesetzung), "tsActionsDivision", m_department.DepartmentId);
            var sopran = Saved(new ts_DataWorkArea { DepartmentId = m_department.DepartmentId, Name = "Soprano", Sort = 1 });
            // Reuses any stored contract type, and only creates one when none exists.
            var type = ts_DataObject.Load<ts_DataContractType>(null).FirstOrDefault() ?? Saved(new ts_DataContractType { Name = "Permanent" });
            // Each member gets a person, a contract from two months before Monday to two months
            // after, and a contract department in the soprano area. Its Sort puts Berg (1) above
            // Adler (2) in the grid.
            ts_DataPerson Member(string name, int sort)
            {
                var person = Saved(new ts_DataPerson { LastName = name, FirstName = "A", OwnerGroupId = group.OwnerGroupId });
                var contract = Saved(new ts_DataContract { PersonId = person.PersonId, ContractTypeId = type.ContractTypeId, StartDate = Monday.AddMonths(-2), EndDate = Monday.AddMonths(2) });
                Saved(new ts_DataContractDepartment { ContractId = contract.ContractId, WorkAreaId = sopran.WorkAreaId, StartDate = contract.StartDate.Value, EndDate = contract.EndDate.Value, Sort = sort });
                return person;
            }
            m_berg = Member("Berg", 1);
            m_adler = Member("Adler", 2);
            var performance = Saved(new ts_DataActivityType { Name = "Performance", ShortName = "Perf" });
            var production = Saved(new ts_DataProduction { Name = "Nabucco" });
            m_role = Saved(new ts_DataRole { ProductionId = production.ProductionId, Name = "Chorus", OwnerGroupId = group.OwnerGroupId });
            // The performance runs Tuesday from 19:00 to 22:00, so it appears in the Tuesday
            // column as "19:00 Perf Nabucco".
            m_show = Saved(new ts_DataActivity { ProductionId = production.ProductionId, ActivityTypeId = performance.ActivityTypeId, Start = Monday.AddDays(1).AddHours(19), EndTime = Monday.AddDays(1).AddHours(22) });
            m_confirmed = Saved(new ts_DataCastStatus { Name = "Confirmed", NameShort = "C" });
            Saved(new ts_DataCast { ActivityId = m_show.ActivityId, PersonId = m_berg.PersonId, RoleId = m_role.RoleId, CastStatusId = m_confirmed.CastStatusId });
            // The status type name includes the department name, so it can be found by text in the
            // context menu.
            m_statusType = Saved(new ts_DataAZTypen { Name = "Guest " + m_department.Name, ShortCut = "G", IsAbsence = true, AvailableStatus = AvailableStatus.VollstauendigVerfuegbar });
        }

        /// <summary>
        /// Shows the main window, opens Disposition > the department time plan, chooses the department and hands the view
        /// and its grid to act.
        /// </summary>
        private void Open(Action<frmMABesetzung, C1FlexGrid> act)
        {
            var shell = Dependency.Resolve<IShell>();
            // An exception thrown inside the event handler would not reach the test directly. It
            // is kept here and asserted null after ShowMainWindow returns.
            Exception failure = null;
            shell.MainWindowShown += (sender, e) =>
            {
                try
                {
                    // The menu strip sits in a non-public field of the main window, so it is read
                    // by reflection.
                    var container = (ToolStripContainer)shell.MainWindow.GetType().GetField("toolStripContainer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shell.MainWindow);
                    var dispo = (ToolStripMenuItem)container.TopToolStripPanel.Controls.OfType<MenuStrip>().Single().Items["mainmenu.dispo"];
                    dispo.DropDownItems["mainmenu.dispo.showartisitccastview"].PerformClick();
                    // The view just opened is the last one in the document region.
                    var view = (frmMABesetzung)Dependency.Resolve<IRegionManager>().Regions[MainRegionNames.DocumentRegion].Views.Last();
                    var divisions = (ToolStripDropDownItem)Tools(view).Items["tsActionsDivision"];
                    // Each department entry carries its department in Tag; clicking the one for
                    // this department loads its rows.
                    divisions.DropDownItems.Cast<ToolStripItem>().Single(i => ((ts_DataDepartment)i.Tag).DepartmentId == m_department.DepartmentId).PerformClick();
                    act(view, (C1FlexGrid)view.Controls.Find("fg", true).Single());
                }
                catch (Exception exception)
                {
                    failure = exception;
                }
                // Closing the window in every case, failure included, lets ShowMainWindow return.
                shell.CloseMainWindow();
            };
            shell.ShowMainWindow();
            Assert.Null(failure);
        }

        private static ToolStrip Tools(frmMABesetzung view) => view.Controls.Find("tsActions", true).OfType<ToolStrip>().Single();

        /// <summary>
        /// The grid's rows as text: the cell texts of the casts and statuses, else the cell data.
        /// </summary>
        private static List<string> Rows(C1FlexGrid fg) =>
            Enumerable.Range(0, fg.Rows.Count).Select(r => string.Join("|", Enumerable.Range(0, fg.Cols.Count).Select(c =>
                fg.GetUserData(r, c) is TsCellSettings cell ? string.Concat(cell.Text?.Select(t => t.Text) ?? new string[0]) : fg.GetDataDisplay(r, c)))).ToList();

        /// <summary>
        /// A right click on the cell, as the user gives it; the grid's context menu as it opens.
        /// </summary>
        private static ToolStripItemCollection RightClick(C1FlexGrid fg, int row, int col)
        {
            // The point sits 2 pixels inside the cell's top left corner. For column 2 it is the
            // displayed widths of columns 0 and 1 plus 2, and the same is done with the heights of
            // the rows above.
            var x = Enumerable.Range(0, col).Sum(c => fg.Cols[c].WidthDisplay) + 2;
            var y = Enumerable.Range(0, row).Sum(r => fg.Rows[r].HeightDisplay) + 2;
            // The protected OnMouseDown is invoked by reflection, so the grid handles a right
            // click at that point as from the mouse.
            typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(fg, new object[] { new MouseEventArgs(MouseButtons.Right, 1, x, y, 0) });
            // Raising Opening lets the grid fill the context menu for the clicked cell without
            // showing it; the filled items are returned.
            typeof(ToolStripDropDown).GetMethod("OnOpening", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(fg.ContextMenuStrip, new object[] { new System.ComponentModel.CancelEventArgs() });
            return fg.ContextMenuStrip.Items;
        }

        private static void Click(ToolStripItemCollection items, string text) => items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick();

        /// <summary>
        /// Functions > Cast by collective: checks each activity the dialog lists and presses OK; returns the list.
        /// </summary>
        private static List<string> CastByCollective(frmMABesetzung view)
        {
            // The idle handler is registered before the menu click, because the dialog is modal
            // and the click only returns after OK. It records the listed activity texts, checks
            // every item and presses OK. If no dialog ever appears, the method returns null.
            List<string> listed = null;
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                var dialog = Application.OpenForms.OfType<CastByCollectiveDialog>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                Application.Idle -= idle;
                var list = (CheckedListBox)dialog.Controls["lstActivities"];
                listed = list.Items.Cast<string>().ToList();
                Enumerable.Range(0, list.Items.Count).ToList().ForEach(i => list.SetItemChecked(i, true));
                ((Button)dialog.Controls.Find("btnOK", true).Single()).PerformClick();
            };
            Application.Idle += idle;
            ((ToolStripDropDownItem)Tools(view).Items["cmdFunctions"]).DropDownItems["btnCastByCollective"].PerformClick();
            return listed;
        }

        /// <summary>
        /// Pairs of person and role, sorted, so the comparison does not depend on load order.
        /// </summary>
        private List<(int, int)> Casts(ts_DataActivity activity) =>
            ts_DataObject.Load<ts_DataCast>(null, "activityid = @p0", activity.ActivityId).Select(c => (c.PersonId, c.RoleId)).OrderBy(c => c).ToList();

        private List<int> CastPersons() => ts_DataObject.Load<ts_DataCast>(null, "activityid = @p0", m_show.ActivityId).Select(c => c.PersonId).OrderBy(p => p).ToList();

        [Fact]
        public void CastsAndRemovesAPersonWithTheWorkAreaSums()
        {
            Start();
            Open((view, fg) =>
            {
                // One name column plus seven day columns. Column c shows Monday plus c−1 days, so
                // the Tuesday performance is in column 2.
                Assert.Equal(8, fg.Cols.Count);
                Assert.Equal("||19:00 Perf Nabucco|||||", Rows(fg)[0]);
                // Row 2 holds the soprano area's sum, and rows 3 and 4 hold Berg and Adler; X
                // marks a cast.
                Assert.Equal(new[] { "Soprano||1 (1)|||||", "Berg, A||X|||||", "Adler, A|||||||" }, Rows(fg).Skip(2));
                ((ToolStripDropDownItem)Tools(view).Items["cmdView"]).DropDownItems["tsmiShowCastStatus"].PerformClick();
                Assert.Equal("Berg, A||X C|||||", Rows(fg)[3]);

                // A right click on Adler's Tuesday cell offers the role Chorus; choosing it casts
                // Adler, and the area's first number goes from 1 to 2.
                Click(RightClick(fg, 4, 2), "Chorus");
                Assert.Equal(new[] { m_berg.PersonId, m_adler.PersonId }, CastPersons());
                Assert.Equal(new[] { "Soprano||2 (1)|||||", "Berg, A||X C|||||", "Adler, A||X|||||" }, Rows(fg).Skip(2));

                var menu = RightClick(fg, 3, 2);
                // For Berg, who is already cast, the role entry is checked, and clicking it
                // removes the cast.
                Assert.True(((ToolStripMenuItem)menu.Cast<ToolStripItem>().First(i => i.Text == "Chorus")).Checked);
                Click(menu, "Chorus");
                Assert.Equal(new[] { m_adler.PersonId }, CastPersons());
                Assert.Equal(new[] { "Soprano||1 (1)|||||", "Berg, A|||||||", "Adler, A||X|||||" }, Rows(fg).Skip(2));
            });
        }

        [Fact]
        public void CopiesACastToAnotherPersonAndSetsAPersonStatus()
        {
            Start();
            Open((view, fg) =>
            {
                Click(RightClick(fg, 3, 2), "Copy cast");
                // Pasting onto Adler's Tuesday cell creates a cast with Berg's role and cast
                // status.
                Click(RightClick(fg, 4, 2), "Paste cast");
                Assert.Equal(new[] { m_berg.PersonId, m_adler.PersonId }, CastPersons());
                var pasted = ts_DataObject.Load<ts_DataCast>(null, "activityid = @p0 and personid = @p1", m_show.ActivityId, m_adler.PersonId).Single();
                Assert.Equal(m_role.RoleId, pasted.RoleId);
                Assert.Equal(m_confirmed.CastStatusId, pasted.CastStatusId);

                // Column 4 is Thursday, Monday plus 3 days, so the absence status starts on that
                // day and its shortcut G shows in that cell.
                Click(RightClick(fg, 4, 4), m_statusType.Name);
                var status = ts_DataObject.Load<ts_DataPersStatus>(null, "personid = @p0", m_adler.PersonId).Single();
                Assert.Equal(Monday.AddDays(3), status.StartDate);
                Assert.Equal("Adler, A||X||G|||", Rows(fg)[4]);
            });
        }

        [Fact]
        public void CastsTheCollectiveInTheCheckedActivitiesByTheirBasicCast()
        {
            Start();
            var offstage = Saved(new ts_DataRole { ProductionId = m_show.ProductionId, Name = "Offstage", OwnerGroupId = m_role.OwnerGroupId });
            // A basic cast entry puts Adler into the Offstage role for Nabucco.
            Saved(new ts_DataBasicCast { ProductionId = m_show.ProductionId, OwnerGroupId = m_role.OwnerGroupId, RoleId = offstage.RoleId, PersonId = m_adler.PersonId, UnderstudyPosition = 1 });
            var second = Saved(new ts_DataActivity { ProductionId = m_show.ProductionId, ActivityTypeId = m_show.ActivityTypeId, Start = Monday.AddDays(2).AddHours(19), EndTime = Monday.AddDays(2).AddHours(22) });
            var tosca = Saved(new ts_DataProduction { Name = "Tosca" });
            Saved(new ts_DataActivity { ProductionId = tosca.ProductionId, ActivityTypeId = m_show.ActivityTypeId, Start = Monday.AddDays(3).AddHours(19), EndTime = Monday.AddDays(3).AddHours(22) });
            Open((view, fg) =>
            {
                // The dialog lists the two Nabucco performances of Tuesday and Wednesday, and not
                // the Tosca one on Thursday.
                Assert.Equal(new[] { Monday.AddDays(1), Monday.AddDays(2) }.Select(d => d.ToString("ddd. dd.MM. ") + "19:00 Perf Nabucco"), CastByCollective(view));
                // After casting, Adler is marked in the Tuesday and Wednesday columns.
                Assert.Equal("Adler, A||X|X||||", Rows(fg)[4]);
            });
            // Berg's existing Chorus cast stays, and Adler is added in Offstage in both
            // performances.
            var cast = new[] { (m_berg.PersonId, m_role.RoleId), (m_adler.PersonId, offstage.RoleId) }.OrderBy(c => c);
            Assert.Equal(cast, Casts(m_show));
            Assert.Equal(cast, Casts(second));
        }

        [Fact]
        public void CastsNobodyByCollectiveWithoutTheRightToCast()
        {
            Start(castRight: false);
            var messages = new TestMessageService();
            // Registering the recording message service makes the view's warning readable
            // afterwards.
            Dependency.Resolve<IUnityContainer>().RegisterInstance<IMessageService>(messages);
            // The dialog still lists the one performance, but the missing right makes the view
            // cast nobody.
            Open((view, fg) => Assert.Single(CastByCollective(view)));
            Assert.Equal(new[] { "warning: You may not cast in " + m_department.Name + ": nobody was cast." }, messages.Messages);
            Assert.Equal(new[] { m_berg.PersonId }, CastPersons());
        }

        [Fact]
        public void ShowsAPeriodOrOneProductionAndPrintsThePlan()
        {
            Start();
            // The season spans Monday minus one month to Monday plus one month. It is deleted in
            // the finally block, so it does not remain for later runs.
            var season = Saved(new ts_DataSeason { Name = "Season " + m_department.Name, StartDate = Monday.AddMonths(-1), EndDate = Monday.AddMonths(1) });
            var output = Path.Combine(Path.GetTempPath(), "dtp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(output);
            // Printing writes its document into this fresh folder, so exactly one file is expected
            // there.
            ts_DataSetting_C.SetGlobalSetting("Documents", "OutputFolder", output);
            try
            {
                Open((view, fg) =>
                {
                    var mode = (ToolStripDropDownItem)Tools(view).Items["tsbtnProductionOrWeek"];
                    mode.DropDownItems.Cast<ToolStripItem>().Single(i => (ProductionOrWeeks)i.Tag == ProductionOrWeeks.Month).PerformClick();
                    ((Jalbeno.Core.Forms.ExtendetPeriodPicker.DateEditToolStripItem)Tools(view).Items["dtpEnd"]).DateEdit.Value = Monday.AddDays(13);
                    ((Jalbeno.Core.Forms.ExtendetPeriodPicker.DateEditToolStripItem)Tools(view).Items["dtpStart"]).DateEdit.Value = Monday;
                    // In Month mode, from Monday to Monday plus 13, there is one name column plus
                    // 14 day columns; row 1 ends with the last day's header.
                    Assert.Equal(15, fg.Cols.Count);
                    Assert.EndsWith("|" + Monday.AddDays(13).ToString("ddd. dd.MM.yy "), Rows(fg)[1]);

                    mode.DropDownItems.Cast<ToolStripItem>().Single(i => (ProductionOrWeeks)i.Tag == ProductionOrWeeks.Production).PerformClick();
                    var productions = (Jalbeno.Framework.Forms.Controls.LookUpEditToolStripItem)Tools(view).Items["tscboProductions"];
                    productions.LookUpEditControl.EditValue = ((System.Collections.IEnumerable)productions.LookUpEditControl.Properties.DataSource).Cast<ts_DataProduction>()
                        .Single(p => p.ProductionId == m_show.ProductionId);
                    // In Production mode there is one column per performance of the chosen
                    // production, here only Tuesday's.
                    Assert.Equal(new[] { "|19:00 Perf Nabucco", "|" + Monday.AddDays(1).ToString("ddd. dd.MM.yy ") }, Rows(fg).Take(2));
                    Assert.Equal(new[] { "Soprano|1 (1)", "Berg, A|X", "Adler, A|" }, Rows(fg).Skip(2));

                    EventHandler idle = null;
                    // The print settings dialog is modal, so it is confirmed from the idle loop.
                    idle = (sender, e) =>
                    {
                        var dialog = Application.OpenForms.OfType<EnsembleCastPrintSettingsDialog>().FirstOrDefault(f => f.Visible);
                        if (dialog == null)
                            return;
                        Application.Idle -= idle;
                        dialog.DialogResult = DialogResult.OK;
                    };
                    Application.Idle += idle;
                    ((ToolStripDropDownItem)Tools(view).Items["cmdPrint"]).DropDownItems["tsmiPrintDefault"].PerformClick();
                });
            }
            finally
            {
                season.Delete();
            }
            var file = Directory.GetFiles(output).Single();
            // A PDF file starts with the text %PDF.
            Assert.StartsWith("%PDF", File.ReadAllText(file));
        }
    }
}
