using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Perso.EinsatzPlan
{
    /// <summary>
    /// A contract's row in the roster and whether it opens or closes a work area section.
    /// </summary>
    public class DutyRosterContractRow
    {
        public DutyRosterContractRow(ts_DataContractDepartment contractPerso)
        {
            ContractPerso = contractPerso;
        }

        public ts_DataContractDepartment ContractPerso { get; }

        public bool IsStartOfSection { get; set; }

        public bool IsEndOfSection { get; set; }
    }
}
