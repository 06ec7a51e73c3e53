namespace Jalbeno.Budget
{
    /// <summary>
    /// The sums of one contract and role in the contract print.
    /// </summary>
    public class PrintContractSumModel
    {
        public double AgencyPercent { get; set; }
        public double AgencyCosts { get; set; }
        public double FeeProContractPerformance { get; set; }
        public double ProContractRehearsalFee { get; set; }
        public double SalesTaxProContract { get; set; }
        public double SocialCosts { get; set; }
        public int CountPerformancePerContract { get; set; }
        public bool ForeignerTax { get; set; }
    }
}
