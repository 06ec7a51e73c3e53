/*
 * Supplies merge field values for order documents. The field list is fixed at construction by the
 * accountancy flag, and GetValue reads the named field of the base class's Current order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Budget;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Order
{
    /// <summary>
    /// The merge fields of orders, one record per order; for the accountancy also the payed amount and the payment
    /// status.
    /// </summary>
    public class OrderDocumentConverter : ConverterBase<ts_DataOrder>
    {
        private static readonly string[] OrderFields = { "OrderNumber", "Subject", "OrderType", "OrderDate", "Amount", "CostCenter", "PersonInCharge" };
        private static readonly string[] AccountancyFields = { "PayedAmount", "PaymentStatus" };
        private readonly IList<string> m_fieldNames;

        public OrderDocumentConverter(IEnumerable<ts_DataOrder> orders, bool accountancy)
            : base(orders)
        {
            // With accountancy the list holds the seven order fields followed by the two
            // accountancy fields, nine names in all; otherwise it holds only the seven.
            m_fieldNames = accountancy ? OrderFields.Concat(AccountancyFields).ToList() : OrderFields.ToList();
        }

        /// <summary>
        /// Wraps a single order in a one-element array so it goes through the same list-based
        /// constructor.
        /// </summary>
        public OrderDocumentConverter(ts_DataOrder order, bool accountancy)
            : this(new[] { order }, accountancy)
        {
        }

        public override string FieldNamePrefix => "OrderDocument";

        public override IList<string> FieldNames => m_fieldNames;

        public override object GetValue(string fieldName)
        {
            var order = Current;
            // Any name outside the nine known fields yields null. The name is not checked against
            // the accountancy flag, so PayedAmount is answered even when the list leaves it out.
            switch (fieldName)
            {
                case "OrderNumber": return order.OrderNumber;
                case "Subject": return order.Subject;
                case "OrderType": return order.OrderType;
                case "OrderDate": return order.OrderDate;
                case "Amount": return order.Amount;
                case "CostCenter": return order.CostCenter?.ToString();
                // A null cost center or a null person in charge gives null instead of throwing.
                case "PersonInCharge": return order.CostCenter?.PersonInCharge?.Fullname;
                case "PayedAmount": return order.PayedAmount;
                case "PaymentStatus": return order.PaymentStatus?.ToString();
                default: return null;
            }
        }
    }
}
