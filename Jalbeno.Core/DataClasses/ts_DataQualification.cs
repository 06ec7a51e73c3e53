namespace Jalbeno.DataClasses
{
    /// <summary>
    /// A qualification persons can hold, offered in the modules it belongs to.
    /// </summary>
    [Table("qualification", "qualificationid")]
    public class ts_DataQualification : ts_DataObject
    {
        public int QualificationId { get; set; }
        public string Name { get; set; }
        public ts_Module Module { get; set; }

        public override string ToString() => Name;
    }
}
