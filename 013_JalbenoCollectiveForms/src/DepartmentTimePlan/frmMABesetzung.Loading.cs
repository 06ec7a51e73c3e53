/*
 * Sets up and fills the department staffing grid for one department, either for one production in
 * a season or for a plain period. LoadLayoutSettings wires the production and season lookups and
 * the filter menus, and restores the disposition settings and the display-style submenu from user
 * settings. FillGrid builds a DepartmentTimePlanManager through LoadManager, which first copies
 * the current menu states into the shared disposition settings. It then rebuilds formula results,
 * grid styles, columns and rows, writes the cell data and the work-area need sums, and restores
 * collapsed tree nodes. Later menu or lookup changes call RefreshData or reload productions and
 * the period.
 */
using C1.Win.C1FlexGrid;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Notifications;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas.Formulas;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Enums;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Extensions;
using Jalbeno.Framework.Localization;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    public partial class frmMABesetzung :
        ViewBase,
        IConfigurable<IViewConfiguration>
    {
        #region DisplaySettings

        /// <summary>
        /// Runs once during setup: it configures both lookup editors, restores menu check states
        /// and builds the display-style submenu, so it must run before the grid is first filled.
        /// </summary>
        private void LoadLayoutSettings()
        {
            // Productions Combobox initialisieren
            tscboProductions.LookUpEditControl.Properties.DisplayMember = nameof(ts_DataProduction.Title);
            // The production list shows Title and Identifier side by side without a header row,
            // while the closed editor shows only the Title.
            tscboProductions.LookUpEditControl.Properties.ShowHeader = false;
            tscboProductions.LookUpEditControl.Properties.Columns.Add(new LookUpColumnInfo(nameof(ts_DataProduction.Title)) { Width = 140 });
            tscboProductions.LookUpEditControl.Properties.Columns.Add(new LookUpColumnInfo(nameof(ts_DataProduction.Identifier)) { Width = 80 });
            // Selecting a production stores it in Production and reloads the grid through
            // Production_EditValueChanged.
            tscboProductions.LookUpEditControl.EditValueChanged += Production_EditValueChanged;

            // Seasons Combobox initialisieren
            tscboSeasons.LookUpEditControl.Properties.DisplayMember = nameof(ts_DataSeason.Name);
            tscboSeasons.LookUpEditControl.Properties.ShowHeader = false;
            tscboSeasons.LookUpEditControl.Properties.Columns.Add(new LookUpColumnInfo(nameof(ts_DataSeason.Name)));
            // Only the seasons from the basic cache for the current user are offered.
            tscboSeasons.LookUpEditControl.Properties.DataSource = Jalbeno.DataClasses.Global.ts_evt.BasicCache.SeasonsOfCurrentUser;
            // Changing the season reloads the productions and the main period, not the grid
            // itself.
            tscboSeasons.LookUpEditControl.EditValueChanged += Season_EditValueChanged;

            // Both filter menus start from per-user booleans stored under this form's name and the
            // menu item's name.
            tsmiEnableProductionContractFilter.Checked = Jalbeno.DataClasses.ts_DataSetting_C.GetUserSetting<bool>(Name, tsmiEnableProductionContractFilter.Name);
            tsmiEnableProductionRoleFilter.Checked = Jalbeno.DataClasses.ts_DataSetting_C.GetUserSetting<bool>(Name, tsmiEnableProductionRoleFilter.Name);

            #region Disposition

            // Disposition seetings laden
            m_collectivDispositionSettings =
                m_settingsService.GetUserSetting<CollectivDispositionSettings>(m_displaySettings);
            // If the settings service has no stored disposition object, one is built from the
            // older per-menu user settings, so earlier choices carry over. Only role notes default
            // to true when unset, and cast status always starts off.
            if (m_collectivDispositionSettings == null)
            {
                m_collectivDispositionSettings = new CollectivDispositionSettings
                {
                    DisplayBonus =
                        m_settingsService.GetUserSetting<bool>(new SettingsInfo()
                        {
                            Key = "DisplayBonuses",
                            Section = "Disposition"
                        }, false),
                    DisplayCastNotes =
                        DataClasses.ts_DataSetting_C.GetUserSetting<bool>(Name, tsmiShowCastNotes.Name),
                    DisplayReplacements =
                        DataClasses.ts_DataSetting_C.GetUserSetting<bool>(Name, tsmiDisplayReplacements.Name),
                    DisplayCastStatus = false,
                    DisplayRoleNotes =
                        Jalbeno.DataClasses.ts_DataSetting_C.GetUserSetting<bool>(Name, tsmiShowRoleNotes.Name, true),
                    EnsembleCastDisplayStyle =
                        DataClasses.ts_DataSetting_C.GetUserSetting<EnsembleCastDisplayStyle>(Name,
                            tsmiDisplayStyle.Name)
                };
            }

            // The menu items mirror the loaded settings; from here on the menus hold the state,
            // and UpdateCollectiveDispositionSettings copies it back before each load.
            tsmiDisplayReplacements.Checked = m_collectivDispositionSettings.DisplayReplacements;
            tsmiDisplayBonuses.Checked = m_collectivDispositionSettings.DisplayBonus;
            tsmiShowCastNotes.Checked = m_collectivDispositionSettings.DisplayCastNotes;
            tsmiShowRoleNotes.Checked = m_collectivDispositionSettings.DisplayRoleNotes;
            tsmiShowCastStatus.Checked = m_collectivDispositionSettings.DisplayCastStatus;
            tsmiShowAllCasts.Checked = m_collectivDispositionSettings.ShowAllCasts;
            tsmiShowActivitiesWithoutKollectiv.Checked = m_collectivDispositionSettings.ShowActivitiesWithoutCollective;
            #endregion

            // Adds one submenu item per EnsembleCastDisplayStyle value, with the display text as
            // its caption and the enum value as its Tag, which RefreshDisplayStyleMenu and
            // tsmiDisplayStyle_Click compare against.
            foreach (var s in Jalbeno.Framework.Tools.ts_Tools.EnumToList<EnsembleCastDisplayStyle>())
            {
                var tsi = new ToolStripMenuItem(s.Value) { Tag = s.Key };
                // The entry that matches the stored style is checked, and the parent menu takes
                // its caption and Tag, so the parent always shows the current choice.
                if (s.Key == m_collectivDispositionSettings.EnsembleCastDisplayStyle)
                {
                    tsmiDisplayStyle.Text = m_collectivDispositionSettings.EnsembleCastDisplayStyle.ConvertToString();
                    tsmiDisplayStyle.Tag = m_collectivDispositionSettings.EnsembleCastDisplayStyle;
                    tsi.CheckState = CheckState.Checked;
                }
                // Every generated item shares one click handler, which tells the items apart by
                // their Tag.
                tsi.Click += tsmiDisplayStyle_Click;
                tsmiDisplayStyle.DropDownItems.Add(tsi);
            }
        }
        #endregion

        #region Event-Handler

        /// <summary>
        /// Handles a click on any display-style subitem by copying its Tag and caption onto the
        /// parent menu, moving the check mark, and reloading.
        /// </summary>
        private void tsmiDisplayStyle_Click(object sender, EventArgs e)
        {
            var currentItem = sender as ToolStripMenuItem;
            // Clicks from anything other than a menu item are ignored.
            if (currentItem == null)
                return;
            tsmiDisplayStyle.Tag = currentItem.Tag;
            tsmiDisplayStyle.Text = currentItem.Text;
            // The check marks are refreshed before RefreshData so the menu already shows the new
            // style while the grid reloads.
            RefreshDisplayStyleMenu();
            RefreshData();
        }

        /// <summary>
        /// Returns a column width in pixels for the current display style: 60 for casts only and
        /// any unlisted value, 100 for casts with roles and 80 for roles per cast.
        /// </summary>
        private int GetDisplayStyleWidth()
        {
            switch (DisplayStyle)
            {
                case EnsembleCastDisplayStyle.CastsOnly:
                default:
                    return 60;
                case EnsembleCastDisplayStyle.CastsWithRoles:
                    return 100;
                case EnsembleCastDisplayStyle.RolesPerCast:
                    return 80;
            }
            
        }

        /// <summary>
        /// Checks only the subitem whose Tag matches the parent's Tag. The static Equals compares
        /// the boxed enum values by value, where == on object would compare references.
        /// </summary>
        private void RefreshDisplayStyleMenu()
        {
            // The foreach cast assumes every dropdown entry is a ToolStripMenuItem, which holds
            // for the items added in LoadLayoutSettings.
            foreach (ToolStripMenuItem b in tsmiDisplayStyle.DropDownItems)
                b.Checked = Equals(b.Tag, tsmiDisplayStyle.Tag);
        }

        private void Production_EditValueChanged(object sender, EventArgs e)
        {
            // The as cast leaves Production null when nothing is selected, and LoadManager then
            // returns null in production mode, so FillGrid keeps the previous grid.
            Production = tscboProductions.LookUpEditControl.EditValue as ts_DataProduction;
            RefreshData();
        }

        private void Season_EditValueChanged(object sender, EventArgs e)
        {
            // Productions are reloaded before the period so both match the newly chosen season.
            LoadProductions();
            LoadPeriod();
        }

        /// <summary>
        /// Moves the period manager's main period to the selected season's period; with no season
        /// the current period stays unchanged.
        /// </summary>
        private void LoadPeriod()
        {
            var season = Season;
            if (season != null)
            {
                m_periodManager.MainPeriod = season.Period;
            }
        }
        private void LoadDepartments()
        {
            // The id of the department shown last is read from user settings and re-selected below
            // if it is still offered.
            int lastShown = DataClasses.ts_DataSetting_C.GetUserSetting<int>(Name, tsActionsDivision.Name);

            // View Settings for Modules
            var cvsList =
                Dependency
                    .ResolveAll<IEnsembleCastViewSettings>()
                    .ToDictionary(n => n.Modul);

            // Only departments whose owner group module has a registered IEnsembleCastViewSettings
            // get a menu entry. ToDictionary throws if two registrations share one Modul.
            foreach (var department in Jalbeno.DataClasses.Global.ts_evt.BasicCache.DepartmentOfCurrentUser
                                                        .Where(n => cvsList.ContainsKey(n.OwnerGroup.Modul)))
            {
                // Each department becomes a dropdown entry, named after the department and
                // carrying the department object in its Tag for SetDepartment.
                var tsi = tsActionsDivision.DropDown.Items.Add(department.Name);
                tsi.Name = department.Name;
                tsi.Tag = department;
                if (department.DepartmentId == lastShown)
                    SetDepartment(tsi);
            }
        }

        /// <summary>
        /// Resets the grid's styles and its layout to one fixed header row, one frozen row and one
        /// fixed column. FillGrid runs it on every load, before columns and rows are added.
        /// </summary>
        private void InitGrid()
        {
            // The focused cell looks like the selection, and alternate rows look like normal rows,
            // so the grid shows neither a separate focus colour nor row banding.
            fg.Styles.Focus.BackColor = fg.Styles.Highlight.BackColor;
            fg.Styles.Focus.ForeColor = fg.Styles.Highlight.ForeColor;
            fg.Styles.Alternate.BackColor = fg.Styles.Normal.BackColor;
            fg.Styles.Frozen.BackColor = Color.AliceBlue;

            // Sum-Darstellung
            {
                // The sum styles stack their content and have no borders. The canceled, over, OK
                // and under variants inherit from this base, so a change here reaches all of them.
                var sumStyle = fg.Styles.Add(StyleSum, fg.Styles.Frozen);
                sumStyle.Display = DisplayEnum.Stack;
                sumStyle.Border.Direction = BorderDirEnum.Both;
                sumStyle.Border.Style = BorderStyleEnum.None;

                var sumCanceledStyle = fg.Styles.Add(StyleSumCanceled, sumStyle);
                // Canceled activities keep the base sum look but with struck-through text.
                sumCanceledStyle.Font = new Font(sumCanceledStyle.Font, sumCanceledStyle.Font.Style | FontStyle.Strikeout);

                var sumOverStyle = fg.Styles.Add(StyleSumOver, sumStyle);
                // The over and under styles both use the same red text and differ only by key; OK
                // uses green.
                sumOverStyle.ForeColor = Color.Tomato;
                var sumOKStyle = fg.Styles.Add(StyleSumOK, sumStyle);
                sumOKStyle.ForeColor = Color.Green;

                var sumDefectStyle = fg.Styles.Add(StyleSumUnder, sumStyle);
                sumDefectStyle.ForeColor = Color.Tomato;
            }

            // Datum Header
            {
                // Date headers derive from the fixed style, centered and bold; holiday and Sunday
                // headers add background colours from the colour service.
                var dateHeader = fg.Styles.Add(StyleDate, fg.Styles.Fixed);
                dateHeader.TextAlign = TextAlignEnum.CenterCenter;
                dateHeader.Font = new Font(fg.Font, FontStyle.Bold);

                var holidayStyle = fg.Styles.Add(StyleHoliday, dateHeader);
                holidayStyle.BackColor =
                    m_colorService.GetSystemColor(SystemColorType.Holiday);
                holidayStyle.Font = new Font(fg.Font, FontStyle.Bold);

                var sundayStyle = fg.Styles.Add(StyleSunday, dateHeader);
                sundayStyle.BackColor =
                    m_colorService.GetSystemColor(SystemColorType.Sunday);
                sundayStyle.Font = new Font(fg.Font, FontStyle.Bold);
            }

            fg.Styles.Normal.TextAlign = TextAlignEnum.CenterCenter;
            // Cells without a contract take the background of the fixed header cells so they read
            // as inactive.
            var ncStyle = fg.Styles.Add(StyleNoContract, fg.Styles.Normal);
            ncStyle.BackColor = fg.Styles.Fixed.BackColor;

            fg.Styles.Fixed.TextAlign = TextAlignEnum.LeftCenter;

            // Verbindung
            fg.AllowMerging = AllowMergingEnum.Custom;
            fg.AllowEditing = false;

            // Partner
            {
                fg.MergedRanges.Clear();
            }

            // Dim fixedrows 
            // Wieso 2 Zeilen ?! 1 Zeile für die Daten 1xAuff , 2. Zeile für die Rolle-Namen
            fg.Rows.Count = 2; // Erzwingt Border
            // Two rows in total with one fixed and one frozen means the first data row stays
            // visible while scrolling. The note above says this also forces the border.
            fg.Rows.Fixed = 1;
            fg.Rows.Frozen = 1;
            fg.Cols.Count = 1;
            fg.Cols.Fixed = 1;
            // The default row height of 17 is scaled for the screen DPI.
            fg.Rows.DefaultSize = this.GetDpiAwareY(17);
        }

        /// <summary>
        /// Returns a grid style derived from originalStyle with the given font style and colours.
        /// It is cached by a name built from both hash codes, so each combination is added to the
        /// grid only once, for example under a name like 12345_678.
        /// </summary>
        private CellStyle GetCachedStyle(C1FlexGrid grid, CellStyle originalStyle, FontStyleAndColor fontStyleAndColor)
        {
            string cachedStyleName = originalStyle.GetHashCode().ToString() + "_" + fontStyleAndColor.GetHashCode();

            // A cache hit returns the style already registered in the grid, without adding a new
            // one.
            if (m_cachedStyles.TryGetValue(cachedStyleName, out var cachedStyle) == true)
            {
                return cachedStyle;
            }

            cachedStyle = grid.Styles.Add(cachedStyleName, originalStyle);
            cachedStyle.Font = new Font(cachedStyle.Font, fontStyleAndColor.FontStyle);

            // Styles based on the highlight style keep their selection colours; for the others
            // only the colours that are not empty replace the inherited ones.
            if (originalStyle.Name != grid.Styles.Highlight.Name)
            {
                if (!fontStyleAndColor.Colors.IsForeColorEmpty)
                {
                    cachedStyle.ForeColor = fontStyleAndColor.Colors.ForeColor;
                }

                if (!fontStyleAndColor.Colors.IsBackColorEmpty)
                {
                    cachedStyle.BackColor = fontStyleAndColor.Colors.BackColor;
                }
            }


            m_cachedStyles.Add(cachedStyleName, cachedStyle);
            return cachedStyle;
        }

        #endregion

        #region Methods

        /// <summary>
        /// <param name="department">Die Abteilung für die die Besetzung angezeigt werden sol</param>
        /// <param name="period">Der Zeitraum in den die Auffüge geladen werden sollen</param>
        /// <param name="season">Die Saison zu der diese Auffü gehören</param>
        /// </summary>
        private void FillGrid(ts_DataDepartment department, Zeitraum period, [CanBeNull] ts_DataSeason season)
        {
            // The wait cursor is reset when the using block ends, also on the early return below.
            using (new WaitCursor())
            {
                // A null manager means the production or season is missing; the method then
                // returns and the grid and m_manager keep their previous contents.
                var manager = LoadManager(department, period, season, tsmiShowCanceledActivities.Checked);

                if (manager == null)
                    return;

                m_manager = manager;

                // The order matters: the formulas need the new m_manager, InitGrid resets the
                // layout, columns and rows must exist before data is written, and node states need
                // the finished rows.
                InitCalculatedColumns();
                InitGrid();
                InitColumns();
                InitRows();

                FillGridData();

                SetupNodeState();
            }
        }

        /// <summary>
        /// Builds a manager for the department. In production mode it uses the season's period and
        /// the selected production, and returns null when either is missing. Otherwise it uses the
        /// given period with no production and no role filter.
        /// </summary>
        [CanBeNull]
        private DepartmentTimePlanManager LoadManager(ts_DataDepartment department, Zeitraum period,
            [CanBeNull] ts_DataSeason season, bool loadCanceledActivities = true)
        {
            // The menu states are copied into the shared disposition settings first, so the new
            // manager sees the current choices.
            UpdateCollectiveDispositionSettings();
            if (m_productionOrWeeksValue == ProductionOrWeeks.Production)
            {
                if (season == null || Production == null)
                    return null;

                // Roles are filtered only if the view setting offers the filter and the user
                // enabled it in the menu.
                var filterRolesByUserSettings = m_viewSetting.IsProductionRoleFilterAvailable && tsmiEnableProductionRoleFilter.Checked;

                return new DepartmentTimePlanManager(department,
                                                     m_castViewService.CastService,
                                                     season.Period, Production, m_collectivDispositionSettings,
                                                     m_settings.WorkAreas, tsmiEnableProductionContractFilter.Checked,
                                                     filterRolesByUserSettings, tsmiShowAllCasts.Checked, loadCanceledActivities,
                                                     tsmiShowActivitiesWithoutKollectiv.Checked, SelectedActivityTypes, colorService: m_colorService, activityDepartmentInformation: m_activityDepartmentInformation);
            }

            return
                new DepartmentTimePlanManager(department, m_castViewService.CastService, period, null,
                    m_collectivDispositionSettings, m_settings.WorkAreas,
                    tsmiEnableProductionContractFilter.Checked, false, tsmiShowAllCasts.Checked, loadCanceledActivities, tsmiShowActivitiesWithoutKollectiv.Checked, SelectedActivityTypes, colorService: m_colorService, activityDepartmentInformation: m_activityDepartmentInformation);
        }

        /// <summary>
        /// Copies every display menu state, plus the current display style, into the disposition
        /// settings object that LoadManager passes to the manager.
        /// </summary>
        private void UpdateCollectiveDispositionSettings()
        {
            m_collectivDispositionSettings.DisplayReplacements = tsmiDisplayReplacements.Checked;
            m_collectivDispositionSettings.DisplayBonus = tsmiDisplayBonuses.Checked;
            m_collectivDispositionSettings.DisplayCastNotes = tsmiShowCastNotes.Checked;
            m_collectivDispositionSettings.DisplayRoleNotes = tsmiShowRoleNotes.Checked;
            m_collectivDispositionSettings.DisplayCastStatus = tsmiShowCastStatus.Checked;
            m_collectivDispositionSettings.EnsembleCastDisplayStyle = DisplayStyle;
            m_collectivDispositionSettings.ShowAllCasts = tsmiShowAllCasts.Checked;
            m_collectivDispositionSettings.ShowActivitiesWithoutCollective = tsmiShowActivitiesWithoutKollectiv.Checked;
        }

        /// <summary>
        /// Restores collapsed tree nodes, only in production mode and only when a production and a
        /// department are set.
        /// </summary>
        private void SetupNodeState()
        {
            if (m_productionOrWeeksValue != ProductionOrWeeks.Production)
            {
                return;
            }

            if (Production == null || Department == null)
            {
                return;
            }

            // The stored list of collapsed node ids is kept per department and production, so the
            // context must be set before the setting is read.
            CollapsedNodesSettingsInfo.Context = GetCollapsedNodesSettingsContext(Department, Production);
            m_collapsedNodes = m_settingsService
                .GetUserSetting<List<string>>(CollapsedNodesSettingsInfo, new List<string>())
                .ToHashSet();

            // The flag is set while node states are applied in code and cleared after the loop.
            m_suspendAfterCollapseEvent = true;

            ts_DataWorkArea currentWorkArea = null;
            foreach (C1.Win.C1FlexGrid.Row row in fg.Rows)
            {
                if (!row.IsNode)
                {
                    continue;
                }

                // A work-area row sets the work area for the contract node rows that follow it,
                // and its own id decides whether it is collapsed.
                if (row.UserData is ts_DataWorkArea wa)
                {
                    currentWorkArea = wa;
                    string expectedNodeId = GetNodeId(wa);
                    row.Node.Collapsed =
                        m_collapsedNodes.Contains(expectedNodeId);
                    continue;
                }

                switch (row.UserData)
                {
                    // Contract node rows carry the contract id as an int. Their node id combines
                    // it with the last work area seen, and any that come before the first
                    // work-area row are left unchanged.
                    case int contractId:
                        if (currentWorkArea != null)
                        {
                            string exprectedNodeId = GetNodeId(currentWorkArea, contractId);
                            row.Node.Collapsed =
                                m_collapsedNodes.Contains(exprectedNodeId);
                        }

                        break;
                }
            }

            m_suspendAfterCollapseEvent = false;
        }

        /// <summary>
        /// Payment codes count as displayed only when the bonus menu is both enabled and checked.
        /// </summary>
        private bool DisplayPaymentCodes => tsmiDisplayBonuses.Enabled && tsmiDisplayBonuses.Checked;

        private void InitCalculatedColumns()
        {
            // Each formula of the department gets the manager's period, its casts grouped by
            // contract and the department.
            var model = new CastCountingFormulaModel()
            {
                Period = m_manager.Period,
                ContractsWithCasts = m_manager.GetCastByContract(),
                Department = m_manager.Department
            };

            foreach (var formulaConfig in Department.FormulaConfigurations)
            {
                // Reset comes before Calculate so the results from an earlier load do not carry
                // over; SetSumInGrid later reads the values per contract.
                formulaConfig.Formula.Reset();
                formulaConfig.Formula.Calculate(model, formulaConfig.FormulaParameter);
            }
        }

        private void FillGridData()
        {
            // Cell data is written before the formula sums.
            InitData();
            SetSumInGrid();
        }

        private void InitData()
        {
            // Scans every data column, skipping fixed and frozen columns and rows, and fills only
            // cells in contract rows.
            for (int c = fg.Cols.Fixed + fg.Cols.Frozen; c < fg.Cols.Count; c++)
            {
                var col = fg.Cols[c].UserData as ActivityOrPeriodCol;
                for (int r = fg.Rows.Fixed + fg.Rows.Frozen; r < fg.Rows.Count; r++)
                {
                    if (fg.Rows[r].UserData is ts_DataContractDepartment contract)
                    {
                        SetCell(r, c, col, contract);
                    }
                }
                // After an activity column is filled, its work-area sums are updated. Columns
                // without an activity get no sums.
                if (col?.Activity != null)
                    UpdateWorkAreaSums(c, col.Activity);
            }
        }

        /// <summary>
        /// Updates the sum cell in every work-area row for one column. The row index comes from
        /// m_workAreaRowDic.
        /// </summary>
        private void UpdateWorkAreaSums(int col, ts_DataActivity auff = null)
        {
            foreach (var workArea in
                                m_manager.CastPerAuffManager.WorkAreaContracts.Select(g => g.Key))
            {
                UpdateWorkAreaSum(m_workAreaRowDic[workArea].Index, col, auff, workArea);
            }
        }

        /// <summary>
        /// Writes the cast count for one activity and work area, adding the need in brackets when
        /// one is set, and colours the cell by comparing the two.
        /// </summary>
        private void UpdateWorkAreaSum(int row, int col, ts_DataActivity auff = null, ts_DataWorkArea workArea = null)
        {
            // Bei den Listenformularen wird keine Anzahl gepflegt da diese nicht benötigt wird.
            if (m_manager.WorkAreaNeedsDict.Count == 0)
                return;

            // Without arguments, the activity is taken from the header cell of the column and the
            // work area from the row; the method stops if either is missing.
            if (auff == null)
            {
                if ((auff = fg.GetUserData(0, col) as ts_DataActivity) == null)
                    return;
            }

            if (workArea == null)
            {
                if ((workArea = fg.Rows[row].UserData as ts_DataWorkArea) == null)
                    return;
            }

            var sum = m_manager.CastPerAuffManager.GetActivityWorkAreaSum(auff, workArea);
            // No stored need for this pair means the cell is left as it is.
            if (!m_manager.WorkAreaNeedsDict.TryGetValue((auff.ActivityId, workArea.WorkAreaId),
                out var need))
                return;

            var needCount = need.Item1;
            // For example, 3 casts against a need of 5 are written as "3 (5)". With a need of 0,
            // only "3" is written.
            if (needCount > 0)
            {
                fg.SetData(row, col, $@"{sum} ({needCount})");
            }
            else
            {
                fg.SetData(row, col, sum.ToString());
            }

            string key;
            if (auff.IsCanceled)
            {
                key = StyleSumCanceled;
            }
            else
            {
                // Traced: sum 6 and need 4 gives StyleSumUnder; sum 3 and need 5 gives
                // StyleSumOver; sum 4 and need 4 gives StyleSumOK; sum 0 and need 0 gives
                // StyleSum. Canceled activities always use StyleSumCanceled.
                if (sum > 0 && needCount > 0 && needCount < sum)
                    key = StyleSumUnder;
                else if (sum >= 0 && needCount > 0 && needCount > sum)
                    key = StyleSumOver;
                else if (sum > 0 && needCount == sum)
                    key = StyleSumOK;
                else
                    key = StyleSum;
            }

            fg.SetCellStyle(row, col, fg.Styles[key]);
        }

        /// <summary>
        /// Nimmt das Arbeitsbereich-Object und liefert die passende Zeile im grid zurück.
        /// </summary>
        /// <param name="workArea"></param>
        /// <returns></returns>
        [CanBeNull]
        private Row GetRowFromWorkArea(ts_DataWorkArea workArea)
        {
            // Searches the data rows in order and returns the first one whose UserData is this
            // exact work-area object, or null if there is none.
            for (int r = fg.Rows.Fixed + fg.Rows.Frozen; r < fg.Rows.Count; r++)
            {
                var wa = fg.Rows[r].UserData as ts_DataWorkArea;
                if (wa == null)
                    continue;
                if (wa == workArea)
                    return fg.Rows[r];
            }

            return null;
        }

        /// <summary>
        /// Writes the formula results for each contract row from rowStart to rowEnd, both included.
        /// </summary>
        private void SetSumInGrid(int rowStart, int rowEnd)
        {
            for (int r = rowStart; r <= rowEnd; r++)
            {
                if (!(fg.Rows[r].UserData is ts_DataContractDepartment contract))
                    continue;

                // The results start at the first non-fixed column, one column per formula
                // configuration, in the department's order.
                int col = fg.Cols.Fixed;
                foreach (var formulaConfig in Department.FormulaConfigurations)
                {
                    var sum = Convert.ToDouble(formulaConfig.Formula.GetValue(contract.Contract));

                    fg.SetData(r, col, sum.ToString("0.##"));
                    fg.Cols[col].Style = fg.Styles.Frozen;

                    // SetStyle runs after the frozen column style is set, so any cell style it
                    // sets shows over the column style.
                    SetStyle(formulaConfig, contract, r, col);

                    col++;
                }
            }
        }
        #endregion
    }
}
