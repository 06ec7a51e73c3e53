/*
 * Integration tests for accommodation management, driven through the real view, its controller and
 * the travel service against the database. The constructor builds a fresh set of records for each
 * test: a season covering today, an owner group the current user may write travels for, a guest,
 * two apartments of one house and an overnight step type. Helpers create stays relative to m_day,
 * reload steps from the database, host the view in a shown form, find tool strip items and
 * controls, and answer modal dialogs from a timer. Each test then checks either the saved records
 * or the exported spreadsheet and Word files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using Common.Logging;
using DocumentFormat.OpenXml.Packaging;
using Jalbeno.Core;
using Jalbeno.Core.Controls.Filter;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Forms.CalendarView;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Controls;
using Jalbeno.Framework.Tools;
using Jalbeno.Travel.Forms.Accommodation;
using Jalbeno.Travel.Forms.DetailViews;
using Jalbeno.Travel.Forms.Services;
using Xunit;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Jalbeno.Tests
{
    /// <summary>
    /// A new instance is created per test, so each test gets its own random name suffix, output
    /// folder and forms, which Dispose closes.
    /// </summary>
    public class AccommodationTests : IDisposable
    {
        /// <summary>
        /// Tests queue replies in its Answers and read what was asked from its Messages.
        /// </summary>
        private readonly TestMessageService m_messages = new TestMessageService { ThrowErrors = true };
        /// <summary>
        /// Five days after today, so every stay offset is in the future; all day numbers in the
        /// tests count from here.
        /// </summary>
        private readonly DateTime m_day;
        private readonly ts_DataOwnerGroup m_group;
        private readonly ts_DataPerson m_guest;
        private readonly ts_DataLocation m_a;
        private readonly ts_DataLocation m_b;
        private readonly ts_DataTravelStepType m_night;
        private readonly TravelService m_travelService;
        private readonly AccommodationManagementCalendarViewController m_controller;
        /// <summary>
        /// A temporary folder unique to the test; the export and print tests expect exactly one
        /// file of their type in it.
        /// </summary>
        private readonly string m_output;
        /// <summary>
        /// Every form opened by ShowView, disposed at the end of the test.
        /// </summary>
        private readonly List<Form> m_forms = new List<Form>();

        /// <summary>
        /// Behind the licence: a season around today, a guest, two apartments of one house, the right to write travels.
        /// </summary>
        public AccommodationTests()
        {
            BehindLicence.Start();
            DesignUtilities.InDesignMode = false;
            m_day = DateTime.Today.AddDays(5);
            // A season is only created when none covers today, so GetCurrentOrBestFittingSeason
            // and the Go-to menu have one to work with.
            if (ts_DataSeason_C.GetSeasonFromDate(DateTime.Today) == null)
            {
                // The season runs from 1 August to 31 July. In March 2025 the month is below 8, so
                // it runs from 1 Aug 2024 to 31 Jul 2025; in September 2025 it runs from 1 Aug
                // 2025 to 31 Jul 2026.
                var start = new DateTime(DateTime.Today.Month >= 8 ? DateTime.Today.Year : DateTime.Today.Year - 1, 8, 1);
                new ts_DataSeason { Name = "Season", StartDate = start, EndDate = start.AddYears(1).AddDays(-1) }.Save();
            }
            // Six hex characters of a new GUID keep group, guest, house and apartment names
            // distinct from records left by earlier runs.
            var name = Guid.NewGuid().ToString("N").Substring(0, 6);
            m_group = new ts_DataOwnerGroup { Name = "Travel " + name, Modul = ts_Module.Dispo };
            m_group.Save();
            // Without this write right on the travel area for the group, the controller could not
            // save or change the guest's travels.
            new ts_DataUserGroup { UserId = ts_evt.Security.User.Id, OwnerGroupId = m_group.OwnerGroupId, PermissionArea = ts_DataPermission.ts_PermissionArea.Travel, HasWriteRight = true }.Save();
            m_guest = new ts_DataPerson { FirstName = "Gina", LastName = "Guest" + name, OwnerGroupId = m_group.OwnerGroupId };
            m_guest.Save();
            var house = new ts_DataLocationGroup { Name = "House " + name };
            house.Save();
            // Both apartments belong to the same location group, which appears as a resource of
            // its own next to them in the calendar.
            m_a = new ts_DataLocation { Name = "A " + name, ShortName = "A" + name, IsAccommodation = true, Sort = 1, LocationGroupId = house.LocationGroupId };
            m_a.Save();
            m_b = new ts_DataLocation { Name = "B " + name, ShortName = "B" + name, IsAccommodation = true, Sort = 2, LocationGroupId = house.LocationGroupId };
            m_b.Save();
            m_night = new ts_DataTravelStepType { Name = "Night", IsOvernightStay = true };
            m_night.Save();
            m_output = Path.Combine(Path.GetTempPath(), "accommodation-" + name);
            // Exports and prints land in the per-test folder, where the tests look for them.
            ts_DataSetting_C.SetGlobalSetting("Documents", "OutputFolder", m_output);
            // Clearing the saved view settings stops a value stored by an earlier test, such as
            // ResourcesPerPage, from leaking into this one.
            ts_DataSetting_C.SetUserSetting<AccommodationManagementViewSettings>("AccommodationManagementView", "ViewSettings", null);
            m_travelService = new TravelService(m_messages, Dependency.Resolve<IDocumentOutputService>(), Dependency.Resolve<Core.Interfaces.IMailerService>());
            m_controller = new AccommodationManagementCalendarViewController(m_messages, LogManager.GetLogger("test"), Dependency.Resolve<IColorService>(),
                Dependency.Resolve<IAppointmentService>(), m_travelService);
        }

        public void Dispose()
        {
            foreach (var form in m_forms)
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// Saves a new travel for the guest with one overnight step in the apartment from
        /// m_day+firstDay to m_day+lastDay, both days inclusive, and returns that step.
        /// </summary>
        private ts_DataTravelStep Stay(ts_DataLocation apartment, int firstDay, int lastDay)
        {
            var travel = new ts_DataTravel { Person = m_guest, OwnerGroup = m_group, Description = "Guest" };
            travel.TravelSteps.Add(new ts_DataTravelStep { StepType = m_night, Apartment = apartment, StartDate = m_day.AddDays(firstDay), EndDate = m_day.AddDays(lastDay), DailyCosts = 60 });
            travel.Save();
            return travel.TravelSteps[0];
        }

        /// <summary>
        /// Reloads the step by id, so asserts see what was written to the database rather than the
        /// object in memory; null once the step is deleted.
        /// </summary>
        private static ts_DataTravelStep Stored(ts_DataTravelStep step) => ts_DataObject.Load<ts_DataTravelStep>(null, "travelstepid = @p0", step.TravelStepId).SingleOrDefault();

        private AccommodationManagementView ShowView()
        {
            // The view is docked into a real form and shown, and DoEvents lets it finish loading
            // before the test reads the controller.
            var view = new AccommodationManagementView(m_controller, null, null, Dependency.Resolve<ISettingsService>(), m_travelService,
                Dependency.Resolve<IColorService>(), m_messages, Dependency.Resolve<IDocumentOutputService>()) { Dock = DockStyle.Fill };
            var form = new Form { Size = new System.Drawing.Size(900, 500) };
            m_forms.Add(form);
            form.Controls.Add(view);
            form.Show();
            Application.DoEvents();
            return view;
        }

        /// <summary>
        /// Depth-first search: a direct child of type T wins, otherwise each child subtree is
        /// searched in order; null if none is found.
        /// </summary>
        private static T Find<T>(Control parent) where T : Control => parent.Controls.OfType<T>().FirstOrDefault() ?? parent.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(c => c != null);

        private static ToolStripItem Item(AccommodationManagementView view, string name)
        {
            // Flattens the items recursively, including all drop-down sub-items, so menu entries
            // nested under buttons can be found by name.
            IEnumerable<ToolStripItem> All(ToolStripItemCollection items) => items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem d ? All(d.DropDownItems) : new ToolStripItem[0]));
            // Single throws if the name is missing or used twice, which fails the test early.
            return All(Find<ToolStrip>(view).Items).Single(i => i.Name == name);
        }

        /// <summary>
        /// Runs the action on the dialog of type T once it shows (the caller then waits in its modal loop).
        /// </summary>
        private static void WhenShown<T>(Action<T> action) where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while the test sits
            // in the modal loop of the dialog it opened. WhenShown must therefore be called before
            // the action that opens the dialog.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                // Only a visible dialog counts, so the action does not run on a form that exists
                // but has not been shown yet.
                if (dialog != null)
                {
                    // The timer stops before the action runs, so clicking OK cannot be triggered
                    // twice.
                    timer.Stop();
                    action(dialog);
                }
            };
            timer.Start();
        }

        private static void ClickButton(Control parent, Func<Button, bool> which)
        {
            var all = new List<Control>();
            // Collects the parent and all its descendants, so buttons inside panels are found too;
            // First throws if no button matches.
            void Collect(Control c) { all.Add(c); foreach (Control child in c.Controls) Collect(child); }
            Collect(parent);
            all.OfType<Button>().First(which).PerformClick();
        }

        /// <summary>
        /// Looks up the controller's calendar appointment for a step by step id; Single fails if it
        /// is missing or shown twice.
        /// </summary>
        private IAppointment Appointment(ts_DataTravelStep step) => m_controller.Appointments.Cast<AccommodationCalendarViewAppointment>().Single(a => a.TravelStep.TravelStepId == step.TravelStepId);

        [Fact]
        public void View_ShowsTheSeasonsStaysByApartment_FiltersAndGoesToToday()
        {
            var inA = Stay(m_a, 1, 3);
            var inB = Stay(m_b, 2, 4);

            var view = ShowView();

            // Apartments appear as resources with their location id; the house appears under the
            // negated location group id.
            Assert.Contains(m_controller.AppointmentResources, r => r.Id == m_a.LocationId && r.Caption == m_a.Name);
            Assert.Contains(m_controller.AppointmentResources, r => r.Id == -m_a.LocationGroupId);
            Assert.Equal(m_a.LocationId, Appointment(inA).ResourceId);
            Assert.Equal(m_b.LocationId, Appointment(inB).ResourceId);

            var tree = (ctrlStageTreeView)((DropDownTreeToolStripItem)Item(view, "ddtLocations")).Tree;
            // Filter nodes are named "L" plus the location id; after the refresh only the stay in
            // apartment A may remain.
            tree.ActiveNodeNames = new List<string> { "L" + m_a.LocationId };
            Item(view, "tsbtnRefresh").PerformClick();
            Assert.Single(m_controller.Appointments);
            Assert.Equal(inA.TravelStepId, ((AccommodationCalendarViewAppointment)m_controller.Appointments[0]).TravelStep.TravelStepId);

            Item(view, "tsmiGoToToday").PerformClick();
            Assert.Equal(DateTime.Today, m_controller.ActiveDay);
            // The Go-to menu holds one item per month of the current season, found by their
            // DateTime tags.
            Assert.Equal(ts_DataSeason_C.GetCurrentOrBestFittingSeason().Period.Month.Count(),
                ((ToolStripDropDownButton)Item(view, "tsddbtnGoTo")).DropDownItems.Cast<ToolStripItem>().Count(i => i.Tag is DateTime));
        }

        [Fact]
        public void MoveAndResize_AreSavedUnlessTheStayWouldShareADayWithAnother()
        {
            // The first stay covers days 1 to 3, the second days 6 to 8.
            Stay(m_a, 1, 3);
            var second = Stay(m_a, 6, 8);
            ShowView();

            // Moving the second stay to 3..6 (end exclusive) means days 3 to 5, which share day 3
            // with the first stay. The queued No refuses the question, so neither the database nor
            // the object in memory may change.
            m_messages.Answers.Enqueue(MessageServiceResult.No);
            Assert.False(m_controller.ChangeAppointment(Appointment(second), m_day.AddDays(3), m_day.AddDays(6), m_a.LocationId));
            Assert.Equal(m_day.AddDays(6), Stored(second).StartDate);
            Assert.Equal(m_day.AddDays(6), second.StartDate);

            var questions = m_messages.Messages.Count;
            // 4..10 means days 4 to 9 and no longer touches the first stay. It is saved with
            // EndDate 9 because the calendar end is exclusive, and no question naming the
            // apartment is asked.
            Assert.True(m_controller.ChangeAppointment(Appointment(second), m_day.AddDays(4), m_day.AddDays(10), m_a.LocationId));
            Assert.Equal(m_day.AddDays(4), Stored(second).StartDate);
            Assert.Equal(m_day.AddDays(9), Stored(second).EndDate);
            Assert.DoesNotContain(m_messages.Messages.Skip(questions), q => q.Contains(m_a.Name));

            // Same days but with apartment B as the new resource: the move is stored as the step's
            // apartment.
            Assert.True(m_controller.ChangeAppointment(Appointment(second), m_day.AddDays(4), m_day.AddDays(10), m_b.LocationId));
            Assert.Equal(m_b.LocationId, Stored(second).ApartmentId);
        }

        [Fact]
        public void Delete_RemovesTheSelectedStay()
        {
            var stay = Stay(m_a, 1, 3);
            var view = ShowView();
            // Deletion acts on the selection, so the stay must be selected in the calendar control
            // first.
            Find<CalendarViewControl>(view).SelectAppointment(Appointment(stay));

            Assert.True(m_controller.DeleteSelectedAppointments());

            Assert.Null(Stored(stay));
            Assert.DoesNotContain(m_controller.Appointments, a => a.Id == stay.TravelStepId);
        }

        [Fact]
        public void Details_SaveWhatTheUserChanges()
        {
            var stay = Stay(m_a, 1, 3);
            ShowView();
            // Registered before OpenAppointment, whose modal details dialog this fills in and
            // confirms.
            WhenShown<TravelStepDetailsDialog>(dialog =>
            {
                // The first text box found in the dialog is taken to be the notes field, as the
                // assert on Notes shows.
                Find<TextBox>(dialog).Text = "Late arrival";
                ClickButton(dialog, b => b.Text == "OK");
            });

            Assert.True(m_controller.OpenAppointment(Appointment(stay)));

            Assert.Equal("Late arrival", Stored(stay).Notes);
        }

        [Fact]
        public void RentAccommodation_BooksTheSelectedDaysForTheGuest()
        {
            var view = ShowView();
            // Selects days 20 to 22 of apartment A; the calendar end of 23 is exclusive, so the
            // saved step ends on day 22.
            Find<CalendarViewControl>(view).SelectInterval(m_day.AddDays(20), m_day.AddDays(23), m_controller.AppointmentResources.Single(r => r.Id == m_a.LocationId));
            WhenShown<AddAccommodationRentDialog>(dialog =>
            {
                // The rent dialog's properties are set directly instead of through its controls,
                // then confirmed with btnOk.
                dialog.Person = m_guest;
                dialog.TravelStepType = m_night;
                dialog.Description = "Rented";
                ClickButton(dialog, b => b.Name == "btnOk");
            });

            Assert.True(m_controller.AddRentAccommodation());

            var step = ts_DataObject.Load<ts_DataTravelStep>(null, "apartmentid = @p0", m_a.LocationId).Single();
            Assert.Equal(m_day.AddDays(20), step.StartDate);
            Assert.Equal(m_day.AddDays(22), step.EndDate);
            Assert.Equal("Rented", step.Notes);
            Assert.Equal(m_guest.PersonId, step.Travel.PersonId);
            // The new travel belongs to the guest and the owner group chosen in the constructor.
            Assert.Equal(m_group.OwnerGroupId, step.Travel.OwnerGroupId);
        }

        [Fact]
        public void ViewSettings_AreSavedPerUserAndRestored()
        {
            var view = ShowView();
            // Changes two settings, the page size and the location filter, so both can be checked
            // after a reopen.
            Find<CalendarViewControl>(view).ResourcesPerPage = 7;
            ((ctrlStageTreeView)((DropDownTreeToolStripItem)Item(view, "ddtLocations")).Tree).ActiveNodeNames = new List<string> { "L" + m_b.LocationId };
            // Closing the view is what writes the settings for the current user; the second view
            // must read them back.
            Assert.True(view.CloseView(false));

            var settings = ts_DataSetting_C.GetUserSetting<AccommodationManagementViewSettings>("AccommodationManagementView", "ViewSettings");
            Assert.Equal(7, settings.ResourcesPerPage);
            var again = ShowView();
            Assert.Equal(7, Find<CalendarViewControl>(again).ResourcesPerPage);
            Assert.Equal(new[] { "L" + m_b.LocationId }, ((ctrlStageTreeView)((DropDownTreeToolStripItem)Item(again, "ddtLocations")).Tree).ActiveNodeNames);
        }

        [Fact]
        public void CalendarExport_WritesTheStaysUnderTheirApartmentsIntoASpreadsheet()
        {
            Stay(m_a, 1, 3);
            var view = ShowView();
            // The export first asks for a filter in a modal dialog, which is confirmed unchanged.
            WhenShown<AccommodationFilterDialog>(dialog => ClickButton(dialog, b => b.Name == "btnOk"));

            Item(view, "tsmiAccommodationCalendarViewExport").PerformClick();

            using (var workbook = new XLWorkbook(Directory.GetFiles(m_output, "*.xlsx").Single()))
            {
                var sheet = workbook.Worksheet(1);
                // Row 3 of the sheet holds the apartment short names as column headers.
                var apartment = sheet.Row(3).CellsUsed().Single(c => c.GetString() == m_a.ShortName);
                var stay = sheet.Column(apartment.Address.ColumnNumber).CellsUsed().Single(c => c.GetString().StartsWith(m_guest.KeyName));
                Assert.True(stay.IsMerged());
                // The stay covers days 1 to 3, so its cell in the apartment's column is merged
                // across three day rows.
                Assert.Equal(3, stay.MergedRange().RowCount());
            }
        }

        [Fact]
        public void CalendarExport_GivesAnApartmentOneColumnPerStayOnTheSameDay()
        {
            // A holds stays on days 1-3, 3-5 and 4-6, and at most two overlap on any day: day 3
            // has the first and second, days 4-5 the second and third. So A needs two columns,
            // while B needs one.
            var first = Stay(m_a, 1, 3);
            var second = Stay(m_a, 3, 5);
            var third = Stay(m_a, 4, 6);
            Stay(m_b, 1, 2);
            ShowView();
            var period = new Zeitraum(m_day, m_day.AddDays(9));

            var doc = AccommodationCalendarViewExport.CreateDoc(period, new List<ts_DataLocation> { m_a, m_b }, m_controller.Appointments,
                m_controller.GetProductionText, m_controller.GetBackColor);

            var table = (TableElement)doc.Elements.Single();
            // Three leading columns, two for A and one for B.
            Assert.Equal(3 + 2 + 1, table.Cols.Count);
            // Three header rows and one row for each of the ten days in m_day..m_day+9; day d is
            // row 3+d.
            Assert.Equal(3 + 10, table.Rows.Count);
            // A's header cell in row 2 spans its two columns.
            Assert.Equal(2, table.Rows[2].Cells[3].ColSpan);
            // First stay: row 4 is day 1, first column of A, spanning days 1 to 3.
            Assert.Equal(3, table.Rows[4].Cells[3].RowSpan);
            // Second stay: it starts on day 3 while the first still occupies column 3, so it goes
            // to column 4.
            Assert.Equal(3, table.Rows[6].Cells[4].RowSpan);
            // Third stay: on day 4 the first has ended, so it reuses column 3 and spans days 4 to
            // 6.
            Assert.Equal(3, table.Rows[7].Cells[3].RowSpan);
        }

        [Fact]
        public void CleaningExport_SumsQuantitiesAndAddsTheTaxPerCostAndInTotal()
        {
            // The two cleaning tests use different years, so the costs each one saves are only
            // valid in its own period.
            var start = new DateTime(2031, 3, 1);
            // 19% sales tax, valid around today, for the tax formula checked below.
            new ts_DataTaxes { SalesTaxType = ts_DataTaxes.TaxType.SalesTax, SalesTaxValue = 19, ValidFrom = DateTime.Today.AddYears(-1), ValidTo = DateTime.Today.AddYears(1) }.Save();
            var type = new ts_DataCleaningType { Name = "Final", GroupingMark = "F" };
            type.Save();
            var cost = new ts_DataCleaningCost { Name = "Final cleaning", Code = "FC", NetPrice = 50, CleaningTypeId = type.CleaningTypeId, ValidFrom = start, ValidTo = start.AddDays(30) };
            cost.Save();
            var cleanings = new List<IAppointment>
            {
                new ts_DataCleaning { LocationId = m_a.LocationId, CleaningCostId = cost.CleaningCostId, CleaningDate = start, Quantity = 1 },
                new ts_DataCleaning { LocationId = m_a.LocationId, CleaningCostId = cost.CleaningCostId, CleaningDate = start.AddDays(2), Quantity = 2 }
            };

            var file = Dependency.Resolve<IDocumentOutputService>().SaveDocument(
                CleaningCalendarViewExport.CreateDoc(new Zeitraum(start, start.AddDays(4)), new List<ts_DataLocation> { m_a, m_b }, cleanings));

            using (var workbook = new XLWorkbook(file))
            {
                var sheet = workbook.Worksheet(1);
                var row = sheet.RowsUsed().Single(r => r.Cell(2).GetString() == "Final cleaning");
                // The cost code appears in column 5 of the apartment's row.
                Assert.Equal("FC", sheet.RowsUsed().Single(r => r.Cell(2).GetString() == m_a.Name).Cell(5).GetString());
                // Quantities 1 and 2 add up to 3; at a net price of 50 that gives 150 in column J.
                Assert.Equal(3d, row.Cell(9).GetDouble());
                Assert.Equal(150d, row.Cell(10).GetDouble());
                // Tax and gross stay spreadsheet formulas on the same row: K = J*19% and L = J+K.
                Assert.Equal("J" + row.RowNumber() + "*19%", row.Cell(11).FormulaA1);
                Assert.Equal("J" + row.RowNumber() + "+K" + row.RowNumber(), row.Cell(12).FormulaA1);
                var total = sheet.RowsUsed().Single(r => r.Cell(9).GetString() == "Total");
                // With a single cost row, the Total cell is a formula pointing to that row's J.
                Assert.Equal("J" + row.RowNumber(), total.Cell(10).FormulaA1);
                Assert.Equal(150d, total.Cell(10).GetDouble());
            }
        }

        [Fact]
        public void CleaningExport_PutsTheTotalBelowTheSubtotalsOfFourGroups()
        {
            var start = new DateTime(2032, 3, 1);
            foreach (var mark in new[] { "W", "X", "Y", "Z" })
            {
                var type = new ts_DataCleaningType { Name = mark, GroupingMark = mark };
                type.Save();
                new ts_DataCleaningCost { Name = "Cleaning " + mark, Code = mark, NetPrice = 10, CleaningTypeId = type.CleaningTypeId, ValidFrom = start, ValidTo = start.AddDays(30) }.Save();
            }

            // No cleanings are passed in, yet one group per grouping mark with a valid cost is
            // still written.
            var table = (TableElement)CleaningCalendarViewExport.CreateDoc(new Zeitraum(start, start.AddDays(4)), new List<ts_DataLocation> { m_a }, new List<IAppointment>()).Elements.Single();

            // One subtotal row for each of the four grouping marks, and the Total as the last row,
            // in cell 8.
            Assert.Equal(4, table.Rows.Count(r => r.Cells[1].Text == "Sum"));
            Assert.Equal("Total", table.Rows[table.Rows.Count - 1].Cells[5 + 3].Text);
        }

        [Fact]
        public void Print_MergesTheStaysOfThePeriodIntoTheWordTemplate()
        {
            Stay(m_a, 1, 3);
            var template = Path.Combine(Path.GetTempPath(), "accommodation-template-" + Guid.NewGuid().ToString("N") + ".docx");
            using (var doc = WordprocessingDocument.Create(template, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                // A paragraph holding a simple MERGEFIELD for the given name.
                W.Paragraph Field(string name) => new W.Paragraph(new W.SimpleField { Instruction = " MERGEFIELD " + name + " " });
                // TableStart and TableEnd around the row make it a repeating region named
                // Accommodations with Apartment and Person fields.
                var row = new W.TableRow(new W.TableCell(Field("TableStart:Accommodations"), Field("Apartment")), new W.TableCell(Field("Person"), Field("TableEnd:Accommodations")));
                doc.AddMainDocumentPart().Document = new W.Document(new W.Body(Field("Period"), new W.Table(row)));
            }
            // Saved under the accommodation report type, which printing uses to pick this
            // template.
            new ts_DataTemplate { Name = "Accommodations", ReportType = ts_DataTemplate.ReportTypes.DefaultPrinter_DispoUnterkunft, FileName = template }.Save();
            var view = ShowView();
            // Days 0 to 9 of apartment A are selected, which covers the stay on days 1 to 3.
            Find<CalendarViewControl>(view).SelectInterval(m_day, m_day.AddDays(10), m_controller.AppointmentResources.Single(r => r.Id == m_a.LocationId));
            WhenShown<AccommodationManagementPrintForm>(form => ClickButton(form, b => b.Name == "btnOk"));

            Item(view, "tsmiPrint").PerformClick();

            using (var doc = WordprocessingDocument.Open(Directory.GetFiles(m_output, "*.docx").Single(), false))
            {
                var text = doc.MainDocumentPart.Document.Body.InnerText;
                Assert.Contains(m_a.Name, text);
                Assert.Contains(m_guest.Fullname, text);
                // B has no stays and is not selected, so its name must not be printed.
                Assert.DoesNotContain(m_b.Name, text);
            }
        }

        [Fact]
        public void TemplateInsideAStay_InterruptsItWhenTheUserAgrees()
        {
            // A stay from day 0 to day 19; the template is inserted over days 9 to 11.
            var stay = Stay(m_a, 0, 19);
            var journey = new ts_DataTravelStepType { Name = "Journey", IsJourney = true };
            journey.Save();
            var template = new ts_DataTravelStepsTemplate { Name = "Guest performance" };
            template.Save();
            new ts_DataTravelStepsTemplateStep { TravelStepsTemplateId = template.TravelStepsTemplateId, StepTypeId = journey.StepTypeId, Sort = 10, Destination = "Vienna" }.Save();

            Assert.True(m_travelService.InsertTemplateStepsWithCheck(stay.Travel, template, new DatePeriod(m_day.AddDays(9), m_day.AddDays(11))));

            var steps = ts_DataObject.Load<ts_DataTravelStep>(null, "travelid = @p0", stay.TravelId).OrderBy(s => s.StartDate).ToList();
            // The stay is split around the inserted journey: days 0-8, the journey on 9-11, and
            // the rest on 12-19.
            Assert.Equal(new[] { m_day, m_day.AddDays(9), m_day.AddDays(12) }, steps.Select(s => s.StartDate));
            Assert.Equal(new DateTime?[] { m_day.AddDays(8), m_day.AddDays(11), m_day.AddDays(19) }, steps.Select(s => s.EndDate));
            Assert.Equal("Vienna", steps[1].Destination);
            // The part after the journey stays in the same apartment.
            Assert.Equal(m_a.LocationId, steps[2].ApartmentId);
            // The stop-over menu of a step hands that step to the chosen template.
            ts_DataTravelStep clicked = null;
            // With one template the menu has one entry; clicking it calls back with the step the
            // menu was made for.
            m_travelService.CreateStopOverTemplateStepsMenuItem(new[] { template }, steps[1], (t, s) => clicked = s).DropDownItems[0].PerformClick();
            Assert.Same(steps[1], clicked);
        }
    }
}
