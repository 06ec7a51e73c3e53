/*
 * Holds a tax rate and its validity dates; ValidPeriod and IsSalesTax are derived from the stored
 * values.
 */
using System;
using Jalbeno.Framework.Tools;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>
    /// A tax rate in percent, valid from ValidFrom to ValidTo.
    /// </summary>
    [Table("ts_taxes", "taxid")]
    public class ts_DataTaxes : ts_DataObject
    {
        /// <summary>
        /// The other names are aliases with the same values, so VAT, for example, equals SalesTax.
        /// </summary>
        public enum TaxType
        {
            SalesTax = 0,
            SalesTaxReduced = 1,
            Mehrwertsteuer = SalesTax,
            Mwst = SalesTax,
            VAT = SalesTax,
            MwstRed = SalesTaxReduced
        }

        public int TaxId { get; set; }
        public TaxType SalesTaxType { get; set; }
        public double SalesTaxValue { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }

        public Zeitraum ValidPeriod => new Zeitraum(ValidFrom, ValidTo);

        /// <summary>
        /// True for both defined values 0 and 1. It is false only for a number outside the enum's
        /// names.
        /// </summary>
        public bool IsSalesTax => SalesTaxType == TaxType.SalesTax || SalesTaxType == TaxType.SalesTaxReduced;
    }
}
