/*
 * Lists every sum column configuration, copied from the data object cache when an instance is
 * created.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// The sum columns.
    /// </summary>
    public class ts_DataFormulaConfiguration_C : List<ts_DataFormulaConfiguration>
    {
        public ts_DataFormulaConfiguration_C()
        {
            AddRange(DataObjectCache.All<ts_DataFormulaConfiguration>());
        }
    }
}
