using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Formulas.Formulas.ShiftEntryFormulas
{
    /// <summary>
    /// The contract whose value of a shift entry formula is asked for.
    /// </summary>
    public class ShiftEntryFormulaValueModel
    {
        public ShiftEntryFormulaValueModel(ts_DataContract contract)
        {
            Contract = contract;
        }

        public ts_DataContract Contract { get; }
    }
}
