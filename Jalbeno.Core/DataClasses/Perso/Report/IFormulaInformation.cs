/*
 * Computes one report formula's value for a roster entry and time account.
 */
namespace Jalbeno.DataClasses.Perso.Report
{
    public interface IFormulaInformation
    {
        object GetValue(IDataDienstplanEintrag entry, ts_DataTimeAccount account, object formulaSettings);
    }
}
