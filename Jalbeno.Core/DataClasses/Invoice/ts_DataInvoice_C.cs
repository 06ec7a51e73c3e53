/*
 * Lists invoices loaded at construction: all of them, those whose status equals the int value of
 * the filter's IsCreated, or those with one invoice id.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Travel;

namespace Jalbeno.DataClasses.Invoice
{
    public class ts_DataInvoice_C : List<ts_DataInvoice>
    {
        public ts_DataInvoice_C()
            : this(null, new InvoiceFilter())
        {
        }

        public ts_DataInvoice_C(TsDBA db, InvoiceFilter filter)
        {
            // A null IsCreated adds no status condition, and every invoice loads.
            AddRange(filter.IsCreated.HasValue
                ? ts_DataObject.Load<ts_DataInvoice>(db, "status = @p0", (int)filter.IsCreated.Value)
                : ts_DataObject.Load<ts_DataInvoice>(db));
        }

        public ts_DataInvoice_C(TsDBA db, int invoiceId)
        {
            AddRange(ts_DataObject.Load<ts_DataInvoice>(db, "invoiceid = @p0", invoiceId));
        }
    }
}
