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
namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// Tasks of duty roster days.
    /// </summary>
    public class ts_DataCostUnitActivityCast_C : List<ts_DataCostUnitActivityCast>
    {
        /// <summary>
        /// Reads the activities and jobs of the tasks.
        /// </summary>
        public static void LoadTasks(IList<ts_DataCostUnitActivityCast> tasks)
        {
            DataObjectCache.All<ts_DataActivity>();
            DataObjectCache.All<ts_DataTechnicalJob>();
        }
    }
}
