/*
 * Narrows a resource copy to a score copy: the base class's lazy resource loading calls the
 * overridden LoadResource, which reads a ts_DataNoteResource, so Resource can be cast to that
 * type.
 */
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A copy of a score in the library.
    /// </summary>
    public class ts_DataNoteResourceObject : ts_DataResourceObject
    {
        public new ts_DataNoteResource Resource
        {
            get => (ts_DataNoteResource)base.Resource;
            set => base.Resource = value;
        }

        public ts_DataNoteResourceType ResourceType => Resource?.ResourceType;

        protected override ts_DataResource LoadResource(int resourceId) => LoadData<ts_DataNoteResource>("resourceid = @p0", resourceId).FirstOrDefault();
    }
}
