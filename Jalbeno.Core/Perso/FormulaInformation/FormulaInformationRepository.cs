using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;

namespace Jalbeno.Perso.FormulaInformation
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public class FormulaInformationRepository : IFormulaInformationRepository
    {
        /// <summary>
        /// No formula has information here; callers then count the value as 0.
        /// </summary>
        public IFormulaInformation GetInformation(ts_DataTimeAccount.eFormula formula) => null;
    }
}
