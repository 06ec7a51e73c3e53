/*
 * Handles the staffing grid of the department time plan form. Keys set cast values or add an
 * absence status for the contract in the current row, and owner drawing paints multi-part cell
 * text, note and time markers and separator lines. Menu handlers open contracts, persons, jobs and
 * reports. Row UserData decides what a row is (contract, work area, or a work area with sort
 * value), and column UserData carries the activity or period, so most handlers read both before
 * acting. Handlers that save or add data call RefreshData afterwards, and closing the view stores
 * user settings before the base close runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using Jalbeno.Collective.DepartmentTimePlan;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Security;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.GridManager;
using Jalbeno.Core.Forms;

namespace Jalbeno.Collective.Forms.DepartmentTimePlan
{
	public partial class frmMABesetzung : ViewBase, IConfigurable<IViewConfiguration>
	{
		private void ChangeRolePersonCount(object sender, EventArgs e)
		{
			var item = (ToolStripMenuItem) sender;
			// The menu item's Tag must hold a tuple of role, activity, job list and work area; the
			// job list in the tag is not read here.
			var tag = ((ts_DataRole roll, ts_DataActivity activity, List<ts_DataTechnicalJob> jobs, ts_DataWorkArea wa)) item.Tag;

			// The role type is the first AB group of the work area's department that contains this
			// work area; if none does, it is null and a new job falls back to the role's own type.
			var rolettype = tag.Item4.Department.ABGroups.FirstOrDefault(n => n.WorkAreas.Contains(tag.Item4));
			var jobs = tag.Item2.TechnicalJobs.Where(n => n.RoleId == tag.Item1.RoleId && n.RoleType == rolettype).ToList();
			if (jobs.Count == 0)
			{
				ts_DataTechnicalJob job = tag.Item2.AddTechnicalJob(tag.Item1);
				job.PersonCount = tag.Item1.PersonCount;
				job.RoleType = rolettype ?? tag.Item1.RoleType;
				if (ShowJobDialog(job, tag.Item2))
				{
					tag.Item2.Save();
					RefreshData();
				}
				return;
			}

			// When several jobs match role id and role type, only the first one is edited.
			var j = jobs.First();
			if (ShowJobDialog(j, tag.Item2))
			{
				tag.Item2.Save();
				RefreshData();
			}
		}

		/// <summary>
		/// Returns true only when the dialog closes with OK, which tells the caller to save the
		/// activity and refresh.
		/// </summary>
		private bool ShowJobDialog(ts_DataTechnicalJob currentJob, ts_DataActivity activity)
		{
			var form = new Core.Forms.ManageAktivityTasks.frmAddOrchestraTask(currentJob, activity);
			if (form.ShowDialog() == DialogResult.OK)
			{
				return true;
			}

			return false;
		}

		private void fg_KeyDown(object sender, KeyEventArgs e)
		{
			if (IsCastReadonly) return;

			if (e.KeyCode == Keys.Delete)
			{
				DeleteAll(null, null);
				return;
			}

			string key;
			var changed = -1;
			// Digit keys compare KeyCode, so modifier combinations also match, while NumPad keys
			// and X compare KeyData. Pressing 2 calls Cast(1, 2.0, false), 0 passes 0.0, and 1 or
			// X pass null.
			if (e.KeyData == Keys.NumPad1 || e.KeyCode == Keys.D1 || e.KeyData == Keys.X)
			{
				changed = 1;
			}
			else if (e.KeyData == Keys.NumPad2 || e.KeyCode == Keys.D2)
			{
				changed = 2;
			}
			else if (e.KeyData == Keys.NumPad0 || e.KeyCode == Keys.D0)
			{
				changed = 0;
			}

			if (changed > -1)
			{
				Cast(1, changed == 1 ? null : (double?) changed, false);
			}
			else if (fg.Row == fg.RowSel)
			{
				key = new KeysConverter().ConvertToString(e.KeyData);
				if (key.Length != 1) return;

				var contract = fg.Rows[fg.Row].UserData as ts_DataContractDepartment;

				// The user needs EditDelete rights in the privileged area for the group owning the
				// person, otherwise the key is ignored.
				if (contract == null || ts_evt.Security.User.RightInGroup(contract.Contract.Person.BesitzerGruppe, ts_DataPermission.ts_PermissionArea.Privileged) != GroupRight.EditDelete)
				{
					return;
				}

				ts_DataAZTypen type;

				// Takes the first master-data type that is visible in this department, available
				// for person status, marks the person as not available and is not collective, with
				// its ShortCut compared by EqualsIC.
				type = ts_evt.DataCache.GetMasterDataList<ts_DataAZTypen_C, ts_DataAZTypen>()
					.FirstOrDefault(n =>
						n.IsVisibleInDepartment(Department)
						&& n.IsAvailableForPersStatus
						&& n.AvailableStatus == AvailableStatus.NotAvailable
						&& !n.IsCollectiveStatus
						&& n.ShortCut.EqualsIC(key));

				if (type != null)
				{
					AddStatus(type);
				}
			}
		}

		public override bool CloseView(bool force)
		{
			SaveSettings();
			// The period-selection mode is copied into m_settings before the department settings
			// are written.
			if (m_settings != null)
			{
				m_settings.Selector = m_productionOrWeeksValue;
			}
			SaveCurrentDepartmentSettings();
			return base.CloseView(force);
		}


		private void SaveSettings()
		{
			var department = Department;
			if (department != null)
			{
				// The department id is stored only while a department is selected; period start
				// and both filter states are always stored under the form's Name and the control
				// names.
				ts_DataSetting_C.SetUserSetting(Name, tsActionsDivision.Name, department.DepartmentId);
			}
			ts_DataSetting_C.SetUserSetting(Name, kwMonthPicker1.Name, Period.Start);
			ts_DataSetting_C.SetUserSetting(Name, tsmiEnableProductionContractFilter.Name, tsmiEnableProductionContractFilter.Checked);
			ts_DataSetting_C.SetUserSetting(Name, tsmiEnableProductionRoleFilter.Name, tsmiEnableProductionRoleFilter.Checked);

			m_settingsService.SetUserSetting(m_displaySettings, m_collectivDispositionSettings);
		}

		private void tsmiShowCastNotes_Click(object sender, EventArgs e)
		{
			RefreshData();
		}

		private void tsbtnRefresh_Click(object sender, EventArgs e)
		{
			RefreshData();
		}

		private void fg_OwnerDrawCell(object sender, OwnerDrawCellEventArgs e)
		{
			var grid = (C1FlexGrid)sender;
			// The default cell is drawn first so the custom text parts are painted on top of it.
			e.DrawCell();
			if (grid.GetUserData(e.Row, e.Col) is TsCellSettings settings)
			{
				if (settings.Text is { Count: > 0 })
				{
					Font[] fonts = new Font[settings.Text.Count];
					SizeF[] sizes = new SizeF[settings.Text.Count];
					float widthAll = 0;
					for (int i = 0; i < settings.Text.Count; i++)
					{
						var st = settings.Text[i];
						var font = e.Style.Font;
						if (st.Format != null && st.Format.Font != null)
						{
							font = new Font(font, st.Format.Font.GetFontStyle());
						}
						var size = e.Graphics.MeasureString(st.Text, font);
						fonts[i] = font;
						sizes[i] = size;
						widthAll += size.Width;
					}

					// The parts are centred as one group. With a cell width of 100 and parts 30
					// and 20 wide, widthAll is 50 and w = 50 - 25 = 25, so they start at x+25 and
					// x+55. If the text is wider than the cell, drawing starts 2 px in and each
					// part is clipped to the remaining width.
					float w = e.Bounds.Width / 2 - widthAll / 2;
					if (w < 0)
					{
						w = 2;
					}

					for (var i = 0; i < settings.Text.Count; i++)
					{
						// Each part is centred vertically on its own height, with at least 2 px at
						// the top.
						float h = e.Bounds.Height / 2f - sizes[i].Height / 2;
						if (h < 0)
						{
							h = 2;
						}

						var r = new RectangleF(e.Bounds.X + w, e.Bounds.Y + h, Math.Min(sizes[i].Width, e.Bounds.Width - w), Math.Min(sizes[i].Height, e.Bounds.Height - h));

						// A part uses its own fore colour unless the cell style is Highlight or
						// Focus or that colour is empty.
						e.Graphics.DrawString(settings.Text[i].Text, fonts[i], new SolidBrush(e.Style.Name != "Highlight" && e.Style.Name != "Focus" && settings.Text[i].Format != null && !settings.Text[i].Format.ForeColor.IsEmpty ? settings.Text[i].Format.ForeColor : e.Style.ForeColor), r);
                        w += sizes[i].Width;
					}

					// Markers are drawn as a larger grey triangle with a smaller coloured one on
					// top: red at the upper right for notes, blue at the upper left when statuses
					// don't cover the column period.
					if (HasNotes(e))
					{
						GridManager.DrawNotesSign(e.Graphics, Brushes.LightGray, new Point(e.Bounds.Right - 1, e.Bounds.Top), 5);
						GridManager.DrawNotesSign(e.Graphics, Brushes.Red, new Point(e.Bounds.Right - 1, e.Bounds.Top), 4);
					}

					if (HasDifferentTimes(e))
					{
						GridManager.DrawNotesSign(e.Graphics, Brushes.LightGray, new Point(e.Bounds.Left + 1, e.Bounds.Top), 5, GridManager.Corner.UpperLeft);
						GridManager.DrawNotesSign(e.Graphics, Brushes.Blue, new Point(e.Bounds.Left + 1, e.Bounds.Top), 4, GridManager.Corner.UpperLeft);
					}
				}
			}

			// Work area rows get a dark grey line along their top edge.
			if (grid.Rows[e.Row].UserData is not null && grid.Rows[e.Row].UserData.GetType() == typeof(ts_DataWorkArea))
			{
				e.Graphics.DrawLine(Pens.DarkGray, e.Bounds.X - 1, e.Bounds.Top - 2, e.Bounds.Right - 1, e.Bounds.Top - 2);
			}

			// The last column has no following column to compare periods with.
			if (e.Col >= grid.Cols.Count - 1)
			{
				return;
			}

			var col = grid.Cols[e.Col];
			var nextCol = grid.Cols[e.Col + 1];

			if (col.UserData == null || nextCol.UserData == null || col.UserData is not ActivityOrPeriodCol cd)
			{
				// For non-activity columns, a vertical separator is drawn after the last formula
				// column, found as the fixed columns plus one per formula configuration.
				if (e.Col == fg.Cols.Fixed + Department.FormulaConfigurations.Count - 1)
				{
					e.Graphics.DrawLine(Pens.DarkGray, e.Bounds.Right - 1, e.Bounds.Y - 1, e.Bounds.Right - 1, e.Bounds.Bottom - 1);
				}
				return;
			}

			var period = cd.Period;
			var nextPeriod = ((ActivityOrPeriodCol) nextCol.UserData).Period;

			// A vertical separator marks where the next column's period starts on a different day.
			if (nextPeriod.Start.Date != period.Start.Date)
			{
				e.Graphics.DrawLine(Pens.DarkGray, e.Bounds.Right - 1, e.Bounds.Y - 1, e.Bounds.Right - 1, e.Bounds.Bottom - 1);
			}
		}

		private bool HasDifferentTimes(OwnerDrawCellEventArgs e)
		{
			return HasDifferentTimes(e.Col, e.Row);
		}

		private bool HasDifferentTimes(int col, int row)
		{
			var userData = fg.Cols[col].UserData;
			if (userData is ActivityOrPeriodCol data)
			{
				// True when any status of the row's person fails to fully contain the column
				// period; rows without a contract give an empty list, so the result is false.
				return !GetPersStatus(row, col).All(n => n.Period.ContainsPeriod(data.Period));
			}

			return false;
		}

		private bool HasNotes(OwnerDrawCellEventArgs e)
		{
			return HasNotes(e.Col, e.Row);
		}

		private void btnGotoLastWeek_Click(object sender, EventArgs e)
		{
			// Changing the picker value moves the shown period by one week.
			kwMonthPicker1.Value = kwMonthPicker1.Value.AddDays(-7);
		}

		private void btnGotoNextWeek_Click(object sender, EventArgs e)
		{
			kwMonthPicker1.Value = kwMonthPicker1.Value.AddDays(7);
		}

		private void tsmiPrintStatistic_Click(object sender, EventArgs e)
		{
			// Does nothing when no season is found for the current period.
			var season = ts_DataSeason_C.GetSeasonFromPeriod(Period);
			if (season == null)
			{
				return;
			}

			var para = new Dictionary<string, object>
			{
				{"reporttype", @"Jalbeno.Dispo.Forms.Cast.CollectiveDutyReport, TS_Dispo.Forms" },
				{"season", season}
				, {"department", Department}
			};
			Dependency.Resolve<ICommandService>().ExecuteCommand("jalbeno.dispo.showartisticreport", para);
		}

		private void fg_AfterRowColChange(object sender, RangeEventArgs e)
		{
			// The open-activity-cast button follows the activity in header row 0 of the current
			// column, updated only when the column range changed.
			if (fg.Col > fg.Cols.Fixed)
			{
				if (e.OldRange.c1 != e.NewRange.c1 || e.OldRange.c2 != e.NewRange.c2)
				{
					var activity = fg.GetUserData(0, fg.Col) as ts_DataActivity;
					tsbtnOpenActivityCast.Tag = activity;
					tsbtnOpenActivityCast.Enabled = activity != null;
				}
			}
		}

		/// <summary>
		/// Vertrag in der Zeile, wo der Cursor aktuell liegt
		/// </summary>
		[CanBeNull]
		private ts_DataContractDepartment CurrentContract
		{
			get
			{
				// Returns null for the header row and for no selection.
				if (fg.Row <= 0) return null;
				return fg.Rows[fg.Row].UserData as ts_DataContractDepartment;
			}
		}

		private void tsmiOpenContract_Click(object sender, EventArgs e)
		{
			if (CurrentContract == null)
			{
				return;
			}

			m_contractViewService.ShowContract(CurrentContract.Contract);
		}

		private void tsmiOpenPerson_Click(object sender, EventArgs e)
		{
			if (CurrentContract == null)
			{
				return;
			}

			Dependency.Resolve<IContactViewService>().OpenContactDetailsView(CurrentContract.Contract.Person);
		}

		private void tsmiNewContract_Click(object sender, EventArgs e)
		{
			if (fg.Row <= 0)
			{
				return;
			}

			ts_DataWorkArea wa;
			int sort;

			if (CurrentContract != null)
			{
				wa = CurrentContract.WorkArea;
				sort = CurrentContract.Sort;
			}
			else if (fg.Rows[fg.Row].UserData is Tuple<ts_DataWorkArea, int>)
			{
				var value = (Tuple<ts_DataWorkArea, int>) fg.Rows[fg.Row].UserData;
				wa = value.Item1;
				sort = value.Item2;
			}
			else if (fg.Rows[fg.Row].UserData is ts_DataWorkArea)
			{
				wa = (ts_DataWorkArea) fg.Rows[fg.Row].UserData;
				sort = 1000;
			}
			else if (fg.Rows[fg.Row].Node.Level == 1 && fg.Rows[fg.Row + 1].UserData is ts_DataContractDepartment)
			{
				var con = (ts_DataContractDepartment) fg.Rows[fg.Row + 1].UserData;
				wa = con.WorkArea;
				sort = con.Sort;
			}
			else
			{
				return;
			}

			// Without empty permanent posts in the department, the new contract always gets sort
			// 1000.
			if (m_manager.Department.ShowEmptyPermanentPosts == false)
				sort = 1000;

			var contractService = Dependency.Resolve<IContractViewService>();
			Zeitraum? period = null;
			if (m_productionOrWeeksValue == ProductionOrWeeks.Production)
			{
				// In production mode the period spans the earliest to the latest current activity
				// date, else the first overlapping season; if neither gives a period, the view's
				// Period is used.
				if (CurrentActivities.Count > 0)
				{
					period = new Zeitraum(CurrentActivities.OrderBy(n => n.Date).First().Date, CurrentActivities.OrderBy(n => n.Date).Last().Date);
				}
				else
				{
					period = ts_DataSeason_C.GetFirstOverlappingSeasons(Period)?.Period;
				}
			}

			period ??= Period;

			ts_DataContract contract = m_productionOrWeeksValue == ProductionOrWeeks.Production
				? contractService.AddContract(ts_Module.Collective, period.Value, Production, null, wa, sort)
				: contractService.AddContract(period.Value, null, wa, sort);

			if (contract != null)
			{
				contractService.ShowContract(contract);
				RefreshData();
			}
		}

		[NotNull]
		private IList<ts_DataPersStatus> GetPersStatus(int row, int col)
		{
			var contract = fg.Rows[row].UserData as ts_DataContractDepartment;
			if (contract != null)
			{
				// For contract rows the column's UserData must be an ActivityOrPeriodCol; other
				// rows get an empty list instead of null.
				return m_manager.GetPersstatus(contract.Contract.Person, ((ActivityOrPeriodCol) fg.Cols[col].UserData).Period).ToList();
			}

			return new List<ts_DataPersStatus>(0);
		}

		private void fg_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			int col = fg.MouseCol;
			int row = fg.MouseRow;
			// Double-clicks on fixed or frozen columns are ignored.
			if (col < fg.Cols.Fixed + fg.Cols.Frozen)
			{
				return;
			}

			if (row < fg.Rows.Fixed + fg.Rows.Frozen)
			{
				// In header rows the activity cast opens only when the view setting allows it.
				if (!m_viewSetting.ShowOpenCast)
				{
					return;
				}

				var activity = fg.GetUserData(0, col) as ts_DataActivity;
				if (activity != null)
				{
					OpenActivityCast(activity);
				}

				return;
			}

			var contracts = GetPersStatus(row, col);
			if (contracts.Count > 0)
			{
				// In data cells the first status of the person in that cell's period is opened.
				OpenPersStatus(contracts.First());
			}
		}

		#region IConfigurable<IViewConfiguration> Member

		public void Configure(IViewConfiguration configuration)
		{
		}

		#endregion

		private void tsbtnOpenCastDetails_Click(object sender, EventArgs e)
		{
			OpenCastDetails();
		}

		private void tsbtnPeriodSelectionStyle_Click(object sender, EventArgs e)
		{
			// The menu item's Tag holds the ProductionOrWeeks mode to switch to; senders that
			// aren't menu items are ignored.
			var menuItem = sender as ToolStripMenuItem;
			if (menuItem is null)
			{
				return;
			}
			ShowControls((ProductionOrWeeks) menuItem.Tag);
		}
	}
}
