namespace Jalbeno.DataClasses.Perso.Report
{
    /// <summary>
    /// The calculations of the report formulas, by formula.
    /// </summary>
    public interface IFormulaInformationRepository
    {
        IFormulaInformation GetInformation(ts_DataTimeAccount.eFormula formula);
    }
}
