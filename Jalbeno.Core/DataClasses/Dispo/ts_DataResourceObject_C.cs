using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Pieces of resources.
    /// </summary>
    public class ts_DataResourceObject_C : List<ts_DataResourceObject>
    {
    }
}
