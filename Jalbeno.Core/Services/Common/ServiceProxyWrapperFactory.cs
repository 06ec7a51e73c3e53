/*
 * Creates proxy wrappers whose Return method runs one call on a fresh channel from a channel
 * factory built for the wrapper's address.
 */
using System;
using System.ServiceModel;

namespace Jalbeno.Core.Services.Common
{
    /// <summary>
    /// Proxies over BasicHttpBinding; each call opens a channel and closes it, or aborts it after a fault.
    /// </summary>
    public class ServiceProxyWrapperFactory : IServiceProxyWrapperFactory
    {
        public IServiceProxyWrapper<TService> Create<TService>(string address)
        {
            // Each call builds a new channel factory, so no two wrappers share one.
            return new ServiceProxyWrapper<TService>(address);
        }

        private class ServiceProxyWrapper<TService> : IServiceProxyWrapper<TService>
        {
            private readonly ChannelFactory<TService> m_factory;

            public ServiceProxyWrapper(string address)
            {
                m_factory = new ChannelFactory<TService>(new BasicHttpBinding(), new EndpointAddress(address));
            }

            public TResult Return<TResult>(Func<TService, TResult> call)
            {
                var channel = m_factory.CreateChannel();
                // The channel is cast to reach Close and Abort, which the service contract type
                // does not offer.
                var communicationObject = (ICommunicationObject)channel;
                try
                {
                    var result = call(channel);
                    // If Close itself throws, the catch below aborts the channel and the error
                    // still reaches the caller.
                    communicationObject.Close();
                    return result;
                }
                catch
                {
                    communicationObject.Abort();
                    throw;
                }
            }
        }
    }
}
