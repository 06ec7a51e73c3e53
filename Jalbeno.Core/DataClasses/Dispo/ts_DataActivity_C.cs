/*
 * Loads activities and links the objects they refer to. The period constructor reads only the
 * activity rows that start in the period, ordered by start. The filter constructor reads the
 * activities by id or by period and reads whole lookup tables once. It links each activity to its
 * type, stage, production, price category, cost unit, season, breaks, details and, on request,
 * subscriptions, then keeps those that pass the filter. LoadCosts and LoadStuecke work on the
 * loaded list through the connection in m_db.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The activities of the filter's period (by start), with their type, stage, production, season, price category,
    /// cost unit, breaks, details and subscriptions.
    /// </summary>
    public class ts_DataActivity_C : List<ts_DataActivity>
    {
        /// <summary>
        /// Null after the parameterless constructor; LoadCosts and LoadStuecke pass it on as it is.
        /// </summary>
        private readonly TsDBA m_db;

        public ts_DataActivity_C()
        {
        }

        /// <summary>
        /// The activities that start in the period, by start.
        /// </summary>
        public ts_DataActivity_C(TsDBA connection, Zeitraum period)
        {
            m_db = connection;
            // SQL "between" includes both ends, so activities starting exactly at period.End are
            // kept.
            AddRange(new ts_DataQuery().Add("starttime between {0} and {1}", period.Start, period.End).Load<ts_DataActivity>(connection).OrderBy(a => a.Start));
        }

        public ts_DataActivity_C(TsDBA db, ActivityFilter filter)
        {
            m_db = db;
            // Ids, when set, take precedence, and the period is then not used for reading. Both
            // period bounds are inclusive.
            var activities = filter.Ids != null
                ? ts_DataObject.Load<ts_DataActivity>(db, "activityid = any(@p0)", filter.Ids.ToArray())
                : ts_DataObject.Load<ts_DataActivity>(db, "starttime >= @p0 and starttime <= @p1", filter.Period.Start, filter.Period.End);
            // Each lookup table is read whole and keyed by id, so activities are resolved in
            // memory without one query per activity. A duplicate key would make ToDictionary
            // throw.
            var types = ts_DataObject.Load<ts_DataActivityType>(db).ToDictionary(t => t.ActivityTypeId);
            var stages = ts_DataObject.Load<ts_DataLocation>(db).ToDictionary(l => l.LocationId);
            var productions = ts_DataObject.Load<ts_DataProduction>(db).ToDictionary(p => p.ProductionId);
            var seasons = ts_DataObject.Load<ts_DataSeason>(db).ToDictionary(s => s.SeasonId);
            var prices = ts_DataObject.Load<ts_DataPriceCategory>(db).ToDictionary(p => p.PriceCategoryId);
            var costUnits = ts_DataObject.Load<ts_DataCostUnit>(db).ToDictionary(c => c.CostUnitId);
            // A lookup yields an empty sequence for a missing key, so an activity without breaks
            // gets an empty list, not null.
            var breaks = ts_DataObject.Load<ts_DataActivityBreak>(db).ToLookup(b => b.ActivityId);
            // Keyed by ActivityId, so a second details row for the same activity makes
            // ToDictionary throw.
            var details = ts_DataObject.Load<ts_DataActivityDetails>(db).ToDictionary(d => d.ActivityId);
            // Subscriptions are read only when the Preload flag asks for them. Otherwise both maps
            // stay null and the activities' Subscriptions are not touched.
            var subscriptions = (filter.Preload & ActivityFilter.PreLoading.Subscriptions) != 0 ? ts_DataObject.Load<ts_DataSubscription>(db).ToDictionary(s => s.SubscriptionId) : null;
            var activitySubscriptions = subscriptions != null ? ts_DataObject.Load<ts_DataActivitySubscription>(db).ToLookup(s => s.ActivityId) : null;
            foreach (var activity in activities)
            {
                activity.ActivityType = Find(types, activity.ActivityTypeId);
                activity.Stage = Find(stages, activity.LocationId);
                activity.Production = Find(productions, activity.ProductionId);
                activity.PriceCategory = Find(prices, activity.PriceCategoryId);
                activity.CostUnit = Find(costUnits, activity.CostUnitId);
                // Without a SeasonId, the season is one whose period contains the start date; if
                // no season contains it, Season is null.
                activity.Season = activity.SeasonId.HasValue ? Find(seasons, activity.SeasonId) : seasons.Values.FirstOrDefault(s => s.Period.ContainsDate(activity.Start));
                activity.Breaks = breaks[activity.ActivityId].OrderBy(b => b.Start).ToList();
                if (activitySubscriptions != null)
                {
                    activity.Subscriptions = activitySubscriptions[activity.ActivityId].ToList();
                    activity.Subscriptions.ForEach(s => s.Subscription = Find(subscriptions, s.SubscriptionId));
                }
                if (details.TryGetValue(activity.ActivityId, out var detail))
                {
                    detail.PriceCategory = Find(prices, detail.PriceCategoryId);
                    // The snapshot is taken after PriceCategory is set, so Values() sees the same
                    // id and the details start clean.
                    detail.AcceptChanges();
                    activity.AuffDetails = detail;
                }
                activity.AcceptChanges();
            }
            // All loaded activities are linked first and filtered only afterwards. Stage and
            // Production are matched with List.Contains, that is through Equals, against the
            // instances found above.
            var stageSet = filter.Stages?.ToList();
            var productionSet = filter.Productions?.ToList();
            var excluded = new ActivityFilter(filter.ExcludeActivityIds).Ids;
            // An activity is kept when its id is not excluded and its stage and production are in
            // the filter sets where these are given. Unless BaseCategories is None, its type must
            // also share a bit: a filter of Performance | Rehearsal (3) keeps a Rehearsal type
            // (2), since 3 & 2 = 2. An activity with no type is then dropped.
            AddRange(activities.Where(a => !excluded.Contains(a.ActivityId) && (stageSet == null || stageSet.Contains(a.Stage))
                                           && (productionSet == null || productionSet.Contains(a.Production))
                                           && (filter.BaseCategories == ts_DataActivityType_C.ts_BaseCategorys.None
                                               || (a.ActivityType != null && (filter.BaseCategories & a.ActivityType.BaseCategory) != 0)))
                               .OrderBy(a => a.Start));
        }

        /// <summary>
        /// Returns null for a null id or an id missing from the table, so a dangling foreign key
        /// gives a null reference, not an exception.
        /// </summary>
        private static T Find<T>(Dictionary<int, T> items, int? id) where T : class
        {
            return id.HasValue && items.TryGetValue(id.Value, out var item) ? item : null;
        }

        /// <summary>
        /// Loads the costs and incomes booked on the activities.
        /// </summary>
        public void LoadCosts()
        {
            // Each activity in the list gets a fresh cost collection, replacing any earlier one.
            var types = ts_DataObject.Load<ts_DataProductionCostType>(m_db).ToDictionary(t => t.ProductionCostTypeId);
            var costs = ts_DataObject.Load<ts_DataActivityCosts>(m_db).ToLookup(c => c.ActivityId);
            foreach (var activity in this)
            {
                activity.Costs = new ts_DataActivityCosts_C();
                foreach (var cost in costs[activity.ActivityId])
                {
                    // A cost whose type id is not among the loaded types keeps a null CostType.
                    cost.CostType = types.TryGetValue(cost.ProductionCostTypeId, out var type) ? type : null;
                    activity.Costs.Add(cost);
                }
            }
        }

        /// <summary>
        /// The productions of the activities.
        /// </summary>
        public ts_DataProduction_C LoadStuecke(bool loadParts, bool loadCasts, bool loadRoles) => LoadStuecke();

        public ts_DataProduction_C LoadStuecke()
        {
            // The list is created with the stored connection and then given the productions of the
            // activities, each once by their equality; activities without a production are
            // skipped.
            var result = new ts_DataProduction_C(m_db);
            result.AddRange(this.Where(a => a.Production != null).Select(a => a.Production).Distinct());
            return result;
        }
    }
}
