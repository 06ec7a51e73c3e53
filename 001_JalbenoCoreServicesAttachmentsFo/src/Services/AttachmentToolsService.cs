/*
 * Reads and writes the rows of ts_attachment that belong to one parent table, which is fixed when
 * the service is built, so one class serves many kinds of parent. Every read goes through Load,
 * which filters on that table and on the parent ids, and the score and resource services reuse it.
 * Writes go straight to the row through Save and Delete, and every method returns a succeeded
 * result.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;

namespace Jalbeno.Core.Services.Attachments
{
    /// <summary>
    /// Stores the attachments of the rows of one table in the database (ts_attachment), so it is always configured.
    /// </summary>
    public class AttachmentToolsService : IPersonAttachmentToolsService, IProductionAttachmentToolsService, IStageAttachmentToolsService,
        IInstrumentAttachmentToolsService, ITravelStepAttachmentToolsService, IOrderAttachmentToolsService, IContractDocumentAttachmentToolsService
    {
        private readonly string m_parentTable;

        public AttachmentToolsService(string parentTable)
        {
            m_parentTable = parentTable;
        }

        public bool IsConfigured() => true;

        public OperationResult<IList<IDataClassAttachment>> GetAttachments(int parentId) =>
            OperationResult.Succeeded<IList<IDataClassAttachment>>(Load(parentId).Cast<IDataClassAttachment>().ToList());

        /// <summary>
        /// Matches rows whose parenttable is this service's table and whose parentid is any of the
        /// given ids, so several parents are fetched in one query.
        /// </summary>
        protected List<DataClassAttachment> Load(params int[] parentIds) =>
            ts_DataClass.LoadData<DataClassAttachment>("parenttable = @p0 and parentid = any(@p1)", m_parentTable, parentIds);

        /// <summary>
        /// The attachment must be a DataClassAttachment, or the cast throws; the stream wraps the
        /// bytes already loaded with the row.
        /// </summary>
        public OperationResult<Stream> GetAttachmentData(IDataClassAttachment attachment, bool original = false) =>
            OperationResult.Succeeded<Stream>(new MemoryStream(((DataClassAttachment)attachment).Data));

        public OperationResult<IDataClassAttachment> AddAttachment(int parentId, Stream data, string fileName, ts_DataOwnerGroup owner)
        {
            var bytes = new MemoryStream();
            // Copies from the stream's current position to its end, so the whole file is held in
            // memory as one byte array.
            data.CopyTo(bytes);
            // Owner is kept only as its OwnerGroupId, and a null owner leaves OwnerId null.
            var attachment = new DataClassAttachment { ParentTable = m_parentTable, ParentId = parentId, OriginalFileName = fileName, Data = bytes.ToArray(), Owner = owner };
            attachment.Save();
            return OperationResult.Succeeded<IDataClassAttachment>(attachment);
        }

        public OperationResult UpdateAttachment(IDataClassAttachment attachment)
        {
            ((DataClassAttachment)attachment).Save();
            return OperationResult.Succeeded();
        }

        public OperationResult DeleteAttachment(IDataClassAttachment attachment)
        {
            ((DataClassAttachment)attachment).Delete();
            return OperationResult.Succeeded();
        }
    }
}
