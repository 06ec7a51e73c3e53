namespace Jalbeno.Budget
{
    /// <summary>
    /// The grand totals of the contract print; SalesTaxValue is the VAT rate in percent.
    /// </summary>
    public class PrintContractTotalSumModel
    {
        public double GuestNNSum { get; set; }
        public double SalesTaxValue { get; set; }
        public double FeeSumPerformance { get; set; }
        public double FeeSumRehearsal { get; set; }
        public double AgencySum { get; set; }
        public double SocialCostsSum { get; set; }
        public double ChargesSum { get; set; }
        public double SalesTaxsum { get; set; }
    }
}
