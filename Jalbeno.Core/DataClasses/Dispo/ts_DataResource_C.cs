using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Resources of the stores.
    /// </summary>
    public class ts_DataResource_C : List<ts_DataResource>
    {
    }
}
