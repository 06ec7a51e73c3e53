/*
 * Switches the cast grid to another department and fills it with casts copied from the clipboard.
 * It also builds the grid's header layout and loads the view settings for the department's module.
 * Setting Department saves the outgoing department's settings and loads the view settings and
 * saved settings. It then rebuilds the activity context menu with its cast, copy, paste and delete
 * items and reloads the data. Paste reads the clipboard data once per selected range and picks a
 * single-cell or multi-cell strategy. Both strategies walk activity columns and contract rows and
 * call AddCast to update or create casts, then refresh the row sums and the cell. InitColumns lays
 * out fixed columns, then frozen formula columns, then activity columns grouped under merged day
 * headers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using DevExpress.Data.Extensions;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Properties;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.Forms.Utility;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Messages;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas.Interfaces;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Dispo.Activities;
using Jalbeno.Dispo.Forms.Activities;
using Jalbeno.Framework;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Extensions;
using Jalbeno.Framework.Utility;
using Jalbeno.Perso.EinsatzPlan;
using Jalbeno.Perso.Forms.EinsatzPlan;
using Jalbeno.Collective;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    public partial class frmMABesetzung : ViewBase, IConfigurable<IViewConfiguration>
    {
        /// <summary>
        /// The current department is kept in tsActionsDivision.Tag, so the getter returns null
        /// whenever the tag holds no ts_DataDepartment.
        /// </summary>
        [CanBeNull] ts_DataDepartment Department
        {
            get { return tsActionsDivision.Tag as ts_DataDepartment; }
            set
            {
                // Runs before the tag is replaced, while Department still returns the previous
                // department.
                SaveCurrentDepartmentSettings();
                tsActionsDivision.Tag = value;
                if (value == null)
                {
                    // On null only the tag is cleared; labels, menu and data of the previous
                    // department stay and no refresh happens.
                    return;
                }
                // Read once and captured by the menu items' Enabled values and click handlers
                // below, so this menu keeps that state until Department is set again.
                var isCastReadOnly = IsCastReadonly;
                tsActionsDivision.ToolTipText = value.DutyRosterHeaderName;
                tsActionsDivision.Text = value.Name;

                m_dienstplanManager = null;

                // Must run before the menu is built, because m_viewSetting.ShowOpenCast and
                // m_viewSetting.Modul are read below; it reads Department, which already returns
                // value here.
                RefreshViewsettings();

                // The flag is raised only around LoadSettings; the data for the new department is
                // loaded by the RefreshData call at the end of the setter.
                m_preventDataLoading = true;
                LoadSettings();
                m_preventDataLoading = false;

                // A new menu is made per department; the lambdas read CurrentActivity and
                // Department when they are called, so they follow later changes.
                m_activityContextMenu = new ActivityContextMenu(() => CurrentActivity,
                                                                () => Department,
                                                                GetNewActivityInformation,
                                                                m_activityService,
                                                                m_activityViewService,
                                                                value.OwnerGroup.Modul,
                                                                false);

                // Added and changed activities share one handler, while a deletion reloads all
                // data.
                m_activityContextMenu.ActivityChanged += ActivityContextMenuOnActivityChanged;
                m_activityContextMenu.ActivityAdded += ActivityContextMenuOnActivityChanged;
                m_activityContextMenu.ActivityDeleted += (sender, args) => RefreshData();

                if (m_viewSetting.ShowOpenCast)
                {
                    // GroupId and SortId values used by the added items: group 100 with sort 0, 5,
                    // 10 and 15 for the open and hidden-activity items, group 110 with 0 and 5 for
                    // copy and paste, group 111 for delete.
                    m_tsmiDetails = new ToolStripMenuItemEx("#OPEN CAST#")
                    {
                        GroupId = 100,
                        SortId = 0,
                        ShowOnlyWithActivity = true
                    };
                    m_tsmiDetails.Click += tsmiDetails_Click;
                    m_activityContextMenu.AddNewItem(m_tsmiDetails);
                }

                // Enabled if at least one of the user's groups has the department's owner group,
                // the Contract permission area and the Bonus flag set in OptionsFlag.
                tsmiDisplayBonuses.Enabled = ts_evt.Security.User.UserGroups.Any(n => n.OwnerGroup == value.OwnerGroup &&
                                                                                      n.PermissionArea == ts_DataPermission.ts_PermissionArea.Contract &&
                                                                                      ((ContractDataPermissions)n.OptionsFlag).HasFlag(ContractDataPermissions.Bonus));
                // Unchecks the item when it is disabled, so a checked state left from another
                // department does not stay on.
                if (!tsmiDisplayBonuses.Enabled)
                {
                    tsmiDisplayBonuses.Checked = false;
                }

                m_openBonus = new ToolStripMenuItemEx("#OPEN Daily BONUS#")
                {
                    GroupId = 100,
                    SortId = 5
                };
                m_openBonus.Click += OpenBonus_Click;
                m_activityContextMenu.AddNewItem(m_openBonus);

                m_tsmiOpenActivityBonus = new ToolStripMenuItemEx("#OPEN Activity BONUS#")
                {
                    GroupId = 100,
                    SortId = 10,
                    ShowOnlyWithActivity = true
                };
                m_tsmiOpenActivityBonus.Click += OpenActivityBonusOnClick;
                m_activityContextMenu.AddNewItem(m_tsmiOpenActivityBonus);


                m_notShownActivitiesItem = new ToolStripMenuItemEx(Resources.frmMABesetzung_HiddenActivitiesContexMenuCaption)
                {
                    GroupId = 100,
                    SortId = 15,
                };
                // This item reacts to MouseEnter, not Click.
                m_notShownActivitiesItem.MouseEnter += m_notShownActivitiesItem_MouseEnter;
                m_activityContextMenu.AddNewItem(m_notShownActivitiesItem);

                // Every cast item for the module is disabled when the cast is read-only.
                foreach (var castMenuItem in CreateCastMenuItem(m_viewSetting.Modul))
                {
                    castMenuItem.Enabled = !isCastReadOnly;
                    m_activityContextMenu.AddNewItem(castMenuItem);
                }

                var isCopyCastEnabled = IsCopyCastPossible;
                var tsmiCopyCast = new ToolStripMenuItemEx(Resources.frmMABesetzung_CopyCastMenuItemCaption)
                {
                    GroupId = 110,
                    SortId = 0,
                    Enabled = isCopyCastEnabled
                };
                tsmiCopyCast.Click += (o, e) =>
                {
                    // Checks the captured value again, so the handler does nothing for a disabled
                    // state even if it is invoked.
                    if (!isCopyCastEnabled)
                    {
                        return;
                    }
                    // Copies all current grid selections at click time, not only the cell under
                    // the mouse.
                    var targetCellRanges = fg.GetSelections();
                    CopyCastToClipboard(targetCellRanges);
                };
                m_activityContextMenu.AddNewItem(tsmiCopyCast);

                var tsmiPasteCast = new ToolStripMenuItemEx(Resources.frmMABesetzungPasteCastMenuItemCaption)
                {
                    GroupId = 110,
                    SortId = 5,
                    Enabled = !isCastReadOnly
                };
                tsmiPasteCast.Click += (o, e) =>
                {
                    if (isCastReadOnly)
                    {
                        return;
                    }
                    var targetCellRanges = fg.GetSelections();
                    PasteCastFromClipboard(targetCellRanges);
                };
                m_activityContextMenu.AddNewItem(tsmiPasteCast);

                var tsmiDeleteCast = new ToolStripMenuItemEx(Resources.frmMABesetzung_DeleteCastMenuItem_Caption)
                {
                    Enabled = !isCastReadOnly,
                    GroupId = 111,
                    SortId = 0
                };
                tsmiDeleteCast.Click += (o, e) =>
                {
                    if (isCastReadOnly)
                    {
                        return;
                    }

                    // Passes the menu item's sender and event args on to DeleteAll.
                    DeleteAll(o, e);
                };
                tsmiDeleteCast.Image = Core.ImageResources.Delete;
                m_activityContextMenu.AddNewItem(tsmiDeleteCast);

                // Builds the menu only after every AddNewItem call, then loads the data for the
                // new department.
                m_activityContextMenu.CreateContextMenu();
                RefreshData();
            }
        }

        /// <summary>
        /// Handles each selected range in turn. An invalid range, or a clipboard without
        /// CopyCastClipboardData, ends the whole paste, and ranges handled before it stay pasted.
        /// </summary>
        private void PasteCastFromClipboard(CellRange[] targetCellRanges)
        {
            foreach (var cr in targetCellRanges)
            {
                if (!cr.IsValid)
                {
                    return;
                }

                // The `is {}` pattern matches only a non-null result, which it binds to
                // copyCastClipboardData.
                if(!(ClipboardHelper.GetData<CopyCastClipboardData>() is {} copyCastClipboardData))
                {
                    return;
                }

                CopyCast(copyCastClipboardData, cr);
            }
        }

        /// <summary>
        /// Converts the clipboard data into entries via GetCopyCastData, and IsSingleCell chooses
        /// how they map onto the target.
        /// </summary>
        private void CopyCast(CopyCastClipboardData clipboardData, CellRange targetCellRange)
        {
            var copyCastData = GetCopyCastData(clipboardData);

            if (clipboardData.IsSingleCell)
            {
                CopySingleCellCast(copyCastData, targetCellRange);
            }
            else
            {
                CopyMultiCellCast(copyCastData, targetCellRange);
            }
        }

        /// <summary>
        /// Each entry is pasted only into rows of its own person, across the target columns. For
        /// example, with entries for persons A and B and target columns 5–6, A's cast goes into
        /// columns 5 and 6 of A's rows wherever they lie.
        /// </summary>
        private void CopyMultiCellCast(List<CopyCastData> copyCastData, CellRange targetCellRange)
        {
            foreach (var data in copyCastData)
            {
                for (var colNr = targetCellRange.LeftCol; colNr <= targetCellRange.RightCol; colNr++)
                {
                    // Skips columns without an ActivityOrPeriodCol, as well as period columns that
                    // have no activity.
                    var col = fg.Cols[colNr].UserData as ActivityOrPeriodCol;
                    if (col == null || col.Activity == null)
                    {
                        continue;
                    }

                    for (var rowNr = fg.Rows.Fixed + fg.Rows.Frozen; rowNr < fg.Rows.Count; rowNr++)
                    {
                        var ps = fg.Rows[rowNr].UserData as ts_DataContractDepartment;
                        // Skips rows that have no contract or belong to another person; a person
                        // with several contract rows gets the cast in each of them.
                        if (ps == null || ps.Contract.Person != data.Person)
                        {
                            continue;
                        }

                        var cr = new CellRange { c1 = colNr, c2 = colNr, r1 = rowNr, r2 = rowNr };
                        // May be null when the person has no cast on this activity, which selects
                        // the first case in AddCast.
                        var existingCast = m_manager.CastPerAuffManager.GetCast(col.Activity, ps.Contract.Person);
                        AddCast(cr, col.Activity, ps, data, existingCast);

                        // Recomputes the row's sums before redrawing the cell, so SetCell shows
                        // the updated state.
                        UpdateSums(ps);
                        SetCell(rowNr, colNr, col, ps);
                    }
                }

                // Runs once per copied entry, over all scrollable rows, since the person's rows
                // may lie outside the target range.
                SetSumInGrid();
                // Uses the current grid selection, not the target range.
                RefreshWorkAreaSum(fg.GetSelections());
            }
        }

        /// <summary>
        /// Every entry is applied to every cell of the target range, whatever the row's person. For
        /// example, rows 4–6 by columns 10–11 with one entry gives six AddCast calls.
        /// </summary>
        private void CopySingleCellCast(List<CopyCastData> copyCastData, CellRange targetCellRange)
        {
            foreach (var data in copyCastData)
            {
                for (var colNr = targetCellRange.LeftCol; colNr <= targetCellRange.RightCol; colNr++)
                {
                    var col = fg.Cols[colNr].UserData as ActivityOrPeriodCol;
                    if (col == null || col.Activity == null)
                    {
                        continue;
                    }

                    for (var rowNr = targetCellRange.TopRow; rowNr <= targetCellRange.BottomRow; rowNr++)
                    {
                        var ps = fg.Rows[rowNr].UserData as ts_DataContractDepartment;
                        if (ps == null)
                        {
                            continue;
                        }

                        var cr = new CellRange { c1 = colNr, c2 = colNr, r1 = rowNr, r2 = rowNr };
                        var existingCast = m_manager.CastPerAuffManager.GetCast(col.Activity, ps.Contract.Person);
                        AddCast(cr, col.Activity, ps, data, existingCast);

                        UpdateSums(ps);
                        SetCell(rowNr, colNr, col, ps);
                    }
                }

                // Only the rows of the target range get their sums refreshed.
                SetSumInGrid(targetCellRange.TopRow, targetCellRange.BottomRow);
                RefreshWorkAreaSum(fg.GetSelections());
            }
        }

        /// <summary>
        /// Creates one new cast per source cast, with the same role and order index, copies its
        /// flags, offsets, note, color and creditable value, and saves it. It then registers the
        /// cast with the manager, so a later GetCast for this activity and person finds it.
        /// </summary>
        private void AddCastCopy(ts_DataActivity activity, ts_DataContractDepartment contract, CopyCastData data)
        {
            foreach (var sourceCast in data.Cast)
            {
                var cast = m_manager.CastPerAuffManager.GetNew(activity, sourceCast.Role, contract, null, sourceCast.CastOrderIndex);
                cast.IsCanceled = sourceCast.IsCanceled;
                cast.IsCover = sourceCast.IsCover;
                cast.IsReplacement = sourceCast.IsReplacement;
                cast.EndOffsetMinutes = sourceCast.EndOffsetMinutes;
                cast.StartOffsetMinutes = sourceCast.StartOffsetMinutes;
                cast.CastStatus = sourceCast.CastStatus;
                cast.IsSecret = sourceCast.IsSecret;
                cast.Note = sourceCast.Note;
                cast.CastBackColor = sourceCast.CastBackColor;
                cast.CreditableValue = sourceCast.CreditableValue;

                cast.Save();
                m_manager.CastPerAuffManager.AddCast(activity, contract.Contract.Person, cast);
            }
        }

        /// <summary>
        /// Chooses one of four cases. Without an existing cast, a same production and same person
        /// gets full copies, while anything else is cast through the view setting and then given
        /// the source values. With an existing cast, a same production and same person has casts
        /// merged by role. A same person on another production is recast. A different person gets
        /// only the note and color.
        /// </summary>
        private void AddCast(
            CellRange cr,
            ts_DataActivity activity,
            ts_DataContractDepartment contract,
            CopyCastData data,
            [CanBeNull] IList<ts_DataCast> existingCast)
        {
            if (existingCast == null)
            {
                if (data.Activity.Production == activity.Production && data.Person == contract.Contract.Person)
                {
                    AddCastCopy(activity, contract, data);
                }
                else
                {
                    // Lets the module's view setting cast the one-cell range cr, then reads back
                    // whatever casts now exist for the cell.
                    m_viewSetting.Cast(cr, fg, m_manager, 1);
                    // Only the first source cast supplies the copied values.
                    var sourceCast = data.Cast.FirstOrDefault();
                    var castForCell = m_manager.CastPerAuffManager.GetCast(activity, contract.Contract.Person);
                    if (castForCell != null)
                    {
                        foreach (var cast in castForCell)
                        {
                            cast.Note = sourceCast.Note;
                            cast.CastBackColor = sourceCast.CastBackColor;

                            // Status flags are copied only when the entry's person is the source
                            // cast's person; start and end offsets are never copied in this
                            // branch.
                            if (data.Person == sourceCast.Person)
                            {
                                cast.IsCanceled = sourceCast.IsCanceled;
                                cast.IsCover = sourceCast.IsCover;
                                cast.IsReplacement = sourceCast.IsReplacement;
                                cast.CastStatus = sourceCast.CastStatus;
                                cast.IsSecret = sourceCast.IsSecret;
                                cast.CreditableValue = sourceCast.CreditableValue;
                            }

                            cast.Save();
                        }
                    }
                }

                return;
            }

            if (data.Activity.Production == activity.Production && data.Person == contract.Contract.Person)
            {
                var hasSameCastProperty = false;

                foreach (var sourceCast in data.Cast)
                {
                    // Matches by role. If source roles R1 and R2 meet a cell holding only R1, R1
                    // is updated and R2 is not added; if the cell holds only R3, both are added as
                    // copies.
                    var cellCast = existingCast.FirstOrDefault(c => c.Role == sourceCast.Role);
                    if (cellCast != null)
                    {
                        hasSameCastProperty = true;

                        cellCast.Note = sourceCast.Note;
                        cellCast.CastBackColor = sourceCast.CastBackColor;

                        cellCast.IsCanceled = sourceCast.IsCanceled;
                        cellCast.IsCover = sourceCast.IsCover;
                        cellCast.IsReplacement = sourceCast.IsReplacement;
                        cellCast.EndOffsetMinutes = sourceCast.EndOffsetMinutes;
                        cellCast.StartOffsetMinutes = sourceCast.StartOffsetMinutes;
                        cellCast.CastStatus = sourceCast.CastStatus;
                        cellCast.IsSecret = sourceCast.IsSecret;
                        cellCast.CreditableValue = sourceCast.CreditableValue;
                        cellCast.Save();
                    }
                }

                if (!hasSameCastProperty)
                {
                    AddCastCopy(activity, contract, data);
                }

                return;
            }

            // The same person on another production is recast, and the flags are copied, but the
            // offsets are not, unlike in the role-matched branch above.
            if (data.Person == contract.Contract.Person)
            {
                m_viewSetting.Cast(cr, fg, m_manager, 1);
                var sourceCast = data.Cast.FirstOrDefault();
                var castForCell = m_manager.CastPerAuffManager.GetCast(activity, contract.Contract.Person);
                if (castForCell != null)
                {
                    foreach (var cast in castForCell)
                    {
                        cast.Note = sourceCast.Note;
                        cast.CastBackColor = sourceCast.CastBackColor;
                        cast.IsCanceled = sourceCast.IsCanceled;
                        cast.IsCover = sourceCast.IsCover;
                        cast.IsReplacement = sourceCast.IsReplacement;
                        cast.CastStatus = sourceCast.CastStatus;
                        cast.IsSecret = sourceCast.IsSecret;
                        cast.CreditableValue = sourceCast.CreditableValue;
                        cast.Save();
                    }
                }

                return;
            }

            // For a different person, the existing casts keep their content and take only note and
            // color from the first source cast.
            var baseCast = data.Cast.FirstOrDefault();
            foreach (var cast in existingCast)
            {
                cast.Note = baseCast.Note;
                cast.CastBackColor = baseCast.CastBackColor;
                cast.Save();
            }
        }
        /// <summary>
        /// Each call adds a new named style based on Frozen, named after m_colorCounter, so names
        /// stay unique. The counter advances even when the formula yields an empty format and the
        /// style is not applied.
        /// </summary>
        void SetStyle(IFormulaConfiguration sum, ts_DataContractDepartment ps, int i, int colIndex)
        {
            CellStyle style = fg.Styles.Add(m_colorCounter.ToString(), fg.Styles.Frozen);
            m_colorCounter++;
            var backAndForeColor = sum.Formula.GetFormat(ps.Contract, sum.FormulaParameter);

            if (!backAndForeColor.IsEmpty)
            {
                // An empty fore or back color in the formula's format keeps the base style's
                // color.
                style.ForeColor = backAndForeColor.IsForeColorEmpty ? style.ForeColor : backAndForeColor.ForeColor;
                style.BackColor = backAndForeColor.IsBackColorEmpty ? style.BackColor : backAndForeColor.BackColor;
                fg.SetCellStyle(i, colIndex, style);
            }
        }

        void SetSumInGrid()
        {
            // Covers every scrollable row, from the first row after the fixed and frozen rows to
            // the last row.
            SetSumInGrid(fg.Rows.Fixed + fg.Rows.Frozen, fg.Rows.Count - 1);
        }

        void InitRows()
        {
            CastPerAuffManager cpaPersonen = m_manager.CastPerAuffManager;

            // Header row 0 is tall (140, DPI-scaled) because column headers carry activity text
            // and the formula codes are drawn upward.
            fg.Rows[0].Height = this.GetDpiAwareY(140);

            // Rows come from the work-area contracts; empty permanent posts are included when the
            // department says so, and m_workAreaRowDic is handed over for the fill.
            DepartmentGridHelper.FillGridRows(fg,
                                              cpaPersonen.WorkAreaContracts,
                                              m_manager.Department.ShowEmptyPermanentPosts,
                                              m_workAreaRowDic);
        }

        void InitColumns()
        {
            fg.Cols.DefaultSize = this.GetDpiAwareX(30);
            fg.Cols[0].Width = this.GetDpiAwareX(150);

            // Drops every column except the fixed ones, so the layout is rebuilt from scratch each
            // time.
            fg.Cols.Count = fg.Cols.Fixed;
            fg.Cols.Frozen = 0;

            // Formula columns follow the fixed columns and are frozen. With one fixed column and
            // three formulas, columns 1–3 are frozen and activity columns start at index 4.
            if (Department.FormulaConfigurations.Count > 0)
            {
                foreach (var sum in Department.FormulaConfigurations)
                {
                    var col = fg.Cols.Add();
                    // Scales the displayed default width by WidthFactor: a width of 30 with a
                    // factor of 2 gives 60.
                    col.Width = (int)(col.WidthDisplay * sum.WidthFactor);
                    col.UserData = sum;

                    fg.SetData(0, col.Index, sum.Code);
                    CellStyle styleTextDirectionUp = fg.Styles.Add("TextDirectionUpFixed", fg.Styles.Fixed);
                    styleTextDirectionUp.TextDirection = TextDirectionEnum.Up;
                    fg.SetCellStyle(0, col.Index, styleTextDirectionUp);
                }

                // Row 1 shows the sum caption merged over columns 1 through Count, which are the
                // formula columns when the grid has one fixed column.
                fg.SetData(1, 1, Resources.frmMABesetzung_CellSumValue);
                fg.SetCellStyle(1, 1, fg.Styles.Fixed);
                fg.Rows[1].AllowMerging = true;
                fg.MergedRanges.Add(fg.GetCellRange(1, 1, 1, Department.FormulaConfigurations.Count));

                fg.Cols.Frozen = Department.FormulaConfigurations.Count;
            }

            // Adds one column per activity or period column of the manager; SetCol fills them in
            // day order below.
            fg.Cols.Add(m_manager.ColsCount());

            var colAndSumAreaWith = fg.Cols.Fixed + fg.Cols.Frozen;

            var left = fg.Styles.Add("left", fg.Styles.Fixed);
            left.TextAlign = TextAlignEnum.CenterCenter;

            foreach (var dayColSet in m_manager.DayCols)
            {
                var dayStart = colAndSumAreaWith;
                foreach (var col in dayColSet.Cols)
                {
                    SetCol(colAndSumAreaWith, col);
                    colAndSumAreaWith++;
                }

                // Days without columns get no header in row 1.
                if (dayColSet.Cols.Count > 0)
                {
                    // One column gets the longer "ddd. dd.MM.yy " text with a two-digit year;
                    // several columns get "ddd. " plus the short date pattern.
                    if (dayColSet.Cols.Count == 1)
                    {
                        fg.SetData(1, dayStart, dayColSet.Day.ToString("ddd. dd.MM.yy "));
                    }
                    else
                    {
                        fg.SetData(1, dayStart, dayColSet.Day.ToString("ddd. ") + dayColSet.Day.ToString("d"));
                    }
                    fg.SetUserData(1, dayStart, dayColSet.Day);
                    // Bold black text on the date color from the color service, based on the
                    // "left" style, whose alignment is actually CenterCenter.
                    SetCellStyle(1, dayStart, new FontStyleAndColor { FontStyle = FontStyle.Bold ,Colors = new BackAndForeColor(m_colorService.GetColorForDate(dayColSet.Day, Color.Empty, false, false), Color.Black)}, left);
                    // Merges row 1 from the day's first column to its last column.
                    fg.MergedRanges.Add(fg.GetCellRange(1, dayStart, 1, colAndSumAreaWith - 1));
                }
            }
        }

        /// <summary>
        /// Column of one activity, or of a period without activity: the column carries the
        /// ActivityOrPeriodCol, header row 0 the activity as user data and its time, type and title.
        /// </summary>
        void SetCol(int colIndex, ActivityOrPeriodCol col)
        {
            fg.Cols[colIndex].UserData = col;
            if (col.Activity == null)
            {
                fg.SetCellStyle(0, colIndex, fg.Styles.Fixed);
                return;
            }

            // Text such as "08:30 " followed by the type's short name and the production title; a
            // missing type or production leaves that part empty.
            fg.SetData(0, colIndex, col.Activity.Start.ToString("HH:mm") + " " + col.Activity.ActivityType?.ShortPrintName + " " + col.Activity.Production?.Title);
            fg.SetUserData(0, colIndex, col.Activity);
            fg.SetCellStyle(0, colIndex, m_activityStyle);
        }

        void SetCellStyle(int row, int col, FontStyleAndColor style, [CanBeNull] CellStyle baseStyle = null)
            => fg.SetCellStyle(row, col, GetCachedStyle(fg, baseStyle ?? fg.Styles.Normal, style));

        void tsActionsDivision_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            SetDepartment(e.ClickedItem);
            // After switching department, productions are reloaded only in Production mode.
            if (m_productionOrWeeksValue == ProductionOrWeeks.Production)
            {
                LoadProductions();
            }
        }

        void SetDepartment(ToolStripItem itm)
        {
            // A tag that is not a department sets null, which only clears the current department.
            Department = itm.Tag as ts_DataDepartment;
        }

        private void RefreshViewsettings()
        {
            // Takes the first registered IEnsembleCastViewSettings for the department's module;
            // First throws if none matches, and Department must not be null here.
            m_viewSetting = Dependency.ResolveAll<IEnsembleCastViewSettings>()
                .First(n => n.Modul == Department.OwnerGroup.Modul);

            tsbtnOpenActivityCast.Visible = m_viewSetting.ShowOpenCast;
            tssDetails.Visible = m_viewSetting.ShowOpenCastDetails;
            tsbtnOpenCastDetails.Visible = m_viewSetting.ShowOpenCastDetails;
            tssCastDetails.Visible = m_viewSetting.ShowOpenCastDetails;
            Caption = m_viewSetting.Caption;
            m_image = m_viewSetting.Image;
            tsbtnWorkAreaFilter.Visible = true;
            tsbtnWorkAreaFilter.Text = m_viewSetting.WorkAreaName;
            tsmiShowCastStatus.Visible = m_viewSetting.ShowCastStatusMenu;
            // The item's Tag holds a format string whose placeholder receives the work area name.
            tsmiEnableProductionRoleFilter.Text = string.Format((string)tsmiEnableProductionRoleFilter.Tag, m_viewSetting.WorkAreaName);
            // Shown only in Production mode and when the module's view setting offers the filter.
            tsmiEnableProductionRoleFilter.Visible = m_productionOrWeeksValue == ProductionOrWeeks.Production && m_viewSetting.IsProductionRoleFilterAvailable;
        }
    }
}
