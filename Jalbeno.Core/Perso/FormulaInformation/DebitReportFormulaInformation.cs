using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Perso.Report;

namespace Jalbeno.Perso.FormulaInformation
{
    /// <summary>
    /// Registered by the modules of TS_Contact.Forms; its own members come with the part of the program that holds it.
    /// </summary>
    public class DebitReportFormulaInformation : IFormulaInformation
    {
        /// <summary>
        /// No value: the formula's calculation is not part of the build.
        /// </summary>
        public object GetValue(IDataDienstplanEintrag entry, ts_DataTimeAccount account, object formulaSettings) => null;
    }
}
