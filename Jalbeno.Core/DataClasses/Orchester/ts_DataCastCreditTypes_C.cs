/*
 * Loads every cast credit type and sorts the list by name with the current culture's comparison,
 * so the order can vary by locale.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Orchester
{
    /// <summary>
    /// All cast credit types, by name.
    /// </summary>
    public class ts_DataCastCreditTypes_C : List<ts_DataCastCreditTypes>
    {
        public ts_DataCastCreditTypes_C()
        {
            AddRange(ts_DataObject.Load<ts_DataCastCreditTypes>(null));
            Sort((a, b) => string.Compare(a.Name, b.Name, System.StringComparison.CurrentCulture));
        }
    }
}
