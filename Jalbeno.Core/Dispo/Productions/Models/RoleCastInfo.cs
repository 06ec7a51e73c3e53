using System.Collections.Generic;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Dispo.Cast;

namespace Jalbeno.Dispo.Productions.Models
{
    /// <summary>
    /// An activity of a role and who would play it: the basic cast, the contract and its fees.
    /// </summary>
    public class RoleCastInfo
    {
        public ts_DataActivity Activity { get; set; }

        public ts_DataBasicCast BasicCast { get; set; }

        public ts_DataContract Contract { get; set; }

        public DisplayedFeeType FeeType { get; set; }

        public IList<IFeeItem> CastFee { get; set; }
    }
}
