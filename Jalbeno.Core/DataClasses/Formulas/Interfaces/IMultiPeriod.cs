namespace Jalbeno.DataClasses.Formulas.Interfaces
{
    /// <summary>
    /// A formula over several periods; it is not offered as a sum column of a single period.
    /// </summary>
    public interface IMultiPeriod
    {
    }
}
