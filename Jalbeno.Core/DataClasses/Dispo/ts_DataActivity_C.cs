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
    /// The activities a filter selects.
    /// </summary>
    public class ts_DataActivity_C : List<ts_DataActivity>
    {
        public ts_DataActivity_C(TsDBA db, ActivityFilter filter)
        {
            AddRange(ts_DataObject.Load<ts_DataActivity>(db, "activityid = any(@p0)", filter.Ids.ToArray()).Select(DataObjectCache.Merge));
        }

        /// <summary>
        /// The productions of the activities.
        /// </summary>
        public ts_DataProduction_C LoadStuecke(bool loadParts, bool loadCasts, bool loadRoles)
        {
            return new ts_DataProduction_C(this.Where(a => a.Production != null).Select(a => a.Production).Distinct());
        }
    }
}
