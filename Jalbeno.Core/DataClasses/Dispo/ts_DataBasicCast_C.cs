using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The basic cast a filter selects.
    /// </summary>
    public class ts_DataBasicCast_C : List<ts_DataBasicCast>
    {
        public ts_DataBasicCast_C(TsDBA db, BasicCastFilter filter)
        {
            AddRange(ts_DataObject.Load<ts_DataBasicCast>(db, "productionid = @p0", filter.Production.ProductionId)
                                  .Where(b => filter.Season == null || b.SeasonId == null || b.SeasonId == filter.Season.SeasonId));
        }
    }
}
