/*
 * A list of shift types filled from the object cache when it is constructed; GetById reads a
 * single type from the same cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso.DutyRosterRelease;
using Jalbeno.DataClasses.Security;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Tools;
namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// The shift types.
    /// </summary>
    public class ts_DataAZTypen_C : List<ts_DataAZTypen>
    {
        public ts_DataAZTypen_C()
        {
            // Copies the cached types at construction time, so types added to the cache later do
            // not appear in this list.
            AddRange(DataObjectCache.All<ts_DataAZTypen>());
        }

        public static ts_DataAZTypen GetById(int id) => DataObjectCache.Get<ts_DataAZTypen>(id);
    }
}
