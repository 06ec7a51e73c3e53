namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// A formula of a roster sum column with its configuration.
    /// </summary>
    public class FormulaInstanz
    {
        public FormulaInstanz(IFormula formula, FormulaConfiguration formulaConfiguration)
        {
            Formula = formula;
            FormulaConfiguration = formulaConfiguration;
        }

        public IFormula Formula { get; }

        public FormulaConfiguration FormulaConfiguration { get; }
    }
}
