namespace Jalbeno.DataClasses.Perso.Report
{
    /// <summary>
    /// A formula value booked to a cost unit.
    /// </summary>
    public class CostUnitValue
    {
        public int? CostUnitId { get; set; }

        public double Value { get; set; }
    }
}
