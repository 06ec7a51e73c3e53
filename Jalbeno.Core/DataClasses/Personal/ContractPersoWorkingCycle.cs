using System;
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A repeating cycle of working days of a contract, from its start moved by an offset.
    /// </summary>
    public class ContractPersoWorkingCycle
    {
        public class CycleEntry
        {
            public double DayOffCredit { get; set; }
        }

        public DateTime StartDate { get; set; }

        public int Offset { get; set; }

        public bool IsOffsetValid => Entries.Count > 0 && Offset >= 0 && Offset < Entries.Count;

        public List<CycleEntry> Entries { get; } = new List<CycleEntry>();
    }
}
