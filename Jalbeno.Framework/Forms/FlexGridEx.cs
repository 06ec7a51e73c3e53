/*
 * Extends C1FlexGrid with plain settable properties and a multi-range selection. The grid's own
 * Selection is the current range, and m_selections holds more ranges kept beside it.
 * OnAfterSelChange clears or extends that list as the selection moves, except while SelectKeeping
 * selects in code, and IsCellSelected draws kept ranges as selected.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace Jalbeno.Framework.Forms
{
    /// <summary>
    /// The program's flex grid with the settings its designers set. With extended multi-selection a click with Ctrl keeps
    /// the ranges selected before beside the new one.
    /// </summary>
    public class FlexGridEx : C1FlexGrid
    {
        /// <summary>
        /// Ranges kept beside the current Selection; GetSelections lists them before it.
        /// </summary>
        private readonly List<CellRange> m_selections = new List<CellRange>();
        /// <summary>
        /// Set only while SelectKeeping calls Select, so OnAfterSelChange ignores selection changes
        /// made in code.
        /// </summary>
        private bool m_keepSelections;
        /// <summary>
        /// True only during base.OnMouseDown of a Ctrl+left click with UseExtendedMultiSelection;
        /// then a moved selection keeps the old range instead of clearing the list.
        /// </summary>
        private bool m_addSelection;

        public FlexGridEx()
        {
            AfterSelChange += OnAfterSelChange;
        }

        public FlexGridEx(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public bool AllowDelete { get; set; }

        public bool AutoGenerateColumns { get; set; }

        public string ColumnInfo { get; set; }

        public HighLightEnum HighLight { get; set; }

        public KeyActionEnum KeyActionTab { get; set; }

        public FlexGridEx ParentGrid { get; set; }

        public bool ShowCursor { get; set; }

        public bool ShowErrors { get; set; }

        public bool UpdateAllSelected { get; set; }

        public bool UseExtendedMultiSelection { get; set; }
    
        /// <summary>
        /// The selections when the mouse button last went down.
        /// </summary>
        internal CellRange[] MouseDownSelections { get; private set; } = new CellRange[0];

        /// <summary>
        /// The selected ranges: those kept beside the current selection, then the current one.
        /// </summary>
        public CellRange[] GetSelections()
        {
            // A copy, so callers cannot change m_selections; the current range comes last and is
            // skipped if it is already kept.
            var selections = new List<CellRange>(m_selections);
            if (Selection.IsValid && !selections.Contains(Selection))
            {
                selections.Add(Selection);
            }
            return selections.ToArray();
        }

        /// <summary>
        /// Selects the range and keeps the ranges selected before.
        /// </summary>
        public void SelectMulti(CellRange range)
        {
            if (Selection.IsValid && !m_selections.Contains(Selection))
            {
                m_selections.Add(Selection);
            }
            SelectKeeping(range);
        }

        internal void SetSelections(IList<CellRange> selections)
        {
            m_selections.Clear();
            // All but the last range are kept, and the last becomes Selection; the list must hold
            // at least one range.
            m_selections.AddRange(selections.Take(selections.Count - 1));
            SelectKeeping(selections[selections.Count - 1]);
        }

        private void SelectKeeping(CellRange range)
        {
            m_keepSelections = true;
            try
            {
                Select(range.r1, range.c1, range.r2, range.c2);
            }
            finally
            {
                // Reset in finally, so an exception cannot leave later user changes ignored.
                m_keepSelections = false;
            }
        }

        private void OnAfterSelChange(object sender, RangeEventArgs e)
        {
            if (m_keepSelections)
            {
                return;
            }
            // No valid selection is left, so all kept ranges are dropped.
            if (!e.NewRange.IsValid)
            {
                m_selections.Clear();
            }
            else if (e.NewRange.r1 != e.OldRange.r1 || e.NewRange.c1 != e.OldRange.c1)
            {
                // Reached only when the top-left corner moved; changes that keep r1 and c1, such
                // as extending the range, leave the list as it is.
                if (!m_addSelection)
                {
                    m_selections.Clear();
                }
                else if (e.OldRange.IsValid && !m_selections.Contains(e.OldRange))
                {
                    // With Ctrl, the range being left is kept, once.
                    m_selections.Add(e.OldRange);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Taken before the click changes anything, so C1FlexGridExtensions.MouseDownSelection
            // can put the whole selection back on a right click.
            MouseDownSelections = GetSelections();
            m_addSelection = UseExtendedMultiSelection && e.Button == MouseButtons.Left && (ModifierKeys & Keys.Control) != 0;
            // A plain left click, without Ctrl-add or Shift, starts over; right clicks keep the
            // ranges here.
            if (e.Button == MouseButtons.Left && !m_addSelection && (ModifierKeys & Keys.Shift) == 0)
            {
                m_selections.Clear();
            }
            try
            {
                base.OnMouseDown(e);
            }
            finally
            {
                // So the add mode covers only the selection changes of this click.
                m_addSelection = false;
            }
        }

        protected override bool IsCellSelected(int row, int col)
        {
            return base.IsCellSelected(row, col) || m_selections.Any(r => r.Contains(row, col));
        }
    }
}
