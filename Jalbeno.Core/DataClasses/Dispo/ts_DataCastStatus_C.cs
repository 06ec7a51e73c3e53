/*
 * Fills itself, on construction, with every cast status that DataObjectCache.All returns.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The cast statuses.
    /// </summary>
    public class ts_DataCastStatus_C : List<ts_DataCastStatus>
    {
        public ts_DataCastStatus_C()
        {
            AddRange(DataObjectCache.All<ts_DataCastStatus>());
        }
    }
}
