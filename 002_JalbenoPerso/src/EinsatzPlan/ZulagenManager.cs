using System;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// The bonuses of a day in a loaded roster.
    /// </summary>
    public class ZulagenManager
    {
        public ZulagenManager(DienstplanManager dutyRosterManager, DateTime day)
        {
            DutyRosterManager = dutyRosterManager;
            Day = day;
        }

        public DienstplanManager DutyRosterManager { get; }

        public DateTime Day { get; }
    }
}
