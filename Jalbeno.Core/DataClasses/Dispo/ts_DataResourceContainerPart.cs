/*
 * Links one resource to one container by their ids; the container is queried again on each read.
 */
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A costume part used in a costume.
    /// </summary>
    [Table("ts_resourcecontainerpart", "resourcecontainerpartid")]
    public class ts_DataResourceContainerPart : ts_DataClass
    {
        public int ResourceContainerPartId { get; set; }
        public int ResourceId { get; set; }
        public int ResourceContainerId { get; set; }

        public ts_DataResourceContainer ResourceContainer
        {
            get => LoadData<ts_DataResourceContainer>("resourcecontainerid = @p0", ResourceContainerId).FirstOrDefault();
            // A null container stores 0, because the id is a non-nullable int.
            set => ResourceContainerId = value?.ResourceContainerId ?? 0;
        }
    }
}
