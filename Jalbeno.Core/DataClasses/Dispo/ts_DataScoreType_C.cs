/*
 * All score types, loaded at construction; the one-argument constructor asks for them sorted.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The score types in their order.
    /// </summary>
    public class ts_DataScoreType_C : List<ts_DataScoreType>
    {
        public ts_DataScoreType_C(TsDBA connection)
            : this(connection, true)
        {
        }

        /// <summary>
        /// When sorted, the order is by Sort, then by Name for equal Sort values; otherwise it is
        /// the order the load returns.
        /// </summary>
        public ts_DataScoreType_C(TsDBA connection, bool sorted)
            : base(sorted ? ts_DataClass.LoadData<ts_DataScoreType>().OrderBy(t => t.Sort).ThenBy(t => t.Name) : ts_DataClass.LoadData<ts_DataScoreType>())
        {
        }
    }
}
