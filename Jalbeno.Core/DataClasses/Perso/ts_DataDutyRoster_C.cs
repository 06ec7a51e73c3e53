/*
 * Loads duty roster entries through a filter and offers static helpers for lists of entries. The
 * filter constructor builds a WHERE clause whose placeholders are numbered by their position in
 * args, and LoadEntries runs the query. LoadZulagen and LoadCostUnitWorkingTime each fetch child
 * rows for all entries in one query, then hand them out by DutyRosterId. GetLatestDebit keeps one
 * entry per contract and day. Copy replaces a department's entries of one roster type with copies
 * of another type's entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// Duty roster entries read by a filter.
    /// </summary>
    public class ts_DataDutyRoster_C : List<ts_DataDutyRoster>
    {
        /// <summary>
        /// Creates an empty list without any database access.
        /// </summary>
        public ts_DataDutyRoster_C()
        {
        }

        public ts_DataDutyRoster_C(TsDBA db, DienstplanFilter filter)
        {
            // Both bounds are inclusive and use only the date part, so entries on the first and
            // the last day of the period match.
            var where = "date >= @p0 and date <= @p1";
            var args = new List<object> { filter.Period.Start.Date, filter.Period.End.Date };
            // A single roster type takes precedence over the list of types. If both are null, no
            // type condition is added.
            if (filter.DutyRosterTypes != null)
            {
                where += " and dutyrostertypeid = @p" + args.Count;
                // The placeholder index is args.Count before Add, so it always matches the value's
                // position. With the two dates already in args, the type becomes @p2 and a
                // following contract @p3.
                args.Add(filter.DutyRosterTypes.RosterTypeId);
            }
            else if (filter.DienstplanEintragArten != null)
            {
                where += " and dutyrostertypeid = any(@p" + args.Count + ")";
                // All listed type ids go in as one array parameter, matched with any().
                args.Add(filter.DienstplanEintragArten.Select(t => t.RosterTypeId).ToArray());
            }
            // Contracts follow the same rule: a single contract wins over the contract list, and
            // with neither, any contract matches.
            if (filter.Contract != null)
            {
                where += " and contractid = @p" + args.Count;
                args.Add(filter.Contract.ContractId);
            }
            else if (filter.PersoContracts != null)
            {
                where += " and contractid = any(@p" + args.Count + ")";
                // Distinct drops contract ids that appear more than once in the list before they
                // go into the array.
                args.Add(filter.PersoContracts.Select(c => c.ContractId).Distinct().ToArray());
            }
            AddRange(LoadEntries(db, where, args.ToArray()));
        }

        public static List<ts_DataDutyRoster> LoadEntries(TsDBA db, string where, params object[] args)
        {
            var entries = ts_DataObject.Load<ts_DataDutyRoster>(db, where, args);
            // AcceptChanges is called on every loaded entry before the list is returned.
            entries.ForEach(e => e.AcceptChanges());
            return entries;
        }

        /// <summary>
        /// Reads the bonuses booked on the entries.
        /// </summary>
        public void LoadZulagen()
        {
            // An empty list returns here, so no query with an empty id array is sent.
            if (Count == 0)
            {
                return;
            }
            // The bonus values of all entries come in one query on ts_evt.aktConnection.
            var values = ts_DataObject.Load<ts_DataBonusValue>(ts_evt.aktConnection, "dutyrosterid = any(@p0)", this.Select(e => e.DutyRosterId).ToArray());
            foreach (var entry in this)
            {
                // Clearing first makes a repeated call replace the bonuses instead of adding them
                // again.
                entry.ZulagenWert.Clear();
                entry.ZulagenWert.AddRange(values.Where(v => v.DutyRosterId == entry.DutyRosterId));
            }
        }

        /// <summary>
        /// Of the entries of several debit roster types, the one of the highest ranked type per contract and day.
        /// </summary>
        public static IList<ts_DataDutyRoster> GetLatestDebit(IEnumerable<ts_DataDutyRoster> entries)
        {
            // Entries are grouped by contract and date, and in each group the highest rank wins.
            // An entry with no type or no rank counts as int.MinValue. Example: ranks 2 and 5 on
            // one day keep the rank-5 entry. On ties, the first entry in input order wins, because
            // OrderByDescending is stable.
            return entries.GroupBy(e => new { e.ContractId, e.Date })
                          .Select(g => g.OrderByDescending(e => e.DutyRosterTypes?.DutyRosterEntryTypeRank ?? int.MinValue).First())
                          .ToList();
        }

        /// <summary>
        /// Reads the cost unit times of the entries.
        /// </summary>
        public static IEnumerable<ts_DataCostUnitWorkingTime> LoadCostUnitWorkingTime(IList<ts_DataDutyRoster> roster)
        {
            if (roster.Count == 0)
            {
                // An empty roster gets an empty list without a query.
                return new List<ts_DataCostUnitWorkingTime>();
            }
            // Times with an ActivityId are replaced by ts_DataCostUnitActivityCast.From, and the
            // others are kept as loaded. ToList makes the loop below and the returned value share
            // the same objects.
            var times = ts_DataObject.Load<ts_DataCostUnitWorkingTime>(ts_evt.aktConnection, "dutyrosterid = any(@p0)", roster.Select(e => e.DutyRosterId).ToArray())
                                     .Select(t => t.ActivityId.HasValue ? ts_DataCostUnitActivityCast.From(t) : t).ToList();
            foreach (var entry in roster)
            {
                // Clearing first makes a repeated call replace the times instead of adding them
                // again.
                entry.CostUnitWorkingTime.Clear();
                entry.CostUnitWorkingTime.AddRange(times.Where(t => t.DutyRosterId == entry.DutyRosterId));
            }
            return times;
        }

        /// <summary>
        /// Copies the department's entries of a period from one roster type into another, replacing what the
        /// target held there.
        /// </summary>
        public static void Copy(TsDBA db, Zeitraum period, ts_DataRosterType from, ts_DataRosterType to, ts_DataDepartment department)
        {
            // A contract belongs to the department when one of its contractdepartment rows points
            // to a work area of that department. @p3 is the department id in both statements.
            const string contracts = "contractid in (select cd.contractid from contractdepartment cd join workarea w on w.workareaid = cd.workareaid where w.departmentid = @p3)";
            // The target type's entries are deleted first, so the copy replaces them rather than
            // adding to them.
            db.ExecuteNonQuery("delete from ts_dutyroster where dutyrostertypeid = @p0 and date >= @p1 and date <= @p2 and " + contracts,
                               to.RosterTypeId, period.Start.Date, period.End.Date, department.DepartmentId);
            foreach (var entry in LoadEntries(db, "dutyrostertypeid = @p0 and date >= @p1 and date <= @p2 and " + contracts,
                                              from.RosterTypeId, period.Start.Date, period.End.Date, department.DepartmentId))
            {
                // Each source entry gets id 0 and the target type, then is saved through db.
                entry.DutyRosterId = 0;
                entry.DutyRosterTypes = to;
                entry.Save(db);
            }
        }
    }
}
