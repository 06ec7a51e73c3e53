/*
 * Lists the roster types and finds single ones, all from DataObjectCache rather than the database.
 * The constructor copies every cached type. The Get methods return a cached type by id or by flag,
 * or null if there is none.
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
    /// The roster types.
    /// </summary>
    public class ts_DataRosterType_C : List<ts_DataRosterType>
    {
        public ts_DataRosterType_C()
        {
            AddRange(DataObjectCache.All<ts_DataRosterType>());
        }

        public static ts_DataRosterType GetById(int id) => DataObjectCache.Get<ts_DataRosterType>(id);

        /// <summary>
        /// The working plan (Arbeitsplan): the roster that is worked to.
        /// </summary>
        public static ts_DataRosterType GetArbeitsplan() => DataObjectCache.All<ts_DataRosterType>().FirstOrDefault(r => r.IsWorkingPlan);

        /// <summary>
        /// If several types carry IsRegularPlan, the first in the cache's order is taken.
        /// </summary>
        public static ts_DataRosterType GetRegularPlan() => DataObjectCache.All<ts_DataRosterType>().FirstOrDefault(r => r.IsRegularPlan);
    }
}
