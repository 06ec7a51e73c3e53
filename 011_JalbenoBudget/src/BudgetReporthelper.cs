/*
 * Builds the per-role cast and fee records for one season's guest report. The public method loads
 * guest roles, the season's role settings, performances and basic casts for the given productions,
 * then drops roles that the season marks as not needed. It indexes every input by role or by
 * production in dictionaries. It then walks each production, looks up that production's roles and
 * performances, and for each role passes the matching lists to ProductionRoleContracts, collecting
 * the RoleCs each one yields. A dictionary lookup that misses falls back to an empty list, so a
 * role with no fees, casts or contracts is still handed on.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Dispo.Cast;
using Jalbeno.Dispo.Productions.Models;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Budget
{
    public class BudgetReporthelper
    {
        [NotNull] public static List<ProductionRoleContract> LoadCastInfoForCalculatedGuestFee(
            [NotNull] ts_DataSeason season,
            [NotNull] IList<ts_DataProduction> productions,
            [NotNull] IList<ts_DataContractEngagement> roleContractList,
            IList<FeeCastItems> castFee,
            IList<ts_DataCast> cast,
            IList<FeeProductionItems> flatfee,
            [CanBeNull] IEnumerable<ts_DataRoleType> roleTypes)
        {
            // Contracts that are null or have no role are removed before grouping, because a null
            // key would make ToDictionary throw.
            var roleContracts = roleContractList.Where(rc => rc?.Role != null).GroupBy(rc => rc.Role).ToDictionary(rc => rc.Key, rc=>rc.ToList());
            IList<ts_DataRole> roles = new ts_DataRole_C(ts_evt.aktConnection, new RoleFilter
            {
                Productions = productions,
                Modul = ts_Module.Guest,
                RoleType = roleTypes,
            });



            var performances = new ts_DataActivity_C(ts_evt.aktConnection, new ActivityFilter(season.Period)
            {
                Productions = productions,
                BaseCategories = ts_DataActivityType_C.ts_BaseCategorys.Performance
            });


            // One CastFeeHelper, built from the distinct persons on the fee contracts, is shared
            // by every production and role below.
            var persons = castFee.Select(n => n.Contract.Person).Distinct().ToList();
            var helper = new CastFeeHelper(season.Period, persons, true);

            // A production with no performances in the season period gets no key here;
            // GetProductionCastInformation then substitutes an empty list for it.
            var productionsActivities = performances.GroupBy(a => a.Production).ToDictionary(a => a.Key, a=>a.ToList());

            // Season settings are loaded for the unfiltered role list, so that the next step can
            // see which roles are flagged RoleNotNeeded.
            var seasonRoles = new ts_DataRole_Season_C(ts_evt.aktConnection, roles, season);
            var roleSeasonDict = seasonRoles.GroupBy(n => n.Role).ToDictionary(n => n.Key, n => n.ToList());



            var castDict = cast.GroupBy(n => n.Role).ToDictionary(n => n.Key, n=>n.ToList());

            // For example, with roles 1, 2 and 3 and a season row for role 2 that has
            // RoleNotNeeded set, roles becomes 1 and 3. The basic-cast query and the production
            // grouping below then use only those two.
            var notInSeasonRoleIds = seasonRoles.Where(n => n.RoleNotNeeded).Select(n => n.RoleId).ToHashSet();
            roles = roles.Where(n => !notInSeasonRoleIds.Contains(n.RoleId)).ToList();
            
            // Flat fees without a role are skipped so that no null key reaches the dictionary.
            var flatFeeDict = flatfee.Where(n => n.Role != null).GroupBy(n => n.Role).ToDictionary(n => n.Key, n => n.ToList());
            var roleCastDictionary = castFee.GroupBy(c => c.Role).ToDictionary(c => c.Key, c=>c.ToList());
            // Basic casts are queried only after the filter, so they cover just the remaining
            // roles.
            var productionBasicCast = new ts_DataBasicCast_C(ts_evt.aktConnection,
                new BasicCastFilter()
                {
                    Roles = roles,
                    Season = season,
                    BasicCasts = BasicCastSelection.IosBasicCasts
                });

            var productionBasicCastDictionary = productionBasicCast.GroupBy(bc => bc.Role).ToDictionary(bc=>bc.Key, bc=>bc.ToList());
            // Built from the filtered roles, so a production whose roles were all removed has no
            // entry here.
            var productionRole = roles.GroupBy(bc => bc.Production).ToDictionary(bc => bc.Key, bc=>bc.ToList());



            // The results follow the order of productions, and within each production the order of
            // its roles.
            var result = productions
                .SelectMany(
                    p =>
                        GetProductionCastInformation(p, helper, productionsActivities, season, roleCastDictionary,
                            flatFeeDict, castDict, roleContracts, productionBasicCastDictionary, productionRole, roleSeasonDict)).ToList();

            return result;
        }

        private static IList<ProductionRoleContract> GetProductionCastInformation(
            ts_DataProduction production,
            CastFeeHelper helper,
            Dictionary<ts_DataProduction, List<ts_DataActivity>> productionActivitiesDictionary,
            ts_DataSeason season,
            Dictionary<ts_DataRole, List<FeeCastItems>> roleCastDictionary,
            Dictionary<ts_DataRole, List<FeeProductionItems>> flatDict,
            Dictionary<ts_DataRole, List<ts_DataCast>> castDict,
            Dictionary<ts_DataRole, List<ts_DataContractEngagement>> roleContracts,
            Dictionary<ts_DataRole, List<ts_DataBasicCast>> productionBasicCastDictionary,
            Dictionary<ts_DataProduction, List<ts_DataRole>> productionRoles,
            Dictionary<ts_DataRole, List<ts_DataRole_Season>> roleSeason)
        {
            // A missing production key means the production had no performances, so an empty list
            // is used instead.
            if (!productionActivitiesDictionary.TryGetValue(production, out var performances))
            {
                performances = new List<ts_DataActivity>();
            }

            // When the production has no remaining roles, GetInfos receives an empty list and
            // returns an empty result for it.
            if (!productionRoles.TryGetValue(production, out var roles))
            {
                roles = new List<ts_DataRole>();
            }
            
            return GetInfos(roles, helper, performances, season, roleCastDictionary, flatDict, castDict, roleContracts, productionBasicCastDictionary, roleSeason);
        }

        private static IList<ProductionRoleContract> GetInfos(IList<ts_DataRole> roles, CastFeeHelper helper,
            IList<ts_DataActivity> performances, ts_DataSeason season,
            Dictionary<ts_DataRole, List<FeeCastItems>> castFee,
            Dictionary<ts_DataRole, List<FeeProductionItems>> flatDict,
            Dictionary<ts_DataRole, List<ts_DataCast>> castDict,
            Dictionary<ts_DataRole, List<ts_DataContractEngagement>> roleContracts,
            Dictionary<ts_DataRole, List<ts_DataBasicCast>> roleBasicCast,
            Dictionary<ts_DataRole, List<ts_DataRole_Season>> roleSeasonDict)
        {
            var result = new List<ProductionRoleContract>();

            // Each role draws its own slice from every dictionary, and each failed lookup is
            // replaced with an empty list, so ProductionRoleContracts never receives a null list.
            foreach (var role in roles)
            {
                if (!roleBasicCast.TryGetValue(role, out var basicCast))
                {
                    basicCast = new List<ts_DataBasicCast>();
                }

                if (!castFee.TryGetValue(role, out var roleCastInformation))
                {
                    roleCastInformation = new List<FeeCastItems>();
                }
                
                if (!roleContracts.TryGetValue(role, out var roleContractOk))
                {
                    roleContractOk = new List<ts_DataContractEngagement>();
                }

                if (!roleSeasonDict.TryGetValue(role, out var roleSeason))
                {
                    roleSeason = new List<ts_DataRole_Season>();
                }
                
                if (!flatDict.TryGetValue(role, out var flatRoleCastInformation))
                {
                    flatRoleCastInformation = new List<FeeProductionItems>(0);
                }

                if (!castDict.TryGetValue(role, out var roleCastList))
                {
                    roleCastList = new List<ts_DataCast>();
                }

                // Fee items are converted to ICast through Cast<ICast>. Only the first season row
                // of the role is passed, or null when the role has none.
                var helpClass = new ProductionRoleContracts(role, season,
                    roleCastInformation.Cast<ICast>().ToList(), roleCastList, flatRoleCastInformation, performances, basicCast, roleContractOk, roleSeason.FirstOrDefault(), helper);
                // A single role can contribute several records, because all of its RoleCs are
                // appended.
                result.AddRange(helpClass.RoleCs);
            }

            return result;
        }
    }
}
