/*
 * Handles editing of cast assignments in the grid `fg`, whose rows hold department contracts or
 * work-area nodes and whose columns hold activity or period data. Context-menu handlers add,
 * delete or auto-assign casts through m_manager.CastPerAuffManager or m_viewSetting. After that,
 * most handlers refresh in the same order: UpdateSums reruns the department formulas for the
 * contract, SetCell stores the cell text and style, then SetSumInGrid and RefreshWorkAreaSum
 * update the totals for the touched rows and activity columns. fg_MouseDown picks the context menu
 * that a right click opens, based on the grid region that was hit. Cell styles are shared by name
 * in the grid's style collection and are created once for each distinct TsCellStyle string.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalbeno.Framework.Extensions;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Collective.DepartmentTimePlan;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Jalbeno.Framework.Tools;
using Jalbeno.Collective.Forms.Properties;
using Jalbeno.Core;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.Controls;
using Jalbeno.Framework.Import;
using Jalbeno.Framework.Interfaces;
using Jalbeno.Core.Commands;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Core.Services;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Formulas.Formulas;
using Jalbeno.Core.Forms;

using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Forms;
using Jalbeno.Collective.Forms;

using Jalbeno.DataClasses.Perso;


using Jalbeno.Core.Interfaces;
using Jalbeno.Dispo.Forms.Activities;

using Jalbeno.Core.History;
using Jalbeno.Dispo.Forms.History;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
    public partial class frmMABesetzung : ViewBase, IConfigurable<IViewConfiguration>
    {
        #region Query

        private void tsmi_Add(object sender, EventArgs e)
        {
            // The clicked menu item's Tag holds the role that gets assigned to every eligible cell
            // in all selections.
            ts_DataRole bes = ((ToolStripMenuItem)sender).Tag as ts_DataRole;
            var selections = this.fg.GetSelections();
            foreach (var selection in selections)
            {
                // Columns are walked in the outer loop and rows in the inner loop; columns without
                // an activity, such as pure period columns, are skipped entirely.
                for (int j = selection.LeftCol; j <= selection.RightCol; j++)
                {
                    var periodCol = fg.Cols[j].UserData as ActivityOrPeriodCol;
                    if (periodCol == null || periodCol.Activity == null)
                    {
                        continue;
                    }

                    for (int i = selection.TopRow; i <= selection.BottomRow; i++)
                    {
                        var contract = fg.Rows[i].UserData as ts_DataContractDepartment;
                        if (contract == null)
                        {
                            continue;
                        }

                        // With a single-cell selection the cast is added even when the person has
                        // leave in the activity's period. A larger block only assigns persons for
                        // whom HasNoLeave is true, so dragging over a team skips anyone on leave.
                        if (selection.IsSingleCell ||
                            this.m_manager.HasNoLeave(periodCol.Activity.Period, contract.Contract.Person))
                        {
                            this.AddCast(periodCol.Activity, contract, bes);
                            this.UpdateSums(contract);
                            this.SetCell(i, j, periodCol, contract);
                        }
                    }

                }

                // Sum rows are refreshed once per selection, after all of its cells were changed,
                // rather than once per cell.
                SetSumInGrid(selection.TopRow, selection.BottomRow);
            }

            // Reads the selections again and recomputes the work-area sums for each activity
            // column they cover.
            this.RefreshWorkAreaSum(this.fg.GetSelections());
        }

        private void tsmi_Delete(object sender, EventArgs e)
        {
            // Acts only on the grid's current cell (fg.Row, fg.Col), not on the whole selection.
            var contract = fg.Rows[fg.Row].UserData as ts_DataContractDepartment;
            ts_DataCast bes = ((ToolStripMenuItem)sender).Tag as ts_DataCast;
            var periodCol = fg.Cols[fg.Col].UserData as ActivityOrPeriodCol;
            // Even when the column has no activity, the row and work-area sums are still refreshed
            // before returning.
            if (periodCol == null || periodCol.Activity == null)
            {
                SetSumInGrid(fg.TopRow, fg.BottomRow);
                RefreshWorkAreaSum(fg.GetSelections());
                return;
            }

            if (contract != null)
            {
                // Removes only the cast carried in the menu item's Tag for this person and
                // activity; other roles of the person stay.
                m_manager.CastPerAuffManager.DeleteCast(periodCol.Activity, contract.Contract.Person, bes);

                this.UpdateSums(contract);
                SetCell(fg.Row, fg.Col, periodCol, contract);
            }

            SetSumInGrid(fg.TopRow, fg.BottomRow);
            RefreshWorkAreaSum(fg.GetSelections());
        }

        /// <summary>
        /// Creates a cast only when the person has no cast with the same RoleId on this activity,
        /// so adding the same role twice changes nothing.
        /// </summary>
        private void AddCast(ts_DataActivity auff, ts_DataContractDepartment contract, ts_DataRole bes)
        {
            var casts = m_manager.CastPerAuffManager.GetCast(auff, contract.Contract.Person);
            if ((casts == null) || (casts.FirstOrDefault(n => n.RoleId == bes.RoleId) == null))
            {
	            var c = m_manager.CastPerAuffManager.GetNew(auff, bes, contract);
                // The new cast is saved through the cast service first and only then registered in
                // the manager's in-memory cast lists.
                m_castViewService.CastService.ChangeAndSaveCast(new CastChange(c));
                m_manager.CastPerAuffManager.AddCast(auff, contract.Contract.Person, c);
            }
        }

        private void DeleteAll(object sender, EventArgs e)
        {
            var selections = this.fg.GetSelections();

            bool refreshNecessary = false;
            foreach (var selection in selections)
            {
                // A first pass over the selection's columns checks whether any activity is a
                // performance and keeps the date of the rightmost activity column. If no column
                // holds an activity, the date stays at the base period start. Both values build
                // one history note that every deletion in this selection shares.
                bool hasPerfomance = false;
                var date = ts_DateTime.BaseDatePeriod.Start;
                for (int i = selection.LeftCol; i <= selection.RightCol; i++)
                {
                    // The activity is read from header row 0 of the column, unlike the add and
                    // delete handlers, which use the column's ActivityOrPeriodCol.
                    var auff = fg.GetUserData(0, i) as ts_DataActivity;
                    if (auff == null)
                    {
                        continue;
                    }
                    if (auff.ActivityType.IsPerformance)
                    {
                        hasPerfomance = true;
                    }
                    date = auff.Date;
                }

                // Without a Department, the default module value is passed to the history note.
                var module = this.Department == null ? default(ts_Module) : this.Department.OwnerGroup.Modul;
                var note = m_historyService.GetHistoryCastNote(hasPerfomance, date, null, module);

                for (int i = selection.LeftCol; i <= selection.RightCol; i++)
                {
                    var auff = fg.GetUserData(0, i) as ts_DataActivity;
                    var periodCol = fg.Cols[i].UserData as ActivityOrPeriodCol;
                    for (int j = selection.TopRow; j <= selection.BottomRow; j++)
                    {
                        // Personal statuses in the cell that are not already deleted are removed
                        // first, also in columns without an activity; any successful removal sets
                        // refreshNecessary for the rest of the handler.
                        foreach (var personalStatus in GetPersStatus(j, i).Where(n => n.IsDeleted == false))
                        {
                            if (this.DeleteStatus(personalStatus))
                            {
                                refreshNecessary = true;
                            }
                        }
                        if (auff == null)
                        {
                            continue;
                        }

                        var contract = fg.Rows[j].UserData as ts_DataContractDepartment;
                        if (contract == null)
                        {
                            continue;
                        }

                        m_manager.CastPerAuffManager.DeleteAll(auff, contract.Contract, note);

                        // Once a status was deleted, per-cell redrawing is skipped because the
                        // whole view is reloaded at the end. The flag is never reset, so this also
                        // applies to all later selections.
                        if (refreshNecessary)
                        {
                            continue;
                        }

                        this.UpdateSums(contract);
                        SetCell(j, i, periodCol, contract);
                    }
                }
            }

            // A full RefreshData replaces the incremental sum updates when personal statuses were
            // removed.
            if (refreshNecessary)
            {
                RefreshData();
                return;
            }

            // Sum rows span from the smallest top row to the largest bottom row of all selections,
            // e.g. selections over rows 5–8 and 12–14 refresh rows 5 through 14.
            SetSumInGrid(selections.Min(n => n.TopRow), selections.Max(n => n.BottomRow));
            RefreshWorkAreaSum(selections);
        }

        /// <summary>
        /// Activities are taken from header row 0. A column covered by two selections is recomputed
        /// once for each selection.
        /// </summary>
        private void RefreshWorkAreaSum(CellRange[] cellsRanges)
        {
            foreach (var cellsRange in cellsRanges)
            {
                for (int i = cellsRange.LeftCol; i <= cellsRange.RightCol; i++)
                {
                    var activity = fg.GetUserData(0, i) as ts_DataActivity;

                    if (activity == null)
                    {
                        continue;
                    }

                    this.UpdateWorkAreaSums(i, activity);
                }
            }
        }

        private void CastDefault(object sender, EventArgs e)
        {
            // The menu item's Tag is a boxed int that selects cast or understudy. Default casting
            // runs with basicCastOnly set and no shift count.
            int castOrUnderstudy = (int)((ToolStripMenuItem)sender).Tag;
	        Cast(castOrUnderstudy, basicCastOnly: true);
        }

        /// <summary>
        /// m_viewSetting.Cast performs the assignment for a whole selection. Afterwards every
        /// contract cell in it is redrawn, including columns whose ActivityOrPeriodCol has no
        /// activity, unlike tsmi_Add, which skips them.
        /// </summary>
        private void Cast(int castOrUnderstudy, double? shiftCount = null, 	bool basicCastOnly = false)
        {
            var selections = this.fg.GetSelections();

            foreach (var selection in selections)
            {
                m_viewSetting.Cast(selection, fg, m_manager, castOrUnderstudy, shiftCount, basicCastOnly);

                for (int i = selection.LeftCol; i <= selection.RightCol; i++)
                {
	                var periodCol = fg.Cols[i].UserData as ActivityOrPeriodCol;
                    if (periodCol == null)
                    {
                        continue;
                    }

                    for (int j = selection.TopRow; j <= selection.BottomRow; j++)
                    {
                        var contract = fg.Rows[j].UserData as ts_DataContractDepartment;
                        if (contract == null)
                        {
                            continue;
                        }

                        this.UpdateSums(contract);
                        SetCell(j, i, periodCol, contract);
                    }
                }
            }

            SetSumInGrid(selections.Min(n => n.TopRow), selections.Max(n => n.BottomRow));
            RefreshWorkAreaSum(this.fg.GetSelections());
        }

        private void UpdateSums(ts_DataContractDepartment ps)
        {
	        // The model holds only this contract's casts within the manager's period, so the
	        // formulas see one person at a time.
	        var castCountingFormulaModel =
		        new CastCountingFormulaModel()
		        {
			        Period = m_manager.Period,
			        ContractsWithCasts = m_manager.CastPerAuffManager.GetCastByContract(ps.Contract),
			        Department = m_manager.Department
		        };
	        // Every formula configuration of the department runs in list order with its own
	        // parameter against the same model.
	        foreach (var formulaConfiguration in this.Department.FormulaConfigurations)
	        {
		        formulaConfiguration.Formula.Calculate(castCountingFormulaModel, formulaConfiguration.FormulaParameter);
	        }
        }

        private void SetCell(int row, int col, ActivityOrPeriodCol periodCol, ts_DataContractDepartment contract)
        {
            // The manager builds the cell's text and style from the column and contract. The
            // result is stored as the cell's UserData and its style is applied.
            TsCellSettings text = this.m_manager.CastTextFunction(periodCol, contract);
            this.fg.SetUserData(row, col, text);
            SetStyle(fg, text.CellStyle, row, col);
        }

        private void SetStyle(C1FlexGrid fg, TsCellStyle style, int row, int col)
        {
            // A style's identity in the grid is its ToString value. An empty name leaves the
            // cell's existing style untouched.
            var name = style.ToString();
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            var cellstyle = fg.GetCellStyle(row, col);
            if (cellstyle != null)
            {
                // Empty back and fore colours are filled in from the cell's current style, which
                // writes into the passed TsCellStyle object itself.
                if (style.BackColor.Equals(Color.Empty))
                {
                    if (!cellstyle.BackColor.Equals(Color.Empty))
                    {
                        style.BackColor = cellstyle.BackColor;
                    }
                }
                if (style.ForeColor.Equals(Color.Empty))
                {
                    if (!cellstyle.ForeColor.Equals(Color.Empty))
                    {
                        style.ForeColor = cellstyle.ForeColor;
                    }
                }

                // The name is taken again because the merged colours can change the style's string
                // form, and the grid style has to match it.
                name = style.ToString();
            }


            AddC1CellStyle(fg, style);

            fg.SetCellStyle(row, col, name);
        }

        public static void AddC1CellStyle(C1FlexGrid fg, TsCellStyle style)
        {
            // Styles are created once per name; later calls with an equal style reuse the existing
            // grid style.
            if (fg.Styles.Contains(style.ToString()))
            {
                return;
            }

            var cellstyle = fg.Styles.Add(style.ToString());
            // Only non-empty colours and a non-regular font style are set, so other properties
            // fall back to the grid's defaults.
            if (!style.BackColor.Equals(Color.Empty))
            {
                cellstyle.BackColor = style.BackColor;
            }

            if (!style.ForeColor.Equals(Color.Empty))
            {
                cellstyle.ForeColor = style.ForeColor;
            }

            if (style.FontStyle != FontStyle.Regular)
            {
                // The font is the grid's own font with the requested style, e.g. bold or italic.
                cellstyle.Font = new Font(fg.Font, style.FontStyle);
            }
        }

        void fg_MouseDown(object sender, MouseEventArgs e)
        {

            int col = fg.MouseCol;
            int row = fg.MouseRow;
            // Only the right button matters here. Each branch below sets fg.ContextMenuStrip
            // before the menu opens, and the first matching region wins.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            // Frozen data columns in any row, and header cells left of the scrollable columns,
            // both get the column menu.
            if ((col < fg.Cols.Fixed + fg.Cols.Frozen && col >= fg.Cols.Fixed) ||
                (row < fg.Rows.Fixed + fg.Rows.Frozen && col < fg.Cols.Fixed + fg.Cols.Frozen))
            {
                fg.ContextMenuStrip = this.ctmCols;
                return;
            }
            else if (col >= fg.Cols.Fixed + fg.Cols.Frozen && row < fg.Rows.Fixed + fg.Rows.Frozen)
            {
                // Makes the clicked header column current before CurrentActivity is read for the
                // details item.
                fg.Col = col;

	            // The open-cast item is shown only when the view setting allows it and a current
	            // activity exists. Its caption joins the start as "dd.MM. HH:mm", the type's short
	            // name and the title with spaces.
	            if (this.m_viewSetting.ShowOpenCast)
	            {
		            if (this.CurrentActivity == null)
		            {
			            this.m_tsmiDetails.Visible = false;
		            }
		            else
		            {
			            this.m_tsmiDetails.Visible = true;
			            this.m_tsmiDetails.Text =
				            string.Format(
					            Resources.frmMABesetzung_OpenCastMenuItem_Caption,
					            StringExtensions.AddWithSpace(
						            StringExtensions.AddWithSpace(
							            CurrentActivity.Start.ToString("dd.MM. HH:mm"), this.CurrentActivity.ActivityType.ShortName), 
						            this.CurrentActivity.Title));
			            this.m_tsmiDetails.Tag = this.CurrentActivity;
		            }
				}

	            // The day-bonus item is always shown for a period column. The activity-bonus item
	            // gets new text and tag only when the column has an activity; its visibility is
	            // not changed here.
	            var col02 = this.fg.Cols[col].UserData as ActivityOrPeriodCol;
	            if (col02 != null)
	            {
		            this.m_openBonus.Text = 
			            string.Format(Resources.frmMABesetzung_OpenBonusWindowForDay_Caption, col02.Period.Start.Date);
		            this.m_openBonus.Tag = col02.Period.Start.Date; 
		            this.m_openBonus.Visible = true;

		            if (col02.Activity != null)
		            {
			            this.m_tsmiOpenActivityBonus.Text = 
				            string.Format(Properties.Resources.frmMABesetzung_OpenBonusWindowForActivity_Caption, col02.Activity);
			            this.m_tsmiOpenActivityBonus.Tag = col02.Activity; 
		            }
	            }

	            fg.ContextMenuStrip = this.m_activityContextMenu;
            }
            else if (col >= 0 && row >= fg.Rows.Fixed + fg.Rows.Frozen && 
                     fg.Rows[row].IsNode && fg.Rows[row].Node.Level == 1 && fg.Rows[row].UserData.GetType() != typeof(ts_DataContractDepartment) && fg.Rows[row].Node.Level == 1)
            {
                fg.ContextMenuStrip = this.ctmsWorkArea;
            }
            else if (col >= 0 && row >= fg.Rows.Fixed + fg.Rows.Frozen && fg.Rows[row].IsNode && fg.Rows[row].Node.Level == 0)
            {
                // On level-0 nodes the fixed columns get the work-area menu. Other columns get a
                // menu built for this click.
                if (col < fg.Cols.Fixed)
                {
                    fg.ContextMenuStrip = this.ctmsWorkArea;
                    return;
                }

                ContextMenuStrip csm = new ContextMenuStrip();
	            
	            // Without a department or an activity column, the handler returns and the previous
	            // ContextMenuStrip stays assigned.
	            if (this.Department == null)
	            {
		            return;
	            }

	            var wa = this.fg.Rows[row].UserData as ts_DataWorkArea;
	            var auff = this.fg.GetUserData(0, col) as ts_DataActivity;
                if (!(fg.Cols[col].UserData is ActivityOrPeriodCol) || auff == null)
                {
                    return;
                }

	            var department = this.Department;
	            // Lists roles of the activity's production that belong to the department's owner
	            // group and match the work area's qualification category.
	            var rolesForDeleting =
		            auff.Production.Roles.Where(n => n.OwnerGroupId == department.OwnerGroupId && n.QualificationCategory == wa.QualificationCategory);
	            foreach (var tsDataRole in rolesForDeleting)
                {
                    // The role's PersonCount is the default. If the activity has technical jobs
                    // for the role, their counts are summed instead, e.g. jobs of 2 and 3 persons
                    // give 5.
                    var personCount = tsDataRole.PersonCount;
                    var technicalJobs = auff.TechnicalJobs.Where(n => n.RoleId == tsDataRole.RoleId).ToList();
                    if (technicalJobs.Count > 0)
                    {
                        personCount = technicalJobs.Sum(n => n.PersonCount);
                    }

                    // The tuple in Tag hands role, activity, matching jobs and work area to
                    // ChangeRolePersonCount.
                    ToolStripMenuItem item = new ToolStripMenuItem(string.Format(Resources.frmMABesetzung_SetActivityCastCount, tsDataRole, personCount))
	                {
		                Tag = (tsDataRole, auff, technicalJobs, wa)
	                };
                    item.Click += ChangeRolePersonCount;
                    
                    csm.Items.Add(item);
		            // Adds one delete entry per technical job, captioned with the role and the
		            // summed count, each tagged with its own job.
		            foreach (var technicalJob in technicalJobs)
		            {
			            var item02 = new ToolStripMenuItem(
					            string.Format(
						            Resources.frmMABesetzung_DeleteActivityCastCount,
						            tsDataRole,
						            personCount),
					            Core.ImageResources.Delete)
				            {
					            Tag = technicalJob
				            };
			            item02.Click += ItemdelOnClick;
			            
						csm.Items.Add(item02);
		            }
                }

                fg.ContextMenuStrip = csm;
            }
            else if (col >= 0 && col < fg.Cols.Fixed &&
                     row >= fg.Rows.Fixed + fg.Rows.Frozen &&
                     (!fg.Rows[row].IsNode || fg.Rows[row].Node.Level > 0))
            {
                // Fixed columns of contract rows and lower-level node rows get the fixed-column
                // menu.
                fg.ContextMenuStrip = this.ctmFixedCol;
            }
            else if (col >= fg.Cols.Fixed + fg.Cols.Frozen &&
                         row >= fg.Rows.Fixed + fg.Rows.Frozen &&
                         (!fg.Rows[row].IsNode || fg.Rows[row].Node.Level > 0))
            {
                // Scrollable data cells get the cast menu, whose items ShowContextMenue fills for
                // the grid's current cell.
                fg.ContextMenuStrip = this.ctmsCast;
                this.ShowContextMenue(fg.Col, fg.Row);
            }
            else
            {
                // Any other region opens no menu.
                fg.ContextMenuStrip = null;
            }
        }

        private void ItemdelOnClick(object sender, EventArgs e)
        {
	        // Deletes the technical job carried in the Tag and reloads the view only when Delete
	        // reports success.
	        if(((ts_DataTechnicalJob) ((ToolStripMenuItem) sender).Tag).Delete())
            {
                RefreshData();
            }
        }
#endregion
    }
}
