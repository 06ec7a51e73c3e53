/*
 * Maps a row of ts_template to a report's document template with its file name and type; ToString
 * shows the name.
 */
namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A document template for a report.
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

        /// <summary>
        /// ts_DataTemplate_C filters on this property's column, as an int, to list one report's
        /// templates.
        /// </summary>
        public tsReportType Report { get; set; }

        public string FileName { get; set; }

        public override string ToString() => Name;
    }
}
