namespace Jalbeno.DataClasses.Formulas.Formulas
{
    /// <summary>
    /// The parameter of a cast formula.
    /// </summary>
    public class CastFormulaParameter
    {
        public CastCountType CountType { get; set; }
    }
}
