/*
 * Imports ts_DataOrder records through MappedFieldDataImporter. GetDataRepository first loads
 * budgets into ts_evt.DataCache and then returns the order collection read with an empty filter.
 * SaveData stores each record through IOrderService.SaveOrder and turns a failed save into an
 * exception.
 */
using Jalbeno.Core;
using Jalbeno.Core.Import;
using System;
using System.Collections.Generic;
using System.Text;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Import;
using Jalbeno.Framework.Logging;
using Jalbeno.Order.Properties;

namespace Jalbeno.Order.Import
{
    public class OrderDataImporter : MappedFieldDataImporter<ts_DataOrder>
    {
        private readonly IOrderService m_orderService;

        #region Constructor

        public OrderDataImporter(IOrderService orderService)
        {
            m_orderService = orderService;
        }

        #endregion Constructor

        #region MappedFieldDataImporter<ts_DataOrder> Members

        protected override IList<ts_DataOrder> GetDataRepository()
        {
            // Budgets are loaded and registered in the shared DataCache before the order
            // collection is built, so they are already cached when the orders are read.
            var dataCache = new ts_DataBudget_C(ts_evt.aktConnection, true);
            ts_evt.DataCache.AddRangeDataClass<ts_DataBudget>(dataCache);
            return new ts_DataOrder_C(ts_evt.aktConnection, OrderFilter.EmptyFilter);
        }

        #endregion MappedFieldDataImporter<ts_DataOrder> Members

        #region Protected methods

        protected override string ImportLogPhraseImportingData
        {
            get { return Resources.OrderDataImporter_ImportLogPhraseImportingData; }
        }

        protected override string ImportLogPhraseDataNotFound
        {
            get { return Resources.OrderDataImporter_ImportLogPhraseDataNotFound; }
        }

        /// <summary>
        /// Only the order itself is used here; settings and logBuilder are ignored.
        /// </summary>
        protected override void SaveData(ts_DataOrder data, IDataImportSettings settings, StringBuilder logBuilder)
        {
            string error;
            // SaveOrder's error text is raised as a plain Exception, so a rejected order does not
            // pass silently.
            if (!m_orderService.SaveOrder(data, out error, true))
                throw new Exception(error);
        }

        #endregion Protected methods
    }
}
