/*
 * Defines the update service's three operations: reading the version, downloading one file as a
 * stream, and verifying a file list.
 */
using System.IO;
using System.ServiceModel;
using Jalbeno.WCF.UpdateService.Contracts.DataContracts;
using Jalbeno.WCF.UpdateService.Contracts.MessageContracts;

namespace Jalbeno.WCF.UpdateService.Contracts.ServiceContracts
{
    [ServiceContract]
    public interface IUpdateService
    {
        [OperationContract]
        GetUpdateVersionResponse GetUpdateVersion();

        /// <summary>
        /// A missing file can reach callers as a typed fault carrying FileNotFoundException.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(FileNotFoundException))]
        GetUpdateFileResponse GetUpdateFile(GetUpdateFileRequest request);

        [OperationContract]
        VerifyUpdateFilesResponse VerifyUpdateFiles(VerifyUpdateFilesRequest request);
    }
}
