using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataLocation_C : List<ts_DataLocation>
    {
        public ts_DataLocation_C()
        {
            AddRange(ts_DataObject.Load<ts_DataLocation>(null));
        }
    }
}
