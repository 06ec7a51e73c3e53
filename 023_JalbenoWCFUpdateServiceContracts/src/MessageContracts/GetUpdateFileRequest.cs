/*
 * Sends the requested file name as a header that the receiving endpoint must understand or fault.
 */
using System.ServiceModel;

namespace Jalbeno.WCF.UpdateService.Contracts.MessageContracts
{
    [MessageContract]
    public class GetUpdateFileRequest
    {
        [MessageHeader(MustUnderstand = true)]
        public string FileName { get; set; }
    }
}
