/*
 * Supports copying and pasting cast assignments between cells of the department cast grid, builds
 * the grid's right-click menu, and reloads the grid while keeping the scroll position and
 * selection. Grid columns carry an ActivityOrPeriodCol in their UserData and data rows carry a
 * ts_DataContractDepartment, so a cell stands for one activity and one person. The casts for such
 * a cell are read from m_manager.CastPerAuffManager. A copy collects those casts into a
 * CopyCastClipboardData, and GetCopyCastData resolves the stored ids back into live objects. The
 * activity-changed handler keeps asking the user until a department collective is cast, or the
 * user stops, and then calls RefreshData.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Authentication;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using Jalbeno.Framework.Annotations;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.Forms.TaskDialog;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Settings;
using Jalbeno.Dispo.Forms.Activities;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Controls;
using Jalbeno.Framework.Forms.TaskDialog;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Perso.Forms;
using Jalbeno.Perso.Forms.EinsatzPlan;
using Jalbeno.Core.Forms;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    public partial class frmMABesetzung : ViewBase, IConfigurable<IViewConfiguration>
    {
        /// <summary>
        /// Resolves each clipboard entry back to live objects by id. An entry whose activity or
        /// person can no longer be found is skipped, so the result can be shorter than
        /// clipboardData.Data.
        /// </summary>
        private List<CopyCastData> GetCopyCastData(CopyCastClipboardData clipboardData)
        {
            List<CopyCastData> retVal = new();
            foreach (CopyCastClipboardData.CastData castClipboardData in clipboardData.Data)
            {
                ts_DataActivity activity = m_manager.CastPerAuffManager.GetActivity(castClipboardData.ActivityId);
                ts_DataPerson person = m_manager.CastPerAuffManager.GetPerson(castClipboardData.PersonId);
                if ((activity != null) && (person != null))
                {
                    // The cast list comes from the manager's current state for this pair, not from
                    // what was stored at copy time.
                    IList<ts_DataCast> casts = m_manager.CastPerAuffManager.GetCast(activity, person);
                    retVal.Add(new CopyCastData
                    {
                        Person = person, Activity = activity, Cast = casts,
                    });
                }
            }

            return retVal;
        }

        /// <summary>
        /// Gathers the casts of every valid range into one list and skips invalid ranges.
        /// Overlapping ranges add the same cast more than once, because AddRange does not remove
        /// duplicates.
        /// </summary>
        private void CopyCastToClipboard(CellRange[] sourceCellRanges)
        {
            List<ts_DataCast> casts = new();
            foreach (CellRange cr in sourceCellRanges)
            {
                if (cr.IsValid)
                {
                    IEnumerable<ts_DataCast> cellRangeCasts = GetCastInCellRange(cr);
                    casts.AddRange(cellRangeCasts);
                }
            }

            // IsSingleCell is true only for exactly one range that is a single cell, so two
            // single-cell ranges give false. With an empty array, the && stops before
            // sourceCellRanges[0] is read, and Data becomes an empty array.
            ClipboardHelper.SetData(new CopyCastClipboardData
            {
                IsSingleCell = sourceCellRanges.Length == 1 && sourceCellRanges[0].IsSingleCell,
                Data = casts.Select(c => new CopyCastClipboardData.CastData(c)).ToArray(),
            });
        }

        /// <summary>
        /// This is an iterator, so nothing runs until the caller enumerates it. Columns form the
        /// outer loop and rows the inner one, so cols 3..4 by rows 5..6 yields the casts of (3,5),
        /// (3,6), (4,5) and then (4,6).
        /// </summary>
        private IEnumerable<ts_DataCast> GetCastInCellRange(CellRange cr)
        {
            if (!cr.IsValid)
            {
                yield break;
            }

            for (int c = cr.LeftCol; c <= cr.RightCol; c++)
            {
                // Skips columns that are not activity columns, or whose Activity is null, because
                // no cast can be looked up without an activity.
                if (fg.Cols[c].UserData is not ActivityOrPeriodCol apc || apc.Activity == null)
                {
                    continue;
                }

                for (int r = cr.TopRow; r <= cr.BottomRow; r++)
                {
                    // Rows that do not carry a contract, such as header or grouping rows, have no
                    // person and are skipped.
                    if (fg.Rows[r].UserData is not ts_DataContractDepartment contract)
                    {
                        continue;
                    }

                    IList<ts_DataCast> cast = m_manager.CastPerAuffManager.GetCast(apc.Activity, contract.Contract.Person);
                    // Handles both null and empty results, so a cell without cast yields nothing.
                    if (cast == null || cast.IsEmpty())
                    {
                        continue;
                    }

                    foreach (ts_DataCast castInCell in cast)
                    {
                        yield return castInCell;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the bonus-per-activity view using this view's settings and manager. The activity
        /// comes from the menu item's Tag; if the Tag is not a ts_DataActivity, SelectedActivity is
        /// null.
        /// </summary>
        private void OpenActivityBonusOnClick(object sender, EventArgs eventArgs)
        {
            EnsembleCastBonusPerActivityViewConfiguration cfg = new()
            {
                CastViewSettings = m_viewSetting,
                DispoViewSettings = m_settings,
                Manager = m_manager,
                SelectedActivity = m_tsmiOpenActivityBonus.Tag as ts_DataActivity,
            };
            m_viewService.ShowView("Jalbeno.Artistic.EnsembleCastBonusPerActivityView", cfg);
        }

        private void ActivityContextMenuOnActivityChanged(
            object sender, Jalbeno.Dispo.Forms.Activities.ActivityEventHandlerArgs args)
        {
            // Without an activity there is nothing to check, so the handler returns without
            // refreshing the grid.
            if (args.Activity == null)
            {
                return;
            }

            // Create buttons
            Dictionary<int, Tuple<string, Action<ts_DataActivity>>> buttonIndexToHandlerDictionary = new()
            {
                {
                    0,
                    Tuple.Create<string, Action<ts_DataActivity>>(
                        Properties.Resources.frmMABesetzung_CollectiveNotInActivity_CastCollectiveManual,
                        a => m_activityViewService.ShowActivityDetailsDialog(
                            a, Department, null, false, "ActivityCast"))
                },
                {
                    1,
                    Tuple.Create<string, Action<ts_DataActivity>>(
                        Properties.Resources.frmMABesetzung_CollectiveNotInActivity_DeleteActivity,
                        a => m_activityService.DeleteActivity(a))
                },
                {
                    2,
                    Tuple.Create<string, Action<ts_DataActivity>>(
                        Properties.Resources.frmMABesetzung_CollectiveNotInActivity_DoNothing, a =>
                                                                           {
                                                                           })
                },
            };

            // The command button result is used directly as a dictionary key below. The key of
            // each entry must therefore equal the position of its label in the joined
            // CommandButtons string.
            TaskDialogParameters taskDialogParameters = new()
            {
                CommandButtons =
                    buttonIndexToHandlerDictionary.Values.Select(t => t.Item1).JoinToString("|"),
                MainInstructions = string.Format(
                    Properties.Resources.frmMABesetzung_ActivityNotCastedWithCollectiveText,
                    args.Activity, Department),
                MainIcon = eSysIcons.Warning,
                Buttons = eTaskDialogButtons.Cancel |
                          eTaskDialogButtons.Yes,
            };

            // A null result marks the first pass, so the dialog is shown at least once when no
            // collective is cast.
            TaskDialogResult taskDialogResult = null;
            // The loop repeats only after choice 0 (manual cast). After the user edits the cast,
            // the condition is checked again; if a collective member was added, the loop ends,
            // otherwise the dialog comes back. Choices 1 and 2 run their handler and end the loop.
            // If a collective is already cast on entry, no dialog appears at all.
            while (!IsAnyCurrentCollectiveInActivityCast(args.Activity) &&
                   (taskDialogResult == null || taskDialogResult.CommandButtonResult == 0))
            {
                taskDialogResult = m_taskDialogService.ShowTaskDialog(taskDialogParameters);
                // -1 means the dialog was cancelled, so no handler runs.
                if (taskDialogResult.CommandButtonResult == -1)
                {
                    // cancelled
                    break;
                }

                buttonIndexToHandlerDictionary[taskDialogResult.CommandButtonResult].Item2.Invoke(args.Activity);
            }

            // Runs after every outcome, whether the activity was cast, deleted or left unchanged,
            // so the grid shows the current state.
            RefreshData();
        }

        private bool IsAnyCurrentCollectiveInActivityCast([NotNull] ts_DataActivity activity)
        {
            // True if any person in the cast, excluding canceled entries, is also a collective of
            // the current Department, compared by PersonId.
            return activity.GetCastWithoutCanceled().Select(n => n.PersonId)
                .Intersect(Department.DepartmentCollectives.Select(n => n.PersonId)).Any();
        }

        private void RefreshData()
        {
            // Does nothing before the view has loaded or while loading is suppressed, so the grid
            // is not filled half-way through setup.
            if (!m_loaded || m_preventDataLoading)
            {
                return;
            }

            ts_DataDepartment dept = Department;
            // Scroll position and selections are saved before FillGrid, which rebuilds the rows
            // and columns and would otherwise lose them.
            int topRow = fg.TopRow;
            int leftCol = fg.LeftCol;
            CellRange[] selections = fg.GetSelections();
            // The grid is only refilled for a department and a real period. With the base period
            // the old content stays, but the production note cell is still updated.
            if (dept != null && Period != ts_DateTime.BaseDatePeriod)
            {
                FillGrid(dept, Period, Season);
            }

            UpdateProductionNoteCell();

            try
            {
                // If the saved scroll position was in the fixed area (0 or less), the selection
                // and scroll are not restored.
                if (leftCol <= 0 || topRow <= 0)
                {
                    return;
                }

                List<CellRange> crs = new();
                for (int i = 0; i < selections.Length; i++)
                {
                    // Keeps a range that still fits inside the rebuilt grid. Ranges whose bottom
                    // row is now past the last row are dropped.
                    if (selections[i].c2 <= fg.Cols.Count - 1 && selections[i].r2 <= fg.Rows.Count - 1)
                    {
                        crs.Add(selections[i]);
                    }

                    // A range that starts inside the grid but ends past the last column is
                    // clipped. For example, with 10 columns, c1=7 and c2=12 becomes c2 = 12 - (12
                    // - 9) = 9. This cannot overlap with the previous test, because that one needs
                    // c2 to fit.
                    if (selections[i].c1 <= fg.Cols.Count - 1 && selections[i].c2 > fg.Cols.Count - 1 &&
                        selections[i].r2 <= fg.Rows.Count - 1)
                    {
                        selections[i].c2 = selections[i].c2 -
                                           (selections[i].c2 - (fg.Cols.Count - 1));
                        crs.Add(selections[i]);
                    }
                }

                foreach (CellRange cr in crs)
                {
                    fg.SelectMulti(cr);
                }

                fg.TopRow = topRow;
                if (selections.Length > 0)
                {
                    // Scrolls left far enough that the leftmost restored selection is visible,
                    // taking the smaller of the old left column and that selection's column.
                    fg.LeftCol = Math.Min(leftCol, selections.Min(n => n.LeftCol));
                }
            }
            catch
            {
            }
        }

        private void kwMonthPicker1_ValueChanged(object sender, EventArgs e)
        {
            // A new month in the picker reloads the grid for the new period.
            RefreshData();
        }

        [CanBeNull]
        private IEnumerable<ts_DataActivityType> SelectedActivityTypes
        {
            get
            {
                if (tsmiCustomActivityTypeFilter.Checked)
                {
                    // The custom filter resolves stored type names through TreeViewHelper, not the
                    // cached master data list.
                    return TreeViewHelper.GetAuffTypesByNames(m_settings.ActivityTypeFilterData, false, false);
                }

                if (tsmiCategoryPerfAndEndrehersals.Checked)
                {
                    return ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>()
                        .Where(n => n.IsArtistic);
                }

                if (tsmiCategoryPerformance.Checked)
                {
                    return ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>()
                        .Where(n => n.IsPerformance);
                }

                return null;
            }
        }

        private void LoadProductions()
        {
            ts_DataSeason season = Season;
            if (season == null)
            {
                // With no season, the lookup keeps its previous data source.
                return;
            }

            ProductionFilter filter = new() { Season = season, Period = season.Period };
            // Productions are limited to those casting the department's collectives only if the
            // department has any. Otherwise the filter has no person restriction.
            if (Department != null && Department.DepartmentCollectives.Count > 0)
            {
                filter.CastedPersons = Department.DepartmentCollectives.Select(n => n.Person);
            }

            ts_DataProduction_C prodMaster = new(ts_evt.aktConnection, filter, null);
            tscboProductions.LookUpEditControl.Properties.DataSource = prodMaster;
        }

        /// <summary>
        /// Created on first use for the Department current at that moment and not recreated
        /// afterwards. On each access it reloads the work-plan roster when its period differs from
        /// the cast manager's, so callers always get data for m_manager.Period.
        /// </summary>
        private DienstplanManager DienstplanManager
        {
            get
            {
                if (m_dienstplanManager == null)
                {
                    m_dienstplanManager = DienstplanManager.GetManager(Department, null, null);
                }

                if (m_dienstplanManager.Period != m_manager.Period)
                {
                    m_dienstplanManager.LoadData(m_manager.Period, ts_DataRosterType_C.GetArbeitsplan(),
                        m_manager.Period.Start);
                }

                return m_dienstplanManager;
            }
        }

        private void OpenBonusDialog(DateTime day)
        {
            // Opens the daily department view with the bonus page, using one cell per shift for
            // the given day. ShowDialog keeps it modal.
            frmDailyDepartmentDataView form = new(DienstplanManager, day,
                DutyRosterLayoutSettings.ts_CellPerShift.ja,
                typeof(DailyBonusView).FullName, null);
            form.ShowDialog();
        }

        private void OpenBonus_Click(object sender, EventArgs e)
        {
            // Expects a ToolStripMenuItem whose Tag holds a DateTime; any other sender or Tag
            // throws InvalidCastException.
            ToolStripMenuItem tsmi = (ToolStripMenuItem)sender;
            DateTime day = (DateTime)tsmi.Tag;
            OpenBonusDialog(day);
        }

        [LocalizationRequired(true)]
        private void ShowContextMenue(int col, int row)
        {
            // Clicks on fixed header rows or columns (index 0) get no menu.
            if (col <= 0 || row <= 0)
            {
                return;
            }

            if (Department == null)
            {
                return;
            }

            // The menu is rebuilt from scratch on each call, so items from the previous cell do
            // not remain.
            ctmsCast.Items.Clear();
            ToolStripMenuItem menuItem;
            ts_DataContractDepartment contractDept = fg.Rows[row].UserData as ts_DataContractDepartment;
            // The activity is read from the header cell in row 0 of the column, separately from
            // the column's UserData.
            ts_DataActivity act = fg.GetUserData(0, col) as ts_DataActivity;
            // For columns that are not activity or period columns, the menu stays empty because it
            // was already cleared.
            if (fg.Cols[col].UserData is not ActivityOrPeriodCol)
            {
                return;
            }

            // All cast-related items depend on the header cell holding an activity. Period columns
            // only get the contract and status items further down.
            if (act != null)
            {
                bool readOnly = IsCastReadonly;
                if (fg.Rows[row].UserData is ts_DataContractDepartment c)
                {
                    // Canceled casts are included here, so they can still be opened from the menu.
                    IList<ts_DataCast> casts = m_manager.CastPerAuffManager.GetCastWithCanceled(act, c.Contract.Person);
                    if (casts != null)
                    {
                        if (fg.Selection.IsSingleCell)
                        {
                            ToolStripMenuItem tsmiCast = new(Properties.Resources
                                .frmMABesetzung_OpenCast_MenuCaption);
                            // A single cast makes the item directly clickable. Several casts give
                            // one submenu entry per role, and the parent has no click handler. An
                            // empty list gives a parent with neither a handler nor a submenu.
                            if (casts.Count == 1)
                            {
                                tsmiCast.Tag = new CastDetailMenuItemData
                                {
                                    Cast = casts[0],
                                    Row = row,
                                    Col = col,
                                };
                                tsmiCast.Click += TsmiCastOnClick;
                            }
                            else
                            {
                                foreach (ts_DataCast cast in casts)
                                {
                                    ToolStripMenuItem tsmi = new(cast.Role.Name)
                                    {
                                        Tag = new CastDetailMenuItemData
                                        {
                                            Cast = cast,
                                            Row = row,
                                            Col = col,
                                        },
                                    };
                                    tsmi.Click += TsmiCastOnClick;
                                    tsmiCast.DropDownItems.Add(tsmi);
                                }
                            }

                            ctmsCast.Items.Add(tsmiCast);
                        }
                    }


                    // The cast details list is offered for any single selected cell, even when
                    // casts is null.
                    if (fg.Selection.IsSingleCell)
                    {
                        ToolStripMenuItem item = new(Properties.Resources
                            .frmMABesetzung_CastMenuItemCaption);
                        item.Click += tsmiCastDetailsList_Click;
                        ctmsCast.Items.Add(item);
                    }

                    if (casts != null)
                    {
                        menuItem = new ToolStripMenuItem(Properties.Resources
                                .frmMABesetzung_ShowContextMenue_SetBackColor, ImageResources.backcolor)
                        { Enabled = !readOnly, DisplayStyle = ToolStripItemDisplayStyle.ImageAndText };
                        menuItem.Click += SetColor;
                        ctmsCast.Items.Add(menuItem);
                    }
                }

                // Cover items need exactly one cast across the whole selection. With zero or
                // several, no cover menu is added.
                List<ts_DataCast> selectedCasts = GetSelectedCasts().ToList();
                if (selectedCasts.Count == 1)
                {
                    ToolStripMenuItem tsmiCover = new(Properties.Resources
                        .frmMABesetzung_CastCover_MenuCaption);
                    tsmiCover.DropDownItems.AddRange(GetCoverItems(selectedCasts));
                    ctmsCast.Items.Add(tsmiCover);
                }

                if (m_viewSetting.ShowCastStatusMenu)
                {
                    ToolStripItem tsCastStatus = BuildSetCastStatusMenuitems();
                    tsCastStatus.Enabled = !readOnly;
                    ctmsCast.Items.Add(tsCastStatus);
                }

                ctmsCast.Items.Add(new ToolStripSeparator());
                foreach (ToolStripMenuItemEx ts in CreateCastMenuItem(m_viewSetting.Modul))
                {
                    ts.Enabled = !readOnly;
                    ctmsCast.Items.Add(ts);
                }

                ctmsCast.Items.Add(new ToolStripSeparator());

                // Evaluated once when the menu is built. The click handler tests this captured
                // value, not the current state.
                bool isCopyCastEnabled = IsCopyCastPossible;
                ToolStripMenuItem itemCopyCast = new(Properties.Resources
                        .frmMABesetzung_CopyCastMenuItemCaption)
                {
                    Enabled = isCopyCastEnabled,
                };

                itemCopyCast.Click += (o, e) =>
                {
                    if (!isCopyCastEnabled)
                    {
                        return;
                    }

                    CellRange[] cellRanges = fg.GetSelections();
                    CopyCastToClipboard(cellRanges);
                };

                // The shortcut is shown on the item and fires while the menu is open.
                itemCopyCast.ShortcutKeys = Keys.C | Keys.Control;
                ctmsCast.Items.Add(itemCopyCast);


                ToolStripMenuItem itemPasteCast = new(
                    Properties.Resources
                        .frmMABesetzungPasteCastMenuItemCaption)
                {
                    Enabled = !readOnly,
                };

                // Pasting goes into every current selection range, and is refused when the cast
                // was read-only at build time.
                itemPasteCast.Click += (o, e) =>
                {
                    if (readOnly)
                    {
                        return;
                    }

                    PasteCastFromClipboard(fg.GetSelections());
                };

                itemPasteCast.ShortcutKeys = Keys.V | Keys.Control;
                ctmsCast.Items.Add(itemPasteCast);

                ctmsCast.Items.Add(new ToolStripSeparator());

                menuItem = new ToolStripMenuItem(Properties.Resources
                        .frmMABesetzung_DeleteCastMenuItem_Caption)
                { Enabled = !readOnly };
                menuItem.Click += DeleteAll;
                menuItem.Image = ImageResources.Delete;
                ctmsCast.Items.Add(menuItem);

                // Adds the role items for this contract, activity and department.
                CreateRoleMenuItems(contractDept, act, Department);
            }


            ctmsCast.Items.Add(new ToolStripSeparator());

            // Assigning a contract is offered for every activity or period column, whether or not
            // the header holds an activity.
            menuItem =
                new ToolStripMenuItem(Jalbeno.Core.Forms.Properties.Resources.frmMABesetzung_SetCastToolStripItemText)
                { Enabled = !IsCastReadonly };
            menuItem.Click += SetContract;
            ctmsCast.Items.Add(menuItem);

            // Status items need a selection within a single row and a contract row.
            if (fg.Row != fg.RowSel || contractDept == null)
            {
                return;
            }

            // Editing statuses requires the Edit right in the person's owner group for the
            // personnel area. Without it, the status items are shown but disabled.
            bool hatRechtAm =
                ts_evt.Security.User.RightInGroup(contractDept.Contract.Person.BesitzerGruppe,
                    ts_DataPermission.ts_PermissionArea.Personal) ==
                GroupRight.Edit;

            if (ctmsCast.Items.Count > 0)
            {
                ctmsCast.Items.Add(new ToolStripSeparator());
            }

            // New statuses can only be added with one selection range. The list holds types
            // visible in this department that are fully available and are not collective statuses.
            if (fg.GetSelections().Length == 1)
            {
                foreach (ts_DataAZTypen aztyp in ts_evt.DataCache.GetMasterDataList<ts_DataAZTypen_C, ts_DataAZTypen>()
                             .Where(n =>
                                 n.IsVisibleInDepartment(Department) &&
                                 n.AvailableStatus == AvailableStatus.VollstauendigVerfuegbar && !n.IsCollectiveStatus))
                {
                    menuItem = new ToolStripMenuItem(aztyp.Name) { Tag = aztyp, Enabled = hatRechtAm };
                    menuItem.Click += AddStatus;
                    ctmsCast.Items.Add(menuItem);
                }
            }

            if (fg.Row != fg.RowSel)
            {
                return;
            }

            // Finds the person's existing statuses in the clicked column's period. Each one gets
            // an edit item and a delete item, both tagged with that status.
            IEnumerable<ts_DataPersStatus> PersStat = m_manager.GetPersstatus(
                contractDept.Contract.Person,
                ((ActivityOrPeriodCol)fg.Cols[col].UserData).Period);
            if (PersStat.Any())
            {
                ctmsCast.Items.Add(new ToolStripSeparator());
            }

            foreach (ts_DataPersStatus status in PersStat)
            {
                menuItem = new ToolStripMenuItem(string.Format(
                    Properties.Resources
                        .frmMABesetzung_EditStatusMenuItem_Caption, status.StatusTyp.Name,
                    status.DisplayPeriod))
                { Image = ImageResources.Edit, Tag = status, Enabled = hatRechtAm };
                menuItem.Click += EditStatus;
                ctmsCast.Items.Add(menuItem);

                menuItem = new ToolStripMenuItem(
                    string.Format(
                        Properties.Resources
                            .frmMABesetzung_DeleteStatusMenuItem_Caption,
                        status.StatusTyp.Name, status.DisplayPeriod))
                { Image = ImageResources.Delete, Tag = status, Enabled = hatRechtAm };
                menuItem.Click += DeleteStatus;
                ctmsCast.Items.Add(menuItem);
            }
        }
    }
}
