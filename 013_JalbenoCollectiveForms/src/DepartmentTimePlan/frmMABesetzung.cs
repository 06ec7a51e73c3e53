/*
 * Drives a department staffing grid that shows activities as columns over a chosen time span. The
 * constructor stores the injected services, fills the period-selection drop-down with one item per
 * ProductionOrWeeks value, maps each mode to the toolbar items that belong to it, and creates the
 * grid styles. Load restores the saved week, loads layout and departments, shows the toolbar items
 * for the saved selector mode and then calls RefreshData. The Period property combines the week
 * picker and the period manager into one span; a PeriodChanged event from the manager also
 * triggers RefreshData. Per-department user settings pick the activity category filter by clicking
 * the matching menu item in code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Core;
using Jalbeno.Core.Forms.ExtendetPeriodPicker;
using Jalbeno.Core.Forms.Interfaces;
using Jalbeno.Core.History;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Regions;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Logging;
using Jalbeno.Framework.Tools;
using Jalbeno.Dispo.Activities;
using Jalbeno.Dispo.Forms.Activities;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Controls;
using Jalbeno.Framework.Forms.FlexgridExtensions;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Perso;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Dispo.Productions;
using ToolStripItem = System.Windows.Forms.ToolStripItem;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan {
    public partial class frmMABesetzung : ViewBase, IConfigurable<IViewConfiguration> {
        /// <summary>
        /// Wraps the start and end date editors; its Period is used by the Period property in
        /// Production and Month modes, and its PeriodChanged event reloads the grid.
        /// </summary>
        private readonly ExtendedPeriodPickerTools m_periodManager;
        /// <summary>
        /// Filled once in the constructor with the toolbar items shown for each selector mode;
        /// tscboSeasons is listed under both Production and Month.
        /// </summary>
        private readonly Dictionary<ProductionOrWeeks, ToolStripItem[]> m_selectorControls;

        private DepartmentTimePlanManager m_manager;

        private readonly IMessageService m_messageService;
        private readonly ITaskDialogService m_taskDialogService;
        private readonly IActivityService m_activityService;
        private readonly IContractViewService m_contractViewService;
        private IEnsembleCastViewSettings m_viewSetting;
        private readonly IColorService m_colorService;
        private readonly IPersStatusViewService m_persStatusViewService;
        private readonly ICastViewService m_castViewService;
        private readonly IActivityDepartmentInformationService m_activityDepartmentInformation;

        private DienstplanManager m_dienstplanManager;
        private ActivityContextMenu m_activityContextMenu;

        /// <summary>
        /// Header style for activity columns, built on the grid's Fixed style with upward text and
        /// the image at the top right.
        /// </summary>
        private readonly CellStyle m_activityStyle;
        /// <summary>
        /// Names of grid styles; the constructor registers the Performance style under
        /// StylePerformance.
        /// </summary>
        private const string StylePerformance = "Performance";
        private const string StyleSum = "Sum";
        private const string StyleSumCanceled = "SumCanceled";
        private const string StyleSumOver = "SumOver";
        private const string StyleSumOK = "SumOK";
        private const string StyleSumUnder = "SumUnder";
        private const string StyleNoContract = "NoContract";
        private const string StyleHoliday = "Holiday";
        private const string StyleSunday = "Sunday";
        private const string StyleDate = "Date";

        private const int DateRow = 1;
        private ToolStripMenuItemEx m_tsmiDetails;
        private ToolStripMenuItemEx m_openBonus;
        private readonly IActivityViewService m_activityViewService;
        private readonly ISettingsService m_settingsService;

        private CollectivDispositionSettings m_collectivDispositionSettings;
        private readonly IViewService m_viewService;
        private int m_colorCounter = 0;

        #region DataLoadingCache
        /// <summary>
        /// Per-department settings; stays null until LoadSettings finds a department, and both Load
        /// and ApplyActivityTypeSettings handle the null case.
        /// </summary>
        private CollectiveDispoViewSettings m_settings;
        /// <summary>
        /// Set to false at the start of Load and back to true just before Load's final RefreshData
        /// call.
        /// </summary>
        private bool m_loaded;
        private bool m_preventDataLoading;
        private HashSet<string> m_collapsedNodes = new HashSet<string>();
        #endregion

        private ToolStripMenuItemEx m_notShownActivitiesItem;
        private ToolStripMenuItemEx m_tsmiOpenActivityBonus;
        private readonly IProductionDepartmentInformationService m_productionDepartmentInformationService;
        private readonly IHistoryService m_historyService;
        private readonly Dictionary<string, CellStyle> m_cachedStyles = new Dictionary<string, CellStyle>();
        private readonly CellStyle m_productionNoteStyle;
        private bool m_suspendAfterCollapseEvent;
        /// <summary>
        /// Week is the default mode, and the Period property also uses the week picker whenever the
        /// mode is not Production or Month.
        /// </summary>
        private ProductionOrWeeks m_productionOrWeeksValue = ProductionOrWeeks.Week;
        private Image m_image = ImageResources.ScheduleWith3Person;
        private readonly IDictionary<ts_DataWorkArea, Row> m_workAreaRowDic = new Dictionary<ts_DataWorkArea, Row>();

        private IContainer components;
        private KWMonthPicker kwMonthPicker1;
        private FlexGridEx fg;
        private ContextMenuStrip ctmsCast;
        private ContextMenuStrip ctmFixedCol;
        private ToolStripMenuItem tsmiOpenContract;
        private ToolStripMenuItem tsmiOpenPerson;
        private ToolStripMenuItem tsmiNewContract;
        private ToolTip toolTip1;
        private ContextMenuStrip ctmsWorkArea;
        private ToolStripMenuItem tsmiNewContractForWorkArea;
        private ToolStripDropDownButton tsbtnProductionOrWeek;
        private ToolStripButton btnGotoLastWeek;
        private ToolStripButton btnGotoNextWeek;
        private LookUpEditToolStripItem tscboSeasons;
        private LookUpEditToolStripItem tscboProductions;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripDropDownButton tsActionsDivision;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbtnOpenActivityCast;
        private ToolStripSeparator tssDetails;
        private ToolStripButton tsbtnOpenCastDetails;
        private ToolStripSeparator tssCastDetails;
        private ToolStripDropDownButton cmdFunctions;
        private ToolStripMenuItem btnCastByCollective;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbtnRefresh;
        private ToolStripDropDownButton cmdView;
        private ToolStripMenuItem tsmiShowCastNotes;
        private ToolStripMenuItem tsmiShowRoleNotes;
        private ToolStripMenuItem tsmiDisplayStyle;
        private ToolStripMenuItem tsmiDisplayBonuses;
        private ToolStripMenuItem tsmiShowCastStatus;
        private ToolStripDropDownButton tsbtnFilter;
        private ToolStripMenuItem tsbtnWorkAreaFilter;
        private ToolStripMenuItem tsmiEnableProductionContractFilter;
        private ToolStripMenuItem tsmiEnableProductionRoleFilter;
        private DateEditToolStripItem dtpStart;
        private ToolStrip tsActions;
        private DateEditToolStripItem dtpEnd;
        private ToolStripMenuItem tsmiDisplayReplacements;
        private ToolStripMenuItem tsmiShowAllCasts;
        private ToolStripDropDownButton cmdPrint;
        private ToolStripMenuItem tsmiPrintStatistic;
        private ToolStripMenuItem tsmiPrintCastOverviewReport;
        private ToolStripMenuItem tsmiPrintDefault;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem tsmiShowActivitiesWithoutKollectiv;
        private ToolStripMenuItem tsmiCreateAndPrintContract;
        private ContextMenuStrip ctmCols;
        private ToolStripMenuItem tsmiShowSumColsDialog;
        private ToolStripSplitButton tsbtnGotoToday;
        private ToolStripMenuItem tsmiGoToDate;
        private ToolStripMenuItem tsmiActivityCategory;
        private ToolStripMenuItem tsmiCategoryPerformance;
        private ToolStripMenuItem tsmiCategoryPerfAndEndrehersals;
        private ToolStripMenuItem tsmiCategoryAlle;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem tsmiEditCustomActivityTypeEditor;
        private ToolStripMenuItem tsmiCustomActivityTypeFilter;
        private ToolStripMenuItem tsmiShowCanceledActivities;
        private ToolStripMenuItem tsmiShowWebSumColDialog;


        /// <summary>
        /// Services are assigned only after the design-mode check, so in the designer the form has
        /// its controls but no services, selector map or styles.
        /// </summary>
        public frmMABesetzung(IMessageService messageService, 
            IColorService colorService, IPersStatusViewService persStatusViewService, ICastViewService castViewService, IActivityService activityService, IActivityViewService activityViewService, ISettingsService settingsService, IViewService viewService, IContractViewService contractViewService, IProductionDepartmentInformationService productionDepartmentInformationService, IHistoryService historyService, ITaskDialogService tds, IActivityDepartmentInformationService activityDepartmentInformation) {
            InitializeComponent();
            if ((DesignUtilities.InDesignMode)) {
                return;
            }
            tsmiGoToDate.ShortcutKeys = Keys.Control | Keys.G;
            m_periodManager = new ExtendedPeriodPickerTools(dtpStart.DateEdit, dtpEnd.DateEdit);
            m_productionDepartmentInformationService = productionDepartmentInformationService;
            m_taskDialogService = tds;
            m_historyService = historyService;
            m_activityViewService = activityViewService;
            m_settingsService = settingsService;
            m_viewService = viewService;
            m_contractViewService = contractViewService;
            m_colorService = colorService;
            m_persStatusViewService = persStatusViewService;
            m_messageService = messageService;
            m_castViewService = castViewService;
            m_activityService = activityService;
            m_activityDepartmentInformation = activityDepartmentInformation;
            cmdPrint.Image = ImageResources.GenericPrint;
            tsbtnRefresh.Image = ImageResources.Refresh;
            tsmiOpenPerson.Image = ImageResources.PersonsRegister;
            tsmiOpenContract.Image = ImageResources.Contract;
            tsbtnFilter.Image = ImageResources.Filter;
            tsbtnGotoToday.Image = ImageResources.GotoToday;
            tsbtnWorkAreaFilter.Visible = false;

            // The week picker is hosted in the toolbar at index 2, and this same host object is
            // added to the Week entry of the selector map so it is shown and hidden with the other
            // week items.
            var datePicker = new ToolStripControlHost(kwMonthPicker1);
            tsActions.Items.Insert(2, datePicker);
            m_periodManager.ShowSeasonItems = false;
            m_periodManager.PeriodChanged += PeriodChanged;

            // Adds one drop-down item for each enum value, using the value's text as the label and
            // its key as the Tag, so the shared click handler can tell which mode was picked.
            var selectorList = ts_Tools.EnumToList<ProductionOrWeeks>();
            m_selectorControls = new Dictionary<ProductionOrWeeks, ToolStripItem[]>();
            foreach (var item in selectorList) {
                var mi = new ToolStripMenuItem(item.Value) {
                                                               Tag = item.Key 
                                                           };
                mi.Click += tsbtnPeriodSelectionStyle_Click;
                tsbtnProductionOrWeek.DropDownItems.Add(mi);
            }

            // Production mode uses the production and season lookups; Week mode uses the previous
            // and next buttons and the hosted picker; Month mode uses the season lookup and the
            // two date editors.
            m_selectorControls.Add(ProductionOrWeeks.Production, new ToolStripItem[] {
                                                                                                tscboProductions, 
                                                                                                tscboSeasons
                                                                                            });
            m_selectorControls.Add(ProductionOrWeeks.Week, new ToolStripItem[] {
                                                                                               btnGotoLastWeek, 
                                                                                               btnGotoNextWeek, 
                                                                                               datePicker
                                                                                           });
            m_selectorControls.Add(ProductionOrWeeks.Month, new ToolStripItem[] {
                                                                                               tscboSeasons, 
                                                                                               dtpStart, 
                                                                                               dtpEnd
                                                                                           });


            // Adding the style under a fixed name lets the grid look it up by StylePerformance
            // later; passing Fixed as the base copies the header look.
            m_activityStyle = fg.Styles.Add(StylePerformance, fg.Styles.Fixed);
            m_activityStyle.TextAlign = TextAlignEnum.LeftCenter;
            m_activityStyle.ImageAlign = ImageAlignEnum.RightTop;
            m_activityStyle.TextDirection = TextDirectionEnum.Up;

            // Word wrap lets long production notes span several lines in the fixed area.
            m_productionNoteStyle = fg.Styles.Add("ProductionNote", fg.Styles.Fixed);
            m_productionNoteStyle.WordWrap = true;
            // The role filter item starts hidden, and its current text is saved in its Tag.
            tsmiEnableProductionRoleFilter.Visible = false;
            tsmiEnableProductionRoleFilter.Tag = tsmiEnableProductionRoleFilter.Text;
        }

        /// <summary>
        /// Fills the submenu with activities in the current column's period that the grid does not
        /// show. The column's UserData must be an ActivityOrPeriodCol because of the direct cast.
        /// The first day column whose Day matches one of the period's days supplies the shown
        /// activities, and their IDs are joined into the exclusion string.
        /// </summary>
        private void m_notShownActivitiesItem_MouseEnter(object sender, System.EventArgs e) {
            var period = (ActivityOrPeriodCol)fg.Cols[fg.Col].UserData;
            var filteredActivities = m_manager.DayCols.FirstOrDefault(dc => period.Period.Days.Any(d => d == dc.Day))
                .Cols.Where(n => n.Activity != null).Select(c => c.Activity).ToList();
            
            // When that day column shows no activities, the string stays null and the filter is
            // built with no exclusion IDs.
            string idString = null;
            if (filteredActivities.Count > 0) {
                idString = filteredActivities.JoinIdString(n => n.ActivityId);
            }
            var actC = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(period.Period) {ExcludeActivityIds = idString});
            // Clearing first means each hover rebuilds the list instead of adding to the one from
            // the last hover.
            m_notShownActivitiesItem.DropDownItems.Clear();
            foreach (var activity in actC) {
                var item = new ToolStripMenuItemEx(activity.ToString()) {Tag = activity};
                item.Click += ItemOnClick;
                m_notShownActivitiesItem.DropDownItems.Add(item);
            }
        }

        /// <summary>
        /// Each item's Tag holds the activity set when the submenu was filled, so the click opens
        /// that activity's details dialog.
        /// </summary>
        private void ItemOnClick(object sender, EventArgs eventArgs) {
            var toolStripItem = (ToolStripItem)sender;
            var activity = toolStripItem.Tag as ts_DataActivity;
            m_activityViewService.ShowActivityDetailsDialog (activity, false);
        }
        /// <summary>
        /// Reads the activity from row 0 of the current column; returns null when no column is
        /// current or that header cell holds something else.
        /// </summary>
        [CanBeNull]
        private ts_DataActivity CurrentActivity
        {
            get
            {
                if (fg.Col < 0)
                {
                    return null;
                }
                return fg.GetUserData(0, fg.Col) as ts_DataActivity;
            }
        }

        /// <summary>
        /// Collects the row 0 activity of every column in every selected range, skipping ranges
        /// whose left column is negative. Distinct removes repeats when ranges overlap, e.g. ranges
        /// over columns 2 to 4 and 3 to 5 would list the activities of columns 3 and 4 once each.
        /// </summary>
        private IList<ts_DataActivity> CurrentActivities
        {
            get
            {
                var list = new List<ts_DataActivity>();
                var selections = fg.GetSelections();
                foreach (CellRange selection in selections)
                {
                    if (selection.LeftCol < 0) continue;
                    for (int i = selection.LeftCol; i <= selection.RightCol; i++)
                    {
                        var activity = fg.GetUserData(0, i) as ts_DataActivity;
                        if (activity != null)
                        {
                            list.Add(activity);
                        }
                    }
                }
                return list.Distinct().ToList();
            }
        }

        /// <summary>
        /// Uses the current column's period when it has one: the date comes from its start, and
        /// IsMorning is true for start hours below 15, so a 14:30 start counts as morning and a
        /// 15:00 start does not. Otherwise the start of the view's Period is used.
        /// </summary>
        private NewActivityInformation GetNewActivityInformation() {
            NewActivityInformation activityInfo;
            var period =
                fg.Cols[fg.Col].UserData as ActivityOrPeriodCol;
            if(period != null)
                activityInfo = new NewActivityInformation(period.Period.Start.Date)
                               {
                                   IsMorning = period.Period.Start.Hour < 15
                               };
            else
                activityInfo = new NewActivityInformation(Period.Start);
            return activityInfo;
        }

        /// <summary>
        /// Reloads only when the manager holds a period, so a change that leaves the period empty
        /// does not trigger RefreshData.
        /// </summary>
        private void PeriodChanged(object sender, EventArgs eventArgs) {
            if (m_periodManager.Period.HasValue) {
                RefreshData();
            }
        }

        /// <summary>
        /// In Production and Month modes the period manager's span is used when it has a value. In
        /// every other case the span runs from the week picker's value to six days later, e.g. a
        /// value on day 3 gives days 3 to 9.
        /// </summary>
        private Zeitraum Period {
            get {
                if (m_productionOrWeeksValue == ProductionOrWeeks.Production ||
                    m_productionOrWeeksValue == ProductionOrWeeks.Month) {
                    if (m_periodManager.Period.HasValue) {
                        return m_periodManager.Period.Value;
                    }
                    
                }
                return new Zeitraum(kwMonthPicker1.Value, kwMonthPicker1.Value.AddDays(6d));
            }
        }
        
        /// <summary>
        /// Null when the season lookup's edit value is not a season.
        /// </summary>
        [CanBeNull]
        private ts_DataSeason Season
        {
            get { return tscboSeasons.LookUpEditControl.EditValue as ts_DataSeason; }
        }
        
        /// <summary>
        /// Cast editing is blocked when no department is selected, or when the user's right in the
        /// department's owner group for the AditDispoBeigabe area is below Edit.
        /// </summary>
        private bool IsCastReadonly
        {
            get
            {
                if (Department == null) return true;
                return ts_evt.Security.User.RightInGroup(Department.OwnerGroup,
                    ts_DataPermission.ts_PermissionArea.AditDispoBeigabe) < GroupRight.Edit;
            }
        }

        public override Image IconImage {
            get { return m_image; }
        }

        /// <summary>
        /// The chosen display style is kept in the menu item's Tag; an unset Tag means Normal.
        /// </summary>
        private EnsembleCastDisplayStyle DisplayStyle
        {
            get
            {
                if(tsmiDisplayStyle.Tag == null)
                    return EnsembleCastDisplayStyle.Normal;
                return (EnsembleCastDisplayStyle)tsmiDisplayStyle.Tag;
            }
        }

        /// <summary>
        /// True only when something is selected, every range lies in one and the same column
        /// (smallest left column equals largest right column), and the cast is editable. Ranges on
        /// column 5 alone pass; ranges on columns 5 and 6 give 5 and 6 and fail.
        /// </summary>
        private bool IsCopyCastPossible {
            get {
                var ranges = fg.GetSelections();
                return ranges.Length == 0
                       ? false
                       : ranges.Min(n => n.LeftCol) == ranges.Max(n => n.RightCol)
                         ? !IsCastReadonly
                         : false;
            }
        }

        private ts_DataProduction Production {
            get;
            set;
        }

        /// <summary>
        /// Order matters here: the week and period are restored and layout, departments and
        /// controls set up while m_loaded is false, and only then is m_loaded set and the data
        /// loaded.
        /// </summary>
        private void frmMABesetzung_Load(object sender, EventArgs e) {
            m_loaded = false;
            // The saved week is stored per form name and picker name, with today as the default
            // when nothing is saved.
            kwMonthPicker1.Value = ts_DataSetting_C.GetUserSetting(Name, kwMonthPicker1.Name, DateTime.Now.Date);
            // Gives the period manager the same seven-day span as the week picker, so switching to
            // Production or Month mode starts from the restored week.
            m_periodManager.Period = new Zeitraum(kwMonthPicker1.Value, kwMonthPicker1.Value.AddDays(6));
            LoadLayoutSettings();
            LoadDepartments();
            // The extended selection handler is attached before the form's own MouseDown handler,
            // so it runs first.
            fg.MouseDown += C1FlexGridExtensions.MouseDownSelection;
            fg.MouseDown += fg_MouseDown;
            fg.UseExtendedMultiSelection = true;
            // Falls back to Week mode when no settings were loaded.
            ShowControls(m_settings == null ? ProductionOrWeeks.Week : m_settings.Selector);
            m_loaded = true;
            RefreshData();
        }

        /// <summary>
        /// Loads the settings stored under the department's ID formatted with N0 in the
        /// CollectiveDispoViewSettings section. When none are stored, new settings in Week mode are
        /// used, so m_settings is not null afterwards and ApplyActivityTypeSettings takes its
        /// settings branch.
        /// </summary>
        private void LoadSettings() {
            if (Department == null)
                return;

            m_settings = m_settingsService.GetUserSetting<CollectiveDispoViewSettings>(
                new SettingsInfo {
                    Key = Department.DepartmentId.ToString("N0"),
                    Section = "CollectiveDispoViewSettings"
                }, false)
                ?? new CollectiveDispoViewSettings() { Selector = ProductionOrWeeks.Week };

            ApplyActivityTypeSettings();
        }

        /// <summary>
        /// Without settings the default category depends on the department's module: PER
        /// departments get the performances filter, all others get every category. PerformClick
        /// runs each item's click handler just as a user click would.
        /// </summary>
        private void ApplyActivityTypeSettings() {
            if (m_settings == null)
            {
                if (Department == null)
                    return;
                if(Department.OwnerGroup.Modul == ts_Module.PER)
                    tsmiCategoryPerformance.PerformClick();
                else
                    tsmiCategoryAlle.PerformClick();
            }
            else
            {
                // The stored ShowCanceled flag sets the check state of the canceled-activities
                // item.
                tsmiShowCanceledActivities.Checked = m_settings.ShowCanceled;
                SetActivityCategorySelection();
            }
        }

        /// <summary>
        /// Checks the stored flags in a fixed order: custom types first, then performances with end
        /// rehearsals, then performances alone, and all categories when none is set.
        /// SetTextOfCustomActivityTypeFilter runs in the three non-custom branches: after the click
        /// in the two performance branches and before it in the all branch.
        /// </summary>
        private void SetActivityCategorySelection()
        {
            if (m_settings.ActivityTypesCustom)
                tsmiCustomActivityTypeFilter.PerformClick();
            else if (m_settings.ActivityTypesPerformancesAndEndRehearsals)
            {
                tsmiCategoryPerfAndEndrehersals.PerformClick();
                SetTextOfCustomActivityTypeFilter();
            }
            else if (m_settings.ActivityTypesPerformances)
            {
                tsmiCategoryPerformance.PerformClick();
                SetTextOfCustomActivityTypeFilter();
            }
            else
            {
                SetTextOfCustomActivityTypeFilter();
                tsmiCategoryAlle.PerformClick();
            }
        }
    }
}
