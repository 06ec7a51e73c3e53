using Jalbeno.DataClasses.Invoice;

namespace Jalbeno.Core.ComponentModel
{
    /// <summary>
    /// An invoice as the detail view edits it.
    /// </summary>
    public interface IInvoiceModel
    {
        ts_DataInvoice Invoice { get; }
    }
}
