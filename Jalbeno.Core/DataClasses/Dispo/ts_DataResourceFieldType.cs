namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// A field that users add to resources (size, colour ...).
    /// </summary>
    [Table("ts_resourcefieldtype", "resourcefieldtypeid")]
    public class ts_DataResourceFieldType : ts_DataClass
    {
        public int ResourceFieldTypeId { get; set; }
        public override string Name { get; set; }
    }
}
