/*
 * Wraps the list of file descriptions that a caller submits for verification.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Jalbeno.WCF.UpdateService.Contracts.DataContracts
{
    [DataContract]
    public class VerifyUpdateFilesRequest
    {
        [DataMember]
        public List<VerifyUpdateFileInfo> UpdateFiles { get; set; }
    }
}
