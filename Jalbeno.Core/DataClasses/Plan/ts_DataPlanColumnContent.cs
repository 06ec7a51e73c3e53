namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// What a plan column shows: the converter's field path and the field's serialized settings.
    /// </summary>
    public class ts_DataPlanColumnContent
    {
        public string ContentPath { get; set; }

        public string ConverterSettings { get; set; }
    }
}
