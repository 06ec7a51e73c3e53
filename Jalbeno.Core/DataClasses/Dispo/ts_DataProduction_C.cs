using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataProduction_C : List<ts_DataProduction>
    {
        public ts_DataProduction_C(IEnumerable<ts_DataProduction> productions)
            : base(productions)
        {
        }

        /// <summary>
        /// Reads the time flows of the productions; productions here keep none.
        /// </summary>
        public void LoadTimeFlows()
        {
        }
    }
}
