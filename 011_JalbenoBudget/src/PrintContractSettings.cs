/*
 * Eleven boolean flags, all false on a new instance. ContractBudgetReportSettingsView edits an
 * instance in its property grid and stores it as user settings under its key.
 */
namespace Jalbeno.Budget
{
    /// <summary>
    /// What the contract print shows.
    /// </summary>
    public class PrintContractSettings
    {
        public bool PlainList { get; set; }
        public bool RehearsalByCast { get; set; }
        public bool WithCalculatedGuestFee { get; set; }
        public bool WithCalculationSalaries { get; set; }
        public bool WithTravelStepCosts { get; set; }
        public bool WithChages { get; set; }
        public bool WithMonthlyFee { get; set; }
        public bool WithAgency { get; set; }
        public bool WithAgencySalesTax { get; set; }
        public bool WithFeeSalesTax { get; set; }
        public bool WithSocialCost { get; set; }
    }
}
