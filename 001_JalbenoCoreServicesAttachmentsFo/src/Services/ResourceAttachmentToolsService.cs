/*
 * Attachments of resources, stored with ts_resource as their parent table. The methods take a
 * resource object and pass its ResourceId to the base class's Load and AddAttachment.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;

namespace Jalbeno.Core.Services.Attachments
{
    /// <summary>
    /// The attachments of resources (rows of ts_resource), such as the pictures of costume parts.
    /// </summary>
    public class ResourceAttachmentToolsService : AttachmentToolsService, IResourceAttachmentToolsService
    {
        public ResourceAttachmentToolsService()
            : base("ts_resource")
        {
        }

        /// <summary>
        /// Only the attachments of this one resource are loaded.
        /// </summary>
        public OperationResult<IEnumerable<IResourceDataClassAttachment>> GetAttachments(ts_DataResource resource) =>
            OperationResult.Succeeded<IEnumerable<IResourceDataClassAttachment>>(Load(resource.ResourceId));

        /// <summary>
        /// The resource's ResourceId becomes the ParentId of the new row.
        /// </summary>
        public OperationResult<IDataClassAttachment> AddAttachment(ts_DataResource resource, Stream data, string fileName, ts_DataOwnerGroup owner) =>
            AddAttachment(resource.ResourceId, data, fileName, owner);
    }
}
