using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// The data a formula calculates on: a period of a department.
    /// </summary>
    public interface IFormulaCalculationModel
    {
        Zeitraum Period { get; }

        ts_DataDepartment Department { get; }
    }
}
