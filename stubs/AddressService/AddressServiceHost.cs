// Stand-in for the address service of the tools server (/AddressService.svc): a WCF ServiceHost with
// BasicHttpBinding that answers from a data file of "post code;city;street" lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Jalbeno.WCF.AddressService.Contracts.DataContracts;
using Jalbeno.WCF.AddressService.Contracts.ServiceContracts;

namespace AddressServiceStub
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class AddressServiceHost : IAddressService
    {
        private readonly List<string[]> m_entries;

        public AddressServiceHost(string dataFile)
        {
            m_entries = File.ReadAllLines(dataFile)
                            .Where(l => l.Trim().Length > 0 && !l.StartsWith("#"))
                            .Select(l => l.Split(';').Select(p => p.Trim()).ToArray())
                            .Where(p => p.Length == 3)
                            .ToList();
        }

        public GetStreetsResponse GetStreets(GetStreetsRequest request)
        {
            return new GetStreetsResponse { Streets = m_entries.Where(e => e[0] == request.PostCode).Select(e => e[2]).Distinct().OrderBy(s => s).ToArray() };
        }

        public GetCitiesResponse GetCities(GetCitiesRequest request)
        {
            return new GetCitiesResponse { Cities = m_entries.Where(e => e[0] == request.PostCode).Select(e => e[1]).Distinct().OrderBy(s => s).ToArray() };
        }

        /// <summary>
        /// Serves the data file at baseAddress + "/AddressService.svc" until the host is closed.
        /// </summary>
        public static ServiceHost Start(string baseAddress, string dataFile)
        {
            var host = new ServiceHost(new AddressServiceHost(dataFile));
            host.AddServiceEndpoint(typeof(IAddressService), new BasicHttpBinding(), new Uri(baseAddress.TrimEnd('/') + "/AddressService.svc"));
            host.Open();
            return host;
        }

        /// <summary>
        /// AddressServiceStub.exe [base address, default http://127.0.0.1:8731] [data file]
        /// </summary>
        public static void Main(string[] args)
        {
            var baseAddress = args.Length > 0 ? args[0] : "http://127.0.0.1:8731";
            var dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "addresses.txt");
            var host = Start(baseAddress, dataFile);
            Console.WriteLine("Address service at " + baseAddress + "/AddressService.svc; Enter stops it.");
            Console.ReadLine();
            host.Close();
        }
    }
}
