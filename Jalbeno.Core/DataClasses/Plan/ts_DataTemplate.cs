namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A document template for one kind of report.
    /// </summary>
    [Table("ts_template", "templateid")]
    public class ts_DataTemplate : ts_DataObject
    {
        public int TemplateId { get; set; }
        public string Name { get; set; }
        public tsReportType Report { get; set; }

        /// <summary>
        /// The template file.
        /// </summary>
        public string FileName { get; set; }

        public override string ToString() => Name;
    }
}
