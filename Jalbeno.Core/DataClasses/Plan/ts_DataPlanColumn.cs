namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A column of a report plan: caption, width, sort and its contents (Layout[0] is the field it shows, with the
    /// field's settings). Kept with the plan's settings.
    /// </summary>
    public class ts_DataPlanColumn
    {
        public string ColumnCaption { get; set; }

        /// <summary>
        /// The caption under the name the settings grid shows.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ColumnHeader
        {
            get => ColumnCaption;
            set => ColumnCaption = value;
        }

        public float ColumnWidth { get; set; }

        public int Sort { get; set; }

        public ts_DataPlanColumnContent_C Layout { get; set; } = new ts_DataPlanColumnContent_C();
    }
}
