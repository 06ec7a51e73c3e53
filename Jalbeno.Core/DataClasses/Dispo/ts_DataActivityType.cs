namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// The type of an activity: performance, rehearsal, ...
    /// </summary>
    [Table("activitytype", "activitytypeid")]
    public class ts_DataActivityType : ts_DataObject
    {
        public int ActivityTypeId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public string ShortPrintName { get; set; }

        public override bool Equals(object obj) => obj is ts_DataActivityType other && other.ActivityTypeId == ActivityTypeId;

        public override int GetHashCode() => ActivityTypeId;

        public override string ToString() => Name;
    }
}
