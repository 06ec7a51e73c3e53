using System;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// A duty roster entry (actual) with its entry in the regular plan (debit), if any.
    /// </summary>
    public class ActualDebitDuty
    {
        public ActualDebitDuty(ts_DataDutyRoster actual, ts_DataDutyRoster debit)
        {
            Actual = actual;
            Debit = debit;
        }

        public ts_DataDutyRoster Actual { get; }

        public ts_DataDutyRoster Debit { get; }

        public DateTime Date => Actual.Date;
    }
}
