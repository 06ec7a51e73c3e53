/*
 * Reads every cleaning cost row when it is constructed.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataCleaningCost_C : List<ts_DataCleaningCost>
    {
        public ts_DataCleaningCost_C()
        {
            AddRange(ts_DataObject.Load<ts_DataCleaningCost>(null));
        }
    }
}
