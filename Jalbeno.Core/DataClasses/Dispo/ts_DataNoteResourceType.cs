namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A kind of score material (full score, violin I ...).
    /// </summary>
    [Table("ts_noteresourcetype", "noteresourcetypeid")]
    public class ts_DataNoteResourceType : ts_DataClass
    {
        public int NoteResourceTypeId { get; set; }
        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
