namespace Jalbeno.Core.Interfaces
{
    /// <summary>
    /// Invoices and their positions (what the invoice model hands on to the invoice views).
    /// </summary>
    public interface IInvoiceService
    {
    }
}
