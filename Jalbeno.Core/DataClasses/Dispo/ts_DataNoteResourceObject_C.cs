/*
 * Builds a list of score copies, either for one score matched by resourceid, or for every score of
 * a work version through a subquery on ts_resource by workversionid.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The copies of a score, or of all scores of a work version.
    /// </summary>
    public class ts_DataNoteResourceObject_C : List<ts_DataNoteResourceObject>
    {
        public ts_DataNoteResourceObject_C()
        {
        }

        /// <summary>
        /// A score not yet saved has no rows, so the query is skipped and the list starts empty.
        /// </summary>
        public ts_DataNoteResourceObject_C(TsDBA connection, ts_DataNoteResource noteResource)
            : base(noteResource.IsNew ? new List<ts_DataNoteResourceObject>() : ts_DataClass.LoadData<ts_DataNoteResourceObject>("resourceid = @p0", noteResource.ResourceId))
        {
        }

        public ts_DataNoteResourceObject_C(TsDBA connection, ts_DataWorkVersion workVersion)
            : base(ts_DataClass.LoadData<ts_DataNoteResourceObject>("resourceid in (select resourceid from ts_resource where workversionid = @p0)", workVersion.WorkVersionId))
        {
        }
    }
}
