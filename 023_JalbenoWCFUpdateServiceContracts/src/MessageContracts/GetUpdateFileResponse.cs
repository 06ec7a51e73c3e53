/*
 * Returns a file as a streamed message body with its byte size in a required header, and releases
 * the stream on disposal.
 */
using System;
using System.IO;
using System.ServiceModel;

namespace Jalbeno.WCF.UpdateService.Contracts.MessageContracts
{
    [MessageContract]
    public class GetUpdateFileResponse : IDisposable
    {
        [MessageHeader(MustUnderstand = true)]
        public long FileSizeBytes { get; set; }

        [MessageBodyMember(Order = 1)]
        public Stream FileByteStream { get; set; }

        public void Dispose()
        {
            FileByteStream?.Dispose();
            // Clearing the reference makes a second Dispose call a no-op.
            FileByteStream = null;
        }
    }
}
