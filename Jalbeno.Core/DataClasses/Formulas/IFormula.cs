using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;

namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// A formula that calculates its values from a calculation model.
    /// </summary>
    public interface IFormula
    {
        void Reset();

        void Calculate(IFormulaCalculationModel model, object parameter);

        /// <summary>
        /// The contract's value of the last calculation.
        /// </summary>
        object GetValue(ts_DataContract contract);

        /// <summary>
        /// The colours of the contract's value; empty ones leave the cell's colours.
        /// </summary>
        BackAndForeColor GetFormat(ts_DataContract contract, object parameter);

        /// <summary>
        /// The title of the value's information for the contract's department assignment.
        /// </summary>
        string InformationText(ts_DataContractDepartment contractDepartment);
    }
}
