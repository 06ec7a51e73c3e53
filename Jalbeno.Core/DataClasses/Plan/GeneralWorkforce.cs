using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A kind of worker (e.g. stage hand) with its hourly wage and fixed payment, each valid from a date.
    /// </summary>
    public class GeneralWorkforce
    {
        public string Name { get; set; }

        public List<GeneralWorkforceAmount> Amounts { get; set; } = new List<GeneralWorkforceAmount>();

        public double GetBasicAmount(DateTime date) => GetAmount(date)?.BasicAmount ?? 0d;

        public double GetFixAmount(DateTime date) => GetAmount(date)?.FixAmount ?? 0d;

        private GeneralWorkforceAmount GetAmount(DateTime date)
        {
            return Amounts.Where(a => a.ValidFrom <= date).OrderByDescending(a => a.ValidFrom).FirstOrDefault();
        }
    }
}
