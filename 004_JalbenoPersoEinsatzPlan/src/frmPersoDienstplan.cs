/*
 * Fills the duty-roster grid for each contract and day, fills the totals grid of required versus
 * actual staffing, and builds the corner notes shown on roster cells. In the personnel-planning
 * module, a roster entry's three shifts become shift and note cells, followed by regular-time,
 * difference, duties, daily and qualification cells. In any other module, up to three casts from
 * m_cast fill the shift columns. LoadTotalsData rebuilds the totals for the whole period;
 * RefreshTotals reloads only a date range and rewrites those days through WriteTotalToGrid. Notes
 * for unchanged entries are served from m_dutyRosterNotesCache, and LoadShiftsToolbar shows or
 * hides the shift toolbar according to write rights.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms;
using Jalbeno.Core.Forms.Regions;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Forms.GridManager;
using Jalbeno.Framework.Tools;
using Jalbeno.Perso.Forms.Properties;

namespace Jalbeno.Perso.EinsatzPlan
{
	public partial class frmPersoDienstplan : ViewBase, IConfigurable<IViewConfiguration>, IColorGetter
	{
		/// <summary>
		/// ActivityJob != null: Abschnitt + Arbeitsbereichsgruppe
		/// ActivityType == Dienst: kein Produktion
		/// </summary>
		private static string GetDutyDisplayText(ts_DataDutyRoster roster, ts_DataCostUnitActivityCast n)
		{
			// The text starts with the start time including the offset; the other parts are
			// appended only under the conditions below.
			var sbActivity = n.StartWithOffset.ToShortTimeString();
			if (n.ActivityJob != null)
			{
				// The group short name is added when the contract has no default work area group,
				// or when the job's group differs from that default.
				if (roster.Contract.ContractPerso.DefaultWorkAreaGroupId == null
				  || roster.Contract.ContractPerso.DefaultWorkAreaGroupId != n.ActivityJob.WorkAreaGroupId)
				{
					sbActivity = sbActivity.AddWithSpace(n.ActivityJob.WorkAreaGroup.ShortName);
				}
			}

			// Any activity category other than Dienst also gets the stage short name, appended
			// with the "-" argument.
			if (n.Activity.ActivityType.ActivityTypeCategory != ActivityTypeCategory.Dienst)
			{
				sbActivity = sbActivity.Add(n.Activity.Stage.ShortName, "-");
			}

			return sbActivity;
		}

		/// <summary>
		/// Maps a shift column name to its shift; any other column name gives null.
		/// </summary>
		private ts_Schicht? GetShiftByCellName(string cellName)
		{
			switch (cellName)
			{
				case CELL_FIRST_SHIFT:
					return ts_Schicht.Frueh;
				case CELL_SECOND_SHIFT:
					return ts_Schicht.Tag;
				case CELL_THIRD_SHIFT:
					return ts_Schicht.Spaet;
			}
			return null;
		}

		/// <summary>
		/// Same mapping for the note columns; CELL_REMARK belongs to the early shift.
		/// </summary>
		private ts_Schicht? GetShiftByCellNoteName(string cellName)
		{
			switch (cellName)
			{
				case CELL_REMARK:
					return ts_Schicht.Frueh;
				case CELL_REMARK2:
					return ts_Schicht.Tag;
				case CELL_REMARK3:
					return ts_Schicht.Spaet;
			}
			return null;
		}

		/// <summary>
		/// Inverse of GetShiftByCellName; a value outside the three handled shifts throws.
		/// </summary>
		private string GetCellNameByShift(ts_Schicht shift)
		{
			switch (shift)
			{
				case ts_Schicht.Frueh:
					return CELL_FIRST_SHIFT;
				case ts_Schicht.Tag:
					return CELL_SECOND_SHIFT;
				case ts_Schicht.Spaet:
					return CELL_THIRD_SHIFT;
			}
			throw new ArgumentOutOfRangeException(nameof(shift), shift, null);
		}

		/// <summary>
		/// Inverse of GetShiftByCellNoteName, throwing for unhandled shift values.
		/// </summary>
		private string GetCellRemarkNameByShift(ts_Schicht shift)
		{
			switch (shift)
			{
				case ts_Schicht.Frueh:
					return CELL_REMARK;
				case ts_Schicht.Tag:
					return CELL_REMARK2;
				case ts_Schicht.Spaet:
					return CELL_REMARK3;
			}
			throw new ArgumentOutOfRangeException(nameof(shift), shift, null);
		}

		/// <summary>
		/// Writes every cell of one grid unit for one contract and date; dpe may be null, and then
		/// only the daily and qualification cells are written in the personnel-planning branch.
		/// </summary>
		private void SetDienstplanEintrag2GridUnit(
			[NotNull] UnitData ud,
			[CanBeNull] ts_DataDutyRoster dpe,
			DateTime date,
			[NotNull]ts_DataContract contract)
		{
			// Minutes shown in the daily cell; they stay 0 when there is no entry and no cast.
			var egAnzahlMinuten = 0;
			Image img = null;
			if (Department.OwnerGroup.Modul == ts_Module.Personaleinsatzplanung)
			{
				if (dpe != null)
				{
					// RowData must be a ts_DataContractDepartment here, otherwise the cast throws.
					var persoContract = (ts_DataContractDepartment)ud.RowData;

					// Schichten
				    foreach (ts_Schicht shift in Enum.GetValues(typeof(ts_Schicht)))
				    {
				        // Every value of ts_Schicht is visited, so GetCellNameByShift must handle
				        // each one or it throws.
				        var ws = dpe.GetWorkShift(shift);
				        var cellData = CreateCellData(persoContract, ws);
				        ud.SetCellData(GetCellNameByShift(shift), cellData);
                       

				        // The early-shift note is always written; the day and late notes are
				        // written only when the layout keeps separate shift notes.
				        if (shift == ts_Schicht.Frueh || Department.DutyRosterLayoutSettings.SeperateShiftNotes)
				        {
				            ud.SetCellData(GetCellRemarkNameByShift(shift), CreateNoteCellData(persoContract, ws));
				        }
				    }

                    // "Zeit" kann einen ausgedachten Wert haben, daher muss "TotalWorkingMinutes" verwendet werden.
                    img = DutyRosterTools.GetTimeImage(dpe);
					egAnzahlMinuten = dpe.TotalWorkingMinutes;
					// The regular-time cell is written before the difference is computed from the
					// same RegularWorkingTimeMinutes.
					SetDisplayedRegularWorkingTime(ud, dpe);
					// Example: 480 total against 450 regular shows 30 minutes in red; 420 against
					// 450 shows the negative value in dark magenta; equal values leave the cell
					// empty.
					ud.SetCellData(CELL_DIFF, new CellData
					{
						Value = egAnzahlMinuten - dpe.RegularWorkingTimeMinutes != 0 ? (egAnzahlMinuten - dpe.RegularWorkingTimeMinutes).ToHourString() : null,
						ForeColor = dpe.TotalWorkingMinutes > dpe.RegularWorkingTimeMinutes ? Color.Red : Color.DarkMagenta
					});

					// Duty minutes are added after the difference cell is written, so they raise
					// the daily total but not the difference.
					if (Department.Cell.HasFlag(ts_DataDepartment.ts_CellPerShift.AdditionalDuties))
					{
						int minutes;
						// minutes is filled by GetDutiesCellData alongside the cell data it
						// returns.
						ud.SetCellData(CELL_DUTIES, GetDutiesCellData(dpe, out minutes));
						egAnzahlMinuten += minutes;
					}
				}
			}
			else
			{
                
                // Outside personnel planning, the cells come from the person's casts on that date.
                var dcs = m_cast.GetCast(contract.Person, date);
				if (dcs != null)
				{
					var i = 1;
					var casts = 0;
					// Take(3) runs before OrderBy, so the first three casts in returned order are
					// sorted by start; any further casts are neither shown nor counted.
					foreach (var cast in dcs.Take(3).OrderBy(n => n.Start))
					{
						// Each shown cast adds its period length in whole minutes, so 90 and 120
						// minutes give 210.
						casts += (int)cast.Period.GetTimeSpan().TotalMinutes;

						var cellData = new CellData
						{
							Value = cast.Times().AddWithSpace(cast.Activity.ActivityType.ShortName)
											   .AddWithSpace(cast.Activity.ProductionCode)
											   .AddWithBrackets(cast.Activity.Stage.ShortName)
						};

						// i is the position in the sorted list and picks the first, second or
						// third shift column.
						switch (i)
						{
							case 1:
								ud.SetCellData(CELL_FIRST_SHIFT, cellData);
								break;
							case 2:
								ud.SetCellData(CELL_SECOND_SHIFT, cellData);
								break;
							case 3:
								ud.SetCellData(CELL_THIRD_SHIFT, cellData);
								break;
						}

						i++;
					}
					egAnzahlMinuten += casts;
				}
			}

			// The image is set only in the personnel-planning branch; otherwise it stays null.
			ud.SetCellData(CELL_DAILY, new CellData
			{
				Value = egAnzahlMinuten.ToHourString(),
				Image = img
			});

            // quali
            var productions = m_spm.GetProductionsWithQualifications(date, dpe);
            // The qualification cell is written for every unit, even when dpe is null.
            var cd = GetQualification(contract.Person, productions);
			ud.SetCellData(CELL_QUALI, cd);
		}

		/// <summary>
		/// Returns whether the entry changed. Null clears the manual flag and counts as a change.
		/// Text that does not parse, or that converts to the current minutes, returns false and
		/// leaves the entry untouched. Any other value is stored and marked manual.
		/// </summary>
		private static bool SetRegularWorkingTime(ts_DataDutyRoster entry, [CanBeNull] string timeInHourFormat)
		{
			if (timeInHourFormat == null)
			{
				entry.RegularWorkingTimeIsManual = false;
				return true;
			}

			double value;
			// Double.TryParse without a format provider uses the current culture's decimal
			// separator.
			if (!Double.TryParse(timeInHourFormat, out value))
			{
				return false;
			}

			var minutes = ts_Convert.Hour2Int(value);
			if (minutes == entry.RegularWorkingTimeMinutes)
			{
				return false;
			}

			entry.RegularWorkingTimeMinutes = minutes;
			entry.RegularWorkingTimeIsManual = true;
			return true;
		}

		/// <summary>
		/// Shows the regular time in hours, with the manual image when the value was set by hand.
		/// </summary>
		private static void SetDisplayedRegularWorkingTime(UnitData unitData, ts_DataDutyRoster entry)
		{
			unitData.SetCellData(CELL_REGULAR, new CellData
			{
				Value = IntegerExtensions.ToHourString(entry.RegularWorkingTimeMinutes),
				Image = entry.RegularWorkingTimeIsManual ? ImageResources.Manual : null
			});
		}

		/// <summary>
		/// Colors, font style and cell style all come from m_dutyRosterStyleManager, based on the
		/// contract and the work shift.
		/// </summary>
		private CellData CreateCellData(ts_DataContractDepartment persoContract, IWorkShift ws)
		{
			var colors = m_dutyRosterStyleManager.GetDisplayColor(persoContract, ws);
			var fontStyle = m_dutyRosterStyleManager.GetFontStyle(ws);
			var cellData = new CellData
			{
				Value = ws.DisplayString,
				Style = m_dutyRosterStyleManager.GetShiftStyle(Department, ws),
				ForeColor = colors.ForeColor,
				BackColor = colors.BackColor,
				FontStyle = fontStyle,
			};

			return cellData;
		}

		/// <summary>
		/// Note cells take only the note colors; no cell style or font style is set.
		/// </summary>
		private CellData CreateNoteCellData(ts_DataContractDepartment persoContract, IWorkShift ws)
		{
			var colors = m_dutyRosterStyleManager.GetNoteDisplayColor(persoContract, ws);
			var cellData = new CellData
			{
                Value = ws.Note,
				ForeColor = colors.ForeColor,
				BackColor = colors.BackColor
			};

			return cellData;
		}

		private void LoadTotalsData()
		{
			// Nothing is built while the demand-plan menu item is unchecked or the view is
			// initializing.
			if (!tsmiBedarfsplan.Checked || Initializing)
			{
				return;
			}

			fgTotals.BeginUpdate();
			using (new WaitCursor())
			{
				var start = CurrentPeriod.Start;
				var days = Days;
				var manager = m_spm.GetAuffuehrungsanforderungenManager(true);
				// The layout is sized to the number of days by the number of work area groups
				// before any day is written.
				m_gmTotals.ApplyGridLayout(days, manager.Arbeitsbereichsgruppen.Length);

				for (var i = 0; i < days; i++)
				{
					WriteTotalToGrid(i, manager);
				}
			}

			m_gmTotals.UpdateGridView();
			fgTotals.EndUpdate();
		}

		/// <summary>
		/// j is the day offset from CurrentPeriod.Start. Each call writes the date row header at
		/// (j, 0). Only day 0 writes the group column headers. Then one cell per work area group is
		/// written, with early, day and late values as "Soll/Ist".
		/// </summary>
		private void WriteTotalToGrid(int j, AuffuehrungsanforderungenManager m)
		{
			// row 0, date
			var date = CurrentPeriod.Start.AddDays(j);
			var unitData = new UnitData(GridUnitType.RowHeader)
			{
				UserData = date
			};
			var cellData = new CellData
			{
				Value = date.ToShortDateString()
			};
			unitData.SetCellData(FIXED_ROWS_DATE, cellData);
			m_gmTotals.SetUnitData(unitData, j, 0);

			// column:an, job
			var columns = m.GetColumnByIndex(j);

			// rows
			for (var i = 0; i < m.Arbeitsbereichsgruppen.Length; i++)
			{
				// Column headers are identical for every day, so they are written only once, for
				// the first day.
				if (j == 0)
				{
					unitData = new UnitData(GridUnitType.ColumnHeader)
					{
						UserData = m.Arbeitsbereichsgruppen[i]
					};
					cellData = new CellData
					{
						Value = m.Arbeitsbereichsgruppen[i].Name
					};
					unitData.SetCellData(FIXED_COLS_TOTAL, cellData);
					m_gmTotals.SetUnitData(unitData, j, i);
				}

				var rowData = columns.GetDataByIndex(i);

				// quote
				unitData = new UnitData(GridUnitType.Cell)
				{
					UserData = rowData
				};
				// Example: SollFrueh 3 and IstFrueh 2 display "3/2" in the red style.
				cellData = new CellData
				{
					Value = $"{rowData.SollFrueh}/{rowData.IstFrueh}",
					Style = GetTotalsCellStyle(rowData.SollFrueh, rowData.IstFrueh),
					ToolTip = rowData.TooltipEarly
				};
				unitData.SetCellData(CELL_TOTAL_FIRST, cellData);

				cellData = new CellData
				{
					Value = $"{rowData.SollTag}/{rowData.IstTag}",
					Style = GetTotalsCellStyle(rowData.SollTag, rowData.IstTag),
					ToolTip = rowData.TooltipDay
				};
				unitData.SetCellData(CELL_TOTAL_SECOND, cellData);

				cellData = new CellData
				{
					Value = $"{rowData.SollAbend}/{rowData.IstAbend}",
					Style = GetTotalsCellStyle(rowData.SollAbend, rowData.IstAbend),
					ToolTip = rowData.TooltipLate
				};
				unitData.SetCellData(CELL_TOTAL_THIRD, cellData);

				m_gmTotals.SetUnitData(unitData, j, i);
			}
		}

		private void RefreshTotals(IList<ts_DataDutyRoster> entries)
		{
			// An empty list has no Min or Max date, so the call would throw.
			if (entries.Count == 0)
			{
				// wenn Liste leer ist, dürfen wir RefreshTotals(Zeitraum) nicht aufrufen.
				return;
			}

			// Entries dated on the 5th, 7th and 6th give a range from the 5th to the 7th.
			var zeitraum = new Zeitraum(entries.Min(n => n.Date), entries.Max(n => n.Date));
			RefreshTotals(zeitraum);
		}

		private void RefreshTotals(Zeitraum period)
		{
			if (!tsmiBedarfsplan.Checked || Initializing)
			{
				return;
			}

			fgTotals.BeginUpdate();
			using (new WaitCursor())
			{
				// RefreshData reloads the requirements for the given period only, and just those
				// days are rewritten.
				var manager = m_spm.GetAuffuehrungsanforderungenManager(false);
				manager.RefreshData(period);

				foreach (var d in period.Days)
				{
					// Converts a date to its day offset; the date three days after
					// CurrentPeriod.Start writes row 3.
					var i = (d - CurrentPeriod.Start).Days;
					WriteTotalToGrid(i, manager);
				}
			}
			fgTotals.EndUpdate();
		}

		/// <summary>
		/// Fewer actual than required is red, exactly met is yellow, more is green; quota 2 with
		/// actual 3 gives green.
		/// </summary>
		private static string GetTotalsCellStyle(int quota, int actual)
		{
			if (quota > actual)
			{
				return "CELL_STYLE_RED";
			}

			if (quota == actual)
			{
				return "CELL_STYLE_YELLOW";
			}

			return "CELL_STYLE_GREEN";
		}

        /// <summary>
        /// Returns every note of the unit, or only those in the given corner when a corner is
        /// passed.
        /// </summary>
        [CanBeNull]
        private IList<IUnitDataNote> GetDutyRosterEntryNoteCallback(UnitData unitData, GridManager.Corner? corner)
        {
            var notes = GetDutyRosterEntryNotes(unitData);
            if (corner != null)
            {
                notes = notes.Where(n => n.Corner == corner).ToList();
            }

            return notes;
        }

        private IList<IUnitDataNote> GetDutyRosterEntryNotes(UnitData unitData)
        {
            var result = new List<IUnitDataNote>();
            var contract = (ts_DataContractDepartment)unitData.RowData;
            var currentDate = (DateTime)unitData.ColumnData;

            // Birthday check
            var person = contract.Contract.Person;
            var birthday = person.Birthday;
            // Only month and day are compared, so the note appears on the birthday in every year.
            if (birthday != null && currentDate.Month == birthday.Month && currentDate.Day == birthday.Day)
            {
                result.Add(new UnitDataNote(GridManager.Corner.LowerLeft, string.Format(Resources.frmPersoDeinstplan_BirthdayInformationFormat, contract.Contract.Person.Fullname, birthday)));
            }

            // Units without a roster entry get at most the birthday note.
            var entry = unitData.UserData as ts_DataDutyRoster;
            if (entry == null)
            {
                return result;
            }

            // Only entries that are neither new nor dirty may be answered from the cache; the
            // cached list already contains that day's birthday note.
            if (!entry.IsNew && !entry.IsDirty)
            {
                List<IUnitDataNote> cached;
                if (m_dutyRosterNotesCache.TryGetValue(entry, out cached))
                {
                    return cached;
                }
            }

            var costUnitNote = m_dm.GetCostUnitWorkingTimeGroupedActivitiesString(entry);
            if (!string.IsNullOrEmpty(costUnitNote))
            {
                result.Add(new UnitDataNote(GridManager.Corner.UpperLeft, costUnitNote));
            }

            var entryStyleChangeText = m_dutyRosterStyleManager.GetChangeText(contract, entry);
            if (!string.IsNullOrEmpty(entryStyleChangeText))
            {
                result.Add(new UnitDataNote(GridManager.Corner.UpperRight, entryStyleChangeText));
            }

            var frueh = entry.GetWorkShift(ts_Schicht.Frueh);
            var tag = entry.GetWorkShift(ts_Schicht.Tag);
            var spaet = entry.GetWorkShift(ts_Schicht.Spaet);

            // The second-shift text becomes a note when the SinngleShift flag is absent from the
            // department's cell flags.
            if (!Department.Cell.HasFlag(ts_DataDepartment.ts_CellPerShift.SinngleShift))
            {
                if (!tag.IsEmpty)
                {
                    result.Add(new UnitDataNote(GridManager.Corner.UpperRight, Resources.frmPersoDeinstplan_SecondShift + tag));
                }
            }

            // The third-shift text likewise becomes a note when the ThirdShift flag is absent.
            if (!Department.Cell.HasFlag(ts_DataDepartment.ts_CellPerShift.ThirdShift))
            {
                if (!spaet.IsEmpty)
                {
                    result.Add(new UnitDataNote(GridManager.Corner.UpperRight, Resources.frmPersoDeinstplan_ThirdShift + spaet));
                }
            }

            if (!Department.Cell.HasFlag(ts_DataDepartment.ts_CellPerShift.NoteShift))
            {
                if (!string.IsNullOrEmpty(frueh.Note))
                {
                    result.Add(new UnitDataNote(GridManager.Corner.UpperRight, frueh.Note));
                }
            }

            // The day-shift note is shown unless both NoteShift and SinngleShift are set; the
            // late-shift rule below pairs NoteShift with ThirdShift.
            if (!Department.Cell.HasFlag(ts_DataDepartment.ts_CellPerShift.NoteShift) || !Department.Cell.HasFlag(ts_DataDepartment.ts_CellPerShift.SinngleShift))
            {
                if (!string.IsNullOrEmpty(tag.Note))
                {
                    result.Add(new UnitDataNote(GridManager.Corner.UpperRight, tag.Note));
                }
            }

            if (!Department.Cell.HasFlag(ts_DataDepartment.ts_CellPerShift.NoteShift) || !Department.Cell.HasFlag(ts_DataDepartment.ts_CellPerShift.ThirdShift))
            {
                if (!string.IsNullOrEmpty(spaet.Note))
                {
                    result.Add(new UnitDataNote(GridManager.Corner.UpperRight, spaet.Note));
                }
            }

            if (!string.IsNullOrEmpty(entry.Note))
            {
                result.Add(new UnitDataNote(GridManager.Corner.UpperRight, entry.Note));
            }

            // The list is stored even for new or dirty entries, replacing any earlier list for the
            // same entry.
            m_dutyRosterNotesCache[entry] = result;

            return result;
        }

        /// <summary>
        /// Without a data manager, the toolbar is left as it is.
        /// </summary>
        private void LoadShiftsToolbar()
        {
            if (m_dm == null)
            {
                return;
            }

            // Users without write rights on the department still get the toolbar if they may write
            // own or own regular data for at least one contract.
            if (m_dm.Department.PermissionDataEntry != SQLRight.Write)
            {
                // Wenn es kein Mitarbeiter in der Abteilung gibt, bei dem der logen Benutzer der Besitzer ist,
                // ist die Toolbar unsichtbar
                if (!m_dm.Contracts.Any(c => c.ContractPerso != null && (c.ContractPerso.CanCurrentUserWriteOwnData || c.ContractPerso.CanCurrentUserWriteOwnRegularData)))
                {
                    scToolbar.Panel2Collapsed = true;
                    rosterHeaderControl.CopyColorsEnabled = false;
                    ctrlDailyNotesGrid1.CopyColorsEnabled = false;
                    return;
                }
            }

            rosterHeaderControl.CopyColorsEnabled = true;
            ctrlDailyNotesGrid1.CopyColorsEnabled = true;

            scToolbar.Panel2Collapsed = false;

            // Clearing first keeps the menu from collecting duplicate items when the toolbar is
            // reloaded.
            cmApplyShift.DropDownItems.Clear();

            shiftChooserBarControl.Department = m_dm.Department;
            shiftChooserBarControl.AddShiftTypeEntries(m_dm.ShiftTypes);

            foreach (var shift in m_dm.ShiftTypes)
            {
                // Each menu item carries its shift type in Tag and uses the shift type's display
                // colors.
                var shiftMenuItem = new ToolStripMenuItem(shift.Name)
                {
                    Tag = shift,
                    BackColor = shift.BackColorDisplay,
                    ForeColor = shift.ForeColorDisplay,
                };
                shiftMenuItem.Click += cmApplayShift_Click;
                cmApplyShift.DropDownItems.Add(shiftMenuItem);
            }
        }
    }
}
