/*
 * Carries the postcode a caller sends when asking for that area's streets.
 */
using System.Runtime.Serialization;

namespace Jalbeno.WCF.AddressService.Contracts.DataContracts {

	[DataContract]
	public class GetStreetsRequest {

		[DataMember]
		public string PostCode { get; set; }

	}

}
