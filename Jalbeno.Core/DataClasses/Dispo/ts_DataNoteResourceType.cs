/*
 * Names a kind of score material stored in ts_noteresourcetype, compared by id once saved.
 */
namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A kind of score material (full score, violin I ...).
    /// </summary>
    [Table("ts_noteresourcetype", "noteresourcetypeid")]
    public class ts_DataNoteResourceType : ts_DataClass
    {
        public int NoteResourceTypeId { get; set; }
        public override string Name { get; set; }

        /// <summary>
        /// Two saved types are equal when their ids match; an unsaved one equals only itself, so
        /// new types sharing a default id never compare equal.
        /// </summary>
        public override bool Equals(object obj) => obj is ts_DataNoteResourceType other && other.NoteResourceTypeId == NoteResourceTypeId && !IsNew || ReferenceEquals(this, obj);

        public override int GetHashCode() => NoteResourceTypeId;

        public override string ToString() => Name;
    }
}
