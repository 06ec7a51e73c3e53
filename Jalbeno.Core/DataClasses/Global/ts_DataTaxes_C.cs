/*
 * Loads every stored tax rate when an instance is created.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Global
{
    public class ts_DataTaxes_C : List<ts_DataTaxes>
    {
        public ts_DataTaxes_C()
        {
            AddRange(ts_DataObject.Load<ts_DataTaxes>(null));
        }
    }
}
