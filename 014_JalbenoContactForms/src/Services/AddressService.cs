/*
 * Client for the remote address service at the relative path "/AddressService.svc" that looks up
 * street and city names for a post code. Both lookups go through the base class's ServiceProxy,
 * and neither lets an exception escape. A missing proxy or any failure makes them return null.
 */
using System;
using Common.Logging;
using Jalbeno.Core.Services.Common;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Events;
using Jalbeno.Kontakt.Services;
using Jalbeno.WCF.AddressService.Contracts.DataContracts;

namespace Jalbeno.Contact.Forms.Services;

public class AddressService : ToolsService<Jalbeno.WCF.AddressService.Contracts.ServiceContracts.IAddressService>, IAddressService
{
    private readonly ILog m_log;

    public AddressService(
        IEventAggregator eventAggregator, 
        IServiceProxyWrapperFactory serviceProxyWrapperFactory,
        ILog log)
        : base(eventAggregator, serviceProxyWrapperFactory, @"/AddressService.svc", null)
    {
        m_log = log;
    }

 #region Implementation of IAddressService
    [CanBeNull]
    public string[] GetStreets([CanBeNull] string postCode)
    {
        try
        {
            // If ServiceProxy is null, the null-conditional skips the call and the Streets access
            // and yields null. A null response makes .Streets throw, and that exception is caught
            // below.
            return ServiceProxy?.Return(s => s.GetStreets(new GetStreetsRequest { PostCode = postCode })).Streets;
        }
        catch (Exception e)
        {
            // The message is built through a callback, so formatting only happens when error
            // logging is enabled.
            m_log.Error(m => m("Error contacting AddressService", e));
        }
        return null;
    }

    [CanBeNull]
    public string[] GetCities([CanBeNull] string postCode)
    {
        try
        {
            // Same null and exception handling as GetStreets, but reading Cities.
            return ServiceProxy?.Return(s => s.GetCities(new GetCitiesRequest { PostCode = postCode })).Cities;
        }
        catch (Exception e)
        {
            m_log.Error(m => m("Error contacting AddressService", e));
        }
        return null;
    }

    #endregion
}
