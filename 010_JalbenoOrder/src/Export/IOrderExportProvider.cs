using Jalbeno.Core.Export;

namespace Jalbeno.Order.Export
{
    /// <summary>
    /// A provider that exports orders by an order export profile.
    /// </summary>
    public interface IOrderExportProvider : IConfigurableExportProvider
    {
    }
}
