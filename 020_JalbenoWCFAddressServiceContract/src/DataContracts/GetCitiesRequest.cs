/*
 * Carries the postcode a caller sends when asking which cities match it.
 */
using System.Runtime.Serialization;

namespace Jalbeno.WCF.AddressService.Contracts.DataContracts {

	[DataContract]
	public class GetCitiesRequest {

		[DataMember]
		public string PostCode { get; set; }

	}

}
