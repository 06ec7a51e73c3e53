/*
 * Sets an order's payment status from an imported export code. The first SetValue call for a given
 * dataCache builds a case-insensitive lookup from export code to status type, using the basic
 * cache. It then stores this lookup in dataCache under a fixed key, and later calls reuse it.
 * GetCurrentValue returns the status's export code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Order.Import
{
    public class OrderPaymentStatusField : OrderImportField
    {
        #region Constants

        /// <summary>
        /// Key of the lookup dictionary inside the shared dataCache; other fields using the same
        /// cache must not use this key.
        /// </summary>
        private const string PaymentStatusTypeLookupCacheKey = "__IMPORT_PAYMENTSTATUSTYPE_LOOKUP__";

        #endregion Constants

        #region Overrides of ImportField<Order>

        public override string ImportFieldId
        {
            get { return "ORDER_PAYMENTSTATUS"; }
        }

        public override void SetValue(ts_DataOrder data, string value, IDictionary<string, object> dataCache)
        {
            var paymentStatus = GetPaymentStatusType(dataCache, value);
            // An unknown export code leaves the order's existing payment status unchanged instead
            // of clearing it.
            if (paymentStatus == null)
                return;
            data.PaymentStatus = paymentStatus;
        }

        [CanBeNull]
        private static ts_DataOrderPaymentStatusType GetPaymentStatusType(IDictionary<string, object> dataCache, string exportName)
        {
            return GetPaymentStatusTypeLookup(dataCache).GetOrDefault(exportName);
        }

        private static IDictionary<string, ts_DataOrderPaymentStatusType> GetPaymentStatusTypeLookup(IDictionary<string, object> dataCache)
        {
            object data;
            // After the first call the cached dictionary is returned, so status types added later
            // are not seen within the same import.
            if (dataCache.TryGetValue(
                PaymentStatusTypeLookupCacheKey,
                out data))
                return (IDictionary<string, ts_DataOrderPaymentStatusType>) data;

            // ToDictionary throws if two status types share an export code that differs only in
            // case, for example "PAID" and "paid", or if one has a null export code.
            IDictionary<string, ts_DataOrderPaymentStatusType> paymentStatusTypes = ts_evt.BasicCache.GetData_C<ts_DataOrderPaymentStatusType_C>(ts_BasicData.PaymentStatustype)
                .ToDictionary(s => s.ExportCode, StringComparer.OrdinalIgnoreCase);

            dataCache[PaymentStatusTypeLookupCacheKey] = paymentStatusTypes;
            return paymentStatusTypes;
        }

        [CanBeNull]
        public override string GetCurrentValue(ts_DataOrder data)
        {
            // Returns null when the order has no payment status.
            return data.PaymentStatus?.ExportCode;
        }

        #endregion Overrides of ImportField<Order>
    }
}
