/*
 * Maps a row of ts_personattachmentcategory to a category that compares by its id and shows its
 * name.
 */
namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A category of person attachments (master data).
    /// </summary>
    [Table("ts_personattachmentcategory", "personattachmentcategoryid")]
    public class ts_DataPersonAttachmentCategory : ts_DataObject
    {
        public int PersonAttachmentCategoryId { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Saved categories are equal when their ids match and are non-zero; a category with id 0
        /// equals only itself, so two new categories are never equal even though both hash to 0.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataPersonAttachmentCategory other && other.PersonAttachmentCategoryId == PersonAttachmentCategoryId && PersonAttachmentCategoryId != 0 || ReferenceEquals(this, obj);

        public override int GetHashCode() => PersonAttachmentCategoryId;

        public override string ToString() => Name;
    }
}
