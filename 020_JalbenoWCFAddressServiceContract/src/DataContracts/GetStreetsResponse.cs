/*
 * Wraps the array of street names returned for a GetStreets call.
 */
using System.Runtime.Serialization;

namespace Jalbeno.WCF.AddressService.Contracts.DataContracts {

	[DataContract]
	public class GetStreetsResponse {

		[DataMember]
		public string[] Streets { get; set; }

	}

}
