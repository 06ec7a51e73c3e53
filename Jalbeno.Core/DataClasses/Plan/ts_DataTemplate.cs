namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A document template (Word file) for one kind of report.
    /// </summary>
    [Table("ts_template", "templateid")]
    public class ts_DataTemplate : ts_DataObject
    {
        public enum ReportTypes
        {
            None = 0,
            DefaultPrinter_DispoUnterkunft = 1
        }

        public int TemplateId { get; set; }
        public string Name { get; set; }
        public ReportTypes ReportType { get; set; }
        public tsReportType Report { get; set; }

        /// <summary>
        /// The template file.
        /// </summary>
        public string FileName { get; set; }

        public override string ToString() => Name;
    }
}
