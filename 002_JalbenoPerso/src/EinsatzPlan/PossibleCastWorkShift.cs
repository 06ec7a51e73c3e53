/*
 * Presents a cast assignment as a roster work shift. It reads the activity's times, period and
 * type colours from CastShift on every access. The remaining IWorkShift members get fixed neutral
 * values: no shift type, no absence, active status.
 */
using System;
using System.Drawing;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// A cast shift (or possible cast) in the artistic roster: the activity's period.
    /// </summary>
    public class PossibleCastWorkShift : IWorkShift
    {
        public PossibleCastWorkShift(IDataDienstplanEintrag entry, CastShift castShift)
        {
            Entry = entry;
            CastShift = castShift;
        }

        public IDataDienstplanEintrag Entry { get; }

        public CastShift CastShift { get; }

        public string Description { get; set; }

        /// <summary>
        /// Only the start hour decides the shift: an activity starting at 13:59 is Früh and one
        /// starting at 14:00 is Spät.
        /// </summary>
        public ts_Schicht Shift => CastShift.Activity.StartDate.Hour < 14 ? ts_Schicht.Früh : ts_Schicht.Spät;

        public Date Date => CastShift.Date;

        public DateTime? Start => CastShift.Activity.StartDate;

        public DateTime? End => CastShift.Activity.EndDate;

        public Zeitraum? Period => CastShift.Activity.Period;

        public ts_DataAZTypen ShiftType => null;

        public string Note => Description ?? string.Empty;

        public bool IsAbsenceType => false;

        public ts_DataAZTypen AbsentShift => null;

        /// <summary>
        /// Possible and canceled casts count 0 minutes. Otherwise the whole activity period counts,
        /// truncated to an int; for example, 19:00 to 22:30 gives 210.
        /// </summary>
        public int WorkingMinutes => CastShift.IsPossibleCast || CastShift.IsCanceled ? 0 : (int)CastShift.Activity.Period.GetTimeSpan().TotalMinutes;

        public eAppStatus AppStatus => eAppStatus.AppStatusActive;

        /// <summary>
        /// If the activity type is null, the concatenation treats the missing short name as empty,
        /// so the text ends with the trailing space.
        /// </summary>
        public string DisplayString => CastShift.Activity.Period.ToString("HH:mm") + " " + CastShift.Activity.ActivityType?.ShortName;

        public BackAndForeColor Colors => CastShift.Activity.ActivityType?.Colors ?? new BackAndForeColor();

        public BackAndForeColor NoteColors => new BackAndForeColor();

        /// <summary>
        /// Canceled casts are shown struck through.
        /// </summary>
        public FontStyle FontStyle => CastShift.IsCanceled ? FontStyle.Strikeout : FontStyle.Regular;

        public BackAndForeColor GetPrintColor(ts_DataContractDepartment persoContract, ts_DataDutyRosterPrintLayout.RosterPrintLayoutSettings layout)
        {
            // Printing ignores the contract and the layout and uses the same colours as the
            // screen.
            return Colors;
        }
    }
}
