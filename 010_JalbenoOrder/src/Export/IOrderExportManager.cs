/*
 * Marks the configurable export manager whose providers are order export providers.
 */
using Jalbeno.Core.Export;

namespace Jalbeno.Order.Export
{
    public interface IOrderExportManager : IConfigurableExportManager<IOrderExportProvider>
    {
    }
}
