/*
 * Returns a verification outcome: one overall success flag plus the names of the files reported as
 * verified.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Jalbeno.WCF.UpdateService.Contracts.DataContracts
{
    [DataContract]
    public class VerifyUpdateFilesResponse
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public List<string> VerifiedFiles { get; set; }
    }
}
