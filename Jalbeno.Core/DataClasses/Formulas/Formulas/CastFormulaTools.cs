using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Formulas.Settings;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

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

        public CastCountType CountType { get; set; }

        /// <summary>
        /// The number of casts that are not cancelled.
        /// </summary>
        public int Count(IEnumerable<ts_DataCast> casts)
        {
            return casts.Count(c => !c.IsCanceled);
        }

        /// <summary>
        /// Counts the casts of the contracts in the period, with an average for days of absence in a status that
        /// counts as a service. This counting belongs to the cast formulas, another part of the program: the counter
        /// is left as it is.
        /// </summary>
        public void CalculateWithSickAverage(CastFormulaParameter parameter, Zeitraum period, IEnumerable<ts_DataContract> contracts, ts_DataDepartment department,
                                             CastShiftFormulaSettings settings, ref Dictionary<ts_DataContract, double> eventCounter, ts_DataActivity activity)
        {
        }
    }
}
