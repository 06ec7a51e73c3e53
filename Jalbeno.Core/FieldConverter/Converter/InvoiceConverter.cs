/*
 * Supplies one invoice's header fields to the mail merge and, as a nested region, its positions.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses.Invoice;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// The merge fields of an invoice; its positions are the region "InvoicePositions".
    /// </summary>
    public class InvoiceConverter : ConverterBase<ts_DataInvoice>
    {
        public InvoiceConverter(ts_DataInvoice invoice)
            : base(new[] { invoice })
        {
        }

        public override IList<string> FieldNames { get; } = new[] { "InvoiceNumber", "InvoiceDate", "Recipient", "Note", "NetSum", "TaxSum", "GrossSum" };

        /// <summary>
        /// Amounts use N2, which gives two decimals with the culture's group separator, e.g. 1234.5
        /// becomes "1,234.50" in an English culture; the date uses the short date pattern, and
        /// unknown names give null.
        /// </summary>
        public override object GetValue(string fieldName)
        {
            switch (fieldName)
            {
                case "InvoiceNumber":
                    return Current.Invoicenumber;
                case "InvoiceDate":
                    return Current.InvoiceDate.ToShortDateString();
                case "Recipient":
                    return Current.Recipient?.Fullname;
                case "Note":
                    return Current.Note;
                case "NetSum":
                    return Current.NetSum.ToString("N2");
                case "TaxSum":
                    return Current.TaxSum.ToString("N2");
                case "GrossSum":
                    return Current.GrossSum.ToString("N2");
            }
            return null;
        }

        /// <summary>
        /// A new position converter is made from the current invoice's positions on each read, so
        /// this must only be read while an invoice is current.
        /// </summary>
        public override IDictionary<string, IConverter> Regions => new Dictionary<string, IConverter> { { "InvoicePositions", new InvoicePositionConverter(Current.InvoicePositions) } };
    }
}
