using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// Scores of the library.
    /// </summary>
    public class ts_DataNoteResource_C : List<ts_DataNoteResource>
    {
    }
}
