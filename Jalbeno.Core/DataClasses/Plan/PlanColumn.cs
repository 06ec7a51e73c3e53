namespace Jalbeno.DataClasses.Plan
{
    /// <summary>
    /// A column of a plan or export profile: the field it shows (a property path such as "PaymentStatus.Name") and its
    /// caption.
    /// </summary>
    public class PlanColumn
    {
        public string FieldName { get; set; }

        public string Caption { get; set; }
    }
}
