namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A kind of costume part (hat, coat ...).
    /// </summary>
    [Table("ts_resourcetype", "resourcetypeid")]
    public class ts_DataResourceType : ts_DataClass
    {
        public int ResourceTypeId { get; set; }
        public override string Name { get; set; }

        public override string ToString() => Name;
    }
}
