/*
 * Lists every score part type, read from the database without a filter when constructed.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// All score parts.
    /// </summary>
    public class ts_DataNoteResourceType_C : List<ts_DataNoteResourceType>
    {
        public ts_DataNoteResourceType_C(TsDBA connection)
            : base(ts_DataClass.LoadData<ts_DataNoteResourceType>())
        {
        }
    }
}
