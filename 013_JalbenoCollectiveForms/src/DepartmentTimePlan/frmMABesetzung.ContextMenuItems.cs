/*
 * Handles the context-menu actions of the staff cast grid `fg`, in which each column's UserData
 * may be an ActivityOrPeriodCol and each row's UserData may be a ts_DataContractDepartment. Menu
 * builders put the data a click needs into the item's Tag, and the handlers read it back by
 * casting the sender. Cast lookups go through m_manager.CastPerAuffManager, keyed by the column's
 * activity and the row contract's person. After a change, handlers either reload everything with
 * RefreshData or redraw only the affected cells and sums with SetCell, SetSumInGrid and
 * RefreshWorkAreaSum. The personal-status handlers open, delete or create ts_DataPersStatus
 * records.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Collective.Forms.Properties;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms.Extensions;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.Cast.CastMatrix;
using Jalbeno.Dispo.Forms.Activities;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Logging;
using Jalbeno.Framework.Tools;
using Jalbeno.Dispo.Forms;
using Jalbeno.Core.Forms;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    public partial class frmMABesetzung : ViewBase, IConfigurable<IViewConfiguration>
    {
        /// <summary>
        /// Builds the cast and cover toggle entries for the given casts. "Cast" is checked only
        /// when no cast is cover, and "Cover" only when every cast is cover, so a mixed selection
        /// leaves both unchecked. An empty list checks both, because All is true on an empty
        /// sequence. The list is stored in each Tag so SetCast and SetCover can read it back.
        /// </summary>
        private ToolStripItem[] GetCoverItems(IList<ts_DataCast> selectedCastData)
        {
            var readOnly = IsCastReadonly;

            return new ToolStripItem[]
            {
                new ToolStripMenuItem(Resources.frmMABesetzung_IsCast_MenuCaption)
                {
                    Checked = selectedCastData.All(n => !n.IsCover),
                    Tag = selectedCastData,
                    Enabled = !readOnly
                }.Tee(it => it.Click += SetCast),

                new ToolStripMenuItem(Resources.frmMABesetzung_IsCover_MenuCaption)
                {
                     Checked = selectedCastData.All(n => n.IsCover),
                     Tag = selectedCastData,
                     Enabled = !readOnly
                }.Tee(it => it.Click += SetCover)
            };
        }

        /// <summary>
        /// Sets the cover state to true for every cast in the clicked item's Tag list, then reloads
        /// the whole view. The Tag must be the IList&lt;ts_DataCast&gt; set by GetCoverItems.
        /// </summary>
        private void SetCover(object sender, EventArgs e)
        {
            CastMatrixManager.UpdateCasCoverState((IList<ts_DataCast>)((ToolStripItem)sender).Tag, true);

            RefreshData();
        }

        /// <summary>
        /// Counterpart of SetCover: it sets the cover state to false for the Tag list and reloads
        /// the view.
        /// </summary>
        private void SetCast(object sender, EventArgs e)
        {
            CastMatrixManager.UpdateCasCoverState((IList<ts_DataCast>)((ToolStripItem)sender).Tag, false);

            RefreshData();
        }

        /// <summary>
        /// Collects the casts under every valid selection range, taking one lookup per activity
        /// column and contract row. For example, a range of 2 rows by 3 activity columns makes up
        /// to 6 lookups, and each adds all of its casts. Overlapping ranges add the same cast more
        /// than once, because nothing removes duplicates.
        /// </summary>
        private IEnumerable<ts_DataCast> GetSelectedCasts()
        {
            List<ts_DataCast> items = new List<ts_DataCast>();

            foreach (var row in fg.GetSelections())
            {
                if (!row.IsValid)
                {
                    continue;
                }

                for (var col = row.LeftCol; col <= row.RightCol; col++)
                {
                    // Columns without an ActivityOrPeriodCol, or whose column has no activity,
                    // contribute nothing.
                    if (!(fg.Cols[col].UserData is ActivityOrPeriodCol castData) || castData.Activity == null)
                    {
                        continue;
                    }

                    for (var r = row.TopRow; r <= row.BottomRow; r++)
                    {
                        if (!(fg.Rows[r].UserData is ts_DataContractDepartment firstContract))
                        {
                            continue;
                        }

                        // A null result means no casts for that person and activity, and it is
                        // skipped.
                        var casts = m_manager.CastPerAuffManager.GetCast(castData.Activity, firstContract.Contract.Person);

                        if (casts != null)
                        {
                            foreach (var cast in casts)
                            {
                                items.Add(cast);
                            }
                        }
                    }
                }
            }

            return items;
        }

        private void TsmiCastOnClick(object sender, EventArgs eventArgs)
        {
            // The Tag carries the row, column and cast captured when the menu was built, so only
            // that single cast's details open.
            CastDetailMenuItemData data = (CastDetailMenuItemData)((ToolStripItem)sender).Tag;
            OpenCastDetails(data.Row, data.Col, new[] { data.Cast });
        }

        private IEnumerable<ToolStripMenuItemEx> CreateCastMenuItem(ts_Module module)
        {
            // Lazily yields one entry per repertoire category shown in the given module, in
            // UnderstudyPosition order. Each Tag holds that position for CastDefault, so the items
            // are only created when the caller enumerates the result.
            foreach (var understudy in ts_evt.DataCache
                                             .GetMasterDataList<ts_DataRepertoireCategory_C
                                                  , ts_DataRepertoireCategory>()
                                             .Where(n => n.ShowInModul.IsFlaggedWith(module))
                                             .OrderBy(n => n.UnderstudyPosition)
                    )
            {
                ToolStripMenuItemEx tsmi = new ToolStripMenuItemEx($"'{understudy.Name}' besetzen")
                {
                    Tag = understudy.UnderstudyPosition,
                    GroupId = 105,
                    SortId = 0,
                }.Tee(it => it.Click += CastDefault);
                tsmi.ShowOnlyWithActivity = true;
                yield return tsmi;
            }
        }

        /// <summary>
        /// Adds role entries to ctmsCast only for a single selected cell with a known contract,
        /// activity and department. Roles come from the activity's production, limited to the
        /// department's owner group and then filtered for the person by the view settings. If no
        /// role remains, not even the separator is added.
        /// </summary>
        private void CreateRoleMenuItems(ts_DataContractDepartment? firstContract, ts_DataActivity? activity, ts_DataDepartment department)
        {
            if (fg.Col != fg.ColSel)
            {
                return;
            }

            if (fg.GetSelections().Length != 1 || !fg.GetSelections()[0].IsSingleCell)
            {
                return;
            }

            if (firstContract == null || activity == null || department == null)
            {
                return;
            }

            var roles = activity.Production.Roles.Where(n => n.OwnerGroupId == department.OwnerGroupId);
            var filteredRoles = m_viewSetting.FilterRoles(roles, firstContract.Contract.Person).ToList();

            if (filteredRoles.Count == 0)
            {
                return;
            }

            var readOnly = IsCastReadonly;

            ctmsCast.Items.Add(new ToolStripSeparator());

            foreach (var std in filteredRoles)
            {
                var toolStripMenuItem = new ToolStripMenuItem(m_viewSetting.GetRoleEntryText(std, firstContract.Contract, activity.Production.IsMultiPart))
                {
                    Enabled = !readOnly
                };

                // Basic cast entries of this role that cover the activity's Date2 and belong to
                // this person. An entry at position 1 adds the first-cast suffix and any other
                // position adds the second-cast suffix, so both can appear. Each note is appended
                // with " - " as separator.
                var basicCast = std.BasicCast.Where(n => n.Period.ContainsDate(activity.Date2) && n.PersonId == firstContract.Contract.PersonId).ToList();
                var basicCast1 = basicCast.FirstOrDefault(n => n.UnderstudyPosition == 1);
                var basicCast2 = basicCast.FirstOrDefault(n => n.UnderstudyPosition != 1);

                if (basicCast1 != null)
                {
                    toolStripMenuItem.Text += Resources.frmMABesetzung_FirstCastSuffix;
                    toolStripMenuItem.Text = toolStripMenuItem.Text.Add(basicCast1.Note, " - ");
                    toolStripMenuItem.Enabled = !readOnly;
                }
                if (basicCast2 != null)
                {
                    toolStripMenuItem.Text += Resources.frmMABesetzung_SecondCastSuffix;
                    toolStripMenuItem.Text = toolStripMenuItem.Text.Add(basicCast2.Note, " - ");
                    toolStripMenuItem.Enabled = !readOnly;
                }

                // If the person is already cast in this role for the activity, the entry is
                // checked, carries the cast and deletes it on click. Otherwise it is offered for
                // adding only when the role is in the activity's season. A role that is neither
                // cast nor in season gets no entry.
                var castList = m_manager.CastPerAuffManager.GetCast(activity, firstContract.Contract.Person);

                if (castList != null)
                {
                    var cast = castList.FirstOrDefault(bb => bb.Role != null && bb.Role == std);

                    if (cast != null)
                    {
                        toolStripMenuItem.CheckState = CheckState.Checked;
                        toolStripMenuItem.Click += tsmi_Delete;
                        toolStripMenuItem.Tag = cast;
                        ctmsCast.Items.Add(toolStripMenuItem);

                        continue;
                    }
                }

                if (std.IsInSeason(activity.Season))
                {
                    toolStripMenuItem.Tag = std;
                    toolStripMenuItem.Click += tsmi_Add;
                    ctmsCast.Items.Add(toolStripMenuItem);
                }
            }
        }

        /// <summary>
        /// Builds a submenu with one "short - name" entry per cast status, leaving out CastStatusId
        /// 0. Each entry keeps its status in Tag for SetCastStatusToolStripMenuItem_Click.
        /// </summary>
        private ToolStripItem BuildSetCastStatusMenuitems()
        {
            ToolStripMenuItem tsmiResult = new ToolStripMenuItem(Resources.frmMABesetzung_SetCastStatusMenuItemCaption);

            foreach (ts_DataCastStatus status in ts_evt.DataCache
                                                       .GetMasterDataList<ts_DataCastStatus_C, ts_DataCastStatus>()
                                                       .Where(a => a.CastStatusId != 0))
            {
                ToolStripItem tsmi = tsmiResult.DropDown.Items.Add($"{status.NameShort} - {status.Name}");
                tsmi.Name = status.Name;
                tsmi.Tag = status;
                tsmi.Click += SetCastStatusToolStripMenuItem_Click;
            }

            return tsmiResult;
        }

        /// <summary>
        /// Applies the clicked status to every cast under the selection, walking it the same way as
        /// GetSelectedCasts. Each cast is saved on its own, and a cell is redrawn only where the
        /// lookup returned casts.
        /// </summary>
        private void SetCastStatusToolStripMenuItem_Click(object? sender, EventArgs e)
        {
            ts_DataCastStatus status = (ts_DataCastStatus?)((ToolStripItem?)sender)?.Tag;

            var list = fg.GetSelections();

            foreach (var row in list)
            {
                for (var col = row.LeftCol; col <= row.RightCol; col++)
                {
                    if (!(fg.Cols[col].UserData is ActivityOrPeriodCol castData) || castData.Activity == null)
                    {
                        continue;
                    }

                    for (var r = row.TopRow; r <= row.BottomRow; r++)
                    {
                        if (!(fg.Rows[r].UserData is ts_DataContractDepartment firstContract1))
                        {
                            continue;
                        }

                        var casts = m_manager.CastPerAuffManager.GetCast(castData.Activity, firstContract1.Contract.Person);

                        if (casts != null)
                        {
                            foreach (var cast in casts)
                            {
                                cast.CastStatus = status;
                                // IsSecret becomes true if the status is secret by default or the
                                // person is locked by basic cast. The non-short-circuit `|`
                                // evaluates both sides.
                                cast.IsSecret = status.DefaultSecretState | m_castViewService.CastService.IsPersonLockedByBasicCast(cast);

                                cast.Save();
                            }
                            SetCell(r, col, castData, firstContract1);
                        }
                    }
                }
            }

            // Recomputes row sums over one span, from the lowest top row to the highest bottom row
            // of all ranges. For example, ranges on rows 2–3 and 7–9 recompute rows 2 through 9.
            SetSumInGrid(list.Min(n => n.TopRow), list.Max(n => n.BottomRow));

            RefreshWorkAreaSum(list);
        }

        private void tsmiCastDetailsList_Click(object? sender, EventArgs e)
        {
            // Works on the current cell only, taking the activity from row 0 of the current
            // column.
            var activity = fg.GetUserData(0, fg.Col) as ts_DataActivity;
            if (activity == null)
            {
                return;
            }

            if (!(fg.Rows[fg.Row].UserData is ts_DataContractDepartment firstContract))
            {
                return;
            }

            // Includes canceled casts. A null result becomes an empty list, so the dialog still
            // opens.
            var casts = m_manager.CastPerAuffManager.GetCastWithCanceled(activity, firstContract.Contract.Person);

            m_castViewService.OpenCastListDetailsDialog(casts ?? new List<ts_DataCast>(), activity, firstContract.Contract.Person);
        }

        /// <summary>
        /// The current cell must be a contract row, below the header row, with an activity column.
        /// The colour change then applies to every cast in the whole selection, including locked
        /// ones. The dialog starts from the first unlocked cast's colour, and nothing happens if
        /// all casts are locked. Choosing white stores Color.Empty instead of white.
        /// </summary>
        [SuppressMessage("Usage", "PC015:Provide correct arguments to formatting methods.", Justification = "<Ausstehend>")]
        private void SetColor(object sender, EventArgs e)
        {
            if (fg.Row <= 0 || fg.Row >= fg.Rows.Count)
            {
                return;
            }

            if (!(fg.Rows[fg.Row].UserData is ts_DataContractDepartment))
            {
                return;
            }

            if (!(fg.Cols[fg.Col].UserData is ActivityOrPeriodCol))
            {
                return;
            }

            if (!(fg.GetUserData(0, fg.Col) is ts_DataActivity))
            {
                return;
            }

            List<ts_DataCast> casts = GetSelectedCasts().ToList();

            var firstUnlockedCast = casts.FirstOrDefault(n => !n.IsLocked);

            if (firstUnlockedCast == null)
            {
                return;
            }

            Color backColor = firstUnlockedCast.CastBackColor;

            if (m_colorService.ShowColorDialog(ref backColor, Color.White))
            {
                foreach (var cast in casts)
                {
                    if (backColor.Equals(Color.White))
                    {
                        cast.CastBackColor = Color.Empty;
                    }
                    else
                    {
                        cast.CastBackColor = backColor;
                    }

                    cast.Save();
                }

                RefreshData();
            }

        }

        private void tsmiDetails_Click(object? sender, EventArgs e)
        {
            // The Tag must be the ts_DataActivity set when the menu item was created.
            OpenActivityCast((ts_DataActivity)((ToolStripItem)sender).Tag);
        }

        private void OpenActivityCast(ts_DataActivity activity)
        {
            // Opens the activity's cast view for this department, honouring the
            // production-contract filter checkbox, then reloads under a wait cursor.
            m_viewSetting.OpenCast(activity, Department, tsmiEnableProductionContractFilter.Checked);

            using (new WaitCursor())
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Checks the current cell the same way as SetColor, then opens details for all casts of
        /// that person and activity. A null list is passed on unchanged.
        /// </summary>
        private void OpenCastDetails()
        {
            if (fg.Row <= 0 || fg.Row >= fg.Rows.Count)
            {
                return;
            }

            if (!(fg.Rows[fg.Row].UserData is ts_DataContractDepartment firstContract))
            {
                return;
            }

            if (!(fg.GetUserData(0, fg.Col) is ts_DataActivity activity))
            {
                return;
            }

            var casts = m_manager.CastPerAuffManager.GetCast(activity, firstContract.Contract.Person);

            OpenCastDetails(fg.Row, fg.Col, casts);
        }

        /// <summary>
        /// After the details dialog closes, only the affected parts are refreshed instead of
        /// calling RefreshData: the contract's sums, the single cell, that row's sum and the
        /// work-area sum of the current selection.
        /// </summary>
        private void OpenCastDetails(int row, int col, IList<ts_DataCast>? casts)
        {
            m_viewSetting.OpenCastDetails(casts, m_castViewService);

            var firstContract = fg.Rows[row].UserData as ts_DataContractDepartment;

            UpdateSums(firstContract);

            var castData = fg.Cols[col].UserData as ActivityOrPeriodCol;

            SetCell(row, col, castData, firstContract);
            SetSumInGrid(row, row);

            RefreshWorkAreaSum(fg.GetSelections());

        }

        private void EditStatus(object? sender, EventArgs e)
        {
            // The Tag must be the ts_DataPersStatus of the clicked entry. The view reloads only
            // when the dialog reports a change.
            ts_DataPersStatus status = (ts_DataPersStatus)((ToolStripMenuItem)sender).Tag;

            OpenPersStatus(status);
        }

        private void OpenPersStatus(ts_DataPersStatus persStatus)
        {
            if (m_persStatusViewService.OpenPersStatusDetailsDialog(persStatus, this))
            {
                RefreshData();
            }
        }

        private void DeleteStatus(object? sender, EventArgs e)
        {
            // Reloads only when the status was actually deleted.
            ts_DataPersStatus status = (ts_DataPersStatus)((ToolStripMenuItem)sender).Tag;

            if (DeleteStatus(status))
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Asks for confirmation showing the status type name and period. Any answer other than Yes
        /// returns false without deleting; otherwise the result of Delete is returned.
        /// </summary>
        private bool DeleteStatus(ts_DataPersStatus status)
        {
            if (m_messageService.AskYesNoQuestion(string.Format(Resources.frmMABesetzung_DeleteStatusConfirmation_Message, $"{status.StatusTyp.Name} {status.DisplayPeriod}")) != MessageServiceResult.Yes)
            {
                return false;
            }

            return status.Delete();
        }

        private void AddStatus(object? sender, EventArgs e)
        {
            // The Tag must be the ts_DataAZTypen to create.
            AddStatus((ts_DataAZTypen)((ToolStripMenuItem)sender).Tag);
        }

        /// <summary>
        /// A status of the given type for the person of each selected contract row, over the periods
        /// of the selected columns.
        /// </summary>
        private void AddStatus(ts_DataAZTypen type)
        {
            // Becomes true once any status saves, so the reload is skipped when nothing is
            // selected or every save fails.
            var saved = false;
            foreach (CellRange selection in fg.GetSelections())
            {
                // For example, LeftCol 3 and RightCol 5 give Range(3, 3), which is columns 3, 4
                // and 5. Columns without an ActivityOrPeriodCol are dropped.
                var cols = Enumerable.Range(selection.LeftCol, selection.RightCol - selection.LeftCol + 1)
                    .Select(c => fg.Cols[c].UserData as ActivityOrPeriodCol).Where(c => c != null).ToList();
                if (cols.Count == 0)
                {
                    continue;
                }
                // A single period runs from the earliest start to the latest end among the kept
                // columns, so one status covers the whole range for each row.
                var period = new Zeitraum(cols.Min(c => c.Period.Start), cols.Max(c => c.Period.End));
                for (var row = selection.TopRow; row <= selection.BottomRow; row++)
                {
                    if (!(fg.Rows[row].UserData is ts_DataContractDepartment contract))
                    {
                        continue;
                    }
                    var status = ts_DataPersStatus_C.GetNew(period, contract.Contract.Person);
                    status.StatusTyp = type;
                    // A failed save shows its message as a warning, and the loop moves on to the
                    // next row.
                    if (!status.Save(out var errMessage))
                    {
                        m_messageService.ShowWarning(errMessage);
                        continue;
                    }
                    saved = true;
                }
            }

            if (saved)
            {
                RefreshData();
            }
        }

        /// <summary>
        /// Always reloads after the update, even if no cast was changed.
        /// </summary>
        private void SetContract(object? sender, EventArgs e)
        {
            SetContract();
            RefreshData();
        }
        /// <summary>
        /// For each range, the contract is taken from the top row only and assigned to that
        /// person's casts in every activity column. If a range's top row is not a contract row, the
        /// method returns and the remaining ranges are left as they are.
        /// </summary>
        private void SetContract()
        {

            var list = fg.GetSelections();

            foreach (var row in list)
            {
                var firstRow = row.TopRow;
                if (!(fg.Rows[firstRow].UserData is ts_DataContractDepartment contract))
                {
                    return;
                }

                for (var col = row.LeftCol; col <= row.RightCol; col++)
                {
                    if (!(fg.Cols[col].UserData is ActivityOrPeriodCol castData) || castData.Activity == null)
                    {
                        continue;
                    }

                    var casts = m_manager.CastPerAuffManager.GetCast(castData.Activity, contract.Contract.Person);

                    if (casts != null)
                    {
                        // A contract with no production assignments accepts all casts. Otherwise
                        // only casts whose role belongs to an assigned production are changed.
                        var productionAssignments = contract.Contract.GetProductionAssignments().Select(a => a.Production).ToHashSet();

                        foreach (var cast in casts.Where(c => productionAssignments.Count == 0
                                                              || productionAssignments.Contains(c.Role?.Production)))
                        {
                            cast.Contract = contract.Contract;
                            // A failing save is shown as an error, and the remaining casts are
                            // still processed.
                            try
                            {
                                cast.Save();
                            }
                            catch (Exception ex)
                            {
                                m_messageService.ShowError(ex.Message);
                            }
                        }
                    }
                }
            }
        }
    }
}
