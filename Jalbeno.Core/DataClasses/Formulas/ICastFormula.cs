namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// A formula over casts.
    /// </summary>
    public interface ICastFormula : IFormula
    {
    }
}
