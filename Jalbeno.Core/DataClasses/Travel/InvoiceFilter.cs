using Jalbeno.DataClasses.Invoice;

namespace Jalbeno.DataClasses.Travel
{
    /// <summary>
    /// Which invoices to load: those of a status, or all.
    /// </summary>
    public class InvoiceFilter
    {
        public ts_DataInvoice.InvoiceStatus? IsCreated { get; set; }
    }
}
