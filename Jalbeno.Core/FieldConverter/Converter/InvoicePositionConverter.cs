/*
 * Supplies the fields of each invoice position, in ascending position order, for the invoice's
 * positions region.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Invoice;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// The merge fields of invoice positions, one record each in position order.
    /// </summary>
    public class InvoicePositionConverter : ConverterBase<ts_DataInvoicePosition>
    {
        /// <summary>
        /// OrderBy is stable, so positions with equal numbers keep their given order; a null
        /// sequence throws here.
        /// </summary>
        public InvoicePositionConverter(IEnumerable<ts_DataInvoicePosition> positions)
            : base(positions.OrderBy(p => p.Position))
        {
        }

        public override IList<string> FieldNames { get; } = new[] { "Position", "Description", "Quantity", "NetPrice", "Tax", "NetAmount", "TaxAmount", "GrossAmount" };

        /// <summary>
        /// Quantity and Tax use "0.##", which drops trailing zeros: 2.50 gives "2.5", and a tax of
        /// 19 gives "19 %". Money fields use N2, Position is returned unformatted, and unknown
        /// names give null.
        /// </summary>
        public override object GetValue(string fieldName)
        {
            switch (fieldName)
            {
                case "Position":
                    return Current.Position;
                case "Description":
                    return Current.Description;
                case "Quantity":
                    return Current.Quantity.ToString("0.##");
                case "NetPrice":
                    return Current.NetPrice.ToString("N2");
                case "Tax":
                    return Current.Tax.ToString("0.##") + " %";
                case "NetAmount":
                    return Current.NetAmount.ToString("N2");
                case "TaxAmount":
                    return Current.TaxAmount.ToString("N2");
                case "GrossAmount":
                    return Current.GrossAmount.ToString("N2");
            }
            return null;
        }
    }
}
