/*
 * Fills and edits the weekly duty roster grid of a department. LoadRoster sets the period, the
 * roster manager and the row list, writes one cell unit per contract and day plus the headers,
 * then loads the shift toolbar and the totals. EnterShift writes typed text through the manager,
 * saves the entry, redraws that one cell and refreshes the totals. Grid rows follow the order of
 * m_rows and grid days are offsets from the period start, and both EnterShift and the menu handler
 * depend on that mapping.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Core.Commands;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms.GridManager;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// The duty roster view: the grid of the department's contracts by day with their shift cells, notes and
    /// hours, the staffing totals grid and the shift toolbar.
    /// </summary>
    public partial class frmPersoDienstplan
    {
        private const string CELL_FIRST_SHIFT = "FirstShift";
        private const string CELL_SECOND_SHIFT = "SecondShift";
        private const string CELL_THIRD_SHIFT = "ThirdShift";
        private const string CELL_REMARK = "Remark";
        private const string CELL_REMARK2 = "Remark2";
        private const string CELL_REMARK3 = "Remark3";
        private const string CELL_DAILY = "Daily";
        private const string CELL_REGULAR = "Regular";
        private const string CELL_DIFF = "Diff";
        private const string CELL_DUTIES = "Duties";
        private const string CELL_QUALI = "Quali";
        private const string CELL_TOTAL_FIRST = "TotalFirst";
        private const string CELL_TOTAL_SECOND = "TotalSecond";
        private const string CELL_TOTAL_THIRD = "TotalThird";
        private const string FIXED_ROWS_DATE = "Date";
        private const string FIXED_COLS_TOTAL = "Total";

        /// <summary>
        /// The order of these cells is the layout of each day in the grid, and the menu handler
        /// divides a grid column by their count of 11 to find the day, so adding a cell changes
        /// that arithmetic.
        /// </summary>
        private static readonly string[] RosterCells =
            { CELL_FIRST_SHIFT, CELL_REMARK, CELL_SECOND_SHIFT, CELL_REMARK2, CELL_THIRD_SHIFT, CELL_REMARK3, CELL_DAILY, CELL_REGULAR, CELL_DIFF, CELL_DUTIES, CELL_QUALI };

        private DienstplanManager m_dm;
        private IDutyRosterStyleManager m_dutyRosterStyleManager = new DefaultDutyRosterStyleManager();
        /// <summary>
        /// Notes are kept per roster entry of the loaded week and are cleared on every load.
        /// </summary>
        private readonly Dictionary<ts_DataDutyRoster, List<IUnitDataNote>> m_dutyRosterNotesCache = new Dictionary<ts_DataDutyRoster, List<IUnitDataNote>>();
        private readonly CastLookup m_cast = new CastLookup();
        private SchichtplanManager m_spm;
        private GridManager m_gm;
        private GridManager m_gmTotals;
        private IList<ts_DataContractDepartment> m_rows = new List<ts_DataContractDepartment>();

        public frmPersoDienstplan()
        {
            InitializeComponent();
            m_gm = new GridManager(fgRoster, RosterCells) { NoteCallback = GetDutyRosterEntryNoteCallback };
            m_gmTotals = new GridManager(fgTotals, CELL_TOTAL_FIRST, CELL_TOTAL_SECOND, CELL_TOTAL_THIRD);
        }

        public ts_DataDepartment Department => m_dm?.Department;

        public Zeitraum CurrentPeriod { get; private set; }

        public int Days => CurrentPeriod.NumDays;

        public bool Initializing { get; private set; }

        public DienstplanManager DutyRosterManager => m_dm;

        /// <summary>
        /// Opens the roster of the department (parameter "department", its id) for the week of the day
        /// (parameter "date", default today).
        /// </summary>
        public void Configure(IViewConfiguration configuration)
        {
            // Without a configuration the bag is empty, and the required "department" key cannot
            // then be read.
            var parameters = configuration?.PropertyBag ?? new Dictionary<string, object>();
            var department = DataObjectCache.Get<ts_DataDepartment>(Convert.ToInt32(parameters["department"]));
            // The date is optional; it is moved to the first day of its week, so any day opens the
            // whole week containing it.
            var date = parameters.TryGetValue("date", out var day) ? Convert.ToDateTime(day) : DateTime.Today;
            LoadRoster(department, date.GetFirstDayInWeek());
        }

        /// <summary>
        /// Loads the department's working plan of the week from the Monday and fills the grids and the toolbar.
        /// </summary>
        public void LoadRoster(ts_DataDepartment department, DateTime monday)
        {
            // Initializing stays true while the grid and toolbar are filled and is cleared before
            // the totals load.
            Initializing = true;
            CurrentPeriod = new Zeitraum(monday, monday.AddDays(6));
            m_dm = DienstplanManager.GetManager(department);
            m_dm.LoadData(CurrentPeriod, ts_DataRosterType_C.GetArbeitsplan(), monday);
            m_spm = new SchichtplanManager(m_dm, CurrentPeriod);
            m_dutyRosterNotesCache.Clear();
            // Grid row i is m_rows[i]; EnterShift and the menu handler find rows through this
            // list.
            m_rows = m_dm.ContractRows.Select(r => r.ContractPerso).ToList();

            fgRoster.BeginUpdate();
            m_gm.ApplyGridLayout(m_rows.Count, Days);
            for (var row = 0; row < m_rows.Count; row++)
            {
                var contractPerso = m_rows[row];
                // Each row's header shows the contract's person name.
                m_gm.SetUnitData(RowHeader(contractPerso.Contract.PersonName), row, 0);
                for (var day = 0; day < Days; day++)
                {
                    WriteEntryToGrid(row, day);
                }
            }
            for (var day = 0; day < Days; day++)
            {
                // Column headers carry the short date of each day, starting at the period's
                // Monday.
                var header = new UnitData(GridUnitType.ColumnHeader);
                header.SetCellData(FIXED_ROWS_DATE, new CellData { Value = CurrentPeriod.Start.AddDays(day).ToShortDateString() });
                m_gm.SetUnitData(header, 0, day);
            }
            fgRoster.EndUpdate();

            LoadShiftsToolbar();
            Initializing = false;
            LoadTotalsData();
        }

        private static UnitData RowHeader(string text)
        {
            var unit = new UnitData(GridUnitType.RowHeader);
            unit.SetCellData(FIXED_ROWS_DATE, new CellData { Value = text });
            return unit;
        }

        private void WriteEntryToGrid(int row, int day)
        {
            var contractPerso = m_rows[row];
            var date = CurrentPeriod.Start.AddDays(day);
            // Passing false does not create a missing entry, so the unit may hold a null entry;
            // EnterShift passes true instead.
            var entry = m_dm.GetDienstplanEintrag(contractPerso.Contract, date, false);
            var unit = new UnitData(GridUnitType.Cell) { RowData = contractPerso, ColumnData = date, UserData = entry };
            SetDienstplanEintrag2GridUnit(unit, entry, date, contractPerso.Contract);
            m_gm.SetUnitData(unit, row, day);
        }

        /// <summary>
        /// Types the text into the shift of the contract's day, saves it and shows the day again; false when
        /// the text is no shift or the day is locked.
        /// </summary>
        public bool EnterShift(ts_DataContractDepartment contractPerso, DateTime date, ts_Schicht shift, string text)
        {
            // The lock check comes before the entry is fetched with creation enabled, so a locked
            // day gets no new entry.
            if (m_dm.IsLocked(date, contractPerso.Contract))
            {
                return false;
            }
            var entry = m_dm.GetDienstplanEintrag(contractPerso.Contract, date, true);
            // ApplyString returning false means the text is no shift; in that case nothing is
            // saved or redrawn.
            if (entry == null || !m_dm.ApplyString(entry, shift, text))
            {
                return false;
            }
            var entries = new List<ts_DataDutyRoster> { entry };
            m_dm.Save(entries);
            // The day index is the offset from the period start: a Thursday in a week starting
            // Monday redraws day 3.
            WriteEntryToGrid(m_rows.IndexOf(contractPerso), (date.Date - CurrentPeriod.Start.Date).Days);
            // Totals are refreshed for the saved entries only, not reloaded from scratch.
            RefreshTotals(entries);
            return true;
        }

        private CellData GetDutiesCellData(ts_DataDutyRoster dpe, out int minutes)
        {
            // Only working times tied to an activity count; their minutes are summed into the out
            // value, and each one is listed with a comma between.
            var duties = dpe.GetActivityWorkingTimes().Where(n => n.Activity != null).ToList();
            minutes = duties.Sum(n => n.Minutes);
            return new CellData { Value = duties.JoinToString(", ", n => GetDutyDisplayText(dpe, n)) };
        }

        /// <summary>
        /// The productions of the day that the person is cast for, by name.
        /// </summary>
        private CellData GetQualification(ts_DataPerson person, IList<ts_DataProduction> productions)
        {
            // With no productions the value stays null, so the cell is shown empty rather than as
            // an empty string.
            return new CellData { Value = productions.Count == 0 ? null : productions.JoinToString(", ", p => p.Name) };
        }

        private void cmApplayShift_Click(object sender, EventArgs e)
        {
            // Clicks are ignored unless they come from a menu item tagged with a shift type and a
            // grid cell is selected.
            if (!(sender is ToolStripMenuItem item) || !(item.Tag is ts_DataAZTypen shiftType) || fgRoster.CurrentCell == null)
            {
                return;
            }
            var row = fgRoster.CurrentCell.RowIndex;
            var day = fgRoster.CurrentCell.ColumnIndex / RosterCells.Length;
            // The shift type's shortcut is always entered as the first shift of the selected day.
            EnterShift(m_rows[row], CurrentPeriod.Start.AddDays(day), ts_Schicht.Früh, shiftType.ShortCut);
        }

        private void tsmiBedarfsplan_CheckedChanged(object sender, EventArgs e)
        {
            // The totals are reloaded each time the menu item is checked or unchecked.
            LoadTotalsData();
        }
    }
}
