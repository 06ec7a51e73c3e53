/*
 * Turns a CastCreditFilter into a parameterised WHERE clause and loads the matching cast credits
 * ordered by acquisition date. LoadContracts then attaches contracts to any set of credits with
 * one batch query. Each optional condition gets a placeholder numbered by the current parameter
 * count, which keeps the clause and the parameter array in step.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Orchester
{
    /// <summary>
    /// The cast credits that match a filter, by acquisition date.
    /// </summary>
    public class ts_DataCastCredits_C : List<ts_DataCastCredits>
    {
        public ts_DataCastCredits_C(TsDBA connection, CastCreditFilter filter)
        {
            // Both period bounds are inclusive, and Period must not be null.
            var where = "acquiredondate >= @p0 and acquiredondate <= @p1";
            var parameters = new List<object> { filter.Period.Start, filter.Period.End };
            // A null list adds no condition, but an empty one still does. For example, with both
            // lists set the ids go to @p2 and @p3, and with credit types alone to @p2.
            if (filter.ContractTypes != null)
            {
                where += " and contractid in (select contractid from ts_contract where contracttypeid = any(@p" + parameters.Count + "))";
                parameters.Add(filter.ContractTypes.Select(t => t.ContractTypeId).ToArray());
            }
            if (filter.CastCreditTypes != null)
            {
                where += " and castcredittypeid = any(@p" + parameters.Count + ")";
                parameters.Add(filter.CastCreditTypes.Select(t => t.CastCreditTypeId).ToArray());
            }
            if (filter.IsRedeemed.HasValue)
            {
                where += " and isredeemed = @p" + parameters.Count;
                parameters.Add(filter.IsRedeemed.Value);
            }
            // Sorting happens in memory after loading, and OrderBy is stable, so credits with
            // equal dates keep their load order.
            AddRange(ts_DataObject.Load<ts_DataCastCredits>(connection, where, parameters.ToArray()).OrderBy(c => c.AcquiredOnDate));
        }

        /// <summary>
        /// Sets the contract of each credit, loading each contract once.
        /// </summary>
        public static void LoadContracts(IEnumerable<ts_DataCastCredits> castCredits)
        {
            var list = castCredits.ToList();
            var contracts = ts_DataObject.Load<ts_DataContract>(null, "contractid = any(@p0)", list.Select(c => c.ContractId).Distinct().ToArray())
                                         .ToDictionary(c => c.ContractId);
            foreach (var castCredit in list)
            {
                // A credit whose contract was not loaded gets null.
                contracts.TryGetValue(castCredit.ContractId, out var contract);
                castCredit.Contract = contract;
            }
        }
    }
}
