namespace Jalbeno.DataClasses
{
    /// <summary>
    /// The kind of a travel step: a journey or an overnight stay.
    /// </summary>
    [Table("ts_travelsteptype", "steptypeid")]
    public class ts_DataTravelStepType : ts_DataObject
    {
        public int StepTypeId { get; set; }
        public string Name { get; set; }
        public bool IsOvernightStay { get; set; }
        public bool IsJourney { get; set; }

        public override string ToString() => Name;
    }
}
