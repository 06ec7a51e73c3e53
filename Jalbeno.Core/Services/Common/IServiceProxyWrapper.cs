using System;

namespace Jalbeno.Core.Services.Common
{
    /// <summary>
    /// Calls a WCF service through a channel opened for the call.
    /// </summary>
    public interface IServiceProxyWrapper<out TService>
    {
        TResult Return<TResult>(Func<TService, TResult> call);
    }
}
