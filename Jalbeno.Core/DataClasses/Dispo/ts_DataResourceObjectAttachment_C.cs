/*
 * Loads the attachment records of one or several copies in a single query, matching
 * resourceobjectid against an array of their ids; the single-copy constructor wraps its copy in an
 * array and delegates.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The attachment records of one or more copies.
    /// </summary>
    public class ts_DataResourceObjectAttachment_C : List<ts_DataResourceObjectAttachment>
    {
        public ts_DataResourceObjectAttachment_C(TsDBA connection, ts_DataResourceObject resourceObject)
            : this(connection, new[] { resourceObject })
        {
        }

        public ts_DataResourceObjectAttachment_C(TsDBA connection, IEnumerable<ts_DataResourceObject> resourceObjects)
            : base(ts_DataClass.LoadData<ts_DataResourceObjectAttachment>("resourceobjectid = any(@p0)", resourceObjects.Select(o => o.ResourceObjectId).ToArray()))
        {
        }
    }
}
