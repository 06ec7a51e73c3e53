using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Invoice;
using Jalbeno.Framework;

namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// Invoices and their positions.
    /// </summary>
    public interface IInvoiceService
    {
        ts_DataInvoice GetNewInvoice();

        ts_DataInvoicePosition AddNewInvoicePosition(ts_DataInvoice invoice, bool reducedTax);

        bool SaveInvoice(ts_DataInvoice invoice, out string message, bool skipChangeRules = false);

        bool DeleteInvoicePosition(ts_DataInvoicePosition invoicePosition);

        void CreateInvoiceFromAccomodation(ts_DataTravelStep accomodation, bool reducedTax);

        OperationResult SendMail(ts_DataInvoice invoice);
    }
}
