/*
 * The view of a loaded department roster that validation rules receive in Initialize. LoadData
 * fills it for a period and roster type, with optional shift formulas, contracts and bonuses that
 * default to null. GetDutyRosterRow gives the days of one contract.
 */
using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Formulas;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Perso
{
    /// <summary>
    /// A department's duty roster loaded for a period and roster type.
    /// </summary>
    public interface IDutyRosterManager
    {
        ts_DataDepartment Department { get; }

        IndexedDataClassList<ts_DataContract> Contracts { get; }

        DateTime FormulaSunday { get; set; }

        Zeitraum Period { get; }

        IDutyRosterRow GetDutyRosterRow(ts_DataContractDepartment contractPerso);

        void LoadData(Zeitraum period, ts_DataRosterType art, DateTime startSumWeek, IList<FormulaInstanz> shiftFormulas = null,
            IEnumerable<ts_DataContractDepartment> contracts = null, IEnumerable<ts_DataBonus> bonuses = null);
    }
}
