/*
 * Holds a single formula parameter, typed as object so any value fits.
 */
namespace Jalbeno.DataClasses.Formulas
{
    public class FormulaConfiguration
    {
        public object FormulaParameter { get; set; }
    }
}
