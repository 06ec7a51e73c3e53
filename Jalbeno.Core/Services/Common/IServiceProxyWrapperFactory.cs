/*
 * Makes a proxy wrapper for a service at a given address.
 */
namespace Jalbeno.Core.Services.Common
{
    public interface IServiceProxyWrapperFactory
    {
        IServiceProxyWrapper<TService> Create<TService>(string address);
    }
}
