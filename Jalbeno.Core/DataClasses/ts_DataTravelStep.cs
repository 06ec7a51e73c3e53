namespace Jalbeno.DataClasses
{
    /// <summary>
    /// One step of a travel.
    /// </summary>
    [Table("ts_travelstep", "travelstepid")]
    public class ts_DataTravelStep : ts_DataObject
    {
        public int TravelStepId { get; set; }
    }
}
