using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// Shows contracts (the contract part of the program).
    /// </summary>
    public interface IContractViewService
    {
        void ShowContract(ts_DataContract contract);

        /// <summary>
        /// Lets the user add a contract of the module for the production in the period, in the work area at the sort
        /// position; null when none was added.
        /// </summary>
        ts_DataContract AddContract(ts_Module module, Zeitraum period, ts_DataProduction production, ts_DataPerson person, ts_DataWorkArea workArea, int sort);

        /// <summary>
        /// Lets the user add a contract in the period, in the work area at the sort position; null when none was added.
        /// </summary>
        ts_DataContract AddContract(Zeitraum period, ts_DataPerson person, ts_DataWorkArea workArea, int sort);

        /// <summary>
        /// Creates the latest contract document of each contract and prints it.
        /// </summary>
        void PrintAndCreateLatestContractDocument(IList<ts_DataContract> contracts);
    }
}
