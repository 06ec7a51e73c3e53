/*
 * Describes one file to verify: its name, an expected SHA-256 hash string, and an optional flag.
 */
using System.Runtime.Serialization;

namespace Jalbeno.WCF.UpdateService.Contracts.DataContracts
{
    [DataContract]
    public class VerifyUpdateFileInfo
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string Sha256Hash { get; set; }

        [DataMember]
        public bool IsOptional { get; set; }
    }
}
