/*
 * Filled at construction with every condition row LoadData returns, unfiltered and in load order.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// All conditions of copies.
    /// </summary>
    public class ts_DataResourceObjectCondition_C : List<ts_DataResourceObjectCondition>
    {
        public ts_DataResourceObjectCondition_C(TsDBA connection)
            : base(ts_DataClass.LoadData<ts_DataResourceObjectCondition>())
        {
        }
    }
}
