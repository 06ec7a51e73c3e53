using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.Forms;
namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    /// <summary>
    /// Darstellung für Mitarbeiter.
    /// </summary>
    public partial class frmMABesetzung : ViewBase, Core.Commands.IConfigurable<Core.Commands.IViewConfiguration>
    {
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMABesetzung));
            this.fg = new Jalbeno.Framework.Forms.FlexGridEx(this.components);
            this.ctmsCast = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.kwMonthPicker1 = new Jalbeno.Framework.Forms.KWMonthPicker();
            this.ctmFixedCol = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiOpenContract = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpenPerson = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiNewContract = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCreateAndPrintContract = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ctmsWorkArea = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiNewContractForWorkArea = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtnProductionOrWeek = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnGotoLastWeek = new System.Windows.Forms.ToolStripButton();
            this.btnGotoNextWeek = new System.Windows.Forms.ToolStripButton();
            this.tscboSeasons = new Jalbeno.Framework.Forms.Controls.LookUpEditToolStripItem();
            this.tscboProductions = new Jalbeno.Framework.Forms.Controls.LookUpEditToolStripItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsActionsDivision = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnOpenActivityCast = new System.Windows.Forms.ToolStripButton();
            this.tssDetails = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnOpenCastDetails = new System.Windows.Forms.ToolStripButton();
            this.tssCastDetails = new System.Windows.Forms.ToolStripSeparator();
            this.cmdFunctions = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnCastByCollective = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnRefresh = new System.Windows.Forms.ToolStripButton();
            this.cmdView = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiShowCastNotes = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowRoleNotes = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowCastStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDisplayReplacements = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDisplayBonuses = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDisplayStyle = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowAllCasts = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtnFilter = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiActivityCategory = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCategoryPerformance = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCategoryPerfAndEndrehersals = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCategoryAlle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiEditCustomActivityTypeEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCustomActivityTypeFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsbtnWorkAreaFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnableProductionContractFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnableProductionRoleFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowActivitiesWithoutKollectiv = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowCanceledActivities = new System.Windows.Forms.ToolStripMenuItem();
            this.dtpStart = new Jalbeno.Core.Forms.ExtendetPeriodPicker.DateEditToolStripItem();
            this.tsActions = new System.Windows.Forms.ToolStrip();
            this.dtpEnd = new Jalbeno.Core.Forms.ExtendetPeriodPicker.DateEditToolStripItem();
            this.tsbtnGotoToday = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmiGoToDate = new System.Windows.Forms.ToolStripMenuItem();
            this.cmdPrint = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmiPrintCastOverviewReport = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPrintDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiPrintStatistic = new System.Windows.Forms.ToolStripMenuItem();
            this.ctmCols = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiShowSumColsDialog = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowWebSumColDialog = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.fg)).BeginInit();
            this.ctmFixedCol.SuspendLayout();
            this.ctmsWorkArea.SuspendLayout();
            this.tsActions.SuspendLayout();
            this.ctmCols.SuspendLayout();
            this.SuspendLayout();
            // 
            // fg
            // 
            this.fg.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg.AllowResizing = C1.Win.C1FlexGrid.AllowResizingEnum.None;
            this.fg.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            resources.ApplyResources(this.fg, "fg");
            this.fg.ContextMenuStrip = this.ctmsCast;
            this.fg.DrawMode = C1.Win.C1FlexGrid.DrawModeEnum.OwnerDraw;
            this.fg.Name = "fg";
            this.fg.Rows.Count = 0;
            this.fg.Rows.DefaultSize = 17;
            this.fg.Rows.Fixed = 0;
            this.fg.ScrollOptions = C1.Win.C1FlexGrid.ScrollFlags.DelayedScroll;
            this.fg.ShowSortPosition = C1.Win.C1FlexGrid.ShowSortPositionEnum.None;
            this.fg.StyleInfo = resources.GetString("fg.StyleInfo");
            this.fg.MouseEnterCell += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_MouseEnterCell);
            this.fg.AfterRowColChange += new C1.Win.C1FlexGrid.RangeEventHandler(this.fg_AfterRowColChange);
            this.fg.AfterCollapse += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_AfterCollapse);
            this.fg.OwnerDrawCell += new C1.Win.C1FlexGrid.OwnerDrawCellEventHandler(this.fg_OwnerDrawCell);
            this.fg.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fg_KeyDown);
            this.fg.MouseDoubleClick += new MouseEventHandler(this.fg_MouseDoubleClick);
            this.fg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.fg_MouseDown);
            // 
            // ctmsCast
            // 
            this.ctmsCast.Name = "ctmsCast";
            resources.ApplyResources(this.ctmsCast, "ctmsCast");
            // 
            // kwMonthPicker1
            // 
            this.kwMonthPicker1.BackColor = Color.Transparent;
            resources.ApplyResources(this.kwMonthPicker1, "kwMonthPicker1");
            this.kwMonthPicker1.Name = "kwMonthPicker1";
            this.kwMonthPicker1.TimeUnit = Jalbeno.Framework.Forms.KWMonthPicker.eTimeUnit.Week;
            this.kwMonthPicker1.ValueChanged += new EventHandler(this.kwMonthPicker1_ValueChanged);
            // 
            // ctmFixedCol
            // 
            this.ctmFixedCol.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOpenContract,
            this.tsmiOpenPerson,
            this.tsmiNewContract,
            this.tsmiCreateAndPrintContract});
            this.ctmFixedCol.Name = "ctmsCast";
            resources.ApplyResources(this.ctmFixedCol, "ctmFixedCol");
            // 
            // tsmiOpenContract
            // 
            this.tsmiOpenContract.Name = "tsmiOpenContract";
            resources.ApplyResources(this.tsmiOpenContract, "tsmiOpenContract");
            this.tsmiOpenContract.Click += new System.EventHandler(this.tsmiOpenContract_Click);
            // 
            // tsmiOpenPerson
            // 
            this.tsmiOpenPerson.Name = "tsmiOpenPerson";
            resources.ApplyResources(this.tsmiOpenPerson, "tsmiOpenPerson");
            this.tsmiOpenPerson.Click += new System.EventHandler(this.tsmiOpenPerson_Click);
            // 
            // tsmiNewContract
            // 
            this.tsmiNewContract.Name = "tsmiNewContract";
            resources.ApplyResources(this.tsmiNewContract, "tsmiNewContract");
            this.tsmiNewContract.Click += new System.EventHandler(this.tsmiNewContract_Click);
            // 
            // tsmiCreateAndPrintContract
            // 
            this.tsmiCreateAndPrintContract.Name = "tsmiCreateAndPrintContract";
            resources.ApplyResources(this.tsmiCreateAndPrintContract, "tsmiCreateAndPrintContract");
            this.tsmiCreateAndPrintContract.Click += new System.EventHandler(this.tsmiCreateAndPrintContract_Click);
            // 
            // ctmsWorkArea
            // 
            this.ctmsWorkArea.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNewContractForWorkArea});
            this.ctmsWorkArea.Name = "ctmsWorkArea";
            resources.ApplyResources(this.ctmsWorkArea, "ctmsWorkArea");
            this.ctmsWorkArea.Click += new System.EventHandler(this.tsmiNewContract_Click);
            // 
            // tsmiNewContractForWorkArea
            // 
            this.tsmiNewContractForWorkArea.Name = "tsmiNewContractForWorkArea";
            resources.ApplyResources(this.tsmiNewContractForWorkArea, "tsmiNewContractForWorkArea");
            // 
            // tsbtnProductionOrWeek
            // 
            this.tsbtnProductionOrWeek.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tsbtnProductionOrWeek, "tsbtnProductionOrWeek");
            this.tsbtnProductionOrWeek.Name = "tsbtnProductionOrWeek";
            // 
            // btnGotoLastWeek
            // 
            this.btnGotoLastWeek.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.btnGotoLastWeek, "btnGotoLastWeek");
            this.btnGotoLastWeek.Name = "btnGotoLastWeek";
            this.btnGotoLastWeek.Click += new System.EventHandler(this.btnGotoLastWeek_Click);
            // 
            // btnGotoNextWeek
            // 
            this.btnGotoNextWeek.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.btnGotoNextWeek, "btnGotoNextWeek");
            this.btnGotoNextWeek.Name = "btnGotoNextWeek";
            this.btnGotoNextWeek.Click += new System.EventHandler(this.btnGotoNextWeek_Click);
            // 
            // tscboSeasons
            // 
            this.tscboSeasons.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.tscboSeasons.Name = "tscboSeasons";
            resources.ApplyResources(this.tscboSeasons, "tscboSeasons");
            // 
            // tscboProductions
            // 
            this.tscboProductions.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.tscboProductions.Name = "tscboProductions";
            resources.ApplyResources(this.tscboProductions, "tscboProductions");
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsActionsDivision
            // 
            resources.ApplyResources(this.tsActionsDivision, "tsActionsDivision");
            this.tsActionsDivision.Name = "tsActionsDivision";
            this.tsActionsDivision.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsActionsDivision_DropDownItemClicked);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsbtnOpenActivityCast
            // 
            this.tsbtnOpenActivityCast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tsbtnOpenActivityCast, "tsbtnOpenActivityCast");
            this.tsbtnOpenActivityCast.Name = "tsbtnOpenActivityCast";
            this.tsbtnOpenActivityCast.Click += new System.EventHandler(this.tsmiDetails_Click);
            // 
            // tssDetails
            // 
            this.tssDetails.Name = "tssDetails";
            resources.ApplyResources(this.tssDetails, "tssDetails");
            // 
            // tsbtnOpenCastDetails
            // 
            this.tsbtnOpenCastDetails.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.tsbtnOpenCastDetails, "tsbtnOpenCastDetails");
            this.tsbtnOpenCastDetails.Name = "tsbtnOpenCastDetails";
            this.tsbtnOpenCastDetails.Click += new System.EventHandler(this.tsbtnOpenCastDetails_Click);
            // 
            // tssCastDetails
            // 
            this.tssCastDetails.Name = "tssCastDetails";
            resources.ApplyResources(this.tssCastDetails, "tssCastDetails");
            // 
            // cmdFunctions
            // 
            this.cmdFunctions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cmdFunctions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCastByCollective});
            resources.ApplyResources(this.cmdFunctions, "cmdFunctions");
            this.cmdFunctions.Name = "cmdFunctions";
            // 
            // btnCastByCollective
            // 
            this.btnCastByCollective.Name = "btnCastByCollective";
            resources.ApplyResources(this.btnCastByCollective, "btnCastByCollective");
            this.btnCastByCollective.Click += new System.EventHandler(this.btnCastByCollective_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbtnRefresh
            // 
            this.tsbtnRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbtnRefresh, "tsbtnRefresh");
            this.tsbtnRefresh.Name = "tsbtnRefresh";
            this.tsbtnRefresh.Click += new System.EventHandler(this.tsbtnRefresh_Click);
            // 
            // cmdView
            // 
            this.cmdView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.cmdView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiShowCastNotes,
            this.tsmiShowRoleNotes,
            this.tsmiShowCastStatus,
            this.tsmiDisplayReplacements,
            this.tsmiDisplayBonuses,
            this.tsmiDisplayStyle,
            this.tsmiShowAllCasts});
            resources.ApplyResources(this.cmdView, "cmdView");
            this.cmdView.Name = "cmdView";
            // 
            // tsmiShowCastNotes
            // 
            this.tsmiShowCastNotes.CheckOnClick = true;
            this.tsmiShowCastNotes.Name = "tsmiShowCastNotes";
            resources.ApplyResources(this.tsmiShowCastNotes, "tsmiShowCastNotes");
            this.tsmiShowCastNotes.Click += new System.EventHandler(this.tsmiShowCastNotes_Click);
            // 
            // tsmiShowRoleNotes
            // 
            this.tsmiShowRoleNotes.CheckOnClick = true;
            this.tsmiShowRoleNotes.Name = "tsmiShowRoleNotes";
            resources.ApplyResources(this.tsmiShowRoleNotes, "tsmiShowRoleNotes");
            this.tsmiShowRoleNotes.Click += new System.EventHandler(this.tsmiShowRoleNotes_Click);
            // 
            // tsmiShowCastStatus
            // 
            this.tsmiShowCastStatus.CheckOnClick = true;
            this.tsmiShowCastStatus.Name = "tsmiShowCastStatus";
            resources.ApplyResources(this.tsmiShowCastStatus, "tsmiShowCastStatus");
            this.tsmiShowCastStatus.Click += new System.EventHandler(this.tsmiShowCastStatus_Click);
            // 
            // tsmiDisplayReplacements
            // 
            this.tsmiDisplayReplacements.CheckOnClick = true;
            this.tsmiDisplayReplacements.Name = "tsmiDisplayReplacements";
            resources.ApplyResources(this.tsmiDisplayReplacements, "tsmiDisplayReplacements");
            this.tsmiDisplayReplacements.Click += new System.EventHandler(this.tsmiDisplayReplacements_Click);
            // 
            // tsmiDisplayBonuses
            // 
            this.tsmiDisplayBonuses.CheckOnClick = true;
            this.tsmiDisplayBonuses.Name = "tsmiDisplayBonuses";
            resources.ApplyResources(this.tsmiDisplayBonuses, "tsmiDisplayBonuses");
            this.tsmiDisplayBonuses.Click += new System.EventHandler(this.tsmiDisplayBonuses_Click);
            // 
            // tsmiDisplayStyle
            // 
            this.tsmiDisplayStyle.Name = "tsmiDisplayStyle";
            resources.ApplyResources(this.tsmiDisplayStyle, "tsmiDisplayStyle");
            // 
            // tsmiShowAllCasts
            // 
            this.tsmiShowAllCasts.CheckOnClick = true;
            this.tsmiShowAllCasts.Name = "tsmiShowAllCasts";
            resources.ApplyResources(this.tsmiShowAllCasts, "tsmiShowAllCasts");
            this.tsmiShowAllCasts.Click += new System.EventHandler(this.tsmiShowAllCasts_Click);
            // 
            // tsbtnFilter
            // 
            this.tsbtnFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiActivityCategory,
            this.tsbtnWorkAreaFilter,
            this.tsmiEnableProductionContractFilter,
            this.tsmiEnableProductionRoleFilter,
            this.tsmiShowActivitiesWithoutKollectiv,
            this.tsmiShowCanceledActivities});
            resources.ApplyResources(this.tsbtnFilter, "tsbtnFilter");
            this.tsbtnFilter.Name = "tsbtnFilter";
            // 
            // tsmiActivityCategory
            // 
            this.tsmiActivityCategory.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCategoryPerformance,
            this.tsmiCategoryPerfAndEndrehersals,
            this.tsmiCategoryAlle,
            this.toolStripSeparator6,
            this.tsmiEditCustomActivityTypeEditor,
            this.tsmiCustomActivityTypeFilter});
            this.tsmiActivityCategory.Name = "tsmiActivityCategory";
            resources.ApplyResources(this.tsmiActivityCategory, "tsmiActivityCategory");
            // 
            // tsmiCategoryPerformance
            // 
            this.tsmiCategoryPerformance.Checked = true;
            this.tsmiCategoryPerformance.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiCategoryPerformance.Name = "tsmiCategoryPerformance";
            resources.ApplyResources(this.tsmiCategoryPerformance, "tsmiCategoryPerformance");
            this.tsmiCategoryPerformance.Click += new System.EventHandler(this.tsmiCategoryPerformance_Click);
            // 
            // tsmiCategoryPerfAndEndrehersals
            // 
            this.tsmiCategoryPerfAndEndrehersals.Name = "tsmiCategoryPerfAndEndrehersals";
            resources.ApplyResources(this.tsmiCategoryPerfAndEndrehersals, "tsmiCategoryPerfAndEndrehersals");
            this.tsmiCategoryPerfAndEndrehersals.Click += new System.EventHandler(this.tsmiCategoryPerfAndEndrehersals_Click);
            // 
            // tsmiCategoryAlle
            // 
            this.tsmiCategoryAlle.Name = "tsmiCategoryAlle";
            resources.ApplyResources(this.tsmiCategoryAlle, "tsmiCategoryAlle");
            this.tsmiCategoryAlle.Click += new System.EventHandler(this.tsmiCategoryAlle_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // tsmiEditCustomActivityTypeEditor
            // 
            this.tsmiEditCustomActivityTypeEditor.Name = "tsmiEditCustomActivityTypeEditor";
            resources.ApplyResources(this.tsmiEditCustomActivityTypeEditor, "tsmiEditCustomActivityTypeEditor");
            this.tsmiEditCustomActivityTypeEditor.Click += new System.EventHandler(this.tsmiEditCustomActivityTypeEditor_Click);
            // 
            // tsmiCustomActivityTypeFilter
            // 
            this.tsmiCustomActivityTypeFilter.Name = "tsmiCustomActivityTypeFilter";
            resources.ApplyResources(this.tsmiCustomActivityTypeFilter, "tsmiCustomActivityTypeFilter");
            this.tsmiCustomActivityTypeFilter.Click += new System.EventHandler(this.tsmiCustomActivityTypeFilter_Click);
            // 
            // tsbtnWorkAreaFilter
            // 
            this.tsbtnWorkAreaFilter.Name = "tsbtnWorkAreaFilter";
            resources.ApplyResources(this.tsbtnWorkAreaFilter, "tsbtnWorkAreaFilter");
            this.tsbtnWorkAreaFilter.Click += new System.EventHandler(this.instrumenteToolStripMenuItem_Click);
            // 
            // tsmiEnableProductionContractFilter
            // 
            this.tsmiEnableProductionContractFilter.CheckOnClick = true;
            this.tsmiEnableProductionContractFilter.Name = "tsmiEnableProductionContractFilter";
            resources.ApplyResources(this.tsmiEnableProductionContractFilter, "tsmiEnableProductionContractFilter");
            this.tsmiEnableProductionContractFilter.Click += new System.EventHandler(this.tsmiEnableProductionContractFilter_Click);
            // 
            // tsmiEnableProductionRoleFilter
            // 
            this.tsmiEnableProductionRoleFilter.CheckOnClick = true;
            this.tsmiEnableProductionRoleFilter.Name = "tsmiEnableProductionRoleFilter";
            resources.ApplyResources(this.tsmiEnableProductionRoleFilter, "tsmiEnableProductionRoleFilter");
            this.tsmiEnableProductionRoleFilter.Click += new System.EventHandler(this.tsmiEnableProductionRoleFilter_Click);
            // 
            // tsmiShowActivitiesWithoutKollectiv
            // 
            this.tsmiShowActivitiesWithoutKollectiv.CheckOnClick = true;
            this.tsmiShowActivitiesWithoutKollectiv.Name = "tsmiShowActivitiesWithoutKollectiv";
            resources.ApplyResources(this.tsmiShowActivitiesWithoutKollectiv, "tsmiShowActivitiesWithoutKollectiv");
            this.tsmiShowActivitiesWithoutKollectiv.Click += new System.EventHandler(this.tsmiShowActivitiesWithoutKollectiv_Click);
            // 
            // tsmiShowCanceledActivities
            // 
            this.tsmiShowCanceledActivities.Checked = true;
            this.tsmiShowCanceledActivities.CheckOnClick = true;
            this.tsmiShowCanceledActivities.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiShowCanceledActivities.Name = "tsmiShowCanceledActivities";
            resources.ApplyResources(this.tsmiShowCanceledActivities, "tsmiShowCanceledActivities");
            this.tsmiShowCanceledActivities.Click += new System.EventHandler(this.tsmiShowCanceledActivities_Click);
            // 
            // dtpStart
            // 
            this.dtpStart.Name = "dtpStart";
            resources.ApplyResources(this.dtpStart, "dtpStart");
            // 
            // tsActions
            // 
            this.tsActions.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnProductionOrWeek,
            this.btnGotoLastWeek,
            this.btnGotoNextWeek,
            this.tscboSeasons,
            this.tscboProductions,
            this.dtpStart,
            this.dtpEnd,
            this.tsbtnGotoToday,
            this.toolStripSeparator3,
            this.tsActionsDivision,
            this.toolStripSeparator2,
            this.tsbtnOpenActivityCast,
            this.tssDetails,
            this.tsbtnOpenCastDetails,
            this.tssCastDetails,
            this.cmdFunctions,
            this.toolStripSeparator1,
            this.cmdPrint,
            this.tsbtnRefresh,
            this.cmdView,
            this.tsbtnFilter});
            resources.ApplyResources(this.tsActions, "tsActions");
            this.tsActions.Name = "tsActions";
            // 
            // dtpEnd
            // 
            this.dtpEnd.Name = "dtpEnd";
            resources.ApplyResources(this.dtpEnd, "dtpEnd");
            // 
            // tsbtnGotoToday
            // 
            this.tsbtnGotoToday.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiGoToDate});
            resources.ApplyResources(this.tsbtnGotoToday, "tsbtnGotoToday");
            this.tsbtnGotoToday.Name = "tsbtnGotoToday";
            this.tsbtnGotoToday.Click += new System.EventHandler(this.tsbtnGotoToday_Click);
            // 
            // tsmiGoToDate
            // 
            this.tsmiGoToDate.Name = "tsmiGoToDate";
            resources.ApplyResources(this.tsmiGoToDate, "tsmiGoToDate");
            this.tsmiGoToDate.Click += new System.EventHandler(this.tsmiGoToDate_Click);
            // 
            // cmdPrint
            // 
            this.cmdPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmdPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPrintCastOverviewReport,
            this.tsmiPrintDefault,
            this.toolStripSeparator4,
            this.tsmiPrintStatistic});
            resources.ApplyResources(this.cmdPrint, "cmdPrint");
            this.cmdPrint.Name = "cmdPrint";
            // 
            // tsmiPrintCastOverviewReport
            // 
            this.tsmiPrintCastOverviewReport.Name = "tsmiPrintCastOverviewReport";
            resources.ApplyResources(this.tsmiPrintCastOverviewReport, "tsmiPrintCastOverviewReport");
            this.tsmiPrintCastOverviewReport.Click += new System.EventHandler(this.tsmiPrintCastOverviewReport_Click);
            // 
            // tsmiPrintDefault
            // 
            this.tsmiPrintDefault.Name = "tsmiPrintDefault";
            resources.ApplyResources(this.tsmiPrintDefault, "tsmiPrintDefault");
            this.tsmiPrintDefault.Click += new System.EventHandler(this.tsmiPrintDefault_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsmiPrintStatistic
            // 
            this.tsmiPrintStatistic.Name = "tsmiPrintStatistic";
            resources.ApplyResources(this.tsmiPrintStatistic, "tsmiPrintStatistic");
            this.tsmiPrintStatistic.Click += new System.EventHandler(this.tsmiPrintStatistic_Click);
            // 
            // ctmCols
            // 
            this.ctmCols.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiShowSumColsDialog,
            this.tsmiShowWebSumColDialog});
            this.ctmCols.Name = "ctmCols";
            resources.ApplyResources(this.ctmCols, "ctmCols");
            // 
            // tsmiShowSumColsDialog
            // 
            this.tsmiShowSumColsDialog.Name = "tsmiShowSumColsDialog";
            resources.ApplyResources(this.tsmiShowSumColsDialog, "tsmiShowSumColsDialog");
            this.tsmiShowSumColsDialog.Click += new System.EventHandler(this.tsmiShowSumColsDialog_Click);
            // 
            // tsmiShowWebSumColDialog
            // 
            this.tsmiShowWebSumColDialog.Name = "tsmiShowWebSumColDialog";
            resources.ApplyResources(this.tsmiShowWebSumColDialog, "tsmiShowWebSumColDialog");
            this.tsmiShowWebSumColDialog.Click += new System.EventHandler(this.tsmiShowWebSumColsDialog_Click);
            // 
            // frmMABesetzung
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fg);
            this.Controls.Add(this.tsActions);
            this.Controls.Add(this.kwMonthPicker1);
            this.Name = "frmMABesetzung";
            this.Load += new System.EventHandler(this.frmMABesetzung_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fg)).EndInit();
            this.ctmFixedCol.ResumeLayout(false);
            this.ctmsWorkArea.ResumeLayout(false);
            this.tsActions.ResumeLayout(false);
            this.tsActions.PerformLayout();
            this.ctmCols.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region Definitions
        private static Core.Settings.SettingsInfo CollapsedNodesSettingsInfo = new Core.Settings.SettingsInfo()
        {
            Section = "Disposition",
            Key = "CollapsedNodes"
        };
        private static Core.Settings.SettingsInfo PrintSettingsInfo = new Core.Settings.SettingsInfo()
        {
            Section = "Disposition",
            Key = "PrintSettings"
        };
        private static readonly Core.Settings.SettingsInfo m_displaySettings = new Core.Settings.SettingsInfo
        {
            Key = "CollectivDispositionSettings",
            Section = "Disposition"
        };
        private class CastDetailMenuItemData
        {
            public int Row { get; set; }
            public int Col { get; set; }
            public DataClasses.Dispo.ts_DataCast Cast { get; set; }
        }
        #endregion
    }
}
