using System;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>
    /// A value of a report column: minutes are whole, other values keep two decimals.
    /// </summary>
    public class RapportEntry
    {
        public RapportEntry(double value, bool isMinute)
        {
            Value = isMinute ? Math.Round(value) : Math.Round(value, 2);
        }

        public double Value { get; }
    }
}
