/*
 * Adds overloads that take a resource object beside the inherited id-based attachment operations.
 */
using System.Collections.Generic;
using System.IO;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// Stores the attachments of resources.
    /// </summary>
    public interface IResourceAttachmentToolsService : IAttachmentToolsService
    {
        /// <summary>
        /// The results are typed as resource attachments, which also expose Sort and IsImage.
        /// </summary>
        OperationResult<IEnumerable<IResourceDataClassAttachment>> GetAttachments(ts_DataResource resource);

        OperationResult<IDataClassAttachment> AddAttachment(ts_DataResource resource, Stream data, string fileName, ts_DataOwnerGroup owner);
    }
}
