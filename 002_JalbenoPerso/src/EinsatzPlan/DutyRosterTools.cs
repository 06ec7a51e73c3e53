using System;
using System.Drawing;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.EinsatzPlan
{
    public static class DutyRosterTools
    {
        /// <summary>
        /// Puts the shift type on the shift; a type with default times sets the shift's period to them on
        /// the entry's day, a type without keeps the period.
        /// </summary>
        public static void ApplyShift(ts_DataDutyRoster entry, ts_Schicht shift, ts_DataAZTypen shiftType)
        {
            var ws = entry.GetWorkShift(shift);
            ws.ShiftType = shiftType;
            if (shiftType?.StartMinute != null && shiftType.EndMinute != null)
            {
                var start = entry.Date.Date.AddMinutes(shiftType.StartMinute.Value);
                var end = entry.Date.Date.AddMinutes(shiftType.EndMinute.Value);
                ws.Period = new Framework.Tools.Zeitraum(start, end <= start ? end.AddDays(1) : end);
            }
        }

        /// <summary>
        /// The lock image for a locked entry, whose time can no longer change.
        /// </summary>
        public static Image GetTimeImage(ts_DataDutyRoster entry)
        {
            return entry.IsLocked ? Jalbeno.Core.ImageResources.Lock_8x8 : null;
        }
    }
}
