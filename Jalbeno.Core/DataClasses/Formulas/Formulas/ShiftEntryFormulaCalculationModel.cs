using System.Collections.Generic;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Formulas.Formulas
{
    /// <summary>
    /// The roster entries of each contract for the days of a period, in the order of the days.
    /// </summary>
    public class ShiftEntryFormulaCalculationModel : IFormulaCalculationModel
    {
        public ShiftEntryFormulaCalculationModel(Zeitraum period, ts_DataRosterType rosterType, Dictionary<ts_DataContract, IDataDienstplanEintrag[]> contractRows, ts_DataDepartment department)
        {
            Period = period;
            RosterType = rosterType;
            ContractRows = contractRows;
            Department = department;
        }

        public Zeitraum Period { get; }

        public ts_DataRosterType RosterType { get; }

        public Dictionary<ts_DataContract, IDataDienstplanEintrag[]> ContractRows { get; }

        public ts_DataDepartment Department { get; }
    }
}
