/*
 * Lists every repertoire category taken from DataObjectCache at construction, so categories added
 * to the cache later do not appear.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The repertoire categories.
    /// </summary>
    public class ts_DataRepertoireCategory_C : List<ts_DataRepertoireCategory>
    {
        public ts_DataRepertoireCategory_C()
        {
            AddRange(DataObjectCache.All<ts_DataRepertoireCategory>());
        }
    }
}
