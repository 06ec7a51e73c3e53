/*
 * Marks duty-roster entries that differ from a baseline roster held by the injected roster
 * manager. For a contract and a date it looks up the baseline entry and compares it with the entry
 * being shown. Differences in period, shift type or note return RosterChangeColors, and matching
 * values return a default-constructed BackAndForeColor. GetPrintColor chooses a whole-day,
 * two-cell or single-shift comparison from the print layout, and GetChangeText builds a readable
 * diff of each shift's text and note.
 */
using System;
using System.Drawing;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;
using Jalbeno.Perso.Properties;

namespace Jalbeno.Perso.EinsatzPlan
{
    public class ComparerDutyRosterStyleManager : IDutyRosterStyleManager
    {
        /// <summary>
        /// Source of the baseline rows: every comparison indexes GetDutyRosterRow(contract) by date
        /// and treats the result as the "from" side, while the entry passed in is the "to" side.
        /// </summary>
        private readonly IDutyRosterManager m_dutyRosterManager;

        /// <summary>
        /// Colour pair returned for every detected change, initialised from Bisque and Red. Each
        /// call returns this same instance, and a caller may replace it through the setter.
        /// </summary>
        public BackAndForeColor RosterChangeColors { get; set; } = new BackAndForeColor(Color.Bisque, Color.Red);

        public ComparerDutyRosterStyleManager(IDutyRosterManager dutyRosterManager)
        {
            m_dutyRosterManager = dutyRosterManager;
        }

        /// <summary>
        /// The comparison view adds no period style, so only colours and the change text show
        /// differences.
        /// </summary>
        public string GetShiftStyle(ts_DataDepartment department, IWorkShift ws)
        {
            return string.Empty;
        }

        public FontStyle GetFontStyle(IWorkShift ws)
        {
            return FontStyle.Regular;
        }

        public BackAndForeColor GetPrintColor(ts_DataContractDepartment persoContract, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout, IWorkShift ws)
        {
            // Only a concrete WorkShift exposes the day entry needed for a whole-day or two-cell
            // check. Any other IWorkShift, or a layout with neither one nor two columns per day,
            // falls through to the single-shift check below.
            if (ws is WorkShift s)
            {
                if (layout.ColsPerDay == 1)
                    return GetDisplayColorOneCell(persoContract, s.DataDailyEntry);
                if (layout.ColsPerDay == 2)
                    return GetDisplayColorTwoCells(persoContract, s.DataDailyEntry, ws.Shift);
            }

            return GetDisplayColor(persoContract, ws);
        }

        /// <summary>
        /// Returns "shift: fromType fromText sep toType toText" when the display strings differ,
        /// otherwise empty. A null fromEntry counts as empty text, and its type name drops out
        /// through the null-conditional access. An empty side is replaced by a resource text, so
        /// the line never shows a blank value.
        /// </summary>
        private string GetShiftCompareDetails([CanBeNullAttribute] IDutyRoster fromEntry, IDutyRoster toEntry, ts_Schicht shift)
        {
            var fromString = fromEntry == null ? string.Empty : fromEntry.GetWorkShift(shift).DisplayString;
            var toString = toEntry.GetWorkShift(shift).DisplayString;

            if (fromString != toString)
            {
                if (fromString == string.Empty)
                    fromString = Resources.ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text;

                if (toString == string.Empty)
                    toString = Resources.ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text;

                // The separator depends only on the target entry: "->" when its DutyRosterTypeId
                // is 0, otherwise "/".
                var sp = toEntry.DutyRosterTypeId == 0 ? "->" : "/";

                return shift.ConvertToString()  + ": " + fromEntry?.DutyRosterTypes.Name + " " + fromString + " " + sp + " " + toEntry.DutyRosterTypes.Name + " " + toString;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same line format as GetShiftCompareDetails, but for the shift note and labelled with a
        /// resource text. Unlike that method, it returns empty when either side is null, so a note
        /// is never reported against a missing baseline entry.
        /// </summary>
        private string GetShiftNoteCompareDetails([CanBeNullAttribute] IDutyRoster from, IDutyRoster to, ts_Schicht shift)
        {
            if (from != null && to != null)
            {
                var fromEntry = from;
                var toEntry = to;

                var fromString = fromEntry.GetWorkShift(shift).Note;
                var toString = toEntry.GetWorkShift(shift).Note;

                if (fromString != toString)
                {
                    if (fromString == string.Empty)
                        fromString = Resources.ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text;

                    if (toString == string.Empty)
                        toString = Resources.ComparerDutyRosterStyleManager_GetCompare_fromEmpty_Text;

                    var sp = toEntry.DutyRosterTypeId == 0 ? "->" : "/";

                    var noteText = Resources.ComparerDutyRosterStyleManager_GetCompare_Note_Text;
                    return shift.ConvertToString() + $" {noteText}: " + fromEntry?.DutyRosterTypes.Name + " " + fromString + " " + sp + " " + toEntry.DutyRosterTypes.Name + " " + toString;
                }
            }

            return string.Empty;
        }

        public string GetChangeText(ts_DataContractDepartment persoContract, IDataDienstplanEintrag oentry)
        {
            // Baseline entry for the same date. If this entry or oentry is not an IDutyRoster, no
            // text is produced.
            var entry = m_dutyRosterManager.GetDutyRosterRow(persoContract)[oentry.Date];
            if (oentry is IDutyRoster toEntry)
            {
                if (entry is IDutyRoster fromEntry)
                {
                    // Six comparisons in a fixed order, each shift followed by its note, joined
                    // with AddLine. A shift or note that has not changed contributes an empty
                    // string.
                    return GetShiftCompareDetails(fromEntry, toEntry, ts_Schicht.Früh)
                        .AddLine(GetShiftNoteCompareDetails(fromEntry, toEntry, ts_Schicht.Früh))
                        .AddLine(GetShiftCompareDetails(fromEntry, toEntry, ts_Schicht.Spät))
                        .AddLine(GetShiftNoteCompareDetails(fromEntry, toEntry, ts_Schicht.Spät))
                        .AddLine(GetShiftCompareDetails(fromEntry, toEntry, ts_Schicht.Nacht))
                        .AddLine(GetShiftNoteCompareDetails(fromEntry, toEntry, ts_Schicht.Nacht));
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Whole-day check: a difference in period or shift type in any shift colours the single
        /// cell.
        /// </summary>
        private BackAndForeColor GetDisplayColorOneCell(ts_DataContractDepartment persoContract, IDutyRoster entry)
        {
            var toCompareEntry = m_dutyRosterManager.GetDutyRosterRow(persoContract)[entry.Date];
            if (toCompareEntry is IDutyRoster compareEntry)
            {
                if (!ComparePeriodAndShift(entry, compareEntry))
                {
                    return RosterChangeColors;
                }
            }

            return new BackAndForeColor(); // standard
        }

        /// <summary>
        /// Walks every value of ts_Schicht and stops at the first work shift that fails
        /// ComparePeriodAndShift. Returns true only when all of them match.
        /// </summary>
        public static bool ComparePeriodAndShift(IDutyRoster entry1, IDutyRoster entry2)
        {
            foreach (var shift in Enum.GetValues(typeof(ts_Schicht)))
            {
                var shiftEntry1 = entry1.GetWorkShift((ts_Schicht) shift);
                var shiftEntry2 = entry2.GetWorkShift((ts_Schicht)shift);

                if (!shiftEntry1.ComparePeriodAndShift(shiftEntry2))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The first cell holds Früh only. The second cell covers Spät and Nacht together, so a
        /// change in either one marks it. A missing baseline entry leaves the default colours.
        /// </summary>
        private BackAndForeColor GetDisplayColorTwoCells(ts_DataContractDepartment persoContract, IDataDienstplanEintrag oentry, ts_Schicht shift)
        {
            var toCompareEntry = m_dutyRosterManager.GetDutyRosterRow(persoContract)[oentry.Date];
            if (oentry is IDutyRoster entry && toCompareEntry is IDutyRoster compareEntry)
            {
                switch (shift)
                {
                    case ts_Schicht.Früh:
                        if (!CompareEntryByShift(entry, compareEntry, ts_Schicht.Früh))
                        {
                            return RosterChangeColors;
                        }
                        break;
                    case ts_Schicht.Spät:
                    case ts_Schicht.Nacht:
                        if (!CompareEntryByShift(entry, compareEntry, ts_Schicht.Spät)
                            || !CompareEntryByShift(entry, compareEntry, ts_Schicht.Nacht))
                        {
                            return RosterChangeColors;
                        }
                        break;
                    default:
                        // A two-cell layout has no cell for any ts_Schicht value other than these
                        // three.
                        throw new ArgumentOutOfRangeException(nameof(shift));
                }
            }

            return new BackAndForeColor(); // standard
        }

        private static bool CompareEntryByShift(IDutyRoster entry1, IDutyRoster entry2, ts_Schicht shift)
        {
            return entry1.GetWorkShift(shift).ComparePeriodAndShift(entry2.GetWorkShift(shift));
        }

        /// <summary>
        /// Compares one shift with the baseline shift of the same kind on ws.Date. When the
        /// baseline has no such shift, each field is compared against null, so a ws with any field
        /// set is marked as changed.
        /// </summary>
        public BackAndForeColor GetDisplayColor(ts_DataContractDepartment persoContract, IWorkShift ws)
        {
            var toCompareEntry = m_dutyRosterManager.GetDutyRosterRow(persoContract)[ws.Date.ToDateTime()];
            if (toCompareEntry is IDutyRoster compareEntry)
            {
                var shift = compareEntry.GetWorkShift(ws.Shift);
                if (!(ws.Start == shift?.Start 
                    && ws.End == shift?.End 
                    && ws.ShiftType == shift?.ShiftType)
                )
                {
                    return RosterChangeColors;
                }
            }

            return new BackAndForeColor(); // standard
        }

        /// <summary>
        /// A null baseline shift counts as an empty note, and so does a null baseline note. An
        /// empty ws note therefore matches a missing one, and any other difference marks the note
        /// as changed.
        /// </summary>
        public BackAndForeColor GetNoteDisplayColor(ts_DataContractDepartment persoContract, IWorkShift ws)
        {
            var toCompareEntry = m_dutyRosterManager.GetDutyRosterRow(persoContract)[ws.Date.ToDateTime()];
            if (toCompareEntry is IDutyRoster compareEntry)
            {
                var shift = compareEntry.GetWorkShift(ws.Shift);
                if (ws.Note != (shift?.Note ?? string.Empty))
                {
                    return RosterChangeColors;
                }
            }

            return new BackAndForeColor(); // standard
        }
    }
}
