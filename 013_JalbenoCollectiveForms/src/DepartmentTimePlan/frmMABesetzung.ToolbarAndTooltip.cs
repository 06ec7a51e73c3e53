/*
 * Handles the toolbar, keyboard shortcuts, tooltips and row collapsing for a grid `fg` whose rows
 * carry contract departments or work areas and whose columns carry activity/period or formula
 * configurations. ShowControls switches the view mode (week, production, month), shows only that
 * mode's selector controls, may fill in a season or reload productions, and finishes with
 * RefreshData, as most menu click handlers here do. Per-department options live in m_settings and
 * are written to user settings keyed by the department id. Collapsed node ids are collected in
 * m_collapsedNodes and saved under a context built from department and production. Tooltips are
 * rebuilt on each cell entry from the row's and column's user data.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DevExpress.XtraEditors;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.FilterControls;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.License;
using Jalbeno.Core.Settings;
using Jalbeno.Core.ToolTips;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Formulas.Formulas;
using Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas;
using Jalbeno.DataClasses.Formulas.Interfaces;
using Jalbeno.DataClasses.Formulas.Settings;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.TimeAccountSettings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Activities;
using Jalbeno.Dispo.Productions;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    public partial class frmMABesetzung : ViewBase, IConfigurable<IViewConfiguration>
    {
        #region Member fields and event handlers


        /// <summary>
        /// Applies a view mode. Controls of every other mode are hidden before the chosen mode's
        /// controls are shown, so a control listed in more than one group ends up visible. Does
        /// nothing without a department.
        /// </summary>
        private void ShowControls(ProductionOrWeeks value)
        {
            if (Department == null)
            {
                return; // Das dürfte eigentlich nicht vorkommen
            }

            // Stored first because the checks below, SaveNodeState and the print handler read this
            // field rather than the parameter.
            m_productionOrWeeksValue = value;

            tsbtnGotoToday.Visible = value == ProductionOrWeeks.Week;
            m_selectorControls.Where(a => a.Key != value).SelectMany(a => a.Value).ForEach(c => c.Visible = false);
            m_selectorControls[value].ForEach(c => c.Visible = true);
            tsbtnProductionOrWeek.Text = value.ConvertToString();
            // The mode kept in the button's Tag is read back by UpdateProductionNoteCell, which
            // falls back to Week while the Tag is still null.
            tsbtnProductionOrWeek.Tag = value;

            if (m_productionOrWeeksValue.EqualsAny(ProductionOrWeeks.Production, ProductionOrWeeks.Month))
            {
                // With no season chosen, the season containing the current Period is preselected.
                // Only when a season already exists and the mode is Production are the productions
                // loaded directly here.
                if (tscboSeasons.LookUpEditControl.EditValue == null)
                {
                    tscboSeasons.LookUpEditControl.EditValue = ts_DataSeason_C.GetSeasonFromPeriod(Period);
                }
                else
                {
                    if (m_productionOrWeeksValue == ProductionOrWeeks.Production)
                    {
                        LoadProductions();
                    }
                }
            }

            // The role filter menu item is offered only in production mode, and only when the view
            // setting allows it.
            tsmiEnableProductionRoleFilter.Visible =
                m_productionOrWeeksValue == ProductionOrWeeks.Production && m_viewSetting.IsProductionRoleFilterAvailable;

            // The web-sum column dialog needs both a licensed StatCast product and a department
            // whose owner group belongs to the Spielbetrieb module.
            var currentLicensedProducts = Dependency.Resolve<LicenseManager>().GetLicensedProducts();
            var canUseWebsum = currentLicensedProducts.Contains(JalbenoProduct.StatCast);

            tsmiShowWebSumColDialog.Visible = Department.OwnerGroup.Modul == ts_Module.Spielbetrieb && canUseWebsum;

            RefreshData();
        }


        /// <summary>
        /// Picks the default activity category by clicking its menu item, so the item's own click
        /// handling runs as if the user had chosen it. Produktion and MaterialPlanung select
        /// performances, Spielbetrieb, Abrechnungen and Abruf select all, and the remaining listed
        /// modules keep the current choice. A module value missing from this switch throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void SetDepartmentActivityFilter()
        {
            if (Department == null)
            {
                return;
            }

            switch (Department.OwnerGroup.Modul)
            {
                case ts_Module.Produktion:
                case ts_Module.MaterialPlanung:
                    tsmiCategoryPerformance.PerformClick();
                    break;
                case ts_Module.Spielbetrieb:
                case ts_Module.Abrechnungen:
                case ts_Module.Abruf:
                    tsmiCategoryAlle.PerformClick();
                    break;
                case ts_Module.Allgemeines:
                case ts_Module.Dispo:
                case ts_Module.Maske:
                case ts_Module.Personalwirtschaft:
                case ts_Module.Shiftplan:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        #region Toolbar-events

        /// <summary>
        /// Display options take effect only through a full RefreshData.
        /// </summary>
        private void tsmiDisplayBonuses_Click(Object sender, EventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// The dialog receives the department, the Period and the season derived from that Period.
        /// The grid is reloaded only when the dialog returns OK.
        /// </summary>
        private void btnCastByCollective_Click(Object sender, EventArgs e)
        {
            var form = new CastByCollectiveDialog(m_messageService, m_castViewService.CastService)
            {
                Department = this.Department,
                Season = ts_DataSeason_C.GetSeasonFromPeriod(this.Period),
                Period = this.Period
            };

            if (form.ShowDialog() == DialogResult.OK)
            {
                RefreshData();
            }
        }

        private void instrumenteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (Department == null)
            {
                return;
            }

            // The dialog starts from the work areas already saved for this department.
            var workareaSelector = SelectWorkareasDialog.ShowWorkareasDialog(
                Department,
                m_settings.WorkAreas,
                m_viewSetting.Caption,
                m_viewSetting.WorkAreaSelectorCaption,
                m_viewSetting.WorkAreaSelectorDescription);

            // A failed or cancelled selection leaves the stored work areas and the grid unchanged.
            if (!workareaSelector.Success || workareaSelector.CanceledByUser)
            {
                return;
            }

            m_settings.WorkAreas = workareaSelector.ReturnValue;

            SaveCurrentDepartmentSettings();

            RefreshData();
        }

        /// <summary>
        /// Copies the menu state into m_settings first, so the stored object always matches the
        /// menus, then writes the whole object. The key is the department id formatted with "N0",
        /// under the section named after CollectiveDispoViewSettings.
        /// </summary>
        private void SaveCurrentDepartmentSettings()
        {
            if (Department == null)
            {
                return;
            }

            SetActivitySetting();

            m_settingsService.SetUserSetting(
                new SettingsInfo {Key = $"{Department.DepartmentId:N0}", Section = nameof(CollectiveDispoViewSettings)},
                m_settings);
        }

        /// <summary>
        /// Mirrors the check state of the activity category items and of the show-cancelled item
        /// into m_settings. Called only before saving.
        /// </summary>
        private void SetActivitySetting()
        {
            m_settings.ActivityTypesAll = tsmiCategoryAlle.Checked;
            m_settings.ActivityTypesPerformances = tsmiCategoryPerformance.Checked;
            m_settings.ActivityTypesPerformancesAndEndRehearsals = tsmiCategoryPerfAndEndrehersals.Checked;
            m_settings.ActivityTypesCustom = tsmiCustomActivityTypeFilter.Checked;
            m_settings.ShowCanceled = tsmiShowCanceledActivities.Checked;
        }

        /// <summary>
        /// Prints the currently selected activities. When none are selected, every activity found
        /// in the header row's user data from column 1 onward is added to the list returned by
        /// CurrentActivities.
        /// </summary>
        private void tsmiPrintCastOverviewReport_Click(object sender, EventArgs e)
        {
            var activities = CurrentActivities;
            if (activities.Count == 0)
            {
                for (var i = 1; i < fg.Cols.Count; i++)
                {
                    if (fg.GetUserData(0, i) is ts_DataActivity act)
                    {
                        activities.Add(act);
                    }
                }
            }

            var frmActiveCast = new Jalbeno.Dispo.Forms.Cast.ActivityCastPlan.frmPrintActivityCast(activities, Department);

            // In production mode the report covers the season's period when a season is set,
            // otherwise the view Period, and it is limited to the current production. Other modes
            // use the view Period only.
            if (m_productionOrWeeksValue == ProductionOrWeeks.Production)
            {
                frmActiveCast.Period = Season?.Period ?? Period;
                frmActiveCast.Production = this.Production;
            }
            else
            {
                frmActiveCast.Period = this.Period;
            }

            frmActiveCast.Show();
        }

        private void tsmiEnableProductionContractFilter_Click(Object sender, EventArgs e)
        {
            RefreshData();
        }

        #endregion

        #region MainGrid-Events

        /// <summary>
        /// Rebuilds the grid tooltip for the entered cell; earlier tooltips are cleared first.
        /// Contract rows are handled in the first block, and anything that block leaves unshown
        /// falls through to the work-area, header and formula handling below.
        /// </summary>
        private void fg_MouseEnterCell(Object sender, RowColEventArgs e)
        {
            toolTip1.RemoveAll();
            var informationText = string.Empty;
            var text = string.Empty;
            var icon = ToolTipIcon.None;
            bool showTooltip = false;

            if (fg.Rows[e.Row].UserData is ts_DataContractDepartment contractDepartment)
            {
                showTooltip = true;
                // Columns right of the fixed and frozen ones hold ActivityOrPeriodCol user data,
                // so the casts below rely on that layout.
                if (e.Col >= fg.Cols.Fixed + fg.Cols.Frozen)
                {
                    var statusItems = m_manager.GetPersstatus(contractDepartment.Contract.Person, ((ActivityOrPeriodCol)fg.Cols[e.Col].UserData).Period)
                        .ToList();

                    var activityOrPeriodCol = (ActivityOrPeriodCol)fg.Cols[e.Col].UserData;

                    // When the person has status entries in the column's period, their text is
                    // shown only if there are notes, differing times or a positive sick average.
                    // The title lists the status type names, the body the summaries, then the
                    // periods when times differ, then the sick average.
                    if (statusItems.Count > 0)
                    {
                        var sickAversageInformation = GetSickAverage(statusItems, activityOrPeriodCol, contractDepartment);
                        if (HasNotes(e.Col, e.Row) || HasDifferentTimes(e.Col, e.Row) || sickAversageInformation != string.Empty)
                        {
                            text = statusItems.JoinToString(",", d => d.StatusTyp.PrintName);
                            informationText = statusItems.JoinToString(",", d => d.Summary);
                            if (HasDifferentTimes(e.Col, e.Row))
                            {
                                informationText = informationText.AddLine(statusItems.JoinToString(",", n => n.Period.PrettyPrint(string.Empty)));
                            }

                            informationText = informationText + sickAversageInformation;
                        }
                    }
                    else
                    {
                        // Without status entries, the cast tooltip is shown under the title
                        // "Besetzungen" if the manager returns any text.
                        var castTooltip = m_manager.GetCastTooltip(activityOrPeriodCol, contractDepartment);
                        if (!string.IsNullOrEmpty(castTooltip))
                        {
                            text = "Besetzungen";
                            informationText = castTooltip;
                            icon = ToolTipTools.ContractToolTipSettings.ToolTipIcon;
                        }
                    }
                }
                else if (e.Col == 0)
                {
                    text = ToolTipTools.ContractToolTipSettings.ToolTipTitle;
                    icon = ToolTipTools.ContractToolTipSettings.ToolTipIcon;
                    informationText = ToolTipTools.GetContractToolTipText(contractDepartment, Period.Start);
                }
                else
                {
                    showTooltip = false;
                }
            }

            if (!showTooltip)
            {
                var selectedWorkArea = fg.Rows[e.Row].UserData as ts_DataWorkArea;
                var acitivityCol = fg.Cols[e.Col].UserData as ActivityOrPeriodCol;

                // Activity columns: the header row shows the activity tooltip, and a work-area row
                // shows cast counts, only for Spielbetrieb departments. A period column has no
                // activity, so nothing is shown.
                if (acitivityCol is ActivityOrPeriodCol col)
                {
                    if (col.Activity != null)
                    {
                        showTooltip = true;
                        if (e.Row == 0)
                        {
                            informationText = ToolTipTools.GetActivityToolTipText(col.Activity);
                            icon = ToolTipTools.ActivityToolTipSettings.ToolTipIcon;
                            text = ToolTipTools.ActivityToolTipSettings.ToolTipTitle;
                        }
                        else if (selectedWorkArea != null && Department.OwnerGroup.Modul == ts_Module.Spielbetrieb)
                        {
                            informationText = CreateTooTipPart(col.Activity, selectedWorkArea);
                            icon = ToolTipTools.ActivityToolTipSettings.ToolTipIcon;
                            text = "Besetzungsinfo";
                        }
                        else
                        {
                            showTooltip = false;
                        }
                    }
                }
                else
                {
                    // Non-activity columns need both a contract row and a formula configuration
                    // column; otherwise the method returns without showing anything.
                    var rowContractDepartment = fg.Rows[e.Row].UserData as ts_DataContractDepartment;
                    if (rowContractDepartment == null)
                    {
                        return;
                    }
                    if (!(fg.Cols[e.Col].UserData is ts_DataFormulaConfiguration formula))
                    {
                        return;
                    }
                    // The title is the formula's information text. The body comes from the
                    // formula's own tooltip support, else from its shift-entry sum item, else from
                    // its value formatted "0.#". For example, 2.46 becomes "2.5" and 7.0 becomes
                    // "7".
                    text = formula.Formula.InformationText(rowContractDepartment);
                    if (formula.Formula is IFormulaSupportsTooltip tooltipSupport)
                    {
                        informationText = tooltipSupport.GetTooltipText(rowContractDepartment.Contract);
                    }
                    else if (formula.Formula is IShiftEntrySumItemFormulaBase formulaBase)
                    {
                        informationText = ToolTipTools.GetSumItemToolTipText(formulaBase.GetSumItem(new ShiftEntryFormulaValueModel(rowContractDepartment.Contract)));
                    }
                    else
                    {
                        informationText = Convert.ToDouble(formula.Formula.GetValue(rowContractDepartment.Contract)).ToString("0.#");
                    }

                    showTooltip = true;
                }
            }

            if (showTooltip)
            {
                // A zero delay makes the tip appear at once. One tooltip serves the whole grid,
                // and its text is replaced on every cell entry.
                toolTip1.AutomaticDelay = 0;
                toolTip1.Active = true;
                toolTip1.ToolTipIcon = icon;
                toolTip1.ToolTipTitle = text;
                toolTip1.SetToolTip(fg, informationText);
            }
        }

        /// <summary>
        /// "Ist" sums this work area's cast counts over every production of the activity's
        /// production, counting a missing id as 0; counts 2 and 3 give "Ist: 5". "Soll" and the
        /// detailed needs on a new line are appended only when the need count is not zero.
        /// </summary>
        private string CreateTooTipPart(ts_DataActivity activity, ts_DataWorkArea workArea)
        {
            var castCountsOfWorkArea = m_manager.CastPerAuffManager.GetDetailedActivityWorkAreaSum(activity, workArea);

            var needsDetailedInfo = m_manager.GetDetailedWorkAreaNeeds(activity, workArea);

            var sumCast = activity.Production.Productions.Sum(p => castCountsOfWorkArea.GetOrDefault(p.ProductionId));
            var toolTipPart = $"Ist: {sumCast}";
            var castNeeds = needsDetailedInfo.count;

            if (castNeeds != 0)
            {
                toolTipPart = toolTipPart.Add($"Soll: {castNeeds}", " / ");
                toolTipPart = toolTipPart.AddLine(needsDetailedInfo.detailedNeeds);
            }

            return toolTipPart;
        }

        /// <summary>
        /// Returns an empty string when the department's module has no cast shift, or when the
        /// first status item's type is not among the settings' CountAsServiceStatusTypes. Otherwise
        /// runs the sick-average calculation for this single contract on the column's start date
        /// and returns the result only when it is positive.
        /// </summary>
        private string GetSickAverage(List<ts_DataPersStatus> statusItems, ActivityOrPeriodCol activityOrPeriodCol, ts_DataContractDepartment firstContract)
        {
            var helper = new CastFormulaTools(new ActivityDepartmentInformationService(new ProductionDepartmentInformationService())) {CountType = CastCountType.CastAndTrainee};
            var count = 0d;
            var castShift = ts_DataTimeAccount_C.GetCastShift(Department.OwnerGroup.Modul);
            if (castShift == null)
            {
                return string.Empty;
            }

            // The cast shift settings are cast directly, so settings of another type throw an
            // InvalidCastException.
            var settings = (CastShiftFormulaSettings) castShift.Settings;
            // A null type list compares as not equal to true and counts as not contained. Only the
            // first status item is checked.
            if (settings.CountAsServiceStatusTypes?.Contains(statusItems.First().StatusTyp) == true)
            {
                // The counter is seeded with the contract at 0 because the calculation updates it
                // through the ref parameter.
                var eventCounter = new Dictionary<ts_DataContract, double>
                {
                    {firstContract.Contract, 0}
                };
                helper.CalculateWithSickAverage(
                    new CastFormulaParameter() {CountType = CastCountType.CastAndTrainee},
                    new Zeitraum(activityOrPeriodCol.Period.Start),
                    new[] {firstContract.Contract},
                    Department,
                    settings,
                    ref eventCounter,
                    activityOrPeriodCol.Activity);
                // A missing key leaves count at 0, which yields an empty result.
                eventCounter.TryGetValue(firstContract.Contract, out count);
            }

            return count <= 0 ? string.Empty : count.ToString();
        }

        /// <summary>
        /// True when any status of the cell has a non-empty summary. The arguments are passed to
        /// GetPersStatus in row, column order.
        /// </summary>
        private Boolean HasNotes(Int32 col, Int32 row)
        {
            return GetPersStatus(row, col).Any(n => !string.IsNullOrEmpty(n.Summary));
        }

        #endregion

        private void tsmiShowCastStatus_Click(Object sender, EventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// Writes the production note into the top-left cell. Outside production mode, or with
        /// department, season or production missing, the cell still gets the note style but an
        /// empty string.
        /// </summary>
        private void UpdateProductionNoteCell()
        {
            //Update note des Inszenierungsestremes
            if (fg.Cols.Count == 0 || fg.Rows.Count == 0)
            {
                return;
            }

            var selectedProductionOrWeeks = ProductionOrWeeks.Week;
            Object tag = tsbtnProductionOrWeek.Tag;
            if (tag != null)
            {
                selectedProductionOrWeeks = (ProductionOrWeeks) tag;
            }

            var dep = Department;
            var season = Season;
            var prod = Production;

            var note = string.Empty;
            // The production-level data, requested with a null season, comes first: Note, then
            // Note2. The season-specific Note and Note2 follow, and each non-empty text goes on
            // its own line.
            if (selectedProductionOrWeeks == ProductionOrWeeks.Production && dep != null && season != null && prod != null)
            {
                var departmentData = m_productionDepartmentInformationService.GetProductionDepartmentData(prod, dep, null);
                if (departmentData != null)
                {
                    if (!string.IsNullOrEmpty(departmentData.Note))
                    {
                        note = departmentData.Note;
                    }

                    if (!string.IsNullOrEmpty(departmentData.Note2))
                    {
                        note = note.AddLine(departmentData.Note2);
                    }
                }

                var departmentSeasonData = m_productionDepartmentInformationService.GetProductionDepartmentData(prod, dep, season);
                if (departmentSeasonData != null)
                {
                    if (!string.IsNullOrEmpty(departmentSeasonData.Note))
                    {
                        note = note.AddLine(departmentSeasonData.Note);
                    }

                    if (!string.IsNullOrEmpty(departmentSeasonData.Note2))
                    {
                        note = note.AddLine(departmentSeasonData.Note2);
                    }
                }
            }

            fg.SetCellStyle(0, 0, m_productionNoteStyle);
            fg.SetData(0, 0, note);
        }

        private void tsmiEnableProductionRoleFilter_Click(Object sender, EventArgs e)
        {
            RefreshData();
        }

        private void tsmiShowRoleNotes_Click(Object sender, EventArgs e)
        {
            RefreshData();
        }

        /// <summary>
        /// The suspend flag lets code that collapses nodes itself skip saving each change.
        /// </summary>
        private void fg_AfterCollapse(Object sender, RowColEventArgs e)
        {
            if (m_suspendAfterCollapseEvent)
            {
                return;
            }

            SaveNodeState(e);
        }

        /// <summary>
        /// Persists a node's collapsed state, only in production mode with a production and
        /// department set, and only for node rows.
        /// </summary>
        private void SaveNodeState(RowColEventArgs e)
        {
            if (m_productionOrWeeksValue != ProductionOrWeeks.Production)
            {
                return;
            }

            if (Production == null || Department == null)
            {
                return;
            }

            var row = fg.Rows[e.Row];
            if (!row.IsNode)
            {
                return;
            }

            var id = string.Empty;
            // A work-area node gets "WA_{id}". A deeper node whose user data is an int level takes
            // the nearest work area above it, so work area 12 at level 2 gives "WA_12_LVL_2".
            // Other node data yields no id and nothing is saved.
            if (row.UserData is ts_DataWorkArea workArea)
            {
                id = GetNodeId(workArea);
            }
            else if (row.UserData is int nodeLevel)
            {
                var nodesWorkArea = FindWorkArea(e.Row);
                if (nodesWorkArea == null)
                {
                    return;
                }

                id = GetNodeId(nodesWorkArea, nodeLevel);
            }

            if (string.IsNullOrEmpty(id))
            {
                return;
            }

            // Collapsing adds the id and expanding removes it. The whole set is then stored for
            // this department and production.
            if (row.Node.Collapsed)
            {
                m_collapsedNodes.Add(id);
            }
            else
            {
                m_collapsedNodes.Remove(id);
            }

            // The shared settings info gets its context set right before each save, so it always
            // matches the current department and production.
            CollapsedNodesSettingsInfo.Context = GetCollapsedNodesSettingsContext(Department, Production);
            m_settingsService.SetUserSetting(CollapsedNodesSettingsInfo, m_collapsedNodes.ToArray());
        }

        /// <summary>
        /// Department 5 with production 17 gives "d5p17".
        /// </summary>
        private string GetCollapsedNodesSettingsContext(ts_DataDepartment department, ts_DataProduction production)
        {
            return $"d{department.DepartmentId}p{production.ProductionId}";
        }

        /// <summary>
        /// Scans upward from rowIndex, including that row itself, to row 0. Returns null when no
        /// work-area row lies above.
        /// </summary>
        [CanBeNull]
        private ts_DataWorkArea FindWorkArea(Int32 rowIndex)
        {
            for (var i = rowIndex; i >= 0; i--)
            {
                if (fg.Rows[i].UserData is ts_DataWorkArea workArea)
                {
                    return workArea;
                }
            }

            return null;
        }

        private string GetNodeId(ts_DataWorkArea workArea, Int32 nodeLevel)
        {
            return $"{GetNodeId(workArea)}_LVL_{nodeLevel}";
        }

        private string GetNodeId(ts_DataWorkArea workArea)
        {
            return $"WA_{workArea.WorkAreaId}";
        }

        /// <summary>
        /// Ctrl+C copies cast if copying is possible, and Ctrl+V pastes unless cast is read-only.
        /// Both are marked handled even when not allowed. F5 reloads under a wait cursor, Ctrl+T
        /// and Alt+H go to today, and Ctrl+G asks for a date. The base method runs afterwards in
        /// every case.
        /// </summary>
        protected override void ProcessShortCutDown(ShortCutEventArgs e)
        {
            var key = e.KeyCode;
            if (key == (Keys.Control | Keys.C))
            {
                if (IsCopyCastPossible)
                {
                    CopyCastToClipboard(fg.GetSelections());
                }

                e.Handled = true;
            }

            if (key == (Keys.Control | Keys.V))
            {
                if (!IsCastReadonly)
                {
                    PasteCastFromClipboard(fg.GetSelections());
                }

                e.Handled = true;
            }

            if (key == Keys.F5)
            {
                using (new WaitCursor())
                {
                    RefreshData();
                }

                e.Handled = true;
            }

            if (key == (Keys.Control | Keys.T) || key == (Keys.Alt | Keys.H))
            {
                GotoToday();
                e.Handled = true;
            }

            if (key == (Keys.Control | Keys.G))
            {
                GoToDate();
                e.Handled = true;
            }

            base.ProcessShortCutDown(e);
        }

        private void tsmiDisplayReplacements_Click(object sender, EventArgs e)
        {
            RefreshData();
        }

        private void tsmiShowAllCasts_Click(object sender, EventArgs e)
        {
            RefreshData();
        }

    }
}
