/*
 * Pairs an invoice with the invoice service behind it; both are set once in the constructor and
 * read through get-only properties.
 */
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Invoice;

namespace Jalbeno.Core.ComponentModel
{
    public class InvoiceModel : IInvoiceModel
    {
        public InvoiceModel(ts_DataInvoice invoice, IInvoiceService invoiceService)
        {
            Invoice = invoice;
            InvoiceService = invoiceService;
        }

        public ts_DataInvoice Invoice { get; }

        public IInvoiceService InvoiceService { get; }
    }
}
