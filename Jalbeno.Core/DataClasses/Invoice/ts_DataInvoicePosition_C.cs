/*
 * Filled at construction with every invoice position Load returns, with no condition and a null
 * connection.
 */
using System.Collections.Generic;

namespace Jalbeno.DataClasses.Invoice
{
    public class ts_DataInvoicePosition_C : List<ts_DataInvoicePosition>
    {
        public ts_DataInvoicePosition_C()
        {
            AddRange(ts_DataObject.Load<ts_DataInvoicePosition>(null));
        }
    }
}
