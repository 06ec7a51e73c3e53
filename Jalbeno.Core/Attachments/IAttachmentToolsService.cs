using System.Collections.Generic;
using System.IO;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;

namespace Jalbeno.Core.Attachments
{
    /// <summary>
    /// Stores the attachments of one kind of data object (the parent, by its id).
    /// </summary>
    public interface IAttachmentToolsService
    {
        bool IsConfigured();

        OperationResult<IList<IDataClassAttachment>> GetAttachments(int parentId);

        OperationResult<Stream> GetAttachmentData(IDataClassAttachment attachment, bool original = false);

        OperationResult<IDataClassAttachment> AddAttachment(int parentId, Stream data, string fileName, ts_DataOwnerGroup owner);

        OperationResult UpdateAttachment(IDataClassAttachment attachment);

        OperationResult DeleteAttachment(IDataClassAttachment attachment);
    }
}
