/*
 * Attachments of score copies, stored under ts_resourceobject and looked up by the
 * ResourceObjectId of each note resource object. The single-object overload wraps its argument in
 * a list so that both overloads go through one Load call.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Core.Services.Attachments
{
    /// <summary>
    /// The attachments of score copies (rows of ts_resourceobject).
    /// </summary>
    public class ScoreAttachmentToolsService : AttachmentToolsService, IScoreAttachmentToolsService
    {
        public ScoreAttachmentToolsService()
            : base("ts_resourceobject")
        {
        }

        public OperationResult<IEnumerable<IScoreDataClassAttachment>> GetAttachments(ts_DataNoteResourceObject noteResourceObject) =>
            GetAttachments(new List<ts_DataNoteResourceObject> { noteResourceObject });

        /// <summary>
        /// All ids go to one query, and an empty list passes an empty id array.
        /// </summary>
        public OperationResult<IEnumerable<IScoreDataClassAttachment>> GetAttachments(IList<ts_DataNoteResourceObject> noteResourceObjects) =>
            OperationResult.Succeeded<IEnumerable<IScoreDataClassAttachment>>(Load(noteResourceObjects.Select(n => n.ResourceObjectId).ToArray()));

        /// <summary>
        /// The rows, including their data, are loaded and then counted.
        /// </summary>
        public OperationResult<bool> HasAttachments(ts_DataNoteResourceObject noteResourceObject) =>
            OperationResult.Succeeded(Load(noteResourceObject.ResourceObjectId).Count > 0);

        public OperationResult DeleteAttachments(ts_DataNoteResourceObject noteResourceObject)
        {
            // Each matching row is deleted on its own, one Delete call per attachment.
            Load(noteResourceObject.ResourceObjectId).ForEach(a => a.Delete());
            return OperationResult.Succeeded();
        }
    }
}
