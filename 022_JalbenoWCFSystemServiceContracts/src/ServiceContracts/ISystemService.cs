/*
 * Declares the WCF service contract with two parameterless operations: GetServiceInfo returns the
 * info data contract, and ClearCache returns nothing.
 */
using System.ServiceModel;

using Jalbeno.WCF.SystemService.Contracts.DataContracts;
namespace Jalbeno.WCF.SystemService.Contracts.ServiceContracts
{
    [ServiceContract]
    public interface ISystemService
    {
        [OperationContract]
        GetServiceInfoResponse GetServiceInfo();

        [OperationContract]
        void ClearCache();
    }
}
