using System;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.ToolTips
{
    public static class ToolTipTools
    {
        /// <summary>
        /// The person, the work area and the contract period of a contract's department assignment, one a line.
        /// </summary>
        public static string GetContractToolTipText(ts_DataContractDepartment contractPerso, DateTime date)
        {
            var contract = contractPerso.Contract;
            return contract.PersonName + "<br>" + contractPerso.WorkArea?.Name + "<br>" + contract.ContractType?.Name + ": " +
                   contract.Period.PrettyPrint(string.Empty);
        }
    }
}
