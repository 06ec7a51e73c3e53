/*
 * Shows a read-only cost grid of production activities, priced by a workforce cost-calculation
 * plan picked in a lookup above it. Picking a plan first saves the grid layout of the previously
 * shown plan and then rebuilds the columns. The fixed activity columns come first. Then, for each
 * workforce type, callback columns compute counts, hours and amounts row by row, and expression
 * columns add them up. LoadData separately fetches the activities, narrowed to the stages the
 * selected plan configures, while the lookup buttons create, edit or delete plans; column layouts
 * are stored per user, keyed by plan name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Jalbeno.Budget.Properties;
using Jalbeno.Budget.WorkforceCostCalculation;
using Jalbeno.Core;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.FieldConverter.Settings;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Data;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Extensions;

namespace Jalbeno.Budget.Forms.WorkforceCostCalculation
{
  public class ctrlWorkforceCalculationPlanGrid : UserControl
  {
    /// <summary>
    /// Shared by every instance; its Context is overwritten with the plan name right before each
    /// read or write, so setting Context and using the object must stay together.
    /// </summary>
    private static SettingsInfo m_workforceGridColumnSettingsInfo = new SettingsInfo
      { Section = "WorkforceGrid", Key = "ColumnSettings" };

    private IMessageService m_messageService;
    private BindingSource bs;
    /// <summary>
    /// Columns derived from the plan's workforce settings; emptied and refilled on every
    /// UpdateColumns.
    /// </summary>
    private List<GridColumn> m_variableColumns;
    /// <summary>
    /// Backing field of Plan; while it is null the getter falls back to the lookup's current value.
    /// </summary>
    private ts_DataWorkforceCostCalculationPlan m_plan;
    private ISettingsService m_settingsService;

    private IContainer components;
    private Panel SettingsPanel;
    private LookUpEditWithToolStrip cboWorkforcePlan;
    private ctrlDataClassGrid dgCalculations;

    // --== CONSTRUCTORS ==--

    public ctrlWorkforceCalculationPlanGrid()
    {
      InitializeComponent();

      // In the designer no services are resolved, so the control stops after building its child
      // controls.
      if (DesignUtilities.InDesignMode)
      {
        return;
      }
      m_variableColumns = new List<GridColumn>();
      bs = new BindingSource();
      m_messageService = Dependency.Resolve<IMessageService>();
      m_settingsService = Dependency.Resolve<ISettingsService>();
      // The services must be assigned before InitLookUp, because selecting the first plan there
      // can run the change handler, which reads and applies column settings.
      InitLookUp();
      InitGrid();
    }

    /// <summary>
    /// Takes the services directly instead of resolving them, and skips the designer check.
    /// </summary>
    public ctrlWorkforceCalculationPlanGrid(IMessageService messageService, ISettingsService settingsService)
    {
      InitializeComponent();
      m_variableColumns = new List<GridColumn>();
      bs = new BindingSource();

      m_messageService = messageService;
      m_settingsService = settingsService;
      InitLookUp();
      InitGrid();
    }


    /// <summary>
    /// Every cell is read-only because all values after the fixed columns are computed from the
    /// plan; footers and group rows show totals for columns flagged ShowSummary.
    /// </summary>
    private void InitGrid()
    {
      dgCalculations.EnableExcelInspiredFilters = true;
      dgCalculations.ShowConditionalFormattingItem = true;
      dgCalculations.ShowGroupFooter = true;
      dgCalculations.ShowFooter = true;
      dgCalculations.ShowGroupPanel = true;
      dgCalculations.AlignGroupSummaryInGroupRow = true;
      dgCalculations.ReadOnly = true;
      dgCalculations.IsMenuVisible = true;
      dgCalculations.ShowExportButton = true;
      dgCalculations.AutoUpdateTotalSummary = true;
    }


    /// <summary>
    /// Called on every rebuild because UpdateColumns clears all columns first; the hidden break and
    /// duration columns can still be revealed by the saved layout applied afterwards.
    /// </summary>
    private void CreateFixColumns()
    {
      dgCalculations.Columns.Add(new GridColumn("Title", Resources.ctrlWorkforceCalculationPlanGrid_CreateFixColumns_Produktion, typeof(string)));
      dgCalculations.Columns.Add(new GridColumn("Start", Resources.ctrlWorkforceCalculationPlanGrid_CreateFixColumns_Beginn, typeof(DateTime)) { Format = "dd.MM. HH:mm" });
      dgCalculations.Columns.Add(new GridColumn("FirstBreakStart", Resources.ctrlWorkforceCalculationPlanGrid_CreateFixColumns_firstBreakStart, typeof(DateTime)) { Format = "HH:mm", Visible = false });
      dgCalculations.Columns.Add(new GridColumn("FirstBreakDuration", Resources.ctrlWorkforceCalculationPlanGrid_CreateFixColumns_FirstBreakDuration, typeof(int)) { Format = "N2", Visible = false });
      dgCalculations.Columns.Add(new GridColumn("SecondBreakStart", Resources.ctrlWorkforceCalculationPlanGrid_CreateFixColumns_SecondBreakStart, typeof(DateTime)) { Format = "HH:mm", Visible = false });
      dgCalculations.Columns.Add(new GridColumn("SecondBreakDuration", Resources.ctrlWorkforceCalculationPlanGrid_CreateFixColumns_SecondBreakDuration, typeof(int)) { Format = "N2", Visible = false });
      dgCalculations.Columns.Add(new GridColumn("End", Resources.ctrlWorkforceCalculationPlanGrid_CreateFixColumns_End, typeof(DateTime)) { Format = "HH:mm", Visible = false });
      dgCalculations.Columns.Add(new GridColumn("Stage", Resources.ctrlWorkforceCalculationPlanGrid_CreateFixColumns_Stage, typeof(ts_DataLocation)));
      dgCalculations.Columns.Add(new GridColumn("Duration", Resources.ctrlWorkforceCalculationPlanGrid_CreateFixColumns_FullDuration, typeof(int)) { Format = "N2", Visible = false });
    }

    // --== PROPERTIES ==--

    [Browsable(false)]
    public ts_DataWorkforceCostCalculationPlan Plan { get => m_plan ?? (m_plan = cboWorkforcePlan.EditValue as ts_DataWorkforceCostCalculationPlan); set => m_plan = value; }

    // --== METHODS ==--

    public void LoadData(ActivityFilter activityFilter)
    {
      // The plan is reread from the lookup here, so LoadData always uses the lookup's selection.
      Plan = cboWorkforcePlan.EditValue as ts_DataWorkforceCostCalculationPlan;
      if (Plan != null && Plan.PlanSettings?.StageCalculationSettings != null)
      {
        // Narrows the caller's filter, modified in place, to the plan's stages: plan stages {A, B}
        // with requested {B, C} leave {B}, and a null request takes {A, B}. Without stage settings
        // the filter passes unchanged.
        var availableStages = Plan.PlanSettings.StageCalculationSettings.Select(n => n.Stage).Distinct();
        var stages = activityFilter.Stages;
        var enumerable1 = stages == null ? availableStages : availableStages.Intersect(stages);
        activityFilter.Stages = enumerable1;
        // Production is added to the preload flags without clearing the others.
        activityFilter.Preload |= ActivityFilter.PreLoading.Production;
      }
      var acts = new ts_DataActivity_C(ts_evt.aktConnection, activityFilter);
      // Each loaded activity becomes one row model, and that model is what every callback column
      // receives as its row data.
      var data = new List<WorkforceCostCalculationModelData>(acts.Select(n => new WorkforceCostCalculationModelData(n)));
      bs.DataSource = new SortableBindingList<WorkforceCostCalculationModelData>(data);
      dgCalculations.DataSource = bs;
    }

    private void InitLookUp()
    {
      // All three buttons receive the user's general plan-write permission; the click handler
      // tells them apart by a ButtonKind stored in their Tag.
      cboWorkforcePlan.Properties.Buttons.Add(EditorButtonTools.CreateNewButton(ButtonKind.Settings, ts_evt.Security.User.CanWritePlan()));
      cboWorkforcePlan.Properties.Buttons.Add(EditorButtonTools.CreateNewButton(ButtonKind.New, ts_evt.Security.User.CanWritePlan()));
      cboWorkforcePlan.Properties.Buttons.Add(EditorButtonTools.CreateNewButton(ButtonKind.Delete, ts_evt.Security.User.CanWritePlan()));

      UpdatePlanDataSource();

      cboWorkforcePlan.Properties.DisplayMember = nameof(ts_DataPlanLayout.Name);
      cboWorkforcePlan.Properties.Columns.Add(new LookUpColumnInfo(nameof(ts_DataPlanLayout.Name)));
      cboWorkforcePlan.Properties.ShowHeader = false;
      // The handler is attached before SelectFirstItem so the initial selection also builds the
      // columns.
      cboWorkforcePlan.EditValueChanged += CboWorkforcePlan_EditValueChanged;

      cboWorkforcePlan.SelectFirstItem();
    }

    private void UpdateColumns()
    {
      // Order matters: clear, add fixed columns, add plan columns, then apply the saved layout, so
      // that layout can address every column.
      SuspendLayout();
      dgCalculations.Columns.Clear();
      m_variableColumns.Clear();
      CreateFixColumns();

      // With no stage settings only the fixed columns remain and no saved layout is applied.
      if (Plan?.PlanSettings?.StageCalculationSettings == null || Plan.PlanSettings.StageCalculationSettings.Length == 0)
      {
        ResumeLayout();
        return;
      }

      GetWorkforceBasedColumns();

      LoadColumnSettings(Plan.Name);
      ResumeLayout();
    }

    private void LoadColumnSettings(string name)
    {
      // Context must be set first because the info object is static and shared.
      m_workforceGridColumnSettingsInfo.Context = name;
      var columnSettings = m_settingsService.GetUserSetting<List<FlexGridColumnSettings>>(m_workforceGridColumnSettingsInfo, false);
      dgCalculations.ApplyColumnSettings(columnSettings);
    }

    /// <summary>
    /// Builds one column set per workforce type across all stages of the plan, then grand totals;
    /// most of these columns start hidden.
    /// </summary>
    private void GetWorkforceBasedColumns()
    {
      var stageSettings = Plan.PlanSettings.StageCalculationSettings;
      string durationSum = string.Empty;
      string sumAll = string.Empty;
      // A single stage without workforces aborts the whole build, leaving only the fixed columns
      // and no totals.
      if (stageSettings.Any(n => n.Workforces == null))
      {
        return;
      }
      // Pairs every workforce with its stage and groups the pairs by workforce type name, so one
      // column set covers a type used at several stages; each group becomes the column data handed
      // to the callbacks.
      var workforces = stageSettings.SelectMany(w => w.Workforces, (stage, workforce) => new Tuple<WorkforceSettings, StageCalculationSettings>(workforce, stage)).GroupBy(n => n.Item1.WorkforceTypeName);

      foreach (var w in workforces)
      {
        //Anzahl 
        string basicCountGroup = "#" + w.Key + "#Count";
        // Names follow "#type#role", and the expression columns below refer to them by these exact
        // names in brackets, so changing a name breaks those formulas.
        m_variableColumns.Add(new GridColumn(basicCountGroup, string.Format(Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_BasicCountColumnCaption, w.Key), typeof(int), CalculateFulltimeWorkerCount, null, w) { Visible = false, ShowSummary = true });

        //Anzahl Pause
        string breakCountGroup = "#" + w.Key + "#ReducedCount";
        m_variableColumns.Add(new GridColumn(breakCountGroup, string.Format(Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_BreakCountColumnCaption, w.Key), typeof(int), CalculateBreakWorkerCount, null, w) { Visible = false });

        //Grund
        string basicPriceGroup = "#" + w.Key + "#BasicAmount";
        m_variableColumns.Add(new GridColumn(basicPriceGroup, string.Format(Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_BasicAmountColumnCaption, w.Key), typeof(double), CalculateBasicAmount, null, w) { Visible = false, Format = "c" });

        //Entlohnung vollzeit
        string fulltimePriceGroup = "#" + w.Key + "#FullTimeAmount";
        m_variableColumns.Add(new GridColumn(fulltimePriceGroup, string.Format(Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_FullTimeAccountColumnCaption, w.Key), typeof(double), CalculateFulltimeAmount, null, w) { Visible = false, Format = "c", ShowSummary = true });

        //Entlohnung Pause
        string breakPriceGroup = "#" + w.Key + "#BreakAmount";
        m_variableColumns.Add(new GridColumn(breakPriceGroup, string.Format(Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_BreakAmountColumnCaption, w.Key), typeof(double), CalculateBreakAmount, null, w) { Visible = false, Format = "c", ShowSummary = true });

        //Mannstunden
        string durationGroup = "#" + w.Key + "#ManHours";
        m_variableColumns.Add(new GridColumn(durationGroup, string.Format(Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_ManHoursColumnCaption, w.Key), typeof(double), CalculateDuration, null, w) { Visible = false, ShowSummary = true });

        //Stundensumme gesamt
        durationSum = durationSum.Add("[" + durationGroup + "]", " + ");

        //Erfolgsprämien
        string bonusColumns = string.Empty;

        //Tempvariablen, um am Ende für alle bonuspayments, die Fixsumme zu addieren
        string bonusMaxColumnMaxExpression = string.Empty;

        // Both names are needed even without bonus columns, because the group total further down
        // decides from the max expression whether to reference bonusMaxGroup.
        string bonusSumGroup = "#" + w.Key + "#BonusSum";
        string bonusMaxGroup = "#" + w.Key + "#BonusMax";
        // Bonus payments are read from the first workforce of the group only; payments set on the
        // type's other stages create no columns.
        if (w.First().Item1.BonusPayment != null && w.First().Item1.BonusPayment.Length != 0)
        {
          string bonusFixExpression = string.Empty;
          foreach (var bp in w.First().Item1.BonusPayment)
          {
            // Bonus column names put the payment first, "#payment#type", unlike the other per-type
            // columns.
            string bonusGroup = "#" + bp.Name + "#" + w.Key;
            m_variableColumns.Add(new GridColumn(bonusGroup, string.Format(Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_BonusPaymentColumnCaption, bp.Name, w.Key), typeof(double), CalculateBonusAmount, null, new Tuple<BonusPayment, IGrouping<string, Tuple<WorkforceSettings, StageCalculationSettings>>>(bp, w)) { Visible = false });

            bonusColumns = bonusColumns.Add("[" + bonusGroup + "]", " + ");
            // Non-fixed payments nest into a Max: for payments X, Y, Z the expression grows from
            // [X] to Max([Y],[X]) to Max([Z],Max([Y],[X])), so only the largest counts.
            if (bp.BonusType != BonusPaymentType.FixAmount)
            {
              bonusMaxColumnMaxExpression = GetMaxExpression(bonusMaxColumnMaxExpression, bonusGroup);
            }
            else
            {
              // Fixed payments stay out of the Max; the last fixed one in the list is added on top
              // of the maximum after the loop.
              bonusFixExpression = "[" + bonusGroup + "]";
            }
          }

          bonusMaxColumnMaxExpression = bonusMaxColumnMaxExpression.Add(bonusFixExpression, " + ");

          // BonusSum adds every bonus column, while the visible BonusMax is the one the group
          // total uses.
          m_variableColumns.Add(new GridColumn(bonusSumGroup, string.Format(Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_BonusSumColumnCaption, w.Key), typeof(double), bonusColumns) { Format = "c", ShowSummary = true, Visible = false });
          m_variableColumns.Add(new GridColumn(bonusMaxGroup, string.Format(Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_BonusMaxColumnCaption, w.Key), typeof(double), bonusMaxColumnMaxExpression) { Format = "c", ShowSummary = true, Visible = true });
        }

        // The group total references the bonus max column only when that column was created, that
        // is, when the group's first workforce has bonus payments.
        string bonusMaxPart = bonusMaxColumnMaxExpression == string.Empty ? string.Empty : " + [" + bonusMaxGroup + "]";

        //Summe Gruppe
        string sumGroup = "#" + w.Key + "#Sum";
        // Group total = full-time pay + break pay + bonus max; the count, man-hour and base amount
        // columns are informational and not added in.
        string sumGroupExpr = "[" + fulltimePriceGroup + "] + [" + breakPriceGroup + "] " + bonusMaxPart;
        m_variableColumns.Add(new GridColumn(sumGroup, string.Format(Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_SumColumnCaption, w.Key), typeof(double), sumGroupExpr) { Format = "c", ShowSummary = true, Visible = false });
        sumAll = sumAll.Add("[" + sumGroup + "]", " + ");
      }
      // Grand totals add the per-type man-hours and per-type sums; all variable columns reach the
      // grid in one AddRange.
      m_variableColumns.Add(new GridColumn("#ManHoursSum", Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_ManHoursSumColumnCaption, typeof(double), durationSum) { ShowSummary = true, Visible = true });
      m_variableColumns.Add(new GridColumn("#SumAll", Resources.ctrlWorkforceCalculationPlanGrid_GetWorkforceBasedColumns_SumAllColumnCaption, typeof(double), sumAll) { Format = "C", ShowSummary = true });

      dgCalculations.Columns.AddRange(m_variableColumns);
    }

    /// <summary>
    /// Wraps the new column around the expression built so far; on the first call it just returns
    /// the bracketed column name.
    /// </summary>
    private string GetMaxExpression(string bonusColumnMaxExpression, string bonusPaymentColumnName)
    {
      if (string.IsNullOrEmpty(bonusColumnMaxExpression))
      {
        return "[" + bonusPaymentColumnName + "]";
      }
      return "Max([" + bonusPaymentColumnName + "]," + bonusColumnMaxExpression + ")";
    }

    /// <summary>
    /// Man-hours = full-time attendance × full-time workers plus reduced attendance × break
    /// workers. The unboxing casts hold only because CalculateCurrentDuration returns a double on
    /// every path, including its 0d fallbacks.
    /// </summary>
    private object CalculateDuration(object arg1, object arg2)
    {
      return (double)CalculateCurrentDuration(arg1, arg2, WorkforceCostCalculationService.GetFulltimeAttendanceDuration, WorkforceCostCalculationService.GetFulltimeWorkerCount) + (double)CalculateCurrentDuration(arg1, arg2, WorkforceCostCalculationService.GetReducedAttendanceDuration, WorkforceCostCalculationService.GetBreakWorkerCount);
    }

    /// <summary>
    /// A fixed-amount bonus replaces hourly work: when the duration is at most its FixDuration, the
    /// hours count as zero. With FixDuration 4, 3.5 hours give true and 4.5 hours give false.
    /// </summary>
    private static bool CheckForFix(Tuple<ts_DataLocation, WorkforceSettings> setting, double duration)
    {
      var fix = setting.Item2.BonusPayment?.FirstOrDefault(n => n.BonusType == BonusPaymentType.FixAmount);
      if (fix != null && duration <= fix.FixDuration)
      {
        return true;
      }

      return false;
    }

    /// <summary>
    /// Example: 6 hours with 5 workers and no covering fixed bonus give 30; with FixDuration 8 the
    /// same row gives 0.
    /// </summary>
    private static object CalculateCurrentDuration(object rowdata, object coldata, Func<Tuple<ts_DataLocation, WorkforceSettings>, WorkforceCostCalculationModelData, double> getDuration, Func<WorkforceCostCalculationModelData, Tuple<ts_DataLocation, WorkforceSettings>, int> getWorkerCount)
    {
      if (!(rowdata is WorkforceCostCalculationModelData current))
      {
        return 0d;
      }
      var setting = WorkforceCostCalculationService.GetSettingFromColumnSetting(coldata, current);
      var positionDuration = getDuration(setting, current);

      if (CheckForFix(setting, positionDuration))
      {
        return 0d;
      }

      int workerCount = getWorkerCount(current, setting);

      var result = positionDuration * workerCount;
      return result;
    }

    /// <summary>
    /// Accepts two column-data shapes: a ready payment/workforce/stage triple, or a payment plus
    /// workforce group as built by GetWorkforceBasedColumns.
    /// </summary>
    private object CalculateBonusAmount(object rowdata, object coldata)
    {
      if (!(rowdata is WorkforceCostCalculationModelData current))
      {
        return 0d;
      }
      Tuple<BonusPayment, WorkforceSettings, ts_DataLocation> setting = null;

      var column = coldata as Tuple<BonusPayment, WorkforceSettings, ts_DataLocation>;
      if (column != null)
      {
        setting = column;
      }
      
      var row = coldata as Tuple<BonusPayment, IGrouping<string, Tuple<WorkforceSettings, StageCalculationSettings>>>;
      if (row != null)
      {
        // The group is searched for the row's own stage; a row whose stage has no workforce of
        // this type yields 0.
        var stageSetting = row.Item2.FirstOrDefault(n => n.Item2.StageId == current.Stage.LocationId);
        if (stageSetting == null)
        {
          return 0d;
        }

        setting = new Tuple<BonusPayment, WorkforceSettings, ts_DataLocation>(row.Item1, stageSetting.Item1, stageSetting.Item2.Stage);
      }

      if (setting != null)
      {
        return WorkforceCostCalculationService.GetBonusAmount(current, setting);
      }

      return 0d;
    }

    /// <summary>
    /// Returns int to match the int column; rows without breaks have no break workers.
    /// </summary>
    private object CalculateBreakWorkerCount(object data, object columnSetting)
    {
      var current = data as WorkforceCostCalculationModelData;
      if (current?.Breaks.Count == 0)
      {
        return 0;
      }

      var settings = WorkforceCostCalculationService.GetSettingFromColumnSetting(columnSetting, current);
      if (settings != null)
      {
        return WorkforceCostCalculationService.GetBreakWorkerCount(current, settings);
      }
      return 0;
    }

    /// <summary>
    /// Base amount is the basic rate times full-time attendance; without a matching setting the
    /// cell gets null rather than 0.
    /// </summary>
    private object CalculateBasicAmount(object data, object columnSetting)
    {
      var current = data as WorkforceCostCalculationModelData;
      var settings = WorkforceCostCalculationService.GetSettingFromColumnSetting(columnSetting, current);

      if (settings != null)
      {
        double basicDuration = WorkforceCostCalculationService.GetFulltimeAttendanceDuration(settings, current);
        double basicAmount = WorkforceCostCalculationService.GetBasicAmount(current, settings);
        return basicAmount * basicDuration;
      }
      return null;
    }

    private object CalculateFulltimeAmount(object data, object columnSetting)
    {
      var current = data as WorkforceCostCalculationModelData;
      var settings = WorkforceCostCalculationService.GetSettingFromColumnSetting(columnSetting, current);
      if (settings != null)
      {
        // A fixed bonus zeroes full-time pay only when full-time attendance is strictly shorter
        // than FixDuration; unlike CheckForFix, an equal duration is still paid.
        if (settings.Item2.BonusPayment?.Any(n => n.BonusType == BonusPaymentType.FixAmount) ?? false)
        {
          var fixsetting = settings.Item2.BonusPayment.First(n => n.BonusType == BonusPaymentType.FixAmount);
          if (WorkforceCostCalculationService.GetFulltimeAttendanceDuration(settings, current) < fixsetting.FixDuration)
          {
            return 0d;
          }
        }
        return WorkforceCostCalculationService.GetFulltimeAmount(settings, current);
      }
      return null;
    }

    private object CalculateBreakAmount(object data, object columnSetting)
    {
      var current = data as WorkforceCostCalculationModelData;
      var settings = WorkforceCostCalculationService.GetSettingFromColumnSetting(columnSetting, current);
      if (settings != null)
      {
        // The same fixed-bonus rule as for full-time pay, measured against reduced attendance.
        if (settings.Item2.BonusPayment?.Any(n => n.BonusType == BonusPaymentType.FixAmount) ?? false)
        {
          var fixsetting = settings.Item2.BonusPayment.First(n => n.BonusType == BonusPaymentType.FixAmount);
          if (WorkforceCostCalculationService.GetReducedAttendanceDuration(settings, current) < fixsetting.FixDuration)
          {
            return 0d;
          }
        }
        return WorkforceCostCalculationService.GetBreakAmount(settings, current);
      }
      return null;
    }

    /// <summary>
    /// Null when no setting matches, so the count cell stays empty.
    /// </summary>
    private object CalculateFulltimeWorkerCount(object data, object columnSetting)
    {
      var current = data as WorkforceCostCalculationModelData;
      var settings = WorkforceCostCalculationService.GetSettingFromColumnSetting(columnSetting, current);
      if (settings != null)
      {
        return WorkforceCostCalculationService.GetFulltimeWorkerCount(current, settings);
      }
      return null;
    }

    private void UpdatePlanDataSource()
    {
      // Only cost-type layouts are loaded, each cast to the workforce plan type, and only plans
      // whose owner the user may write are listed.
      var plan = new ts_DataPlanLayout_C(ts_evt.aktConnection, ts_DataPlanLayout.PlanLayoutType.Kosten).Cast<ts_DataWorkforceCostCalculationPlan>().Where(ap => ts_evt.Security.User.CanWritePlan(ap.Owner));
      cboWorkforcePlan.Properties.DataSource = plan.ToList();
    }

    private void cboWorkforcePlan_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
    {
      if (!(e.Button.Tag is ButtonKind k))
      {
        return;
      }
      switch (k)
      {
        case ButtonKind.New:
          // New reloads the plan list here and again after the switch.
          AddPlan();
          UpdatePlanDataSource();
          break;
        case ButtonKind.Delete:
          if (Plan != null && m_messageService.AskYesNoWarning(string.Format(Resources.ctrlWorkforceCalculationPlanGrid_DeleteWorkforcePlan_ConfirmationMessage, Plan.Name), Resources.ctrlWorkforceCalculationPlanGrid_DeleteWorkforcePlan_DialogCaption) == MessageServiceResult.Yes)
          {
            // Clearing Plan makes the lookup show no plan after the reset below.
            Plan.Delete();
            Plan = null;
          }
          break;
        case ButtonKind.Settings:
          EditCurrentPlan();
          break;
        default:
          return;
      }

      // Every handled button ends by reloading the list and reselecting Plan, so the change
      // handler can rebuild the columns for it.
      UpdatePlanDataSource();
      cboWorkforcePlan.EditValue = Plan;
    }

    /// <summary>
    /// Opens the settings dialog on the current plan; only on OK are the columns rebuilt, and the
    /// result tells callers such as AddPlan whether the edit was accepted.
    /// </summary>
    public bool EditCurrentPlan()
    {
      if (Plan == null)
      {
        return false;
      }

      using (var frm = new frmWorkforceCostCalculationPlanSettings())
      {
        frm.Plan = Plan;
        if (frm.ShowDialog() == DialogResult.OK)
        {
          using (new WaitCursor())
          {
            UpdateColumns();
          }

          return true;
        }

        return false;
      }
    }

    /// <summary>
    /// Saves the current plan, creates a new cost plan and opens it for editing; cancelling
    /// restores the previous plan, and the new plan itself is not saved here.
    /// </summary>
    private void AddPlan()
    {
      //Save old Plan before creating a new one.
      var oldPlan = Plan;
      if (Plan != null)
      {
        Plan.Save();
      }

      Plan = (ts_DataWorkforceCostCalculationPlan)new ts_DataPlanLayout_C(ts_evt.aktConnection, -100).GetNew(ts_DataPlanLayout.PlanLayoutType.Kosten);
      if (!EditCurrentPlan())
        Plan = oldPlan;
    }

    /// <summary>
    /// The layout is saved under the previous plan's name first; m_plan is read directly because
    /// the Plan getter would fall back to the lookup's new value when m_plan is null.
    /// </summary>
    private void CboWorkforcePlan_EditValueChanged(object sender, EventArgs e)
    {
      SaveColumnSettings(m_plan?.Name);

      Plan = cboWorkforcePlan.EditValue as ts_DataWorkforceCostCalculationPlan;
      using (new WaitCursor())
      {
        UpdateColumns();
      }
    }

    /// <summary>
    /// Skipped for an empty name, so unnamed plans never store layouts.
    /// </summary>
    private void SaveColumnSettings(string name)
    {
      if (string.IsNullOrEmpty(name))
      {
        return;
      }

      var columnSettings = dgCalculations.GetColumnSettings();
      m_workforceGridColumnSettingsInfo.Context = name;
      m_settingsService.SetUserSetting(m_workforceGridColumnSettingsInfo, columnSettings);
    }

    /// <summary>
    /// Public entry that saves the layout under the name of the plan currently shown.
    /// </summary>
    public void SaveColumnSettings()
    {
      if (string.IsNullOrEmpty(Plan?.Name))
      {
        return;
      }

      SaveColumnSettings(Plan.Name);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: the lookup sits in a panel docked at the top and the grid fills the rest;
    /// the lookup's button click handler is attached here, not in InitLookUp.
    /// </summary>
    private void InitializeComponent()
    {
      this.SettingsPanel = new Panel();
      this.cboWorkforcePlan = new LookUpEditWithToolStrip();
      this.dgCalculations = new ctrlDataClassGrid();
      this.SettingsPanel.SuspendLayout();
      ((ISupportInitialize)(this.cboWorkforcePlan.Properties)).BeginInit();
      ((ISupportInitialize)(this.dgCalculations)).BeginInit();
      this.SuspendLayout();
      // 
      // SettingsPanel
      // 
      this.SettingsPanel.Controls.Add(this.cboWorkforcePlan);
      this.SettingsPanel.Dock = DockStyle.Top;
      this.SettingsPanel.Location = new Point(0, 0);
      this.SettingsPanel.Name = "SettingsPanel";
      this.SettingsPanel.Size = new Size(899, 29);
      this.SettingsPanel.TabIndex = 4;
      // 
      // cboWorkforcePlan
      // 
      this.cboWorkforcePlan.Location = new Point(4, 4);
      this.cboWorkforcePlan.Name = "cboWorkforcePlan";
      this.cboWorkforcePlan.Properties.Buttons.AddRange(new EditorButton[] {
        new EditorButton(ButtonPredefines.Combo)});
      this.cboWorkforcePlan.Size = new Size(263, 20);
      this.cboWorkforcePlan.TabIndex = 0;
      this.cboWorkforcePlan.ButtonClick += new ButtonPressedEventHandler(this.cboWorkforcePlan_Properties_ButtonClick);
      // 
      // dgCalculations
      // 
      this.dgCalculations.Dock = DockStyle.Fill;
      this.dgCalculations.Location = new Point(0, 29);
      this.dgCalculations.Name = "dgCalculations";
      this.dgCalculations.Size = new Size(899, 624);
      this.dgCalculations.TabIndex = 5;
      // 
      // ctrlWorkforceCalculationPlanGrid
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.dgCalculations);
      this.Controls.Add(this.SettingsPanel);
      this.Name = "ctrlWorkforceCalculationPlanGrid";
      this.Size = new Size(899, 653);
      this.SettingsPanel.ResumeLayout(false);
      ((ISupportInitialize)(this.cboWorkforcePlan.Properties)).EndInit();
      ((ISupportInitialize)(this.dgCalculations)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
