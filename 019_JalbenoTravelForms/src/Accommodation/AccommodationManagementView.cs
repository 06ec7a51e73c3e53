/*
 * Shows overnight-stay travel steps of accommodation locations in a timeline month calendar for
 * one season and a set of apartments chosen in a location tree. Every reload goes through
 * LoadData. It reads the current season and tree selection, builds calendar resources (apartments
 * followed by their location groups), appointments and holidays for the season period, and hands
 * them to the calendar controller. The "go to" drop-down holds one item per month of the selected
 * season. Choosing a month, today or a typed date goes through ShowDate, which switches season
 * when needed before moving the active day. Per-user layout and tree selection are restored on
 * load before the first season is set, and saved on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Jalbeno.Core;
using Jalbeno.Core.Controls.Filter;
using Jalbeno.Core.Documents;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.CalendarView;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Travel.Forms.Accommodation
{
    public partial class AccommodationManagementView : ViewBase
    {
        private readonly IAccommodationManagementCalendarViewController m_calendarViewController;
        private readonly IContractViewService m_contractViewService;
        private readonly IContactViewService m_contactViewService;
        private readonly ISettingsService m_settingsService;
        private readonly ITravelService m_travelService;
        private readonly IColorService m_colorService;
        private readonly IMessageService m_messageService;
        private readonly IDocumentOutputService m_documentOutputService;

        /// <summary>
        /// m_appointments and m_apartments keep the results of the last LoadData; export and print
        /// reuse them instead of querying again.
        /// </summary>
        ctrlStageTreeView m_locationTreeView;
        IList<IAppointment> m_appointments;
        IList<ts_DataLocation> m_apartments;

        public AccommodationManagementView(AccommodationManagementCalendarViewController calendarViewController, IContractViewService contractViewService, IContactViewService contactViewService, ISettingsService settingsService, ITravelService travelService, IColorService colorService, IMessageService messageService, IDocumentOutputService documentOutputService)
        {
            InitializeComponent();

            m_calendarViewController = calendarViewController;
            m_contractViewService = contractViewService;
            m_contactViewService = contactViewService;
            m_settingsService = settingsService;
            m_travelService = travelService;
            m_colorService = colorService;
            m_messageService = messageService;
            m_documentOutputService = documentOutputService;

            calendarViewControl.Controller = calendarViewController;
            calendarViewControl.ActiveViewType = CalendarViewType.TimelineMonthView;

            tsmiRentaccommodation.Image = ImageResources.Add;
            tsmiOpenContact.Image = ImageResources.Contact_16x16;

            // The images above are still assigned in the designer, but everything below needs
            // cached data and is skipped there.
            if (DesignUtilities.InDesignMode) return;

            InitializeSeasonsDropDown();
            InitializeApartmentsDropDown();

            // The resource text for this item is a format string, filled with today's date once at
            // construction.
            tsmiGoToToday.Text = string.Format(tsmiGoToToday.Text, DateTime.Today);

            tsddbtnGoTo.Image = ImageResources.Today_16x16;
            tsbtnRefresh.Image = ImageResources.Refresh;
            tsddbtnPrint.Image = ImageResources.GenericPrint;

            tsmiDelete.Image = ImageResources.Delete;
            tsmiOpenDetails.Image = ImageResources.Edit;
        }

        private void InitializeApartmentsDropDown()
        {
            // Lists active accommodation locations by short name and name, with no column header.
            // A change to the value triggers a reload.
            luetsiApartment.LookUpEditControl.MakeNullableWithoutButton();
            luetsiApartment.LookUpEditControl.Properties.DropDownRows = 20;
            luetsiApartment.LookUpEditControl.Properties.Columns.Add(new LookUpColumnInfo("ShortName") { Width = 250 });
            luetsiApartment.LookUpEditControl.Properties.Columns.Add(new LookUpColumnInfo("Name") { Width = 450 });
            luetsiApartment.LookUpEditControl.Properties.ShowHeader = false;
            luetsiApartment.LookUpEditControl.Properties.DisplayMember = ts_DataLocation.PropertyNames.ShortName;
            luetsiApartment.LookUpEditControl.EditValueChanged += ApartmentDropDownOnEditValueChanged;
            luetsiApartment.LookUpEditControl.Properties.NullText = Properties.Resources.AccommodationManagementView_ApartmentsNullText;
            luetsiApartment.LookUpEditControl.MakeNullableFilter();
            luetsiApartment.LookUpEditControl.Properties.DataSource = ts_evt.BasicCache.GetData_C<ts_DataLocation_C>().Where(l=> l.IsAccommodation && !l.IsInactive).ToList();

            // The tree shows only active accommodation locations, grouped by stage group, with an
            // "all" entry. It is the source of SelectedApartments.
            m_locationTreeView = new ctrlStageTreeView(false)
            {
                WithInactiv = false,
                LocationTypes = ts_DataLocation.LocationType.Accommodation,
                AllCaption = Properties.Resources.AccommodationManagementView_InitializeApartmentsDropDown_AllAccommodations,
                TreeByStageGroup = true,
                NoCheckedItemsAsEmptyList = false
            };

            ddtLocations.Tree = m_locationTreeView;

            m_locationTreeView.FillStages();
            // Refreshes the drop-down's displayed text to match the tree's current checked state.
            ddtLocations.DropDownTreeNewControl.ShowText();

            ddtLocations.DropDownClosed += DdtLocationsOnDropDownClosed;
        }

        private void DdtLocationsOnDropDownClosed(object sender, EventArgs e)
        {
            // The text is refreshed before reloading so the caption matches the selection that
            // LoadData will read.
            ddtLocations.DropDownTreeNewControl.ShowText();

            LoadData();
        }

        private void ApartmentDropDownOnEditValueChanged(object sender, EventArgs eventArgs)
        {
            LoadData();
        }

        private void InitializeSeasonsDropDown()
        {
            // Fills the lookup with the cached seasons, showing DisplayName in the list and Name
            // in the edit box. Setting a value here or through Season runs
            // SeasonDropDownOnEditValueChanged.
            luetsiSeason.LookUpEditControl.SetData(ts_DataSeason.PropertyNames.DisplayName, ts_evt.BasicCache.GetData_C<ts_DataSeason_C>(ts_BasicData.Season));
            luetsiSeason.LookUpEditControl.Properties.NullValuePrompt = Properties.Resources.AccommodationManagementView_SeasonNullValuePrompt;
            luetsiSeason.LookUpEditControl.EditValueChanged += SeasonDropDownOnEditValueChanged;
            luetsiSeason.LookUpEditControl.Properties.DisplayMember = ts_DataSeason.PropertyNames.Name;
        }

        private void SeasonDropDownOnEditValueChanged(object sender, EventArgs eventArgs)
        {
            var season = (ts_DataSeason)luetsiSeason.LookUpEditControl.EditValue;

            // The month items are rebuilt before the reload so the "go to" menu always matches the
            // season being shown.
            UpdateGoToItems(season);
            LoadData();
        }

        private void UpdateGoToItems(ts_DataSeason season)
        {
            // Walks backwards so RemoveAt does not shift items that are still to be checked. Only
            // month items carry a DateTime Tag, so the fixed entries stay.
            for (int i = tsddbtnGoTo.DropDownItems.Count - 1; i >= 0; i--)
            {
                if (tsddbtnGoTo.DropDownItems[i].Tag is DateTime)
                {
                    tsddbtnGoTo.DropDownItems.RemoveAt(i);
                }
            }

            // New items are inserted one after another directly after tssMonthStart, so they
            // appear between the two separators in month order.
            var index = tsddbtnGoTo.DropDownItems.IndexOf(tssMonthStart);

            var period = season.Period;

            var end = period.End.GetYearMonth();

            // Example: a season running from the 15th of one month to the 14th four months later
            // gives five items. The first carries the 15th, because its month's first day falls
            // before the season start; the rest carry the 1st of their month.
            for (var month = period.Start.GetYearMonth(); month <= end; month = month.AddMonths(1))
            {
                var firstDay = month.FirstDay;
                if (firstDay.Month == period.Start.Month && firstDay < period.Start)
                {
                    firstDay = period.Start;
                }

                // The label is the month name followed by a two-digit year. The Tag holds the date
                // that MonthItem_Clicked passes to ShowDate.
                var menyItem = new ToolStripMenuItem(month.GetMonthName() + firstDay.ToString(" yy")) { Tag = firstDay };
                menyItem.Click += MonthItem_Clicked;
                tsddbtnGoTo.DropDownItems.Insert(++index, menyItem);
            }
        }

        private void MonthItem_Clicked(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                var firstDay = ((DateTime)((ToolStripItem)sender).Tag);

                ShowDate(firstDay);
            }
        }

        /// <summary>
        /// If the date lies outside the current season, the season containing it is selected first.
        /// That raises the season change and reloads the calendar before the active day is set. A
        /// date that belongs to no season is ignored.
        /// </summary>
        private void ShowDate(DateTime firstDay)
        {
            var season = Season;

            if(season == null || !season.Period.ContainsDate(firstDay))
            {
                var newSeason = ts_DataSeason_C.GetSeasonFromDate(firstDay);

                if (newSeason == null) return;

                Season = newSeason;
            }

            m_calendarViewController.ActiveDay = firstDay;
        }

        private ts_DataSeason Season
        {
            get { return (ts_DataSeason)luetsiSeason.LookUpEditControl.EditValue; }
            set { luetsiSeason.LookUpEditControl.EditValue = value; }
        }

        /// <summary>
        /// When the tree reports no Stages list, every stage the tree holds is used.
        /// </summary>
        private HashSet<ts_DataLocation> SelectedApartments => m_locationTreeView.Stages?.ToHashSet() ?? m_locationTreeView.AllStages.ToHashSet();

        /// <summary>
        /// The controller's Period is set before the resources, appointments and holidays, which
        /// are all derived from the same season period, are passed in.
        /// </summary>
        private void LoadData()
        {
            var season = Season;
            var apartments = SelectedApartments;

            m_calendarViewController.Period = season.Period;

            var resources = GetResources(apartments);
            m_appointments = GetAppointments(season.Period, apartments);
            var holidays = GetHolidays(season.Period);

            m_calendarViewController.LoadData(season, m_appointments, holidays, resources);
        }

        /// <summary>
        /// A null set means no apartment filter: every active accommodation location is returned.
        /// </summary>
        private IEnumerable<ts_DataLocation> GetStages([CanBeNull]HashSet<ts_DataLocation> apartments)
        {
            return ts_evt.BasicCache.GetData_C<ts_DataLocation_C>().Where(s => s.IsAccommodation && !s.IsInactive &&
                                                             (apartments == null || apartments.Contains(s)));
        }

        /// <summary>
        /// The result lists one resource per apartment, followed by one resource per distinct
        /// location group of those apartments. The groups are sorted by Sort and then ShortName,
        /// and all share a grey colour. Apartments without a group add no group row.
        /// </summary>
        private IList<IAppointmentResource> GetResources(HashSet<ts_DataLocation> apartmentsFilter)
        {
            m_apartments = GetStages(apartmentsFilter).ToList();

            var groups = m_apartments.Where(s => s.LocationGroup != null).Select(s => s.LocationGroup).Distinct()
                .OrderBy(n => n.Sort).ThenBy(n => n.ShortName);

            var groupColor = Color.FromArgb(135, 135, 135);

            return m_apartments.Select(s => new AccommodationCalendarViewResource(s))
                .Concat(groups.Select(g => new AccommodationCalendarViewResource(g, groupColor)))
                .ToList<IAppointmentResource>();
        }

        /// <summary>
        /// Holidays are cached keyed by date, and only those whose key falls inside the period are
        /// kept.
        /// </summary>
        private IList<ts_DataHoliday> GetHolidays(Zeitraum period)
        {
            return ts_evt.BasicCache.Holidays.Where(a => period.ContainsDate(a.Key)).Select(h => h.Value).ToList();
        }

        private IList<IAppointment> GetAppointments(Zeitraum period, HashSet<ts_DataLocation> apartments)
        {
            // The filter limits the query to the period and apartment set and preloads contracts
            // and persons. Only steps whose type is an overnight stay become appointments.
            var tsp = new ts_DataTravelStep_C(ts_evt.aktConnection, new TravelStepFilter
            {
                Period = period,
                Apartments = apartments,
                PreloadContractsAndPersons = true
            });

            return tsp.Where(t => t.StepType.IsOvernightStay).Select(t => new AccommodationCalendarViewAppointment(t)).ToList<IAppointment>();
        }

        private void tsbtnRefresh_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        private void tstxtGoToDate_KeyDown(object sender, KeyEventArgs e)
        {
            // Return or Tab with parseable text closes the drop-down, and
            // tsddbtnGoTo_DropDownClosed then performs the jump. Text that does not parse keeps
            // the drop-down open.
            if (e.KeyCode.EqualsAny(Keys.Return, Keys.Tab) && DateTime.TryParse(tstxtGoToDate.Text, out _))
            {
                tsddbtnGoTo.HideDropDown();
            }
        }

        private void tsmiGoToToday_Click(object sender, EventArgs e)
        {
            ShowDate(DateTime.Today);
        }

        private void tsddbtnGoTo_DropDownClosed(object sender, EventArgs e)
        {
            // The text box is cleared whether or not it parses, so the next opening starts empty.
            // Text that does not parse is dropped without a message.
            if (string.IsNullOrEmpty(tstxtGoToDate.Text)) return;

            if(DateTime.TryParse(tstxtGoToDate.Text, out var dt))
            {
                tstxtGoToDate.Text = string.Empty;
                ShowDate(dt);
            }
            else
            {
                tstxtGoToDate.Text = string.Empty;
            }
        }

        /// <summary>
        /// The section and key under which the per-user view layout and tree selection are stored.
        /// </summary>
        private static readonly SettingsInfo ViewSettingsInfo =
          new SettingsInfo { Section = nameof(AccommodationManagementView), Key = "ViewSettings" };

        private void LoadSettings()
        {
            // Null comes back when nothing has been saved yet, and the designer defaults are then
            // kept.
            var viewSettings = m_settingsService.GetUserSetting(ViewSettingsInfo, (AccommodationManagementViewSettings)null);

            if (viewSettings == null) return;

            var splitterPosition = viewSettings.ResourcesSplitterPosition;

            calendarViewControl.ResourcesSplitterPosition = splitterPosition;
            calendarViewControl.ResourcesPerPage = viewSettings.ResourcesPerPage;
            // Restoring the checked tree nodes here, before OnViewLoaded sets the season, means
            // the first LoadData already uses the saved selection.
            m_locationTreeView.ActiveNodeNames = viewSettings.AccommodationsNodeNames;

            ddtLocations.DropDownTreeNewControl.ShowText();
        }

        private void SaveSettings()
        {
            var viewSettings = new AccommodationManagementViewSettings
            {
                ResourcesSplitterPosition = calendarViewControl.ResourcesSplitterPosition,
                ResourcesPerPage = calendarViewControl.ResourcesPerPage,
                AccommodationsNodeNames = m_locationTreeView.ActiveNodeNames
            };

            m_settingsService.SetUserSetting(ViewSettingsInfo, viewSettings);
        }

        [CanBeNull]
        private AccommodationCalendarViewAppointment GetSelectedAccommodation()
        {
            // Returns the first selected appointment of the accommodation type, or null when none
            // is selected. Every context-menu action works on this single item.
            return m_calendarViewController.SelectedAppointments.OfType<AccommodationCalendarViewAppointment>().FirstOrDefault();
        }

        private void tsmiOpenDetails_Click(object sender, EventArgs e)
        {
            var accommodation = GetSelectedAccommodation();

            if (accommodation == null) return;

            m_travelService.ShowTravelStepDetailView(accommodation.TravelStep);
        }

        private void tsmiOpenTravel_Click(object sender, EventArgs e)
        {
            var accommodation = GetSelectedAccommodation();

            if (accommodation == null) return;

            // The calendar is reloaded after the controller call returns, so changes made to the
            // travel show up.
            m_calendarViewController.ShowTravelDetails(accommodation);
            LoadData();
        }

        private void tsmiOpenContract_Click(object sender, EventArgs e)
        {
            var accommodation = GetSelectedAccommodation();

            // The null-conditional check covers both cases: no selection, and a travel without a
            // contract.
            if (accommodation?.TravelStep.Travel.Contract == null) return;

            m_contractViewService.ShowContract(accommodation.TravelStep.Travel.Contract);
        }

        private void tsmiOpenContact_Click(object sender, EventArgs e)
        {
            var accommodation = GetSelectedAccommodation();
            // This item is shown only when cmsAppointments_Opening found a selected appointment.
            m_contactViewService.OpenContactDetailsView(accommodation.TravelStep.Travel.Person);
        }

        private void cmsAppointments_Opening(object sender, CancelEventArgs e)
        {
            // The menu is suppressed when no resource is selected, or when the selected resource
            // has no Stage.
            if (m_calendarViewController.CalendarView.SelectedResource == null)
            {
                e.Cancel = true;
                return;
            }

            if (((AccommodationCalendarViewResource)m_calendarViewController.CalendarView.SelectedResource).Stage == null)
            {
                e.Cancel = true;
                return;
            }

            var appointment = GetSelectedAccommodation();

            // Without a selected appointment, only the rent item stays visible. The contract item
            // is shown but disabled when the travel has no contract.
            var visible = appointment != null;
            tsmiOpenDetails.Visible = visible;
            tsmiOpenContact.Visible = visible;
            tsmiOpenContract.Enabled = appointment != null && appointment.TravelStep.Travel.Contract != null;
            tsmiOpenContract.Visible = visible;
            tsmiOpenTravel.Visible = visible;
            tsmiDelete.Visible = visible;
        }

        protected override void OnViewLoaded()
        {
            // Settings must be loaded first: assigning Season raises the season change, which
            // builds the month items and performs the first LoadData.
            LoadSettings();

            Season = ts_DataSeason_C.GetCurrentOrBestFittingSeason();
        }

        public override bool CloseView(bool force)
        {
            // Settings are saved before the base close runs, whatever the value of force.
            SaveSettings();

            return base.CloseView(force);
        }

        protected override void ProcessShortCutDown(ShortCutEventArgs e)
        {
            // F5 reloads under a wait cursor and marks the key as handled. Other keys are left
            // unhandled.
            if (e.KeyCode == Keys.F5)
            {
                using (new WaitCursor())
                {
                    LoadData();

                    e.Handled = true;
                }
            }
        }

        private void tsmiAccommodationCalendarViewExport_Click(object sender, EventArgs e)
        {
            // The dialog opens with the calendar's current period preset. Only appointments from
            // the last load that overlap the chosen period are exported, together with all
            // apartments from that load.
            using (var dia = new AccommodationFilterDialog { Period = m_calendarViewController.Period })
            {
                if (dia.ShowDialog() != DialogResult.OK)
                    return;

                var appointments = m_appointments.Where(a => a.Period.OverlapsWith(dia.Period)).ToList();

                var doc = AccommodationCalendarViewExport.CreateDoc(dia.Period, m_apartments, appointments,
                    m_calendarViewController.GetProductionText, m_calendarViewController.GetBackColor);
                m_documentOutputService.SaveDocument(doc);
            }
        }

        private void tsmiRentaccommodation_Click(object sender, EventArgs e)
        {
            // The calendar is reloaded only when the controller reports that a rent accommodation
            // was added.
            if(m_calendarViewController.AddRentAccommodation())
                LoadData();
        }

        private void tsmiDeleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var accommodation = GetSelectedAccommodation();

            if (accommodation == null) return;

            // The calendar is reloaded only when DeleteTravelStep returns true.
            if (m_travelService.DeleteTravelStep(accommodation.TravelStep))
                LoadData();
        }

        private void tsmiPrint_Click(object sender, EventArgs e)
        {
            // The print period comes from the interval selected in the calendar, and the
            // apartments are those of the last LoadData.
            var period = calendarViewControl.SelectedInterval.GetDatePeriod();

            using (var frm = new AccommodationManagementPrintForm(m_messageService, m_documentOutputService))
            {
                frm.Apartments = m_apartments;
                frm.Period = period;

                frm.ShowDialog(this);
            }
        }
    }
}
