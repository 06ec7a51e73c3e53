using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Perso.Rapport
{
    /// <summary>
    /// The stored sums of a time account per contract: the working plan's values of the week that ends on
    /// the formula Sunday.
    /// </summary>
    public class DienstplanSummenListe
    {
        private readonly Dictionary<int, SumItem> m_sums = new Dictionary<int, SumItem>();
        private readonly ts_DataTimeAccount m_timeAccount;

        public DienstplanSummenListe(ts_DataDepartment department, IEnumerable<ts_DataContract> contracts, ts_DataTimeAccount timeAccount, DateTime formulaSunday, bool withCurrentDay)
        {
            m_timeAccount = timeAccount;
            var period = new Zeitraum(formulaSunday.GetFirstDayInWeek(), formulaSunday.GetLastDayInWeek());
            var workingPlan = ts_DataRosterType_C.GetArbeitsplan();
            foreach (var contract in contracts)
            {
                var entries = new ts_DataDutyRoster_C(ts_evt.aktConnection, new DienstplanFilter(period) { Contract = contract, DutyRosterTypes = workingPlan });
                m_sums[contract.ContractId] = new SumItem(period, entries.Sum(e => e.AccountValue(timeAccount.Formula)));
            }
        }

        /// <summary>
        /// The contract's sum of the account, 0 over the same week for an unknown contract.
        /// </summary>
        public SumItem GetSum(ts_DataContract contract, ts_DataTimeAccount timeAccount)
        {
            return m_sums.TryGetValue(contract.ContractId, out var sum) ? sum : new SumItem(m_sums.Values.FirstOrDefault()?.Period ?? new Zeitraum(), 0);
        }
    }
}
