using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Dispo.Cast
{
    /// <summary>
    /// A fee of a contract whose agency costs, social costs and taxes follow from the contract: agency costs are the
    /// agency share of the fee, social costs the contract type's dues, sales tax the VAT of the date on fees of
    /// contract types with sales tax, and agency sales tax the VAT on the agency costs.
    /// </summary>
    public abstract class ContractFeeItem : IFeeItem, IFeeSelector
    {
        private float? m_vat;

        protected ContractFeeItem(ts_DataContract contract, ts_DataRole role, Zeitraum period, double fee, ts_DataTimeAccount account)
        {
            Contract = contract;
            Role = role;
            Period = period;
            Fee = fee;
            Account = account;
        }

        public ts_DataContract Contract { get; }

        public ts_DataRole Role { get; }

        public virtual ts_DataActivity Activity => null;

        public Zeitraum Period { get; }

        public DateTime Date => Period.Start;

        public ts_DataTimeAccount Account { get; }

        public ts_DataCostUnit CostUnit { get; set; }

        public double Fee { get; }

        public bool IsCalculatory { get; set; }

        public MaturityCostType CostType => Account?.MaturityCostType ?? default(MaturityCostType);

        public ts_DataOwnerGroup OwnerGroup => Contract?.OwnerGroup;

        private double Vat => m_vat ?? (float)(m_vat = Jalbeno.Core.InversionOfControl.Dependency.Resolve<Jalbeno.Core.Interfaces.ITaxService>().GetTaxValue(Jalbeno.DataClasses.Global.ts_DataTaxes.TaxType.VAT, Date));

        public double AgencyCosts => Math.Round(Fee * (Contract?.AgencyPercent ?? 0) / 100, 2, MidpointRounding.AwayFromZero);

        public double SocialCosts => Math.Round(Fee * (Contract?.ContractType?.Dues ?? 0) / 100, 2, MidpointRounding.AwayFromZero);

        public double SalesTaxValue => Contract?.ContractType?.WithSalesTax == true ? Math.Round(Fee * Vat / 100, 2, MidpointRounding.AwayFromZero) : 0d;

        public double AgencySalesTaxValue => AgencyCosts == 0 ? 0d : Math.Round(AgencyCosts * Vat / 100, 2, MidpointRounding.AwayFromZero);

        /// <summary>
        /// The sum of the parts whose flags are set.
        /// </summary>
        public double GetValue(FeeValuePart part)
        {
            double result = 0;
            if (part.HasFlag(FeeValuePart.FeeValue)) result += Fee;
            if (part.HasFlag(FeeValuePart.SemDirectOeffly)) result += SocialCosts;
            if (part.HasFlag(FeeValuePart.AGenturKosten)) result += AgencyCosts;
            if (part.HasFlag(FeeValuePart.AGenturTax)) result += AgencySalesTaxValue;
            return result;
        }
    }
}
