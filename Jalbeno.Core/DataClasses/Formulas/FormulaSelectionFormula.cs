using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;

namespace Jalbeno.DataClasses.Formulas
{
    /// <summary>
    /// A sum column offered for a department, and whether it is chosen.
    /// </summary>
    public class FormulaSelectionFormula
    {
        public FormulaSelectionFormula(ts_DataFormulaConfiguration formulaConfiguration, bool selected)
        {
            FormulaConfiguration = formulaConfiguration;
            Selected = selected;
        }

        public ts_DataFormulaConfiguration FormulaConfiguration { get; }

        public bool Selected { get; set; }

        /// <summary>
        /// Stores the choice of the offered sum columns for the department's screen or web sums; columns not offered
        /// stay as they are, newly chosen ones come last.
        /// </summary>
        public static void SaveFormulas(ts_DataDepartment department, IEnumerable<FormulaSelectionFormula> formulas, bool web)
        {
            var chosen = ts_DataObject.Load<ts_DataDepartmentFormula>(null, "departmentid = @p0 and web = @p1", department.DepartmentId, web);
            foreach (var formula in formulas)
            {
                var row = chosen.FirstOrDefault(c => c.FormulaConfigurationId == formula.FormulaConfiguration.FormulaConfigurationId);
                if (formula.Selected && row == null)
                {
                    new ts_DataDepartmentFormula { DepartmentId = department.DepartmentId, FormulaConfigurationId = formula.FormulaConfiguration.FormulaConfigurationId, Web = web }.Save();
                }
                else if (!formula.Selected && row != null)
                {
                    row.Delete();
                }
            }
        }
    }
}
