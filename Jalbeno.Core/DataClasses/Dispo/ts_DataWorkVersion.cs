using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A version (arrangement, edition) of a work.
    /// </summary>
    [Table("ts_workversion", "workversionid")]
    public class ts_DataWorkVersion : ts_DataClass
    {
        public int WorkVersionId { get; set; }
        public override string Name { get; set; }
        public string AdditionalMaterial { get; set; }
        public double? RoyaltyChoreographyPercentage { get; set; }
        public double? RoyaltyMusicPercentage { get; set; }

        private List<ts_DataNoteResource> m_noteResource;

        /// <summary>
        /// The scores of the work version, read once.
        /// </summary>
        public List<ts_DataNoteResource> NoteResource => m_noteResource ?? (m_noteResource = LoadData<ts_DataNoteResource>("workversionid = @p0", WorkVersionId));

        public List<ts_DataResourceContainer> ResourceContainers => LoadData<ts_DataResourceContainer>("workversionid = @p0", WorkVersionId);

        /// <summary>
        /// The scores of the part.
        /// </summary>
        public List<ts_DataNoteResource> GetResources(ts_DataNoteResourceType noteResourceType) =>
            NoteResource.Where(r => r.NoteResourceTypeId == noteResourceType.NoteResourceTypeId).ToList();

        public override string ToString() => Name;
    }
}
