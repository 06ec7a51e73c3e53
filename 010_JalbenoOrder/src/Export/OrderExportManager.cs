/*
 * Adds no behaviour of its own: the injected order export providers go to
 * ConfigurableExportManagerBase, so GetProvider, as called by OrderExportJob, comes from that
 * base.
 */
using System.Collections.Generic;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Order.Export
{
    public class OrderExportManager : ConfigurableExportManagerBase<IOrderExportProvider>, IOrderExportManager
    {
        public OrderExportManager([NotNull] IEnumerable<IOrderExportProvider> providers) : base(providers)
        {
        }
    }
}
