namespace Jalbeno.DataClasses.Formulas.Interfaces
{
    /// <summary>
    /// A sum column: its formula and the parameter the formula is calculated with.
    /// </summary>
    public interface IFormulaConfiguration
    {
        IFormula Formula { get; }

        object FormulaParameter { get; }
    }
}
