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
    /// The fee of a cast person for a role in one or more activities (the casts).
    /// </summary>
    public class FeeCastItems : FeeProductionItems, ICast
    {
        public FeeCastItems(ts_DataContract contract, ts_DataRole role, Zeitraum period, double fee, IList<ts_DataCast> casts, ts_DataTimeAccount account)
            : base(contract, role, period, fee, account)
        {
            Casts = casts;
        }

        public IList<ts_DataCast> Casts { get; }

        /// <summary>
        /// The activity of the first cast.
        /// </summary>
        public override ts_DataActivity Activity => Casts.FirstOrDefault()?.Activity;

        public double GetBonusValue() => Fee;
    }
}
