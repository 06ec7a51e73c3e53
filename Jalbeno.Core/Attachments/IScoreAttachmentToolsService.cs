/*
 * Adds overloads that take score copy objects beside the inherited id-based attachment operations.
 * They look up one copy or several at once, check whether any attachment exists, and delete all of
 * a copy's attachments.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// Stores the attachments of score copies.
    /// </summary>
    public interface IScoreAttachmentToolsService : IAttachmentToolsService
    {
        OperationResult<IEnumerable<IScoreDataClassAttachment>> GetAttachments(ts_DataNoteResourceObject noteResourceObject);

        OperationResult<IEnumerable<IScoreDataClassAttachment>> GetAttachments(IList<ts_DataNoteResourceObject> noteResourceObjects);

        /// <summary>
        /// The bool is wrapped in OperationResult, so a failed check stays distinct from a plain
        /// false.
        /// </summary>
        OperationResult<bool> HasAttachments(ts_DataNoteResourceObject noteResourceObject);

        OperationResult DeleteAttachments(ts_DataNoteResourceObject noteResourceObject);
    }
}
