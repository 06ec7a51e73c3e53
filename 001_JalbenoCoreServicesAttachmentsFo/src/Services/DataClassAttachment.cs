/*
 * Maps one ts_attachment row, keyed by attachmentid, to the attachment interfaces of several
 * parent kinds. The file type is worked out from the extension of the original file name each time
 * it is read. Owner and category are stored as ids. Their objects are loaded from the database on
 * every get, and on set only the id is kept.
 */
using System.IO;
using System.Linq;
using Jalbeno.Core.Attachments;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Base;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Services.Attachments
{
    /// <summary>
    /// A stored attachment: the file's name and bytes, kept for the row of ParentId in the table ParentTable.
    /// </summary>
    [Table("ts_attachment", "attachmentid")]
    public class DataClassAttachment : ts_DataClass, IPersonDataClassAttachment, IProductionDataClassAttachment, IStageDataClassAttachment,
        IOrderDataClassAttachment, IScoreDataClassAttachment, IResourceDataClassAttachment
    {
        private static readonly string[] PictureExtensions = { ".bmp", ".gif", ".jpeg", ".jpg", ".png", ".tif", ".tiff" };
        private static readonly string[] DocumentExtensions = { ".doc", ".docx", ".odt", ".rtf", ".txt", ".xls", ".xlsx" };

        public int AttachmentId { get; set; }
        public string ParentTable { get; set; }
        public int ParentId { get; set; }
        public string OriginalFileName { get; set; }
        public byte[] Data { get; set; }
        public int Sort { get; set; }
        public int? OwnerId { get; set; }
        public PublicPermission PublicPermission { get; set; }
        public int? AttachmentCategoryId { get; set; }
        public SpecialUsages? SpecialUsages { get; set; }

        public int Id => AttachmentId;

        public KnownFileType FileType
        {
            get
            {
                // The name is lowercased because Contains on the arrays compares exactly:
                // "Photo.JPG" gives ".jpg", which is a Picture. A null or extension-less name
                // gives "", which is Unknown.
                var extension = Path.GetExtension(OriginalFileName ?? string.Empty).ToLowerInvariant();
                if (PictureExtensions.Contains(extension))
                    return KnownFileType.Picture;
                // PDF has a type of its own, so it is tested apart from the two lists.
                if (extension == ".pdf")
                    return KnownFileType.Pdf;
                return DocumentExtensions.Contains(extension) ? KnownFileType.Document : KnownFileType.Unknown;
            }
        }

        public bool IsImage => FileType == KnownFileType.Picture;

        public ts_DataOwnerGroup Owner
        {
            // Each read runs a query, and null is returned when no id is set or no owner group row
            // matches it.
            get => OwnerId == null ? null : Load<ts_DataOwnerGroup>(null, "ownergroupid = @p0", OwnerId).FirstOrDefault();
            set => OwnerId = value?.OwnerGroupId;
        }

        public ts_DataPersonAttachmentCategory AttachmentCategory
        {
            // A query runs on each read, as for Owner, against the person attachment categories.
            get => AttachmentCategoryId == null ? null : Load<ts_DataPersonAttachmentCategory>(null, "personattachmentcategoryid = @p0", AttachmentCategoryId).FirstOrDefault();
            set => AttachmentCategoryId = value?.PersonAttachmentCategoryId;
        }
    }
}
