using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;

namespace Jalbeno.DataClasses.Formulas.Formulas
{
    /// <summary>
    /// Counting of casts for a department.
    /// </summary>
    public class CastFormulaTools
    {
        public CastFormulaTools(IActivityDepartmentInformationService departmentInformationService)
        {
            DepartmentInformationService = departmentInformationService;
        }

        public IActivityDepartmentInformationService DepartmentInformationService { get; }

        /// <summary>
        /// The number of casts that are not cancelled.
        /// </summary>
        public int Count(IEnumerable<ts_DataCast> casts)
        {
            return casts.Count(c => !c.IsCanceled);
        }
    }
}
