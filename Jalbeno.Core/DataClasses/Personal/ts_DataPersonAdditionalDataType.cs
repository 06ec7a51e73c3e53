namespace Jalbeno.DataClasses.Personal
{
    /// <summary>
    /// A field of additional data that persons can have.
    /// </summary>
    [Table("ts_personadditionaldatatype", "personadditionaldatatypeid")]
    public class ts_DataPersonAdditionalDataType : ts_DataObject
    {
        public int PersonAdditionalDataTypeId { get; set; }

        public string Name { get; set; }

        public override string ToString() => Name;
    }
}
