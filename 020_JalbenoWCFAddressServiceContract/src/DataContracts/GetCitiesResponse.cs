/*
 * Wraps the array of city names returned for a GetCities call.
 */
using System.Runtime.Serialization;

namespace Jalbeno.WCF.AddressService.Contracts.DataContracts {

	[DataContract]
	public class GetCitiesResponse {

		[DataMember]
		public string[] Cities { get; set; }

	}

}
