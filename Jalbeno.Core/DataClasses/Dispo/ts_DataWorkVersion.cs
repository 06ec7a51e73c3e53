namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A version (arrangement, edition) of a work.
    /// </summary>
    [Table("ts_workversion", "workversionid")]
    public class ts_DataWorkVersion : ts_DataClass
    {
        public int WorkVersionId { get; set; }
        public string Name { get; set; }
        public string AdditionalMaterial { get; set; }

        public override string ToString() => Name;
    }
}
