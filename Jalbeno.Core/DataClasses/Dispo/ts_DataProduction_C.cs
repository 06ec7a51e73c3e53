using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataProduction_C : List<ts_DataProduction>
    {
        private readonly TsDBA m_db;

        public ts_DataProduction_C(TsDBA db)
        {
            m_db = db;
        }

        /// <summary>
        /// Loads the planned costs of the productions.
        /// </summary>
        public void LoadCosts()
        {
            var types = ts_DataObject.Load<ts_DataProductionCostType>(m_db).ToDictionary(t => t.ProductionCostTypeId);
            var costs = ts_DataObject.Load<ts_DataProductionCosts>(m_db).ToLookup(c => c.ProductionId);
            foreach (var production in this)
            {
                production.Costs = costs[production.ProductionId].ToList();
                foreach (var cost in production.Costs)
                {
                    cost.Cost = cost.ProductionCostTypeId.HasValue && types.TryGetValue(cost.ProductionCostTypeId.Value, out var type) ? type : null;
                }
            }
        }

        /// <summary>
        /// Loads the genres of the productions.
        /// </summary>
        public void LoadSeasons()
        {
            var genres = ts_DataObject.Load<ts_DataGenre>(m_db).ToDictionary(g => g.GenreId);
            foreach (var production in this)
            {
                production.Genre = production.GenreId.HasValue && genres.TryGetValue(production.GenreId.Value, out var genre) ? genre : null;
            }
        }

        public void LoadRoles(IList<Security.ts_DataOwnerGroup> ownerGroups)
        {
        }

        public void LoadCostUnits()
        {
        }
    }
}
