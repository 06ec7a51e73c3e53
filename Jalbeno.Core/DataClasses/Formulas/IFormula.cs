namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// A formula that calculates its values from a calculation model.
    /// </summary>
    public interface IFormula
    {
        void Reset();

        void Calculate(IFormulaCalculationModel model, object parameter);
    }
}
