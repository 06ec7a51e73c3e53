using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// Shows contracts (the contract part of the program).
    /// </summary>
    public interface IContractViewService
    {
        void ShowContract(ts_DataContract contract);
    }
}
