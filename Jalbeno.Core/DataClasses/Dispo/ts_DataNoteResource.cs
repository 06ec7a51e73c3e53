/*
 * Extends a stored resource with the work version, score part, container and publisher it belongs
 * to. Each of these is held as a nullable id: its getter queries the matching row on every read,
 * and its setter stores only the id. The copies are the exception, since they are read once
 * through ts_DataNoteResourceObject_C and kept until the list is set to null.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The score of one resource type (part) of a work version, with its copies.
    /// </summary>
    public class ts_DataNoteResource : ts_DataResource
    {
        /// <summary>
        /// Cached copies; null means they have not been read yet or were reset.
        /// </summary>
        private List<ts_DataNoteResourceObject> m_noteResourceObjects;

        public int? WorkVersionId { get; set; }
        public int? NoteResourceTypeId { get; set; }
        public int? ResourceContainerId { get; set; }
        public int? PublisherId { get; set; }

        public ts_DataResourceContainer ResourceContainer
        {
            get => ResourceContainerId == null ? null : LoadData<ts_DataResourceContainer>("resourcecontainerid = @p0", ResourceContainerId).FirstOrDefault();
            set => ResourceContainerId = value?.ResourceContainerId;
        }

        public Personal.ts_DataPerson Publisher
        {
            get => PublisherId == null ? null : Load<Personal.ts_DataPerson>(null, "personid = @p0", PublisherId).FirstOrDefault();
            set => PublisherId = value?.PersonId;
        }

        public ts_DataWorkVersion WorkVersion
        {
            get => WorkVersionId == null ? null : LoadData<ts_DataWorkVersion>("workversionid = @p0", WorkVersionId).FirstOrDefault();
            set => WorkVersionId = value?.WorkVersionId;
        }

        /// <summary>
        /// Hides the base ResourceType with the score part type; setting it changes
        /// NoteResourceTypeId only, not the base ResourceTypeId.
        /// </summary>
        public new ts_DataNoteResourceType ResourceType
        {
            get => NoteResourceTypeId == null ? null : LoadData<ts_DataNoteResourceType>("noteresourcetypeid = @p0", NoteResourceTypeId).FirstOrDefault();
            set => NoteResourceTypeId = value?.NoteResourceTypeId;
        }

        /// <summary>
        /// The copies, read on first use; set to null to read them again.
        /// </summary>
        public List<ts_DataNoteResourceObject> NoteResourceObjects
        {
            // A score not yet saved yields an empty list, because the collection skips its query
            // when IsNew is set.
            get => m_noteResourceObjects ?? (m_noteResourceObjects = new ts_DataNoteResourceObject_C(ts_evt.aktConnection, this));
            set => m_noteResourceObjects = value;
        }
    }
}
