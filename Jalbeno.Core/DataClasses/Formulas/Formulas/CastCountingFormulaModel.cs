using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Formulas.Formulas
{
    /// <summary>
    /// The casts of each contract on a day, for the cast formulas.
    /// </summary>
    public class CastCountingFormulaModel : IFormulaCalculationModel
    {
        public Zeitraum Period { get; set; }

        public ts_DataDepartment Department { get; set; }

        public Dictionary<ts_DataContract, List<ts_DataCast>> ContractsWithCasts { get; set; }
    }
}
