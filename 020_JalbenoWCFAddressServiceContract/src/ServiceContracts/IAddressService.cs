/*
 * Declares the WCF service contract shared by client and service; each operation takes a
 * postcode-bearing request object and returns a response wrapping a string array.
 */
using System.ServiceModel;

using Jalbeno.WCF.AddressService.Contracts.DataContracts;

namespace Jalbeno.WCF.AddressService.Contracts.ServiceContracts {

	[ServiceContract]
	public interface IAddressService {

		[OperationContract]
		GetStreetsResponse GetStreets(GetStreetsRequest request);

		[OperationContract]
		GetCitiesResponse GetCities(GetCitiesRequest request);

	}

}
