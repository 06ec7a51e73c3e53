using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Field values of resources.
    /// </summary>
    public class ts_DataResourceFieldData_C : List<ts_DataResourceFieldData>
    {
    }
}
