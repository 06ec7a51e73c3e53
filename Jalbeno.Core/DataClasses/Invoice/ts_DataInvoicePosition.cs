/*
 * An invoice line whose net, tax and gross amounts are computed from quantity, net price and a
 * percentage tax rate, each rounded to two places. It keeps its invoice object once loaded or set,
 * but reads the cost unit anew on every access. On Save it takes the invoice id from the held
 * invoice and does not store a line that has none.
 */
using System;
using System.Linq;

namespace Jalbeno.DataClasses.Invoice
{
    /// <summary>
    /// One position of an invoice: quantity times net price, with its tax rate in percent.
    /// </summary>
    [Table("ts_invoiceposition", "invoicepositionid")]
    public class ts_DataInvoicePosition : ts_DataObject
    {
        private ts_DataInvoice m_invoice;

        public int InvoicePositionId { get; set; }
        public int InvoiceId { get; set; }
        public int Position { get; set; }
        public decimal Quantity { get; set; }
        public decimal NetPrice { get; set; }
        public decimal Tax { get; set; }
        public string Description { get; set; }
        public int? CostUnitId { get; set; }
        public DateTime? Performancedate { get; set; }

        public ts_DataInvoice Invoice
        {
            // Caches the loaded invoice; when none matches, null is not cached and the query runs
            // again on the next read.
            get { return m_invoice ?? (m_invoice = ts_DataObject.Load<ts_DataInvoice>(null, "invoiceid = @p0", InvoiceId).FirstOrDefault()); }
            set
            {
                m_invoice = value;
                // Setting null sets InvoiceId to 0, after which Save returns false.
                InvoiceId = value?.InvoiceId ?? 0;
            }
        }

        public ts_DataCostUnit CostUnit
        {
            get { return CostUnitId.HasValue ? ts_DataObject.Load<ts_DataCostUnit>(null, "costunitid = @p0", CostUnitId.Value).FirstOrDefault() : null; }
            set { CostUnitId = value?.CostUnitId; }
        }

        /// <summary>
        /// Math.Round by default rounds halves to even, so 2.5 × 0.05 = 0.125 becomes 0.12.
        /// </summary>
        public decimal NetAmount => Math.Round(Quantity * NetPrice, 2);

        /// <summary>
        /// Tax applies to the already rounded net amount: 3 × 19.99 = 59.97 net, 19% gives 11.3943,
        /// rounded to 11.39, gross 71.36.
        /// </summary>
        public decimal TaxAmount => Math.Round(NetAmount * Tax / 100m, 2);

        public decimal GrossAmount => NetAmount + TaxAmount;

        /// <summary>
        /// Saves the position; its invoice must be saved first.
        /// </summary>
        public new bool Save()
        {
            if (m_invoice != null)
            {
                InvoiceId = m_invoice.InvoiceId;
            }
            if (InvoiceId == 0)
            {
                return false;
            }
            base.Save();
            return true;
        }

        public new bool Delete()
        {
            if (InvoicePositionId == 0)
            {
                return true;
            }
            base.Delete();
            return true;
        }

        public override string ToString() => Position + " " + Description;
    }
}
