/*
 * Carries the service's current update version string back to callers.
 */
using System.Runtime.Serialization;

namespace Jalbeno.WCF.UpdateService.Contracts.DataContracts
{
    [DataContract]
    public class GetUpdateVersionResponse
    {
        [DataMember]
        public string UpdateVersion { get; set; }
    }
}
