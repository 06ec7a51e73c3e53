/*
 * Holds the data contract that GetServiceInfo returns: three strings and a message encoding, sent
 * through DataContractSerializer.
 */
using System.Runtime.Serialization;
namespace Jalbeno.WCF.SystemService.Contracts.DataContracts
{
    [DataContract]
    public class GetServiceInfoResponse
    {
        [DataMember]
        public string ServiceVersion { get; set; }

        [DataMember]
        public string Tag { get; set; }

        [DataMember]
        public string DatabaseIdentifier { get; set; }

        [DataMember]
        public ServiceMessageEncoding MessageEncoding { get; set; }
    }
    [DataContract]
    public enum ServiceMessageEncoding
    {
        /// <summary>
        /// Each member is sent under its own name because EnumMember sets no Value, so renaming
        /// MTOM or Text changes the wire contract.
        /// </summary>
        [EnumMember]
        MTOM,
        [EnumMember]
        Text
    }
}
