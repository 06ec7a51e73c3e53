using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses.Base;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;

namespace Jalbeno.Tests
{
    /// <summary>
    /// The tests' attachment store: the attachment tools services belong to CoreServicesAttachmentsModule, which is
    /// not part of this build, so the tests keep attachments in memory behind the same interfaces.
    /// </summary>
    public class AttachmentStore : IPersonAttachmentToolsService, IProductionAttachmentToolsService, IStageAttachmentToolsService,
        IInstrumentAttachmentToolsService, ITravelStepAttachmentToolsService, IOrderAttachmentToolsService, IContractDocumentAttachmentToolsService,
        IScoreAttachmentToolsService, IResourceAttachmentToolsService
    {
        public readonly Dictionary<int, List<StoredAttachment>> Attachments = new Dictionary<int, List<StoredAttachment>>();
        public readonly List<IDataClassAttachment> Updated = new List<IDataClassAttachment>();
        private int m_nextId = 1;

        public bool Configured { get; set; } = true;

        public bool IsConfigured() => Configured;

        public StoredAttachment Put(int parentId, string fileName, byte[] data, ts_DataOwnerGroup owner = null)
        {
            var attachment = new StoredAttachment { Id = m_nextId++, ParentId = parentId, OriginalFileName = fileName, Data = data, Owner = owner,
                FileType = fileName.EndsWith(".png") ? KnownFileType.Picture : KnownFileType.Document };
            if (!Attachments.TryGetValue(parentId, out var list))
                Attachments[parentId] = list = new List<StoredAttachment>();
            list.Add(attachment);
            return attachment;
        }

        public OperationResult<IList<IDataClassAttachment>> GetAttachments(int parentId) =>
            OperationResult.Succeeded<IList<IDataClassAttachment>>(Attachments.TryGetValue(parentId, out var list) ? list.Cast<IDataClassAttachment>().ToList() : new List<IDataClassAttachment>());

        public OperationResult<Stream> GetAttachmentData(IDataClassAttachment attachment, bool original = false) =>
            OperationResult.Succeeded<Stream>(new MemoryStream(((StoredAttachment)attachment).Data));

        public OperationResult<IDataClassAttachment> AddAttachment(int parentId, Stream data, string fileName, ts_DataOwnerGroup owner)
        {
            var bytes = new MemoryStream();
            data.CopyTo(bytes);
            return OperationResult.Succeeded<IDataClassAttachment>(Put(parentId, fileName, bytes.ToArray(), owner));
        }

        public OperationResult UpdateAttachment(IDataClassAttachment attachment)
        {
            Updated.Add(attachment);
            return OperationResult.Succeeded();
        }

        public OperationResult DeleteAttachment(IDataClassAttachment attachment)
        {
            Attachments[((StoredAttachment)attachment).ParentId].Remove((StoredAttachment)attachment);
            return OperationResult.Succeeded();
        }

        public OperationResult<IEnumerable<IScoreDataClassAttachment>> GetAttachments(ts_DataNoteResourceObject noteResourceObject) =>
            GetAttachments(new List<ts_DataNoteResourceObject> { noteResourceObject });

        public OperationResult<IEnumerable<IScoreDataClassAttachment>> GetAttachments(IList<ts_DataNoteResourceObject> noteResourceObjects) =>
            OperationResult.Succeeded<IEnumerable<IScoreDataClassAttachment>>(noteResourceObjects.SelectMany(n => GetAttachments(n.ResourceObjectId).ReturnValue).Cast<IScoreDataClassAttachment>().ToList());

        public OperationResult<bool> HasAttachments(ts_DataNoteResourceObject noteResourceObject) =>
            OperationResult.Succeeded<bool>(GetAttachments(noteResourceObject.ResourceObjectId).ReturnValue.Count > 0);

        public OperationResult<IEnumerable<IResourceDataClassAttachment>> GetAttachments(ts_DataResource resource) =>
            OperationResult.Succeeded<IEnumerable<IResourceDataClassAttachment>>(GetAttachments(resource.ResourceId).ReturnValue.Cast<IResourceDataClassAttachment>().ToList());

        public OperationResult<IDataClassAttachment> AddAttachment(ts_DataResource resource, Stream data, string fileName, ts_DataOwnerGroup owner) =>
            AddAttachment(resource.ResourceId, data, fileName, owner);

        public OperationResult DeleteAttachments(ts_DataNoteResourceObject noteResourceObject)
        {
            Attachments.Remove(noteResourceObject.ResourceObjectId);
            return OperationResult.Succeeded();
        }
    }

    public class StoredAttachment : IPersonDataClassAttachment, IOrderDataClassAttachment, IProductionDataClassAttachment, IStageDataClassAttachment, IScoreDataClassAttachment,
        IResourceDataClassAttachment
    {
        public bool IsImage => FileType == KnownFileType.Picture;

        public int Id { get; set; }
        public int ParentId { get; set; }
        public string OriginalFileName { get; set; }
        public KnownFileType FileType { get; set; }
        public byte[] Data { get; set; }
        public ts_DataOwnerGroup Owner { get; set; }
        public PublicPermission PublicPermission { get; set; }
        public int Sort { get; set; }
        public ts_DataPersonAttachmentCategory AttachmentCategory { get; set; }
        public SpecialUsages? SpecialUsages { get; set; }
    }
}
