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
    /// A fee of a contract booked on an account: the amount and the costs that come with it.
    /// </summary>
    public interface IFeeItem
    {
        ts_DataContract Contract { get; }

        ts_DataRole Role { get; }

        /// <summary>
        /// The activity the fee is paid for; null for fees not bound to one.
        /// </summary>
        ts_DataActivity Activity { get; }

        DateTime Date { get; }

        Zeitraum Period { get; }

        ts_DataCostUnit CostUnit { get; }

        ts_DataTimeAccount Account { get; }

        double Fee { get; }

        double AgencyCosts { get; }

        double SalesTaxValue { get; }

        double AgencySalesTaxValue { get; }

        double SocialCosts { get; }

        /// <summary>
        /// A fee calculated by the program rather than agreed in the contract.
        /// </summary>
        bool IsCalculatory { get; }
    }
}
