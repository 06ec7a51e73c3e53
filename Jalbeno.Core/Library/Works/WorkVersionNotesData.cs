using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.Library.Works
{
    /// <summary>
    /// The scores of a work version, for the export.
    /// </summary>
    public class WorkVersionNotesData
    {
        public ts_DataWorkVersion WorkVersion { get; set; }

        public List<ts_DataNoteResource> Notes { get; set; }
    }
}
