/*
 * Collects the fees owed under contracts overlapping a period. LoadContractsAndPersons reads those
 * contracts, links person, type, status, cost centre, owner group, engagements, roles, productions
 * and genres, and keeps those passing the owner group, type, status and cost centre filters. The
 * Casts property then adds the casts on those contracts in the period's activities, filtered by
 * production, genre, role type and status. The three Get methods turn casts, flat engagements and
 * monthly salaries into fee items on the time account of their cost type. Contracts and casts are
 * cached after the first load, so filters set later do not reach them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// The fees of the contracts of the owner groups in a period: per cast activity (performance fee for
    /// performances, rehearsal fee for the others) for engagements paid per performance, flat fees of the
    /// engagements paid flat, and monthly salaries; each restricted by the filters that are set.
    /// </summary>
    public class CastFeeManager
    {
        /// <summary>
        /// Used three ways: contracts must overlap it, casts must belong to activities of it, and
        /// the monthly salaries step through its months.
        /// </summary>
        private readonly Zeitraum m_period;
        /// <summary>
        /// Null or empty turns the owner group filter off; otherwise only contracts whose owner
        /// group id is in it are kept.
        /// </summary>
        private readonly IList<ts_DataOwnerGroup> m_ownerGroups;
        /// <summary>
        /// Built on the first read of Casts and never reset, so later filter changes or a reload of
        /// contracts do not change it.
        /// </summary>
        private List<ts_DataCast> m_casts;
        /// <summary>
        /// Every time account, loaded on the first Account lookup and reused for all later ones.
        /// </summary>
        private List<ts_DataTimeAccount> m_accounts;

        public CastFeeManager(Zeitraum period, IList<ts_DataOwnerGroup> ownerGroups)
        {
            m_period = period;
            m_ownerGroups = ownerGroups;
        }

        /// <summary>
        /// Turns the sequence into a list once so the owner group count check can be made; null
        /// stays null.
        /// </summary>
        public CastFeeManager(Zeitraum period, IEnumerable<ts_DataOwnerGroup> ownerGroups)
            : this(period, ownerGroups?.ToList())
        {
        }

        /// <summary>
        /// A filter left null is off. A filter that is set keeps only items whose value it
        /// contains, so an item with no value (no type, status, genre, role type and so on) is
        /// dropped, and an empty filter drops everything.
        /// </summary>
        public IEnumerable<ts_DataContractType> ContractTypesFilter { get; set; }
        public IEnumerable<ts_DataContractApprovalStatus> ContractStatusFilter { get; set; }
        public IEnumerable<ts_DataProduction> ProductionsFilter { get; set; }
        public IEnumerable<ts_DataGenre> GenreFilter { get; set; }
        public HashSet<ts_DataRoleType> ActorTeamFilter { get; set; }
        public HashSet<ts_DataPersContractDateStatus> CastContractDateStatusFilter { get; set; }
        public HashSet<ts_DataCastStatus> CastStatusFilter { get; set; }
        /// <summary>
        /// Contracts without an effective cost centre are judged by PositionsWithoutCostCenters
        /// instead of by this set.
        /// </summary>
        public HashSet<ts_DataCostCenter> CostCenterFilter { get; set; }
        /// <summary>
        /// Only read while CostCenterFilter is set: then it decides whether contracts with no
        /// effective cost centre are kept.
        /// </summary>
        public bool PositionsWithoutCostCenters { get; set; }

        /// <summary>
        /// The cost types of the fees returned; null for all. By default the flat charges are left out.
        /// </summary>
        public IEnumerable<MaturityCostType> MaturityCostTypeFilter { get; set; } =
            Enum.GetValues(typeof(MaturityCostType)).Cast<MaturityCostType>().Except(new[] { MaturityCostType.PauschaleSoloRehearsal, MaturityCostType.PauschaleSoloPerformance }).ToList();

        /// <summary>
        /// Rehearsal fees as contracted items.
        /// </summary>
        public bool WithRehearsals { get; set; }

        /// <summary>
        /// Rehearsal fees as calculated items where WithRehearsals is off.
        /// </summary>
        public bool AddCalculationIRehearsalItems { get; set; }

        public bool AddCalculationItems { get; set; }
        public bool WithTravelStepCosts { get; set; }
        /// <summary>
        /// Read only by CompleteCast; when off, CompleteCast returns an empty list without loading
        /// any casts.
        /// </summary>
        public bool LoadCompleteCast { get; set; }
        public bool PreLoadContractDetails { get; set; }

        /// <summary>
        /// Null until LoadContractsAndPersons runs; Casts and each Get method call it on demand
        /// when it is still null.
        /// </summary>
        public IList<ts_DataContract> Contracts { get; private set; }

        /// <summary>
        /// The engagements of the contracts.
        /// </summary>
        public IList<ts_DataContractEngagement> ContractRole => Contracts?.SelectMany(c => c.ContractEngagements).ToList() ?? new List<ts_DataContractEngagement>();

        /// <summary>
        /// All casts of the period that pass the filters (filled with LoadCompleteCast).
        /// </summary>
        public IList<ts_DataCast> CompleteCast => LoadCompleteCast ? Casts.ToList() : new List<ts_DataCast>();

        /// <summary>
        /// Loads every person, type, status, cost centre, owner group, role and engagement whole
        /// and joins them in memory by id; only the contracts themselves are narrowed by the query.
        /// </summary>
        public void LoadContractsAndPersons()
        {
            var db = ts_evt.aktConnection;
            var persons = ts_DataObject.Load<ts_DataPerson>(db).ToDictionary(p => p.PersonId);
            var types = ts_DataObject.Load<ts_DataContractType>(db).ToDictionary(t => t.ContractTypeId);
            var states = ts_DataObject.Load<ts_DataContractApprovalStatus>(db).ToDictionary(t => t.ContractApprovalStatusId);
            var costCenters = ts_DataObject.Load<ts_DataCostCenter>(db).ToDictionary(t => t.CostCenterId);
            var groups = ts_DataObject.Load<ts_DataOwnerGroup>(db).ToDictionary(t => t.OwnerGroupId);
            var roles = LoadRoles();
            var engagements = ts_DataObject.Load<ts_DataContractEngagement>(db).ToLookup(e => e.ContractId);
            // Matching is by id, not by object, and a contract with no owner group is dropped as
            // soon as any group is given.
            var ownerGroups = m_ownerGroups == null || m_ownerGroups.Count == 0 ? null : new HashSet<int>(m_ownerGroups.Select(g => g.OwnerGroupId));
            var contractTypes = ContractTypesFilter == null ? null : new HashSet<ts_DataContractType>(ContractTypesFilter);
            var contractStates = ContractStatusFilter == null ? null : new HashSet<ts_DataContractApprovalStatus>(ContractStatusFilter);

            Contracts = new List<ts_DataContract>();
            // Keeps contracts overlapping the period: for a period from day 10 to day 20, a
            // contract from day 5 to day 12 passes, as it starts on or before day 20 and ends on
            // or after day 10.
            foreach (var contract in ts_DataObject.Load<ts_DataContract>(db, "startdate <= @p0 and enddate >= @p1", m_period.End, m_period.Start))
            {
                // A person id that is not loaded leaves Person null rather than failing.
                contract.Person = persons.TryGetValue(contract.PersonId, out var person) ? person : null;
                contract.ContractType = Find(types, contract.ContractTypeId);
                contract.ApprovalStatus = Find(states, contract.ContractApprovalStatusId);
                contract.EffectiveCostCenter = Find(costCenters, contract.CostCenterId);
                contract.OwnerGroup = Find(groups, contract.OwnerGroupId);
                // The lookup yields an empty sequence for a contract without engagements, so
                // ContractEngagements is never null here.
                contract.ContractEngagements = engagements[contract.ContractId].ToList();
                foreach (var engagement in contract.ContractEngagements)
                {
                    // This back reference is what GetProductionFees uses to reach the contract's
                    // period.
                    engagement.Contract = contract;
                    engagement.Role = Find(roles, engagement.RoleId);
                }
                // Contracts are fully linked before this test, so a rejected one costs the same
                // work but is simply not added.
                if ((ownerGroups == null || (contract.OwnerGroupId.HasValue && ownerGroups.Contains(contract.OwnerGroupId.Value)))
                    && (contractTypes == null || contractTypes.Contains(contract.ContractType))
                    && (contractStates == null || contractStates.Contains(contract.ApprovalStatus))
                    && (CostCenterFilter == null || (contract.EffectiveCostCenter == null ? PositionsWithoutCostCenters : CostCenterFilter.Contains(contract.EffectiveCostCenter))))
                {
                    Contracts.Add(contract);
                }
            }
        }

        /// <summary>
        /// A null id or an id not in the dictionary gives null instead of throwing, so a reference
        /// that points nowhere is left empty.
        /// </summary>
        private static T Find<T>(Dictionary<int, T> items, int? id) where T : class
        {
            return id.HasValue && items.TryGetValue(id.Value, out var item) ? item : null;
        }

        /// <summary>
        /// Links role to production and production to genre, so PassesProduction and the role type
        /// filter can follow these links without further queries.
        /// </summary>
        private static Dictionary<int, ts_DataRole> LoadRoles()
        {
            var db = ts_evt.aktConnection;
            var productions = ts_DataObject.Load<ts_DataProduction>(db).ToDictionary(p => p.ProductionId);
            var genres = ts_DataObject.Load<ts_DataGenre>(db).ToDictionary(g => g.GenreId);
            foreach (var production in productions.Values)
            {
                production.Genre = Find(genres, production.GenreId);
            }
            var types = ts_DataObject.Load<ts_DataRoleType>(db).ToDictionary(t => t.RoleTypeId);
            var roles = ts_DataObject.Load<ts_DataRole>(db).ToDictionary(r => r.RoleId);
            foreach (var role in roles.Values)
            {
                role.Production = Find(productions, role.ProductionId);
                role.RoleType = Find(types, role.RoleTypeId);
            }
            return roles;
        }

        /// <summary>
        /// Production and genre filters must both pass; a null production fails whichever one is
        /// set, and with only GenreFilter set a production without a genre fails too.
        /// </summary>
        private bool PassesProduction(ts_DataProduction production)
        {
            return (ProductionsFilter == null || (production != null && ProductionsFilter.Contains(production)))
                   && (GenreFilter == null || (production?.Genre != null && GenreFilter.Contains(production.Genre)));
        }

        /// <summary>
        /// A missing account fails even when MaturityCostTypeFilter is null, so a cost type with no
        /// fee account yields no fees at all.
        /// </summary>
        private bool PassesCostType(ts_DataTimeAccount account)
        {
            return account != null && (MaturityCostTypeFilter == null || MaturityCostTypeFilter.Contains(account.MaturityCostType));
        }

        /// <summary>
        /// The first loaded account with the fee formula and the given cost type wins; null when
        /// there is none.
        /// </summary>
        private ts_DataTimeAccount Account(MaturityCostType type)
        {
            m_accounts = m_accounts ?? ts_DataObject.Load<ts_DataTimeAccount>(ts_evt.aktConnection);
            return m_accounts.FirstOrDefault(a => a.Formula == ts_DataTimeAccount.FeeFormula && a.MaturityCostType == type);
        }

        /// <summary>
        /// The casts of the period's activities on the contracts' roles that pass the filters.
        /// </summary>
        private IEnumerable<ts_DataCast> Casts
        {
            get
            {
                if (m_casts != null)
                {
                    return m_casts;
                }
                // Casts are matched against Contracts below, so contracts must exist before casts
                // are filtered.
                if (Contracts == null)
                {
                    LoadContractsAndPersons();
                }
                var db = ts_evt.aktConnection;
                // Activities of the period by id; the lookup below drops every cast on an activity
                // outside it.
                var activities = new ts_DataActivity_C(db, new ActivityFilter(m_period)).ToDictionary(a => a.ActivityId);
                var contracts = Contracts.ToDictionary(c => c.ContractId);
                // Each role object comes from the single dictionary of LoadRoles, so an id has one
                // object and the keys are unique; a cast whose role is not engaged in any kept
                // contract ends up with a null Role.
                var roles = Contracts.SelectMany(c => c.ContractEngagements).Where(e => e.Role != null).Select(e => e.Role).Distinct().ToDictionary(r => r.RoleId);
                var castStates = ts_DataObject.Load<ts_DataCastStatus>(db).ToDictionary(s => s.CastStatusId);
                var dateStates = ts_DataObject.Load<ts_DataPersContractDateStatus>(db).ToDictionary(s => s.PersContractDateStatusId);
                m_casts = new List<ts_DataCast>();
                foreach (var cast in ts_DataObject.Load<ts_DataCast>(db))
                {
                    // Casts without a contract, or whose contract was filtered out, are skipped
                    // here as well.
                    if (!activities.TryGetValue(cast.ActivityId, out var activity) || !cast.ContractId.HasValue || !contracts.TryGetValue(cast.ContractId.Value, out var contract))
                    {
                        continue;
                    }
                    cast.Activity = activity;
                    cast.Contract = contract;
                    cast.Role = Find(roles, cast.RoleId);
                    cast.CastStatus = Find(castStates, cast.CastStatusId);
                    cast.PersContractDateStatus = Find(dateStates, cast.PersContractDateStatusId);
                    // Without a role the activity's production is tested instead; the role type
                    // filter always needs a role with a type.
                    if (PassesProduction(cast.Role?.Production ?? activity.Production)
                        && (ActorTeamFilter == null || (cast.Role?.RoleType != null && ActorTeamFilter.Contains(cast.Role.RoleType)))
                        && (CastStatusFilter == null || (cast.CastStatus != null && CastStatusFilter.Contains(cast.CastStatus)))
                        && (CastContractDateStatusFilter == null || (cast.PersContractDateStatus != null && CastContractDateStatusFilter.Contains(cast.PersContractDateStatus))))
                    {
                        m_casts.Add(cast);
                    }
                }
                return m_casts;
            }
        }

        /// <summary>
        /// One fee per cast activity of an engagement paid per performance: the performance fee for performances, the
        /// rehearsal fee for the other activities (where rehearsals are wanted).
        /// </summary>
        public IList<FeeCastItems> GetCastFees()
        {
            var result = new List<FeeCastItems>();
            // Items come out ordered by activity start.
            foreach (var cast in Casts.OrderBy(c => c.Activity.Start))
            {
                // Only an engagement of the same contract for the same role that is paid per
                // performance counts; a cast with a null role finds none, and if several match the
                // first one is used.
                var engagement = cast.Contract.ContractEngagements.FirstOrDefault(e => e.Role != null && e.Role.Equals(cast.Role) && e.PayType == ts_DataContractEngagement.eVAbrechnung.ProVorstellung);
                if (engagement == null)
                {
                    continue;
                }
                // An activity without a type is treated as a rehearsal.
                var isPerformance = cast.Activity.ActivityType != null && cast.Activity.ActivityType.IsPerformance;
                if (!isPerformance && !WithRehearsals && !AddCalculationIRehearsalItems)
                {
                    continue;
                }
                // Example: with a performance fee of 400 and a rehearsal fee of 150, a performance
                // gives 400 and a rehearsal gives 150 when rehearsals are asked for.
                var fee = isPerformance ? engagement.PerformanceFee : engagement.RehearsalFee;
                var account = Account(isPerformance ? MaturityCostType.Performance : MaturityCostType.Rehearsal);
                // A zero fee gives no item, and neither does a cost type whose account is missing
                // or filtered out.
                if (fee == 0 || !PassesCostType(account))
                {
                    continue;
                }
                // The item covers the activity's own start and end; a rehearsal counts as
                // calculated only when it is there through AddCalculationIRehearsalItems, that is,
                // with WithRehearsals off.
                result.Add(new FeeCastItems(cast.Contract, cast.Role, new Zeitraum(cast.Activity.Start, cast.Activity.End), fee, new List<ts_DataCast> { cast }, account)
                {
                    CostUnit = cast.Activity.CostUnit,
                    IsCalculatory = !isPerformance && !WithRehearsals
                });
            }
            return result;
        }

        /// <summary>
        /// The flat fees of the engagements paid flat whose date lies in the period (no date: the contract's start).
        /// </summary>
        public IList<FeeProductionItems> GetProductionFees()
        {
            if (Contracts == null)
            {
                LoadContractsAndPersons();
            }
            var account = Account(MaturityCostType.Mixed);
            var result = new List<FeeProductionItems>();
            // A missing or filtered account means no flat fee can be booked, so an empty list is
            // returned before looking at any engagement.
            if (!PassesCostType(account))
            {
                return result;
            }
            foreach (var engagement in Contracts.SelectMany(c => c.ContractEngagements))
            {
                // With no flat fee date the contract's start decides whether the fee falls in the
                // period.
                var date = engagement.FlatFeeDate ?? engagement.Contract.Period.Start;
                // Engagements paid per performance belong to GetCastFees and are skipped here; a
                // role without a production fails only when a production or genre filter is set.
                if (engagement.PayType == ts_DataContractEngagement.eVAbrechnung.ProVorstellung || engagement.FlatFee == 0
                    || !m_period.ContainsDate(date) || !PassesProduction(engagement.Role?.Production))
                {
                    continue;
                }
                // The flat fee is booked on the single day of its date.
                result.Add(new FeeProductionItems(engagement.Contract, engagement.Role, new Zeitraum(date, date), engagement.FlatFee, account));
            }
            return result;
        }

        /// <summary>
        /// One salary per contract and month of the period that the contract runs in.
        /// </summary>
        public IList<FeeProductionItems> GetMonthlyFees(bool withCalculation)
        {
            if (Contracts == null)
            {
                LoadContractsAndPersons();
            }
            var account = Account(MaturityCostType.Usage);
            var result = new List<FeeProductionItems>();
            if (!PassesCostType(account))
            {
                return result;
            }
            // Contracts with a monthly fee of zero give no items.
            foreach (var contract in Contracts.Where(c => c.MonthlyFee != 0))
            {
                // Steps one month at a time from the month built from the period's start, for as
                // long as a month's range starts on or before the period's end.
                for (var month = new YearMonth(m_period.Start); month.GetZeitraum(false).Start <= m_period.End; month = month.AddMonths(1))
                {
                    var period = month.GetZeitraum(false);
                    // Any overlap between the month range and the contract earns the whole
                    // MonthlyFee for that month; nothing is prorated.
                    if (period.Start <= contract.EndDate && period.End >= contract.StartDate)
                    {
                        // With withCalculation set, only months that start after today count as
                        // calculated.
                        result.Add(new FeeProductionItems(contract, null, period, contract.MonthlyFee, account) { IsCalculatory = withCalculation && period.Start > DateTime.Today });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// The flat fees of productions that are paid monthly; none are booked that way here.
        /// </summary>
        public IList<FeeProductionItems> GetMonthlyProductionFees()
        {
            // Goes through GetMonthlyFees, so it loads contracts and accounts just as that method
            // does.
            return GetMonthlyFees(false).Where(f => f.Production != null).ToList();
        }
    }
}
